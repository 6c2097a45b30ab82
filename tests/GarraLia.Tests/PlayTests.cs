using System;
using System.IO;
using System.Threading;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    /// <summary>
    /// Play under Mono starts the game through /usr/bin/open, whose stand-in (stubs/open) logs
    /// its arguments to $HOME/cyrevio-game.log.
    /// </summary>
    public class PlayTests
    {
        private static readonly string Log = Environment.GetEnvironmentVariable("HOME") + "/cyrevio-game.log";

        /// <summary>
        /// Play is taken five seconds after the GUI is made at the earliest.
        /// </summary>
        private static void ClickPlayOnce()
        {
            Thread.Sleep(5100);
            Editor.ClickControl("btn_play");
        }

        [Fact]
        public void PlaySavesTheScenarioAndStartsTheGameWithItsGuid()
        {
            File.Delete(Log);
            ScenarioController ctrl = Editor.NewValidMap("Played map");
            ClickPlayOnce();
            Editor.ClickControl("btn_play");

            for (int i = 0; i < 50 && !File.Exists(Log); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(300);
            Assert.Equal(new[] { "open -a Cyrevio -n --args --scenario " + ctrl.Scenario.info.guid + " --start" }, File.ReadAllLines(Log));
            Assert.True(File.Exists(AppConfig.SCENARIO_FOLDER + "/Played map.cyrevio"));
        }

        [Fact]
        public void PlayOnAMapThatFailsValidationShowsTheErrorAndStartsNothing()
        {
            File.Delete(Log);
            Editor.NewMap();
            ClickPlayOnce();
            Assert.Equal(Locale.Get("scenario.validation.requiredfields", 7), Editor.Message());
            Editor.ClickControl("btn_accept");
            Thread.Sleep(500);
            Assert.False(File.Exists(Log));
        }
    }
}
