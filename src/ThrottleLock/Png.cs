using System.Drawing;

namespace ThrottleLock
{
    /// <summary>
    /// A skin image. Width and Height are the image's own; Form1.drawImage scales it by VGAMulti.
    /// </summary>
    public class Png
    {
        internal Bitmap Image;

        public Png(Bitmap image)
        {
            Image = image;
        }

        public int Width { get { return Image.Width; } }
        public int Height { get { return Image.Height; } }
    }
}
