/*
 * Shows one image at its natural size, and the control's size follows whatever image is assigned.
 */
using System.Drawing;

namespace ThrottleControls.Controls
{
    public class TLButton : TLControl
    {
        private Image picture = null;
        public Image Picture
        {
            get { return picture; }
            // Width and Height are read from the image, so a null value cannot be assigned, and
            // Paint needs Picture set first.
            set {
                picture = value;
                Width = value.Width;
                Height = value.Height;
            }
        }

        public TLButton()
        {

        }

        public override void Paint(Graphics g,Point offset)
        {
            g.DrawImage(Picture, 
                new Rectangle(offset.X+X, offset.Y+Y, Picture.Width, Picture.Height),
                new Rectangle(0, 0, Picture.Width, Picture.Height), 
                GraphicsUnit.Pixel);
        }
    }
}
