/*
 * A save or load slot entry: a toggle button with a name label and a date label. The inner button
 * reports to this object. This object passes each click, select and deselect on to the listener
 * under the slot's own id, not the button's, so the listener learns which slot was used.
 */
using GarraLia.Model;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    public class LoadSlotButton : ContainerControl, IButtonEvent
    {
        public string Name
        {
            get { return lbl_name.Text; }
            set { lbl_name.Text = value; }
        }

        public string DateText
        {
            get { return lbl_date.Text; }
            set { lbl_date.Text = value; }
        }

        ButtonControl btn;
        LabelControl lbl_name = new LabelControl("lbl_name","no",HorizontalAlignment.Left,VerticalAlignment.Center);
        LabelControl lbl_date = new LabelControl("lbl_date", "no", HorizontalAlignment.Right, VerticalAlignment.Center);

        IButtonEvent _listener;
        public LoadSlotButton(string id, IButtonEvent eventListener = null)
            : base(id)
        {
            _listener = eventListener;

            // Passing this as the listener routes the button's events through the IButtonEvent
            // methods below; the button's id gets an _btn suffix.
            btn = new ButtonControl(id + "_btn", "btn_saveslot", this, HorizontalAlignment.Center, VerticalAlignment.Center);
            btn.ToggleButton = true;
            AddChild(btn);
            AddChild(lbl_name);
            AddChild(lbl_date);
        }

        #region IButtonEvent Members

        public void Clicked(string buttonId)
        {
            if(_listener != null)
            {
                // buttonId is not used and the slot id is reported instead; with no listener the
                // event is dropped.
                _listener.Clicked(Id);
            }
        }

        public void Selected(string buttonId)
        {
            if (_listener != null)
            {
                _listener.Selected(Id);
            }
        }

        public void Deselected(string buttonId)
        {
            if (_listener != null)
            {
                _listener.Deselected(Id);
            }
        }

        /// <summary>
        /// Both state properties forward to the inner button, which holds the actual state.
        /// </summary>
        public bool Disabled
        {
            get
            {
                return btn.Disabled;
            }
            set
            {
                btn.Disabled = value;
            }
        }

        public bool ToggleState
        {
            get { return btn.ToggleState; }
            set { btn.ToggleState = value; }
        }
        #endregion
    }
}
