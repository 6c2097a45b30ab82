/*
 * Builds a pair of rotate buttons inside a container and turns their clicks into OnRotateLeft and
 * OnRotateRight events. It passes itself to each button as the IButtonEvent receiver and gets
 * their clicks back through Clicked, which tells the two buttons apart by id.
 */
using System;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Two buttons, left and right, [space] apart; each click raises its rotate event.
    /// </summary>
    public class RotateControl : ContainerControl, IButtonEvent
    {
        public event EventHandler<EventArgs> OnRotateLeft;
        public event EventHandler<EventArgs> OnRotateRight;

        private ButtonControl rotateLeft;
        private ButtonControl rotateRight;

        public RotateControl(string id, int space)
            : base(id)
        {
            rotateLeft = new ButtonControl(id + "_btn_left", "btn_rotate_left", this);
            AddChild(rotateLeft);

            rotateRight = new ButtonControl(id + "_btn_right", "btn_rotate_right", this);
            // The right button moves right by the left button's width plus space; for example,
            // width 40 and space 8 shift it by 48.
            rotateRight.Position.X += rotateLeft.Size.X + space;
            AddChild(rotateRight);
        }

        public void CallOnRotateLeft()
        {
            if (OnRotateLeft != null)
                OnRotateLeft(this, EventArgs.Empty);
        }

        public void CallOnRotateRight()
        {
            if (OnRotateRight != null)
                OnRotateRight(this, EventArgs.Empty);
        }

        public void Clicked(string buttonId)
        {
            // Ids are this control's id plus _btn_left or _btn_right, and any other id is ignored.
            if (buttonId == rotateLeft.Id)
            {
                CallOnRotateLeft();
            }
            else if (buttonId == rotateRight.Id)
            {
                CallOnRotateRight();
            }
        }

        /// <summary>
        /// Selection changes have no effect on this control.
        /// </summary>
        public void Selected(string buttonId)
        {
        }

        public void Deselected(string buttonId)
        {
        }
    }
}
