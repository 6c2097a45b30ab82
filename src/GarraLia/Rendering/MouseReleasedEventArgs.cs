/*
 * Carries the pointer's integer X and Y coordinates for a mouse-button release, set once at
 * construction.
 */
using System;

namespace GarraLia.Rendering
{
    public class MouseReleasedEventArgs : EventArgs
    {
        public int X { get; private set; }
        public int Y { get; private set; }

        public MouseReleasedEventArgs(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
