/*
 * Drives the main window through reflection so no real input is needed. Tests create Form1 through
 * MainWindow, read its private fields and call its private methods by name, click controls by
 * raising OnClick, and pump the message loop so posted work runs. Modal dialogs are answered by
 * Answer, which arms a WinForms timer before the click that opens them. Each test points the XDG
 * data and config folders and NDI_STANDIN_DIR at its own temporary folder, so settings.json,
 * licence state and NDI senders do not carry over between tests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BrineTra;
using JalteTec.Controls;
using JalteTec.Models;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace JalteTec.Tests
{
    /// <summary>
    /// The main window, created directly (the licence gate in Program stays closed), with the
    /// licence state, settings.json and the NDI stand-in's folder in a temporary folder.
    /// </summary>
    [Collection("NDI routes")]
    public sealed class MainWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder name from a
        /// new Guid.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jaltetec-ui-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(_dir);
            // These variables are process-wide. They must be set before a window or NDI sender is
            // created, and the shared "NDI routes" collection makes xUnit run these test classes
            // one at a time so one class's values never replace another's mid-test.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            Environment.SetEnvironmentVariable("NDI_STANDIN_DIR", Path.Combine(_dir, "ndi"));
        }

        public void Dispose()
        {
            // Any failure to delete, such as a file still held open, is swallowed so cleanup
            // cannot fail a test.
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>
        /// Where settings.json is expected to be written under the config root set in the
        /// constructor. The hand-written settings test writes to this path so the window reads it
        /// on open.
        /// </summary>
        private string SettingsPath => Path.Combine(_dir, "config", "QUARILIX", "QUARILIX SRT", "settings.json");

        [Fact]
        public void ProgramStartShowsTheNotLicensedMessageAndEnds()
        {
            // Program.Main blocks while the not-licensed dialog is modal. The answer joins every
            // private string field of that dialog with newlines, so the message can be checked,
            // and then closes the dialog so Main can return.
            string message = null;
            Answer("QUARILIX SRT", dialog =>
            {
                message = string.Join("\n", dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(field => field.FieldType == typeof(string))
                    .Select(field => (string)field.GetValue(dialog)));
                dialog.Close();
            });
            // Program is not public and Main is private static, so both are found by name through
            // Form1's assembly. Invoking with a null argument list requires Main to take no
            // parameters.
            MethodInfo main = typeof(Form1).Assembly.GetType("JalteTec.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);

            main.Invoke(null, null);

            Assert.Contains("QUARILIX SRT is not licensed on this computer.", message);
            // After Main returns, no Form1 may be open, which shows the gate stopped before the
            // main window.
            Assert.Empty(Application.OpenForms.OfType<Form1>());
        }

        [Fact]
        public void MainWindowOpensWithTheDemoBadge()
        {
            using var window = new MainWindow();

            // The label is a private field read by name. With no settings.json in the fresh config
            // folder, the window is expected to open with exactly the two routes checked next.
            Assert.Equal("VERSION 1.0.4.0 | DEMO", window.Get<Label>("_versionLicenseLabel").Text);
            Assert.Equal(new[] { "Primary SRT", "Backup UDP" }, window.Routes.Select(route => route.Name));
        }

        [Fact]
        public void RoutesAreAddedEditedAndRemoved()
        {
            using var window = new MainWindow();

            // Each button appends one route after the two defaults, so the click order fixes the
            // order of kinds asserted below.
            foreach (string button in new[] { "_addSrtRouteButton", "_addUdpRouteButton", "_addRtmpRouteButton", "_addFileRouteButton" })
            {
                window.Click(button);
            }

            Assert.Equal(new[] { OutputKind.Srt, OutputKind.Udp, OutputKind.Rtmp, OutputKind.File }, window.Routes.Skip(2).Select(route => route.Kind).ToArray());
            // Take(3) checks ports only for SRT, UDP and RTMP. The File route, fourth of the new
            // routes, is left out.
            Assert.Equal(new[] { 9000, 5000, 1935 }, window.Routes.Skip(2).Take(3).Select(route => route.Port).ToArray());
            // Two default routes plus four added ones, with one card each, make 6.
            Assert.Equal(6, window.Cards.Count);

            // Index 4 is the RTMP route: 0 and 1 are the defaults, 2 is SRT and 3 is UDP.
            EncoderRoute rtmp = window.Routes[4];
            // The answer is armed before the click because the edit dialog is modal: the click
            // does not return until the timer's answer has pressed OK.
            Answer("Encoder Route Settings", dialog =>
            {
                Field<TextBox>(dialog, "_nameTextBox").Text = "Studio RTMP";
                Raise(Field<Control>(dialog, "_okButton"), "OnClick");
            });
            window.Click(window.Card(rtmp, "EditButton"));
            // Pumps so anything posted after the dialog closes is handled before the name and
            // label are read.
            MainWindow.Pump(300);

            Assert.Equal("Studio RTMP", rtmp.Name);
            Assert.Equal("Studio RTMP", window.Card<Label>(rtmp, "NameLabel").Text);

            // Second edit. The phone number assert shows the route is updated while the dialog is
            // still open. Cancel must then bring back both values from before the dialog opened.
            Answer("Encoder Route Settings", dialog =>
            {
                Field<TextBox>(dialog, "_nameTextBox").Text = "Not kept";
                Field<TextBox>(dialog, "_phoneNumberTextBox").Text = "555 0100";
                Assert.Equal("555 0100", rtmp.PhoneNumber);
                // A press on the title bar drags the dialog through user32 (the stand-in).
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Field<Control>(dialog, "_titleBarPanel"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // Cancel comes after the name and phone number were changed and after the
                // title-bar drag. The asserts below expect the name kept from the first edit and
                // the phone number back to empty.
                Raise(Field<Control>(dialog, "_cancelButton"), "OnClick");
            });
            window.Click(window.Card(rtmp, "EditButton"));
            MainWindow.Pump(300);

            Assert.Equal("Studio RTMP", rtmp.Name);
            Assert.Equal("", rtmp.PhoneNumber);

            // The remove button acts on the selected route, so the route is selected first through
            // the private SelectRoute.
            window.Call("SelectRoute", rtmp);
            window.Click("_removeRouteButton");

            Assert.DoesNotContain(rtmp, window.Routes);
            // One card fewer than the 6 before removal.
            Assert.Equal(5, window.Cards.Count);
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            // The window is disposed at the end of this block, so the reopened window can only
            // know the File route through settings.json.
            using (var window = new MainWindow())
            {
                window.Click("_addFileRouteButton");
                EncoderRoute file = window.Routes.Last();
                file.Name = "Archive";
                file.FilePath = Path.Combine(_dir, "archive.ts");
                file.OutputSizeLabel = "1080i59.94";
                // Saves directly instead of waiting for the window's save timer, which
                // MainWindow.Dispose stops.
                window.Call("SaveSettings");
            }

            Assert.True(File.Exists(SettingsPath));
            using var reopened = new MainWindow();
            EncoderRoute loaded = reopened.Routes.Single(route => route.Name == "Archive");
            Assert.Equal(OutputKind.File, loaded.Kind);
            Assert.Equal(Path.Combine(_dir, "archive.ts"), loaded.FilePath);
            Assert.Equal("1080i59.94", loaded.OutputSizeLabel);
            // The loaded list keeps the saved order: both defaults first, then the added route.
            Assert.Equal(new[] { "Primary SRT", "Backup UDP", "Archive" }, reopened.Routes.Select(route => route.Name));
        }

        [Fact]
        public void SavedRouteWithoutAFrameRateLoadsWithItsStandardsRate()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            // Hand-written settings with OutputFrameRate 0 and a LatencyMs of 2000000. The asserts
            // expect the rate to come from the route's standard and the latency to come back as
            // 2000.
            File.WriteAllText(SettingsPath, "{\"FfmpegPath\":\"ffmpeg\",\"Routes\":[{\"Name\":\"Field\",\"Kind\":0,\"Address\":\"127.0.0.1\",\"OutputWidth\":1920,\"OutputHeight\":1080,\"OutputFrameRate\":0,\"OutputInterlaced\":true,\"LatencyMs\":2000000}]}");

            using var window = new MainWindow();

            EncoderRoute route = window.Routes.Single();
            Assert.Equal("1080i59.94", window.Card<Label>(route, "StandardLabel").Text);
            // 1080i59.94 has 59.94 fields a second, two per frame, so 29.97 frames a second.
            Assert.Equal("29.97 fps", window.Card<Label>(route, "FpsLabel").Text);
            Assert.Equal(2000, route.LatencyMs);
        }

        [Fact]
        public void MasterSourceListFillsFromTheStandInAndThePreviewShowsTheChosenOne()
        {
            // The sender is already running before the window opens and the source list is
            // requested.
            using var camera = new StandInSender("Camera 1", 320, 180, Color.FromArgb(255, 200, 30, 40));
            using var window = new MainWindow();

            window.Click("_selectNdiSourceButton");
            TreeView tree = window.Get<TreeView>("_ndiSourcesTree");
            // Sources are found asynchronously, so the loop pumps until the tree has a node,
            // giving up after 5 s.
            MainWindow.PumpUntil(() => tree.Nodes.Count > 0, 5000);
            TreeNode computer = tree.Nodes.Cast<TreeNode>().Single();
            TreeNode source = computer.Nodes.Cast<TreeNode>().Single();
            // The tree puts each source under its computer node. Joining the computer's text with
            // the source text in parentheses must rebuild the sender's full name.
            Assert.Equal(camera.FullName, computer.Text + " (" + source.Text + ")");
            Assert.Equal("Count: 1", window.Get<Label>("_ndiSourcesCountLabel").Text);

            tree.SelectedNode = source;
            // Selecting the node starts the preview. The resolution label reads Waiting until a
            // first frame arrives, and the wait gives up after 8 s.
            MainWindow.PumpUntil(() => window.Get<Label>("_videoInputResolutionLabel").Text != "Waiting", 8000);

            Assert.Equal(computer.Text + " / Camera 1", window.Get<Label>("_selectedNdiSourceLabel").Text);
            Assert.Equal("320x180", window.Get<Label>("_videoInputResolutionLabel").Text);
            // The preview's last bitmap and its lock object are private fields declared on
            // CompositePreviewControl, so that type is passed to Field for the lookup.
            Bitmap shown = Field<Bitmap>(window.Get<object>("_ndiPreview"), "lastBackgroundBmp", typeof(CompositePreviewControl));
            lock (Field<object>(window.Get<object>("_ndiPreview"), "bgLock", typeof(CompositePreviewControl)))
            {
                // (160, 90) is the centre of the 320x180 frame. Every pixel was sent in the one
                // colour, which the assert compares as ARGB.
                Assert.Equal(Color.FromArgb(255, 200, 30, 40).ToArgb(), shown.GetPixel(160, 90).ToArgb());
            }
        }

        [Fact]
        public void AdvancedCommandAndEncoderLogDialogsShowTheCommandAndTheLog()
        {
            using var window = new MainWindow();
            // Setting a route source name and refreshing the preview lets the advanced dialog show
            // a complete ffmpeg command.
            EncoderRoute primary = window.Routes[0];
            primary.InputSourceName = "STUDIO (Program)";
            window.Call("RefreshCommandPreview");

            string command = null;
            Answer("FFmpeg Command Preview", dialog =>
            {
                // The dialog must hold exactly one TextBox, or Single throws inside the timer
                // tick.
                command = dialog.Controls.OfType<TextBox>().Single().Text;
                dialog.Close();
            });
            window.Click("_advancedCommandButton");

            Assert.Contains("-f rawvideo -pix_fmt bgra", command);
            Assert.Contains("-c:v h264_nvenc", command);
            Assert.Contains("srt://0.0.0.0:9000?mode=caller", command);

            // Starting Backup UDP through its card toggle, with no route source and no master
            // source chosen, makes the start be skipped and logged. The log dialog must then show
            // that line.
            window.Click(window.Card(window.Routes[1], "EnableToggle"));
            string log = null;
            Answer("Encoder Diagnostics Log", dialog =>
            {
                log = dialog.Controls.OfType<TextBox>().Single().Text;
                dialog.Close();
            });
            window.Click("_showEncoderLogButton");

            Assert.Contains("Backup UDP: Start skipped. Assign a route NDI source or select a master NDI source first.", log);
        }

        [Fact]
        public void CardAndTilesTakeTheirTextsFromTheRoute()
        {
            using var window = new MainWindow();
            window.Click("_addFileRouteButton");
            EncoderRoute file = window.Routes.Last();
            EncoderRoute primary = window.Routes[0];
            primary.Address = "127.0.0.1";
            primary.Enabled = true;
            primary.Status = "Running";
            primary.EncoderProgress = "fps=25  bitrate=2345.6kbits/s";
            primary.AudioProgress = "audio=live 48kHz 2ch -12.5dB";
            // The route properties are set first, and then UpdateRouteCard rebuilds the card from
            // them.
            window.Call("UpdateRouteCard", primary);

            // The destination joins the address with the route's port, 9000, while a File route
            // shows its file path instead.
            Assert.Equal("127.0.0.1:9000", window.Card<Label>(primary, "DestinationLabel").Text);
            Assert.Equal("Master NDI: not selected", window.Card<Label>(primary, "SourceLabel").Text);
            Assert.Equal(file.FilePath, window.Card<Label>(file, "DestinationLabel").Text);
            // The video tile rounds the bitrate 2345.6kbits/s to 2346k and shows fps=25 as 25fps.
            Assert.Equal(("2346k", "25fps"), Tile(window.Card<RouteHealthTile>(primary, "VideoHealthTile")));
            // The audio progress splits into the sample rate as the value and the channels with
            // the level as the detail.
            Assert.Equal(("48kHz", "2ch | -12.5dB"), Tile(window.Card<RouteHealthTile>(primary, "AudioHealthTile")));
            Assert.Equal(RouteHealthState.Good, window.Card<RouteHealthTile>(primary, "AudioHealthTile").State);

            // With a route source name and Direction set to Send, the source label switches from
            // the master source to the route's own source.
            primary.InputSourceName = "STUDIO (Cam 2)";
            primary.Direction = RouteDirection.Send;
            window.Call("UpdateRouteCard", primary);
            Assert.Equal("Route NDI: STUDIO (Cam 2)", window.Card<Label>(primary, "SourceLabel").Text);

            DataGridView grid = window.Get<DataGridView>("_routesGrid");
            DataGridViewRow row = grid.Rows[0];
            // The primary route's 720p59.94 standard must agree between the grid's Standard column
            // and the card.
            Assert.Equal("720p59.94", row.Cells.Cast<DataGridViewCell>().Single(cell => cell.OwningColumn.HeaderText == "Standard").FormattedValue);
            Assert.Equal("720p59.94", window.Card<Label>(primary, "StandardLabel").Text);
        }

        /// <summary>
        /// Pairs a tile's value and detail so one Assert.Equal checks both.
        /// </summary>
        private static (string, string) Tile(RouteHealthTile tile) => (tile.Value, tile.Detail);

        /// <summary>
        /// Reads a private instance field. declaring is needed for a field declared on a base
        /// class, because GetField with NonPublic does not return private fields of base types.
        /// </summary>
        internal static T Field<T>(object owner, string name, Type declaring = null) =>
            (T)(declaring ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// Calls a protected On-handler of Control with EventArgs.Empty, so the method named must
        /// take exactly one EventArgs. OnMouseDown is invoked separately because it needs
        /// MouseEventArgs.
        /// </summary>
        internal static void Raise(Control control, string method) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>Acts on the next window titled <paramref name="title"/> once it is shown (a modal one included).</summary>
        internal static void Answer(string title, Action<Form> answer)
        {
            // A WinForms timer ticks on the UI thread, including inside a modal dialog's message
            // loop, so polling every 100 ms finds the dialog once it is visible. The timer is
            // stopped and disposed before answer runs, so no later tick can call answer again.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == title && form.Visible);
                if (dialog == null) return;
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }
    }

    /// <summary>Form1 shown, driven through its controls; disposed without closing (closing ends the process).</summary>
    internal sealed class MainWindow : IDisposable
    {
        /// <summary>
        /// The shown Form1. Its private members are reached by string names, so renaming one in
        /// Form1 breaks these tests only at run time.
        /// </summary>
        public readonly Form1 Form;

        /// <summary>
        /// Shows the form and then pumps for 300 ms so work posted while loading runs before tests
        /// read its state.
        /// </summary>
        public MainWindow()
        {
            Form = new Form1();
            Form.Show();
            Pump(300);
        }

        public BindingList<EncoderRoute> Routes => Get<BindingList<EncoderRoute>>("_routes");

        public IDictionary Cards => Get<IDictionary>("_routeCards");

        /// <summary>
        /// Only fields declared on Form1 itself are found. For a wrong name GetField returns null,
        /// and the next call throws a NullReferenceException.
        /// </summary>
        public T Get<T>(string name) =>
            (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        /// <summary>
        /// Finds private instance or static methods. The arguments must match the parameters of the
        /// method found, and Form is ignored when the method is static.
        /// </summary>
        public object Call(string method, params object[] arguments) =>
            typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(Form, arguments);

        public Control Card(EncoderRoute route, string part) => Card<Control>(route, part);

        public T Card<T>(EncoderRoute route, string part)
        {
            // The card dictionary is keyed by the route object itself, and the parts are public
            // properties of the card read by name.
            object card = Cards[route];
            return (T)card.GetType().GetProperty(part).GetValue(card);
        }

        public void Click(string button) => Click(Get<Control>(button));

        /// <summary>
        /// Raising OnClick bypasses the mouse, focus and Enabled handling of a real click. The 100
        /// ms pump then lets the handlers' posted work run.
        /// </summary>
        public void Click(Control control)
        {
            MainWindowTests.Raise(control, "OnClick");
            Pump(100);
        }

        public static void Pump(int milliseconds) => PumpUntil(() => false, milliseconds);

        /// <summary>
        /// Checks done before each round and returns silently at the deadline, so callers assert
        /// afterwards. The 10 ms sleep keeps the loop from spinning. Pump passes a condition that
        /// is never true, so it always runs for its full time.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!done() && DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The save timer is stopped first so no tick saves through a disposed form. Hide followed
        /// by Dispose is used in place of Close.
        /// </summary>
        public void Dispose()
        {
            Get<Timer>("_settingsSaveTimer").Stop();
            Form.Hide();
            Form.Dispose();
        }
    }

    /// <summary>A sender of the NDI stand-in sending one colour, 25 frames a second.</summary>
    internal sealed class StandInSender : IDisposable
    {
        private readonly IntPtr _sender;
        private readonly Thread _thread;
        private volatile bool _stop;

        public StandInSender(string name, int width, int height, Color color)
        {
            // initialize runs before any other NDIlib call. The native name string is freed once
            // send_create_v3 has returned.
            NDIlib.initialize();
            IntPtr nativeName = NDIlib.StringToNative(name);
            var settings = new NDIlib.send_create_t { p_ndi_name = nativeName };
            _sender = NDIlib.send_create_v3(ref settings);
            NDIlib.FreeNativeString(nativeName);
            // The upper-cased host name followed by the name in parentheses, the form the source
            // tree test rebuilds from its two nodes.
            FullName = System.Net.Dns.GetHostName().ToUpperInvariant() + " (" + name + ")";
            // One frame filled once, four bytes a pixel in B, G, R, A order to match FourCC BGRA
            // below.
            byte[] pixels = new byte[width * height * 4];
            for (int index = 0; index < pixels.Length; index += 4)
            {
                pixels[index] = color.B;
                pixels[index + 1] = color.G;
                pixels[index + 2] = color.R;
                pixels[index + 3] = color.A;
            }

            // The pixels stay pinned for the thread's whole life so p_data stays valid across
            // sends, and the finally block unpins them when the loop ends.
            _thread = new Thread(() =>
            {
                GCHandle pinned = GCHandle.Alloc(pixels, GCHandleType.Pinned);
                try
                {
                    while (!_stop)
                    {
                        var frame = new NDIlib.video_frame_v2_t
                        {
                            xres = width,
                            yres = height,
                            FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                            frame_rate_N = 25,
                            frame_rate_D = 1,
                            picture_aspect_ratio = width / (float)height,
                            frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                            p_data = pinned.AddrOfPinnedObject(),
                            line_stride_in_bytes = width * 4
                        };
                        NDIlib.send_send_video_v2(_sender, ref frame);
                        // 40 ms between sends gives close to 25 frames a second, matching the
                        // declared 25/1 rate; the time each send takes makes the real rate a
                        // little lower.
                        Thread.Sleep(40);
                    }
                }
                finally
                {
                    pinned.Free();
                }
            }) { IsBackground = true };
            _thread.Start();
        }

        public string FullName { get; }

        /// <summary>
        /// The flag is set first and the thread joined, so no send is in progress when send_destroy
        /// frees the sender.
        /// </summary>
        public void Dispose()
        {
            _stop = true;
            _thread.Join();
            NDIlib.send_destroy(_sender);
        }
    }
}
