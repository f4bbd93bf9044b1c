/*
 * Exercises the play modes (all, selection and single) and looping on a dedicated tab of three 1 s
 * clips. Mode pictures are clicked through the protected OnClick, and a row is cued by selecting
 * it as an operator would. Run records which titles start by pairing the session's played-files
 * counter with the item whose status is Playing. Every test ends by restoring All mode with
 * looping off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class PlayModeTests
    {
        private readonly PlayoutFixture _f;

        public PlayModeTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private MediaPlayer Player => _f.Get<MediaPlayer>("_mediaPlayer");

        /// <summary>
        /// PictureBox has no PerformClick, so this calls the protected Control.OnClick through
        /// reflection, which raises the control's Click event. Other test classes use it too.
        /// </summary>
        internal static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>A tab "Modes" of three clips A, B, C, each cut to 1 s by its Out point, made active.</summary>
        private PlaylistManager Modes()
        {
            // The fixture is shared, so the tab outlives the test. A later test finds it by name
            // and activates it through its tab button instead of creating a second tab.
            var m = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").FirstOrDefault(p => p.Name == "Modes"));
            if (m != null) _f.Ui(() => _f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[m].PerformClick());
            else
            {
                m = EditTests.Tab(_f, "Modes", "A", "B", "C");
                // An Out point of 1000 ms ends each clip after one second, keeping each run short.
                _f.Ui(() => { foreach (var i in m.Items) i.OutPoint = 1000; });
            }
            return m;
        }

        private void Mode(string pic, bool loop)
        {
            _f.Ui(() =>
            {
                Click(_f.Get<PictureBox>(pic));
                // picLoop toggles, so it is clicked only when the current loop flag differs from
                // the one wanted.
                if (_f.Get<bool>("_isLooping") != loop) Click(_f.Get<PictureBox>("picLoop"));
            });
        }

        /// <summary>Selects a row as an operator does and waits for the player to hold its clip paused.</summary>
        internal static void Cue(PlayoutFixture f, PlaylistManager m, int row)
        {
            f.Ui(() =>
            {
                var grid = f.Get<DataGridView>("ActiveGrid");
                // DataGridView rejects an invisible cell as the current cell, so the first visible
                // cell of the row is used.
                grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                grid.ClearSelection();
                grid.Rows[row].Selected = true;
            });
            // The player's MRL must end in "/" plus the title plus ".mp4", for example "/B.mp4"
            // for row 1. The slash keeps a title from matching the tail of a longer one.
            string file = "/" + m.Items[row].Title + ".mp4";
            PlayoutFixture.WaitFor(() => f.Ui(() => f.Get<MediaPlayer>("_mediaPlayer") is var p && p.State == VLCState.Paused && p.Media.Mrl.EndsWith(file)) ? "cued" : null, 10000);
            System.Threading.Thread.Sleep(200);
        }

        private void Cue(PlaylistManager m, int row) => Cue(_f, m, row);

        /// <summary>
        /// Selects the rows (the first one current), presses Play and lists the titles played
        /// until playout stops or <paramref name="max"/> titles have started.
        /// </summary>
        private List<string> Run(PlaylistManager m, int[] rows, int max = 9)
        {
            Cue(m, rows[0]);
            // Further selected rows are added alongside the cued one; Selection mode plays this
            // set.
            _f.Ui(() => { foreach (int r in rows) _f.Get<DataGridView>("ActiveGrid").Rows[r].Selected = true; });
            var played = new List<string>();
            // The counter's value before Play. Each later change seen together with a Playing item
            // counts as one new start.
            int count = _f.Get<int>("_sessionFilesPlayed");
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            var sw = Stopwatch.StartNew();
            while (played.Count < max && sw.ElapsedMilliseconds < 20000)
            {
                // The counter, the playing title and the stopped state are read in one UI call, so
                // all three describe the same moment.
                var (n, title, stopped) = _f.Ui(() => (_f.Get<int>("_sessionFilesPlayed"), m.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing)?.Title, Player.State == VLCState.Stopped));
                // For example, in All mode from row 0 the counter rises three times, recording A,
                // B and C. The player then stops with nothing playing, which ends the run. A stop
                // before anything has played is ignored, so the wait also covers start-up.
                if (n != count && title != null) { played.Add(title); count = n; }
                else if (stopped && played.Count > 0 && title == null) return played;
                System.Threading.Thread.Sleep(50);
            }
            // Reached after max titles or 20 s, as in loop modes that never stop by themselves.
            // Playout is stopped so the next run starts from a stopped player.
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.State) == VLCState.Stopped ? "stopped" : null, 10000);
            return played;
        }

        private void Restore()
        {
            Mode("picAll", false);
            EditTests.Back(_f);
        }

        [Fact]
        public void PlayModesAllSelectionAndSingle()
        {
            var m = Modes();
            try
            {
                Mode("picAll", false);
                // All plays from the cued row to the end of the list.
                Assert.Equal(new[] { "A", "B", "C" }, Run(m, new[] { 0 }));
                Mode("picList", false);
                // Selection plays only rows 0 and 2.
                Assert.Equal(new[] { "A", "C" }, Run(m, new[] { 0, 2 }));
                Mode("picSingle", false);
                // Single plays only the cued row.
                Assert.Equal(new[] { "B" }, Run(m, new[] { 1 }));
            }
            finally { Restore(); }
        }

        [Fact]
        public void LoopRepeatsTheSingleClipAndWrapsAllToTheTop()
        {
            var m = Modes();
            try
            {
                Mode("picSingle", true);
                // Looping Single repeats B until the run's limit of three starts ends it.
                Assert.Equal(new[] { "B", "B", "B" }, Run(m, new[] { 1 }, 3));
                Mode("picAll", true);
                // Looping All goes from C, the last row, back to A at the top.
                Assert.Equal(new[] { "C", "A" }, Run(m, new[] { 2 }, 2));
            }
            finally { Restore(); }
        }

        [Fact]
        public void SelectingAClipCuesItPausedWithoutPlayingIt()
        {
            var m = Modes();
            try
            {
                _f.Call("btnStop_Click", null, EventArgs.Empty);
                // The player must be stopped with no loaded item, so the cue below starts from
                // nothing.
                PlayoutFixture.WaitFor(() => _f.Ui(() => Player.State == VLCState.Stopped && _f.Get<PlaylistItem>("_lastLoadedItem") == null) ? "stopped" : null, 10000);
                Cue(m, 2);
                Assert.Null(_f.Ui(() => m.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing)));
            }
            finally { Restore(); }
        }
    }
}
