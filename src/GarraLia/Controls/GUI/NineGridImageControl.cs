/*
 * Draws a resizable frame from nine sprites: four fixed-size corners, four edges stretched along
 * one axis, and a center stretched both ways to fill Size. The constructor loads the sprites once,
 * and DrawThis recomputes every rectangle from the current screen position and Size on each call,
 * so a resize needs no other step.
 */
using GarraLia.Model;
using GarraLia.Content;
using GarraLia.Util;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    public class NineGridImageControl : BaseControl
    {
        private Sprite _topLeft;
        private Sprite _top;
        private Sprite _topRight;
        private Sprite _centerLeft;
        private Sprite _center;
        private Sprite _centerRight;
        private Sprite _bottomLeft;
        private Sprite _bottom;
        private Sprite _bottomRight;

        public NineGridImageControl(string id, string imagePrefix)
            : base(id)
        {
            // Suffixes "1" to "9" run in reading order, with "1" the top-left, "5" the center and
            // "9" the bottom-right, so a sprite set named in another order puts pieces in the
            // wrong cells.
            _topLeft = ContentMgr.GetSprite(imagePrefix + "1");
            _top = ContentMgr.GetSprite(imagePrefix + "2");
            _topRight = ContentMgr.GetSprite(imagePrefix + "3");
            _centerLeft = ContentMgr.GetSprite(imagePrefix + "4");
            _center = ContentMgr.GetSprite(imagePrefix + "5");
            _centerRight = ContentMgr.GetSprite(imagePrefix + "6");
            _bottomLeft = ContentMgr.GetSprite(imagePrefix + "7");
            _bottom = ContentMgr.GetSprite(imagePrefix + "8");
            _bottomRight = ContentMgr.GetSprite(imagePrefix + "9");
        }

        public override void DrawThis()
        {
            Vector2 pos = GetScreenPosition();

            Rectangle rectTopLeft = new Rectangle(pos.X,
                                                  pos.Y,
                                                  _topLeft.Width,
                                                  _topLeft.Height);

            // Right-hand pieces are anchored to the right edge at pos.X + Size.X - width, so a
            // 100-wide control with a 12-wide corner puts it at pos.X + 88.
            Rectangle rectTopRight = new Rectangle(pos.X + (int)Size.X - _topRight.Width,
                                                       pos.Y,
                                                       _topRight.Width,
                                                       _topRight.Height);

            // The top edge starts one pixel inside the top-left corner and is two pixels wider
            // than the gap between corners, so it overlaps each corner by one pixel. Example:
            // Size.X 100, corners 10 and 12 wide, pos.X 0 gives x 9 and width 80, covering 9 to
            // 88.
            Rectangle rectTop = new Rectangle(rectTopLeft.X + rectTopLeft.Width - 1,
                                                  pos.Y,
                                                  (int)Size.X - rectTopLeft.Width - rectTopRight.Width + 2,
                                                  _top.Height);


            // The middle-row height is what Size.Y leaves after the top and bottom pieces. With
            // Size.Y 40 and corners 16 high it is 8, and it drops to zero or below when the
            // control is shorter than both corners together.
            Rectangle rectCenterLeft = new Rectangle(pos.X,
                                            pos.Y + rectTopLeft.Height,
                                            _centerLeft.Width,
                                            (int)Size.Y - _topLeft.Height - _bottomLeft.Height);

            Rectangle rectCenterRight = new Rectangle(pos.X + (int)Size.X - _centerRight.Width,
                                            pos.Y + rectTopRight.Height,
                                            _centerRight.Width,
                                            (int)Size.Y - _topRight.Height - _bottomRight.Height);

            // The center gets the same one-pixel horizontal overlap as the top and bottom edges,
            // but no vertical overlap.
            Rectangle rectCenter = new Rectangle(rectCenterLeft.X + rectCenterLeft.Width - 1,
                                            pos.Y + rectTop.Height,
                                            (int)Size.X - rectCenterLeft.Width - rectCenterRight.Width + 2,
                                            (int)Size.Y - _top.Height - _bottom.Height);


            Rectangle rectBottomLeft = new Rectangle(pos.X,
                                                          pos.Y + (int)Size.Y - _bottomLeft.Height,
                                                          _bottomLeft.Width,
                                                          _bottomLeft.Height);

            Rectangle rectBottomRight = new Rectangle(pos.X + (int)Size.X - _bottomRight.Width,
                                                                pos.Y + (int)Size.Y - _bottomRight.Height,
                                                               _bottomRight.Width,
                                                               _bottomRight.Height);

            Rectangle rectBottom = new Rectangle(rectBottomLeft.X + rectBottomLeft.Width - 1,
                                                          pos.Y + (int)Size.Y - _bottom.Height,
                                                          (int)Size.X - rectBottomLeft.Width - rectBottomRight.Width + 2,
                                                          _bottom.Height);



            // Rows are drawn top, middle, bottom, each left to right, so where pieces overlap by a
            // pixel the later one covers the earlier.
            RenderContext.GetContext().DrawImageStretched(_topLeft, rectTopLeft);
            RenderContext.GetContext().DrawImageStretched(_top, rectTop);
            RenderContext.GetContext().DrawImageStretched(_topRight, rectTopRight);

            // Only the left piece's height is tested, and the whole middle row is skipped when it
            // is not positive.
            if (rectCenterLeft.Height > 0)
            {


                RenderContext.GetContext().DrawImageStretched(_centerLeft, rectCenterLeft);
                RenderContext.GetContext().DrawImageStretched(_center, rectCenter);
                RenderContext.GetContext().DrawImageStretched(_centerRight, rectCenterRight);
            }

            RenderContext.GetContext().DrawImageStretched(_bottomLeft, rectBottomLeft);
            RenderContext.GetContext().DrawImageStretched(_bottom, rectBottom);
            RenderContext.GetContext().DrawImageStretched(_bottomRight, rectBottomRight);
        }
    }
}
