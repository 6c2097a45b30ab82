/*
 * A single-line text label that sizes itself to its text through the render context and draws that
 * text at its screen position.
 */
using GarraLia.Model;
using GarraLia.Rendering;
namespace GarraLia.Controls.GUI
{
    public class LabelControl : BaseControl
    {
        private string _text = "";
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                UpdateText(value);
            }
        }

        public bool Multiline = false;

        public LabelControl(string id, string text, HorizontalAlignment horAlignment = HorizontalAlignment.None, VerticalAlignment vertAlignment = VerticalAlignment.None)
            : base(id)
        {
            horizontalAlignment = horAlignment;
            verticalAlignment = vertAlignment;
            UpdateText(text);
        }

        private void UpdateText(string value)
        {
            _text = value;

            // Multiline is still false while the constructor runs, so the first text is always
            // measured. Setting Multiline afterwards only stops later text changes from resizing
            // the label.
            if (Multiline)
            {
                return;
            }

            Size = RenderContext.GetContext().MeasureString(_text);
        }

        public override void DrawThis()
        {
            // Empty text draws nothing, but the label keeps the size measured for it.
            if (_text.Length > 0)
            {
                Vector2 pos = GetScreenPosition();
                RenderContext.GetContext().DrawString(_text, (int)pos.X, (int)pos.Y);
            }
        }
    }
}
