/*
 * Shows a message in a 600×300 window with an accept button and, when canCanceled is true, a
 * cancel button. Clicked raises the window's canceled notification for btn_cancel and its close
 * notification for any other button id.
 */
namespace GarraLia.Controls.GUI
{
    public class MessageWindow : WindowControl, IButtonEvent
    {
        private LabelControl lbl_message;
        private ButtonControl btn_accept;
        private ButtonControl btn_cancel;

        public MessageWindow(string id, string title, string message, bool canCanceled, EditorGUI guiHost)
            : base(id,title, new Model.Vector2(600, 300), guiHost)
        {
            lbl_message = new LabelControl("lbl_message", message, HorizontalAlignment.None, VerticalAlignment.None);
            lbl_message.Multiline = true;
            lbl_message.Position.X = 25;
            lbl_message.Position.Y = 50;
            // The label fills the window minus its margins: 600 − 2 × 25 = 550 wide and 300 − 2 ×
            // 50 = 200 tall.
            lbl_message.Size.X = Size.X - lbl_message.Position.X * 2;
            lbl_message.Size.Y = Size.Y - lbl_message.Position.Y * 2;
            this.AddChild(lbl_message);

            if (canCanceled)
            {
                btn_cancel = new ButtonControl("btn_cancel", "btn_cancel", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
                btn_cancel.Position.Y -= 20;
                btn_cancel.Position.X = 120;
                this.AddChild(btn_cancel);
            }

            btn_accept = new ButtonControl("btn_accept", "btn_accept", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            btn_accept.Position.Y -= 20;
            btn_accept.Position.X = 50;
            this.AddChild(btn_accept);
        }

        #region IButtonEvent-Implementation
        public void Clicked(string buttonId)
        {
            if (buttonId == "btn_cancel")
            {
                this.CallOnWindowCanceled();
            }
            else
            {
                this.CallOnWindowClose();
            }
        }

        /// <summary>
        /// Selected and Deselected are empty because this window does not track button selection;
        /// IButtonEvent still requires them.
        /// </summary>
        public void Selected(string buttonId)
        {
        }

        public void Deselected(string buttonId)
        {
        }
        #endregion
    }
}
