/*
 * Carries the new width and height in pixels for a resize notification, set once at construction.
 */
using System;

namespace GarraLia.Rendering
{
    public class ResizeEventArgs : EventArgs
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        public ResizeEventArgs(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }
    }
}
