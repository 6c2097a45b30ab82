/*
 * Draws one intersection scenario model on screen and tests whether a mouse position hits it. Draw
 * asks IntersectionVisualUtil for the intersection's position, shifts it by the camera offset, and
 * picks a sprite name from the intersection type. DrawIntersectionImage then looks that sprite up
 * in ContentMgr and draws it centred on the point. Collision finds its centre differently: it
 * averages the Hexagon positions of the intersection's fields, adds the camera offset, and reports
 * a hit within a fixed radius. Selected is stored for callers and does not change drawing here.
 */
using GarraLia.Content;
using fenrirex;
using GarraLia.Rendering;
using GarraLia.Model;

namespace GarraLia.Views
{
    public class IntersectionVisual
    {
        IntersectionScenarioModel _intersectionModel;
        /// <summary>
        /// Hit radius in screen units; Collision reports a hit only when the mouse is strictly
        /// closer than this to the centre.
        /// </summary>
        private const float _selectionRadius = 15;
        private bool _selected;
        public IntersectionScenarioModel IntersectionModel
        {
            get
            {
                return _intersectionModel;
            }
            private set
            {
                _intersectionModel = value;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public IntersectionVisual(IntersectionScenarioModel intersectionModel)
        {
            IntersectionModel = intersectionModel;
        }

        public void Draw(int cameraX, int cameraY, float cameraZoom)
        {
            Vector2 pos = IntersectionVisualUtil.GetPositionOfIntersection(IntersectionModel);
            pos += new Vector2(cameraX, cameraY);


            // None and any type not listed draw nothing, and CityWithWall reuses the plain city
            // sprite, so the two city types look the same on screen.
            switch (IntersectionModel.type)
            {
                case EIntersectionTypes.EIntersectionType_None:
                    break;
                case EIntersectionTypes.EIntersectionType_Treasure:
                    {
                        DrawIntersectionImage("building_treasure", ref pos);
                        break;
                    }
                case EIntersectionTypes.EIntersectionType_Dragon:
                    {
                        DrawIntersectionImage("dragon", ref pos);
                        break;
                    }
                case EIntersectionTypes.EIntersectionType_Settlement:
                    {
                        DrawIntersectionImage("building_settlement_blue", ref pos);
                        break;
                    }
                case EIntersectionTypes.EIntersectionType_City:
                    {
                        DrawIntersectionImage("building_city_blue", ref pos);
                        break;
                    }
                case EIntersectionTypes.EIntersectionType_CityWithWall:
                    {
                        DrawIntersectionImage("building_city_blue", ref pos);
                        break;
                    }
                case EIntersectionTypes.EIntersectionType_Knight:
                    {
                        DrawIntersectionImage("knight_active1_blue", ref pos);
                        break;
                    }
            }
        }

        /// <summary>
        /// Subtracting half the sprite's real width and height centres the image on pos; a name for
        /// which ContentMgr returns null is skipped without drawing. pos is passed by ref but not
        /// changed.
        /// </summary>
        void DrawIntersectionImage(string spriteName, ref Vector2 pos)
        {
            Sprite sprite = ContentMgr.GetSprite(spriteName);

            if (sprite != null)
            {
                RenderContext.GetContext().DrawImage(sprite, pos.X - sprite.RealWidth / 2, pos.Y - sprite.RealHeight / 2);
            }
        }

        public bool Collision(int cameraX, int cameraY, int mouseX, int mouseY)
        {
            Vector2 pos = new Vector2();
            // Example: fields placed at (0,0) and (20,10) sum to (20,10), the division by a count
            // of 2 gives (10,5), and a camera of (100,50) moves the test point to (110,55).
            foreach (FieldPositionModel fieldModel in IntersectionModel.fields)
            {
                pos += Hexagon.GetPositionOfField(fieldModel.row, fieldModel.col);
            }
            pos /= IntersectionModel.fields.Count;
            pos += new Vector2(cameraX, cameraY);

            return pos.Distance(new Vector2(mouseX, mouseY)) < _selectionRadius;
        }
    }
}
