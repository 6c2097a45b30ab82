/*
 * Checks editor start-up: a 1200×800 window, loaded sprites, the GUI and a default map of 81
 * fields. It also checks that the language buttons switch texts and persist the choice, and that
 * the -s option accepts only an existing folder.
 */
using System;
using System.IO;
using System.Reflection;
using GarraLia.Content;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    public class StartTests
    {
        [Fact]
        public void EditorStartsWithTheMapTheGuiAndTheSprites()
        {
            Editor.NewMap();
            Assert.Equal(new Vector2(1200, 800), Editor.Context.GetSize());
            Assert.NotNull(ContentMgr.GetSprite("field_water_0"));
            Assert.NotNull(ContentMgr.GetSprite("window_9"));
            Assert.NotNull(Editor.Gui.GetChild("btn_play"));
            Assert.Equal(81, Editor.Ctrl.Scenario.fields.Count);
        }

        [Fact]
        public void LanguageButtonsSwitchTheTextsAndTheChoiceIsKept()
        {
            Editor.NewMap();
            Editor.ClickControl("btn_de");
            Assert.Equal("Neu", Locale.Get("fileoption.new"));
            // Reloading the config from disk shows the language choice was saved.
            AppConfig.Initialize();
            Assert.Equal("de", AppConfig.Lang);

            // Switches back so later tests read English texts.
            Editor.ClickControl("btn_en");
            Assert.Equal("New", Locale.Get("fileoption.new"));
        }

        [Fact]
        public void ScenarioFolderOptionTakesAnExistingFolderOnly()
        {
            MethodInfo parse = typeof(Program).GetMethod("ParseApplicationParameters", BindingFlags.NonPublic | BindingFlags.Static);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                parse.Invoke(null, new object[] { new[] { "-s", folder } });
                Assert.Equal(folder, AppConfig.SCENARIO_FOLDER);

                // Invoke wraps the thrown exception in TargetInvocationException, so its message
                // is read from InnerException.
                var e = Assert.Throws<TargetInvocationException>(() => parse.Invoke(null, new object[] { new[] { "-s", folder + "/missing" } }));
                Assert.Contains("doesn't exists", e.InnerException.Message);
            }
            finally
            {
                // Clears the folder that the option set, so later tests don't keep using this temp
                // folder.
                AppConfig.DYNAMIC_SCENARIO_FOLDER = "";
            }
        }
    }
}
