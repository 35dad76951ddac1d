using System.Drawing;

namespace ThrottleControls.Controls
{
    /// <summary>
    /// A line across the control's width, drawn by stretching the separator skin.
    /// </summary>
    public class TLSeparator : TLControl
    {
        public TLSeparator()
        {
            Height = RS.separator.Height;
        }

        public override void Paint(Graphics g, Point offset)
        {
            g.DrawImage(RS.separator, new Rectangle(offset.X + X, offset.Y + Y, Width, Height));
        }
    }
}
