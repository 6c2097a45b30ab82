using GarraLia.Model;
using GarraLia.Rendering;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Ein natives Textfeld des RenderContext, das an der Bildschirmposition des Controls liegt.
    /// Text und Zustand hält das native Textfeld.
    /// </summary>
    public class TextboxControl : BaseControl
    {
        private TextboxBase _textbox;
        private Vector2 _placedAt = Vector2.Empty;

        public TextboxControl(string id, Vector2 size, bool multiline)
            : base(id)
        {
            Size = size;
            _textbox = RenderContext.GetContext().CreateTextbox(0, 0, (int)size.X, (int)size.Y);
            _textbox.Multiline = multiline;
            _textbox.Size = size;
        }

        public string Text
        {
            get { return _textbox.Text; }
            set { _textbox.Text = value; }
        }

        public bool PasswordField
        {
            get { return _textbox.PasswordField; }
            set { _textbox.PasswordField = value; }
        }

        public bool Editable
        {
            get { return _textbox.Editable; }
            set { _textbox.Editable = value; }
        }

        /// <summary>
        /// BaseControl sets Visible before the native text box exists.
        /// </summary>
        public override bool Visible
        {
            get { return _textbox == null || _textbox.Visible; }
            set
            {
                if (_textbox != null)
                {
                    _textbox.Visible = value;
                }
                OnVisibilityChanged();
            }
        }

        public override void OnInitialize()
        {
            Place();
        }

        /// <summary>
        /// The native text box draws itself; it is only moved when the control has moved.
        /// </summary>
        public override void DrawThis()
        {
            Place();
        }

        private void Place()
        {
            Vector2 position = GetScreenPosition();
            if (position != _placedAt)
            {
                _placedAt = position;
                _textbox.Position = position;
            }
        }

        public override void OnDestroyed()
        {
            _textbox.Destroy();
        }
    }
}
