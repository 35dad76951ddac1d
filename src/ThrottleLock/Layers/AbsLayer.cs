using System.Drawing;

namespace ThrottleLock.Layers
{
    /// <summary>
    /// Something the lock screen paints: a rectangle on Parent, hidden until shown. A change of X
    /// or Y calls OnMove.
    /// </summary>
    public abstract class AbsLayer
    {
        private int x, y;
        private bool visible;

        public Form1 Parent;
        public int Width;
        public int Height;

        public int X { get { return x; } set { x = value; OnMove(); } }
        public int Y { get { return y; } set { y = value; OnMove(); } }

        public virtual bool Visible { get { return visible; } set { visible = value; } }

        public virtual void Paint(Graphics g)
        {
        }

        public virtual void PaintBackground(Graphics g)
        {
        }

        public virtual void OnMove()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
