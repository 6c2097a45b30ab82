/*
 * Editor overlay for one island. The constructor computes the island's outline intersections once
 * from the scenario's fields and intersections. Draw renders that outline as a filled and stroked
 * path offset by the camera, and Collision tests the mouse against the island's field centers. The
 * outline list is only assigned in the constructor, so a changed island needs a new IslandVisual.
 */
using System.Collections.Generic;

using fenrirex;
using GarraLia.Rendering;
using GarraLia.Model;

namespace GarraLia.Views
{
    public class IslandVisual
    {
        #region Properties

        public IslandModel IslandModel { get; set; }
        public ScenarioController ScenarioController { get; set; }

        public bool Selected { get; set; }

        #endregion

        #region Constructor

        public IslandVisual(IslandModel islandModel, ScenarioController scenarioController)
        {
            IslandModel = islandModel;
            ScenarioController = scenarioController;

            _cornerIntersections = IslandUtility.GetOutlinePointsForIsland(IslandModel, scenarioController.Scenario.fields, scenarioController.Scenario.intersections);
        }

        #endregion

        #region Methods

        public void Draw(int cameraX, int cameraY, float cameraZoom)
        {
            List<Vector2> points = new List<Vector2>();
            Vector2 lastPoint = Vector2.Empty;
            Vector2 firstPoint = Vector2.Empty;

            // Create outline
            Vector2 position;
            // The first corner is not added in the loop but appended after it, so corners A, B, C
            // yield the path B, C, A, which ends back at the start.
            foreach (IntersectionScenarioModel pointModel in _cornerIntersections)
            {
                position = IntersectionVisualUtil.GetPositionOfIntersection(pointModel);
                position += new Vector2(cameraX, cameraY);

                if (lastPoint != Vector2.Empty)
                    points.Add(position);
                if (firstPoint == Vector2.Empty)
                    firstPoint = position;

                lastPoint = position;
            }
            points.Add(firstPoint);
            // Draw the shape
            RenderContext.GetContext().FillPath(points, 0.9f, 0.4f, 0.2f, 0.5f);
            RenderContext.GetContext().DrawPath(points, 0.9f, 0.4f, 0.2f, 0.95f);
        }

        public bool Collision(int cameraX, int cameraY, int mouseX, int mouseY)
        {
            Vector2 pos;
            foreach (FieldPositionModel model in IslandModel.fields)
            {
                pos = Hexagon.GetPositionOfField(model.row, model.col);
                pos.X += cameraX;
                pos.Y += cameraY;
                // Each hex is approximated by a circle of Hexagon.Radius around its center, and
                // the first field hit returns true.
                if (pos.Distance(new Vector2(mouseX, mouseY)) < Hexagon.Radius)
                    return true;
            }

            return false;
        }
        #endregion

        private List<IntersectionScenarioModel> _cornerIntersections;
    }
}
