/*
 * Drop-down chooser built on a container. While closed, only a header row with the selected item's
 * text is drawn. Clicking the header opens it, stacks the hidden children below and frames them,
 * and clicking a child copies its Value and Name into the box and closes it. ShowChild holds the
 * open state, and Compact recomputes the layout and Height when the state or a size changes.
 */
using System;
using System.Drawing;

namespace ThrottleControls.Controls
{
    public class TLComboBox : TLContainer
    {

        /// <summary>
        /// True while the list is open; it selects the header image, the Compact layout and child
        /// visibility.
        /// </summary>
        Boolean ShowChild = false;
        /// <summary>
        /// Re-entrancy guard for Compact, whose own size changes may reach it again through Resized
        /// handlers.
        /// </summary>
        Boolean flagCompat = false;

        public TLComboBox()
        {
            Height = RS.EmptyButton.Height;
            Resized +=new EventHandler(TLComboBox_Resized);
            Clicked += new System.Windows.Forms.MouseEventHandler(TLComboBox_Clicked);
        }

        void TLComboBox_Clicked(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only clicks within RS.TextBox.Height pixels below Y toggle the list.
            if (e.Y < Y + RS.TextBox.Height)
            {
                ToggleState();
            }
        }

        void ToggleState()
        {
            ShowChild = !ShowChild;
            Compact();
            foreach (TLControl t in Controls)
            {
                t.Visible = ShowChild;
            }

            Invalidate();
        }

        void TLComboBox_Resized(object sender, EventArgs e)
        {
            Compact();
        }

        string getTextForValue(string value)
        {
            // Returns the Text of the first TLLabel child whose Value matches; with no match, the
            // raw Value is shown instead.
            foreach (TLControl t in Controls)
            {
                if (t is TLLabel && t.Value == value)
                {
                    return (t as TLLabel).Text;
                }
            }
            return Value;
        }

        public override void Paint(Graphics g, Point offset)
        {
            // The header frame cuts the open or closed image using RS.EmptyButton's dimensions
            // into two halves and a one-pixel middle column stretched across Width.
            Bitmap image = ShowChild ? RS.ComboOpen : RS.EmptyButton;
            g.DrawImage(image,
                new Rectangle(offset.X + X, offset.Y + Y, RS.EmptyButton.Width / 2 + 1, RS.EmptyButton.Height),
                new Rectangle(0, 0, RS.EmptyButton.Width / 2, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);
            g.DrawImage(image,
                new Rectangle(offset.X + Right - RS.EmptyButton.Width / 2, offset.Y + Y, RS.EmptyButton.Width / 2 + 1, RS.EmptyButton.Height),
                new Rectangle(RS.EmptyButton.Width / 2, 0, RS.EmptyButton.Width / 2, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);
            g.DrawImage(image,
                new Rectangle(offset.X + X + RS.EmptyButton.Width / 2, offset.Y + Y, Width - RS.EmptyButton.Width + 1, RS.EmptyButton.Height),
                new Rectangle(RS.EmptyButton.Width / 2, 0, 1, RS.EmptyButton.Height),
                GraphicsUnit.Pixel);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(ForeColor);
            g.DrawString(getTextForValue(Value), Font, 
                brush,
                new RectangleF(X + offset.X, Y + offset.Y, Width, RS.EmptyButton.Height),sf);
            brush.Dispose();
            sf.Dispose();

            if (ShowChild)
            {
                image = RS.TextBox;
                // The side borders are tiled in 3-pixel strips taken from the middle rows of
                // RS.TextBox, starting under the header, while y stays below Height minus 1.5
                // image heights. With Height 100 and a 20-pixel image, strips are drawn at y = 0,
                // 3, ..., 69.
                for (int y = 0; y < Height - RS.TextBox.Height * 3 / 2; y += 3)
                {
                    
                    g.DrawImage(image,
                        new Rectangle(offset.X + X, offset.Y + Y + RS.EmptyButton.Height + y, RS.TextBox.Width / 2 + 1, 3),
                        new Rectangle(0, RS.TextBox.Height / 2, RS.TextBox.Width / 2, 3),
                        GraphicsUnit.Pixel);
                    g.DrawImage(image,
                        new Rectangle(offset.X + Right - RS.TextBox.Width / 2, offset.Y + Y + RS.EmptyButton.Height + y, RS.TextBox.Width / 2 + 1, 3),
                        new Rectangle(RS.TextBox.Width / 2, RS.TextBox.Height / 2, RS.TextBox.Width / 2, 3),
                        GraphicsUnit.Pixel);
                }

                // The bottom edge is the lower half of RS.TextBox, placed half an RS.EmptyButton
                // height above Bottom, drawn as two corners and a middle stretched from a
                // 3-pixel-wide source.
                g.DrawImage(image,
                    new Rectangle(offset.X + X, offset.Y + Bottom - RS.EmptyButton.Height / 2, RS.TextBox.Width / 2 + 1, RS.TextBox.Height / 2),
                    new Rectangle(0, RS.TextBox.Height / 2, RS.TextBox.Width / 2, RS.TextBox.Height / 2),
                    GraphicsUnit.Pixel);
                g.DrawImage(image,
                    new Rectangle(offset.X + Right - RS.TextBox.Width / 2, offset.Y + Bottom - RS.EmptyButton.Height / 2, RS.TextBox.Width / 2 + 1, RS.TextBox.Height / 2),
                    new Rectangle(RS.TextBox.Width / 2, RS.TextBox.Height / 2, RS.TextBox.Width / 2, RS.TextBox.Height / 2),
                    GraphicsUnit.Pixel);
                g.DrawImage(image,
                    new Rectangle(offset.X + X + RS.TextBox.Width / 2, offset.Y + Bottom - RS.EmptyButton.Height / 2, Width - 2 * RS.TextBox.Width / 2, RS.TextBox.Height / 2),
                    new Rectangle(RS.TextBox.Width / 2, RS.TextBox.Height / 2, 3, RS.TextBox.Height / 2),
                    GraphicsUnit.Pixel);
                // Children are painted only while the list is open.
                base.Paint(g, offset);
            }
        }

        public override void Add(TLControl tlc)
        {
            base.Add(tlc);
            // New children start hidden until the list opens; their resizes rerun the layout and
            // their clicks select them.
            tlc.Visible = false;
            tlc.Resized += new EventHandler(TLComboBox_Resized);
            tlc.Clicked += new System.Windows.Forms.MouseEventHandler(tlc_Clicked);
        }

        void tlc_Clicked(object sender, EventArgs e)
        {
            Value = ((TLControl)sender).Value;
            Name = ((TLControl)sender).Name;
            // After a pick made while the list is open, this toggle closes it.
            ToggleState();
        }

        public override void Compact()
        {
            if (flagCompat)
                return;
            flagCompat = true;

            if (!ShowChild)
                Height = RS.EmptyButton.Height;
            else
            {
                // The open layout stacks children below the header at PaddingX, each as wide as
                // the box minus padding. With PaddingY 2, header 30 and two 20-pixel children, the
                // children sit at Y 32 and 52 and Height is 74. With no children, Height is the
                // header plus twice PaddingY.
                int t = PaddingY + RS.EmptyButton.Height;
                foreach (TLControl tlc in Controls)
                {
                    tlc.Y = t;
                    tlc.X = PaddingX;
                    tlc.Width = Width - PaddingX * 2;
                    t = tlc.Bottom;
                }
                Height = t + PaddingY;

            }

            flagCompat = false;
        }
    }
}
