/*
 * Runs the playout transport and playlist editing for the main form: playing the next or previous
 * item, stopping, muting NDI audio and toggling local monitoring, and duplicating, removing,
 * copying and reordering rows across several playlist managers. Each PlaylistItem's Status records
 * its role. SetSystemNext clears Next in every manager before marking one item, and PlayNext looks
 * for that marker before asking the active manager for its own next item. A UI timer polls the
 * media player to update time labels, audio meters, the progress bar, graphics output and the
 * end-of-playlist total, and it calls PlayNext once an out point is passed. StopItem stops the
 * players on a worker thread, fills and sends the output buffers while holding _lock, and sends
 * status and label resets back to the UI thread.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using NewTek;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Colours a toggle by its checked state: accent background with black text when checked,
        /// button colour with white text otherwise. A ButtonBase that is neither a RadioButton nor
        /// a CheckBox always gets the unchecked look.
        /// </summary>
        private void UpdateToggleColor(ButtonBase control)
        {
            bool isActive = false;
            if (control is RadioButton rb) isActive = rb.Checked;
            else if (control is CheckBox cb) isActive = cb.Checked;

            control.BackColor = isActive ? _accentColor : _buttonColor;
            control.ForeColor = isActive ? Color.Black : Color.White;
        }


        /// <summary>
        /// A Next marker wins over the active manager's ordering. Managers are searched in list
        /// order, so the first marked item found in any playlist plays, even if it is not in the
        /// active one. Only when no item is marked does the active manager's GetNext choose, and
        /// StopItem runs when that returns null.
        /// </summary>
        private void PlayNext()
        {
            PlaylistItem next = null;
            foreach (var manager in _playlistManagers)
            {
                next = manager.Items.FirstOrDefault(i => i.Status == PlayStatus.Next);
                if (next != null) break;
            }

            if (next != null)
            {
                PlayItem(next);
                return;
            }

            var m = ActiveManager;
            if (m == null) return;

            // Snapshot Current Selection Before Manager Switches
            int[]? rowsBeforeMove = null;
            if (ActiveGrid != null && ActiveGrid.SelectedRows.Count > 0)
            {
                // Row indices are sorted ascending, so a selection made in the order 5, 2, 3
                // reaches GetNext as [2, 3, 5].
                rowsBeforeMove = ActiveGrid.SelectedRows.Cast<DataGridViewRow>()
                                                       .Select(r => r.Index)
                                                       .OrderBy(i => i)
                                                       .ToArray();
            }

            PlaylistItem? next2 = m.GetNext(rowsBeforeMove);

            if (next2 != null)
            {
                PlayItem(next2);
            }
            else
            {
                StopItem();
            }
        }

        /// <summary>
        /// Steps back through the active manager only. The Next markers are not consulted, and a
        /// null result, or no active manager, does nothing.
        /// </summary>
        private void PlayPrev()
        {
            PlaylistItem? prev = ActiveManager?.GetPrev();
            if (prev != null)
                PlayItem(prev);
        }

        // Mute NDI button
        private void btnMuteNDI_Click(object sender, EventArgs e)
        {
            // The mute flag is flipped before the UI refresh and the volume update so that both
            // read the new state.
            _ndiMuted = !_ndiMuted;
            RefreshMuteUI();
            UpdateNDIVolume();
            AddLog(_ndiMuted ? "NDI AUDIO: MUTED" : "NDI AUDIO: LIVE", _ndiMuted ? Color.Red : Color.LimeGreen);
        }


        // Mon toggles local Monitoring
        private void btnMonNDI_Click(object sender, EventArgs e)
        {
            ToggleMonitorState();
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it queues itself with BeginInvoke and
        /// returns at once, so the toggle happens later on the UI thread.
        /// </summary>
        private void ToggleMonitorState()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ToggleMonitorState));
                return;
            }

            // NDI monitoring and main monitoring are always set to the same value here, so one
            // button turns both on or off.
            _isMonitoringNDI = !_isMonitoringNDI;
            _isMonitoringMain = _isMonitoringNDI;

            UpdateLocalVolume();
            UpdateNDIVolume();
            RefreshMuteUI();

            string logMsg = _isMonitoringNDI ? "MONITORING ON" : "MONITORING OFF";
            AddLog(logMsg, _isMonitoringNDI ? Color.LimeGreen : Color.FromArgb(48, 159, 242));
            ShowMacroNotification(logMsg);
        }

        /// <summary>
        /// Uses Invoke rather than BeginInvoke, so a caller on another thread waits until the
        /// colours and meters are updated.
        /// </summary>
        private void RefreshMuteUI()
        {
            if (InvokeRequired) { Invoke(new Action(RefreshMuteUI)); return; }

            // NDI Mute Button (S) - Red if muted
            btnMuteNDI.BackColor = _ndiMuted ? Color.DarkRed : _buttonColor;

            // NDI Monitor Button (M) - Red if muted, Cyan if monitoring, Gray if off
            if (_isMutedMain) btnMonNDI.BackColor = Color.DarkRed;
            else btnMonNDI.BackColor = _isMonitoringNDI ? _accentColor : Color.FromArgb(60, 60, 60);

            // Each meter is null-checked on its own, so one can be missing without blocking
            // updates to the other.
            if (audioMeterNDIL != null)
            {
                audioMeterNDIL.IsMuted = _ndiMuted;
                audioMeterNDIL.IsMonitoring = _isMonitoringNDI;
            }
            if (audioMeterNDIR != null)
            {
                audioMeterNDIR.IsMuted = _ndiMuted;
                audioMeterNDIR.IsMonitoring = _isMonitoringNDI;
            }
        }


        /// <summary>
        /// CreatePlaylistIcon returns the same PictureBox it is given, so these assignments keep
        /// the existing controls and only load their images and wire hover handlers.
        /// </summary>
        private void InitializePlaylistIcons()
        {
            picAdd = CreatePlaylistIcon(picAdd, "PlusIconB.png", "Add File");
            picImportFolder = CreatePlaylistIcon(picImportFolder, "FolderIcon.png", "Import Folder");
            picNewPlaylist = CreatePlaylistIcon(picNewPlaylist, "PageIcon.png", "New Tab");
            picClear = CreatePlaylistIcon(picClear, "CloseIcon.png", "Clear List");

            // Re-apply Hover Effects for Mute/Mon buttons
            Control[] toggleBtns = { btnMuteNDI, btnMonNDI };
            foreach (var b in toggleBtns)
            {
                if (b != null)
                {
                    b.MouseEnter += TransportPic_MouseEnter;
                    b.MouseLeave += TransportPic_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Looks for the image first in Resources under the executable's folder, then in Resources
        /// three directories above it. If neither file exists, the box gets the plain button colour
        /// instead of an image. The hover handlers are attached either way.
        /// </summary>
        private PictureBox CreatePlaylistIcon(PictureBox pic, string filename, string tooltip)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string fullPath = Path.Combine(path, "Resources", filename);

            if (!File.Exists(fullPath))
            {
                fullPath = Path.GetFullPath(Path.Combine(path, "..", "..", "..", "Resources", filename));
            }

            if (File.Exists(fullPath))
            {
                // Image.FromFile keeps the file open for as long as the Image exists.
                pic.Image = Image.FromFile(fullPath);
            }
            else
            {
                pic.BackColor = _buttonColor;
            }

            pic.MouseEnter += TransportPic_MouseEnter;
            pic.MouseLeave += TransportPic_MouseLeave;
            return pic;
        }

        // Unified playlist button handlers

        private async void btnNewPlaylist_Click(object sender, EventArgs e)
        {
            // The name comes from the current count, so with three playlists the new one is
            // "Playlist 4". Saving waits until AddNewPlaylist has finished.
            await AddNewPlaylist($"Playlist {_playlistManagers.Count + 1}", null);
            SavePlaylists();
        }

        /// <summary>
        /// Works on the manager stored in the grid's Tag, not on ActiveManager. Each selected item
        /// gets a copy inserted directly below it.
        /// </summary>
        private void DuplicateSelectedItem(DataGridView grid)
        {
            if (grid.SelectedRows.Count > 0)
            {
                // 1. Find where THIS grid actually stores its data
                PlaylistManager? sourceManager = grid.Tag as PlaylistManager;
                if (sourceManager == null) return;

                // 2. Get the data objects from the rows currently selected in the VISIBLE grid
                var selectedItems = new List<PlaylistItem>();
                // Items are collected before any insert, because inserting into the manager
                // changes the grid's rows while the selection is being read.
                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    if (row.DataBoundItem is PlaylistItem item)
                    {
                        selectedItems.Add(item);
                    }
                }

                // 3. Loop through the items and duplicate them
                foreach (var sourceItem in selectedItems)
                {
                    // Only the fields listed are copied, and everything else, including Status,
                    // keeps the new object's default. The thumbnail is cloned into a new Bitmap so
                    // each copy owns its own image.
                    var newItem = new PlaylistItem
                    {
                        FilePath = sourceItem.FilePath,
                        Title = sourceItem.Title,
                        Duration = sourceItem.Duration,
                        Format = sourceItem.Format,
                        Thumbnail = sourceItem.Thumbnail != null ? new Bitmap(sourceItem.Thumbnail) : null
                    };

                    // 4. Insert it into the playlist manager right below the original
                    int originalIndex = sourceManager.Items.IndexOf(sourceItem);
                    // The position is looked up again for every item, because earlier inserts
                    // shift later indices. For [A, B, C] with A and C selected, the result is [A,
                    // A', B, C, C'].
                    sourceManager.Items.Insert(originalIndex + 1, newItem);
                }

                SavePlaylists();
                UpdatePlaylistTimes();
                RefreshNextItemIndicator();
            }
        }
        /// <summary>
        /// Removes items by reference from the manager in the grid's Tag. Grids with no manager in
        /// their Tag are ignored.
        /// </summary>
        private void RemoveSelectedItem(DataGridView grid)
        {
            if (grid.SelectedRows.Count > 0)
            {
                PlaylistManager? sourceManager = grid.Tag as PlaylistManager;
                if (sourceManager == null) return;

                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    if (row.DataBoundItem is PlaylistItem item)
                    {
                        sourceManager.Items.Remove(item);
                    }
                }

                SavePlaylists();
                RefreshNextItemIndicator();
            }
        }
        /// <summary>
        /// Rebuilds the "copy to" submenu each time the menu opens, with one entry per manager
        /// other than the grid's own, so renamed or new playlists show up.
        /// </summary>
        private void PopulateCopyMenu(ToolStripMenuItem? copyMenu, DataGridView grid)
        {
            if (copyMenu == null || grid == null) return;

            copyMenu.DropDownItems.Clear();
            var sourceManager = grid.Tag as PlaylistManager;

            foreach (var targetManager in _playlistManagers)
            {
                if (targetManager == sourceManager) continue;

                var subItem = new ToolStripMenuItem(targetManager.Name);
                // Each foreach iteration has its own targetManager variable, so every submenu
                // entry copies to its own playlist.
                subItem.Click += (s, e) => CopySelectedTo(grid, targetManager);
                copyMenu.DropDownItems.Add(subItem);
            }
        }

        /// <summary>
        /// Menu actions use ActiveGrid, so the copy targets are built from the grid the user is
        /// currently viewing.
        /// </summary>
        private void gridContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ActiveGrid == null) return;
            PopulateCopyMenu(copyToToolStripMenuItem, ActiveGrid);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e) => RemoveSelectedItem(ActiveGrid);

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e) => DuplicateSelectedItem(ActiveGrid);

        private void openExplorerToolStripMenuItem_Click(object sender, EventArgs e) => FindInExplorer();

        /// <summary>
        /// Moves the selected rows in the active playlist to just below the Playing item and marks
        /// the first of them as Next. Without a Playing item the index is -1 and the rows go to the
        /// top.
        /// </summary>
        private void addToNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var g = ActiveGrid;
            var mgr = ActiveManager;
            if (g == null || mgr == null || g.SelectedRows.Count == 0) return;

            // Rows whose bound object is not a PlaylistItem are dropped, so the count can reach
            // zero even with rows selected.
            var selectedItems = g.SelectedRows.Cast<DataGridViewRow>()
                                              .Select(r => r.DataBoundItem as PlaylistItem)
                                              .Where(i => i != null)
                                              .ToList();

            if (selectedItems.Count == 0) return;

            // 1. RECALCULATE INSERT POINT: Must be inside this method to stay updated with TAKE
            int currentPlayingIndex = mgr.Items.IndexOf(mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing));
            int insertAt = currentPlayingIndex + 1;

            // 2. Clear old "Next" markers
            foreach (var item in mgr.Items) if (item.Status == PlayStatus.Next) item.Status = PlayStatus.None;

            // 3. Insert items and set indicator
            for (int i = 0; i < selectedItems.Count; i++)
            {
                var item = selectedItems[i];
                int currentIndex = mgr.Items.IndexOf(item);
                // Each item is removed and reinserted. Example: [A, B(Playing), C, D, E] with E
                // selected gives insertAt 2, E's index 4 is not below it, and the list becomes [A,
                // B, E, C, D]. With A selected instead, removing index 0 lowers insertAt to 1,
                // giving [B, A, C, D, E].
                mgr.Items.RemoveAt(currentIndex);

                // Adjust insertion point if we removed an item BEFORE the current play point
                if (currentIndex < insertAt) insertAt--;

                // After a removal, insertAt can equal the count when the Playing item is last, so
                // Add is used there instead of Insert.
                if (insertAt >= mgr.Items.Count)
                    mgr.Items.Add(item);
                else
                    mgr.Items.Insert(insertAt, item);

                // 4. IMMEDIATE FEEDBACK: Set the first item's status so Tally lights up
                if (i == 0) SetSystemNext(item);

                // Next item in Shift+click selection goes after the one we just placed
                insertAt++;
            }

            SavePlaylists();
            UpdatePlaylistTimes();
            // Refresh redraws the grid because the status and order changes above do not repaint
            // it.
            g.Refresh(); // Force UI update
            RefreshTransportTally(); // Ensure the tiny window lights up
        }

        // Helper to ensure only one "Next" exists
        private void ClearSystemNext()
        {
            foreach (var mgr in _playlistManagers)
            {
                foreach (var item in mgr.Items)
                    if (item.Status == PlayStatus.Next) item.Status = PlayStatus.None;
            }
        }

        /// <summary>
        /// A null item only clears the markers, and the tally is refreshed in both cases.
        /// </summary>
        private void SetSystemNext(PlaylistItem item)
        {
            ClearSystemNext();
            if (item != null) item.Status = PlayStatus.Next;
            RefreshTransportTally();
        }

        /// <summary>
        /// Only the first selected row is used. The path is quoted so that spaces survive, and
        /// explorer's /select argument opens the folder with that file highlighted.
        /// </summary>
        private void FindInExplorer()
        {
            if (ActiveGrid == null || ActiveGrid.SelectedRows.Count == 0) return;

            if (ActiveGrid.SelectedRows[0].DataBoundItem is PlaylistItem item && !string.IsNullOrEmpty(item.FilePath))
            {
                // Only run "explorer /select,file" if the file actually exists there.
                if (System.IO.File.Exists(item.FilePath))
                {
                    try
                    {
                        Process.Start("explorer.exe", "/select,\"" + item.FilePath + "\"");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Could not open explorer: " + ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("File not found on disk: " + item.FilePath);
                }
            }
        }
        /// <summary>
        /// Appends clones of the selected rows to the end of the target playlist in grid order,
        /// then shows the target.
        /// </summary>
        private void CopySelectedTo(DataGridView grid, PlaylistManager target)
        {
            if (grid.SelectedRows.Count > 0 && grid.Tag is PlaylistManager sourceManager)
            {
                // 1. Get the raw data objects from the selected rows
                var selectedData = new List<PlaylistItem>();
                // Rows are ordered by index because SelectedRows is not guaranteed to be in
                // display order.
                foreach (DataGridViewRow row in grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
                {
                    if (row.DataBoundItem is PlaylistItem item)
                    {
                        selectedData.Add(item);
                    }
                }

                // 2. Add to target
                foreach (var item in selectedData)
                {
                    // Unlike DuplicateSelectedItem, the clone shares the original Thumbnail object
                    // rather than copying the bitmap, and Status keeps its default.
                    var clone = new PlaylistItem
                    {
                        FilePath = item.FilePath,
                        FileName = item.FileName,
                        Title = item.Title,
                        Duration = item.Duration,
                        Format = item.Format,
                        Thumbnail = item.Thumbnail
                    };
                    target.Items.Add(clone);
                }

                SavePlaylists();
                RefreshNextItemIndicator();
                // The view switches only if the target is still in _playlistManagers.
                foreach (var mgr in _playlistManagers)
                {
                    if (mgr == target)
                    {
                        SwitchToPlaylist(mgr);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Logs at once on the UI thread and does the rest on a pool thread so the click returns
        /// without waiting for the players to stop.
        /// </summary>
        private unsafe void StopItem()
        {
            // 1. Provide immediate visual feedback
            AddLog("STOPPED", Color.FromArgb(255, 50, 50));

            // 2. Move the heavy player work to a background thread immediately
            Task.Run(() =>
            {
                try
                {
                    // Kill playback immediately in the background
                    _mediaPlayer?.Stop();
                    if (_monitorPlayer != null) _monitorPlayer.Stop();

                    // 3. Update System Rundown statuses on the UI thread
                    BeginInvoke(new Action(() =>
                    {
                        foreach (var mgr in _playlistManagers)
                        {
                            foreach (var item in mgr.Items)
                            {
                                // Only Playing and Next are reset. Other statuses stay.
                                if (item.Status == PlayStatus.Playing || item.Status == PlayStatus.Next)
                                    item.Status = PlayStatus.None;
                            }
                        }
                        RefreshTransportTally();
                        _lastLoadedItem = null; // Prevent accidental reloads
                    }));

                    // The buffer writes and sends happen while holding _lock, so any other code
                    // locking the same object waits until the frame is filled and sent.
                    lock (_lock)
                    {
                        // Clear main NDI/Monitor buffer
                        if (_videoBuffer != IntPtr.Zero)
                        {
                            uint* ptr = (uint*)_videoBuffer;
                            uint blackYUYV = 0x10801080;
                            // The frame is _width*_height*2 bytes, written four bytes at a time.
                            // At 1920x1080 that is 4,147,200 bytes, or 1,036,800 uint writes. The
                            // stride passed to SendFrame is _width*2, matching the two bytes per
                            // pixel.
                            int count = (_width * _height * 2) / 4;
                            for (int i = 0; i < count; i++) ptr[i] = blackYUYV;

                            // The filled buffer is sent only when playout is licensed and the NDI
                            // manager reports itself available. Otherwise it is just overwritten
                            // locally.
                            if (_isPlayoutLicensed && _ndiManager != null && _ndiManager.IsAvailable)
                            {
                                _ndiManager.SendFrame(_width, _height, _videoBuffer, _width * 2, _fpsN, _fpsD, _isInterlaced, NDIlib.FourCC_type_e.FourCC_type_UYVY);
                            }
                        }

                        // Clear Reference NDI buffer
                        if (_isPlayoutLicensed && _ndiRefOutput != null && _refVideoBuffer != IntPtr.Zero)
                        {
                            uint* rPtr = (uint*)_refVideoBuffer;
                            uint blackRef = 0x10801080;
                            int count = (_width * _height * 2) / 4;
                            for (int i = 0; i < count; i++) rPtr[i] = blackRef;

                            _ndiRefOutput.SendFrame(_width, _height, _refVideoBuffer, _width * 2, NDIlib.FourCC_type_e.FourCC_type_UYVY);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in stopping or sending is logged, and the UI cleanup below still
                    // runs because it comes after the try/catch.
                    LogOperationalError("Stop failed", ex);
                }

                // 4. Final UI Cleanup (Wake main thread only for these small tasks)
                BeginInvoke(new Action(() =>
                {
                    // The preview bitmap is cleared in place and then invalidated so the control
                    // repaints it.
                    if (_previewBitmap != null)
                    {
                        using (Graphics g = Graphics.FromImage(_previewBitmap))
                        {
                            g.Clear(Color.Black);
                        }
                        picPreview.Invalidate();
                    }

                    lblElapsed.Text = "00:00:00";
                    lblRemaining.Text = "00:00:00";
                    // The graphics output gets a zero time and an empty title, matching the
                    // labels.
                    SendGfxUpdate("00:00:00", "");

                    if (progressBar1 != null) progressBar1.Value = 0;
                    lblCurFile.Text = "STOPPED";

                    if (ActiveGrid != null) ActiveGrid.Refresh();
                }));
            });
        }
        /// <summary>
        /// Called repeatedly on the UI thread. It updates the meters first, then, only while the
        /// player is playing or paused, the time displays, graphics, progress bar and playlist
        /// total.
        /// </summary>
        private void uiTimer_Tick(object sender, EventArgs e)
        {
            if (audioMeterNDIL != null)
            {
                // Peaks are scaled by 100 for the meters, so a stored peak of 0.5 shows as 50.
                audioMeterNDIL.Value = _currentPeakNDIL * 100f;
                audioMeterNDIL.Refresh();
            }
            if (audioMeterNDIR != null)
            {
                audioMeterNDIR.Value = _currentPeakNDIR * 100f;
                audioMeterNDIR.Refresh();
            }

            // Each tick keeps 92% of the peak, so with no new audio a peak falls to about 43%
            // after ten ticks (0.92^10 ≈ 0.434).
            _currentPeakNDIL *= 0.92f;
            _currentPeakNDIR *= 0.92f;

            if (_mediaPlayer != null && (_mediaPlayer.IsPlaying || _mediaPlayer.State == LibVLCSharp.Shared.VLCState.Paused))
            {
                // The Playing item is searched across all managers, not just the active one.
                var activeItem = _playlistManagers.SelectMany(mgr => mgr.Items).FirstOrDefault(i => i.Status == PlayStatus.Playing);

                long currentMs = _mediaPlayer.Time;
                // Respect the Out Point if it exists
                long totalMs = (activeItem != null && activeItem.OutPoint > 0) ? activeItem.OutPoint : _mediaPlayer.Length;

                // Once the out point is reached, PlayNext is queued and the rest of this tick is
                // skipped, so the labels do not show times past the out point.
                if (activeItem != null && activeItem.OutPoint > 0 && currentMs >= activeItem.OutPoint)
                {
                    BeginInvoke(new Action(PlayNext));
                    return;
                }

                long elapsedSec = currentMs / 1000;
                long totalSec = totalMs / 1000;
                // Whole seconds. At 30,500 ms with an OutPoint of 90,000 ms, elapsed is 30, total
                // is 90 and remaining is 60.
                long remainingSec = totalSec - elapsedSec;

                if (elapsedSec >= 0 && !_isDraggingProgressBar)
                {
                    lblElapsed.Text = FormatTime(elapsedSec);
                }

                // Only update the countdown and GFX while the progress bar is not being dragged
                if (remainingSec >= 0 && !_isDraggingProgressBar)
                {
                    // Update the text on the screen
                    string newCountdown = FormatCountdown(remainingSec);
                    lblRemaining.Text = newCountdown;

                    // GFX LOGIC: 
                    // A) Check if the time string has changed (Standard Countdown)
                    // B) OR Check if the playing item has changed (Manual Jump/Preview)
                    int currentIndex = ActiveManager?.Items.IndexOf(activeItem) ?? -1;

                    // Graphics are sent only when the countdown text or the playing index changes,
                    // not on every tick. The exact string shown on screen is passed along.
                    if (newCountdown != _lastGfxSentTime || currentIndex != _lastGfxSentIndex)
                    {
                        // Pass the string we just generated so they perfectly match
                        SendGfxUpdate(newCountdown, activeItem?.Title ?? "UNKNOWN CLIP");

                        // Update trackers
                        _lastGfxSentTime = newCountdown;
                        _lastGfxSentIndex = currentIndex;
                    }
                }

                if (totalSec > 0 && progressBar1 != null && !_isDraggingProgressBar)
                {
                    progressBar1.Maximum = 10000;
                    // The bar position uses the full media length, not the out point. For 30,000
                    // ms of 120,000 ms the value is 2500 of 10,000. Math.Max(1, …) avoids division
                    // by zero, and the clamp keeps the value in range.
                    progressBar1.Value = Math.Clamp((int)(((double)currentMs / Math.Max(1, _mediaPlayer.Length)) * 10000), 0, 10000);
                    progressBar1.RemainingSeconds = (totalMs - currentMs) / 1000f;
                    if (_mediaPlayer.Length > 0 && activeItem != null)
                    {
                        // The in and out points are drawn as fractions of the full length. An
                        // OutPoint of 0 gives 0.
                        progressBar1.InPointPct = (float)((double)activeItem.InPoint / _mediaPlayer.Length);
                        progressBar1.OutPointPct = (float)((double)activeItem.OutPoint / _mediaPlayer.Length);
                        progressBar1.Invalidate();
                    }
                }

                // Calculate End of Playlist - ONLY for the items PHYSICALLY BELOW the item that is TAKEN
                if (ActiveManager != null)
                {
                    // The total starts from the current clip's remaining seconds, with negatives
                    // treated as zero. Each row below the Playing row then adds its parsed
                    // Duration, so 60 s left plus 00:02:00 and 00:01:30 gives 00:04:30.
                    TimeSpan totalRemaining = TimeSpan.FromSeconds(remainingSec >= 0 ? remainingSec : 0);

                    // 1. Find the index of the currently PLAYING item
                    int playingIndex = ActiveManager.Items.IndexOf(ActiveManager.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing));

                    if (playingIndex != -1)
                    {
                        // 2. Iterate through the rundown BELOW that index
                        for (int i = playingIndex + 1; i < ActiveManager.Items.Count; i++)
                        {
                            // We add them up REGARDLESS of whether they are 'None', 'Set', or 'Next'
                            // because they WILL play after the current one in this manager.
                            totalRemaining += ParseDuration(ActiveManager.Items[i].Duration);
                        }
                    }
                    // The hh custom specifier shows only the hours part of a TimeSpan, so totals
                    // of a day or more lose the days.
                    lblPlaylistRemaining.Text = $"EOP: {totalRemaining:hh\\:mm\\:ss}";
                }
                if (_activeControl != null && activeItem != null)
                {
                    _activeControl.PlaybackTime = currentMs;

                    int rowIdx = ActiveManager?.Items.IndexOf(activeItem) ?? -1;
                    // The row index comes from the manager's list and is checked against the
                    // grid's RowCount before use.
                    if (rowIdx >= 0 && rowIdx < ActiveGrid.RowCount)
                    {
                        // Use InvalidateRow instead of Refresh/Invalidate to stop the white flicker
                        ActiveGrid.InvalidateRow(rowIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the Next marker from the Playing item in the active playlist. It returns
        /// without changes when nothing there is playing.
        /// </summary>
        private void RefreshNextItemIndicator()
        {
            var m = ActiveManager;
            if (m == null) return;

            var playingItem = m.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
            if (playingItem == null) return;

            // 1. Clear all statuses
            foreach (var item in m.Items)
                if (item.Status == PlayStatus.Next) item.Status = PlayStatus.None;

            int currentPlayingIndex = m.Items.IndexOf(playingItem);

            // 2. Determine Next based on mode
            if (m.Mode == PlayMode.Selected && ActiveGrid != null)
            {
                // In Selected mode the next row is the one after the Playing row in the sorted
                // selection. With rows [2, 5, 7], Playing 5 gives 7. Playing 7, or a Playing row
                // outside the selection, gives 2 only if the playlist loops. Grid row indices are
                // used as item indices.
                int[] rows = ActiveGrid.SelectedRows.Cast<DataGridViewRow>()
                                                   .Select(r => r.Index)
                                                   .OrderBy(i => i)
                                                   .ToArray();

                int posInSelection = Array.IndexOf(rows, currentPlayingIndex);
                if (posInSelection != -1 && posInSelection < rows.Length - 1)
                {
                    SetSystemNext(m.Items[rows[posInSelection + 1]]);
                }
                else if (m.IsLooping && rows.Length > 0)
                {
                    SetSystemNext(m.Items[rows[0]]);
                }
            }
            else if (m.Mode == PlayMode.All)
            {
                // In All mode the next item is the following row, and after the last row it wraps
                // to row 0 only when looping. Otherwise no item is left marked as Next.
                if (currentPlayingIndex != -1 && currentPlayingIndex + 1 < m.Items.Count)
                {
                    SetSystemNext(m.Items[currentPlayingIndex + 1]);
                }
                else if (m.IsLooping && m.Items.Count > 0)
                {
                    SetSystemNext(m.Items[0]);
                }
            }

            if (ActiveGrid != null) ActiveGrid.Refresh();
            RefreshTransportTally();
            UpdateUpNextDisplay();
        }

        private void WatchFoldersMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a modal editor for _watchFolders. Edits stay in the grid until SAVE & APPLY,
            // so closing the dialog any other way discards them.
            Form dialog = new Form { Width = 600, Height = 450, Text = "Watch Folders Configuration", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, BackColor = _backColor, ForeColor = _textColor };

            AddBrandedHeader(dialog, "Watch Folders");

            var grid = new DataGridView
            {
                Location = new Point(0, 50),
                Width = 600,
                Height = 300,
                BackgroundColor = Color.FromArgb(40, 40, 40),
                ForeColor = Color.White,
                BorderStyle = BorderStyle.None,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                EnableHeadersVisualStyles = false,
                RowHeadersVisible = false,
                AllowUserToAddRows = false
            };

            grid.DefaultCellStyle.BackColor = Color.FromArgb(45, 45, 45);
            grid.DefaultCellStyle.ForeColor = Color.White;
            grid.DefaultCellStyle.SelectionBackColor = _accentColor;
            grid.DefaultCellStyle.SelectionForeColor = Color.Black;
            grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
            grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            grid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            grid.GridColor = Color.FromArgb(60, 60, 60);

            grid.Columns.Add("Path", "Folder Path");
            grid.Columns.Add("Playlist", "Target Playlist");

            foreach (var wf in _watchFolders)
            {
                grid.Rows.Add(wf.Path, wf.TargetPlaylistName);
            }

            var btnAdd = new Button { Text = "ADD FOLDER", Top = 370, Left = 20, Width = 120, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(60, 60, 60), ForeColor = Color.White, Font = new Font("Segoe UI", 8, FontStyle.Bold) };
            btnAdd.Click += (s, ev) =>
            {
                using (var fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        // A new row is assigned to the active playlist's name, or to "Default"
                        // when there is no active manager.
                        string currentList = ActiveManager?.Name ?? "Default";
                        grid.Rows.Add(fbd.SelectedPath, currentList);
                    }
                }
            };

            var btnSave = new Button { Text = "SAVE & APPLY", Top = 370, Left = 460, Width = 120, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.Black, Font = new Font("Segoe UI", 8, FontStyle.Bold) };
            btnSave.Click += (s, ev) => {
                // The list is rebuilt from scratch. Rows with an empty path or playlist cell are
                // dropped, and the result is saved before the watchers are rebuilt from it.
                _watchFolders.Clear();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (row.Cells[0].Value != null && row.Cells[1].Value != null)
                    {
                        _watchFolders.Add(new WatchFolder
                        {
                            Path = row.Cells[0].Value.ToString()!,
                            TargetPlaylistName = row.Cells[1].Value.ToString()!
                        });
                    }
                }
                SaveWatchFolders();
                InitializeWatchers();
                dialog.Close();
            };

            Panel accentPanel = new Panel
            {
                Dock = DockStyle.Top,
                Height = 3,
                BackColor = _accentColor
            };

            dialog.Controls.Add(grid);
            dialog.Controls.Add(btnAdd);
            dialog.Controls.Add(btnSave);
            // The 3-pixel accent strip is docked to the top edge of the dialog.
            dialog.Controls.Add(accentPanel);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Starts the server in _streamlabsServer once. If it is null, nothing happens. If it is
        /// already running, the port is logged and handlers are not attached again. A start failure
        /// goes to both the on-screen log and the operational log, with the server's LastError.
        /// </summary>
        private void StartStreamlabsServer()
        {
            if (_streamlabsServer == null) return;
            if (_streamlabsServer.IsRunning)
            {
                AddLog($"STREAMLABS MACRO SERVER ALREADY ACTIVE: Port {_streamlabsServer.Port}", Color.Gray);
                return;
            }

            // Handlers are attached before Start so that no macro can arrive before they exist.
            // The label uses the configured port, while the log lines use the server's own Port.
            AttachMacroHandlers(_streamlabsServer, $"STREAMLABS ({_commsConfig.StreamlabsPort})");

            if (_streamlabsServer.Start())
            {
                AddLog($"STREAMLABS MACRO SERVER ACTIVE: Port {_streamlabsServer.Port}", Color.LimeGreen);
            }
            else
            {
                string message = $"Streamlabs macro server failed on port {_streamlabsServer.Port}: {_streamlabsServer.LastError}";
                AddLog("ERROR: " + message, Color.Red);
                LogOperationalMessage(message);
            }
        }

        /// <summary>
        /// Same sequence as StartStreamlabsServer, but for _macroServer: return if it is null, log
        /// and return if it is running, otherwise attach handlers, start it, and log the result.
        /// </summary>
        private void StartMacroServer()
        {
            if (_macroServer == null) return;
            if (_macroServer.IsRunning)
            {
                AddLog($"REMOTE-D6 MACRO SERVER ALREADY ACTIVE: Port {_macroServer.Port}", System.Drawing.Color.Gray);
                return;
            }

            AttachMacroHandlers(_macroServer, $"REMOTE-D6 ({_commsConfig.MacroPort})");

            if (_macroServer.Start())
            {
                AddLog($"REMOTE-D6 MACRO SERVER ACTIVE: Port {_macroServer.Port}", System.Drawing.Color.LimeGreen);
            }
            else
            {
                string message = $"Remote-D6 macro server failed on port {_macroServer.Port}: {_macroServer.LastError}";
                AddLog("ERROR: " + message, System.Drawing.Color.Red);
                LogOperationalMessage(message);
            }
        }
    }
}
