using System;
using System.Collections.Generic;

using fenrirex;
using GarraLia.Model;

namespace GarraLia.Views
{
    public static class IslandUtility
    {
        /// <summary>
        /// Die Kreuzungen an den Randecken der Insel, der Reihe nach um sie herum. Ecken ohne
        /// Kreuzung (am Kartenrand) fehlen.
        /// </summary>
        public static List<IntersectionScenarioModel> GetOutlinePointsForIsland(IslandModel island, List<FieldScenarioModel> fields, List<IntersectionScenarioModel> intersections)
        {
            // Side k of a field (ECornerTypes k + 1) runs from its corner k to corner k + 1, so
            // the sides that face away from the island chain into the outline.
            Dictionary<string, Vector2> nextCorner = new Dictionary<string, Vector2>();
            string start = null;
            foreach (FieldScenarioModel field in fields)
            {
                if (!island.fields.Contains(field.pos))
                {
                    continue;
                }

                Vector2 center = Hexagon.GetPositionOfField(field.pos.row, field.pos.col);
                for (int side = 0; side < 6; side++)
                {
                    FieldScenarioModel neighbour = ScenarioController.GetFieldAtCorner(field, (ECornerTypes)(side + 1), fields);
                    if (neighbour != null && island.fields.Contains(neighbour.pos))
                    {
                        continue;
                    }

                    string from = CornerKey(center + Hexagon.GetOffsetOfCorner(side));
                    nextCorner[from] = center + Hexagon.GetOffsetOfCorner(side + 1);
                    if (start == null)
                    {
                        start = from;
                    }
                }
            }

            List<IntersectionScenarioModel> outline = new List<IntersectionScenarioModel>();
            string key = start;
            for (int i = 0; key != null && i < nextCorner.Count; i++)
            {
                Vector2 corner = nextCorner[key];
                IntersectionScenarioModel intersection = intersections.Find(n => IntersectionVisualUtil.GetPositionOfIntersection(n).Distance(corner) < Hexagon.Radius / 4f);
                if (intersection != null)
                {
                    outline.Add(intersection);
                }

                key = CornerKey(corner);
                if (key == start || !nextCorner.ContainsKey(key))
                {
                    break;
                }
            }
            return outline;
        }

        /// <summary>
        /// Corners lie on a grid of half a radius across and a quarter height down, so rounding to
        /// it names one corner the same from each of its fields.
        /// </summary>
        private static string CornerKey(Vector2 corner)
        {
            return Math.Round(corner.X * 2 / Hexagon.Radius) + ":" + Math.Round(corner.Y * 4 / Hexagon.GetHeight());
        }
    }
}
