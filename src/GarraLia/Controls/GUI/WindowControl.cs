using System;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Basis der Dialogfenster: feste Größe, mittig im Editor, mit Rahmen und Titel.
    /// </summary>
    public class WindowControl : ContainerControl
    {
        public event EventHandler<EventArgs> OnWindowClose;
        public event EventHandler<EventArgs> OnWindowCanceled;

        protected EditorGUI _guiHost;

        private NineGridImageControl _frame;
        private LabelControl _title;

        public WindowControl(string id, string title, Vector2 size, EditorGUI guiHost)
            : base(id)
        {
            _guiHost = guiHost;
            FixedSize = true;
            Size = size;
            horizontalAlignment = HorizontalAlignment.Center;
            verticalAlignment = VerticalAlignment.Center;

            // The frame is the first child, so everything else is drawn over it.
            _frame = new NineGridImageControl(id + "_frame", "window_");
            _frame.Size = size;
            AddChild(_frame);

            _title = new LabelControl(id + "_title", title, HorizontalAlignment.Center, VerticalAlignment.None);
            _title.Position.Y = 15;
            AddChild(_title);
        }

        public void CallOnWindowClose()
        {
            if (OnWindowClose != null)
                OnWindowClose(this, EventArgs.Empty);
        }

        public void CallOnWindowCanceled()
        {
            if (OnWindowCanceled != null)
                OnWindowCanceled(this, EventArgs.Empty);
        }

        /// <summary>
        /// A visible window takes every mouse event on it, so a click does not reach the map.
        /// </summary>
        public override bool MouseMove(Vector2 position)
        {
            base.MouseMove(position);
            return Visible;
        }

        public override bool MouseDown(Vector2 position)
        {
            base.MouseDown(position);
            return Visible;
        }

        public override bool MouseUp(Vector2 position)
        {
            base.MouseUp(position);
            return Visible;
        }
    }
}
