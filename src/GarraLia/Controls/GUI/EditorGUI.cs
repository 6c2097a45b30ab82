/*
 * Builds the editor's on-screen GUI and routes its events. A fixed-size root ContainerControl
 * holds the toolbars, the help and language buttons, the right-hand settings panels, one dialog
 * window at a time and a message window. The host forwards drawing, resizing and mouse input to
 * that root, which draws children in the order they were added and hit-tests them in reverse, so
 * later-added controls lie on top. Toolbar events set the host's selection mode, and file toolbar
 * events save through the scenario controller and open or close dialogs, tracked by
 * _currentWindow. Host and controller events rebuild the field, island and scenario panels. A
 * message window detaches the open dialog until it closes, and a confirm message with askOverwrite
 * set saves with true once accepted.
 */
using System;
using System.IO;

using GarraLia.Rendering;
using GarraLia.Controls.GUI;
using GarraLia.Resource;

using GarraLia.Model;
using System.Diagnostics;
using GarraLia.Views;
using System.Windows.Forms;
using fenrirex;


namespace GarraLia.Controls.GUI
{
    /// <summary>
    /// Enthält und verwaltet alle GUI Element innerhalb des Editors
    /// </summary>
    public class EditorGUI : IButtonEvent
    {
        #region private enums

        /// <summary>
        /// Names the dialog that is open. None is the default value when no dialog is shown.
        /// ShowWindow and HideWindow build or remove a window object for New, Load, Configure and
        /// Publish only.
        /// </summary>
        private enum WindowTypes
        {
            None = 0,
            New,
            Load,
            Save,
            Configure,
            Publish,
            Play
        }

        #endregion

        #region private variablen

        /// <summary>
        /// Root of the control tree. The constructor sets FixedSize, so ContainerControl.UpdateSize
        /// returns early and adding children never resizes the root to their bounding box. Its Size
        /// comes from the host and from Resize instead.
        /// </summary>
        private ContainerControl baseContainer = new ContainerControl("base");

        private ToolbarControl toolBar = new ToolbarControl("toolbar");
        private TerrainToolbarControl terrainToolBar = new TerrainToolbarControl("terrain");
        private ValueChipToolbarControl valueChipToolBar = new ValueChipToolbarControl("valuechip");

        private FileOptionBarControl fileOptionToolBar = new FileOptionBarControl("fileoptions");

        /// <summary>
        /// Right-hand panels. Each is replaced by a new instance rather than updated, and is null
        /// while not shown.
        /// </summary>
        private FieldSettingsControl fieldSettings;
        private IslandSettingsControl islandSettings;
        private ScenarioSettingsControl scenarioSettings;

        public ViewEditor _host;

        /// <summary>
        /// Dialog instances. HideWindow removes, destroys and nulls the one matching
        /// _currentWindow, while ShowMessage only detaches it and keeps the reference so it can be
        /// reattached.
        /// </summary>
        private NewScenarioWindow _newScenarioWindow;
        private LoadScenarioWindow _loadScenarioWindow;
        private PublishScenarioWindow _publishScenarioWindow;
        private SettingsWindow _settingsWindow;
        private MessageWindow _messageWindow;

        /// <summary>
        /// Set when the scenario controller raises OnSaveOverwrite. Accepting the confirm message
        /// then calls Save(true) and clears the flag, and cancelling clears it without saving.
        /// </summary>
        private bool askOverwrite = false;

        private WindowTypes _currentWindow = WindowTypes.None;

        /// <summary>
        /// Starts at construction time, so play clicks within the first five seconds after this GUI
        /// is built are ignored as well.
        /// </summary>
        private DateTime _lastPlayClicked = DateTime.Now;

        #endregion

        #region public methods

