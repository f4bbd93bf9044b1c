/*
 * Transport tests for the playout form: they call its private handlers for play, next, previous,
 * pause, stop, mark in and out, scrubbing and the preview editor. They then poll the LibVLC
 * MediaPlayer and the playlist items until the expected time, state or media shows. The two
 * private properties re-read the form's fields on every access. Each playing test ends by pressing
 * Stop and waiting for Stopped, so the next test in the collection starts idle.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class TransportTests
    {
        private readonly PlayoutFixture _f;

        public TransportTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private PlaylistManager Manager => _f.Get<PlaylistManager>("ActiveManager");
        private MediaPlayer Player => _f.Get<MediaPlayer>("_mediaPlayer");

        /// <summary>
        /// An item counts as playing once three things hold, for up to 15 s: the player runs, its
        /// MRL (unescaped from URI form) ends with this item's file name, and the item itself is
        /// marked Playing.
        /// </summary>
        private void WaitPlaying(PlaylistItem item) => PlayoutFixture.WaitFor(() => _f.Ui(() =>
            Player.IsPlaying && Uri.UnescapeDataString(Player.Media.Mrl).EndsWith(Path.GetFileName(item.FilePath)) && item.Status == PlayStatus.Playing ? "playing" : null), 15000);

        private void WaitState(VLCState state) => PlayoutFixture.WaitFor(() => _f.Ui(() => Player.State) == state ? "state" : null, 10000);

        [Fact]
        public void PlayNextPreviousPauseAndStop()
        {
            _f.AddClip("Opening Titles.mp4");
            _f.AddClip("Closing Credits.mp4");
            // The first two rows of the active playlist, between which Next and Previous below
            // move.
            var first = _f.Ui(() => Manager.Items[0]);
            var second = _f.Ui(() => Manager.Items[1]);
            _f.SelectAndSettle(first);
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            WaitPlaying(first);
            _f.Call("btnNext_Click", null, EventArgs.Empty);
            WaitPlaying(second);
            _f.Call("btnPrev_Click", null, EventArgs.Empty);
            WaitPlaying(first);
            _f.Call("btnPause_Click", null, EventArgs.Empty);
            WaitState(VLCState.Paused);
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            WaitState(VLCState.Stopped);
            // The lambda yields null while any item is still marked Playing, so the wait ends only
            // once Stop has cleared every status.
            PlayoutFixture.WaitFor(() => _f.Ui(() => Manager.Items.Any(i => i.Status == PlayStatus.Playing)) ? null : "cleared", 10000);
        }

        [Fact]
        public void MarkInAndOutTakeThePlayerTimeAndResetClearsThem()
        {
            var item = _f.AddClip("Closing Credits.mp4");
            _f.SelectAndSettle(item);
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            WaitPlaying(item);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.Time) > 1000 ? "t" : null, 10000);
            _f.Call("BtnMarkIn_Click", null, EventArgs.Empty);
            long inPoint = _f.Ui(() => item.InPoint);
            // Player time is in milliseconds. After the one-second wait, the in point should fall
            // between 1000 and 9000.
            Assert.InRange(inPoint, 1000, 9000);
            // Another second of playback makes the out point strictly later than the in point.
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.Time) > inPoint + 1000 ? "t" : null, 10000);
            _f.Call("BtnMarkOut_Click", null, EventArgs.Empty);
            Assert.True(_f.Ui(() => item.OutPoint) > inPoint);
            _f.Call("BtnResetIO_Click", null, EventArgs.Empty);
            Assert.Equal(0, _f.Ui(() => item.InPoint));
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            WaitState(VLCState.Stopped);
        }

        [Fact]
        public void ScrubbingTheBarAndClickingThePreviewSeek()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            _f.SelectAndSettle(item);
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            WaitPlaying(item);
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.Length) > 0 ? "length" : null, 10000);
            int barWidth = _f.Ui(() => _f.Get<StyledProgressBar>("progressBar1").Width);
            // The click lands at 80% of the bar's width. Multiplying before dividing keeps
            // precision: a 333 px bar gives 333*8/10 = 266 rather than 333/10*8 = 264.
            _f.Call("ProgressBar1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, barWidth * 8 / 10, 5, 0));
            _f.Call("ProgressBar1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, barWidth * 8 / 10, 5, 0));
            // A down and an up at the same point make the scrub, after which the player time must
            // reach 7000 ms within 5 s.
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.Time) >= 7000 ? "scrubbed" : null, 5000);
            int previewWidth = _f.Ui(() => _f.Get<PictureBox>("picPreview").Width);
            _f.Call("PicPreview_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, previewWidth / 10, 5, 0));
            // A click a tenth of the way across the preview must seek back to between 500 and 4000
            // ms, below the 7000 ms just reached.
            PlayoutFixture.WaitFor(() => _f.Ui(() => Player.Time) is long t && t >= 500 && t < 4000 ? "seeked" : null, 5000);
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            WaitState(VLCState.Stopped);
        }

        [Fact]
        public void PreviewEditorSetsInAndOutOfTheSelectedItem()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            _f.SelectAndSettle(item);
            // BeginInvoke keeps this thread free while Preview Entry's dialog is open; the dialog
            // is then found through Application.OpenForms.
            _f.Form.BeginInvoke(new Action(() => _f.Call("PreviewEntry_Click", null, EventArgs.Empty)));
            var preview = PlayoutFixture.WaitFor(() => Application.OpenForms.OfType<PreviewForm>().FirstOrDefault(), 10000);
            T Field<T>(string name) => (T)typeof(PreviewForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(preview);
            // The player field is read on the dialog's own thread through Invoke.
            var player = (MediaPlayer)preview.Invoke(new Func<MediaPlayer>(() => Field<MediaPlayer>("_mediaPlayer")));
            PlayoutFixture.WaitFor(() => player.Time > 1000 ? "t" : null, 15000);
            // The video view hands the player its X window.
            Assert.NotEqual(0u, player.XWindow);
            preview.Invoke(new Action(() => Field<Button>("btnSetIn").PerformClick()));
            // The in and out points are read back from the dialog's public properties. They must
            // appear on the item once Save has closed the editor, which the form's _isPreviewing
            // turning false marks.
            long inPoint = preview.SelectedInPoint;
            PlayoutFixture.WaitFor(() => player.Time > inPoint + 1000 ? "t" : null, 15000);
            preview.Invoke(new Action(() => Field<Button>("btnSetOut").PerformClick()));
            long outPoint = preview.SelectedOutPoint;
            preview.Invoke(new Action(() => Field<Button>("btnSave").PerformClick()));
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<bool>("_isPreviewing")) ? null : "closed", 15000);
            Assert.True(inPoint > 0);
            Assert.Equal(inPoint, _f.Ui(() => item.InPoint));
            Assert.Equal(outPoint, _f.Ui(() => item.OutPoint));
        }

        [Fact]
        public void PreviewEditorHasItsVideoViewWindowWhenPlaybackStarts()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            _f.SelectAndSettle(item);
            T Field<T>(PreviewForm p, string name) => (T)typeof(PreviewForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p);
            // Made as Preview Entry makes it: the constructor starts playback, so by its end, before
            // the dialog shows, the player must already draw into the dialog's video view.
            var (preview, created, bound) = _f.Ui(() =>
            {
                // Built on the form's thread. The handle flag and XWindow are captured right after
                // the constructor returns, before ShowDialog.
                var p = new PreviewForm(_f.Get<LibVLC>("_libVLC"), item);
                return (p, Field<Control>(p, "videoView").IsHandleCreated, Field<MediaPlayer>(p, "_mediaPlayer").XWindow);
            });
            var player = Field<MediaPlayer>(preview, "_mediaPlayer");
            var view = Field<Control>(preview, "videoView");
            // The dialog runs modally on the form's thread, and the using block disposes it once
            // it closes.
            _f.Form.BeginInvoke(new Action(() => { using (preview) preview.ShowDialog(); }));
            try
            {
                Assert.True(created, "the video view had no window");
                // XWindow is a uint, so the view's handle is narrowed to the same type before
                // comparing.
                Assert.Equal((uint)_f.Ui(() => view.Handle.ToInt64()), bound);
                // A second of playback: the dialog's own half-second volume and mute calls have run,
                // so closing it afterwards cannot leave them a disposed player.
                PlayoutFixture.WaitFor(() => player.Time > 1000 ? "t" : null, 15000);
            }
            finally
            {
                // Cancel is pressed only once the dialog is visible. The test then waits until the
                // using block above has disposed it.
                PlayoutFixture.WaitFor(() => _f.Ui(() => preview.Visible) ? "shown" : null, 10000);
                _f.Ui(() => Field<Button>(preview, "btnCancel").PerformClick());
                PlayoutFixture.WaitFor(() => preview.IsDisposed ? "closed" : null, 15000);
            }
        }

        [Fact]
        public void MacroStatusReportsStateOnBothPorts()
        {
            // The plain reply splits on '|' into four fields, the first being the transport state.
            string[] plain = _f.Macro(_f.MacroPort, "status").Trim().Split('|');
            Assert.Equal(4, plain.Length);
            Assert.Contains(plain[0], new[] { "IDLE", "PLAYING", "PAUSED" });
            // The second port answers an HTTP request line, and the last line of its reply carries
            // the same four fields.
            string http = _f.Macro(_f.StreamlabsPort, "GET /status HTTP/1.1");
            Assert.StartsWith("HTTP/1.1 200 OK", http);
            Assert.Equal(4, http.Split('\n').Last().Split('|').Length);
        }
    }
}
