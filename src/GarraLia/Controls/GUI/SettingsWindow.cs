/*
 * Dialog for editing the current scenario's name, description and enabled expansions in place. The
 * constructor reads ScenarioController.Scenario.info once to prefill the textboxes and pre-check
 * the two checkboxes, so a scenario must already exist when the window is built. On accept it runs
 * the same name-length checks as NewScenarioWindow; if they pass, it overwrites info, gives the
 * scenario a new guid when the name changed, rebuilds the extension list from the checkboxes and
 * closes the window. Board size is neither shown nor changed, and cancel closes without writing
 * anything.
 */
using System;
using System.Linq;

using GarraLia.Model;
using fenrirex;

namespace GarraLia.Controls.GUI
{
    public class SettingsWindow : WindowControl, IButtonEvent
    {
        #region Constructor

        public SettingsWindow(string id, ScenarioController scenarioController, EditorGUI guiHost)
            : base(id, Locale.Get("scenariosettingswindow.label.title"), new Vector2(670, 600), guiHost)
        {
            // Must be set before the lines below, which read the current info through it.
            ScenarioController = scenarioController;

            _lbl_ScenarioName.Position.Y = 60;
            AddChild(_lbl_ScenarioName);

            _textBox_ScenarioName.horizontalAlignment = HorizontalAlignment.Center;
            _textBox_ScenarioName.Position.Y = 100;
            _textBox_ScenarioName.Text = ScenarioController.Scenario.info.name;
            AddChild(_textBox_ScenarioName);

            // The result becomes the checkbox's initial value: 1 when the extension is already
            // enabled, otherwise 0.
            bool seafarerEnabled = ScenarioController.Scenario.info.enabledExtensions.Contains(ECyrevioExtensionTypes.ECyrevioExtensionType_Seafarer);
            _lsc_seafarer_extension = new LabelSelectControl("lsc_seafarer_expansion", Locale.Get("newscenariowindow.label.seafarerexpansion"), 250, LabelSelectControl.LabelSelectTypes.Checkbox, null, seafarerEnabled ? 1 : 0);
            _lsc_seafarer_extension.Position.Y = 150;
            _lsc_seafarer_extension.Position.X = 75;
            _lsc_seafarer_extension.horizontalAlignment = HorizontalAlignment.Right;
            AddChild(_lsc_seafarer_extension);

            bool cakEnabled = ScenarioController.Scenario.info.enabledExtensions.Contains(ECyrevioExtensionTypes.ECyrevioExtensionType_CitiesAndKnights);
            _lsc_cak_extension = new LabelSelectControl("lsc_cak_extension", Locale.Get("newscenariowindow.label.cakexpansion"), 250, LabelSelectControl.LabelSelectTypes.Checkbox, null, cakEnabled ? 1 : 0);
            _lsc_cak_extension.Position.Y = 200;
            _lsc_cak_extension.Position.X = 75;
            _lsc_cak_extension.horizontalAlignment = HorizontalAlignment.Right;
            AddChild(_lsc_cak_extension);

            _lbl_ScenarioDescription.Position.Y = 275;
            AddChild(_lbl_ScenarioDescription);

            _textBox_ScenarioDescription.horizontalAlignment = HorizontalAlignment.Center;
            _textBox_ScenarioDescription.verticalAlignment = VerticalAlignment.Bottom;
            _textBox_ScenarioDescription.Position.Y = 75;
            _textBox_ScenarioDescription.Text = ScenarioController.Scenario.info.description;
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
                // Same limits as NewScenarioWindow: at least 5 non-space characters and at most 30
                // in total. The title key is this window's own, but the message texts reuse the
                // newscenariowindow keys.
                int nameMinLength = 5;
                int maxLength = 30;
                if (_textBox_ScenarioName.Text.Replace(" ", "").Length < nameMinLength)
                {
                    _guiHost.ShowMessage(Locale.Get("scenariosettingswindow.message.title"), Locale.Get("newscenariowindow.message.minlength", nameMinLength));
                    return;
                }

                if (_textBox_ScenarioName.Text.Length > maxLength)
                {
                    _guiHost.ShowMessage(Locale.Get("scenariosettingswindow.message.title"), Locale.Get("newscenariowindow.message.maxlength", maxLength));
                    return;
                }


                // Compared before the name is overwritten. A renamed scenario gets a fresh Guid
                // string, while editing only the description or expansions keeps the existing
                // guid.
                if (ScenarioController.Scenario.info.name != _textBox_ScenarioName.Text)
                {
                    // Reset id
                    ScenarioController.Scenario.info.guid = Guid.NewGuid().ToString();
                }

                ScenarioController.Scenario.info.name = _textBox_ScenarioName.Text;
                ScenarioController.Scenario.info.description = _textBox_ScenarioDescription.Text;

                // Cleared first so that an unchecked box removes its extension. Without this,
                // unchecking would leave the old entry in place and rechecking would add a
                // duplicate.
                ScenarioController.Scenario.info.enabledExtensions.Clear();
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
                // Leaves info unchanged.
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
        /// Label texts reuse the newscenariowindow locale keys.
        /// </summary>
        private LabelControl _lbl_ScenarioName = new LabelControl("lbl_scenarioname", Locale.Get("newscenariowindow.label.name"), HorizontalAlignment.Center, VerticalAlignment.None);
        private TextboxControl _textBox_ScenarioName = new TextboxControl("txb_scenarioname", new Vector2(350, 45), false);

        private LabelSelectControl _lsc_seafarer_extension;
        private LabelSelectControl _lsc_cak_extension;

        private LabelControl _lbl_ScenarioDescription = new LabelControl("lbl_ScenarioDescription", Locale.Get("newscenariowindow.label.description"), HorizontalAlignment.Center, VerticalAlignment.None);
        private TextboxControl _textBox_ScenarioDescription = new TextboxControl("txb_ScenarioDescription", new Vector2(510, 220), true);

        // Dialog buttons
        private ButtonControl btn_accept;
        private ButtonControl btn_cancel;

        // Parent reference
        private ScenarioController ScenarioController; 
        #endregion
    }
}
