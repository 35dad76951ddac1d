/*
 * Combines a label and a right-aligned check image into one toggle whose state lives in the string
 * Value as "True" or "False". A click on the image flips Value, the Changed handler swaps the
 * image to match, and a resize of the box or of either child reruns the layout.
 */
using System;
using System.Linq;
using System.Drawing;

namespace ThrottleControls.Controls
{
    public class TLCheckBox : TLContainer
    {
        TLButton button;
        TLLabel label;
        public string Text { get { return label.Text; }set { label.Text = value; } }

        public override void Paint(Graphics g,Point offset)
        {
            if (MouseIsDown)
            {
                // Both label colours are set together, so the label shows the pressed colour only
                // while the whole box is pressed, whatever its own state.
                label.ForeColor = label.ForeSelectedColor = ForeSelectedColor;
            }
            else
            {
                label.ForeColor = label.ForeSelectedColor = ForeColor;
            }
            base.Paint(g, offset);
        }

        public TLCheckBox()
        {
            button = new TLButton();
            button.Picture = RS.CheckBox_Off;

            label = new TLLabel();

            Add(label);
            Add(button);

            button.Clicked += new System.Windows.Forms.MouseEventHandler(TLCheckBox_Clicked);

            Changed += new EventHandler(TLCheckBox_Changed);
            Resized += new EventHandler(TLCheckBox_Resized);
            label.Resized += new EventHandler(TLCheckBox_Resized);
            button.Resized += new EventHandler(TLCheckBox_Resized);
        }

        void TLCheckBox_Resized(object sender, EventArgs e)
        {
            // The row height fits the taller of the label and the image, plus padding. With label
            // 20, image 16 and PaddingY 4, the row is 28, the image Y is 6 and the label Y is 4.
            int he = Math.Max(label.Height, RS.CheckBox_Off.Height) + 2 * PaddingY;

            
            button.X = Width - button.Width - PaddingX;
            button.Y = (he - button.Height) / 2;
            label.Width = Width;
            
            label.Y = (he - label.Height) / 2;
            Height = he;
        }

        void TLCheckBox_Changed(object sender, EventArgs e)
        {
            button.Picture = GetValue() ? RS.CheckBox_On : RS.CheckBox_Off;
            Invalidate();
        }

        void TLCheckBox_Clicked(object sender, EventArgs e)
        {
            Value = (!GetValue()).ToString();
            Invalidate();
        }

        bool GetValue()
        {
            // Boolean.Parse accepts True or False in any case; null, empty or other text throws
            // and counts as unchecked.
            try
            {
                return Boolean.Parse(Value);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
