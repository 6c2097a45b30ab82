/*
 * Defines the drawing surface and input source the editor works against. A subclass supplies the
 * abstract drawing, sizing, text box and tooltip methods, and reports window and input activity by
 * calling the CallOn methods, which raise the matching events for views and controls. GetContext
 * hands out one shared instance, so ScenarioController's map picture and the editor views draw
 * through the same object. SaveContext renders the scene off screen for the scenario thumbnail.
 */
using System;
using System.Collections.Generic;
using GarraLia.Content;
using GarraLia.Model;

namespace GarraLia.Rendering
{
    /// <summary>
    /// Zeichenfläche und Eingabequelle des Editors. Die Implementierung (RenderContextGtk) ruft die
    /// CallOnX-Methoden auf, die Views hören auf die Events.
    /// </summary>
    public abstract class RenderContext
    {
        #region Instancing
        /// <summary>
        /// Null until GetContext runs; only GetContext assigns it, so the instance is never
        /// replaced once made.
        /// </summary>
        private static RenderContext _context = null;

        /// <summary>
        /// Liefert den einen RenderContext des Programms; er wird beim ersten Aufruf erstellt.
        /// </summary>
        public static RenderContext GetContext()
        {
            // The concrete type is always RenderContextGtk.
            if (_context == null)
            {
                _context = new RenderContextGtk();
            }
            return _context;
        }
        #endregion

        /// <summary>
        /// While set, a redraw goes into the off-screen picture of SaveContext.
        /// </summary>
        public bool ScreenshotMode { get; set; }

        #region Events
        /// <summary>
        /// These are raised only from the CallOn methods below, and each CallOn does nothing when
        /// no handler is attached. The harbour, field-type and field-value events carry no data,
        /// and the editor tests send them after a field has been selected, which is the field that
        /// changes.
        /// </summary>
        public event EventHandler<EventArgs> OnInitialized;
        public event EventHandler<EventArgs> OnRedraw;
        public event EventHandler<ResizeEventArgs> OnResize;
        public event EventHandler<MouseMovedEventArgs> OnMouseMoved;
        public event EventHandler<MousePressedEventArgs> OnMousePressed;
        public event EventHandler<MouseReleasedEventArgs> OnMouseReleased;
        public event EventHandler<EventArgs> OnHarborRotateLeft;
        public event EventHandler<EventArgs> OnHarborRotateRight;
        public event EventHandler<EventArgs> OnHarborResourceTypeUp;
        public event EventHandler<EventArgs> OnHarborResourceTypeDown;
        public event EventHandler<EventArgs> OnFieldTypeUp;
        public event EventHandler<EventArgs> OnFieldTypeDown;
        public event EventHandler<EventArgs> OnFieldValueUp;
        public event EventHandler<EventArgs> OnFieldValueDown;

        public void CallOnInitialized()
        {
            if (OnInitialized != null)
                OnInitialized(this, EventArgs.Empty);
        }

        public void CallOnRedraw()
        {
            if (OnRedraw != null)
                OnRedraw(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sizes and coordinates are passed through unchanged in a new event-args object for each
        /// call.
        /// </summary>
        public void CallOnResize(int width, int height)
        {
            if (OnResize != null)
                OnResize(this, new ResizeEventArgs(width, height));
        }

        public void CallOnMouseMoved(int x, int y)
        {
            if (OnMouseMoved != null)
                OnMouseMoved(this, new MouseMovedEventArgs(x, y));
        }

        public void CallOnMousePressed(int x, int y)
        {
            if (OnMousePressed != null)
                OnMousePressed(this, new MousePressedEventArgs(x, y));
        }

        public void CallOnMouseReleased(int x, int y)
        {
            if (OnMouseReleased != null)
                OnMouseReleased(this, new MouseReleasedEventArgs(x, y));
        }

        public void CallOnHarborRotateLeft()
        {
            if (OnHarborRotateLeft != null)
                OnHarborRotateLeft(this, EventArgs.Empty);
        }

        public void CallOnHarborRotateRight()
        {
            if (OnHarborRotateRight != null)
                OnHarborRotateRight(this, EventArgs.Empty);
        }

        public void CallOnHarborResourceTypeUp()
        {
            if (OnHarborResourceTypeUp != null)
                OnHarborResourceTypeUp(this, EventArgs.Empty);
        }

        public void CallOnHarborResourceTypeDown()
        {
            if (OnHarborResourceTypeDown != null)
                OnHarborResourceTypeDown(this, EventArgs.Empty);
        }

        public void CallOnFieldTypeUp()
        {
            if (OnFieldTypeUp != null)
                OnFieldTypeUp(this, EventArgs.Empty);
        }

        public void CallOnFieldTypeDown()
        {
            if (OnFieldTypeDown != null)
                OnFieldTypeDown(this, EventArgs.Empty);
        }

        public void CallOnFieldValueUp()
        {
            if (OnFieldValueUp != null)
                OnFieldValueUp(this, EventArgs.Empty);
        }

        public void CallOnFieldValueDown()
        {
            if (OnFieldValueDown != null)
                OnFieldValueDown(this, EventArgs.Empty);
        }
        #endregion

        #region Main Process
        public abstract void Initialize();
        public abstract void Run();
        public abstract void Redraw();
        #endregion

        #region System Properties
        public abstract Vector2 GetSize();
        public abstract void SetSize(float x, float y);
        public abstract void SetTitle(string title);
        #endregion

        #region Drawing Methods
        public abstract void DrawImage(Sprite sprite, float x, float y);
        public abstract void DrawImageStretched(Sprite sprite, float x, float y, float width, float height);

        /// <summary>
        /// This overload unpacks the rectangle into the abstract x, y, width, height form.
        /// </summary>
        public void DrawImageStretched(Sprite sprite, Rectangle rect)
        {
            DrawImageStretched(sprite, rect.X, rect.Y, rect.Width, rect.Height);
        }

        public abstract void DrawString(string text, float x, float y);
        public abstract Vector2 MeasureString(string text);
        /// <summary>
        /// Both take the same list of points and a colour given as r, g, b and alpha; DrawPath
        /// draws the outline and FillPath fills it.
        /// </summary>
        public abstract void DrawPath(List<Vector2> Path, float r, float g, float b, float a);
        public abstract void FillPath(List<Vector2> Path, float r, float g, float b, float a);
        /// <summary>
        /// Uses colour A and colour B for the given rectangle; DrawGradientScreenFilled does the
        /// same over the whole surface.
        /// </summary>
        public abstract void DrawGradientRectangle(float rA, float gA, float bA, float aA, float rB, float gB, float bB, float aB, int x, int y, int width, int height);
        public abstract void DrawGradientScreenFilled(float rA, float gA, float bA, float aA, float rB, float gB, float bB, float aB);
        /// <summary>
        /// Returns a TextboxBase placed at the given rectangle.
        /// </summary>
        public abstract TextboxBase CreateTextbox(int x, int y, int width, int height);

        /// <summary>
        /// Draws the whole scene into a picture of width x height and saves it as filename.
        /// </summary>
        public abstract void SaveContext(int width, int height, string filename);
        #endregion

        #region Tooltip
        public abstract void QueueTooltip(int x, int y, string text);
        public abstract void DismissTooltip();
        #endregion
    }
}
