/*
 * Computes pixel geometry for a grid of hexagons with corners at 0° and 180°, using a shared
 * Radius of 83. Columns are spaced three quarters of a width apart, and odd columns are shifted
 * down by half a height, so neighbouring columns interlock.
 */
using System;

namespace GarraLia.Model
{
    public static class Hexagon
    {
        public static int Radius = 83;

        public static int GetWidth()
        {
            return Radius * 2;
        }

        /// <summary>
        /// Uses the x of the field just past the last column in row 0; for example, 10 columns give
        /// 10 × 124.5 = 1245.
        /// </summary>
        public static int GetTotalWidth(uint columns)
        {
            return (int)GetPositionOfField(0, columns).X;
        }

        public static int GetHeight()
        {
            // Twice the y of the 120° corner: round(83 × sin 120° × 2) = round(143.76) = 144.
            return (int)Math.Round(UnitCirclePosition(120f).Y * 2.0);
        }

        public static int GetTotalHeight(uint rows)
        {
            return (int) GetPositionOfField(rows, 0).Y;
        }

        /// <summary>
        /// Corner 0 lies at −120°, and each following corner is 60° further on; for example, corner
        /// 0 is (−41.5, −71.9).
        /// </summary>
        public static Vector2 GetOffsetOfCorner(int cornerNumber)
        {
            float angle = cornerNumber * 60f - 120f;
            return UnitCirclePosition(angle);
        }

        /// <summary>
        /// For example, row 2, column 3 gives x = 3 × 166 / 4 × 3 = 373.5 and y = 2 × 144 + 72 =
        /// 360.
        /// </summary>
        public static Vector2 GetPositionOfField(uint row, uint col)
        {
            Vector2 vec = new Vector2(col * GetWidth() / 4f * 3f, row * GetHeight());

            if (col % 2 == 1)
                vec.Y += GetHeight() / 2;

            return vec;
        }

        public static Vector2 UnitCirclePosition(float angle)
        {
            float radian = DegreeToRadian(angle);
            Vector2 vecUC = new Vector2((float)Math.Cos(radian), (float)Math.Sin(radian));
            vecUC *= Radius;

            return vecUC;
        }

        static float DegreeToRadian(float angle)
        {
            return (float)(Math.PI / 180f) * angle;
        }
    }
}
