using System;
using System.IO;
using System.Threading;
using GarraLia;
using GarraLia.Content;
using GarraLia.Model;
using GarraLia.Rendering;
using GarraLia.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarraLia.Tests
{
    /// <summary>
    /// Starts the editor once, the way Program.Main joins it, and drives it through the render
    /// context's CallOnX methods as the window does.
    /// </summary>
    static class Editor
    {
        private static ViewEditor _view;

        public static RenderContext Context { get { return RenderContext.GetContext(); } }

        public static ViewEditor View
        {
            get
            {
                if (_view == null)
                {
                    // The tooltip's BackgroundWorker would register with xunit's context as
                    // an operation that never ends, and xunit would wait for it.
                    SynchronizationContext xunitContext = SynchronizationContext.Current;
                    SynchronizationContext.SetSynchronizationContext(null);
                    AppConfig.Initialize();
                    ContentMgr.Initialize();
                    _view = new ViewEditor();
                    Program._view = _view;
                    Context.Initialize();
                    Context.SetSize(1200, 800);
                    SynchronizationContext.SetSynchronizationContext(xunitContext);
                    Pump();
                }
                return _view;
            }
        }

        public static ScenarioController Ctrl { get { return View.ScenarioCtrl; } }

        /// <summary>
        /// A fresh 9 x 9 water map named "Test map".
        /// </summary>
        public static ScenarioController NewMap()
        {
            ScenarioController ctrl = Ctrl;
            ctrl.Clear();
            ctrl.Initialize(9, 9);
            ctrl.Scenario.info.name = "Test map";
            View.CreateNewGUI();
            View.ActiveSelectionMode = GarraLia.Controls.SelectionModes.FieldSelection;
            return ctrl;
        }

        /// <summary>
        /// Seven wood fields in one island, the least that Save takes.
        /// </summary>
        public static ScenarioController NewValidMap(string name)
        {
            ScenarioController ctrl = NewMap();
            ctrl.Scenario.info.name = name;
            Paint(fenrirex.EFieldTypes.EFieldTypes_Wood, 2, 3, 3, 2, 3, 3, 3, 4, 4, 3, 4, 4, 5, 3);
            return ctrl;
        }

        /// <summary>
        /// The text of the message window on screen, or null.
        /// </summary>
        public static string Message()
        {
            var label = Gui.GetChild("lbl_message") as GarraLia.Controls.GUI.LabelControl;
            return label == null ? null : label.Text;
        }

        public static GarraLia.Controls.GUI.TextboxControl Textbox(string id)
        {
            return (GarraLia.Controls.GUI.TextboxControl)Gui.GetChild(id);
        }

        public static string Stub(string name)
        {
            return Path.GetFullPath(AppConfig.ApplicationPath + "../../../../../stubs/" + name);
        }

        public static void Pump()
        {
            for (int i = 0; i < 200; i++)
            {
                Gtk.Application.RunIteration(false);
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Hover, press and release at one point, as one mouse click.
        /// </summary>
        public static void Click(float x, float y)
        {
            Context.CallOnMouseMoved((int)x, (int)y);
            Context.CallOnMouseMoved((int)x, (int)y);
            Context.CallOnMousePressed((int)x, (int)y);
            Context.CallOnMouseReleased((int)x, (int)y);
        }

        public static void ClickField(uint row, uint col)
        {
            Vector2 pos = Hexagon.GetPositionOfField(row, col);
            Click(pos.X, pos.Y);
        }

        public static fenrirex.FieldScenarioModel Field(uint row, uint col)
        {
            return Ctrl.Scenario.fields.Find(f => f.pos.row == row && f.pos.col == col);
        }

        /// <summary>
        /// Paints the fields through the controller, as the terrain toolbar does.
        /// </summary>
        public static void Paint(fenrirex.EFieldTypes type, params uint[] rowCol)
        {
            for (int i = 0; i < rowCol.Length; i += 2)
            {
                Field(rowCol[i], rowCol[i + 1]).type = type;
                Ctrl.CallOnFieldChanged(Field(rowCol[i], rowCol[i + 1]));
            }
        }

        /// <summary>
        /// Clicks the middle of the control with this id anywhere in the editor's GUI.
        /// </summary>
        public static void ClickControl(string id)
        {
            var control = Gui.GetChild(id);
            Assert.NotNull(control);
            Vector2 pos = control.GetScreenPosition() + control.Size / 2;
            Click(pos.X, pos.Y);
        }

        public static GarraLia.Controls.GUI.ContainerControl Gui
        {
            get
            {
                object gui = typeof(ViewEditor).GetField("_gui", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(View);
                return (GarraLia.Controls.GUI.ContainerControl)gui.GetType().GetField("baseContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gui);
            }
        }
    }
}
