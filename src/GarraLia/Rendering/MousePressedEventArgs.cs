/*
 * Carries the pointer's integer X and Y coordinates for a mouse-button press, set once at
 * construction.
 */
using System;

namespace GarraLia.Rendering
{
    public class MousePressedEventArgs : EventArgs
    {
        public int X { get; private set; }
        public int Y { get; private set; }

        public MousePressedEventArgs(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
