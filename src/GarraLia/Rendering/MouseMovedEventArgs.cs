/*
 * Carries the pointer's integer X and Y coordinates for a mouse-moved notification, set once at
 * construction.
 */
using System;

namespace GarraLia.Rendering
{
    public class MouseMovedEventArgs : EventArgs
    {
        public int X { get; private set; }
        public int Y { get; private set; }

        public MouseMovedEventArgs(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
