/*
 * Provides a control that holds child TLControls and routes painting and pointer input to them in
 * its own coordinate space. Each handler shifts the incoming point by the container's X and Y
 * before testing children. Paint adds the same shift to the offset it passes down, so nested
 * containers compose. Children added through Add forward their Invalidated event to the container.
 * Compact is an empty hook that subclasses override to lay out their children after changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ThrottleControls.Controls
{
    public abstract class TLContainer : TLControl
    {
        /// <summary>
        /// Child order matters: Paint draws in list order, so later children are drawn over earlier
        /// ones, and the input handlers choose among children by their place in this list.
        /// </summary>
        List<TLControl> controls = new List<TLControl>();
        public List<TLControl> Controls
        {
            get { return controls; }
        }
        public override void Paint(System.Drawing.Graphics g, System.Drawing.Point offset)
        {
            // Clip bounds come back in device coordinates; subtracting offset brings them into the
            // parent's space, where Bounds lives. Example: offset (0,5), clip (0,0,240,100) and
            // Bounds (10,20,100,50) intersect to (10,20,100,50), which the later shift turns into
            // (0,0,100,50).
            RectangleF r=g.ClipBounds;
            Rectangle b=new Rectangle((int)r.X,(int)r.Y,(int)r.Width,(int)r.Height);
            b.Offset(-offset.X, -offset.Y);
            b.Intersect(this.Bounds);
            // Nothing is drawn when no part of this container lies in the clip area.
            if (!b.IsEmpty)
            {
                // Shifts the visible area into child coordinates, and adds this container's
                // position to the offset so each child is drawn at offset plus its own position.
                b.Offset(-X, -Y);
                offset = new Point(offset.X + X, offset.Y + Y);
                foreach (TLControl c in this.Controls)
                {
                    if (c.Visible && b.IntersectsWith(c.Bounds))
                        c.Paint(g, offset);
                }
            }
        }
        /// <summary>
        /// Routes the click to the last visible child in the list that contains the point and still
        /// reports MouseIsDown, so only a child that received the press gets the click; the point
        /// is first translated into child coordinates.
        /// </summary>
        public override void Click(Point p)
        {
            base.Click(p);
            p.Offset(-X, -Y);
            TLControl c = null;
            foreach (TLControl v in this.Controls)
                if (v.Visible && v.Contains(p) && v.MouseIsDown)
                {
                    c = v;
                }
            if (c != null)
            {
                c.Click(p);
            }

        }
        /// <summary>
        /// Visible, pressed children get the move first, in list order, and the loop stops at the
        /// first that returns true; only when none handles it is the point restored to parent
        /// coordinates and offered to the container itself.
        /// </summary>
        public override bool MouseMove(Point p)
        {
            bool res=false;
            p.Offset(-X, -Y);
            foreach (TLControl v in this.Controls)
                if (v.Visible && v.MouseIsDown)
                {
                    res|=v.MouseMove(p);
                    if (res)
                        break;
                }
            if (!res)
            {
                p.Offset(X, Y);
                res = base.MouseMove(p);
            }
            return res;
        }
        /// <summary>
        /// Marks the container pressed, then presses the last visible child that contains the
        /// point, which is the topmost one as drawn.
        /// </summary>
        public override void MouseDown(Point p)
        {
            base.MouseDown(p);
            p.Offset(-X, -Y);
            TLControl c = null;
            foreach (TLControl v in this.Controls)
                if (v.Visible && v.Contains(p))
                {
                    c = v;
                }
            if (c != null)
            {
                c.MouseDown(p);
            }
        }
        /// <summary>
        /// Releases the first child that reports MouseIsDown; visibility and position are not
        /// checked here, so a child that was pressed and then dragged off still receives the
        /// release.
        /// </summary>
        public override void MouseUp(Point p)
        {
            base.MouseUp(p);
            p.Offset(-X, -Y);
            TLControl c = null;
            foreach (TLControl v in this.Controls)
                if (v.MouseIsDown)
                {
                    c = v;
                    break;
                }
            if (c != null)
            {
                c.MouseUp(p);
            }
        }

        /// <summary>
        /// The child's Invalidated event is forwarded as this container's own invalidation, so a
        /// repaint request climbs to the top-level owner.
        /// </summary>
        public virtual void Add(TLControl tlc)
        {
            this.Controls.Add(tlc);
            tlc.Invalidated += new EventHandler(tlc_Invalidated);
        }

        void tlc_Invalidated(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        public virtual void Compact()
        {
        }

        /// <summary>
        /// Disposes every child; the list itself is left as it is.
        /// </summary>
        public override void Dispose()
        {
            foreach (TLControl c in this.Controls)
            {
                c.Dispose();
            }
        }
    }
}
