using System;

namespace ThrottleLock.Layers.movements
{
    /// <summary>
    /// Slides a layer to (TargetX, TargetY): each tick covers a third of the way left, at least a
    /// pixel, so it slows down as it arrives.
    /// </summary>
    public class GoToMovement : Movement
    {
        public int TargetX;
        public int TargetY;

        public GoToMovement(AbsLayer layer) : base(layer)
        {
        }

        static int Toward(int from, int to)
        {
            int step = (to - from) / 3;
            if (step == 0) step = Math.Sign(to - from);
            return from + step;
        }

        protected override bool Step()
        {
            MovingObject.X = Toward(MovingObject.X, TargetX);
            MovingObject.Y = Toward(MovingObject.Y, TargetY);
            return MovingObject.X != TargetX || MovingObject.Y != TargetY;
        }
    }
}
