using GarraLia.Model;

namespace GarraLia.Rendering
{
    /// <summary>
    /// Axis-aligned rectangle in pixels; Left and Top are X and Y.
    /// </summary>
    public class Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public int Left { get { return X; } }
        public int Top { get { return Y; } }

        /// <summary>
        /// Float values are truncated to whole pixels.
        /// </summary>
        public Rectangle(float x, float y, float width, float height)
        {
            X = (int)x;
            Y = (int)y;
            Width = (int)width;
            Height = (int)height;
        }

        public Rectangle(Vector2 position, Vector2 size)
            : this(position.X, position.Y, size.X, size.Y)
        {
        }

        /// <summary>
        /// The left and top edges are inside, the right and bottom edges are not.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return X <= point.X && point.X < X + Width && Y <= point.Y && point.Y < Y + Height;
        }
    }
}
