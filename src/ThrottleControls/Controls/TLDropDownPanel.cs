/*
 * Implements a collapsible panel whose header row holds a label and a toggle button; every other
 * child is shown only while the panel is expanded. The constructor adds the button, label and a
 * separator through the overridden Add, which hides each child and reruns Compact, then makes the
 * header visible again. Toggling flips the visibility of every child, swaps the button image and
 * calls Compact. Compact either shrinks the panel to the header or stacks the hidden children
 * below it and grows the height to fit.
 */
using System.Drawing;

using System;
using System.Windows.Forms;

namespace ThrottleControls.Controls
{
    public class TLDropDownPanel: TLContainer
    {
        private TLButton button=new TLButton();
        private TLLabel label = new TLLabel();
        private bool ShowChild = false;
        /// <summary>
        /// Re-entry guard for Compact: while a layout is in progress, nested Compact calls that
        /// arrive through Resized handlers return at once.
        /// </summary>
        private bool flagCompat = false;
        public string Text
        {
            get
            {
                return label.Text;
            }
            set
            {
                label.Text = value;
            }
        }
        public TLDropDownPanel()
        {
            button.Picture = RS.DropDown;
            Add(button);
            Add(label);
            Add(new TLSeparator());
            // Add hid the button and label, so they are made visible again here; the separator
            // stays hidden until the panel is expanded.
            button.Visible = true;
            label.Visible = true;
            Resized += new EventHandler(TLPanel_Resized);
            button.Clicked += new System.Windows.Forms.MouseEventHandler(button_Clicked);
            Clicked += new MouseEventHandler(TLDropDownPanel_Clicked);
            
        }

        /// <summary>
        /// Clicks on the panel toggle it only inside the header strip, which is as tall as the
        /// drop-down image. A click that the button holds is left to the button, which toggles it.
        /// </summary>
        void TLDropDownPanel_Clicked(object sender, MouseEventArgs e)
        {
            if(e.Y<Y+RS.DropDown.Height && !button.MouseIsDown)
                button_Clicked(sender, e);
        }

        public override void Paint(System.Drawing.Graphics g, System.Drawing.Point offset)
        {
            // Both label colors follow the panel's pressed state, so the whole header shows the
            // selected color while the panel is held down.
            label.ForeColor = (MouseIsDown) ? ForeSelectedColor : ForeColor;
            label.ForeSelectedColor = (MouseIsDown) ? ForeSelectedColor : ForeColor;
            base.Paint(g, offset);
        }
        private void button_Clicked(object sender, EventArgs e)
        {
            ShowChild = !ShowChild;
            // Every child, the header included, takes the new state; the next two lines restore
            // the header so it stays visible when collapsed.
            foreach (TLControl c in Controls)
                c.Visible = ShowChild;
            button.Visible = true;
            label.Visible = true;
            if (ShowChild)
            {
                button.Picture = RS.DropUp;
            }
            else
                button.Picture = RS.DropDown;
            Compact();          
            Invalidate();
        }

        private void TLPanel_Resized(object sender, EventArgs e)
        {
            Compact();
        }


        public override void Add(TLControl tlc)
        {
            base.Add(tlc);
            // New children start hidden because the panel starts collapsed; the next toggle sets
            // them to the panel's state.
            tlc.Visible = false;
            Compact();
            // Listening to the child's Resized keeps the stacked layout correct when a child
            // changes size.
            tlc.Resized += new EventHandler(tlc_Resized);
        }

        void tlc_Resized(object sender, EventArgs e)
        {
            Compact();
        }


        public override void Compact()
        {
            if (flagCompat)
                return;
            flagCompat = true;
            // The button is pinned to the right edge in both states, inset by PaddingX.
            button.X = Width - button.Width - PaddingX;
            if (!ShowChild)
            {
                // Collapsed height is the lower of the two header bottoms; both header controls
                // are then centered vertically within it.
                Height = System.Math.Max(label.Bottom, button.Bottom);
                button.Y = (Height - button.Height) / 2;
                label.Width = Width;
                label.Y = (Height - label.Height) / 2;

            }
            else
            {
                // Children are stacked from below the header. Example: header bottom 30, PaddingY
                // 4, MarginY 2 and one child 20 high place that child at y 34, leave y at 56 and
                // set Height to 60.
                int y = PaddingY + System.Math.Max(label.Bottom, button.Bottom);
                foreach (TLControl tlc in Controls)
                    if (tlc != button && tlc != label)
                    {
                        tlc.Y = y;
                        tlc.X = PaddingX;
                        tlc.Width = Width - PaddingX*2;
                        y = tlc.Bottom + MarginY;
                    }
                Height = y+PaddingY;
            }
            
            flagCompat = false;
        }

        protected override void NeedsResize()
        {
            base.NeedsResize();
            // Keeps the header label's font in step with the panel's font.
            label.Font = Font;
        }
    }
}
