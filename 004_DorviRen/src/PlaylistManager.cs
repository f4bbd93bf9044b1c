/*
 * Keeps an ordered list of media files for playback, reads each file's length through LibVLC, and
 * tracks a status on each item that marks which item is playing and which is next. AddFile parses
 * a file, sets its in and out points, and adds it to the list. UpdateStartTimes then recomputes
 * each item's cumulative start offset. GetNext and GetPrev find the item whose Status is Playing,
 * clear all statuses, and mark the new playing item and the one after it. Navigation finds the
 * current position by scanning Status, so only one item should be Playing at a time.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using LibVLCSharp.Shared;

namespace DorviRen
{
    // --- Playlist Item ---
    public class PlaylistItem : INotifyPropertyChanged
    {
        public string FileName { get; set; } = null!;
        public string Title { get; set; } = null!;
        public string FilePath { get; set; } = null!;
        public string Format { get; set; } = "N/A";
        public Image? Thumbnail { get; set; }
        public Image? Thumbnail2 { get; set; }

        private string _durationStr = "00:00:00";
        public string Duration { get => _durationStr; set { _durationStr = value; OnPropertyChanged(nameof(Duration)); } }

        private long _inPoint = 0;
        /// <summary>
        /// Changing InPoint or OutPoint also raises PlayDuration, because both feed PlayLength;
        /// Entry only changes when UpdateStartTimes runs again.
        /// </summary>
        public long InPoint { get => _inPoint; set { _inPoint = value; OnPropertyChanged(nameof(InPoint)); OnPropertyChanged(nameof(PlayDuration)); } }

        private long _outPoint = 0;
        public long OutPoint { get => _outPoint; set { _outPoint = value; OnPropertyChanged(nameof(OutPoint)); OnPropertyChanged(nameof(PlayDuration)); } }

        private long _totalDuration = 0;
        public long TotalDuration { get => _totalDuration; set { _totalDuration = value; OnPropertyChanged(nameof(TotalDuration)); } }

        /// <summary>
        /// InPoint and OutPoint are milliseconds; an out point at or before the in point gives
        /// zero, e.g. in 5000 and out 3000 gives 00:00:00, while in 2000 and out 62000 gives one
        /// minute.
        /// </summary>
        public TimeSpan PlayLength => TimeSpan.FromMilliseconds(OutPoint > InPoint ? OutPoint - InPoint : 0);

        /// <summary>
        /// The hh format shows the hours component, so lengths of 24 hours or more wrap around.
        /// </summary>
        public string PlayDuration => PlayLength.ToString(@"hh\:mm\:ss");

        private PlayStatus _status = PlayStatus.Waiting;
        public PlayStatus Status { get => _status; set { _status = value; OnPropertyChanged(nameof(Status)); } }

        private TimeSpan _relativeStartTime = TimeSpan.Zero;
        public string Entry => _relativeStartTime.ToString(@"hh\:mm\:ss");
        /// <summary>
        /// Setting the start time notifies Entry, the formatted view, not RelativeStartTime itself.
        /// </summary>
        public TimeSpan RelativeStartTime { get => _relativeStartTime; set { _relativeStartTime = value; OnPropertyChanged(nameof(Entry)); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        public PlaylistItem() { }
    }

    public class WatchFolder
    {
        public string Path { get; set; } = null!;
        public string TargetPlaylistName { get; set; } = null!;
    }

    // --- Playlist Manager ---
    public class PlaylistManager
    {
        private LibVLC? _libVLC;

        public string Name { get; set; } = null!;
        /// <summary>
        /// BindingList raises list-change events, so inserts and clears reach any bound grid
        /// directly.
        /// </summary>
        public BindingList<PlaylistItem> Items { get; private set; } = new BindingList<PlaylistItem>();
        public PlayMode Mode { get; set; } = PlayMode.All;
        public bool IsLooping { get; set; } = false;
        public bool IsBatchLoading { get; set; } = false;

        private int _currentIndex = -1; // For index-based logic if needed

        public PlaylistManager(LibVLC vlc) { _libVLC = vlc; }

        public void SetVlc(LibVLC vlc) { _libVLC = vlc; } // Update method

        private string CleanTitle(string title)
        {
            return title; // Hiện tại trả về nguyên gốc
        }

        public PlaylistItem? AddFile(string filePath, int insertIndex = -1, bool allowDuplicates = false, bool skipAdd = false)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return null;
            // Paths are compared ignoring case, so "A.mp4" and "a.mp4" in the same folder count as
            // one file unless allowDuplicates is set.
            if (!allowDuplicates && Items.Any(i => i.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase))) return null;

            // Format is the extension upper-cased without its dot, e.g. "clip.mp4" gives "MP4".
            var item = new PlaylistItem
            {
                FilePath = filePath,
                Title = CleanTitle(Path.GetFileNameWithoutExtension(filePath)),
                Format = Path.GetExtension(filePath).Replace(".", "").ToUpper(),
                Status = PlayStatus.None // File mới là None (Đen), không phải Waiting (Xanh lá)
            };

            // Dùng 'using' để giải phóng Media sau khi lấy xong Duration
            using (var media = new Media(_libVLC, filePath, FromType.FromPath))
            {
                // Parse is waited on synchronously, so AddFile blocks the caller until LibVLC has
                // read the file's metadata; Duration is in milliseconds.
                media.Parse(MediaParseOptions.ParseLocal).Wait();
                item.TotalDuration = media.Duration;
                // By default the whole file plays: out point at full length, in point at zero.
                item.OutPoint = media.Duration;
                item.InPoint = 0;
                TimeSpan t = TimeSpan.FromMilliseconds(media.Duration);
                item.Duration = t.ToString(@"hh\:mm\:ss");
            }

            // With skipAdd the item is returned but the list and start times stay untouched.
            if (skipAdd) return item; // Chỉ lấy Metadata (thời lượng)

            // An index equal to Count appends, and a negative or too-large index also appends.
            if (insertIndex >= 0 && insertIndex <= Items.Count) Items.Insert(insertIndex, item);
            else Items.Add(item);
            // Recomputing after each add shifts the Entry of every later item when inserting.
            UpdateStartTimes();
            return item;
        }

        public void UpdateStartTimes()
        {
            TimeSpan current = TimeSpan.Zero;
            // Each start is the sum of earlier play lengths, e.g. lengths 1:00 and 2:30 give
            // entries 00:00:00, 00:01:00, 00:03:30.
            foreach (var item in Items)
            {
                item.RelativeStartTime = current;
                // Cộng dồn
                current = current.Add(item.PlayLength);
            }
        }

        // --- PhienBanMoi Logic Port ---

        public void RefreshNextStatus()
        {
            // IndexOf of the null result from FirstOrDefault gives -1 when nothing is playing.
            int playingIdx = Items.IndexOf(Items.FirstOrDefault(i => i.Status == PlayStatus.Playing));

            foreach (var i in Items)
            {
                if (i.Status != PlayStatus.Playing) // Giữ nguyên file đang phát
                    i.Status = PlayStatus.None;
            }

            // With nothing playing, all marks are cleared and none is set.
            if (playingIdx == -1) return;

            int nextIdx = -1;
            if (Mode == PlayMode.Single)
            {
                // In Single mode with looping, the next item is the playing one itself. The check
                // below then leaves no Next mark.
                if (IsLooping) nextIdx = playingIdx;
            }
            else if (Mode != PlayMode.Selected)
            {
                // Other modes step forward and wrap to the first item only when looping; Selected
                // mode leaves nextIdx at -1, so it shows no Next mark.
                nextIdx = playingIdx + 1;
                if (nextIdx >= Items.Count) nextIdx = IsLooping ? 0 : -1;
            }

            if (nextIdx != -1 && nextIdx < Items.Count && nextIdx != playingIdx)
            {
                Items[nextIdx].Status = PlayStatus.Next;
            }
        }

        /// <summary>
        /// Returns the item to play, or null when playback should stop; selectedIndices is read
        /// only when starting from nothing or in Selected mode.
        /// </summary>
        public PlaylistItem? GetNext(int[]? selectedIndices = null)
        {
            if (Items.Count == 0) return null;
            int playingIdx = Items.IndexOf(Items.FirstOrDefault(i => i.Status == PlayStatus.Playing));

            // Looping in Single mode replays the same item rather than advancing.
            if (Mode == PlayMode.Single && IsLooping && playingIdx != -1)
            {
                return Items[playingIdx];
            }

            // Nếu Play Mode = Single, chặn Auto-next. Section phải kết thúc rồi chỉ reset trạng thái.
            if (Mode == PlayMode.Single && playingIdx != -1)
            {
                // Clearing every status, including Playing, means the following call sees nothing
                // playing.
                foreach (var i in Items)
                {
                    i.Status = PlayStatus.None;
                }
                return null;
            }

            int nextIdx = -1;

            // Nếu không có Playing, coi như Start: Lấy Selection đầu tiên
            if (playingIdx == -1 && selectedIndices != null && selectedIndices.Length > 0)
            {
                // Starting from a selection takes its first index, whatever the mode.
                nextIdx = selectedIndices[0]; // UI Selection
            }
            else if (Mode == PlayMode.Selected && selectedIndices != null && selectedIndices.Length > 0)
            {
                // Tìm index cũ trong mảng selectedIndices
                int currentPos = Array.IndexOf(selectedIndices, playingIdx);
                // A playing index that is not in the selection gives position -1, so playback
                // moves to the first selected index; with selection [2,5,7], playing 5 gives 7,
                // and playing 7 gives 2 only when looping.
                if (currentPos < selectedIndices.Length - 1) nextIdx = selectedIndices[currentPos + 1];
                else nextIdx = IsLooping ? selectedIndices[0] : -1;
            }
            else
            {
                // With nothing playing and no selection, -1 + 1 starts at the first item.
                nextIdx = playingIdx + 1;
                if (nextIdx >= Items.Count) nextIdx = IsLooping ? 0 : -1;
            }

            foreach (var item in Items)
            {
                item.Status = PlayStatus.None;
            }

            // The bounds check also covers a selected index that no longer exists in the list.
            if (nextIdx != -1 && nextIdx < Items.Count)
            {
                Items[nextIdx].Status = PlayStatus.Playing;

                // Tìm index tiếp theo (để dán NEXT)
                int nextNext = (nextIdx + 1) % Items.Count;
                // The mark goes on the following list position, wrapping at the end; with one item
                // nextNext equals nextIdx and nothing is marked.
                if (nextNext != nextIdx)
                {
                    Items[nextNext].Status = PlayStatus.Next;
                }

                return Items[nextIdx];
            }
            // Past the end without looping, every item is left None.
            return null;
        }

        public PlaylistItem? GetPrev()
        {
            if (Items.Count == 0) return null;
            int currentIdx = Items.IndexOf(Items.FirstOrDefault(i => i.Status == PlayStatus.Playing));

            // Clear old status
            foreach (var item in Items) item.Status = PlayStatus.None;

            // Steps back one position with wrap-around, whatever Mode and IsLooping are, e.g.
            // playing 0 of 3 items gives 2.
            int prevIdx = (currentIdx - 1 + Items.Count) % Items.Count;
            Items[prevIdx].Status = PlayStatus.Playing;

            // tìm index tiếp theo để dán NEXT
            int nextNext = (prevIdx + 1) % Items.Count;
            if (nextNext != prevIdx)
                Items[nextNext].Status = PlayStatus.Next;

            return Items[prevIdx];
        }

        public void Clear() { Items.Clear(); _currentIndex = -1; }
        /// <summary>
        /// Out-of-range indexes are ignored and the stored index keeps its value.
        /// </summary>
        public void SetCurrent(int index) { if (index >= 0 && index < Items.Count) _currentIndex = index; }
    }
}
