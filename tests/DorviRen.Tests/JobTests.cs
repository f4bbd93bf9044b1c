/*
 * Checks background work of the running program: the watch folder feeding a playlist, thumbnails
 * cached per session, report files named after the session id, and commands arriving on the two
 * macro ports. These all happen asynchronously, so each test polls through the fixture's helpers
 * with time limits.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class JobTests
    {
        private readonly PlayoutFixture _f;

        public JobTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Re-read on every use, so it follows whichever playlist is active at that moment.
        /// </summary>
        private PlaylistManager Manager => _f.Get<PlaylistManager>("ActiveManager");

        /// <summary>
        /// Polls up to 30 s for the file; the path serves as the non-null marker, and a timeout
        /// throws.
        /// </summary>
        private static string WaitForFile(string path) => PlayoutFixture.WaitFor(() => File.Exists(path) ? path : null, 30000);

        [Fact]
        public void WatchFolderIngestsTheFileThereAtStartAndANewOne()
        {
            // The fixture copied this file into the watch folder before starting the program and
            // points that folder at "Playlist 1". It must therefore already be among the active
            // playlist's items.
            Assert.Contains(_f.Ui(() => Manager.Items.Select(i => i.FilePath).ToList()), p => p == Path.Combine(_f.WatchDir, "Already There.mp4"));
            string added = Path.Combine(_f.WatchDir, "Dropped Later.mp4");
            File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), added);
            // A file copied in while the program runs must show up as an item within 30 s.
            PlayoutFixture.WaitFor(() => _f.Ui(() => Manager.Items.Any(i => i.FilePath == added)) ? "ingested" : null, 30000);
        }

        [Fact]
        public void ThumbnailOfAnIngestedFileIsWrittenToTheSessionCache()
        {
            var item = PlayoutFixture.WaitFor(() => _f.Ui(() => Manager.Items.FirstOrDefault(i => i.FilePath == Path.Combine(_f.WatchDir, "Already There.mp4"))), 30000);
            // Waits for the item's thumbnail to be set, then expects at least one PNG in the
            // session's Cache folder.
            PlayoutFixture.WaitFor(() => _f.Ui(() => item.Thumbnail), 30000);
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(_f.SessionDir, "Cache"), "*.png"));
        }

        [Fact]
        public void SessionReportsAreNamedAfterTheSessionId()
        {
            string id = _f.Get<string>("_sessionLogId");
            Assert.False(string.IsNullOrEmpty(id));
            WaitForFile(Path.Combine(_f.SessionDir, "Reports", "Session_Log_" + id + ".txt"));
            // No report may be written under a name with an empty session id.
            Assert.False(File.Exists(Path.Combine(_f.SessionDir, "Reports", "Session_Log_.txt")));
        }

        [Fact]
        public void MacroPlayIsRecordedWithItsSourceInTheHistory()
        {
            var item = _f.AddClip("Opening Titles.mp4");
            _f.SelectAndSettle(item);
            // A keyboard trigger first, so a macro that left the source unset would show it.
            _f.Call("ExecuteShortcutAction", "Play");
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").IsPlaying) ? "playing" : null, 15000);
            _f.Call("ExecuteShortcutAction", "Stop");
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").State) == LibVLCSharp.Shared.VLCState.Stopped ? "stopped" : null, 10000);

            // The macro server answers a bare "play" line with OK.
            Assert.Equal("OK", _f.Macro(_f.MacroPort, "play").Trim());
            string csv = Path.Combine(_f.SessionDir, "Reports", "Session_History_" + _f.Get<string>("_sessionLogId") + ".csv");
            // The history CSV is re-read on each poll. Once it holds at least two START rows, the
            // newest one is taken as the row for the macro play.
            string last = PlayoutFixture.WaitFor(() =>
            {
                var starts = File.ReadAllLines(csv).Where(l => l.Contains(",START,")).ToList();
                return starts.Count >= 2 ? starts.Last() : null;
            }, 15000);
            // That START row must carry the Local UI source.
            Assert.Contains(",Local UI,", last);
            _f.Call("btnStop_Click", null, EventArgs.Empty);
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").State) == LibVLCSharp.Shared.VLCState.Stopped ? "stopped" : null, 10000);
        }

        [Fact]
        public void MacroDuplicateAndRemoveEditTheActivePlaylist()
        {
            var item = _f.AddClip("Closing Credits.mp4");
            _f.SelectAndSettle(item);
            int count = _f.Ui(() => Manager.Items.Count);
            // This port takes an HTTP request line; GET /duplicate is expected to get a reply
            // containing the 200 OK status.
            Assert.Contains("200 OK", _f.Macro(_f.StreamlabsPort, "GET /duplicate HTTP/1.1"));
            PlayoutFixture.WaitFor(() => _f.Ui(() => Manager.Items.Count) == count + 1 ? "duplicated" : null, 10000);
            // Removing the selected row brings the count back to its value before the duplicate.
            Assert.Equal("OK", _f.Macro(_f.MacroPort, "remove").Trim());
            PlayoutFixture.WaitFor(() => _f.Ui(() => Manager.Items.Count) == count ? "removed" : null, 10000);
        }
    }
}
