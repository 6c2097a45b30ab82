/*
 * A WinForms tool window that drives a scenario controller whose work runs on the GTK main loop.
 * Update refreshes attractions there, waits for it, then fills the player list. Choosing a player
 * fills the project list, and choosing a project makes it active and redraws. Auto Update runs a
 * background loop that queues a refresh and redraw about once a second and disables the other
 * controls until it is cancelled. Save Crapformat writes the current scenario's grids and harbors
 * as C++ source text to crap.txt in the documents folder.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using GarraLia.Model;
using GarraLia.Rendering;
using System.IO;
using GarraLia;
using fenrirex;

namespace GarraLia.InternalTools
{
	public class RemoteView : System.Windows.Forms.Form
	{
		/// <summary>
		/// -1 means no player is chosen. It is set by the player combo handler and reset by Update.
		/// </summary>
		private int _playerId = -1;
		/// <summary>
		/// Index into the project combo, or -1 until a project is chosen.
		/// </summary>
		private int _projectId = -1;
		/// <summary>
		/// The auto update button both starts and stops this worker.
		/// </summary>
		private BackgroundWorker _autoWorker = new BackgroundWorker();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button control_btn_update;
		private System.Windows.Forms.Button control_btn_showprojects;
		private System.Windows.Forms.ComboBox control_cmb_player;
		private System.Windows.Forms.ComboBox control_cmb_projects;
		private System.Windows.Forms.Button control_btn_autoupdate;
		private Button button_savecrap;

		/// <summary>
		/// CancelAsync only requests a stop. The loop sees it at its next check, so it can take up
		/// to a second to end.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The running auto update loop keeps the form alive, so the finalizer would never stop it.
			if (_autoWorker.IsBusy) {
				_autoWorker.CancelAsync();
			}

			if (disposing && (components != null)) {

				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			control_btn_update = new System.Windows.Forms.Button();
			control_btn_showprojects = new System.Windows.Forms.Button();
			control_cmb_player = new System.Windows.Forms.ComboBox();
			control_cmb_projects = new System.Windows.Forms.ComboBox();
			control_btn_autoupdate = new System.Windows.Forms.Button();
			button_savecrap = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// control_btn_update
			//
			this.control_btn_update.Location = new System.Drawing.Point(12, 12);
			this.control_btn_update.Name = "control_btn_update";
			this.control_btn_update.Size = new System.Drawing.Size(172, 23);
			this.control_btn_update.TabIndex = 0;
			this.control_btn_update.Text = "Update";
			this.control_btn_update.UseVisualStyleBackColor = true;
			this.control_btn_update.Click += new System.EventHandler(this.control_btn_update_Click);
			//
			// control_btn_showprojects
			//
			this.control_btn_showprojects.Location = new System.Drawing.Point(12, 70);
			this.control_btn_showprojects.Name = "control_btn_showprojects";
			this.control_btn_showprojects.Size = new System.Drawing.Size(172, 23);
			this.control_btn_showprojects.TabIndex = 1;
			this.control_btn_showprojects.Text = "Show Projects";
			this.control_btn_showprojects.UseVisualStyleBackColor = true;
			this.control_btn_showprojects.Click += new System.EventHandler(this.control_btn_showprojects_Click);
			//
			// control_cmb_player
			//
			this.control_cmb_player.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.control_cmb_player.FormattingEnabled = true;
			this.control_cmb_player.Location = new System.Drawing.Point(12, 99);
			this.control_cmb_player.Name = "control_cmb_player";
			this.control_cmb_player.Size = new System.Drawing.Size(172, 21);
			this.control_cmb_player.TabIndex = 2;
			this.control_cmb_player.SelectedIndexChanged += new System.EventHandler(this.control_cmb_player_SelectedIndexChanged);
			//
			// control_cmb_projects
			//
			this.control_cmb_projects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.control_cmb_projects.FormattingEnabled = true;
			this.control_cmb_projects.Location = new System.Drawing.Point(12, 126);
			this.control_cmb_projects.Name = "control_cmb_projects";
			this.control_cmb_projects.Size = new System.Drawing.Size(172, 21);
			this.control_cmb_projects.TabIndex = 2;
			this.control_cmb_projects.SelectedIndexChanged += new System.EventHandler(this.control_cmb_projects_SelectedIndexChanged);
			//
			// control_btn_autoupdate
			//
			this.control_btn_autoupdate.Location = new System.Drawing.Point(12, 41);
			this.control_btn_autoupdate.Name = "control_btn_autoupdate";
			this.control_btn_autoupdate.Size = new System.Drawing.Size(172, 23);
			this.control_btn_autoupdate.TabIndex = 0;
			this.control_btn_autoupdate.Text = "Auto Update";
			this.control_btn_autoupdate.UseVisualStyleBackColor = true;
			this.control_btn_autoupdate.Click += new System.EventHandler(this.control_btn_autoupdate_Click);
			//
			// button_savecrap
			//
			this.button_savecrap.Location = new System.Drawing.Point(12, 331);
			this.button_savecrap.Name = "button_savecrap";
			this.button_savecrap.Size = new System.Drawing.Size(172, 23);
			this.button_savecrap.TabIndex = 3;
			this.button_savecrap.Text = "Save Crapformat";
			this.button_savecrap.UseVisualStyleBackColor = true;
			this.button_savecrap.Click += new System.EventHandler(this.button_savecrap_Click);
			//
			// RemoteView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(193, 366);
			this.Controls.Add(this.button_savecrap);
			this.Controls.Add(this.control_cmb_projects);
			this.Controls.Add(this.control_cmb_player);
			this.Controls.Add(this.control_btn_showprojects);
			this.Controls.Add(this.control_btn_autoupdate);
			this.Controls.Add(this.control_btn_update);
			this.Name = "RemoteView";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "RemoteView";
			this.ResumeLayout(false);
		}

		public RemoteView()
		{
			//
			// Create the designer
			//
			this.InitializeComponent();

			//
			// Create AutoBackgroundworker
			//

			_autoWorker.DoWork += _autoWorker_DoWork;
			// Without this, the CancelAsync calls in Dispose, the finalizer and the toggle button
			// would throw InvalidOperationException.
			_autoWorker.WorkerSupportsCancellation = true;
		}

		~RemoteView()
		{
			if (_autoWorker.IsBusy) {
				_autoWorker.CancelAsync();
			}
		}

		void control_btn_update_Click (object sender, EventArgs e)
		{
			// The update is queued on the GTK main loop and awaited, so the player list below is
			// read once it has finished.
			ManualResetEvent updated = new ManualResetEvent(false);
			Gtk.Application.Invoke(delegate {
				ScenarioController.RemoteUpdateAttractions();
				updated.Set();
			});
			// This blocks the WinForms thread until the GTK delegate has run, so the GTK main loop
			// must be pumping on another thread.
			updated.WaitOne();

			// Both ids are cleared because the player list is rebuilt. The selection handlers set
			// them again.
			_playerId = -1;
			_projectId = -1;

			var players = ScenarioController.GetPlayerWithBuildingProjects();
			control_cmb_player.Items.Clear();
			foreach (var player in players) {
				control_cmb_player.Items.Add(player.name);
			}

			if (players.Count > 0) {
				// Setting SelectedIndex raises SelectedIndexChanged. That loads the first player's
				// projects, which in turn selects the first project.
				control_cmb_player.SelectedIndex = 0;
			}
		}

		void control_btn_showattractions_Click (object sender, EventArgs e)
		{

		}

		void control_btn_showprojects_Click(object sender, EventArgs e)
		{

		}

		void control_cmb_player_SelectedIndexChanged (object sender, EventArgs e)
		{
			// The combo holds names, so the id is looked up by name. If the lookup returns -1, the
			// previous player id and project list stay as they were.
			int playerId = ScenarioController.GetPlayerId((string) control_cmb_player.SelectedItem);

			if (playerId != -1) {
				_playerId = playerId;
				var buildingProjects = ScenarioController.GetBuildingProjectsFromPlayer (playerId);

				control_cmb_projects.Items.Clear();
				foreach (var project in buildingProjects) {
				
					// Items are added in list order, so a combo index matches the project's
					// position in that list. For example, type 2 with priority 5 shows "City (5)".
					control_cmb_projects.Items.Add (ProjectTypeToString(project.type) + " (" + project.priority + ")");
				}

				if (buildingProjects.Count > 0) {
					control_cmb_projects.SelectedIndex = 0;
				}
			}
		}

		void control_cmb_projects_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (_playerId != -1) {
				// The combo index is used directly as the project id, which relies on the ordering
				// above.
				_projectId = control_cmb_projects.SelectedIndex;
				ScenarioController.SetActiveBuildingProject (ScenarioController.GetBuildingProjects (_playerId, _projectId));
			}

			// The redraw runs even when no player is chosen.
			RenderContext.GetContext ().Redraw ();
		}

		private string ProjectTypeToString(int type)
		{
			// Codes outside 0 to 12 show "Unknown".
			switch (type) {
			case 0:	//BuildingProject_Undefined:                  0
				return "Undefinied";
			case 1: //BuildingProject_Settlement:                 1
				return "Settlement";
			case 2: //BuildingProject_City:                       2
				return "City";
			case 3: // BuildingProject_Roads:                      3
				return "Roads";
			case 4: // BuildingProject_DevCard:                    4
				return "DevCard";
			case 5: //BuildingProject_C_and_K_City_Upgrade:       5
				return "CaK_CityUpgrade";
			case 6: // BuildingProject_Cak_Built_Knight:           6
				return "Cak_BuildKnight";
			case 7: // BuildingProject_Cak_Upgrade_Knight:         7
				return "Cak_UpgradeKnight";
			case 8: // BuildingProject_Cak_Activate_Knight:        8
				return "Cak_ActivateKnight";
			case 9: // BuildingProject_Cak_Move_Knight:            9
				return "Cak_MoveKnight";
			case 10: // BuildingProject_Cak_City_Wall:              10
				return "Cak_CityWall";
			case 11: // BuildingProject_Scenario_Canal_Building_Spot:  11
				return "Scenario_Canal_Building_Spot";
			case 12: // BuildingProject_Scenario_Dragon_Fight:         12
				return "Scenario_Dragon_Fight";
			default:
				return "Unknown";
			}
		}

		private void control_btn_autoupdate_Click(object sender, EventArgs e)
		{
			// While the loop runs, a click only requests cancellation. The worker itself restores
			// the button text when its loop ends.
			if (_autoWorker.IsBusy) {
				_autoWorker.CancelAsync();
				return;
			}

			_autoWorker.RunWorkerAsync();
		}

		void _autoWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// DoWork runs on a pool thread, so control changes go through SetButtonStates, which
			// marshals them with Invoke.
			SetButtonStates (false);

			while (!_autoWorker.CancellationPending) {

				// Gtk.Application.Invoke queues the delegate without waiting. Each pass only
				// schedules a refresh and redraw, and the sleep sets the pace.
				Gtk.Application.Invoke(delegate {

					ScenarioController.RemoteUpdateAttractions();
					RenderContext.GetContext().Redraw();

				});

				Thread.Sleep (1000);
			}

			// This runs once the loop exits after cancellation. It re-enables the controls and
			// restores the "Auto Update" text.
			SetButtonStates (true);
		}

		private void SetButtonStates(bool enabled)
		{
			// Invoke blocks the worker until the UI thread has applied the changes.
			this.Invoke(new MethodInvoker(() => {
				control_btn_autoupdate.Text = enabled ? "Auto Update" : "Cancel Auto Update";

				control_btn_update.Enabled = enabled;
				control_btn_showprojects.Enabled = enabled;
				control_cmb_player.Enabled = enabled;
				control_cmb_projects.Enabled = enabled;
			}));
		}

		private void button_savecrap_Click(object sender, EventArgs e)
		{
			var scenario = ScenarioController.Instance.Scenario;

			// File.CreateText overwrites any earlier output. The four sections must be written
			// before the final return line, because it names all four variables.
			using (TextWriter writer = File.CreateText (AppConfig.DOCUMENTS_FOLDER + "/crap.txt")) {
				writer.WriteLine ("// This code is auto generated by garralia (internal verison)");

				WriteTypes (ref scenario, writer);
				WriteValues (ref scenario, writer);
				WriteGroups (ref scenario, writer);
				WriteHarbors (ref scenario, writer);

				writer.WriteLine ("return CPreMap::GenerateScenarioPreMap(_iTypes, _iValues, _iFieldGroups, _iHarbors, NULL, p_bVariable, 0, 0);");
			}
		}

		private void WriteTypes(ref global::fenrirex.ScenarioModel scenario, TextWriter writer)
		{
			writer.WriteLine ("vector<vector<int> >* _iTypes = CXOZVector::CreateMultiVectorInt(");

			// Cells with no field stay 0. Fields are placed by position, so the scenario's
			// positions must lie within rows by columns.
			var fields = new int[scenario.info.rows, scenario.info.columns];
			foreach (var field in scenario.fields) {
				// Water maps to -2, desert -1, wood 0, mountain 1, farmland 2, grassland 3, hill 4
				// and goldriver 5. Any other type maps to -3.
				int type = (field.type == EFieldTypes.EFieldTypes_Water ? -2 :
				            (field.type == EFieldTypes.EFieldTypes_Desert ? -1 :
				             (field.type == EFieldTypes.EFieldTypes_Wood ? 0 :
				              (field.type == EFieldTypes.EFieldTypes_Mountain ? 1 :
				               (field.type == EFieldTypes.EFieldTypes_FarmLand ? 2 :
				                (field.type == EFieldTypes.EFieldTypes_Grassland ? 3 :
				                 (field.type == EFieldTypes.EFieldTypes_Hill ? 4 :
				                  (field.type == EFieldTypes.EFieldTypes_Goldriver ? 5 : -3)
				)))))));
				fields [field.pos.row, field.pos.col] = type;
			}

			// Each row becomes a quoted string. The first row opens with an extra "{" and the last
			// ends with "}}\");". For example, a 2x2 grid [[-2,0],[1,-1]] gives the line
			// "{{\t-2,\t 0}," followed by the line "{\t 1,\t-1}}");.
			for (int rows = 0; rows < fields.GetLength(0); rows++) {
				writer.Write("\t\t\"{");
				if (rows == 0) {
					writer.Write("{");
				}

				for (int cols = 0; cols < fields.GetLength(1); cols++) {
					var val = fields[rows, cols];

					// Non-negative values get a leading space so their digits line up under the
					// minus signs.
					var padded = (val >= 0 ? " " + val.ToString() : val.ToString());
					writer.Write ("\t" + padded);

					if (cols + 1 < fields.GetLength(1)) {
						writer.Write (",");
					}
				}

				if (rows + 1 < fields.GetLength (0)) {
					writer.Write ("},\"");
				} else {
					writer.Write ("}}\");");
				}
				writer.Write (writer.NewLine);
			}
			writer.Write(writer.NewLine);
		}

		private void WriteValues(ref global::fenrirex.ScenarioModel scenario, TextWriter writer)
		{
			writer.WriteLine ("vector<vector<int> >* _iValues = CXOZVector::CreateMultiVectorInt(");

			var fields = new int[scenario.info.rows, scenario.info.columns];
			foreach (var field in scenario.fields) {
				// Water cells get -1. All other fields keep their own number.
				int value = (field.type == EFieldTypes.EFieldTypes_Water ? -1 : field.value);
				fields [field.pos.row, field.pos.col] = value;
			}

			for (int rows = 0; rows < fields.GetLength(0); rows++) {
				writer.Write("\t\t\"{");
				if (rows == 0) {
					writer.Write("{");
				}

				for (int cols = 0; cols < fields.GetLength(1); cols++) {
					var val = fields[rows, cols];

					// Only 0 to 9 are padded, so two-digit numbers and negatives keep the same
					// width.
					var padded = (val >= 0 && val < 10 ? " " + val.ToString() : val.ToString());
					writer.Write ("\t" + padded);

					if (cols + 1 < fields.GetLength(1)) {
						writer.Write (",");
					}
				}

				if (rows + 1 < fields.GetLength (0)) {
					writer.Write ("},\"");
				} else {
					writer.Write ("}}\");");
				}
				writer.Write (writer.NewLine);
			}
			writer.Write(writer.NewLine);
		}

		private void WriteGroups(ref global::fenrirex.ScenarioModel scenario, TextWriter writer)
		{
			writer.WriteLine ("// groups have to be defined manually, because there is no automatic logic in it");
			writer.WriteLine ("// abs 1 = fix, 2... = gruppe");
			writer.WriteLine ("// negativ = nebel, positiv = sichtbar");
			writer.WriteLine ("vector<vector<int> >* _iFieldGroups = CXOZVector::CreateMultiVectorInt(");
			var fields = new int[scenario.info.rows, scenario.info.columns];
			foreach (var field in scenario.fields) {
				// Water cells get 1 and every other field gets 2. The emitted header lines tell
				// the reader that the groups must be edited by hand.
				int value = (field.type == EFieldTypes.EFieldTypes_Water ? 1 : 2);
				fields [field.pos.row, field.pos.col] = value;
			}

			for (int rows = 0; rows < fields.GetLength(0); rows++) {
				writer.Write("\t\t\"{");
				if (rows == 0) {
					writer.Write("{");
				}

				for (int cols = 0; cols < fields.GetLength(1); cols++) {
					var val = fields[rows, cols];

					var padded = (val >= 0 && val < 10 ? " " + val.ToString() : val.ToString());
					writer.Write ("\t" + padded);

					if (cols + 1 < fields.GetLength(1)) {
						writer.Write (",");
					}
				}

				if (rows + 1 < fields.GetLength (0)) {
					writer.Write ("},\"");
				} else {
					writer.Write ("}}\");");
				}
				writer.Write (writer.NewLine);
			}
			writer.Write(writer.NewLine);
		}

		private void WriteHarbors(ref global::fenrirex.ScenarioModel scenario, TextWriter writer)
		{
			// Harbors are counted first so the countdown in the second pass can tell which row is
			// first and which is last.
			int number_harbors = 0;
			foreach (var field in scenario.fields) {
				if (field.harborType != EHarborTypes.EHarborType_None) {
					number_harbors++;
				}
			}

			int counter = number_harbors;

			// With no harbors, only a NULL pointer is emitted.
			if (number_harbors == 0) {
				writer.WriteLine ("vector<vector<int> >* _iHarbors = NULL;");
			} else {
				writer.WriteLine ("vector<vector<int> >* _iHarbors = CXOZVector::CreateMultiVectorInt(");
				foreach (var field in scenario.fields) {
					if (field.harborType != EHarborTypes.EHarborType_None) {
						writer.Write ("\t\t\"{");
						// The counter starts at the total, so only the first harbor gets the extra
						// opening brace.
						if (counter == number_harbors) {
							writer.Write ("{");
						}


						// The column is written before the row, unlike the grids, which are
						// indexed by row then column. The orientation is shifted down by one. The
						// line then switches to C++ string concatenation for the resource name.
						writer.Write ("\t" + field.pos.col + ", \t" + field.pos.row + ",\t" + ((int)(field.harborOrientation) - 1) + ", \" + ConvertIntToString(ResourceTypes::");
						// A wood harbor emits "Lumber". A harbor type other than these six writes
						// no resource name.
						if(field.harborType == EHarborTypes.EHarborType_Brick) {
							writer.Write ("Brick");
						}
						if(field.harborType == EHarborTypes.EHarborType_Generic) {
							writer.Write ("Generic");
						}
						if(field.harborType == EHarborTypes.EHarborType_Grain) {
							writer.Write ("Grain");
						}
						if(field.harborType == EHarborTypes.EHarborType_Ore) {
							writer.Write ("Ore");
						}
						if(field.harborType == EHarborTypes.EHarborType_Wood) {
							writer.Write ("Lumber");
						}
						if(field.harborType == EHarborTypes.EHarborType_Wool) {
							writer.Write ("Wool");
						}

						// With two harbors, the first row ends with ") + \"},\"" and the second,
						// at counter 1, closes the call with ") + \"}}\");".
						if(counter > 1) {
							writer.Write(") + \"},\"");
						} else {
							writer.Write(") + \"}}\");");
						}
						writer.Write (writer.NewLine);
						counter--;
					}
				}
			}
			writer.Write (writer.NewLine);

		}
	}
}
