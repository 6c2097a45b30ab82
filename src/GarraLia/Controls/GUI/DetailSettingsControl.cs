/*
 * Provides an abstract side panel that stacks labelled option rows on a sidebar background. It
 * turns each row's events into calls to abstract methods keyed by the row's id. Rows are placed
 * top to bottom by a running offset, so the order of the Add calls is the order on screen.
 * Subclasses add rows in their constructor and implement RotateLeft, RotateRight, Select, Checked
 * and Unchecked to apply each change. The sidebar sprite comes from ContentMgr, which must be
 * initialized with that sprite before a panel is built, because every Add method reads its width.
 */
using System;
using System.Collections.Generic;
using GarraLia.Content;
using GarraLia.Model;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    public abstract class DetailSettingsControl : ContainerControl
    {
        private Sprite _background;
        private List<LabelSelectControl> _controls = new List<LabelSelectControl>();
        /// <summary>
        /// Y of the next row: it starts 30 px below the panel top and grows by each row's height
        /// plus a 10 px gap. For example, a first row 20 px tall sits at 30 and the next at 60.
        /// </summary>
        float sizeY = 30;
        public DetailSettingsControl(string id)
            : base(id)
        {
            _background = ContentMgr.GetSprite("sidebar");
        }

        public void AddLabelRow(string id, string text)
        {
            // Rows sit 20 px in from the left and are 30 px narrower than the background, leaving
            // 10 px on the right.
            LabelSelectControl control = new LabelSelectControl(id, text, _background.RealWidth - 30,LabelSelectControl.LabelSelectTypes.LabelOnly);
            control.Position = new Vector2(20, sizeY);
            // The row's size is read right after construction, so the control must have measured
            // itself in its constructor.
            sizeY += control.Size.Y + 10;
            AddChild(control);
        }

        public void AddLabelRotateRow(string id, string text)
        {
            LabelSelectControl control = new LabelSelectControl(id, text, _background.RealWidth - 30, LabelSelectControl.LabelSelectTypes.Rotate);
            control.Position = new Vector2(20, sizeY);
            sizeY += control.Size.Y + 10;
            control.OnRotateLeft += new EventHandler<EventArgs>(control_OnRotateLeft);
            control.OnRotateRight += new EventHandler<EventArgs>(control_OnRotateRight);
            AddChild(control);
        }

        public void AddLabelArrowRow(string id, string text, List<TypeSelectControl.TypeDefinition> input, int initialState)
        {
            LabelSelectControl control = new LabelSelectControl(id, text, _background.RealWidth - 30, LabelSelectControl.LabelSelectTypes.Arrow,input,initialState);
            control.Position = new Vector2(20, sizeY);
            control.OnSelectedChanged += new EventHandler<EventArgs>(control_OnSelectedChanged);
            sizeY += control.Size.Y + 10;
            AddChild(control);
        }
        public void AddLabelSignRow(string id, string text, List<TypeSelectControl.TypeDefinition> input, int initialState)
        {
            LabelSelectControl control = new LabelSelectControl(id, text, _background.RealWidth - 30, LabelSelectControl.LabelSelectTypes.Sign, input, initialState);
            control.Position = new Vector2(20, sizeY);
            control.OnSelectedChanged += new EventHandler<EventArgs>(control_OnSelectedChanged);
            sizeY += control.Size.Y + 10;
            AddChild(control);
        }

        public void AddLabelCheckButtonRow(string id, string text, bool initialState)
        {
            // A checkbox row has no option list; its initial state is passed as 1 for checked and
            // 0 for unchecked.
            LabelSelectControl control = new LabelSelectControl(id, text, _background.RealWidth - 30, LabelSelectControl.LabelSelectTypes.Checkbox,null,initialState ? 1 : 0);
            control.Position = new Vector2(20, sizeY);
            control.OnCheckedChange += new EventHandler<EventArgs>(control_OnCheckedChange);
            sizeY += control.Size.Y + 10;
            AddChild(control);
        }

        public override void DrawThis()
        {
            Vector2 pos = GetScreenPosition();
            // The background is drawn before base.DrawThis so the children appear on top of it.
            RenderContext.GetContext().DrawImage(_background, pos.X, pos.Y);

            base.DrawThis();
        }

        /// <summary>
        /// The panel is 20 px taller than its children, and its width always matches the
        /// background, whatever the children measure. A FixedSize panel keeps its size.
        /// </summary>
        protected override void UpdateSize()
        {
            if (FixedSize)
            {
                return;
            }
            base.UpdateSize();
            Size.Y += 20;
            Size.X = _background.RealWidth;
        }

        private void control_OnRotateRight(object sender, EventArgs e)
        {
            // Only LabelSelectControl senders are routed; anything else is ignored.
            LabelSelectControl control = sender as LabelSelectControl;

            if (control != null)
            {
                RotateRight(control.Id);
            }
        }

        private void control_OnRotateLeft(object sender, EventArgs e)
        {
            LabelSelectControl control = sender as LabelSelectControl;

            if (control != null)
            {
                RotateLeft(control.Id);
            }
        }

        private void control_OnSelectedChanged(object sender, EventArgs e)
        {
            LabelSelectControl control = sender as LabelSelectControl;

            if (control != null)
            {
                // The row id tells the subclass which setting changed, and SelectedId gives its
                // new value.
                Select(control.Id, control.SelectedId);
            }
        }

        private void control_OnCheckedChange(object sender, EventArgs e)
        {
            LabelSelectControl control = sender as LabelSelectControl;

            if (control != null)
            {
                // Checked is read after the toggle, so it holds the new state.
                if (control.Checked)
                {
                    Checked(control.Id);
                }
                else
                {
                    Unchecked(control.Id);
                }
            }
        }

        public override bool MouseMove(Vector2 position)
        {
            // Children still get the event through base, but the panel returns true whatever base
            // returned.
            base.MouseMove(position);
            return true;
        }

        public override bool MouseDown(Vector2 position)
        {
            base.MouseDown(position);
            return true;
        }

        public override bool MouseUp(Vector2 position)
        {
            base.MouseUp(position);
            return true;
        }

        /// <summary>
        /// Each abstract handler receives the id that was given when the row was added.
        /// </summary>
        public abstract void RotateLeft(string id);

        public abstract void RotateRight(string id);

        public abstract void Select(string id, int value);

        public abstract void Checked(string id);
        public abstract void Unchecked(string id);
    }
}
