using System;
using System.Drawing;

namespace ThrottleControls.Controls
{
    /// <summary>
    /// Slider for a whole number between Min and Max. A tap or a drag puts the knob under the
    /// finger; Value is the number as a string.
    /// </summary>
    public class TLNumber : TLControl
    {
        public float Min = 0;
        public float Max = 100;

        public TLNumber()
        {
            Height = RS.Slider.Height;
        }

        /// <summary>
        /// The knob's centre runs from half a knob in from the left edge to half a knob in from
        /// the right edge, so Min and Max sit at the two ends.
        /// </summary>
        private void SetFromPoint(Point p)
        {
            float track = Width - RS.Slider.Width;
            float pos = track > 0 ? (p.X - X - RS.Slider.Width / 2f) / track : 0;
            pos = Math.Max(0, Math.Min(1, pos));
            Value = ((int)Math.Round(Min + pos * (Max - Min))).ToString();
            Invalidate();
        }

        public override void Click(Point p)
        {
            SetFromPoint(p);
            base.Click(p);
        }

        /// <summary>
        /// While pressed the slider takes every move, and returns true so the dialog does not
        /// scroll.
        /// </summary>
        public override bool MouseMove(Point p)
        {
            base.MouseMove(p);
            if (!MouseIsDown)
                return false;
            SetFromPoint(p);
            return true;
        }

        public override void Paint(Graphics g, Point offset)
        {
            float v;
            if (!float.TryParse(Value, out v))
                v = Min;
            float pos = Max > Min ? Math.Max(0, Math.Min(1, (v - Min) / (Max - Min))) : 0;
            int knobX = offset.X + X + (int)(pos * (Width - RS.Slider.Width));
            int middle = offset.Y + Y + Height / 2;
            Pen pen = new Pen(ForeColor);
            g.DrawLine(pen, offset.X + X + RS.Slider.Width / 2, middle, offset.X + Right - RS.Slider.Width / 2, middle);
            pen.Dispose();
            g.DrawImage(RS.Slider, knobX, offset.Y + Y, RS.Slider.Width, RS.Slider.Height);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            SolidBrush brush = new SolidBrush(MouseIsDown ? ForeSelectedColor : ForeColor);
            g.DrawString(Value, Font, brush,
                new RectangleF(knobX, offset.Y + Y, RS.Slider.Width, RS.Slider.Height), sf);
            brush.Dispose();
            sf.Dispose();
        }
    }
}
