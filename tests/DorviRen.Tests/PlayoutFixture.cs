/*
 * Runs the whole program once for every test class in the Playout collection. The constructor
 * prepares a temporary root with config, media and watch folders, starts the program's entry point
 * on its own STA thread, answers the session picker and waits until the main window has finished
 * starting. Tests reach the main window's private members by name through Get and Call, run code
 * on its thread through Ui, and poll for asynchronous results with WaitFor. Dispose closes the
 * window and deletes the temporary root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorviRen.Tests
{
    /// <summary>
    /// Ties the "Playout" collection name to a single PlayoutFixture instance, created before the
    /// collection's first test and disposed after its last.
    /// </summary>
    [CollectionDefinition("Playout")]
    public class PlayoutCollection : ICollectionFixture<PlayoutFixture> { }

    /// <summary>
    /// Starts the program as the README does, through its Main, on one UI thread for all tests:
    /// the session picker creates and opens a session, and Form1 runs it. Settings and sessions
    /// live in a temporary XDG config folder; comms_settings.json points ItemView and Host
    /// Companion at 127.0.0.1; NDI stand-in senders write to a temporary folder. No licence.
    /// </summary>
    public sealed class PlayoutFixture : IDisposable
    {
        /// <summary>
        /// A fresh folder per run, so settings and sessions from earlier runs are never seen.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "dorviren-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each port is a free loopback port picked by the system; see the helpers below.
        /// </summary>
        public readonly int ItemViewPort = FreeUdpPort();
        public readonly int HostCompanionPort = FreeUdpPort();
        public readonly int MacroPort = FreeTcpPort();
        public readonly int StreamlabsPort = FreeTcpPort();
        public string WatchDir => Path.Combine(Root, "watch");
        public string SessionDir => Path.Combine(Root, "config", "QUARILIX", "Playout", "Sessions", "Test Show");
        public string NdiDir => Path.Combine(Root, "ndi");
        public string MediaDir => Path.Combine(Root, "media");
        public bool PickerShown { get; }
        public Exception MainError { get; private set; }
        public Form1 Form { get; }
        /// <summary>
        /// The thread that runs the program's message loop and owns every form the tests touch.
        /// </summary>
        private readonly Thread _ui;

        public PlayoutFixture()
        {
            Directory.CreateDirectory(MediaDir);
            Directory.CreateDirectory(NdiDir);
            Directory.CreateDirectory(WatchDir);
            // These variables are set before Main runs, so the program takes its settings and
            // session folders from under Root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("NDI_STANDIN_DIR", NdiDir);
            string configDir = Path.Combine(Root, "config", "QUARILIX", "Playout", "Config");
            Directory.CreateDirectory(configDir);
            // Points every comms setting at loopback and at the ports chosen above. The macro
            // servers then listen where the tests connect, and outgoing messages stay on this
            // machine.
            File.WriteAllText(Path.Combine(configDir, "comms_settings.json"),
                $"{{\"ItemViewIp\":\"127.0.0.1\",\"ItemViewPort\":{ItemViewPort},\"HostCompanionCountdownEnabled\":true,\"HostCompanionIp\":\"127.0.0.1\",\"HostCompanionPort\":{HostCompanionPort},\"MacroPort\":{MacroPort},\"StreamlabsPort\":{StreamlabsPort}}}");
            // A watch folder feeding the session's first playlist, with one file already in it.
            File.WriteAllText(Path.Combine(configDir, "watchfolders.json"), $"[{{\"Path\":\"{WatchDir}\",\"TargetPlaylistName\":\"Playlist 1\"}}]");
            MakeClip("Opening Titles.mp4");
            MakeClip("Closing Credits.mp4");
            // Copied before the program starts, so the watch folder already holds a file from the
            // beginning.
            File.Copy(Path.Combine(MediaDir, "Opening Titles.mp4"), Path.Combine(WatchDir, "Already There.mp4"));

            // Keeps Windows Forms from installing its synchronization context on threads as
            // controls are created there.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            MethodInfo main = typeof(Form1).Assembly.EntryPoint;
            // Main is invoked by reflection, with an empty argument array when it takes one. An
            // exception it throws is stored in MainError instead of being lost on this thread.
            _ui = new Thread(() => { try { main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] }); } catch (Exception ex) { MainError = ex; } }) { IsBackground = true };
            // The Windows Forms UI thread needs a single-threaded apartment.
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();

            // WaitFor catches the exception thrown here and keeps it as the inner exception of its
            // timeout, so a failed Main shows up in the error.
            var picker = WaitFor(() => MainError != null ? throw new Exception("Main failed", MainError) : OpenForm<SessionSelectForm>(), 30000);
            PickerShown = picker != null;
            picker.Invoke(new Action(() =>
            {
                // Creates a session named "Test Show", matching SessionDir, then opens it.
                picker.txtNewName.Text = "Test Show";
                picker.btnCreate.PerformClick();
                picker.btnOpen.PerformClick();
            }));
            Form = WaitFor(() => OpenForm<Form1>(), 30000);
            // Ready means the handle exists, the initializing flag is cleared and the UI timer is
            // running; startup is given up to 60 s.
            WaitFor(() => Form.IsHandleCreated && !Get<bool>("_isInitializing") && Get<System.Windows.Forms.Timer>("uiTimer").Enabled ? "ready" : null, 60000);
        }

        private void MakeClip(string name)
        {
            // Makes a 10 s, 640x360 test pattern with a 440 Hz tone in H.264 and AAC, overwriting
            // any existing file. A non-zero exit code fails fixture setup.
            var p = Process.Start(new ProcessStartInfo("ffmpeg",
                $"-loglevel error -y -f lavfi -i testsrc=size=640x360:rate=25 -f lavfi -i sine=frequency=440:sample_rate=48000 -t 10 -c:v libx264 -pix_fmt yuv420p -c:a aac \"{Path.Combine(MediaDir, name)}\"")
            { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        private static int FreeUdpPort()
        {
            // Binding port 0 lets the system pick a free port, which is read and then released so
            // the program can bind it.
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }

        private static int FreeTcpPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Sends one macro line (or GET /cmd) to a macro server and returns its whole answer.</summary>
        public string Macro(int port, string line)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            using (var stream = client.GetStream())
            {
                // A single line ending in \n, encoded as ASCII.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(line + "\n");
                stream.Write(bytes, 0, bytes.Length);
                // ReadToEnd returns only when the server closes the connection, so the whole reply
                // is collected.
                return new StreamReader(stream).ReadToEnd();
            }
        }

        private static T OpenForm<T>() where T : Form
        {
            // Enumerating the open forms from this thread can fail while the UI thread opens or
            // closes one; returning null lets WaitFor try again.
            try { return Application.OpenForms.OfType<T>().FirstOrDefault(); } catch { return null; }
        }

        /// <summary>
        /// Polls probe every 100 ms until it returns non-null or timeoutMs passes. T must be a
        /// class so that null can mean "not yet", which is why callers return marker strings such
        /// as "ready". The last probe exception becomes the inner exception of the timeout, whose
        /// message also lists the open forms.
        /// </summary>
        public static T WaitFor<T>(Func<T> probe, int timeoutMs, Func<string> describe = null) where T : class
        {
            var sw = Stopwatch.StartNew();
            Exception last = null;
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                T value = null;
                try { value = probe(); } catch (Exception ex) { last = ex; }
                if (value != null) return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException("Timed out waiting; " + describe?.Invoke() + "; open forms: " + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Text)), last);
        }

        /// <summary>
        /// Runs f synchronously on the main window's thread; Invoke returns object, which is cast
        /// back to T.
        /// </summary>
        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        /// <summary>
        /// Looks for a field first, then a property, public or not. A name that is neither makes
        /// Get throw.
        /// </summary>
        private static MemberInfo Member(string name) =>
            (MemberInfo)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            ?? typeof(Form1).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>
        /// Reads on the UI thread. Invoke called from the owning thread runs the delegate directly,
        /// so Get also works inside other Ui calls such as AddClip.
        /// </summary>
        public T Get<T>(string name) => Ui(() =>
        {
            var m = Member(name);
            return (T)(m is FieldInfo f ? f.GetValue(Form) : ((PropertyInfo)m).GetValue(Form));
        });

        /// <summary>
        /// Invokes a main-window method by name on the UI thread, passing args through unchanged;
        /// the tests give event handlers a null sender and EventArgs.Empty.
        /// </summary>
        public object Call(string name, params object[] args) => Ui(() =>
            typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args));

        /// <summary>Adds a clip of the media folder to the active playlist (once) and returns it.</summary>
        public PlaylistItem AddClip(string name) => Ui(() =>
        {
            var manager = Get<PlaylistManager>("ActiveManager");
            string path = Path.Combine(MediaDir, name);
            // Reuses an item that already points at the same path, so repeated calls across tests
            // add no duplicates.
            return manager.Items.FirstOrDefault(i => i.FilePath == path) ?? manager.AddFile(path);
        });

        /// <summary>
        /// Selects the item's row as an operator does (the selection may cue it) and waits until
        /// the player has settled: the same state and media for 1.5 s, so a cue or stop still in
        /// flight cannot overtake the next command.
        /// </summary>
        public void SelectAndSettle(PlaylistItem item)
        {
            WaitStable();
            Ui(() =>
            {
                var grid = Get<DataGridView>("ActiveGrid");
                int index = Get<PlaylistManager>("ActiveManager").Items.IndexOf(item);
                // The current cell must be visible; after it is set, the selection is reduced to
                // this single row.
                grid.CurrentCell = grid.Rows[index].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                grid.ClearSelection();
                grid.Rows[index].Selected = true;
            });
            // Gives the selection time to start a cue before the second check waits for the player
            // to settle.
            Thread.Sleep(500);
            WaitStable();
        }

        private void WaitStable()
        {
            string last = null;
            int same = 0;
            var sw = Stopwatch.StartNew();
            // The loop needs six matching readings 250 ms apart, that is seven identical snapshots
            // such as "Paused" plus the same MRL, for about 1.5 s. After 20 s it returns without
            // throwing.
            while (same < 6 && sw.ElapsedMilliseconds < 20000)
            {
                // The state and the media MRL are joined into one string, so a change in either
                // resets the count.
                string now = Ui(() => { var p = Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer"); return p.State + " " + p.Media?.Mrl; });
                same = now == last ? same + 1 : 0;
                last = now;
                Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
            try
            {
                // Closes the main window on its thread and waits up to 10 s for the program thread
                // to end. Errors during shutdown or folder deletion are ignored.
                Ui(() => Form.Close());
                _ui.Join(10000);
            }
            catch { }
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
