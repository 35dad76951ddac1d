using System;
using System.Drawing;

namespace ThrottleControls.Controls
{
    /// <summary>
    /// Text wrapped to the label's width. The height follows the text: the measured height plus
    /// PaddingY above and below, measured again whenever the text, the font or the width changes.
    /// </summary>
    public class TLLabel : TLControl
    {
        private string text = "";
        private int measuredWidth = -1;

        public string Text
        {
            get { return text; }
            set { text = value; NeedsResize(); Invalidate(); }
        }

        public TLLabel()
        {
            Resized += new EventHandler(TLLabel_Resized);
            NeedsResize();
        }

        void TLLabel_Resized(object sender, EventArgs e)
        {
            if (Width != measuredWidth)
                NeedsResize();
        }

        protected override void NeedsResize()
        {
            base.NeedsResize();
            measuredWidth = Width;
            Size s = Util.Tools.MeasureString(text, Font, new Size(Width - 2 * PaddingX, 0));
            Height = s.Height + 2 * PaddingY;
        }

        public override void Paint(Graphics g, Point offset)
        {
            SolidBrush brush = new SolidBrush(MouseIsDown ? ForeSelectedColor : ForeColor);
            g.DrawString(text, Font, brush,
                new RectangleF(offset.X + X + PaddingX, offset.Y + Y + PaddingY, Width - 2 * PaddingX, Height - 2 * PaddingY));
            brush.Dispose();
        }
    }
}
