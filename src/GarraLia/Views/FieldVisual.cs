/*
 * Draws the hex fields of a scenario in screen space, shifted by a camera offset, and provides hit
 * testing and bounds for them. FieldVisual wraps one FieldScenarioModel and builds the field in
 * layers, in order: tile, coast strips on water next to land, fog, value chip, robber, harbor
 * frame and icon, shuffle-group mark, then canal sprites. All positions start from
 * Hexagon.GetPositionOfField, which gives the field's centre; each sprite is then placed by
 * subtracting half its size or a corner offset. The ScenarioController supplies the scenario's
 * field list for neighbour lookups. IntersectionVisualUtil places an intersection at the mean
 * centre of its fields.
 */
using System.Collections.Generic;
using GarraLia.Rendering;
using GarraLia.Content;
using fenrirex;
using GarraLia.Model;

namespace GarraLia.Views
{
    public class IntersectionVisualUtil
    {
        /// <summary>
        /// Averages the field centres. For example, (0,0), (30,0) and (15,30) give (15,10).
        /// </summary>
        public static Vector2 GetPositionOfIntersection(IntersectionScenarioModel intersection)
        {
            Vector2 position = new Vector2();
            foreach (FieldPositionModel field in intersection.fields)
            {
                position += Hexagon.GetPositionOfField(field.row, field.col);
            }
            position /= intersection.fields.Count;
            return position;
        }
    }

    public class FieldVisual
    {
        /// <summary>
        /// Read only by DrawMarker.
        /// </summary>
        private bool _selected = false;

        /// <summary>
        /// Used to reach the scenario's field list when looking up coast neighbours.
        /// </summary>
        private ScenarioController _scenarioController;

        public FieldScenarioModel FieldModel { get; private set; }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public FieldVisual(FieldScenarioModel fieldModel, ScenarioController scenarioController)
        {
            FieldModel = fieldModel;
            _scenarioController = scenarioController;
        }

        public void Draw(int cameraX, int cameraY, float cameraZoom)
        {
            // Centre of the hex before the camera offset. The tile is drawn from its top-left
            // corner, at the centre minus half the hex width and height.
            Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
            int width = Hexagon.GetWidth();
            int height = Hexagon.GetHeight();

            Sprite fieldSprite = ContentMgr.GetFieldSprite(FieldModel.type);
            if (fieldSprite != null)
            {
                RenderContext.GetContext().DrawImage(fieldSprite, (int)position.X - width / 2 + cameraX - 2, (int)position.Y - height / 2 + cameraY);
            }

            // Coast strips go right after the water tile, so fog and later layers cover them.
            if (FieldModel.type == EFieldTypes.EFieldTypes_Water)
                this.DrawCoast(cameraX,cameraY);

            if (FieldModel.isFogged)
            {
                Sprite fieldFogSprite = ContentMgr.GetSprite("field_fog_0");
                if (fieldFogSprite != null)
                {
                    RenderContext.GetContext().DrawImage(fieldFogSprite, (int)position.X - width / 2 + cameraX - 2, (int)position.Y - height / 2 + cameraY);
                }
            }

            // Chips are drawn only on land fields other than desert, with values 2 to 12 except 7.
            // A value of 0 or 7 draws no chip.
            if (FieldModel.type != EFieldTypes.EFieldTypes_Water &&
                FieldModel.type != EFieldTypes.EFieldTypes_Desert &&
                FieldModel.value >= 2 && FieldModel.value != 7 && FieldModel.value <= 12)
            {
                Sprite fieldValueSprite = ContentMgr.GetSprite("value_chip_" + FieldModel.value);
                // A random-value field gets a question-mark sprite next to its chip.
                Sprite fieldRandomValue = FieldModel.isRandomFieldValue ? ContentMgr.GetSprite("fragezeichen") : null;

                if (fieldRandomValue !=null)
                {
                    // The chip and the question mark are centred as one pair. With widths 40 and
                    // 20 the sum is 60, so the chip spans from the centre minus 30 to the centre
                    // plus 10, and the mark from the centre plus 10 to the centre plus 30.
                    var summedWidth = fieldValueSprite.RealWidth + fieldRandomValue.RealWidth;
                    RenderContext.GetContext().DrawImage(fieldValueSprite, position.X - (float)summedWidth / 2 + cameraX - 2, position.Y - fieldValueSprite.RealHeight / 2 + cameraY);

                    RenderContext.GetContext().DrawImage(fieldRandomValue, position.X + (float)summedWidth / 2 - fieldRandomValue.RealWidth + cameraX - 2, position.Y - fieldRandomValue.RealHeight / 2 + cameraY);
                }
                else
                {
                    RenderContext.GetContext().DrawImage(fieldValueSprite, position.X - fieldValueSprite.RealWidth / 2 + cameraX - 2, position.Y - fieldValueSprite.RealHeight / 2 + cameraY);
                }
            }
            
            if (FieldModel.robberStart)
            {
                Sprite robberSprite = ContentMgr.GetSprite("robber_0");
                RenderContext.GetContext().DrawImage(robberSprite, position.X - robberSprite.RealWidth / 2 + cameraX - 2, position.Y - robberSprite.RealHeight / 2 + cameraY);
            }


			// The harbor frame is drawn first and the resource icon on top, both centred on the
			// field.
			if(FieldModel.harborType != EHarborTypes.EHarborType_None)
            {
                this.DrawHarborImage(cameraX, cameraY, this.FieldModel.harborOrientation);
                this.DrawHarborResImage(cameraX, cameraY, this.FieldModel.harborType);
            }
			// Receives the camera-shifted centre directly, unlike the other helpers, which take
			// the camera offset.
			this.DrawShuffleGroup (position.X + cameraX, position.Y + cameraY);

            // One canal sprite is drawn for the entry corner and one for the exit corner.
            if (FieldModel.GreatCanal_isCanalField)
            {
                DrawCanal(cameraX, cameraY, FieldModel.GreatCanal_canalEntry);
                DrawCanal(cameraX, cameraY, FieldModel.GreatCanal_canalExit);
            }
        }

