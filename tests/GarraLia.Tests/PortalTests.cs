/*
 * Tests publishing to and downloading from the scenario portal. Each PortalTests instance runs a
 * Python portal script on a free loopback port and points the editor at it through
 * GARRALIA_PORTAL_URL. The constructor blocks until the script prints its first line, so every
 * test talks to a listening server. Dispose clears the variable and stops the process. PipeTests
 * checks that text written to the editor's named pipe reaches PipeManager, and that a client which
 * stays silent has its pipe dropped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarraLia.Model;
using Xunit;

namespace GarraLia.Tests
{
    /// <summary>
    /// Publish and links against the portal stand-in (stubs/portal.py), which each test starts.
    /// </summary>
    public class PortalTests : IDisposable
    {
        /// <summary>
        /// The server process for this test. Dispose stops it unless the test has already killed
        /// it.
        /// </summary>
        private readonly Process _portal;
        /// <summary>
        /// A new temp path for each test instance, passed as --store. The publish test finds the
        /// uploaded scenario and picture here.
        /// </summary>
        private readonly string _store = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public PortalTests()
        {
            // The port comes from the OS and is given both to the script and to the portal URL
            // below.
            int port = FreePort();
            string script = Editor.Stub("portal.py");
            // The script and store paths are quoted because temp paths can hold spaces. Standard
            // output is redirected so the readiness line can be read.
            _portal = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + port + " --user alice --password secret --store \"" + _store + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the script prints its banner, so no test reaches the portal
            // before it is up.
            Assert.Contains("portal stand-in", _portal.StandardOutput.ReadLine());
            Environment.SetEnvironmentVariable("GARRALIA_PORTAL_URL", "http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            // Cleared so that code run after this test no longer points at this test's server.
            Environment.SetEnvironmentVariable("GARRALIA_PORTAL_URL", null);
            // The no-portal test kills the process itself, so only a still-running process is
            // killed here.
            if (!_portal.HasExited)
            {
                _portal.Kill();
            }
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused port. Its number is read after Start, and
        /// Stop releases it so the script can bind it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Opens the publish dialog, fills in the login and accepts. The result shows as a message
        /// that the caller reads with Editor.Message.
        /// </summary>
        private static void Publish(string user, string password)
        {
            Editor.ClickControl("btn_publish");
            Editor.Textbox("textbox_username").Text = user;
            Editor.Textbox("textbox_password").Text = password;
            Editor.ClickControl("btn_accept");
        }

        [Fact]
        public void PublishUploadsTheScenarioAndItsPictureAndKeepsTheLogin()
        {
            // NewValidMap gives a map that passes save validation. Its guid names both files on
            // the server.
            ScenarioController ctrl = Editor.NewValidMap("Published map");
            string guid = ctrl.Scenario.info.guid;
            Publish("alice", "secret");

            Assert.Equal(Locale.Get("publishscenariowindow.message.upload.success"), Editor.Message());
            // Dismisses the success message.
            Editor.ClickControl("btn_accept");
            // The portal stores the upload as <guid>.cyrevio plus <guid>.png in the store folder.
            Assert.True(File.Exists(Path.Combine(_store, guid + ".cyrevio")));
            Assert.True(File.Exists(Path.Combine(_store, guid + ".png")));
            // Reloading the config from disk shows the login was written out, not only held in
            // memory.
            AppConfig.Initialize();
            Assert.Equal("alice", AppConfig.Username);
            Assert.Equal("secret", AppConfig.Password);
            // The password is kept, but not as plain text in config.pb.
            Assert.DoesNotContain("secret", File.ReadAllText(AppConfig.EDITOR_CONFIG_FOLDER + "/config.pb"));
        }

        [Fact]
        public void PublishWithAWrongPasswordShowsTheInvalidUserMessage()
        {
            Editor.NewValidMap("Published map");
            Publish("alice", "wrong");
            Assert.Equal(Locale.Get("publishscenariowindow.message.upload.fail.invaliduser"), Editor.Message());
            // The first click closes the message and the cancel closes the publish dialog, so the
            // next test starts with no dialog open.
            Editor.ClickControl("btn_accept");
            Editor.ClickControl("btn_cancel");
        }

        /// <summary>
        /// The link is cut down to scenarios/download/N, downloaded, loaded and saved.
        /// </summary>
        [Fact]
        public void LinkWithEditDownloadsOpensAndSavesTheScenario()
        {
            ScenarioController ctrl = Editor.NewValidMap("Linked map");
            string guid = ctrl.Scenario.info.guid;
            // The scenario and its picture are saved under the guid in the upload folder, which
            // are the two paths Upload receives.
            ctrl.Save(AppConfig.EDITOR_UPLOAD_FOLDER, guid, true);
            // On a fresh store this first upload becomes download number 1, the number the links
            // below ask for.
            Assert.Equal("OK", CMSCommunicator.Upload("alice", "secret", AppConfig.EDITOR_UPLOAD_FOLDER + "/" + guid + ".cyrevio", AppConfig.EDITOR_UPLOAD_FOLDER + "/" + guid + ".png"));
            // The local copy is deleted so that the existence check further down proves the link
            // saved it again.
            File.Delete(AppConfig.SCENARIO_FOLDER + "/Linked map.cyrevio");

            Editor.NewMap();
            // The link carries extra segments before index.php and after the number. Arguments are
            // joined with "; " as in Main.
            Program.ParseParameters("cyrevio://portal/extra/index.php/scenarios/download/1/more; edit; ", false);
            // Pump runs the queued work so that the download, load and save finish before the
            // checks.
            Editor.Pump();

            // ctrl is still the editor's controller, which NewMap reset. Its guid returning shows
            // that the downloaded scenario was loaded into it.
            Assert.Equal(guid, ctrl.Scenario.info.guid);
            Assert.True(File.Exists(AppConfig.SCENARIO_FOLDER + "/Linked map.cyrevio"));

            // After an option the link is not the first argument, as Main joins them.
            File.Delete(AppConfig.SCENARIO_FOLDER + "/Linked map.cyrevio");
            Editor.NewMap();
            Program.ParseParameters("-s; " + AppConfig.SCENARIO_FOLDER + "; cyrevio://portal/index.php/scenarios/download/1; edit; ", false);
            Editor.Pump();
            Assert.Equal(guid, ctrl.Scenario.info.guid);
            Assert.True(File.Exists(AppConfig.SCENARIO_FOLDER + "/Linked map.cyrevio"));

            // Number 7 was never uploaded. The open scenario keeps its guid, so a failed download
            // leaves the map as it was.
            Program.ParseParameters("cyrevio://portal/index.php/scenarios/download/7; edit; ", false);
            Editor.Pump();
            Assert.Equal(guid, ctrl.Scenario.info.guid);
        }

        [Fact]
        public void WithoutAPortalUploadAndDownloadFail()
        {
            _portal.Kill();
            // Waiting for exit ensures that nothing listens on the port before the calls below.
            _portal.WaitForExit();
            string file = Path.GetTempFileName();
            // With no server, Upload returns NO_CONNECTION instead of throwing. One temp file
            // serves as both scenario and picture.
            Assert.Equal("NO_CONNECTION", CMSCommunicator.Upload("alice", "secret", file, file));
            Assert.False(CMSCommunicator.Download("scenarios/download/1", file + ".cyrevio"));
        }
    }

    public class PipeTests
    {
        /// <summary>
        /// What a later launch writes to the pipe (Program.TalkToServer) reaches PipeManager.OnRequest.
        /// </summary>
        [Fact]
        public void PipeMessageReachesPipeManager()
        {
            string received = null;
            // A fresh manager replaces the static one, so no earlier test's handlers or pipes
            // carry over.
            Program.PipeManager = new PipeManager();
            // The handler is attached before Initialize so the message can't arrive unobserved.
            Program.PipeManager.OnRequest += (s, e) => received = e.Message;
            Program.PipeManager.Initialize();

            var client = new AppModule.NamedPipes.ClientPipeConnection("cyrevio_editor_pipe", ".");
            client.Connect();
            client.Write("cyrevio://x/index.php/scenarios/download/1; edit; ");
            client.Close();
            // Polls for up to 50 × 100 ms = 5 s for the handler to run on the manager's side.
            for (int i = 0; i < 50 && received == null; i++)
            {
                Thread.Sleep(100);
            }
            // Stop runs before the assert, so the pipe server is released even when the check
            // fails.
            Program.PipeManager.Stop();
            Assert.Equal("cyrevio://x/index.php/scenarios/download/1; edit; ", received);
        }

        /// <summary>
        /// A client that connects and sends nothing for over five seconds loses its pipe once the
        /// next client comes.
        /// </summary>
        [Fact]
        public void PipeOfAClientThatStaysSilentIsClosed()
        {
            Program.PipeManager = new PipeManager();
            Program.PipeManager.Initialize();
            var silent = new AppModule.NamedPipes.ClientPipeConnection("cyrevio_editor_pipe", ".");
            silent.Connect();
            // Waits up to 20 × 100 ms = 2 s for the manager to register the silent client's pipe.
            for (int i = 0; i < 20 && Program.PipeManager.Pipes.Count != 1; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Single(Program.PipeManager.Pipes.Keys.Cast<int>());
            // 5.5 s is beyond the five-second silence limit in the summary above.
            Thread.Sleep(5500);
            var next = new AppModule.NamedPipes.ClientPipeConnection("cyrevio_editor_pipe", ".");
            next.Connect();
            // Gives the manager a second to accept the next client and drop the silent one.
            Thread.Sleep(1000);
            // The count is read before the clients close, because closing them would change it.
            int pipes = Program.PipeManager.Pipes.Count;
            next.Close();
            silent.Close();
            Program.PipeManager.Stop();
            // One pipe left means the silent client's pipe went and the new client's stayed.
            Assert.Equal(1, pipes);
        }
    }
}
