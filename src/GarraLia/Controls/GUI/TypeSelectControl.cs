/*
 * A left/right stepper over a list of TypeDefinition entries. The current entry's Text is shown in
 * a centred label between two buttons, and OnSelectedChanged is raised on each step. The control
 * passes itself as the event sink for both buttons. Their ids are its own id plus "_btn_left" or
 * "_btn_right", and Clicked matches those ids to move the index held in _typeId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    public class TypeSelectControl : ContainerControl, IButtonEvent
    {
        public event EventHandler<EventArgs> OnSelectedChanged;

        private ButtonControl leftButton;
        private ButtonControl rightButton;
        private LabelControl label;

        private List<TypeDefinition> _types;

        /// <summary>
        /// Position in _types, not a TypeDefinition.Id. It starts at 0, and it stays 0 when
        /// initialState matches no entry.
        /// </summary>
        private int _typeId;

        public enum ButtonTypes
        {
            Arrow,
            Signs
        }

        /// <summary>
        /// Maps the current index back to the entry's Id. For example, entries with Ids 5 and 9 at
        /// index 1 give 9. This needs a non-empty list.
        /// </summary>
        public int SelectedId { get { return _types[_typeId].Id; } }


        public TypeSelectControl(string id,int space, List<TypeDefinition> types, ButtonTypes buttonType = ButtonTypes.Arrow, int? initialState = null)
            : base(id)
        {
            _types = types;

            string leftSprite  = buttonType == ButtonTypes.Arrow ? "btn_left" : "btn_minus";
            string rightSprite = buttonType == ButtonTypes.Arrow ? "btn_right" : "btn_plus";

            leftButton = new ButtonControl(id + "_btn_left", leftSprite, this);
            AddChild(leftButton);

            label = new LabelControl(id + "_label", "");
            if (initialState.HasValue)
            {
                // Linear search for the entry whose Id equals initialState. If none matches, the
                // label text stays empty.
                int idx = 0;
                foreach (var td in types)
                {
                    if (td.Id == initialState.Value)
                    {
                        this.label.Text = td.Text;
                        this._typeId = idx;
                        break;
                    }
                    idx++;
                }
            }
            else if (this._types != null && this._types.Count > 0)
            {
                label.Text = this._types[0].Text;
            }
            label.verticalAlignment = VerticalAlignment.Center;
            label.horizontalAlignment = HorizontalAlignment.Center;
            AddChild(label);

            rightButton = new ButtonControl(id + "_btn_right", rightSprite, this);
            // Shifts the right button by the left button's width plus the space argument, leaving
            // a gap of that width for the label.
            rightButton.Position.X += leftButton.Size.X + space;
            AddChild(rightButton);
        }

        public void Clicked(string buttonId)
        {
            // Compares against the ids built in the constructor, so a renamed button id must
            // change in both places.
            if (buttonId == Id + "_btn_left")
            {
                // At index 0 the left button does nothing and raises no event.
                if (_typeId > 0 && _types != null && _typeId - 1 < _types.Count)
                {
                    _typeId--;
                    label.Text = _types[_typeId].Text;
                    if(OnSelectedChanged != null)
                        OnSelectedChanged(this,EventArgs.Empty);
                }
            }
            else
            if (buttonId == Id + "_btn_right")
            {
                // Stops at the last entry. With 3 entries at index 2, the test is 2+1 < 3, which
                // is false, so nothing changes.
                if (_types != null && _typeId + 1 < _types.Count)
                {
                    _typeId++;
                    label.Text = _types[_typeId].Text;
                    if (OnSelectedChanged != null)
                        OnSelectedChanged(this, EventArgs.Empty);
                }
            }
        }

        public class TypeDefinition
        {
            public int Id;
            public string Text;

            public TypeDefinition(int id, string text)
            {
                Id = id;
                Text = text;
            }
        }

        /// <summary>
        /// Only Clicked changes the selection here; these two callbacks do nothing.
        /// </summary>
        public void Selected(string buttonId)
        {
        }

        public void Deselected(string buttonId)
        {
        }
    }
}
