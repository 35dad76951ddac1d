using System;
using System.Windows.Forms;

namespace ThrottleLock.Layers.movements
{
    /// <summary>
    /// Moves MovingObject on a timer, one Step a tick, and repaints its window after each step.
    /// Stoped is raised once, when Step reports the end.
    /// </summary>
    public abstract class Movement
    {
        public delegate void MovementTickEvent(Movement Sender);
        public event MovementTickEvent Stoped;

        public AbsLayer MovingObject;
        private Timer timer = new Timer();

        protected Movement(AbsLayer movingObject)
        {
            MovingObject = movingObject;
            timer.Interval = 25;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public void Start()
        {
            timer.Enabled = true;
        }

        /// <summary>
        /// Moves one step; returns false once the movement has ended.
        /// </summary>
        protected abstract bool Step();

        void timer_Tick(object sender, EventArgs e)
        {
            bool moving = Step();
            MovingObject.Parent.Invalidate();
            if (!moving)
            {
                timer.Enabled = false;
                timer.Dispose();
                if (Stoped != null) Stoped(this);
            }
        }
    }
}
