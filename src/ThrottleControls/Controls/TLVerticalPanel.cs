/*
 * Stacks child controls top to bottom inside the padding, stretching each to the panel's inner
 * width, and sets the panel's height to fit them. Layout reruns whenever the panel or any added
 * child is resized.
 */
using System;

namespace ThrottleControls.Controls
{
    public class TLVerticalPanel : TLContainer
    {
        private bool flagCompat = false;
        public TLVerticalPanel()
            : base()
        {
            Resized +=new EventHandler(TLVerticalPanel_Resized);
        }

        void TLVerticalPanel_Resized(object sender, EventArgs e)
        {
            Compact();
        }


        public override void Add(TLControl tlc)
        {
            base.Add(tlc);
            tlc.Resized +=new EventHandler(tlc_Resized);
            Compact();
        }

        void tlc_Resized(object sender, EventArgs e)
        {
            Compact();
        }

        public override void Compact()
        {
            // Setting sizes and positions below can raise Resized, which calls back into Compact;
            // this flag stops that recursion.
            if (flagCompat) return;
            flagCompat = true;
            int y = PaddingY;
            foreach (TLControl control in Controls)
            {
                control.X = PaddingX;
                control.Width = Width - 2 * PaddingX;
                control.Y = y;
                // Each next control starts at the previous one's Bottom, with no gap between them.
                y = control.Bottom;
            }
            Height = y + PaddingY;
            flagCompat = false;
        }



    }
}
