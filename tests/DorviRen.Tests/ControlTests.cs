/*
 * Drives the shared playout window from outside through shortcut bindings, words sent to the macro
 * port, shuffling, the log export and the Tools menu. Tests read private state through the
 * fixture's Get and Call, and they poll it with Until, since a macro word is answered "OK" before
 * its effect lands. Tests that make a tab go Back to the first tab in finally, and the loop test
 * resets mode and loop, so each test leaves the shared window as the next one expects.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using Xunit;

namespace DorviRen.Tests
{
    /// <summary>
    /// One PlayoutFixture is shared with the other Playout classes, and xUnit runs the tests of a
    /// collection one at a time.
    /// </summary>
    [Collection("Playout")]
    public class ControlTests
    {
        private readonly PlayoutFixture _f;

        public ControlTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Read anew on each use, so it follows the player the form holds at that moment.
        /// </summary>
        private MediaPlayer Player => _f.Get<MediaPlayer>("_mediaPlayer");

        /// <summary>
        /// Runs the condition on the UI thread and gives WaitFor the label while the condition
        /// holds or null while it doesn't, for up to 10 s.
        /// </summary>
        private void Until(Func<bool> condition, string what) => PlayoutFixture.WaitFor(() => _f.Ui(condition) ? what : null, 10000);

        /// <summary>
        /// The reply must be exactly "OK" after trimming; then the effect is polled and the word
        /// names the wait if it fails.
        /// </summary>
        private void Macro(string word, Func<bool> effect)
        {
            Assert.Equal("OK", _f.Macro(_f.MacroPort, word).Trim());
            Until(effect, word);
        }

        [Fact]
        public void ShortcutMapperBindingDrivesTheFormsOwnKeys()
        {
            var mapper = EditTests.Open(_f.Form, () => _f.Get<ToolStripMenuItem>("shortcutsMenuItem").PerformClick(), f => f.Text == "Shortcut Mapper");
            mapper.Invoke(new Action(() =>
            {
                // Mapper rows are panels nested in its panels, found by their label; the key
                // button is the one not labelled "X".
                var row = mapper.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Panel>()).First(p => p.Controls.OfType<Label>().Any(l => l.Text == "Toggle Loop"));
                var key = row.Controls.OfType<Button>().First(b => b.Text != "X");
                key.PerformClick();
                // OnKeyDown is protected, so it is called by reflection; the click armed the
                // button to record the next key.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(key, new object[] { new KeyEventArgs(Keys.F8) });
                Assert.Equal("F8", key.Text);
                var monitorRow = mapper.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Panel>()).First(p => p.Controls.OfType<Label>().Any(l => l.Text == "Toggle Monitor"));
                var monitorKey = monitorRow.Controls.OfType<Button>().First(b => b.Text != "X");
                monitorKey.PerformClick();
                // Control+F8 is recorded and shown as "Ctrl+F8".
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(monitorKey, new object[] { new KeyEventArgs(Keys.Control | Keys.F8) });
                Assert.Equal("Ctrl+F8", monitorKey.Text);
                // The RegisterHotKey stand-in registers nothing, so the bindings work as local keys.
                mapper.Controls.OfType<CheckBox>().First().Checked = false;
                mapper.Controls.OfType<Button>().First(b => b.Text == "SAVE SHORTCUTS").PerformClick();
            }));
            // Compares against the current state, so the test holds whatever loop state earlier
            // tests left.
            bool loop = _f.Get<bool>("_isLooping");
            // Calls the form's own key handler directly, as a key press on the form would.
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.F8));
            Until(() => _f.Get<bool>("_isLooping") != loop, "toggled");
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.F8));
            Until(() => _f.Get<bool>("_isLooping") == loop, "toggled back");
            // A binding with a modifier runs its own action, not the one bound to the bare key.
            bool monitoring = _f.Get<bool>("_isMonitoringNDI");
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.Control | Keys.F8));
            Until(() => _f.Get<bool>("_isMonitoringNDI") != monitoring, "Ctrl+F8 toggles the monitor");
            // Loop is unchanged, so Ctrl+F8 did not also run the action bound to bare F8.
            Assert.Equal(loop, _f.Get<bool>("_isLooping"));
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.Control | Keys.F8));
            Until(() => _f.Get<bool>("_isMonitoringNDI") == monitoring, "toggled back");
            // Saving wrote the bindings to shortcuts.json in the fixture's config tree.
            Assert.Contains("Toggle Loop", File.ReadAllText(Path.Combine(_f.Root, "config", "QUARILIX", "Playout", "Config", "shortcuts.json")));
        }

        [Fact]
        public void MacroModeLoopAndAudioWords()
        {
            PlayMode Mode() => _f.Get<PlayMode>("_currentPlayMode");
            bool Loop() => _f.Get<bool>("_isLooping");
            bool Ndi() => _f.Get<bool>("_ndiMuted");
            bool Monitor() => _f.Get<bool>("_isMutedMain");
            try
            {
                // loop_file, loop_list and loop_all each set their play mode and turn loop on;
                // toggle_loop then turns it off.
                Macro("loop_file", () => Mode() == PlayMode.Single && Loop());
                Macro("loop_list", () => Mode() == PlayMode.Selected && Loop());
                Macro("loop_all", () => Mode() == PlayMode.All && Loop());
                Macro("toggle_loop", () => !Loop());
                // The mute words act on one output each: NDI muted, then the monitor too, then
                // each unmuted in turn; toggle_audio then flips both together, twice.
                Macro("mute_ndi", () => Ndi() && !Monitor());
                Macro("mute_monitor", () => Ndi() && Monitor());
                Macro("unmute_ndi", () => !Ndi() && Monitor());
                Macro("unmute_monitor", () => !Ndi() && !Monitor());
                Macro("toggle_audio", () => Ndi() && Monitor());
                Macro("toggle_audio", () => !Ndi() && !Monitor());
            }
            finally
            {
                // loop_all then toggle_loop leaves mode All with loop off, the state reached after
                // the first four words above.
                _f.Macro(_f.MacroPort, "loop_all");
                _f.Macro(_f.MacroPort, "toggle_loop");
            }
        }

        [Fact]
        public void MacroShuffleReordersTheActivePlaylistAndSavesIt()
        {
            // Eight distinct titles, so sorting any reordering must give the list back exactly.
            string[] titles = { "S1", "S2", "S3", "S4", "S5", "S6", "S7", "S8" };
            var m = EditTests.Tab(_f, "Shuffle Words", titles);
            string[] Order() => _f.Ui(() => m.Items.Select(i => i.Title).ToArray());
            try
            {
                // A shuffle may give back the same order (1 in 8!), so the word is sent again,
                // at most five times, each time after the previous one has run.
                for (int n = 0; n < 5 && Order().SequenceEqual(titles); n++)
                {
                    // The trigger count is read before the word is sent, so the wait ends once
                    // this shuffle has run.
                    int triggers = _f.Get<int>("_sessionTriggers");
                    Macro("shuffle", () => _f.Get<int>("_sessionTriggers") > triggers);
                }
                string[] order = Order();
                Assert.False(order.SequenceEqual(titles), "order unchanged");
                // The shuffled order holds the same titles, each once.
                Assert.Equal(titles, order.OrderBy(t => t).ToArray());
                // The grid shows the same order as the manager's items.
                Assert.Equal(order, _f.Ui(() => _f.Get<DataGridView>("ActiveGrid").Rows.Cast<DataGridViewRow>().Select(r => ((PlaylistItem)r.DataBoundItem).Title).ToArray()));
                string saved = Path.Combine(_f.SessionDir, "Playlists.json");
                // Polls until Playlists.json holds this tab's titles in the shuffled order.
                PlayoutFixture.WaitFor(() => Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(saved)).Any(p => (string)p["Name"] == m.Name
                    && p["Items"].Select(i => (string)i["Title"]).SequenceEqual(order)) ? "saved" : null, 10000);
                // The new first row is selected, which may cue it: let the player settle.
                _f.SelectAndSettle(_f.Ui(() => m.Items[0]));
            }
            finally { EditTests.Back(_f); }
        }

        [Fact]
        public void MacroTransportAndInOutWords()
        {
            // Both items are copies of Opening Titles.mp4.
            var m = EditTests.Tab(_f, "Macro Words", "M1", "M2");
            PlaylistItem Playing() => m.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
            try
            {
                PlayModeTests.Cue(_f, m, 0);
                // Waits until play is past 1000 ms, so set_in records an in point above 1000.
                Macro("play", () => Player.IsPlaying && Playing() == m.Items[0] && Player.Time > 1000);
                Macro("set_in", () => m.Items[0].InPoint > 1000);
                Macro("pause", () => Player.State == VLCState.Paused);
                Macro("next", () => Player.IsPlaying && Playing() == m.Items[1]);
                Macro("prev", () => Player.IsPlaying && Playing() == m.Items[0]);
                Macro("previous", () => Player.IsPlaying && Playing() == m.Items[1] && Player.Time > 500);
                // set_out is expected to leave item 0 with an out point below 9000 ms.
                Macro("set_out", () => m.Items[0].OutPoint < 9000);
                Macro("stop", () => Player.State == VLCState.Stopped);
            }
            finally { EditTests.Back(_f); }
        }

        [Fact]
        public void ActivityLogExportsTheSessionLogToTheChosenFile()
        {
            string target = Path.Combine(_f.Root, "export", "report.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // BeginInvoke keeps the test thread free while the menu's save dialog runs its modal
            // loop.
            _f.Form.BeginInvoke(new Action(() => _f.Get<ToolStripMenuItem>("exportLogMenuItem").PerformClick()));
            // Types the target path into the save dialog and presses its save button.
            EditTests.Accept(EditTests.MonoDialog<SaveFileDialog>(), target);
            var done = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Export Successful"), 10000);
            // Closes the confirmation window with its first button so no modal form stays open.
            done.Invoke(new Action(() => done.Controls.OfType<Button>().First().PerformClick()));
            string report = File.ReadAllText(target);
            // The report holds the session header, a section named after this session's log id,
            // and the start line.
            Assert.Contains("SESSION: Test Show", report);
            Assert.Contains("--- SOURCE: Session_Log_" + _f.Get<string>("_sessionLogId") + ".txt ---", report);
            Assert.Contains("QUARILIX Playout System Started - Session: Test Show", report);
        }

        [Fact]
        public void ToolsMenuStartsSuiteManagerAndAutomationProgrammerWhenInstalled()
        {
            // Under Mono the Program Files folder is "", so the install paths are looked up from the working directory.
            string root = Path.Combine(_f.Root, "install");
            string suite = Path.Combine(root, "QUARILIX", "Suite Manager", "LanraVex.exe");
            string trigger = Path.Combine(root, "QUARILIX", "Tools", "QUARILIX Automation", "QUARILIX_Trigger.exe");
            foreach (var exe in new[] { suite, trigger })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(exe));
                // Each script writes its working directory to a ".ran" file next to it, which
                // shows it was started and from where.
                File.WriteAllText(exe, "#!/bin/sh\npwd > \"$0.ran\"\n");
                // chmod makes the scripts runnable so the menu can start them.
                System.Diagnostics.Process.Start("chmod", $"+x \"{exe}\"").WaitForExit();
            }
            string cwd = Environment.CurrentDirectory;
            // The working directory is switched so the install paths resolve under root; finally
            // restores it.
            Environment.CurrentDirectory = root;
            try
            {
                var tools = _f.Get<ToolStripMenuItem>("toolsMenu");
                foreach (var text in new[] { "Open Suite Manager...", "QUARILIX Automation Programmer..." })
                    _f.Form.BeginInvoke(new Action(() => tools.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick()));
                PlayoutFixture.WaitFor(() => File.Exists(suite + ".ran") && File.Exists(trigger + ".ran") ? "started" : null, 10000);
                // The Automation Programmer must be started with its own folder as working
                // directory.
                Assert.Equal(Path.GetDirectoryName(trigger), File.ReadAllText(trigger + ".ran").Trim());
            }
            finally { Environment.CurrentDirectory = cwd; }
        }
    }
}
