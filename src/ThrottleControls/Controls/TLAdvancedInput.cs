/*
 * Paints a fixed-height input box. The RS.EmptyButton bitmap is cut into a left edge, a right edge
 * and a one-pixel middle column stretched between them, so the frame fits any Width, and Value is
 * drawn centred over it. The constructor takes Height from RS.TextBox.
 */
using System.Drawing;

namespace ThrottleControls.Controls
{
    public class TLAdvancedInput : TLControl
    {
        public TLAdvancedInput()
        {
            Height = RS.TextBox.Height;
        }

        public override void Paint(Graphics g,Point offset)
        {
            // Each destination is one pixel wider than its source, so neighbouring pieces overlap.
            // With a 40-pixel image and Width 200, the left piece is 21 px at X, the right piece
            // is 21 px at Right-20, and column 20 is stretched to 161 px from X+20.
            g.DrawImage(RS.EmptyButton,
                new Rectangle(offset.X + X, offset.Y + Y, RS.EmptyButton.Width / 2 + 1, RS.EmptyButton.Height),
                new Rectangle(0, 0, RS.EmptyButton.Width / 2, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);
            g.DrawImage(RS.EmptyButton,
                new Rectangle(offset.X + Right - RS.EmptyButton.Width / 2, offset.Y + Y, RS.EmptyButton.Width / 2 + 1, RS.EmptyButton.Height),
                new Rectangle(RS.EmptyButton.Width / 2, 0, RS.EmptyButton.Width / 2, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);
            g.DrawImage(RS.EmptyButton,
                new Rectangle(offset.X + X + RS.EmptyButton.Width / 2, offset.Y + Y, Width - RS.EmptyButton.Width + 1, RS.EmptyButton.Height),
                new Rectangle(RS.EmptyButton.Width / 2, 0, 1, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);


            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
           
            SolidBrush brush = new SolidBrush(ForeColor);
            g.DrawString(
                Value, Font,
                brush,
                new RectangleF(X + offset.X, Y + offset.Y, Width, Height), sf);
            brush.Dispose();
            sf.Dispose();
        }
    }
}
