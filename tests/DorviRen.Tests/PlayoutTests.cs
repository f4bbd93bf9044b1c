/*
 * End-to-end tests of the playout form, run through the shared PlayoutFixture: they invoke the
 * form's private click handlers by name, read its private fields and then wait on the media
 * player, the preview bitmap, loopback UDP sockets or open dialogs for the effect. Tests in the
 * "Playout" xUnit collection run one at a time, so each test that starts playback stops it in a
 * finally block and hands the next test a stopped player.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VelleRia.Services;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class PlayoutTests
    {
        private readonly PlayoutFixture _f;

        public PlayoutTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Selects the item's row as an operator does (the selection may cue it), lets a cue
        /// settle, then presses Play and waits for the clip's frames to reach the preview.
        /// </summary>
        private void PlayAndWaitForFrames(PlaylistItem item)
        {
            _f.SelectAndSettle(item);
            _f.Call("btnPlay_Click", null, EventArgs.Empty);
            // Read after the click, so the wait below needs more than 20 frames drawn since Play
            // was pressed.
            int before = _f.Get<int>("_uiFrameCounter");
            // The wait needs three things: the player running, its media being this item's file,
            // and the frame count grown. A file MRL is a URI, so 'Opening Titles.mp4' appears as
            // 'Opening%20Titles.mp4' and must be unescaped before EndsWith can match. The last
            // argument builds a description from the player's state and MRL.
            PlayoutFixture.WaitFor(() => _f.Ui(() =>
            {
                var player = _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer");
                return player.IsPlaying && Uri.UnescapeDataString(player.Media.Mrl).EndsWith(Path.GetFileName(item.FilePath))
                    && _f.Get<int>("_uiFrameCounter") > before + 20 ? "playing" : null;
            }), 20000, () => _f.Ui(() => { var p = _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer"); return p.State + " " + p.Media?.Mrl; }));
        }

        /// <summary>
        /// Presses Stop and blocks until the player reports Stopped (up to 10 s), then pauses a
        /// further 500 ms. Callers run it in finally, so a failed assertion still leaves playback
        /// stopped.
        /// </summary>
        private void Stop()
        {
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").State) == LibVLCSharp.Shared.VLCState.Stopped ? "stopped" : null, 10000);
            Thread.Sleep(500);
        }

        [Fact]
        public void StartShowsSessionPickerAndOpensTheCreatedSessionInForm1()
        {
            Assert.True(_f.PickerShown);
            var session = _f.Form.CurrentSession;
            Assert.Equal("Test Show", session.Name);
            // The session is expected in a folder named after it under the fixture's Root, holding
            // session.json plus Cache and Reports folders.
            string dir = Path.Combine(_f.Root, "config", "QUARILIX", "Playout", "Sessions", "Test Show");
            Assert.Equal(Path.Combine(dir, "session.json"), session.Path);
            Assert.True(File.Exists(session.Path));
            Assert.True(Directory.Exists(Path.Combine(dir, "Cache")));
            Assert.True(Directory.Exists(Path.Combine(dir, "Reports")));
            Assert.True(_f.Ui(() => _f.Form.Visible));
        }

        [Fact]
        public void ClipPlaysToPreviewButNotToNdiWhileUnlicensed()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            PlayAndWaitForFrames(item);
            try
            {
                Assert.Equal(PlayStatus.Playing, item.Status);
                // testsrc's colour bars reach the preview bitmap.
                Color c = _f.Ui(() => { lock (_f.Get<object>("_lock")) return _f.Get<Bitmap>("_previewBitmap").GetPixel(_f.Get<int>("_width") / 2, _f.Get<int>("_height") / 4); });
                // A channel sum above 60 counts as not black: a grey of (20, 20, 20) sums to
                // exactly 60 and fails.
                Assert.True(c.R + c.G + c.B > 60, "preview is black: " + c);
                // Without a playout licence no NDI objects are created, the output label reads the
                // demo text and nothing is written to NdiDir.
                Assert.False(_f.Get<bool>("_isPlayoutLicensed"));
                Assert.Null(_f.Get<NdiManager>("_ndiManager"));
                Assert.Null(_f.Get<NdiRefOutput>("_ndiRefOutput"));
                Assert.Equal("NDI: DEMO", _f.Ui(() => _f.Get<Label>("lblOut").Text));
                Assert.Empty(Directory.GetFiles(_f.NdiDir));
            }
            finally { Stop(); }
        }

        [Fact]
        public void CountdownAndTitleReachItemViewAndHostCompanionOnLoopback()
        {
            // Both listeners are bound before Play, since a datagram sent to an unbound port is
            // lost. The 10 s ReceiveTimeout makes Receive throw SocketException rather than hang.
            using (var itemView = new UdpClient(new IPEndPoint(IPAddress.Loopback, _f.ItemViewPort)))
            using (var host = new UdpClient(new IPEndPoint(IPAddress.Loopback, _f.HostCompanionPort)))
            {
                itemView.Client.ReceiveTimeout = 10000;
                host.Client.ReceiveTimeout = 10000;
                var item = _f.AddClip("Closing Credits.mp4");
                PlayAndWaitForFrames(item);
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    string msg = Encoding.UTF8.GetString(itemView.Receive(ref from));
                    while (!msg.Contains("Closing Credits")) msg = Encoding.UTF8.GetString(itemView.Receive(ref from));
                    Assert.StartsWith("ivp1 ", msg);
                    var clock = new MessageParser().ParseClockData(msg).Single();
                    Assert.Equal("PC", clock.ClockType);
                    Assert.Equal("Closing Credits", clock.Title);
                    // Accepts 00:00:00 through 00:00:10: '00:00:07' matches and '00:00:11' does
                    // not.
                    Assert.Matches(@"^00:00:(0\d|10)$", clock.Time);
                    Assert.StartsWith("ivp1 ", Encoding.UTF8.GetString(host.Receive(ref from)));
                }
                finally { Stop(); }
            }
        }

        [Fact]
        public void SearchSelectsTheMatchingItem()
        {
            var first = _f.AddClip("Opening Titles.mp4");
            var second = _f.AddClip("Closing Credits.mp4");
            _f.Ui(() =>
            {
                var grid = _f.Get<DataGridView>("ActiveGrid");
                grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                var txt = _f.Get<TextBox>("txtSearch");
                txt.Text = "credits";
                // OnKeyDown is protected on Control, so it is invoked by reflection to deliver
                // Enter to the search box as a key press would.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(txt, new object[] { new KeyEventArgs(Keys.Enter) });
            });
            // The expected row is the item's index in the manager's list rather than an assumed 1.
            // The check relies on the grid rows following that list's order.
            int expected = _f.Ui(() => _f.Get<PlaylistManager>("ActiveManager").Items.IndexOf(second));
            Assert.Equal(expected, _f.Ui(() => _f.Get<DataGridView>("ActiveGrid").CurrentRow.Index));
        }

        [Fact]
        public void OutputSetupChangesTheFormatShown()
        {
            // BeginInvoke lets this thread go on while the click's dialog is open; the dialog is
            // then found among Application.OpenForms by its title.
            _f.Form.BeginInvoke(new Action(() => _f.Get<ToolStripMenuItem>("outputSetupMenuItem").PerformClick()));
            var dialog = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Output Setup"), 10000);
            dialog.Invoke(new Action(() =>
            {
                ((ComboBox)dialog.Controls["cmbRes"]).SelectedItem = "1280x720";
                ((ComboBox)dialog.Controls["cmbFps"]).SelectedItem = "25";
                ((Button)dialog.Controls["btnOk"]).PerformClick();
            }));
            // The label combines resolution and frame rate, so '1280x720 25' shows both settings
            // applied. The new format is not reset afterwards.
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<Label>("lblResolution").Text) == "1280x720 25" ? "done" : null, 10000);
            Assert.Equal("NDI Output: 1280x720", _f.Ui(() => _f.Get<Label>("labelNDIResolution").Text));
            Assert.Equal(1280, _f.Get<int>("_width"));
            Assert.Equal(25, _f.Get<int>("_fpsN"));
        }
    }
}