		private void DrawShuffleGroup (float centerX, float centerY)
		{
			// The cases split on whether the type is random and whether there is a shuffle group.
			// Random with no group draws "random". Random with a group draws the "_black" group
			// sprite and returns. A fixed type with a group draws the plain group sprite. A fixed
			// type with no group draws nothing.
			if (this.FieldModel.isRandomFieldType && this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_None) {
				this.DrawSprite (centerX,centerY, "random");
			}
			if (this.FieldModel.isRandomFieldType &&this.FieldModel.shuffleGroup != EShuffleGroupTypes.EShuffleGroupType_None) {
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Red) {
					this.DrawSprite (centerX, centerY, "shuffle_group_red_black");
				}
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Green) {
					this.DrawSprite (centerX, centerY, "shuffle_group_green_black");
				}
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Blue) {
					this.DrawSprite (centerX, centerY, "shuffle_group_blue_black");
				}
				return;
			}
			if (!this.FieldModel.isRandomFieldType && this.FieldModel.shuffleGroup != EShuffleGroupTypes.EShuffleGroupType_None) {
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Red) {
					this.DrawSprite (centerX, centerY, "shuffle_group_red");
				}
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Green) {
					this.DrawSprite (centerX, centerY, "shuffle_group_green");
				}
                if (this.FieldModel.shuffleGroup == EShuffleGroupTypes.EShuffleGroupType_Blue) {
					this.DrawSprite (centerX, centerY, "shuffle_group_blue");
				}
			}
		}

		/// <summary>
		/// Centres the named sprite on the given screen point and skips silently if the sprite is
		/// not found.
		/// </summary>
		private void DrawSprite(float centerX, float centerY, string name){
			var sprite = ContentMgr.GetSprite(name);
			if (sprite != null) {
				RenderContext.GetContext().DrawImage(sprite, centerX - sprite.RealWidth / 2, centerY - sprite.RealHeight / 2);
			}
		}

        /// <summary>
        /// Checks all six corners, so a water field can get several coast strips.
        /// </summary>
        private void DrawCoast(int cameraX, int cameraY)
        {
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_Top);
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_TopRight);
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_TopLeft);
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_Bottom);
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_BottomRight);
            CheckAndDrawCoast(cameraX, cameraY, ECornerTypes.ECornerType_BottomLeft);
        }

        private void CheckAndDrawCoast(int cameraX, int cameraY, ECornerTypes corner)
        {
            // A strip is drawn only toward a land neighbour. If no field is at that corner, or the
            // neighbour is water, nothing is drawn.
            var neighbour = ScenarioController.GetFieldAtCorner(FieldModel, corner, _scenarioController.Scenario.fields);

            if ( neighbour != null && neighbour.type != EFieldTypes.EFieldTypes_Water)
                DrawCoast(cameraX, cameraY, corner);
        }

        private void DrawCanal(int cameraX, int cameraY, ECornerTypes corner)
        {
            // A corner not listed leaves the name empty, and the method returns before drawing.
            string name = "";
            switch (corner)
            {
                case ECornerTypes.ECornerType_Top:
                    name = "canal_top";
                    break;
                case ECornerTypes.ECornerType_TopRight:
                    name = "canal_top_right";
                    break;
                case ECornerTypes.ECornerType_BottomRight:
                    name = "canal_bottom_right";
                    break;
                case ECornerTypes.ECornerType_Bottom:
                    name = "canal_buttom";
                    break;
                case ECornerTypes.ECornerType_BottomLeft:
                    name = "canal_buttom_left";
                    break;
                case ECornerTypes.ECornerType_TopLeft:
                    name = "canal_top_left";
                    break;
            }

            if (name.Length == 0)
                return;

            Sprite sprite = ContentMgr.GetSprite(name);
            if (sprite == null)
                return;

            // Every canal sprite is centred on the field's centre; the corner only chooses which
            // sprite to use.
            Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
            position = position + new Vector2(cameraX, cameraY);
            position = position - new Vector2(sprite.RealWidth / 2, sprite.RealHeight / 2);

            RenderContext.GetContext().DrawImage(sprite, position.X, position.Y);
        }

        private void DrawCoast(int cameraX, int cameraY, ECornerTypes corner)
        {
            // The sprite index is the corner's enum value minus one. For example, a corner with
            // value 3 uses "beach_2".
            int index = (int)corner - 1;
            Sprite sprite = ContentMgr.GetSprite("beach_" + index);
            if (sprite == null)
                return;

            Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
            position = position + new Vector2(cameraX, cameraY);

            // Turns the centre into the top-left point for the strip so that it sits against the
            // hex edge for that corner.
            position = position + GetCoastOffset(corner);

            RenderContext.GetContext().DrawImage(sprite, position.X, position.Y);
        }

        private Vector2 GetCoastOffset(ECornerTypes corner)
        {
            // Loads the same sprite as DrawCoast to get its size. DrawCoast calls this only after
            // it has found that sprite.
            Sprite sprite = ContentMgr.GetSprite("beach_" + ((int)corner - 1));

            // Each case aligns the sprite's edges with the hex bounds: centred at the top or
            // bottom (the bottom one moved down 1 pixel), or flush right or flush left at the top
            // or bottom. For example, with a hex 100 wide and a strip 30 wide, TopRight gives an x
            // offset of 50-30=20, so the strip ends at the hex's right edge. A corner not listed
            // gets a zero offset.
            if (corner == ECornerTypes.ECornerType_Top)
            {
                return new Vector2(-sprite.RealWidth / 2, -Hexagon.GetHeight() / 2);
            }
            if (corner == ECornerTypes.ECornerType_TopRight)
            {
                return new Vector2(Hexagon.GetWidth() / 2 - sprite.RealWidth, -Hexagon.GetHeight() / 2);
            }
            if (corner == ECornerTypes.ECornerType_BottomRight)
            {
                return new Vector2(Hexagon.GetWidth() / 2 - sprite.RealWidth, Hexagon.GetHeight() / 2 - sprite.RealHeight);
            }
            if (corner == ECornerTypes.ECornerType_Bottom)
            {
                return new Vector2(-sprite.RealWidth / 2, Hexagon.GetHeight() / 2 - sprite.RealHeight + 1);
            }
            if (corner == ECornerTypes.ECornerType_BottomLeft)
            {
                return new Vector2(-Hexagon.GetWidth() / 2, Hexagon.GetHeight() / 2 - sprite.RealHeight);
            }
            if (corner == ECornerTypes.ECornerType_TopLeft)
            {
                return new Vector2(-Hexagon.GetWidth() / 2, -Hexagon.GetHeight() / 2);
            }
            return new Vector2();
        }

        private void DrawHarborImage(int cameraX, int cameraY, ECornerTypes corner )
        {
            // The corner picks the sprite index in the same way as the coast strips, and the frame
            // is centred on the field.
            var spriteName = "harbor_" + ((int)corner - 1);

            if (spriteName.Length == 0)
                return;
            Sprite sprite = ContentMgr.GetSprite(spriteName);
            if (sprite == null)
                return;

            Vector2 pos = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
            pos = pos + new Vector2(cameraX, cameraY);
            pos = pos - new Vector2(sprite.RealWidth / 2, sprite.RealHeight / 2);

            RenderContext.GetContext().DrawImage(sprite, pos.X, pos.Y);
        }

        private void DrawHarborResImage(int cameraX, int cameraY, EHarborTypes type)
        {
            // Harbor types not listed here, such as None, leave the name empty, and the method
            // returns without drawing.
            var spriteName = "";
            if (type == EHarborTypes.EHarborType_Brick)
            {
                spriteName = "resource_icon_harbor_brick";
            }
            if (type == EHarborTypes.EHarborType_Grain)
            {
                spriteName = "resource_icon_harbor_grain";
            }
            if (type == EHarborTypes.EHarborType_Ore)
            {
                spriteName = "resource_icon_harbor_ore";
            }
            if (type == EHarborTypes.EHarborType_Wood)
            {
                spriteName = "resource_icon_harbor_wood";
            }
            if (type == EHarborTypes.EHarborType_Wool)
            {
                spriteName = "resource_icon_harbor_wool";
            }
            if (type == EHarborTypes.EHarborType_Generic)
            {
                spriteName = "resource_icon_harbor_generic";
            }

            if (spriteName.Length == 0)
                return;
            Sprite sprite = ContentMgr.GetSprite(spriteName);
            if (sprite == null)
                return;

            Vector2 pos = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
            pos = pos + new Vector2(cameraX, cameraY);
            pos = pos - new Vector2(sprite.RealWidth / 2, sprite.RealHeight / 2);

            RenderContext.GetContext().DrawImage(sprite, pos.X, pos.Y);
        }

        public void DrawMarker(int cameraX, int cameraY, float cameraZoom)
        {
            // Draws the "marker" sprite centred on the field, but only while Selected is set.
            if (_selected)
            {
                Sprite markerSprite = ContentMgr.GetSprite("marker");
                if (markerSprite == null)
                    return;

                Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);
                position = position + new Vector2(cameraX, cameraY);
                position = position - new Vector2(markerSprite.RealWidth / 2, markerSprite.RealHeight / 2);

                RenderContext.GetContext().DrawImage(markerSprite, position.X, position.Y);
            }
        }

        public bool Collision(int cameraX, int cameraY, int mouseX, int mouseY)
        {
            // Hit test in screen space: the field counts as hit when the mouse lies strictly
            // within Hexagon.Radius of its camera-shifted centre.
            Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);

            position.X += cameraX;
            position.Y += cameraY;

            return (position.Distance(new Vector2(mouseX, mouseY)) < Hexagon.Radius);
        }

        public Rectangle GetBoundary()
        {
            int width = Hexagon.GetWidth();
            int height = Hexagon.GetWidth(); //nicht GetHeight(), weil das Feld sonst öfter redrawt wird!

            Vector2 position = Hexagon.GetPositionOfField(FieldModel.pos.row, FieldModel.pos.col);

            // A box centred on the field in scenario coordinates, without the camera offset.
            return new Rectangle((int)position.X - width / 2, (int)position.Y - height / 2, width, height);
        }

        /// <summary>
        /// Joins the boxes of all fields into one bounding rectangle. With an empty list, left and
        /// top keep the int.MaxValue sentinel.
        /// </summary>
        public static Rectangle GetBoundary(List<FieldVisual> fields)
        {
            int left = int.MaxValue, top = int.MaxValue;
            int right = int.MinValue, bottom = int.MinValue;

            foreach (FieldVisual field in fields)
            {
                Rectangle rect = field.GetBoundary();
                if (left > rect.Left)
                    left = rect.Left;
                if (top > rect.Top)
                    top = rect.Top;
                // Right and bottom edges are computed as Left+Width and Top+Height, because only
                // Left, Top, Width and Height are read.
                if (right < rect.Left + rect.Width)
                    right = rect.Left + rect.Width;
                if (bottom < rect.Top + rect.Height)
                    bottom = rect.Top + rect.Height;
            }

            return new Rectangle(left, top, right - left, bottom - top);
        }
    }
}
