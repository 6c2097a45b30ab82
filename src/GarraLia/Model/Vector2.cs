using System;

namespace GarraLia.Model
{
    /// <summary>
    /// Ein Punkt oder eine Größe in Pixeln. Als struct wird jede Zuweisung kopiert, so dass
    /// Position.X eines Controls geändert werden kann, ohne Vector2.Zero zu verändern.
    /// </summary>
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        /// <summary>
        /// Marker for "no point yet"; NaN keeps it apart from every real point.
        /// </summary>
        public static Vector2 Empty { get { return new Vector2(float.NaN, float.NaN); } }

        /// <summary>
        /// Compared bit for bit, so Empty equals Empty although NaN != NaN.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.X.Equals(b.X) && a.Y.Equals(b.Y);
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2 && this == (Vector2)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        /// <summary>
        /// Adds the number to both components.
        /// </summary>
        public static Vector2 operator +(Vector2 a, float value)
        {
            return new Vector2(a.X + value, a.Y + value);
        }

        public static Vector2 operator *(Vector2 a, float factor)
        {
            return new Vector2(a.X * factor, a.Y * factor);
        }

        public static Vector2 operator /(Vector2 a, float divisor)
        {
            return new Vector2(a.X / divisor, a.Y / divisor);
        }

        /// <summary>
        /// Euclidean distance to the other point.
        /// </summary>
        public float Distance(Vector2 other)
        {
            float dx = X - other.X;
            float dy = Y - other.Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }
}
