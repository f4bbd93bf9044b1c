/*
 * Covers playlist tabs and the transport controls of the running program. The tests create a tab
 * and delete it through the confirmation box, and stop a clip at its out point while a different
 * tab is shown. They also queue an item as next and use the Space and Escape hotkeys. Results are
 * checked in the manager list, the item statuses, the player and the session's Playlists.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class PlaylistTests
    {
        private readonly PlayoutFixture _f;

        public PlaylistTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private PlaylistManager Manager => _f.Get<PlaylistManager>("ActiveManager");
        private MediaPlayer Player => _f.Get<MediaPlayer>("_mediaPlayer");
        /// <summary>
        /// Read fresh on each call, so polls see every save.
        /// </summary>
        private string SavedPlaylists => File.ReadAllText(Path.Combine(_f.SessionDir, "Playlists.json"));

        [Fact]
        public void NewPlaylistTabIsSavedAndDeletingItAsksAndRemovesIt()
        {
            var first = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers")[0]);
            int count = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").Count);
            _f.Call("btnNewPlaylist_Click", null, EventArgs.Empty);
            // A new tab is expected to be named from the count plus one; for example, two existing
            // tabs give "Playlist 3".
            string name = "Playlist " + (count + 1);
            var created = PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").FirstOrDefault(m => m.Name == name)), 10000);
            // The quoted name must appear in the saved Playlists.json.
            PlayoutFixture.WaitFor(() => SavedPlaylists.Contains("\"" + name + "\"") ? "saved" : null, 10000);
            // The operator opens the new tab, then deletes it from the tab menu.
            _f.Ui(() => _f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[created].PerformClick());
            Assert.Same(created, _f.Ui(() => Manager));

            // BeginInvoke returns at once, so the test thread can find the confirmation box by its
            // title and answer it while it is open.
            _f.Form.BeginInvoke(new Action(() => _f.Call("DeleteActivePlaylist")));
            var box = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Confirm Delete"), 10000);
            // Button text may carry an & mnemonic, as in "&Yes", so ampersands are stripped before
            // comparing.
            box.Invoke(new Action(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick()));
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").Count) == count ? "deleted" : null, 10000);
            // After the deletion, the first tab is active again.
            Assert.Same(first, _f.Ui(() => Manager));
            // The probe is inverted: "saved" comes back once the name is gone from the file.
            PlayoutFixture.WaitFor(() => SavedPlaylists.Contains("\"" + name + "\"") ? null : "saved", 10000);
        }

        [Fact]
        public void OutPointEndsTheClipWhileAnotherPlaylistIsOpen()
        {
            var item = _f.AddClip("Closing Credits.mp4");
            // Kept so the finally block can restore it, because the item stays in the shared
            // playlist for later tests.
            long outPoint = _f.Ui(() => item.OutPoint);
            _f.SelectAndSettle(item);
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.IsPlaying && item.Status == PlayStatus.Playing) ? "playing" : null, 15000);
            int count = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").Count);
            _f.Call("btnNewPlaylist_Click", null, EventArgs.Empty);
            // The new tab is looked up at index count, so it is expected at the end of the list.
            var created = PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").ElementAtOrDefault(count)), 10000);
            _f.Ui(() => _f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[created].PerformClick());
            try
            {
                // The 10 s clip, playing from the first playlist, stops at an out point 1.5 s
                // ahead, not at its end.
                long time = _f.Ui(() => item.OutPoint = Player.Time + 1500);
                Assert.InRange(time, 1500, 6000);
                // At the latest that range allows, 5.5 s of the 10 s clip would remain. Leaving
                // Playing within 4 s therefore shows the out point stopped the clip, not its end.
                PlayoutFixture.WaitFor(() => _f.Ui(() => item.Status != PlayStatus.Playing) ? "ended" : null, 4000);
            }
            finally
            {
                // Cleanup runs even if the wait failed. It restores the out point, deletes the
                // temporary tab through the same confirmation box and stops playout.
                _f.Ui(() => item.OutPoint = outPoint);
                _f.Form.BeginInvoke(new Action(() => _f.Call("DeleteActivePlaylist")));
                var box = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Confirm Delete"), 10000);
                box.Invoke(new Action(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick()));
                PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").Count) == count ? "deleted" : null, 10000);
                _f.Call("btnStop_Click", null, EventArgs.Empty);
            }
        }

        [Fact]
        public void AddToNextMovesTheSelectionUpAndNextPlaysIt()
        {
            _f.AddClip("Opening Titles.mp4");
            _f.AddClip("Closing Credits.mp4");
            var last = _f.Ui(() => Manager.Items.Last());
            _f.SelectAndSettle(last);
            // add_next should give the selected last item the Next status and move it to the top
            // of the list.
            Assert.Equal("OK", _f.Macro(_f.MacroPort, "add_next").Trim());
            PlayoutFixture.WaitFor(() => _f.Ui(() => last.Status == PlayStatus.Next && Manager.Items.IndexOf(last) == 0) ? "queued" : null, 10000);
            _f.Call("btnNext_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.IsPlaying && last.Status == PlayStatus.Playing) ? "playing" : null, 15000);
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.State) == VLCState.Stopped ? "stopped" : null, 10000);
        }

        [Fact]
        public void LocalHotkeysPlayAndStop()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            _f.SelectAndSettle(item);
            // The key handler is called directly with a KeyEventArgs, so no real keystroke is
            // sent.
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.Space));
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.IsPlaying && item.Status == PlayStatus.Playing) ? "playing" : null, 15000);
            _f.Call("Form1_KeyDown", _f.Form, new KeyEventArgs(Keys.Escape));
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.State) == VLCState.Stopped ? "stopped" : null, 10000);
        }
    }
}
