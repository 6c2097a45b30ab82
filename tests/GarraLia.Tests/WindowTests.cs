/*
 * Drives the new, settings, save and load dialogs by clicking controls through EditorGUI, then
 * checks the scenario model and the files written. Saves go to SCENARIO_FOLDER as <name>.cyrevio
 * plus <name>.png. Read deserializes a file with protobuf-net directly, so overwrite checks see
 * what is on disk rather than the editor's state. NewValidMap builds a map that passes validation:
 * seven wood fields forming one startup island.
 */
using System;
using System.IO;
using System.Linq;
using fenrirex;
using GarraLia.Controls.GUI;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    /// <summary>
    /// The dialogs, clicked through EditorGUI, and the scenario files they write and read.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void NewWindowMakesAnEmptyMapOfTheChosenSize()
        {
            ScenarioController ctrl = Editor.NewMap();
            Editor.ClickControl("btn_new");
            Editor.Textbox("txb_scenarioname").Text = "Far Islands";
            Editor.Textbox("txb_ScenarioDescription").Text = "Two islands";
            // One step right widens the map from 9 to 10 columns, so 81 fields become 10 × 9 = 90.
            Editor.ClickControl("tsc_width_btn_right");
            // Toggling seafarer makes it the only enabled extension.
            Editor.ClickControl("lsc_seafarer_expansion_checkbtn");
            Editor.ClickControl("btn_accept");

            Assert.Null(Editor.Gui.GetChild("newscenario"));
            Assert.Equal("Far Islands", ctrl.Scenario.info.name);
            Assert.Equal("Two islands", ctrl.Scenario.info.description);
            Assert.Equal(90, ctrl.Scenario.fields.Count);
            Assert.Equal(10u, ctrl.Cols);
            Assert.Equal(ECyrevioExtensionTypes.ECyrevioExtensionType_Seafarer, Assert.Single(ctrl.Scenario.info.enabledExtensions));
        }

        /// <summary>
        /// A message shows over the dialog, hides its text boxes and gives it back when closed;
        /// the closed dialog leaves no text box in the window.
        /// </summary>
        [Fact]
        public void NewWindowRejectsAShortNameAndCancelChangesNothing()
        {
            ScenarioController ctrl = Editor.NewMap();
            Editor.ClickControl("btn_new");
            TextboxControl name = Editor.Textbox("txb_scenarioname");
            // Seven characters with spaces and four without; the minimum-length-5 message shows it
            // is rejected.
            name.Text = "a b c d";
            Editor.ClickControl("btn_accept");
            Assert.Equal(Locale.Get("newscenariowindow.message.minlength", 5), Editor.Message());
            Assert.False(name.Visible);

            // With a message open, accept closes the message and not the dialog.
            Editor.ClickControl("btn_accept");
            Assert.Null(Editor.Message());
            Assert.True(name.Visible);

            Editor.ClickControl("btn_cancel");
            Assert.Null(Editor.Gui.GetChild("newscenario"));
            // Cancel leaves the name NewMap gave the scenario.
            Assert.Equal("Test map", ctrl.Scenario.info.name);
            // Reads the private Gtk layout that holds native widgets, to check that the dialog's
            // text boxes were removed from it.
            Gtk.Layout layout = (Gtk.Layout)typeof(GarraLia.Rendering.RenderContextGtk).GetField("_controlContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Editor.Context);
            Assert.Single(layout.Children);
        }

        [Fact]
        public void SaveWritesTheScenarioAndItsPictureAndLoadsBackEqual()
        {
            ScenarioController ctrl = Editor.NewValidMap("Saved map");
            Editor.Field(3, 3).value = 9;
            // A save with no message means validation passed and the files were written.
            Editor.ClickControl("btn_save");
            Assert.Null(Editor.Message());

            string file = AppConfig.SCENARIO_FOLDER + "/Saved map.cyrevio";
            Assert.True(File.Exists(AppConfig.SCENARIO_FOLDER + "/Saved map.png"));
            string guid = ctrl.Scenario.info.guid;

            Editor.NewMap();
            // Loads by folder and by name without the extension.
            ctrl.Load(AppConfig.SCENARIO_FOLDER, "Saved map");
            Assert.Equal(guid, ctrl.Scenario.info.guid);
            Assert.Equal(9, Editor.Field(3, 3).value);
            Assert.Equal(7, ctrl.Scenario.fields.Count(f => f.type == EFieldTypes.EFieldTypes_Wood));
            // The seven wood fields load back as one island.
            Assert.Equal(7, ctrl.Scenario.islands.Single().fields.Count);

            // A picture that can't be written fails the save, and the window draws again after it.
            Directory.CreateDirectory(AppConfig.SCENARIO_FOLDER + "/Unwritable.png");
            // A directory named like the picture file makes writing the picture fail, and the save
            // throws.
            Assert.ThrowsAny<Exception>(() => ctrl.Save(AppConfig.SCENARIO_FOLDER, "Unwritable", true));
            Assert.False(Editor.Context.ScreenshotMode);
        }

        [Fact]
        public void SaveShowsEachValidationMessage()
        {
            // A slash in the name fails filename validation. Save(false) returns the message text
            // instead of showing it.
            ScenarioController ctrl = Editor.NewValidMap("Bad/name");
            Assert.Equal(Locale.Get("scenario.validation.filename"), ctrl.Save(false));

            ctrl = Editor.NewValidMap("Good name");
            // Without a startup island, validation fails with its own message.
            ctrl.Scenario.islands.Single().isStartupIsland = false;
            Assert.Equal(Locale.Get("scenario.validation.startupisland"), ctrl.Save(false));

            Editor.NewMap();
            // Only one wood field is painted, while the message asks for 7.
            Editor.Paint(EFieldTypes.EFieldTypes_Wood, 3, 3);
            Editor.ClickControl("btn_save");
            Assert.Equal(Locale.Get("scenario.validation.requiredfields", 7), Editor.Message());
            Editor.ClickControl("btn_accept");
        }

        [Fact]
        public void SavingAnotherScenarioUnderATakenNameAsksFirst()
        {
            string file = AppConfig.SCENARIO_FOLDER + "/Taken name.cyrevio";
            ScenarioController ctrl = Editor.NewValidMap("Taken name");
            // An empty string means the save succeeded.
            Assert.Equal("", ctrl.Save(false));
            string first = ctrl.Scenario.info.guid;
            Editor.Field(3, 3).value = 5;
            // Saving the same scenario again under its own name asks nothing and overwrites.
            Assert.Equal("", ctrl.Save(false));
            Assert.Null(Editor.Message());

            // A new scenario gets a new guid, so the same name now belongs to a different
            // scenario.
            Editor.NewValidMap("Taken name");
            Editor.ClickControl("btn_save");
            Assert.Equal(Locale.Get("message.save.overwriteconfirmation"), Editor.Message());
            Editor.ClickControl("btn_cancel");
            // After cancel the file still holds the first scenario and its value 5.
            Assert.Equal(first, Read(file).info.guid);
            Assert.Equal(5, Read(file).fields.Single(f => f.pos.row == 3 && f.pos.col == 3).value);

            Editor.ClickControl("btn_save");
            // Accepting the confirmation overwrites the file with the new scenario.
            Editor.ClickControl("btn_accept");
            Assert.Equal(Editor.Ctrl.Scenario.info.guid, Read(file).info.guid);
        }

        [Fact]
        public void LoadWindowListsNewestFirstAndLoadsTheSelectedOne()
        {
            ScenarioController ctrl = Editor.NewValidMap("Older map");
            ctrl.Save(true);
            // Pushing the older file's time back a day makes the newest-first order certain.
            File.SetLastWriteTime(AppConfig.SCENARIO_FOLDER + "/Older map.cyrevio", System.DateTime.Now.AddDays(-1));
            ctrl = Editor.NewValidMap("Newer map");
            ctrl.Scenario.info.description = "The newest";
            ctrl.Save(true);

            Editor.NewMap();
            Editor.ClickControl("btn_load");
            // Slot 00 is the first slot, which holds the newest file.
            Assert.Equal("Newer map", ((LoadSlotButton)Editor.Gui.GetChild("loadslot_00")).Name);
            // Selecting a slot fills the dialog with that scenario's description before loading.
            Editor.ClickControl("loadslot_00_btn");
            Assert.Equal("The newest", Editor.Textbox("txb_ScenarioDescription").Text);
            Editor.ClickControl("btn_accept");

            Assert.Equal("Newer map", Editor.Ctrl.Scenario.info.name);
            Assert.Equal(7, Editor.Ctrl.Scenario.fields.Count(f => f.type == EFieldTypes.EFieldTypes_Wood));
        }

        [Fact]
        public void SettingsWindowRenamesWithANewGuid()
        {
            ScenarioController ctrl = Editor.NewMap();
            string guid = ctrl.Scenario.info.guid;
            Editor.ClickControl("btn_configure");
            Editor.Textbox("txb_scenarioname").Text = "Renamed map";
            // Toggling this box makes cities and knights the only enabled extension.
            Editor.ClickControl("lsc_cak_extension_checkbtn");
            Editor.ClickControl("btn_accept");

            Assert.Equal("Renamed map", ctrl.Scenario.info.name);
            // A rename gives the scenario a new guid.
            Assert.NotEqual(guid, ctrl.Scenario.info.guid);
            Assert.Equal(ECyrevioExtensionTypes.ECyrevioExtensionType_CitiesAndKnights, Assert.Single(ctrl.Scenario.info.enabledExtensions));
        }

        /// <summary>
        /// Deserializes a scenario file without going through the editor's load.
        /// </summary>
        private static ScenarioModel Read(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return ProtoBuf.Serializer.Deserialize<ScenarioModel>(stream);
            }
        }
    }
}
