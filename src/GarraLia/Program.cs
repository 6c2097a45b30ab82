using System;
using System.Linq;
using System.Threading;
using Gtk;
using AppModule.NamedPipes;
using GarraLia.Rendering;
using GarraLia.Views;
using GarraLia.Content;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using GarraLia.Model;

namespace GarraLia
{
    static class Program
    {
        /// <summary>
        /// Held in a static field for the whole run so the mutex handle stays referenced while
        /// later launches look for this instance.
        /// </summary>
        private static Mutex lock_mutex = null;
        public static ViewEditor _view = null;
        public static string DelayedMessage = string.Empty;

        public static PipeManager PipeManager;

        //Command Line Argumente verarbeiten -s 
        private static void ParseApplicationParameters(string[] args)
        {
            // Only "-s <existing directory>" is recognised. The token after -s becomes the
            // scenario folder, a missing directory throws, and a trailing -s with no value is
            // ignored.
            bool pathArgument = false;
            foreach (string arg in args)
            {
                if (pathArgument)
                {
                    string path = arg;

                    if (!Directory.Exists(path))
                    {
                        throw new Exception("The path \"" + path + "\" doesn't exists");
                    }

                    AppConfig.DYNAMIC_SCENARIO_FOLDER = path;

                    pathArgument = false;
                }

                if (arg.ToLower() == "-s")
                {
                    pathArgument = true;
                }
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            ParseApplicationParameters(args);

            RenderContext rc = RenderContext.GetContext();

            // Arguments are joined as "a; b; " so they travel over the pipe as one string that
            // ParseParameters splits on ';'. Every entry after the first therefore starts with a
            // space.
            string parameterstring = "";
            foreach (string s in args)
            {
                parameterstring += s + "; ";
            }

            bool owned;
            lock_mutex = new Mutex(true, "garralia_lock", out owned);

            // Another instance holds the mutex, so hand the arguments to it and exit. If the pipe
            // write fails, this launch carries on as a full editor instead.
            if (!owned)
            {
                try
                {
                    TalkToServer(parameterstring);
                    return;
                }
                catch (Exception)
                { 
                }
            }

            PipeManager = new PipeManager();
            PipeManager.OnRequest += new EventHandler<PipeRequestEventArgs>(PipeManager_OnRequest);
            PipeManager.Initialize();

            GC.KeepAlive(PipeManager);

            AppConfig.Initialize();

            ContentMgr.Initialize();

            ViewEditor view = new ViewEditor();

            Program._view = view;

            // Launch arguments are only stored here, not parsed.
            DelayedMessage = parameterstring;

            rc.Initialize();
            rc.SetSize(1200, 800);
            rc.SetTitle("Cyrevio Editor");

#if DEBUG
            // The internal tool runs its own Windows Forms loop beside the editor's GTK loop.
            Thread remoteViewThread = new Thread(() => System.Windows.Forms.Application.Run(new GarraLia.InternalTools.RemoteView()));
            remoteViewThread.IsBackground = true;
            remoteViewThread.Start();
#endif
            rc.Run();
        }

        /// <summary>
        /// Arguments from later launches arrive here. closeOnPlay is false, so this editor stays
        /// open when it starts the game.
        /// </summary>
        static void PipeManager_OnRequest(object sender, PipeRequestEventArgs e)
        {
            ParseParameters(e.Message, false);
        }

        private delegate void DelegateInvokeEditorUpdate(bool play, bool open, bool closeOnPlay);

        /// <summary>
        /// Must run on the GTK thread. The downloaded temp.cyrevio is loaded and saved before it is
        /// deleted, because the load reads that file.
        /// </summary>
        public static void InvokeEditorUpdate(bool play, bool open, bool closeOnPlay)
        {
            _view.ScenarioCtrl.Load( AppConfig.EDITOR_DOWNLOAD_FOLDER , "temp" );
            _view.ScenarioCtrl.Save( true );

            File.Delete(AppConfig.EDITOR_DOWNLOAD_FOLDER + "/temp.cyrevio");

            if ( play )
            {
                Process proc = new Process();
                string exe = Path.GetFullPath(System.Windows.Forms.Application.StartupPath + "/Cyrevio.exe");
                if ( File.Exists( exe ) )
                {
                    proc.StartInfo.FileName = exe;
                    proc.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                    // The guid is quoted so the game receives it as one argument.
                    proc.StartInfo.Arguments = "--scenario \"" + _view.ScenarioCtrl.Scenario.info.guid + "\" --start";
                    proc.Start();
                }
                else
                {
                    MessageBox.Show(exe + " wurde nicht gefunden.");
                }

                if (closeOnPlay)
                {
                    // Quit comes after Start, so the game has already been launched when the
                    // editor closes.
                    Gtk.Application.Quit();
                }

            }
        }

        public static void ParseParameters(string message, bool closeOnPlay)
        {
            string[] parameter = message.Split(';');

            bool play = false;
            bool open = false;
            string scenarioid = "";

            foreach (string p in parameter)
            {
                if (p.Contains("play"))
                {
                    play = true;
                }
                if (p.Contains("edit"))
                {
                    open = true;
                }
                // Entries after the first start with the space of the "; " join.
                if (p.TrimStart().StartsWith("cyrevio://"))
                {
                    scenarioid = p.TrimStart();
                }
            }

                
            // Cuts the link down to "scenarios/download/" plus its digits. \d* also matches zero
            // digits, and without a match the whole link is passed to Download.
            Regex rx = new Regex("scenarios/download/\\d*");
            Match m = rx.Match(scenarioid);

            if (m.Success)
            {
                scenarioid = m.Value;
            }
                


            if (scenarioid.Length > 0)
            {

                if (CMSCommunicator.Download(scenarioid, AppConfig.EDITOR_DOWNLOAD_FOLDER + "/temp.cyrevio"))
                {
                    // Without a view, the downloaded temp.cyrevio is left in place unused.
                    if (_view != null)
                    {
                        
                        EventHandler a = new EventHandler((object s, EventArgs eh) =>
                        {
                            InvokeEditorUpdate(play, open, closeOnPlay);
                        });

                        Gtk.Application.Invoke(a);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the argument string to the running instance over the local pipe
        /// "cyrevio_editor_pipe". Any failure is rethrown so Main can fall back to starting normally.
        /// </summary>
        private static void TalkToServer(string message)
        {
            AppModule.InterProcessComm.IInterProcessConnection conn = null;
            try
            {
                conn = new AppModule.NamedPipes.ClientPipeConnection("cyrevio_editor_pipe", ".");
                conn.Connect();
                conn.Write(message);
                conn.Close();
            }
            catch (Exception e)
            {
                conn.Dispose();
                throw e;
            }
        }
    }
}