        public EditorGUI(ViewEditor host)
        {
            _host = host;

            // These subscriptions keep the right-hand panels in step with the host's selection and
            // with changes in the scenario controller.
            _host.OnFieldSelected +=_host_OnFieldSelected;
            _host.OnIslandSelected += _host_OnIslandSelected;
            _host.ScenarioCtrl.OnFieldChanged += ScenarioController_OnFieldChanged;
            _host.ScenarioCtrl.OnIntersectionChanged += ScenarioCtrl_OnIntersectionChanged;
            _host.ScenarioCtrl.OnScenarioChanged += ScenarioCtrl_OnScenarioChanged;
            _host.ScenarioCtrl.OnSaveOverwrite += ScenarioCtrl_OnSaveOverwrite;
            _host.OnScenarioSelected += _host_OnScenarioSelected;
            

            // Size is assigned directly rather than through Resize, so OnResized does not run here
            // and the root simply starts with the host's size.
            baseContainer.Position = new Vector2(0, 0);
            baseContainer.FixedSize = true;
            baseContainer.Size = host.Size;

            // With Bottom alignment, GetScreenPosition computes y = parentY + parentHeight -
            // Size.Y - Position.Y. For example, a root 768 high and a bar 64 high with Position.Y
            // 0 give y = 704, so the bar sits on the bottom edge.
            terrainToolBar.verticalAlignment = VerticalAlignment.Bottom;
            this.terrainToolBar.OnSelectionModeChanged += new EventHandler<EventArgs>(terrainToolBar_OnSelectionModeChanged);
            this.baseContainer.AddChild(terrainToolBar);
            // Hidden until the toolbar's terrain tool is chosen. Invisible controls are skipped by
            // Draw, and their MouseMove and Contains return false.
            terrainToolBar.Visible = false;

            valueChipToolBar.verticalAlignment = VerticalAlignment.Bottom;
            this.valueChipToolBar.OnSelectionModeChanged += new EventHandler<EventArgs>(valueChipToolBar_OnSelectionModeChanged);
            this.baseContainer.AddChild(valueChipToolBar);
            valueChipToolBar.Visible = false;

            toolBar.verticalAlignment = VerticalAlignment.Bottom;
            // Added after the terrain and value chip bars, so toolBar is drawn over them and is
            // hit-tested first where they overlap.
            baseContainer.AddChild(toolBar);
            toolBar.OnFieldSelectSelected += new EventHandler<EventArgs>(toolBar_OnFieldSelectSelected);
            toolBar.OnIslandSelectSelected += new EventHandler<EventArgs>(toolBar_OnIslandSelectSelected);
            toolBar.OnRobberSelectSelected += new EventHandler<EventArgs>(toolBar_OnRobberSelectSelected);
            toolBar.OnTreasureSelectSelected += new EventHandler<EventArgs>(toolBar_OnTreasureSelectSelected);
            toolBar.OnTerrainToolsSelected += new EventHandler<EventArgs>(toolBar_OnTerrainToolsSelected);
            toolBar.OnTerrainToolsDeselected += new EventHandler<EventArgs>(toolBar_OnTerrainToolsDeselected);
            toolBar.OnValueChipToolsSelected += new EventHandler<EventArgs>(toolBar_OnValueChipToolsSelected);
            toolBar.OnValueChipToolsDeselected += new EventHandler<EventArgs>(toolBar_OnValueChipToolsDeselected);

            baseContainer.AddChild(fileOptionToolBar);
            fileOptionToolBar.OnNewScenarioClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnNewScenarioClicked);
            fileOptionToolBar.OnLoadClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnLoadClicked);
            fileOptionToolBar.OnSaveClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnSaveClicked);
            fileOptionToolBar.OnPublishClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnPublishClicked);
            fileOptionToolBar.OnConfigureClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnConfigureClicked);
            fileOptionToolBar.OnPlayClicked += new EventHandler<EventArgs>(fileOptionToolBar_OnPlayClicked);

            // Right/Top alignment gives x = parentX + parentWidth - Size.X - Position.X and y =
            // parentY + Position.Y. With the root 1024 wide and a button 32 wide, Position (10,10)
            // gives x = 982 and y = 10. The en and de buttons use 50 and 80 to sit further left of
            // the right edge.
            ButtonControl helpButton = new ButtonControl("btn_help","btn_help", this, HorizontalAlignment.Right, VerticalAlignment.Top);
            helpButton.Position = new Vector2(10, 10);
            helpButton.Tooltip = Locale.Get("tooltip.editorhelp");
            helpButton.TooltipOffset += new Vector2(-100, 30);
            baseContainer.AddChild(helpButton);

            ButtonControl enButton = new ButtonControl("btn_en","btn_en", this, HorizontalAlignment.Right, VerticalAlignment.Top);
            enButton.Position = new Vector2(50, 10);
            enButton.Tooltip = Locale.Get("tooltip.enlang");
            enButton.TooltipOffset += new Vector2(-100, 30);
            baseContainer.AddChild(enButton);

            ButtonControl deButton = new ButtonControl("btn_de","btn_de", this, HorizontalAlignment.Right, VerticalAlignment.Top);
            deButton.Position = new Vector2(80, 10);
            deButton.Tooltip = Locale.Get("tooltip.delang");
            deButton.TooltipOffset += new Vector2(-100, 30);
            baseContainer.AddChild(deButton);

            // Initializes the root and every child added so far. After this the root counts as
            // initialized, so AddChild initializes each later child by itself.
            baseContainer.Initialize();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Rebuilding here also brings the scenario panel back if a field or island selection had
        /// removed it.
        /// </summary>
        void ScenarioCtrl_OnScenarioChanged(object sender, EventArgs e)
        {
            CreateScenarioSettings();
        }

        void ScenarioCtrl_OnIntersectionChanged(object sender, IntersectionChangedEventArgs e)
        {
            CreateScenarioSettings();
        }

        private void ScenarioCtrl_OnSaveOverwrite(object sender, EventArgs e)
        {
            askOverwrite = true;
            ShowConfirmMessage(Locale.Get("message.save.title"),Locale.Get("message.save.overwriteconfirmation"));
        }

        #region message

        public void ShowMessage(string title, string message)
        {
            // Added after any dialog, so the message is drawn on top and receives mouse movement
            // first.
            _messageWindow = new MessageWindow("MessageWindow", title, message, false, this);
            _messageWindow.OnWindowClose += _messageWindow_OnWindowClose;
            baseContainer.AddChild(_messageWindow);

            // The open dialog is hidden and detached but not destroyed, and its field is kept, so
            // _messageWindow_OnWindowClose can reattach it. RemoveChild clears its Parent, which
            // AddChild requires before it accepts the control again. _currentWindow stays
            // unchanged.
            switch (this._currentWindow)
            {
                case WindowTypes.None:
                    break;
                case WindowTypes.Play:
                    break;
                case WindowTypes.New:
                    _newScenarioWindow.Visible = false;
                    baseContainer.RemoveChild(_newScenarioWindow);
                    break;
                case WindowTypes.Load:
                    _loadScenarioWindow.Visible = false;
                    baseContainer.RemoveChild(_loadScenarioWindow);
                    break;
                // For Save no dialog is detached; the scenario is saved with false instead.
                case WindowTypes.Save:
                    _host.ScenarioCtrl.Save(false);
                    break;
                case WindowTypes.Configure:
                    _settingsWindow.Visible = false;
                    baseContainer.RemoveChild(_settingsWindow);
                    break;
                case WindowTypes.Publish:
                    _publishScenarioWindow.Visible = false;
                    baseContainer.RemoveChild(_publishScenarioWindow);
                    break;
                default:
                    break;
            }

            // The root is already initialized, so AddChild above has initialized the window, and
            // BaseControl.Initialize does nothing on repeat calls.
            _messageWindow.Initialize();
        }

        public void ShowConfirmMessage(string title, string message)
        {
            // Unlike ShowMessage, the open dialog stays attached and the confirm window is laid
            // over it. Only here does the window get true as its flag and a cancel handler.
            _messageWindow = new MessageWindow("MessageWindow", title, message, true, this);
            _messageWindow.OnWindowClose += _messageWindow_OnWindowClose;
            _messageWindow.OnWindowCanceled += _messageWindow_OnWindowCanceled;
            baseContainer.AddChild(_messageWindow);

            _messageWindow.Initialize();
        }

        /// <summary>
        /// Cancelling removes the message and drops a pending overwrite, so no save follows.
        /// </summary>
        private void _messageWindow_OnWindowCanceled(object sender, EventArgs e)
        {
            HideMessage();
            askOverwrite = false;
        }

        private void _messageWindow_OnWindowClose(object sender, EventArgs e)
        {
            // The message is removed first. The detached dialog is then added back at the end of
            // the root's children, which puts it on top again, and the base Initialize skips it as
            // already initialized.
            HideMessage();

            switch (this._currentWindow)
            {
                case WindowTypes.None:
                    break;
                case WindowTypes.Play:
                    break;
                case WindowTypes.New:
                    _newScenarioWindow.Visible = true;
                    baseContainer.AddChild(_newScenarioWindow);
                    break;
                case WindowTypes.Load:
                    _loadScenarioWindow.Visible = true;
                    baseContainer.AddChild(_loadScenarioWindow);
                    break;
                case WindowTypes.Configure:
                    _settingsWindow.Visible = true;
                    baseContainer.AddChild(_settingsWindow);
                    break;
                case WindowTypes.Publish:
                    _publishScenarioWindow.Visible = true;
                    baseContainer.AddChild(_publishScenarioWindow);
                    break;
                default:
                    break;
            }

            // Only ScenarioCtrl_OnSaveOverwrite sets askOverwrite, so closing an ordinary message
            // never saves.
            if (askOverwrite)
            {
                _host.ScenarioCtrl.Save(true);
                askOverwrite = false;
            }
        }

        /// <summary>
        /// Does nothing when no message is shown. Destroy runs OnDestroyed on the window and on
        /// every descendant before the reference is dropped.
        /// </summary>
        public void HideMessage()
        {
            if (_messageWindow != null)
            {
                baseContainer.RemoveChild(_messageWindow);
                _messageWindow.Destroy();
                _messageWindow = null;
            }
        }

        #endregion

        /// <summary>
        /// Keeps one dialog at a time: the current dialog is destroyed before the new one is built.
        /// The requested type is recorded even for None and Play, which create no window.
        /// </summary>
        private void ShowWindow(WindowTypes type)
        {
            if (_currentWindow != WindowTypes.None)
            {
                HideWindow();
            }
            
            switch (type)
            {
                case WindowTypes.New:
                    _newScenarioWindow = new NewScenarioWindow(
                        "newscenario", _host.ScenarioCtrl, this   
                    );
                    // A dialog's close event leads to HideWindow, which destroys the dialog and
                    // resets _currentWindow to None.
                    _newScenarioWindow.OnWindowClose += _OnWindowClose;

                    baseContainer.AddChild(_newScenarioWindow);
                    _newScenarioWindow.Initialize();
                    break;
                case WindowTypes.Load:

                    _loadScenarioWindow = new LoadScenarioWindow(
                        "loadscenario", _host.ScenarioCtrl, this
                    );
                    _loadScenarioWindow.OnWindowClose += _OnWindowClose;

                    baseContainer.AddChild(_loadScenarioWindow);
                    _loadScenarioWindow.Initialize();
                    break;
                case WindowTypes.Configure:

                    _settingsWindow = new SettingsWindow(
                        "settings", _host.ScenarioCtrl, this
                    );
                    _settingsWindow.OnWindowClose += _OnWindowClose;

                    baseContainer.AddChild(_settingsWindow);
                    _settingsWindow.Initialize();
                    break;
                case WindowTypes.Publish:

                    _publishScenarioWindow = new PublishScenarioWindow(
                        "publishscenario", this
                    );
                    _publishScenarioWindow.OnWindowClose += _OnWindowClose;

                    baseContainer.AddChild(_publishScenarioWindow);
                    _publishScenarioWindow.Initialize();
                    break;
                case WindowTypes.None:
                    break;
                case WindowTypes.Play:
                    break;
            }

            _currentWindow = type;
        }

        void _OnWindowClose(object sender, EventArgs e)
        {
            HideWindow();
        }

        /// <summary>
        /// The null checks cover a type whose window field is not set. _currentWindow returns to
        /// None in every case.
        /// </summary>
        private void HideWindow()
        {
            switch (_currentWindow)
            {
                case WindowTypes.New:
                    if (_newScenarioWindow != null)
                    {
                        baseContainer.RemoveChild(_newScenarioWindow);
                        _newScenarioWindow.Destroy();
                        _newScenarioWindow = null;
                    }
                    break;
                case WindowTypes.Load:
                    if (_loadScenarioWindow != null)
                    {
                        baseContainer.RemoveChild(_loadScenarioWindow);
                        _loadScenarioWindow.Destroy();
                        _loadScenarioWindow = null;
                    }
                    break;
                case WindowTypes.Configure:
                    if (_settingsWindow != null)
                    {
                        baseContainer.RemoveChild(_settingsWindow);
                        _settingsWindow.Destroy();
                        _settingsWindow = null;
                    }
                    break;
                case WindowTypes.Publish:
                    if (_publishScenarioWindow != null)
                    {
                        baseContainer.RemoveChild(_publishScenarioWindow);
                        _publishScenarioWindow.Destroy();
                        _publishScenarioWindow = null;
                    }
                    break;
                case WindowTypes.None:
                    break;
                case WindowTypes.Play:
                    break;
            }
            _currentWindow = WindowTypes.None;
        }

        #endregion

        #region fileOptionToolBar events

        /// <summary>
        /// Throttles play clicks. The tick difference becomes a TimeSpan, so a click 3 seconds
        /// after the last accepted one is ignored, while one 6 seconds later proceeds and becomes
        /// the new reference. The stamp is updated before saving, so a failed save still starts a
        /// new five-second wait.
        /// </summary>
        private void fileOptionToolBar_OnPlayClicked(object sender, EventArgs e)
        {
            //HACK: Spaminator
            TimeSpan sinceLastPlay = new TimeSpan(DateTime.Now.Ticks - this._lastPlayClicked.Ticks);
            if (sinceLastPlay.TotalSeconds < 5)
            {
                return;
            }
            this._lastPlayClicked = DateTime.Now;

            // Saves with true before launching. A non-empty result is treated as error text and
            // shown instead of starting the game.
            string result = _host.ScenarioCtrl.Save(true);
            if(!string.IsNullOrEmpty(result))
            {
                ShowMessage(Locale.Get("message.save.error"),result);
                return;
            }
            Process p = new Process();
            // Concatenating with "" turns the guid into a string, and a null guid becomes empty.
            // Double quotes, single quotes and backslashes are removed so the value cannot end the
            // quoted argument it is placed in below.
            string scenarioGuid = ("" + _host.ScenarioCtrl.Scenario.info.guid).Replace("\"", string.Empty).Replace("'", string.Empty).Replace("\\", string.Empty);
            // When MonoCheck reports Mono, the game starts through /usr/bin/open. There, -a names
            // the application, -n opens a new instance even if one is running, and everything
            // after --args is passed to the application.
            if (MonoCheck.IsRunning())
            {
                string cmdArguments = "-a 'Cyrevio' -n --args --scenario '" + scenarioGuid + "' --start";
                Process.Start(new ProcessStartInfo("/usr/bin/open", cmdArguments) { UseShellExecute = false });
            }
            else
            {
                // Otherwise the executable is expected in the editor's startup folder. GetFullPath
                // normalises the path built with a forward slash.
                string execPath = Path.GetFullPath(System.Windows.Forms.Application.StartupPath + "/Cyrevio.exe");

                if (File.Exists(execPath))
                {
                    // Saves once more with true right before the process starts, and runs the game
                    // with the startup folder as its working directory.
                    _host.ScenarioCtrl.Save(true);

                    p.StartInfo.FileName = execPath;
                    p.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                    p.StartInfo.Arguments = "--scenario \"" + scenarioGuid + "\" --start";
                    
                    p.Start();
                }
                else
                {
                    // A missing executable is reported with the localised text, which gets the
                    // full path as its argument.
                    MessageBox.Show(Locale.Get("message.execnotfound", execPath));
                }
            }
        }

        private void fileOptionToolBar_OnConfigureClicked(object sender, EventArgs e)
        {
            ShowWindow(WindowTypes.Configure);
        }

        /// <summary>
        /// Publish saves first, and the dialog opens only if the save returned no error text.
        /// </summary>
        private void fileOptionToolBar_OnPublishClicked(object sender, EventArgs e)
        {
            string result = _host.ScenarioCtrl.Save(true);
            if (!string.IsNullOrEmpty(result))
            {
                ShowMessage(Locale.Get("message.save.error"), result);
                return;
            }
            ShowWindow(WindowTypes.Publish);
        }

        /// <summary>
        /// Saves with false, unlike Play and Publish. Any returned text is shown as an error
        /// message.
        /// </summary>
        private void fileOptionToolBar_OnSaveClicked(object sender, EventArgs e)
        {
            string result = _host.ScenarioCtrl.Save(false);
            if (!string.IsNullOrEmpty(result))
            {
                ShowMessage(Locale.Get("message.save.error"),result);
            }
        }

        private void fileOptionToolBar_OnLoadClicked(object sender, EventArgs e)
        {
            ShowWindow(WindowTypes.Load);
        }

        private void fileOptionToolBar_OnNewScenarioClicked(object sender, EventArgs e)
        {
            ShowWindow(WindowTypes.New);
        }
        #endregion
        
        #region HOST EVENTS

        /// <summary>
        /// Island selection rebuilds the island panel and drops the scenario panel. The removed
        /// panel is detached but not destroyed.
        /// </summary>
        void _host_OnIslandSelected(object sender, IslandChangedEventArgs e)
        {
            SelectIsland(e.Island);

            if (scenarioSettings != null)
            {
                baseContainer.RemoveChild(scenarioSettings);
            }
            scenarioSettings = null;
        }

        void _host_OnScenarioSelected(object sender, EventArgs e)
        {
            CreateScenarioSettings();
        }

        /// <summary>
        /// Always builds a fresh panel. The old one is detached, and the new one is added at the
        /// end of the root's children, so it lies over the field and island panels that share the
        /// bottom-right spot.
        /// </summary>
        void CreateScenarioSettings()
        {
            if (scenarioSettings != null)
            {
                baseContainer.RemoveChild(scenarioSettings);
            }
            scenarioSettings = null;

            // Scenario is passed by ref, so the control gets the controller's storage location
            // itself and can read or assign it directly.
            scenarioSettings = new ScenarioSettingsControl("scenarioSettings",ref _host.ScenarioCtrl.Scenario);
            scenarioSettings.verticalAlignment = VerticalAlignment.Bottom;
            scenarioSettings.horizontalAlignment = HorizontalAlignment.Right;
            scenarioSettings.OnChanged += scenarioSettings_OnChanged;
            baseContainer.AddChild(scenarioSettings);
        }

        /// <summary>
        /// Rebuilding inside the panel's own event replaces the sender. After that, the controller
        /// checks the treasure type ratio of the changed scenario.
        /// </summary>
        void scenarioSettings_OnChanged(object sender, EventArgs e)
        {
            CreateScenarioSettings();
            _host.ScenarioCtrl.CheckTreasureTypeRatio();
        }

        #endregion

        #region toolBar Events

        /// <summary>
        /// Mode and value brush are copied together, as in toolBar_OnValueChipToolsSelected, so the
        /// host's brush matches the chip mode. FlushRendering is then called on the host.
        /// </summary>
        void valueChipToolBar_OnSelectionModeChanged(object sender, EventArgs e)
        {
            _host.ActiveSelectionMode = valueChipToolBar.SelectionMode;
            _host.ActiveFieldValueBrush = valueChipToolBar.SelectionValue;
            _host.FlushRendering();
        }

        void terrainToolBar_OnSelectionModeChanged(object sender, EventArgs e)
        {
            _host.ActiveSelectionMode = terrainToolBar.SelectionMode;
            _host.FlushRendering();
        }

        /// <summary>
        /// Treasure placement calls SelectScenario on the host before setting the mode. The robber,
        /// island and field modes only set the mode and flush.
        /// </summary>
        private void toolBar_OnTreasureSelectSelected(object sender, EventArgs e)
        {
            _host.SelectScenario();
            _host.ActiveSelectionMode = SelectionModes.TreasurePlacement;
            _host.FlushRendering();
        }
        private void toolBar_OnRobberSelectSelected(object sender, EventArgs e)
        {
            _host.ActiveSelectionMode = SelectionModes.RobberPlacement;
            _host.FlushRendering();
        }

        private void toolBar_OnIslandSelectSelected(object sender, EventArgs e)
        {
            _host.ActiveSelectionMode = SelectionModes.IslandSelection;
            _host.FlushRendering();
        }

        private void toolBar_OnFieldSelectSelected(object sender, EventArgs e)
        {
            _host.ActiveSelectionMode = SelectionModes.FieldSelection;
            _host.FlushRendering();
        }

        /// <summary>
        /// Rebuilds the field panel with the event's field. A null field leaves no panel, because
        /// SelectField returns right after removing the old one.
        /// </summary>
        void ScenarioController_OnFieldChanged(object sender, FieldChangedEventArgs e)
        {
            SelectField(e.Field);
        }

        /// <summary>
        /// Host field selection also drops the scenario panel, while the island panel is left in
        /// place.
        /// </summary>
        void _host_OnFieldSelected(object sender, FieldChangedEventArgs e)
        {
            SelectField(e.Field);

            if (scenarioSettings != null)
            {
                baseContainer.RemoveChild(scenarioSettings);
            }
            scenarioSettings = null;
        }

        /// <summary>
        /// Showing the terrain bar adopts its current mode but does not call FlushRendering, unlike
        /// terrainToolBar_OnSelectionModeChanged.
        /// </summary>
        private void toolBar_OnTerrainToolsSelected(object sender, EventArgs e)
        {
            terrainToolBar.Visible = true;

            _host.ActiveSelectionMode = terrainToolBar.SelectionMode;
        }

        /// <summary>
        /// Only hides the bar; ActiveSelectionMode keeps its last value.
        /// </summary>
        private void toolBar_OnTerrainToolsDeselected(object sender, EventArgs e)
        {
            terrainToolBar.Visible = false;
        }

        private void toolBar_OnValueChipToolsSelected(object sender, EventArgs e)
        {
            valueChipToolBar.Visible = true;
            
            _host.ActiveSelectionMode = valueChipToolBar.SelectionMode;
            _host.ActiveFieldValueBrush = valueChipToolBar.SelectionValue;
        }

        private void toolBar_OnValueChipToolsDeselected(object sender, EventArgs e)
        {
            valueChipToolBar.Visible = false;
        }

        #endregion

        #region rendering und interaction

        internal void Draw()
        {
            // The root draws itself, then its children in the order they were added, skipping
            // every invisible subtree.
            baseContainer.Draw();
        }

        internal void Resize(Vector2 size)
        {
            // Sets the root's size and cascades OnResized. Bottom- and right-aligned children move
            // with it, because GetScreenPosition reads the parent's size each time it is called.
            baseContainer.Resize(size);
        }

        internal Boolean MouseMove(int x, int y)
        {
            // Returns true when a control is under the cursor or the hover target changed. It also
            // records the hovered child that MouseDown and MouseUp forward to.
            return baseContainer.MouseMove(new Vector2(x, y));
        }

        internal Boolean MouseDown(int x, int y)
        {
            // A press goes only to the control found by the last MouseMove. Without an earlier
            // move nothing receives it, and false is returned.
            return baseContainer.MouseDown(new Vector2(x, y));
        }

        internal Boolean MouseUp(int x, int y)
        {
            return baseContainer.MouseUp(new Vector2(x, y));
        }

        #endregion

        #region IButtonEvent member

        public void Clicked(string buttonId)
        {
        if (buttonId == "btn_help")
            {
                //Help button behaviour
                try
                {
                    // Manual name depends on the active language, e.g. "en" looks for
                    // Cyrevio_Editor_Manual_EN.pdf under Content.
                    String docFile = AppConfig.ApplicationPath + "Content/Cyrevio_Editor_Manual_" + Locale.CurrentLang.ToUpper()+ ".pdf";
                    // Process.Start with a document path opens the file with its associated
                    // program. Any exception is caught and answered with the fixed German message
                    // box.
                    System.Diagnostics.Process.Start(docFile);
                }
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Die Anleitung wurde nicht gefunden oder kein PDF fähiges Programm ist auf dem System installiert.");
                }
            }
            else if (buttonId == "btn_en")
            {
                // Tooltips in this class are read from Locale.Get only when the buttons are built,
                // so the current controls keep their old text after SetLocale. The host's
                // CreateNewGUI follows the locale change.
                Locale.SetLocale("en");
                _host.CreateNewGUI();
            }
            else if (buttonId == "btn_de")
            {
                Locale.SetLocale("de");
                _host.CreateNewGUI();
            }
        }

        /// <summary>
        /// Nothing to do here: the buttons in this class act only on Clicked.
        /// </summary>
        public void Selected(string buttonId)
        {
            // nix
        }

        public void Deselected(string buttonId)
        {
            // nix
        }

        #endregion

        #region Right Panel

        /// <summary>
        /// Erstellt ein Feld-Bedienfeld auf der rechten Seite des Screens.
        /// </summary>
        /// <param name="fieldModel">Das der GUI zugehörige Feld</param>
        public void SelectField(fenrirex.FieldScenarioModel fieldModel)
        {
            // The old panel is removed first, so at most one field panel is attached. A null model
            // just clears it.
            if (this.fieldSettings != null)
            {
                this.baseContainer.RemoveChild(this.fieldSettings);
            }
            this.fieldSettings = null;

            if (fieldModel == null)
            {
                return;
            }

            // The new panel gets the field and the whole scenario, and its OnChanged reports edits
            // back to the controller.
            this.fieldSettings = new FieldSettingsControl("fieldSettings", fieldModel, this._host.ScenarioCtrl.Scenario);
            this.fieldSettings.verticalAlignment = VerticalAlignment.Bottom;
            this.fieldSettings.horizontalAlignment = HorizontalAlignment.Right;
            this.fieldSettings.OnChanged += new EventHandler<EventArgs>(this.fieldSettings_OnChanged);
            this.baseContainer.AddChild(fieldSettings);
        }

        /// <summary>
        /// Erstellt ein Island-Bedienfeld auf der rechten Seite des Screens.
        /// </summary>
        /// <param name="islandModel">Die der GUI zugehörige Insel</param>
        public void SelectIsland(fenrirex.IslandModel islandModel)
        {
            // Same replace-then-build sequence as SelectField, here for the island panel.
            if (islandSettings != null)
            {
                baseContainer.RemoveChild(islandSettings);
            }
            islandSettings = null;

            if (islandModel == null)
            {
                return;
            }

            islandSettings = new IslandSettingsControl("islandsettings", islandModel, this._host.ScenarioCtrl.Scenario);
            islandSettings.verticalAlignment = VerticalAlignment.Bottom;
            islandSettings.horizontalAlignment = HorizontalAlignment.Right;
            islandSettings.OnChanged += new EventHandler<EventArgs>(islandSettings_OnChanged);
            baseContainer.AddChild(islandSettings);
        }

        void islandSettings_OnChanged(object sender, EventArgs e)
        {
            // Every link is checked before CallOnIslandChanged; if any of them is null, the change
            // is not reported.
            if (islandSettings != null && islandSettings.islandModel != null && _host != null && _host.ScenarioCtrl != null)
            {
                _host.ScenarioCtrl.CallOnIslandChanged(islandSettings.islandModel);
            }
        }

        /// <summary>
        /// Statusupdate des zugeordneten Felds nachdem in diesem änderungen eingetreten sind.
        /// </summary>
        /// <param name="sender">Objekt das die Änderung vorgenommen hat.</param>
        /// <param name="e">Zugehörige Parameter.</param>
        private void fieldSettings_OnChanged(object sender, EventArgs e)
        {
            // Reports the edit to the controller. Whenever the controller raises OnFieldChanged,
            // ScenarioController_OnFieldChanged calls SelectField, which replaces this panel with
            // a new one.
            if (fieldSettings != null && fieldSettings.fieldModel != null && _host != null && _host.ScenarioCtrl != null)
            {
                _host.ScenarioCtrl.CallOnFieldChanged(fieldSettings.fieldModel);
            }
        }

        #endregion
    }
}
