/*
 * Tests the internal RemoteView form and ScenarioController's remote data. StartGame writes
 * attraction and project JSON to a temp folder and runs the game debug Python script on those
 * files. The tests then pull players and building projects through ScenarioController's static
 * remote calls, and check that the data outlives the game. RemoteView is a Windows Forms form
 * whose private handlers and fields are reached by reflection. It runs on a thread of its own, and
 * in one test the test thread keeps Gtk iterating meanwhile. The last test fills a 3×2 map and
 * checks the C++ text that the export writes to crap.txt.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using fenrirex;
using GarraLia.InternalTools;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    /// <summary>
    /// The internal tool RemoteView: the game's debug data (from stubs/game_debug.py on
    /// 127.0.0.1:7080, where RemoteConnection reads it) and the map export.
    /// </summary>
    public class RemoteTests
    {
        /// <summary>
        /// Three players in slots 0, 1 and 2, and one field at column 1, row 1.
        /// </summary>
        private const string Attractions = "{\"fields\":[{\"col\":1,\"row\":1,\"type\":3,\"value\":6}],\"intersections\":[],"
            + "\"player\":[{\"name\":\"Anna\",\"color\":1,\"slot\":0},{\"name\":\"Bob\",\"color\":2,\"slot\":1},{\"name\":\"Carl\",\"color\":3,\"slot\":2}]}";
        /// <summary>
        /// Player 0 owns types 1 and 2, player 1 owns type 3, and player 2 owns none. So the player
        /// list with projects should hold only the first two players.
        /// </summary>
        private const string Projects = "{\"projects\":[{\"player\":0,\"type\":1,\"priority\":2},{\"player\":1,\"type\":3,\"priority\":5},{\"player\":0,\"type\":2,\"priority\":1}]}";

        /// <summary>
        /// Starts the game stand-in with these attractions and the projects above.
        /// </summary>
        private static Process StartGame(string attractions)
        {
            // A unique folder per call keeps separate game runs from sharing JSON files.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(folder + "/a.json", attractions);
            File.WriteAllText(folder + "/p.json", Projects);
            // Both JSON paths are quoted as separate arguments to the script.
            return Process.Start(new ProcessStartInfo("python3", "\"" + Editor.Stub("game_debug.py") + "\" \"" + folder + "/a.json\" \"" + folder + "/p.json\"") { UseShellExecute = false, RedirectStandardOutput = true });
        }

        [Fact]
        public void RemoteDataListsPlayersWithProjectsAndKeepsItWhenTheGameIsGone()
        {
            Process game = StartGame(Attractions);
            try
            {
                // Reading the banner waits until the script is serving before anything is fetched.
                Assert.Contains("game debug stand-in", game.StandardOutput.ReadLine());
                // This is the only fetch made while the game runs; everything asserted below comes
                // from what it stored.
                ScenarioController.RemoteUpdateAttractions();
            }
            finally
            {
                // The game is killed in finally, so a failed fetch still leaves no process behind.
                game.Kill();
                game.WaitForExit();
            }

            // Only players with projects are listed, in slot order, so the third player is left
            // out.
            Assert.Equal(new[] { "Anna", "Bob" }, ScenarioController.GetPlayerWithBuildingProjects().Select(p => p.name));
            Assert.Equal(1, ScenarioController.GetPlayerId("Bob"));
            Assert.Equal(-1, ScenarioController.GetPlayerId("Nobody"));
            // Player 0's projects come back in file order: types 1 then 2.
            Assert.Equal(new[] { 1, 2 }, ScenarioController.GetBuildingProjectsFromPlayer(0).Select(p => p.type));
            // Index 1 counts within player 0's own list, giving its type-2 project with priority
            // 1. Counting in the global list would have given priority 5.
            var second = ScenarioController.GetBuildingProjects(0, 1);
            Assert.Equal(1, second.priority);
            ScenarioController.SetActiveBuildingProject(second);
            Assert.Same(second, ScenarioController.ActiveBuildingProject);

            // The game is gone now, yet a second update keeps the earlier data and still lists two
            // players.
            ScenarioController.RemoteUpdateAttractions();
            Assert.Equal(2, ScenarioController.GetPlayerWithBuildingProjects().Count);
        }

        /// <summary>
        /// Update, pressed in RemoteView on a thread of its own as Program starts it, lists the
        /// players that the game reports at that moment.
        /// </summary>
        [Fact]
        public void UpdateListsThePlayersTheGameReportsNow()
        {
            // The editor's Gtk view must exist before RemoteView is used alongside it.
            Assert.NotNull(Editor.View);
            // Renaming the second player shows that the list comes from this game run and not from
            // earlier data.
            Process game = StartGame(Attractions.Replace("Bob", "Dora"));
            string[] players = null;
            try
            {
                Assert.Contains("game debug stand-in", game.StandardOutput.ReadLine());
                Thread remoteViewThread = new Thread(() =>
                {
                    RemoteView view = new RemoteView();
                    // Calls the form's private Update click handler directly, as a button press
                    // would.
                    typeof(RemoteView).GetMethod("control_btn_update_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty });
                    // The player list is read from the form's private combo box field.
                    var combo = (System.Windows.Forms.ComboBox)typeof(RemoteView).GetField("control_cmb_player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                    players = combo.Items.Cast<string>().ToArray();
                });
                remoteViewThread.Start();
                // Keeps the Gtk main loop turning on this thread while the RemoteView thread runs,
                // for at most 5000 × 2 ms ≈ 10 s.
                for (int i = 0; i < 5000 && remoteViewThread.IsAlive; i++)
                {
                    Gtk.Application.RunIteration(false);
                    Thread.Sleep(2);
                }
            }
            finally
            {
                game.Kill();
                game.WaitForExit();
            }
            Assert.Equal(new[] { "Anna", "Dora" }, players);
        }

        [Fact]
        public void ClosingRemoteViewStopsItsAutoUpdate()
        {
            Assert.NotNull(Editor.View);
            RemoteView view = null;
            // Set by the Shown handler, so the test waits until the form's message loop runs.
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread remoteViewThread = new Thread(() =>
            {
                view = new RemoteView();
                view.Shown += (s, e) => shown.Set();
                // Application.Run gives the form a message loop on its own thread, which Invoke
                // below needs.
                System.Windows.Forms.Application.Run(view);
            });
            // A background thread won't keep the test process alive if the form stays open.
            remoteViewThread.IsBackground = true;
            remoteViewThread.Start();
            Assert.True(shown.WaitOne(10000));

            // The form's private worker runs the auto update.
            var worker = (System.ComponentModel.BackgroundWorker)typeof(RemoteView).GetField("_autoWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            MethodInfo autoUpdate = typeof(RemoteView).GetMethod("control_btn_autoupdate_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            // The handler runs through Invoke so it executes on the form's own thread.
            view.Invoke(new System.Windows.Forms.MethodInvoker(() => autoUpdate.Invoke(view, new object[] { null, EventArgs.Empty })));
            Assert.True(worker.IsBusy);
            // Closing the form on its thread must request cancellation of the still-running
            // worker.
            view.Invoke(new System.Windows.Forms.MethodInvoker(view.Close));
            Assert.True(worker.CancellationPending);
        }

        [Fact]
        public void SaveCrapformatWritesTheOpenMap()
        {
            ScenarioController ctrl = new ScenarioController();
            // 3 columns by 2 rows, which matches the three values in each of the two rows of the
            // export.
            ctrl.Initialize(3, 2);
            // The field at row 0, column 1 becomes wood with value 8. It shows as 0 in the types
            // grid and 8 in the values grid, while every other cell gets -2 and -1.
            FieldScenarioModel wood = ctrl.Scenario.fields.Single(f => f.pos.row == 0 && f.pos.col == 1);
            wood.type = EFieldTypes.EFieldTypes_Wood;
            wood.value = 8;
            FieldScenarioModel harbour = ctrl.Scenario.fields.Single(f => f.pos.row == 1 && f.pos.col == 1);
            harbour.harborType = EHarborTypes.EHarborType_Wool;
            harbour.harborOrientation = ECornerTypes.ECornerType_Top;

            // The form is disposed after the export; only the file it wrote is checked.
            using (RemoteView view = new RemoteView())
            {
                typeof(RemoteView).GetMethod("button_savecrap_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, EventArgs.Empty });
            }
            // Resets the editor map so later tests don't start from this 3×2 map.
            Editor.NewMap();

            string[] lines = File.ReadAllLines(AppConfig.DOCUMENTS_FOLDER + "/crap.txt");
            Assert.Equal(new[]
            {
                "// This code is auto generated by garralia (internal verison)",
                "vector<vector<int> >* _iTypes = CXOZVector::CreateMultiVectorInt(",
                "\t\t\"{{\t-2,\t 0,\t-2},\"",
                "\t\t\"{\t-2,\t-2,\t-2}}\");",
                "",
                "vector<vector<int> >* _iValues = CXOZVector::CreateMultiVectorInt(",
                "\t\t\"{{\t-1,\t 8,\t-1},\"",
                "\t\t\"{\t-1,\t-1,\t-1}}\");",
                "",
            }, lines.Take(9));
            Assert.Contains("\t\t\"{{\t 1,\t 2,\t 1},\"", lines);
            // The harbour at row 1, column 1 with wool and the top corner appears as one harbour
            // line.
            Assert.Contains("\t\t\"{{\t1, \t1,\t0, \" + ConvertIntToString(ResourceTypes::Wool) + \"}}\");", lines);
            Assert.Equal("return CPreMap::GenerateScenarioPreMap(_iTypes, _iValues, _iFieldGroups, _iHarbors, NULL, p_bVariable, 0, 0);", lines.Last());
        }
    }
}
