/*
 * Loads the skin bitmaps from PNG files embedded in the assembly. Each property passes its own
 * name to Load, which builds the manifest resource name from it, so a property name has to match
 * the embedded file's base name exactly.
 */
using System.Drawing;

namespace ThrottleControls.Properties
{
    /// <summary>
    /// The skin bitmaps, embedded from Properties/Resources. Each read gives a new Bitmap, as a
    /// resource lookup does.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Load(string name)
        {
            // The resource name is the namespace prefix, then the name, then ".png". For example,
            // Slider is looked up as "ThrottleControls.Properties.Slider.png".
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ThrottleControls.Properties." + name + ".png"));
        }

        internal static Bitmap separator { get { return Load("separator"); } }
        internal static Bitmap DropDown { get { return Load("DropDown"); } }
        internal static Bitmap TextBox { get { return Load("TextBox"); } }
        internal static Bitmap CheckBox_Off { get { return Load("CheckBox_Off"); } }
        internal static Bitmap CheckBox_On { get { return Load("CheckBox_On"); } }
        internal static Bitmap EmptyButton { get { return Load("EmptyButton"); } }
        internal static Bitmap Slider { get { return Load("Slider"); } }
        internal static Bitmap ComboOpen { get { return Load("ComboOpen"); } }
    }
}
