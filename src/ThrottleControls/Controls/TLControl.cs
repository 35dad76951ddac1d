using System;
using System.Drawing;
using System.Windows.Forms;

namespace ThrottleControls.Controls
{
    /// <summary>
    /// Base of every owner-drawn control. X and Y are in the parent's coordinates, and so is every
    /// point passed to the mouse methods.
    /// </summary>
    public class TLControl
    {
        private int x, y, width, height;
        private string value;
        private Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

        public event MouseEventHandler Clicked;
        public event EventHandler Changed;
        public event EventHandler Resized;
        public event EventHandler Invalidated;
        /// <summary>
        /// Raised by the base mouse methods with the point as given; Kinetic follows drags
        /// through them.
        /// </summary>
        internal event MouseEventHandler MouseDowned, MouseMoved, MouseUpped;

        public int X { get { return x; } set { x = value; } }
        public int Y { get { return y; } set { y = value; } }
        public int Left { get { return x; } }
        public int Top { get { return y; } }
        public int Right { get { return x + width; } }
        public int Bottom { get { return y + height; } }
        public Rectangle Bounds { get { return new Rectangle(x, y, width, height); } }

        /// <summary>
        /// Resized is raised only when the size really changes, so layouts that set sizes from
        /// their Resized handlers settle.
        /// </summary>
        public int Width
        {
            get { return width; }
            set { if (width != value) { width = value; OnResized(); } }
        }

        public int Height
        {
            get { return height; }
            set { if (height != value) { height = value; OnResized(); } }
        }

        private bool visible = true;
        public virtual bool Visible { get { return visible; } set { visible = value; } }

        /// <summary>
        /// Changed is raised only when the text differs, so two controls that copy each other's
        /// Value stop after one round.
        /// </summary>
        public string Value
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    if (Changed != null) Changed(this, EventArgs.Empty);
                }
            }
        }

        public string Name;
        public object Tag;
        public Color ForeColor = Color.Black;
        public Color ForeSelectedColor = Color.DarkBlue;
        public int PaddingX;
        public int PaddingY;
        public int MarginY;
        public bool MouseIsDown;

        public Font Font
        {
            get { return font; }
            set { font = value; NeedsResize(); }
        }

        protected virtual void NeedsResize()
        {
        }

        protected void OnResized()
        {
            if (Resized != null) Resized(this, EventArgs.Empty);
        }

        public virtual void Paint(Graphics g, Point offset)
        {
        }

        public virtual void Click(Point p)
        {
            if (Clicked != null) Clicked(this, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        /// <summary>
        /// Returns true when the control used the move itself, so that its parents do not scroll.
        /// </summary>
        public virtual bool MouseMove(Point p)
        {
            if (MouseMoved != null) MouseMoved(this, new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
            return false;
        }

        public virtual void MouseDown(Point p)
        {
            MouseIsDown = true;
            if (MouseDowned != null) MouseDowned(this, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Invalidate();
        }

        public virtual void MouseUp(Point p)
        {
            MouseIsDown = false;
            if (MouseUpped != null) MouseUpped(this, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Invalidate();
        }

        public bool Contains(Point p)
        {
            return Bounds.Contains(p);
        }

        public void Invalidate()
        {
            if (Invalidated != null) Invalidated(this, EventArgs.Empty);
        }

        public virtual void Dispose()
        {
        }
    }
}
