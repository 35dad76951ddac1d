/*
 * Shows a read-only text field drawn from a stretched image and edits its Value in a modal
 * TextInputDialog when clicked; Value is replaced only if the dialog returns OK.
 */
using System;
using System.Drawing;
using ThrottleControls.Dialog;

namespace ThrottleControls.Controls
{
    public class TLTextBox : TLControl
    {
        public TLTextBox()
        {
            // Height is fixed to the background image's height because Paint draws that image
            // without vertical scaling.
            Height = RS.TextBox.Height;
            Clicked += new System.Windows.Forms.MouseEventHandler(TLTextBox_Clicked);
        }

        void TLTextBox_Clicked(object sender, EventArgs e)
        {
            TextInputDialog t = new TextInputDialog();
            t.Value = Value;
            t.ShowDialog();
            if (t.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Value = t.Value;
                Invalidate();
            }
            t.Dispose();
        }
        public override void Paint(Graphics g, Point offset)
        {
            // The image is split at its middle column: the left half goes at the left edge, the
            // right half at the right edge, and the single middle column is stretched across the
            // gap. Each destination is one pixel wider than its source. Example: a 20-pixel image
            // on a 100-wide box puts the halves at X and at Right-10, and stretches column 10 over
            // 81 pixels from X+10.
            g.DrawImage(RS.TextBox, new Rectangle(offset.X + X, offset.Y + Y, RS.TextBox.Width / 2+1, RS.TextBox.Height), new Rectangle(0, 0, RS.TextBox.Width / 2, RS.TextBox.Height), GraphicsUnit.Pixel);
            g.DrawImage(RS.TextBox, new Rectangle(offset.X + Right - RS.TextBox.Width / 2, offset.Y + Y, RS.TextBox.Width / 2+1, RS.TextBox.Height), new Rectangle(RS.TextBox.Width / 2, 0, RS.TextBox.Width / 2, RS.TextBox.Height), GraphicsUnit.Pixel);
            g.DrawImage(RS.TextBox, new Rectangle(offset.X + X + RS.TextBox.Width / 2, offset.Y + Y, Width - RS.TextBox.Width+1, RS.TextBox.Height), new Rectangle(RS.TextBox.Width / 2, 0, 1, RS.TextBox.Height), GraphicsUnit.Pixel);
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Near;
            f.LineAlignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(ForeColor);
            // Text is left-aligned, vertically centered and inset by half the image width on each
            // side, so it sits between the drawn end caps.
            g.DrawString(Value, Font, brush, new RectangleF(X + offset.X + RS.TextBox.Width / 2, Y + offset.Y, Width - RS.TextBox.Width, Height), f);
            brush.Dispose();
            f.Dispose();
        }
    }
}
