using System;
using System.Drawing;
using System.Windows.Forms;
using ThrottleControls.Controls;

namespace ThrottleControls.Movement
{
    /// <summary>
    /// Drag scrolling for a panel taller than its container. A drag moves the panel's Y with the
    /// finger; after the release it glides on with the last speed, slowing down each tick. The
    /// panel is kept inside the container: its top never below the container's top, its bottom
    /// never above the container's bottom.
    /// </summary>
    public class Kinetic
    {
        private const int TickMs = 40;
        private const float Friction = 0.85f;

        private TLControl panel;
        private Rectangle container;
        private Timer timer = new Timer();
        private int lastY;
        private int lastTime;
        private float speed; // pixels per tick

        public Kinetic(TLControl panel, Rectangle container)
        {
            this.panel = panel;
            this.container = container;
            timer.Interval = TickMs;
            timer.Tick += new EventHandler(timer_Tick);
            panel.MouseDowned += new MouseEventHandler(panel_MouseDowned);
            panel.MouseMoved += new MouseEventHandler(panel_MouseMoved);
            panel.MouseUpped += new MouseEventHandler(panel_MouseUpped);
            panel.Resized += new EventHandler(panel_Resized);
        }

        public Rectangle Container
        {
            get { return container; }
            set { container = value; MoveTo(panel.Y); }
        }

        void panel_MouseDowned(object sender, MouseEventArgs e)
        {
            timer.Enabled = false;
            speed = 0;
            lastY = e.Y;
            lastTime = Environment.TickCount;
        }

        void panel_MouseMoved(object sender, MouseEventArgs e)
        {
            int now = Environment.TickCount;
            int dy = e.Y - lastY;
            speed = dy * TickMs / (float)Math.Max(1, now - lastTime);
            lastY = e.Y;
            lastTime = now;
            MoveTo(panel.Y + dy);
        }

        /// <summary>
        /// A release soon after the last move glides; a finger held still first does not.
        /// </summary>
        void panel_MouseUpped(object sender, MouseEventArgs e)
        {
            if (Environment.TickCount - lastTime < 3 * TickMs && Math.Abs(speed) >= 1)
                timer.Enabled = true;
        }

        void panel_Resized(object sender, EventArgs e)
        {
            MoveTo(panel.Y);
        }

        void timer_Tick(object sender, EventArgs e)
        {
            speed *= Friction;
            if (Math.Abs(speed) < 1 || !MoveTo(panel.Y + (int)speed))
                timer.Enabled = false;
        }

        /// <summary>
        /// Moves the panel to y, cut to the container. Returns false when it could not go all the
        /// way.
        /// </summary>
        private bool MoveTo(int y)
        {
            int min = Math.Min(container.Top, container.Bottom - panel.Height);
            int clamped = Math.Max(min, Math.Min(container.Top, y));
            if (clamped != panel.Y)
            {
                panel.Y = clamped;
                panel.Invalidate();
            }
            return clamped == y;
        }

        public void Dispose()
        {
            timer.Enabled = false;
            timer.Dispose();
            panel.MouseDowned -= new MouseEventHandler(panel_MouseDowned);
            panel.MouseMoved -= new MouseEventHandler(panel_MouseMoved);
            panel.MouseUpped -= new MouseEventHandler(panel_MouseUpped);
            panel.Resized -= new EventHandler(panel_Resized);
        }
    }
}
