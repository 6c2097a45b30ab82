/*
 * Implements RenderContext on GTK#. It owns a window holding a Gtk.Layout with a DrawingArea,
 * turns GTK window events into the base class's Call… notifications, and draws sprites, text,
 * paths and gradients onto the drawing area's GdkWindow. Drawing happens only in the expose
 * handler, which Redraw schedules with QueueDraw; the handler runs CallOnRedraw and then draws the
 * tooltip. SaveContext sets ScreenshotMode so that DrawImage renders into a System.Drawing bitmap,
 * while the text, stretched-image and path methods draw nothing in that mode. A BackgroundWorker
 * polls the queued tooltip and posts a redraw to the GTK thread once its delay has passed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using Gtk;
using Gdk;
using Pango;
using System.Drawing.Drawing2D;
using GarraLia.Model;
using GarraLia.Content;
using SD = System.Drawing;
using System.Security.AccessControl;
using fenrirex;
using System.Timers;


namespace GarraLia.Rendering
{
    public class RenderContextGtk : RenderContext
    {
        private Gtk.Window _windowInstance;
        private Gtk.Layout _controlContainer;
        private DrawingArea _drawingContext;
        private SD.Graphics _screenshotContext;
        /// <summary>
        /// Last allocated window size, so resize work runs only when the size actually changes.
        /// </summary>
        private int _prevWidth;
        private int _prevHeight;

        #region Tooltip Drawing
        private int _tooltipX;
        private int _tooltipY;
        private int _tooltipTimeInSeconds;
        private bool _isVisible;
        private string _tooltipText = "";
        BackgroundWorker _tooltipWorker = new BackgroundWorker();
        /// <summary>
        /// MinValue means no tooltip is queued, and _isVisible becomes true once the delay has
        /// passed; both are shared between the GTK thread and the tooltip worker.
        /// </summary>
        private DateTime _tooltipCreationTime = DateTime.MinValue;
        #endregion

        #region Instancing
        public RenderContextGtk()
        {
            // GTK must be initialized and the theme rc file parsed before Initialize creates any
            // widget.
            Gtk.Application.Init();
            string path = "gtktheme";
            Rc.AddDefaultFile(path);
            Rc.Parse(path);
        }
        #endregion

        #region Initialization
        public override void Initialize()
        {
            _windowInstance = new Gtk.Window("Cyrevio");
            _windowInstance.Resize(1024, 768);
            _windowInstance.SizeAllocated += _windowInstance_SizeAllocated;
            _windowInstance.SetFlag(WidgetFlags.AppPaintable);
            _windowInstance.Destroyed += _windowInstance_Destroyed;
            _windowInstance.SetIconFromFile(AppConfig.ApplicationPath + "Icon1_1_256x256x32.png");

            
            // Gtk.Layout lets child widgets be placed at fixed coordinates over the drawing area.
            _controlContainer = new Gtk.Layout(new Adjustment(0,0,0,0,0,0),new Adjustment(0,0,0,0,0,0));
            _controlContainer.SetFlag(Gtk.WidgetFlags.AppPaintable);
            _windowInstance.Add(_controlContainer);
            
            _drawingContext = new DrawingArea();
            _drawingContext.SetSizeRequest(1024, 768);
            _drawingContext.ExposeEvent += _drawingContext_ExposeEvent;
            // Enables pointer and key events on the drawing area; AllEventsMask already includes
            // the other masks listed.
            _drawingContext.Events = Gdk.EventMask.AllEventsMask | Gdk.EventMask.ButtonPressMask | Gdk.EventMask.ButtonReleaseMask | Gdk.EventMask.PointerMotionMask | Gdk.EventMask.KeyReleaseMask | Gdk.EventMask.KeyPressMask;
            _drawingContext.SetFlag(Gtk.WidgetFlags.AppPaintable);
            _controlContainer.Add(_drawingContext);
            
            // ShowAll realizes the widgets, so the drawing area's GdkWindow exists before
            // CallOnInitialized runs and before the tooltip worker can trigger drawing.
            _windowInstance.ShowAll();

            RegisterWindowEvents();
            CallOnInitialized();

            InitializeTooltip();
        }

        void _windowInstance_Destroyed(object sender, EventArgs e)
        {
            // Closing the window ends Gtk.Application.Run, so Run returns.
            Gtk.Application.Quit();
        }

        private void _windowInstance_SizeAllocated(object o, SizeAllocatedArgs args)
        {
            // GTK sends allocations on every layout pass, so the work runs only when the size
            // differs from the last one: it notifies the resize first, then grows the drawing area
            // and the layout to match.
            if( args.Allocation.Width != _prevWidth || args.Allocation.Height != _prevHeight)
            {
                CallOnResize(args.Allocation.Width, args.Allocation.Height);
                _drawingContext.SetSizeRequest(args.Allocation.Width, args.Allocation.Height);
                _controlContainer.SetSize(Convert.ToUInt32(args.Allocation.Width), Convert.ToUInt32(args.Allocation.Height));
            }
            _prevWidth = args.Allocation.Width;
            _prevHeight = args.Allocation.Height;

        }

        private void RegisterWindowEvents()
        {
            _windowInstance.MotionNotifyEvent += _windowInstance_MotionNotifyEvent;
            _windowInstance.ButtonPressEvent += _windowInstance_ButtonPressEvent;
            _windowInstance.ButtonReleaseEvent += _windowInstance_ButtonReleaseEvent;
            _windowInstance.KeyReleaseEvent += _windowInstance_KeyReleaseEvent;
            _windowInstance.Events = EventMask.AllEventsMask | EventMask.ButtonPressMask | EventMask.ButtonReleaseMask | EventMask.PointerMotionMask | EventMask.KeyPressMask | EventMask.KeyReleaseMask;
        }

        void _windowInstance_KeyReleaseEvent(object o, KeyReleaseEventArgs args)
        {
            // Editing keys act only when the layout holds one child, the drawing area added in
            // Initialize. Page_Up lowers the field type and Page_Down raises it, while Home raises
            // the field value and End lowers it.
            if (_controlContainer.Children.Length == 1)
            {
                if (args.Event.Key == Gdk.Key.Left)
                {
                    CallOnHarborRotateLeft();
                }
                
                if (args.Event.Key == Gdk.Key.Right)
                {
                    CallOnHarborRotateRight();
                }

                if (args.Event.Key == Gdk.Key.Up)
                {
                    CallOnHarborResourceTypeUp();
                }

                if (args.Event.Key == Gdk.Key.Down)
                {
                    CallOnHarborResourceTypeDown();
                }

                if (args.Event.Key == Gdk.Key.Page_Up)
                {
                    CallOnFieldTypeDown();
                }

                if (args.Event.Key == Gdk.Key.Page_Down)
                {
                    CallOnFieldTypeUp();
                }

                if(args.Event.Key == Gdk.Key.Home)
                {
                    CallOnFieldValueUp();
                }

                if (args.Event.Key == Gdk.Key.End)
                {
                    CallOnFieldValueDown();
                }
            }
        }

        void _windowInstance_ButtonReleaseEvent(object o, ButtonReleaseEventArgs args)
        {
            // The event's coordinates are doubles and are truncated to whole pixels.
            var e = args.Args[0] as Gdk.EventButton;
            CallOnMouseReleased((int)e.X, (int)e.Y);
        }

        void _windowInstance_ButtonPressEvent(object o, ButtonPressEventArgs args)
        {
            var e = args.Args[0] as Gdk.EventButton;
            CallOnMousePressed((int)e.X, (int)e.Y);
        }

        void _windowInstance_MotionNotifyEvent(object o, MotionNotifyEventArgs args)
        {
            var e = args.Args[0] as Gdk.EventMotion;
            CallOnMouseMoved((int)e.X, (int)e.Y);
        }

        void _drawingContext_ExposeEvent(object o, ExposeEventArgs args)
        {
            // The scene is drawn first and the tooltip second, so the tooltip appears on top;
            // RetVal false leaves the event open to further handlers.
            CallOnRedraw();
            DrawTooltip();
            args.RetVal = false;
        }
        #endregion

        #region Main Process
        public override void Run()
        {
            // Blocks in the GTK main loop until the window is destroyed.
            Gtk.Application.Run();
        }

        public override void Redraw()
        {
            // Only schedules an expose; the drawing itself happens later in
            // _drawingContext_ExposeEvent.
            _drawingContext.QueueDraw();
        }
        #endregion

        #region System Properties
        public override Vector2 GetSize()
        {
            int width = 0;
            int height = 0;
            _windowInstance.GetSize(out width, out height);
            return new Vector2(width, height);
        }

        public override void SetSize(float x, float y)
        {
            // Fractions are truncated; for example, 800.9 becomes 800.
            _windowInstance.Resize((int)x, (int)y);
        }

        public override void SetTitle(string title)
        {
            _windowInstance.Title = title;
        }
        #endregion

        #region Drawing Methods
        public override void DrawImage(Sprite sprite, float x, float y)
        {
            if (!ScreenshotMode)
            {
                // Copies the sprite's source rectangle (X, Y, Width, Height) from its pixbuf to
                // the window, at the given position plus the sprite's own offset.
                sprite.Image.InternalImage.RenderToDrawable(_drawingContext.GdkWindow, _drawingContext.Style.BaseGC(StateType.Normal), sprite.X, sprite.Y, sprite.OffsetX + (int)x, sprite.OffsetY + (int)y, sprite.Width, sprite.Height, RgbDither.Normal, 0, 0);
            }
            else
            {
                // Nothing is drawn while screenshot mode is on without a screenshot graphics; only
                // SaveContext creates one.
                if (_screenshotContext != null)
                {
                    SD.Rectangle src = new SD.Rectangle(sprite.X, sprite.Y, sprite.Width, sprite.Height);
                    SD.Rectangle dest = new SD.Rectangle(sprite.OffsetX + (int)x, sprite.OffsetY + (int)y, sprite.Width, sprite.Height);
                    _screenshotContext.DrawImage(sprite.Image.GDIImage, dest, src, SD.GraphicsUnit.Pixel);
                }
            }
        }

        public override void DrawImageStretched(Sprite sprite, float x, float y, float width, float height)
        {
            if (!ScreenshotMode)
            {
                // Cuts the sprite's rectangle out as a sub-pixbuf, scales it bilinearly to width ×
                // height and draws it at (x, y); both pixbufs are disposed after drawing.
                using (Pixbuf pix = new Pixbuf(sprite.Image.InternalImage, sprite.X, sprite.Y, sprite.Width, sprite.Height))
                using (Pixbuf scaled = pix.ScaleSimple((int)width, (int)height, InterpType.Bilinear))
                {
                    scaled.RenderToDrawable(this._drawingContext.GdkWindow, _drawingContext.Style.BaseGC(StateType.Normal), 0, 0, (int)x, (int)y, scaled.Width, scaled.Height, RgbDither.Normal, 0, 0);
                }
            }
        }

        public override void DrawString(string text, float x, float y)
        {
            if (!ScreenshotMode)
            {
                Pango.Layout layout = new Pango.Layout(_drawingContext.PangoContext);
                layout.SetText(text);
                // Draws the text one pixel down and to the right in the Prelight colour, then in
                // place in the Normal colour, which gives it a shadow.
                _drawingContext.GdkWindow.DrawLayout(_drawingContext.Style.BaseGC(Gtk.StateType.Prelight), (int)x + 1, (int)y + 1, layout);
                _drawingContext.GdkWindow.DrawLayout(_drawingContext.Style.BaseGC(Gtk.StateType.Normal), (int)x, (int)y, layout);
            }
        }

        public override Vector2 MeasureString(string text)
        {
            // Returns the laid-out pixel size of the text; in screenshot mode it returns zero.
            if (!ScreenshotMode)
            {
                Pango.Layout layout = new Pango.Layout(_drawingContext.PangoContext);
                layout.SetText(text);

                int width = 0;
                int height = 0;
                layout.GetPixelSize(out width, out height);
                return new Vector2(width, height);
            }
            else
            {
                return Vector2.Zero;
            }
        }

        public override void DrawPath(List<Vector2> Path, float r, float g, float b, float a)
        {
            if (!ScreenshotMode)
            {
                var graphics = Gtk.DotNet.Graphics.FromDrawable(_drawingContext.GdkWindow);
                GraphicsPath outline = new GraphicsPath();
                // Vector2.Empty marks that no first point has been seen yet. Each later point adds
                // a line from the previous one, and the final line closes the shape; for example,
                // points A, B and C give AB, BC and CA.
                Vector2 vPrev = Vector2.Empty;
                Vector2 vFirst = Vector2.Empty;
                foreach (Vector2 v in Path)
                {
                    if (vFirst != Vector2.Empty)
                    {
                        outline.AddLine(new SD.Point((int)vPrev.X, (int)vPrev.Y), new SD.Point((int)v.X, (int)v.Y));
                    }

                    if (vFirst == Vector2.Empty)
                    {
                        vFirst = v;
                    }

                    vPrev = v;
                }
                outline.AddLine(new SD.Point((int)vPrev.X, (int)vPrev.Y), new SD.Point((int)vFirst.X, (int)vFirst.Y));
                // The outline is stroked with a fixed colour and a 3-pixel pen.
                using (SD.Pen pen = new SD.Pen(SD.Color.FromArgb(248, 107, 62), 3))
                {
                    graphics.DrawPath(pen, outline);
                }
                outline.Dispose();
                graphics.Dispose();
            }
        }

        public override void FillPath(List<Vector2> Path, float r, float g, float b, float a)
        {
            if (!ScreenshotMode)
            {
                var graphics = Gtk.DotNet.Graphics.FromDrawable(_drawingContext.GdkWindow);
                GraphicsPath outline = new GraphicsPath();
                Vector2 vPrev = Vector2.Empty;
                Vector2 vFirst = Vector2.Empty;
                foreach (Vector2 v in Path)
                {
                    if (vFirst != Vector2.Empty)
                    {
                        outline.AddLine(new SD.Point((int)vPrev.X, (int)vPrev.Y), new SD.Point((int)v.X, (int)v.Y));
                    }

                    if (vFirst == Vector2.Empty)
                    {
                        vFirst = v;
                    }

                    vPrev = v;
                }
                outline.AddLine(new SD.Point((int)vPrev.X, (int)vPrev.Y), new SD.Point((int)vFirst.X, (int)vFirst.Y));
                // Fills with the same fixed colour at alpha 128, so whatever lies under the shape
                // shows through.
                using (SD.SolidBrush brush = new SD.SolidBrush(SD.Color.FromArgb(128, 248, 107, 62)))
                {
                    graphics.FillPath(brush, outline);
                }
                outline.Dispose();
                graphics.Dispose();
            }
        }

        public override TextboxBase CreateTextbox(int x, int y, int width, int height)
        {
            return new TextboxGtk(x,y,width,height, this._controlContainer);
        }


        public override void DrawGradientRectangle(float rA, float gA, float bA, float aA, float rB, float gB, float bB, float aB, int x, int y, int width, int height)
        {
            // Colour channels given in 0..1 are scaled to 0..255 and truncated, so 0.5 becomes
            // 127. The brush runs from y 0 to y height of the drawable, and the rectangle is
            // filled at (x, y).
            var drawer = Gtk.DotNet.Graphics.FromDrawable(_drawingContext.GdkWindow);
            var colorA = SD.Color.FromArgb((int)(255f * aA), (int)(255f * rA), (int)(255f * gA), (int)(255f * bA));
            var colorB = SD.Color.FromArgb((int)(255f * aB), (int)(255f * rB), (int)(255f * gB), (int)(255f * bB));
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new SD.Point(0, 0), new SD.Point(0, height), colorA, colorB);
            drawer.FillRectangle(brush, x, y, width, height);
            brush.Dispose();
            drawer.Dispose();
        }

        public override void DrawGradientScreenFilled(float rA, float gA, float bA, float aA, float rB, float gB, float bB, float aB)
        {
            // Covers the whole window, using its current size from GetSize.
            DrawGradientRectangle(rA,gA,bA,aA,rB,gB,bB,aB,0,0,(int) GetSize().X, (int) GetSize().Y);
        }
        
        /// <summary>
        /// Renders the whole scene through CallOnRedraw into a width×height bitmap. It then saves
        /// the bitmap at a third of that size; for example 1500×900 is saved as 500×300.
        /// ScreenshotMode and _screenshotContext are reset, and the bitmaps released, also when
        /// saving fails.
        /// </summary>
        public override void SaveContext(int width, int height, string filename)
        {
            // Screenshot mode and the bitmap graphics must be set before CallOnRedraw, because
            // DrawImage checks both to send sprites into the bitmap.
            ScreenshotMode = true;
            SD.Bitmap bmp = new SD.Bitmap(width, height);
            _screenshotContext = SD.Graphics.FromImage(bmp);
            try
            {
                this.CallOnRedraw();
                // Flush completes any pending GDI+ drawing before the bitmap is scaled.
                _screenshotContext.Flush();

                using (SD.Image resized = ResizeImage(bmp, new System.Drawing.Size(bmp.Width / 3, bmp.Height / 3)))
                using (SD.Bitmap saved = new System.Drawing.Bitmap(resized))
                {
                    saved.Save(filename);
                }
            }
            finally
            {
                _screenshotContext.Dispose();
                bmp.Dispose();
                _screenshotContext = null;
                ScreenshotMode = false;
            }
        }

        /// <summary>
        /// Draws the whole source into a new bitmap of the given size with bicubic interpolation;
        /// the caller owns the result and must dispose it, as SaveContext does.
        /// </summary>
        static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, System.Drawing.Size size)
        {
            try
            {
                var b = new System.Drawing.Bitmap(size.Width, size.Height);
                using(var g = System.Drawing.Graphics.FromImage(b)) {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
                }
                return b;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Tooltip Methods

        private void InitializeTooltip()
        {
            _tooltipWorker.DoWork += _tooltipWorker_DoWork;
            _tooltipWorker.WorkerSupportsCancellation = true;
            _tooltipWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. Every 500 ms it checks whether a queued tooltip that is not yet
        /// shown has waited longer than the delay; for example, with a 2-second delay, a tooltip
        /// queued at 0 s appears at the first poll after 2 s. The loop ends on cancellation or on
        /// any exception.
        /// </summary>
        void _tooltipWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while(!_tooltipWorker.CancellationPending)
            {
                try
                {
                    Thread.Sleep(500);
                    if (!_isVisible && _tooltipCreationTime != DateTime.MinValue)
                    {
                        var deltaT = new TimeSpan(DateTime.Now.Ticks - _tooltipCreationTime.Ticks);
                        if (deltaT.TotalSeconds > _tooltipTimeInSeconds)
                        {
                            _isVisible = true;
                            // GTK widgets may be touched only on the main thread, so the redraw is
                            // posted there with Application.Invoke.
                            Gtk.Application.Invoke((a, b) =>
                                {
                                    if(_drawingContext != null)
                                    _drawingContext.QueueDraw();
                                });
                        }
                    }
                }
                catch(Exception)
                {
                    break;
                }
            }
        }

        public override void QueueTooltip(int x, int y, string text)
        {
            // Restarts the delay and hides the current tooltip, so moving to a new target shows
            // nothing until the new delay has passed.
            _tooltipCreationTime = DateTime.Now;
            _tooltipX = x;
            _tooltipY = y;
            _tooltipText = text;
            _isVisible = false;
        }

        public override void DismissTooltip()
        {
            // MinValue tells the worker that no tooltip is pending; no redraw is requested here,
            // so a shown tooltip disappears with the next repaint.
            _tooltipCreationTime = DateTime.MinValue;
            _isVisible = false;
        }

        private void DrawTooltip()
        {
            if (_isVisible)
            {
                // Draws a solid rectangle 2 pixels larger than the text on each side (both
                // gradient ends are equal), then a slightly graded rectangle 1 pixel larger on top
                // of it, then the text, leaving a 1-pixel border.
                Vector2 textsize = MeasureString(_tooltipText);
                DrawGradientRectangle(0.007843138f, 0.19607843f, 0.39215687f, 1f, 0.007843138f, 0.19607843f, 0.39215687f, 1f, _tooltipX - 2, _tooltipY - 2, (int)textsize.X + 4, (int)textsize.Y + 4);
                DrawGradientRectangle(0.0705882353f, 0.31764705f, 0.5372549f, 1f, 0.05882353f, 0.29411766f, 0.50980395f, 1f, _tooltipX - 1, _tooltipY - 1, (int)textsize.X + 2, (int)textsize.Y + 2);
                DrawString(_tooltipText, _tooltipX, _tooltipY);
            }
        }
        #endregion
    }
}
