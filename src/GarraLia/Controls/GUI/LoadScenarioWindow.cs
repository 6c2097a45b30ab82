/*
 * Lists the scenario files found in AppConfig.SCENARIO_FOLDER on a page of eleven toggle slots,
 * newest first, and passes the chosen one to ScenarioController.Load. The constructor builds the
 * slots, the paging, accept and cancel buttons and a read-only description box, then calls
 * LoadScenarios. LoadScenarios deserializes each file with protobuf-net into _scenarios, and
 * UpdateList then writes the visible page into the slots. The slots report back through the
 * IButtonEvent methods: Selected maps a slot to an index in _scenarios using scenarioListOffset,
 * and Clicked pages, loads or closes. selectedScenarioIndex is an absolute list index, so a
 * selection survives paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarraLia.Rendering;
using GarraLia.Model;
using System.IO;

namespace GarraLia.Controls.GUI
{
    public class LoadScenarioWindow : WindowControl, IButtonEvent
    {
        /// <summary>
        /// Fixed set of slot buttons; slot k always shows _scenarios[scenarioListOffset + k].
        /// </summary>
        private List<LoadSlotButton> btn_loadslots = new List<LoadSlotButton>();

        private TextboxControl _textBox_ScenarioDescription = new TextboxControl("txb_ScenarioDescription", new Vector2(510, 130), true);
        private ButtonControl btn_accept;
        private ButtonControl btn_cancel;
        private ButtonControl btn_previouspage;
        private ButtonControl btn_nextpage;
        private LabelControl lbl_ScenarioInfoHeader;

        private List<fenrirex.ScenarioModel> _scenarios = new List<fenrirex.ScenarioModel>();
        private fenrirex.ScenarioModel _selectedScenario = null;
        /// <summary>
        /// Absolute index into _scenarios, -1 until a slot is selected; UpdateList compares it
        /// against each entry to restore the toggle state after paging.
        /// </summary>
        private int selectedScenarioIndex = -1;
        /// <summary>
        /// Index of the scenario shown in the first slot; paging moves it by one entry, not by a
        /// whole page.
        /// </summary>
        private int scenarioListOffset = 0;

        public ScenarioController ScenarioController;

        public LoadScenarioWindow(string id, ScenarioController scenarioController, EditorGUI guiHost)
            : base(id, Locale.Get("loadscenariowindow.title"), new Vector2(670, 600), guiHost)
        {
            this.ScenarioController = scenarioController;

            // The slots must exist before btn_nextpage is placed, because its position is computed
            // from btn_loadslots.Count.
            for (int i = 0; i < 11; i++)
            {
                AddSaveSlot();
            }

            btn_accept = new ButtonControl("btn_accept", "btn_accept", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            btn_accept.Position.Y -= 20;
            btn_accept.Position.X = 50;
            // Stays disabled until Selected runs, so accept is enabled only after
            // _selectedScenario has been set.
            btn_accept.Disabled = true;
            this.AddChild(btn_accept);

            btn_cancel = new ButtonControl("btn_cancel", "btn_cancel", this, HorizontalAlignment.Right, VerticalAlignment.Bottom);
            btn_cancel.Position.Y -= 20;
            btn_cancel.Position.X = 130;
            this.AddChild(btn_cancel);

            btn_previouspage = new ButtonControl("btn_previouspage", "btn_previouspage", this, HorizontalAlignment.Right, VerticalAlignment.Top);
            btn_previouspage.Position.Y = 50;
            btn_previouspage.Position.X = 40;
            btn_previouspage.horizontalAlignment = HorizontalAlignment.Right;
            this.AddChild(btn_previouspage);

            btn_nextpage = new ButtonControl("btn_nextpage", "btn_nextpage", this, HorizontalAlignment.Right, VerticalAlignment.Top);
            // Puts the button's bottom edge at y = 50 + 31 × 11 = 391, where a twelfth slot would
            // start.
            btn_nextpage.Position.Y = 50 + 31 * btn_loadslots.Count - btn_nextpage.Size.Y;
            btn_nextpage.Position.X = 40;
            this.AddChild(btn_nextpage);

            lbl_ScenarioInfoHeader = new LabelControl("lbl_ScenarioInfoHeader", Locale.Get("loadscenariowindow.label.description"), HorizontalAlignment.None, VerticalAlignment.None);
            lbl_ScenarioInfoHeader.Position.X = 90;
            lbl_ScenarioInfoHeader.Position.Y = 404;
            this.AddChild(lbl_ScenarioInfoHeader);

            _textBox_ScenarioDescription.horizontalAlignment = HorizontalAlignment.Center;
            _textBox_ScenarioDescription.Position.X = 95;
            _textBox_ScenarioDescription.Position.Y = 420;
            _textBox_ScenarioDescription.Text = "";
            _textBox_ScenarioDescription.Editable = false;
            this.AddChild(_textBox_ScenarioDescription);

            this.LoadScenarios();
        }

        private void AddSaveSlot()
        {
            // Ids run loadslot_00, loadslot_01 and so on, and each slot sits 31 pixels below the
            // previous one, so slot 0 is at y 50 and slot 10 at y 360.
            LoadSlotButton saveSlotBtn = new LoadSlotButton("loadslot_" + btn_loadslots.Count.ToString("00"), this);
            saveSlotBtn.horizontalAlignment = HorizontalAlignment.Center;
            saveSlotBtn.Position.Y = 50 + 31 * btn_loadslots.Count;
            this.AddChild(saveSlotBtn);

            btn_loadslots.Add(saveSlotBtn);
        }

        public void Clicked(string buttonId)
        {
            if (buttonId == "btn_previouspage")
            {
                // Previous stops once the first scenario is in the first slot (offset 0).
                if (scenarioListOffset > 0)
                {
                    scenarioListOffset--;
                    UpdateList();
                }
            }

            if (buttonId == "btn_nextpage")
            {
                // Next is allowed only while entries remain below the last slot; for example, 15
                // scenarios and 11 slots let the offset reach 4 (4 + 11 = 15) and no further.
                if (scenarioListOffset + btn_loadslots.Count < _scenarios.Count)
                {
                    scenarioListOffset++;
                    UpdateList();
                }
            }

            if (buttonId == "btn_accept")
            {
                // The window closes right after the scenario is handed over; cancel closes it
                // without loading.
                this.ScenarioController.Load(_selectedScenario);
                this.CallOnWindowClose();
            }
            if (buttonId == "btn_cancel")
            {
                this.CallOnWindowClose();
            }
        }

        #region Events
        public void UpdateList()
        {
            int id = 0;
            // Walks the absolute indices of the current page while id counts the slots from 0.
            for (int i = this.scenarioListOffset; i < this.scenarioListOffset + btn_loadslots.Count; i++)
            {
                LoadSlotButton loadButton = btn_loadslots[id++];
                // Slots past the end of the list are blanked and disabled, so a short list leaves
                // its trailing slots unusable.
                if (i >= _scenarios.Count)
                {
                    loadButton.Disabled = true;
                    loadButton.Name = "";
                    loadButton.DateText = "";
                }
                else
                {
                    loadButton.Disabled = false;
                    loadButton.Name = _scenarios[i].info.name;
                    var ticks = _scenarios[i].info.creationDate;
                    // creationDate is read as DateTime ticks and shown in the current culture's
                    // format; zero or negative ticks show dashes instead.
                    if (ticks > 0)
                    {
                        loadButton.DateText = new DateTime(ticks).ToString();
                    }
                    else
                    {
                        loadButton.DateText = "--------";
                    }
                    // Sets the toggle only on the slot holding the selected scenario, so paging
                    // the selection out of view and back restores it.
                    if (selectedScenarioIndex == i)
                        loadButton.ToggleState = true;
                    else
                        loadButton.ToggleState = false;
                }
            }
        }

        /// <summary>
        /// Clears the toggle on every other slot, finds the position of the chosen one, enables
        /// accept and shows the description. For example, with offset 4, selecting loadslot_03 sets
        /// selectedScenarioIndex to 7. If no slot id matches, counter stays 0 and the first visible
        /// entry is taken.
        /// </summary>
        public void Selected(string buttonId)
        {
            int id = 0;
            int counter = 0;
            foreach (LoadSlotButton button in this.btn_loadslots)
            {
                if (button.Id != buttonId)
                {
                    button.ToggleState = false;
                }
                else
                {
                    counter = id;
                }

                id++;
            }

            if (btn_accept.Disabled == true)
            {
                btn_accept.Disabled = false;
            }

            selectedScenarioIndex = counter + scenarioListOffset;
            _selectedScenario = _scenarios[selectedScenarioIndex];
            _textBox_ScenarioDescription.Text = _selectedScenario.info.description;
        }

        /// <summary>
        /// Leaves the deselection alone when another slot is still toggled or a scenario is already
        /// selected; otherwise it toggles the slot back on.
        /// </summary>
        public void Deselected(string buttonId)
        {
            foreach (LoadSlotButton button in btn_loadslots)
            {
                if (button.Id != buttonId)
                {
                    if (button.ToggleState == true)
                    {
                        return;
                    }
                }
            }

            if (selectedScenarioIndex != -1)
                return;

            {
                LoadSlotButton loadButton = GetChild(buttonId) as LoadSlotButton;
                if (loadButton != null)
                {
                    loadButton.ToggleState = true;
                }
            }
        }
        #endregion

        #region Load Scenarios
        /// <summary>
        /// Rebuilds _scenarios from disk and resets paging to the first entry before filling the
        /// slots.
        /// </summary>
        void LoadScenarios()
        {
            scenarioListOffset = 0;
            _scenarios.Clear();
            string[] fileNames = Directory.GetFiles(AppConfig.SCENARIO_FOLDER, "*.cyrevio");
            List<FileInfo> fileInfos = new List<FileInfo>();
            foreach (string file in fileNames)
            {
                fileInfos.Add(new FileInfo(file));
            }

            // The comparison is negated, so the most recently written file comes first.
            fileInfos.Sort((FileInfo a, FileInfo b) => { return -a.LastWriteTime.CompareTo(b.LastWriteTime); });
            foreach (var file in fileInfos)
            {
                // A file that throws while opening or reading is skipped, and one that yields null
                // is dropped, so one bad file does not stop the rest from being listed.
                try
                {
                    var scenario = LoadScenario(file.FullName);
                    if (scenario != null)
                    {
                        _scenarios.Add(scenario);
                    }
                }
                catch (Exception)
                {

                }
            }

            UpdateList();
        }

        /// <summary>
        /// Returns null when the data cannot be deserialized or has no info section, because
        /// UpdateList and Selected read info without checking it. Errors from opening the file are
        /// not caught here and reach the caller.
        /// </summary>
        private fenrirex.ScenarioModel LoadScenario(string file)
        {
            fenrirex.ScenarioModel scenario = null;
            // The using block closes the stream on the early returns as well.
            using (var fileStream = File.OpenRead(file))
            {
                try
                {
                    scenario = ProtoBuf.Serializer.Deserialize<fenrirex.ScenarioModel>(fileStream);
                    if(scenario == null || scenario.info == null) { return null; }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return scenario;
        }
        #endregion
    }
}
