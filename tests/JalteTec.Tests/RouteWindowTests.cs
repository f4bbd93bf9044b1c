/*
 * Runs routes end to end from the main window. Each test opens a MainWindow, replaces its routes
 * with File routes that record one TestNdiSource, and presses buttons or card toggles. It then
 * checks the live ffmpeg processes through FfmpegWriting, a /proc scan for ffmpeg command lines
 * naming the output file. SendRoute and FfmpegWriting come from SendRouteTests through the using
 * static. Dispose stops every route through the window's router engine and pumps before disposing
 * the window, then ends the source and deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalteTec.Controls;
using JalteTec.Models;
using Xunit;
using static JalteTec.Tests.SendRouteTests;

namespace JalteTec.Tests
{
    /// <summary>
    /// Routes run from the main window (created directly, behind the licence gate): its buttons and
    /// cards start and stop them through RouterEngine and ffmpeg, and its strip, cards, meters and
    /// preview follow them. Settings and the NDI stand-in's folder are in a temporary folder.
    /// </summary>
    [Collection("NDI routes")]
    public sealed class RouteWindowTests : IDisposable
    {
        /// <summary>
        /// A new folder name for each test instance, so recordings and NDI files from one test
        /// never meet another's.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "jaltetec-run-" + Guid.NewGuid().ToString("N"));
        private readonly TestNdiSource _source;
        /// <summary>
        /// Set by OpenWindowWith. It stays null when a test never opens a window, and Dispose
        /// checks for that.
        /// </summary>
        private MainWindow _window;

        public RouteWindowTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "ndi"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            Environment.SetEnvironmentVariable("NDI_STANDIN_DIR", Path.Combine(_dir, "ndi"));
            // Mono keeps the first application data folder it resolved; settings go there.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "QUARILIX SRT"));
            // The 0.5 tone amplitude gives the audio meters and health tiles a level to show.
            _source = new TestNdiSource("Studio", 640, 360, 25, amplitude: 0.5f);
        }

        public void Dispose()
        {
            if (_window != null)
            {
                // Route events the stop raises are handled before the window (and its save timer) goes.
                _window.Get<JalteTec.Services.RouterEngine>("_routerEngine").StopAll();
                // The pump lets events raised by the stop run while the window still exists.
                MainWindow.Pump(300);
            }

            _window?.Dispose();
            _source.Dispose();
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>
        /// Clears the routes loaded on open so only the given files run. Each route records the
        /// same source to its own file at -6 dB gain, which the meter asserts depend on.
        /// </summary>
        private EncoderRoute[] OpenWindowWith(params string[] files)
        {
            _window = new MainWindow();
            _window.Routes.Clear();
            foreach (string file in files)
            {
                var route = SendRoute(OutputKind.File, _source.FullName);
                route.Name = file;
                route.FilePath = Path.Combine(_dir, file);
                route.AudioGainDb = -6;
                _window.Routes.Add(route);
            }

            // Gives the window time to build cards for the added routes before tests click them.
            MainWindow.Pump(200);
            return _window.Routes.ToArray();
        }

        /// <summary>
        /// True only when exactly one ffmpeg process names the route's file: none, or two at once
        /// as during a restart, both count as not writing.
        /// </summary>
        private static bool Writing(EncoderRoute route) => FfmpegWriting(route.FilePath).Length == 1;

        [Fact]
        public void StartAllRefreshAllAndStopAllRunEveryEnabledRoute()
        {
            var routes = OpenWindowWith("a.ts", "b.ts");

            _window.Click("_startButton");
            MainWindow.PumpUntil(() => routes.All(Writing), 30000);
            Assert.All(routes, route => Assert.True(Writing(route), route.Status));
            // Keeps each route's first ffmpeg pid so the refresh can be shown to replace every
            // process.
            int[] started = routes.Select(route => FfmpegWriting(route.FilePath).Single()).ToArray();

            // The control named button1 acts as Refresh All here: each route must end with exactly
            // one ffmpeg pid that is not in started.
            _window.Click("button1");
            MainWindow.PumpUntil(() => routes.All(route => FfmpegWriting(route.FilePath).Except(started).Count() == 1), 40000);
            Assert.All(routes, route => Assert.Single(FfmpegWriting(route.FilePath).Except(started)));

            _window.Click("_stopButton");
            // The start button becomes enabled again once the routes have stopped. At that point
            // no ffmpeg may name either file, and the badge must read "off line".
            MainWindow.PumpUntil(() => _window.Get<Button>("_startButton").Enabled, 15000);
            Assert.Empty(routes.SelectMany(route => FfmpegWriting(route.FilePath)));
            Assert.Equal("off line", _window.Get<Label>("_encoderStatusBadge").Text);
        }

        [Fact]
        public void CardToggleStartsAndStopsOneRoute()
        {
            var routes = OpenWindowWith("one.ts", "two.ts");
            // Both routes start disabled, so only the card toggle can start one, and the second
            // route must stay without ffmpeg.
            routes[0].Enabled = false;
            routes[1].Enabled = false;

            _window.Click(_window.Card(routes[0], "EnableToggle"));
            // Waits for both the process and the toggle text, so the text assert below sees the
            // card after it has caught up.
            MainWindow.PumpUntil(() => Writing(routes[0]) && _window.Card(routes[0], "EnableToggle").Text == "Stop Feed", 30000);
            Assert.True(Writing(routes[0]), routes[0].Status);
            Assert.False(Writing(routes[1]));
            Assert.Equal("Stop Feed", _window.Card(routes[0], "EnableToggle").Text);

            _window.Click(_window.Card(routes[0], "EnableToggle"));
            // A stop ends with Status "Idle", the route disabled and the toggle text back to
            // "Start Feed".
            MainWindow.PumpUntil(() => !Writing(routes[0]) && routes[0].Status == "Idle", 15000);
            Assert.False(Writing(routes[0]));
            Assert.False(routes[0].Enabled);
            Assert.Equal("Start Feed", _window.Card(routes[0], "EnableToggle").Text);
        }

        [Fact]
        public void RunningRouteDrivesTheHealthStripCardMetersAndPreview()
        {
            var route = OpenWindowWith("live.ts").Single();
            var snapshots = _window.Get<System.Collections.IDictionary>("_routeSnapshots");

            _window.Click("_startButton");
            // Waits for Running, a stored snapshot for the route and a left meter above 20.
            // Without this, the asserts could run before audio arrives.
            MainWindow.PumpUntil(() => route.Status == "Running" && snapshots.Contains(route) && _window.Get<DorviRen.AudioMeter>("_audioMeterLeft").Value > 20, 30000);
            _window.Call("SelectRoute", route);
            // Selecting the route points the preview at its source, and the 600 ms pump lets the
            // strip, meters and preview update.
            MainWindow.Pump(600);

            Assert.Equal("running", _window.Get<Label>("_encoderStatusBadge").Text);
            var signal = _window.Get<RouteHealthTile>("_signalHealthTile");
            // One running route gives a Good signal tile with the value "1 route".
            Assert.Equal((RouteHealthState.Good, "1 route"), (signal.State, signal.Value));
            Assert.Equal(RouteHealthState.Good, _window.Card<RouteHealthTile>(route, "AudioHealthTile").State);
            Assert.NotNull(_window.Card<PictureBox>(route, "SnapshotBox").Image);
            // The tone's 0.5 peak at -6 dB is 0.25 on both meters.
            Assert.InRange(_window.Get<DorviRen.AudioMeter>("_audioMeterLeft").Value, 20, 30);
            Assert.InRange(_window.Get<DorviRen.AudioMeter>("_audioMeterRight").Value, 20, 30);
            Assert.Equal(_source.FullName, _window.Get<QUARILIXNdiPreviewControl>("_ndiPreview").SourceFullName);
        }

        [Fact]
        public void RemoveStopsTheRunningRoute()
        {
            var route = OpenWindowWith("removed.ts").Single();
            _window.Click("_startButton");
            MainWindow.PumpUntil(() => Writing(route), 30000);
            _window.Call("SelectRoute", route);

            // Removal must stop the running route. The check after the long pump shows that no
            // reconnect started ffmpeg again.
            _window.Click("_removeRouteButton");
            // Longer than the 3 s reconnect delay.
            MainWindow.Pump(5000);

            Assert.Empty(_window.Routes);
            Assert.False(Writing(route));
        }

        [Fact]
        public void InstructionsButtonOpensTheInstructions()
        {
            // No routes are needed, because only the instructions dialog is checked.
            OpenWindowWith();
            string shown = null;
            // The timer is started before the click because the dialog is modal: the click returns
            // only after a tick, every 300 ms, finds the dialog by title and closes it.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (_, _) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "QUARILIX SRT Instructions");
                if (dialog != null)
                {
                    shown = dialog.Text;
                    dialog.Close();
                }
            };
            closer.Start();

            _window.Click("_instructionsButton");
            // If the dialog never appeared, shown stays null and the assert fails.
            closer.Stop();

            Assert.Equal("QUARILIX SRT Instructions", shown);
        }

        [Fact]
        public void ShutdownStopsEveryRouteFfmpeg()
        {
            var routes = OpenWindowWith("x.ts", "y.ts");
            _window.Click("_startButton");
            MainWindow.PumpUntil(() => routes.All(Writing), 30000);
            Assert.All(routes, route => Assert.True(Writing(route), route.Status));

            // The window's shutdown steps; the exit that follows them would end the test run.
            var shutdown = (Task)_window.Call("ShutdownApplicationAsync", new Label());
            // Pumping, rather than blocking on the task, keeps the message loop running while the
            // shutdown steps complete, and the wait gives up after 15 s.
            MainWindow.PumpUntil(() => shutdown.IsCompleted, 15000);

            Assert.True(shutdown.IsCompleted);
            Assert.Empty(routes.SelectMany(route => FfmpegWriting(route.FilePath)));
        }
    }
}
