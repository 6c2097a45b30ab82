/*
 * Dialog that collects a name, a board size, two expansion checkboxes and a description; on accept
 * it resets the shared ScenarioController and fills a fresh scenario from those inputs. Most child
 * controls come from field initializers and are then positioned and added in the constructor,
 * while the size selectors and checkboxes are built in the constructor itself. The window is the
 * IButtonEvent target of its accept and cancel buttons, so Clicked receives their ids. Accept
 * validates the name first and, if that fails, shows a message and leaves the window open. Both a
 * successful accept and cancel call CallOnWindowClose.
 */
using System;
using System.Collections.Generic;

using fenrirex;
using GarraLia.Model;

namespace GarraLia.Controls.GUI
{
    public class NewScenarioWindow : WindowControl, IButtonEvent
    {
        #region Constructor

        public NewScenarioWindow(string id, ScenarioController scenarioController, EditorGUI guiHost)
            : base(id, Locale.Get("newscenariowindow.label.title"), new Vector2(670, 600), guiHost)
        {
            // Stored first; Clicked writes the new scenario through this reference.
            ScenarioController = scenarioController;

            _lbl_ScenarioName.Position.Y = 60;
            AddChild(_lbl_ScenarioName);

            _textBox_ScenarioName.horizontalAlignment = HorizontalAlignment.Center;
            _textBox_ScenarioName.Position.Y = 100;
            _textBox_ScenarioName.Text = Locale.Get("newscenariowindow.text.defaultscenarioname");
            AddChild(_textBox_ScenarioName);

            // Board dimensions offered run from 6 to 15. The same list instance feeds both the
            // width and the height selector, and Clicked reads each selector's SelectedId directly
            // as the column or row count.
            List<TypeSelectControl.TypeDefinition> typeDefinitions = new List<TypeSelectControl.TypeDefinition>()
            {
                 new TypeSelectControl.TypeDefinition(6,"6"),
                 new TypeSelectControl.TypeDefinition(7,"7"),
                 new TypeSelectControl.TypeDefinition(8,"8"),
                 new TypeSelectControl.TypeDefinition(9,"9"),
                 new TypeSelectControl.TypeDefinition(10,"10"),
                 new TypeSelectControl.TypeDefinition(11,"11"),
                 new TypeSelectControl.TypeDefinition(12,"12"),
                 new TypeSelectControl.TypeDefinition(13,"13"),
                 new TypeSelectControl.TypeDefinition(14,"14"),
                 new TypeSelectControl.TypeDefinition(15,"15")
            };

            _tsc_Width = new TypeSelectControl("tsc_width", 25, typeDefinitions, TypeSelectControl.ButtonTypes.Signs, 9);
            _tsc_Width.Position.Y = 20;
            _tsc_Width.verticalAlignment = VerticalAlignment.Bottom;
            // Width and height selectors are children of _cnt_ScenarioSize, not of the window, so
            // their positions and alignments apply inside that container.
            _cnt_ScenarioSize.AddChild(_tsc_Width);

            _tsc_Height = new TypeSelectControl("tsc_height", 25, typeDefinitions, TypeSelectControl.ButtonTypes.Signs, 9);
            _tsc_Height.Position.Y = 20;
            _tsc_Height.verticalAlignment = VerticalAlignment.Bottom;
            _tsc_Height.horizontalAlignment = HorizontalAlignment.Right;
            _cnt_ScenarioSize.AddChild(_tsc_Height);

            _cnt_ScenarioSize.AddChild(_lbl_ScenarioSize);

            _cnt_ScenarioSize.Position.X = 75;
            _cnt_ScenarioSize.Position.Y = 150;
            // FixedSize plus an explicit 215×100 size gives the bottom- and right-aligned
            // selectors a fixed box to align within.
            _cnt_ScenarioSize.FixedSize = true;
            _cnt_ScenarioSize.Size = new Vector2(215, 100);
            AddChild(_cnt_ScenarioSize);

            // Both checkboxes start with initial value 0; SettingsWindow passes 1 here when the
            // extension is already enabled.
            _lsc_seafarer_extension = new LabelSelectControl("lsc_seafarer_expansion", Locale.Get("newscenariowindow.label.seafarerexpansion"), 250, LabelSelectControl.LabelSelectTypes.Checkbox, null, 0);
            _lsc_seafarer_extension.Position.Y = 150;
            _lsc_seafarer_extension.Position.X = 75;
            _lsc_seafarer_extension.horizontalAlignment = HorizontalAlignment.Right;
            AddChild(_lsc_seafarer_extension);

            _lsc_cak_extension = new LabelSelectControl("lsc_cak_extension", Locale.Get("newscenariowindow.label.cakexpansion"), 250, LabelSelectControl.LabelSelectTypes.Checkbox, null, 0);
            _lsc_cak_extension.Position.Y = 200;
            _lsc_cak_extension.Position.X = 75;
            _lsc_cak_extension.horizontalAlignment = HorizontalAlignment.Right;
            AddChild(_lsc_cak_extension);

            _lbl_ScenarioDescription.Position.Y = 275;
            AddChild(_lbl_ScenarioDescription);

            _textBox_ScenarioDescription.horizontalAlignment = HorizontalAlignment.Center;
            _textBox_ScenarioDescription.verticalAlignment = VerticalAlignment.Bottom;
            _textBox_ScenarioDescription.Position.Y = 75;
            _textBox_ScenarioDescription.Text = Locale.Get("newscenariowindow.text.defaultscenariodesc");
            AddChild(_textBox_ScenarioDescription);

            // Accept Button
            btn_accept = new ButtonControl("btn_accept", "btn_accept", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            btn_accept.Position.Y -= 20;
            btn_accept.Position.X = 50;
            AddChild(btn_accept);

            // Cancel Button
            btn_cancel = new ButtonControl("btn_cancel", "btn_cancel", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            btn_cancel.Position.Y -= 20;
            btn_cancel.Position.X = 130;
            AddChild(btn_cancel);

        } 
        #endregion

        #region Events

        public void Clicked(string buttonId)
        {
            if (buttonId == btn_accept.Id)
            {

                // The minimum counts characters after removing spaces, while the maximum counts
                // the raw text. So "a b c d" strips to 4 characters and is rejected, but 30
                // characters including spaces still pass.
                int nameMinLength = 5;
                int maxLength = 30;
                if (_textBox_ScenarioName.Text.Replace(" ", "").Length < nameMinLength)
                {
                    // Returning keeps the window open for correction, and nothing in the scenario
                    // has been touched yet.
                    _guiHost.ShowMessage(Locale.Get("newscenariowindow.message.title"), Locale.Get("newscenariowindow.message.minlength", nameMinLength));
                    return;
                }

                if (_textBox_ScenarioName.Text.Length > maxLength)
                {
                    _guiHost.ShowMessage(Locale.Get("newscenariowindow.message.title"), Locale.Get("newscenariowindow.message.maxlength", maxLength));
                    return;
                }

                // SelectedId is cast straight to uint and used both to size the board and as
                // info.columns and rows below.
                uint width = (uint)_tsc_Width.SelectedId;
                uint height = (uint)_tsc_Height.SelectedId;

                // Clear runs before Initialize, so the new grid starts from an emptied controller.
                // Name, size and description are written after Initialize, onto the Scenario it
                // leaves in place.
                ScenarioController.Clear();
                ScenarioController.Initialize(width, height);

                ScenarioController.Scenario.info.name = _textBox_ScenarioName.Text;
                ScenarioController.Scenario.info.columns = width;
                ScenarioController.Scenario.info.rows = height;
                ScenarioController.Scenario.info.description = _textBox_ScenarioDescription.Text;

                // Extensions are only appended here, one entry per checked box.
                if (_lsc_seafarer_extension.Checked)
                {
                    ScenarioController.Scenario.info.enabledExtensions.Add(ECyrevioExtensionTypes.ECyrevioExtensionType_Seafarer);
                }

                if (_lsc_cak_extension.Checked)
                {
                    ScenarioController.Scenario.info.enabledExtensions.Add(ECyrevioExtensionTypes.ECyrevioExtensionType_CitiesAndKnights);
                }

                CallOnWindowClose();
            }
            else if (buttonId == btn_cancel.Id)
            {
                // Cancel closes without touching ScenarioController.
                CallOnWindowClose();
            }
        }

        public void Selected(string buttonId)
        {
            // Dont care, unused           
        }

        public void Deselected(string buttonId)
        {
            // Dont care, unused
        } 
        #endregion

        #region Members

        /// <summary>
        /// Field initializers build these controls before the constructor body runs, which is why
        /// the constructor can position and add them directly.
        /// </summary>
        private LabelControl _lbl_ScenarioName = new LabelControl("lbl_scenarioname", Locale.Get("newscenariowindow.label.name"), HorizontalAlignment.Center, VerticalAlignment.None);
        private TextboxControl _textBox_ScenarioName = new TextboxControl("txb_scenarioname", new Vector2(350, 45), false);

        private ContainerControl _cnt_ScenarioSize = new ContainerControl("ctn_scenariosize");
        private LabelControl _lbl_ScenarioSize = new LabelControl("lbl_scenariosize", Locale.Get("newscenariowindow.label.size"), HorizontalAlignment.Center, VerticalAlignment.None);
        /// <summary>
        /// Built in the constructor, where the shared typeDefinitions list is created.
        /// </summary>
        private TypeSelectControl _tsc_Width;
        private TypeSelectControl _tsc_Height;

        private LabelSelectControl _lsc_seafarer_extension;
        private LabelSelectControl _lsc_cak_extension;

        private LabelControl _lbl_ScenarioDescription = new LabelControl("lbl_ScenarioDescription", Locale.Get("newscenariowindow.label.description"), HorizontalAlignment.Center, VerticalAlignment.None);
        private TextboxControl _textBox_ScenarioDescription = new TextboxControl("txb_ScenarioDescription", new Vector2(510, 220), true);

        // Dialog buttons
        private ButtonControl btn_accept;
        private ButtonControl btn_cancel;

        // Parent reference
        public ScenarioController ScenarioController; 

        #endregion
    }
}
