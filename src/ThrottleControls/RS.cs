/*
 * Holds shared control bitmaps loaded from the project resources and resizes them together through
 * Scale, which also builds DropUp as a vertically flipped copy of DropDown. ScaleImage draws each
 * bitmap into a new one and disposes the old one, so callers should read the fields again after
 * Scale rather than keep earlier references.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ThrottleControls
{
    public class RS
    {
        public static Bitmap separator = ThrottleControls.Properties.Resources.separator;
        /// <summary>
        /// Stays null until the first Scale call builds it.
        /// </summary>
        public static Bitmap DropUp ;
        public static Bitmap DropDown = ThrottleControls.Properties.Resources.DropDown;
        public static Bitmap TextBox = ThrottleControls.Properties.Resources.TextBox;
        public static Bitmap CheckBox_Off = ThrottleControls.Properties.Resources.CheckBox_Off;
        public static Bitmap CheckBox_On = ThrottleControls.Properties.Resources.CheckBox_On;
        public static Bitmap EmptyButton = ThrottleControls.Properties.Resources.EmptyButton;
        public static Bitmap Slider = ThrottleControls.Properties.Resources.Slider;
        public static Bitmap ComboOpen = ThrottleControls.Properties.Resources.ComboOpen;

        /// <summary>
        /// Starting at 0 means the first call with any nonzero scale resizes the images, while
        /// repeating the current scale does nothing.
        /// </summary>
        private static float fScale = 0;
        public static void Scale(float scale)
        {
            if (scale != fScale)
            {
                fScale = scale;
                separator = ScaleImage(separator, scale);
                DropDown = ScaleImage(DropDown, scale);
                TextBox = ScaleImage(TextBox, scale);
                CheckBox_Off = ScaleImage(CheckBox_Off, scale);
                CheckBox_On = ScaleImage(CheckBox_On, scale);
                EmptyButton = ScaleImage(EmptyButton, scale);
                ComboOpen = ScaleImage(ComboOpen, scale);
                Slider = ScaleImage(Slider, scale);
                if (DropUp != null)
                    DropUp.Dispose();
                DropUp = new Bitmap(DropDown.Width, DropDown.Height);
                Graphics g = Graphics.FromImage(DropUp);
                g.DrawImage(DropDown, new Rectangle(0, 0, DropDown.Width, DropDown.Height),
                                 new Rectangle(0, DropDown.Height-1, DropDown.Width, -DropDown.Height), GraphicsUnit.Pixel);
                g.Dispose();
            }
        }

        private static Bitmap ScaleImage(Bitmap bm, float scale)
        {
            // Dimensions are divided by scale, so 2 turns 100x40 into 50x20. Each call resamples
            // the current bitmaps, not the resource originals.
            Bitmap nbm = new Bitmap((int)(bm.Width / scale), (int)(bm.Height / scale));
            Graphics g = Graphics.FromImage(nbm);
            g.DrawImage(bm, new Rectangle(0, 0, nbm.Width, nbm.Height), new Rectangle(0, 0, bm.Width, bm.Height), GraphicsUnit.Pixel);
            g.Dispose();
            bm.Dispose();
            return nbm;
        }
    }
}
