/*
 * Keeps playlists on disk and turns media callbacks into audio and video output. On load,
 * playlists are rebuilt from a JSON list, and any clips with no known length are probed in the
 * background. Each save serialises the playlist tabs on the calling thread. It then hands the text
 * to one background writer through `_playlistSaveLock`, and that writer writes it as a temp file
 * with a `.bak` copy. The audio callback splits 16-bit stereo into a local monitor mix and an NDI
 * feed. The video callbacks share one UYVY buffer under `_lock`: it goes to NDI on every frame and
 * is converted into the preview bitmap on every other frame. Button handlers, thumbnail extraction
 * through ffmpeg and the playlist time labels sit alongside.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using LibVLCSharp.Shared;
using NewTek;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using LibVLCSharp.WinForms;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds every playlist from `_savePath`. If the file is missing, holds a null or empty
        /// list, or fails to read or parse, the method falls through and creates a single playlist
        /// called "Playlist 1".
        /// </summary>
        private async Task LoadPlaylists()
        {
            // The lists are cleared first so playlists from an earlier load do not stay beside the
            // rebuilt ones.
            _playlistManagers.Clear();
            _activeManager = null;
            
            if (File.Exists(_savePath))
            {
                try
                {
                    var json = File.ReadAllText(_savePath);
                    var saveData = JsonConvert.DeserializeObject<List<PlaylistSaveData>>(json);
                    if (saveData != null && saveData.Count > 0)
                    {
                        foreach (var pl in saveData)
                        {
                            // No file list is passed, so the playlist starts empty and the saved
                            // items are added one by one below, keeping their in and out points.
                            var manager = await AddNewPlaylist(pl.Name, null);
                            if (pl.Items != null)
                            {
                                foreach (var it in pl.Items)
                                {
                                    // Title and Format come from the path rather than the save
                                    // data; for "clip.mp4", Title is "clip" and Format is "MP4".
                                    var newItem = new PlaylistItem
                                    {
                                        FilePath = it.FilePath,
                                        InPoint = it.InPoint,
                                        OutPoint = it.OutPoint,
                                        Title = Path.GetFileNameWithoutExtension(it.FilePath),
                                        Duration = it.Duration,
                                        TotalDuration = it.TotalDuration,
                                        Format = Path.GetExtension(it.FilePath).Replace(".", "").ToUpper()
                                    };
                                    
                                    // A length of zero means it was never probed. LibVLC parses
                                    // the file on a pool thread, then sets TotalDuration, and also
                                    // OutPoint if that is still zero. Duration below is computed
                                    // from the OutPoint as it stands at that moment, and this task
                                    // does not recompute it. Probe errors are swallowed.
                                    if (newItem.TotalDuration == 0)
                                    {
                                        _ = Task.Run(() => {
                                            try {
                                                using (var m = new Media(_libVLC!, newItem.FilePath, FromType.FromPath)) {
                                                    m.Parse().Wait();
                                                    newItem.TotalDuration = m.Duration;
                                                    if (newItem.OutPoint == 0) newItem.OutPoint = m.Duration;
                                                }
                                            } catch { }
                                        });
                                    }
                                    
                                    // The active length is out minus in, floored at zero. For
                                    // example, in 5000 ms and out 65000 ms gives 60000 ms, shown
                                    // as "00:01:00".
                                    long active = newItem.OutPoint > newItem.InPoint ? newItem.OutPoint - newItem.InPoint : 0;
                                    newItem.Duration = TimeSpan.FromMilliseconds(active).ToString(@"hh\:mm\:ss");
                                    
                                    manager.Items.Add(newItem);
                                    // Thumbnails are started without awaiting, against the active
                                    // grid, so loading is not held up by ffmpeg.
                                    _ = GenerateThumbnail(newItem, ActiveGrid!);
                                }
                                // Start times are recomputed once, after every item of the
                                // playlist has been added.
                                manager.UpdateStartTimes();
                            }
                        }

                        if (_playlistManagers.Count > 0)
                        {
                            // The first restored playlist becomes the active one.
                            SwitchToPlaylist(_playlistManagers[0]);
                        }
                        // Returning here skips the default "Playlist 1" below, which is only
                        // reached when nothing was restored.
                        return;
                    }
                }
                catch (Exception ex) { LogOperationalError("Playlist load failed", ex); }
            }
            await AddNewPlaylist("Playlist 1", null);
        }

        /// <summary>
        /// Queues a save without blocking. Only the newest snapshot waits in
        /// `_pendingPlaylistSaveJson`, so a burst of saves becomes at most one write in progress
        /// plus one pending write.
        /// </summary>
        private void SavePlaylists()
        {
            try
            {
                // The JSON is built here, before the background hop, because building it reads the
                // form's controls.
                var json = BuildPlaylistSaveJson();
                lock (_playlistSaveLock)
                {
                    _pendingPlaylistSaveJson = json;
                    // A new worker starts only when none exists or the last one has finished;
                    // otherwise the running worker picks up the replaced snapshot.
                    if (_playlistSaveTask == null || _playlistSaveTask.IsCompleted)
                    {
                        _playlistSaveTask = Task.Run(ProcessPlaylistSaveQueue);
                    }
                }
            }
            catch (Exception ex) { LogOperationalError("Playlist save queue failed", ex); }
        }

        private string BuildPlaylistSaveJson()
        {
            var sdata = new List<PlaylistSaveData>();
            // Tab buttons are sorted by child index and then reversed, so the button with the
            // highest child index is written first. Only controls of type `PlaylistTabButton` are
            // taken.
            foreach (var manager in pnlPlaylistNav.Controls.Cast<Control>().Where(c => c is PlaylistTabButton).Cast<PlaylistTabButton>().OrderBy(b => pnlPlaylistNav.Controls.GetChildIndex(b)).Select(b => b.Tag as PlaylistManager).Reverse().ToList())
            {
                // Buttons whose Tag is not a `PlaylistManager` are skipped rather than saved as
                // empty entries.
                if (manager == null) continue;
                // Only the path, the in and out points, the total length, the title and the
                // duration text are stored; thumbnails and play status are not.
                sdata.Add(new PlaylistSaveData { Name = manager.Name, Items = manager.Items.Select(i => new PlaylistItemSaveData { FilePath = i.FilePath, InPoint = i.InPoint, OutPoint = i.OutPoint, TotalDuration = i.TotalDuration, Title = i.Title, Duration = i.Duration }).ToList() });
            }

            return JsonConvert.SerializeObject(sdata, Formatting.Indented);
        }

        /// <summary>
        /// Runs on a pool thread and writes snapshots until it finds none pending, then ends.
        /// </summary>
        private void ProcessPlaylistSaveQueue()
        {
            while (true)
            {
                string? json;
                lock (_playlistSaveLock)
                {
                    json = _pendingPlaylistSaveJson;
                    // Taking the snapshot and clearing the slot happen under the same lock, so a
                    // save queued afterwards is seen on the next pass.
                    _pendingPlaylistSaveJson = null;
                }

                if (json == null)
                {
                    return;
                }

                try
                {
                    WritePlaylistJsonAtomic(json);
                }
                catch (Exception ex)
                {
                    // A failed write is logged and the loop carries on, so a newer snapshot can
                    // still be written.
                    LogOperationalError("Playlist save write failed", ex);
                }
            }
        }

        private void WritePlaylistJsonAtomic(string json)
        {
            WriteTextAtomicWithBackup(_savePath, json);
        }

        /// <summary>
        /// The new text goes to "path.tmp" first. The current file is copied to "path.bak", and
        /// only then is the temp file moved over the target, so a failure during the text write
        /// leaves the old file untouched.
        /// </summary>
        private void WriteTextAtomicWithBackup(string path, string contents)
        {
            string? dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // The temp and backup names sit beside the target; for "playlists.json" they are
            // "playlists.json.tmp" and "playlists.json.bak".
            string tempPath = path + ".tmp";
            string backupPath = path + ".bak";

            File.WriteAllText(tempPath, contents);
            if (File.Exists(path))
            {
                File.Copy(path, backupPath, true);
            }

            // The overwrite flag lets the move replace the existing file in a single call.
            File.Move(tempPath, path, true);
        }

        /// <summary>
        /// Reads a file and, if the read throws, logs the error and returns the ".bak" copy that
        /// `WriteTextAtomicWithBackup` left beside it.
        /// </summary>
        private string ReadTextWithBackup(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                LogOperationalError($"Read failed for {path}", ex);
                string backupPath = path + ".bak";
                if (File.Exists(backupPath))
                {
                    LogOperationalMessage($"Reading backup config: {backupPath}");
                    return File.ReadAllText(backupPath);
                }
                // When no backup exists, the original read exception is rethrown to the caller.
                throw;
            }
        }

        /// <summary>
        /// Always returns the per-app config path. Before that, it offers the file from the
        /// "Config" folder under the executable's directory, then from the executable's directory
        /// itself, to `AppPaths.TryCopyLegacyFile` for that path.
        /// </summary>
        private string GetAppConfigPath(string fileName)
        {
            string preferredPath = AppPaths.ConfigFile(fileName);
            AppPaths.TryCopyLegacyFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", fileName), preferredPath);
            AppPaths.TryCopyLegacyFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName), preferredPath);
            return preferredPath;
        }

        private string GetSessionConfigPath(string fileName)
        {
            // The path is built under `_sessionDir` and is not checked for existence.
            return System.IO.Path.Combine(_sessionDir, "Config", fileName);
        }

        /// <summary>
        /// Prefers the new location and falls back to the legacy one only if that file exists. When
        /// neither exists, the preferred path is returned, so new files are created there.
        /// </summary>
        private string ResolveConfigPath(string preferredPath, string legacyPath)
        {
            if (File.Exists(preferredPath)) return preferredPath;
            if (!string.IsNullOrEmpty(legacyPath) && File.Exists(legacyPath)) return legacyPath;
            return preferredPath;
        }

        /// <summary>
        /// Waits up to five seconds for queued playlist saves to reach disk, checking every 250 ms
        /// at most.
        /// </summary>
        private void FlushPlaylistSaves()
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            while (DateTime.UtcNow < deadline)
            {
                Task? task;
                lock (_playlistSaveLock)
                {
                    task = _playlistSaveTask;
                    // Done only when nothing is pending and no worker is running; checking both
                    // under the lock covers a snapshot queued just after the worker took the last
                    // one.
                    if (_pendingPlaylistSaveJson == null && (task == null || task.IsCompleted))
                    {
                        return;
                    }
                }

                try
                {
                    // A null task here means a snapshot is pending but no worker exists yet, and
                    // the loop simply rechecks.
                    task?.Wait(250);
                }
                catch (Exception ex)
                {
                    LogOperationalError("Playlist save flush failed", ex);
                    // An exception from the wait ends the flush after logging, rather than
                    // retrying until the deadline.
                    return;
                }
            }

            LogOperationalMessage("WARNING: Playlist save flush timed out.");
        }

        /// <summary>
        /// Audio callback for interleaved signed 16-bit stereo. `count` is the number of sample
        /// frames, so `samples` holds `count` × 2 values.
        /// </summary>
        private unsafe void OnAudioPlay(IntPtr opaque, IntPtr samples, uint count, long pts)
        {
            if (_mediaPlayer == null) return; 
            int sampleCount = (int)count;
            // The buffers only grow. For 1024 frames the combined NDI buffer needs 2048 floats; if
            // it is smaller, each channel buffer becomes 2048 floats and the combined buffer
            // becomes 4096.
            if (sampleCount * 2 > _ndiCombinedBuffer.Length)
            {
                _audioBufferL = new float[sampleCount * 2];
                _audioBufferR = new float[sampleCount * 2];
                _ndiAudioBufferL = new float[sampleCount * 2];
                _ndiAudioBufferR = new float[sampleCount * 2];
                _ndiCombinedBuffer = new float[sampleCount * 4]; 
            }

            short* pSrc = (short*)samples;
            float peakL_out = 0, peakR_out = 0;
            float peakL_ndi = 0, peakR_ndi = 0;

            for (int i = 0; i < sampleCount; i++)
            {
                // Dividing by 32768 maps -32768 to -1.0 and 32767 to just under 1.0.
                float floatL = pSrc[i * 2] / 32768f;
                float floatR = pSrc[i * 2 + 1] / 32768f;

                float absL = Math.Abs(floatL);
                float absR = Math.Abs(floatR);
                if (absL > peakL_out) peakL_out = absL;
                if (absR > peakR_out) peakR_out = absR;

                float outL = 0f, outR = 0f;
                // The local monitor mix is silent while previewing or scrubbing; the NDI values
                // below are still computed.
                if (!_isPreviewing && !_isScrubbing)
                {
                    if (_isMonitoringMain)
                    {
                        outL = floatL * _gainL;
                        outR = floatR * _gainR;
                    }
                    if (_isMonitoringNDI && !_ndiMuted)
                    {
                        // When both monitor paths are on, the value with the larger magnitude is
                        // taken per sample instead of adding them together.
                        float monL = floatL * _gainNDIL;
                        float monR = floatR * _gainNDIR;
                        outL = Math.Abs(monL) > Math.Abs(outL) ? monL : outL;
                        outR = Math.Abs(monR) > Math.Abs(outR) ? monR : outR;
                    }
                }
                
                // The main mute is applied after the monitor mix, so it silences the local output
                // whichever monitor path was chosen.
                if (_isMutedMain)
                {
                    outL = 0f;
                    outR = 0f;
                }
                _audioBufferL[i] = outL;
                _audioBufferR[i] = outR;

                // The NDI feed always uses the NDI gains, whatever the monitor flags are.
                float ndiL = floatL * _gainNDIL;
                float ndiR = floatR * _gainNDIR;
                
                // NDI peaks are measured before the NDI mute, so the meters still show level while
                // the feed is muted.
                float absNDIL = Math.Abs(ndiL);
                float absNDIR = Math.Abs(ndiR);
                if (absNDIL > peakL_ndi) peakL_ndi = absNDIL;
                if (absNDIR > peakR_ndi) peakR_ndi = absNDIR;

                if (_ndiMuted)
                {
                    ndiL = 0f;
                    ndiR = 0f;
                }

                _ndiAudioBufferL[i] = ndiL;
                _ndiAudioBufferR[i] = ndiR;
            }

            // The peaks hold the highest value seen; this callback only ever raises them.
            if (peakL_ndi > _currentPeakNDIL) _currentPeakNDIL = peakL_ndi;
            if (peakR_ndi > _currentPeakNDIR) _currentPeakNDIR = peakR_ndi;

            _audioTick++;

            // Audio goes to NDI only with a licence, outside preview, with the NDI sender
            // available and the main player playing.
            if (_isPlayoutLicensed && !_isPreviewing && _ndiManager != null && _ndiManager.IsAvailable && _mediaPlayer != null && _mediaPlayer.IsPlaying)
            {
                // The frame is packed planar, all left samples first and then all right ones: for
                // 1024 frames, left fills 0–1023 and right fills 1024–2047.
                Array.Copy(_ndiAudioBufferL, 0, _ndiCombinedBuffer, 0, sampleCount);
                Array.Copy(_ndiAudioBufferR, 0, _ndiCombinedBuffer, sampleCount, sampleCount);

                // The buffer is pinned so the pointer handed to `SendAudioFrame` stays valid for
                // the call.
                fixed (float* pNDIBuffer = _ndiCombinedBuffer)
                {
                    _ndiManager.SendAudioFrame(48000, 2, sampleCount, (IntPtr)pNDIBuffer);
                }
            }
        }

        /// <summary>
        /// Sets up an owner-drawn black tooltip that is shown after a 2.5-second delay through
        /// `_tooltipTimer`.
        /// </summary>
        private void InitializeCustomToolTip()
        {
            _playlistToolTip = new ToolTip { OwnerDraw = true, BackColor = System.Drawing.Color.Black, ForeColor = System.Drawing.Color.White };
            _tooltipTimer = new System.Windows.Forms.Timer { Interval = 2500 };
            // The timer is stopped first, so each start shows the tooltip at most once. It shows
            // only if a control and non-empty text are still pending.
            _tooltipTimer.Tick += (s, e) => {
                _tooltipTimer.Stop();
                if (_pendingTooltipControl != null && !string.IsNullOrEmpty(_pendingTooltipText))
                    ExecuteShowTooltip(_pendingTooltipControl, _pendingTooltipText);
            };
            _playlistToolTip.Draw += (s, e) => {
                // The tooltip is drawn by hand: a black fill, then bold 11 pt white text at x = 5,
                // centred vertically.
                e.Graphics.FillRectangle(System.Drawing.Brushes.Black, e.Bounds);
                using (System.Drawing.Font f = new System.Drawing.Font("Segoe UI", 11, System.Drawing.FontStyle.Bold)) {
                    System.Drawing.SizeF size = e.Graphics.MeasureString(e.ToolTipText, f);
                    float yPos = (e.Bounds.Height - size.Height) / 2;
                    e.Graphics.DrawString(e.ToolTipText, f, System.Drawing.Brushes.White, 5, yPos);
                }
            };
            _playlistToolTip.Popup += (s, e) => {
                using (System.Drawing.Font f = new System.Drawing.Font("Segoe UI", 11, System.Drawing.FontStyle.Bold)) {
                    // The text is measured with the same font used for drawing, plus 20 px of
                    // width and 10 px of height as padding.
                    System.Drawing.Size size = TextRenderer.MeasureText(_playlistToolTip.GetToolTip(e.AssociatedControl), f);
                    e.ToolTipSize = new System.Drawing.Size(size.Width + 20, size.Height + 10);
                }
            };
        }

        private void PlaylistGrid_CellMouseEnter(object? sender, DataGridViewCellEventArgs e)
        {
            // Header rows have index -1 and are ignored; the tooltip text is the item's full file
            // path.
            if (e.RowIndex >= 0 && sender is DataGridView grid)
            {
                var item = grid.Rows[e.RowIndex].DataBoundItem as PlaylistItem;
                if (item != null) ShowCustomTooltip(grid, item.FilePath);
            }
        }

        private void PlaylistGrid_CellMouseLeave(object? sender, DataGridViewCellEventArgs e)
        {
            // Clearing the pending control and text stops a delayed tick from showing the tooltip
            // after the pointer has left.
            _tooltipTimer!.Stop(); 
            _pendingTooltipControl = null; 
            _pendingTooltipText = null;
            if (sender is DataGridView grid) _playlistToolTip!.Hide(grid);
        }

        /// <summary>
        /// LibVLC lock callback. On the first call it allocates one UYVY frame at 2 bytes per
        /// pixel, then hands that same buffer out for every later frame.
        /// </summary>
        private unsafe IntPtr LockVideo(IntPtr opaque, IntPtr planes)
        {
            if (_videoBuffer == IntPtr.Zero)
            {
                lock (_lock)
                {
                    // For 1920×1080, this is 4,147,200 bytes, filled as 1,036,800 four-byte words,
                    // each word covering two pixels.
                    _videoBuffer = Marshal.AllocHGlobal(_width * _height * 2);
                    uint* pPixels = (uint*)_videoBuffer;
                    uint black = 0x10801080;
                    int count = (_width * _height * 2) / 4;
                    for (int i = 0; i < count; i++) pPixels[i] = black;
                }
            }
            // Only the first plane pointer is written, since packed UYVY has a single plane.
            Marshal.WriteIntPtr(planes, _videoBuffer);
            // The returned picture identifier is zero, as it is not used to tell frames apart.
            return IntPtr.Zero;
        }

        /// <summary>
        /// LibVLC display callback. It sends each frame to NDI, then updates the preview on every
        /// second frame, and only when the previous preview update has finished.
        /// </summary>
        private unsafe void DisplayVideo(IntPtr opaque, IntPtr picture)
        {
            lock (_lock)
            {
                if (_videoBuffer != IntPtr.Zero)
                {
                    if (_isPlayoutLicensed && _ndiManager != null && _ndiManager.IsAvailable)
                    {
                        // The stride is width × 2, one UYVY row in bytes.
                        _ndiManager.SendFrame(_width, _height, _videoBuffer, _width * 2, _fpsN, _fpsD, _isInterlaced, NDIlib.FourCC_type_e.FourCC_type_UYVY);
                    }

                    // While a preview copy is still queued on the UI thread, the frame is sent to
                    // NDI but not converted.
                    if (_isUpdatingUI) return;
                    _uiFrameCounter++;
                    // The counter is incremented before the test, so frames 2, 4, 6 and so on are
                    // converted and the odd ones are skipped.
                    if (_uiFrameCounter % 2 != 0) return;

                    _isUpdatingUI = true;
                    try
                    {
                        // The BGRA buffer is reallocated only when the frame size changes.
                        if (_uiBgraBuffer == null || _uiBgraBuffer.Length != _width * _height * 4)
                            _uiBgraBuffer = new byte[_width * _height * 4];

                        byte* pUYVY = (byte*)_videoBuffer.ToPointer();
                        fixed (byte* pBgra = _uiBgraBuffer)
                        {
                            int srcStride = _width * 2;
                            // The conversion samples every second row and every second column.
                            // Each sample is written to a 2×2 block of output pixels.
                            for (int y = 0; y < _height; y += 2)
                            {
                                byte* pSrcRow = pUYVY + (y * srcStride);
                                for (int x = 0; x < _width; x += 2)
                                {
                                    int pos = x * 2;
                                    // In UYVY, each pair of pixels is stored as U, Y0, V, Y1. Only
                                    // Y0 is read, so the second luma of each pair is not used.
                                    byte u = pSrcRow[pos], y0 = pSrcRow[pos + 1], v = pSrcRow[pos + 2];
                                    int cb = u - 128, cr = v - 128, c = y0 - 16;

                                    // This is the integer BT.601 studio-range conversion, with
                                    // coefficients scaled by 256, rounded by adding 128, and
                                    // clamped to 0–255.
                                    byte r = (byte)Math.Clamp(((298 * c + 409 * cr + 128) >> 8), 0, 255);
                                    byte g = (byte)Math.Clamp(((298 * c - 100 * cb - 208 * cr + 128) >> 8), 0, 255);
                                    byte b = (byte)Math.Clamp(((298 * c + 516 * cb + 128) >> 8), 0, 255);

                                    // The bounds checks keep the 2×2 write inside the frame when
                                    // the width or height is odd.
                                    for (int dy = 0; dy < 2 && (y + dy) < _height; dy++)
                                    {
                                        for (int dx = 0; dx < 2 && (x + dx) < _width; dx++)
                                        {
                                            int idx = ((y + dy) * _width + (x + dx)) * 4;
                                            *(pBgra + idx) = b; *(pBgra + idx + 1) = g; *(pBgra + idx + 2) = r; *(pBgra + idx + 3) = 255;
                                        }
                                    }
                                }
                            }
                        }

                        // The bitmap is filled on the UI thread. `_isUpdatingUI` is cleared in its
                        // finally block, which lets the next even frame be converted.
                        this.BeginInvoke(new Action(() => {
                            try
                            {
                                lock (_lock)
                                {
                                    if (_previewBitmap != null)
                                    {
                                        // The alpha byte is always 255, so the premultiplied
                                        // format shows the same colours as plain ARGB.
                                        BitmapData bmpData = _previewBitmap.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
                                        Marshal.Copy(_uiBgraBuffer!, 0, bmpData.Scan0, _uiBgraBuffer!.Length);
                                        _previewBitmap.UnlockBits(bmpData);
                                        picPreview.Invalidate();
                                    }
                                }
                            }
                            finally { _isUpdatingUI = false; }
                        }));
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Fills the total and end-of-playlist labels for the active playlist by summing each
        /// item's duration text.
        /// </summary>
        private void UpdatePlaylistTimes()
        {
            if (ActiveManager == null || ActiveGrid == null) return;

            var totalPlaylist = TimeSpan.Zero;
            foreach (var item in ActiveManager.Items) totalPlaylist += ParseDuration(item.Duration);

            var selectedTime = TimeSpan.Zero;
            foreach (DataGridViewRow row in ActiveGrid.SelectedRows)
            {
                if (row.DataBoundItem is PlaylistItem p) selectedTime += ParseDuration(p.Duration);
            }

            // The remaining time counts every item from the first Playing one onward, plus any
            // Next or Unplayed item before it. For example, with A done, B playing, and C unplayed
            // at 1:00, B's length plus 1:00 is shown.
            var totalRemainingFromNow = TimeSpan.Zero;
            bool foundCurrent = false;
            foreach (var item in ActiveManager.Items)
            {
                if (item.Status == PlayStatus.Playing) foundCurrent = true;
                if (foundCurrent || item.Status == PlayStatus.Next || item.Status == PlayStatus.Unplayed)
                {
                    totalRemainingFromNow += ParseDuration(item.Duration);
                }
            }

            lblTotalTime.Text = $"TOTAL: {totalPlaylist:hh\\:mm\\:ss}";
            lblPlaylistRemaining.Text = $"EOP: {totalRemainingFromNow:hh\\:mm\\:ss}";
            
            RefreshNextItemIndicator();
            lblTotalTime.ForeColor = _accentColor;
            lblPlaylistRemaining.ForeColor = _accentColor;
        }

        /// <summary>
        /// Duration text that does not parse counts as zero instead of throwing, so one bad entry
        /// only leaves the sums short.
        /// </summary>
        private TimeSpan ParseDuration(string duration)
        {
            if (TimeSpan.TryParse(duration, out var ts)) return ts;
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Each transport button records "Local UI" as the trigger source before acting. Pause and
        /// the other buttons act on the main player and the monitor player alike where both are
        /// touched.
        /// </summary>
        private void btnPlay_Click(object? sender, EventArgs e) { _lastTriggerSource = "Local UI"; Play(); }
        private void btnPause_Click(object? sender, EventArgs e) { _lastTriggerSource = "Local UI"; _mediaPlayer?.Pause(); _monitorPlayer?.Pause(); }
        private void btnStop_Click(object? sender, EventArgs e) { _lastTriggerSource = "Local UI"; StopItem(); }
        private void btnPrev_Click(object? sender, EventArgs e) { _lastTriggerSource = "Local UI"; PlayPrev(); }
        private void btnNext_Click(object? sender, EventArgs e) { _lastTriggerSource = "Local UI"; PlayNext(); }

        private void btnClear_Click(object? sender, EventArgs e)
        {
            // Only a Yes answer clears the playlist; the change is then saved and the times
            // recomputed.
            if (MessageBox.Show("Clear the current playlist?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ActiveManager!.Clear();
                if (ActiveGrid != null) ActiveGrid.Refresh();
                SavePlaylists(); UpdatePlaylistTimes();
            }
        }

        /// <summary>
        /// Adds the chosen files after the current row and keeps the order in which they were
        /// selected.
        /// </summary>
        private void btnAdd_Click(object? sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Multiselect = true })
            {
                ofd.Filter = "Media Files|*.mp4;*.mkv;*.mov;*.avi;*.mpg;*.mpeg;*.wmv;*.jpg;*.jpeg;*.png;*.bmp;*.gif|Video Files|*.mp4;*.mkv;*.mov;*.avi;*.mpg;*.mpeg;*.wmv|Image Files|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All Files|*.*";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    var grid = ActiveGrid;
                    int index = -1;
                    if (grid != null && grid.CurrentRow != null)
                    {
                        // Inserting starts just below the current row; with no current row, the
                        // index stays -1 and is passed unchanged for every file.
                        index = grid.CurrentRow.Index + 1;
                    }

                    foreach (var file in ofd.FileNames)
                    {
                        var item = ActiveManager!.AddFile(file, index, false, false);
                        if (item != null)
                        {
                            _ = GenerateThumbnail(item, grid!);
                            // The insert point moves down only when a file was actually added, so
                            // the next file lands right after it.
                            if (index != -1) index++;
                        }
                    }
                    SavePlaylists(); UpdatePlaylistTimes();
                }
            }
        }

        /// <summary>
        /// Creates a new playlist named after the chosen folder from its media files.
        /// </summary>
        private async void btnImportFolder_Click(object? sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    string name = new DirectoryInfo(fbd.SelectedPath).Name;
                    string[] extensions = new[] { ".mp4", ".mkv", ".mov", ".avi", ".mpg", ".mpeg", ".wmv", ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
                    // Only files at the top level of the folder are listed, and extensions are
                    // compared in lower case, so ".MP4" matches.
                    var files = Directory.GetFiles(fbd.SelectedPath).Where(f => extensions.Contains(Path.GetExtension(f).ToLower())).ToList();
                    if (files.Count > 0)
                    {
                        await AddNewPlaylist(name, files); SavePlaylists(); UpdatePlaylistTimes();
                    }
                    else MessageBox.Show("No compatible video files found in that folder.", "Import Info");
                }
            }
        }

        private async void btnImportExcel_Click(object? sender, EventArgs e)
        {
            using (var reviewForm = new ImportReviewForm(null, null, _cachePath))
            {
                if (reviewForm.ShowDialog() == DialogResult.OK)
                {
                    var playlistName = reviewForm.PlaylistName;
                    // The confirmed items are split by category: Still and Upsell go to one
                    // playlist, and everything else goes to another.
                    var pitchFiles = reviewForm.ConfirmedItems.Where(i => i.Category != "Still" && i.Category != "Upsell").Select(i => i.FilePath).ToList();
                    var stillUpsellFiles = reviewForm.ConfirmedItems.Where(i => i.Category == "Still" || i.Category == "Upsell").Select(i => i.FilePath).ToList();

                    if (pitchFiles.Any())
                    {
                        await AddNewPlaylist(playlistName, pitchFiles);
                    }
                    if (stillUpsellFiles.Any())
                    {
                        // The stills playlist name replaces "Pitches" with "Stills". "Monday
                        // Pitches" becomes "Monday Stills", while "Monday" becomes "Monday
                        // (STILLS)".
                        string stillsName = playlistName.Replace("Pitches", "Stills");
                        if (stillsName == playlistName) stillsName = $"{playlistName} (STILLS)";
                        await AddNewPlaylist(stillsName, stillUpsellFiles);
                    }
                    SavePlaylists(); UpdatePlaylistTimes();
                    MessageBox.Show($"Successfully created playlists from '{playlistName}'.", "Import Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Ensures two cached PNG thumbnails exist: one at the in point, and one two minutes later
        /// for videos only. Cached files are reused unless `force` is set; missing ones are
        /// extracted through ffmpeg on a pool thread.
        /// </summary>
        private async Task GenerateThumbnail(PlaylistItem item, DataGridView? grid, bool force = false, CancellationToken token = default)
        {
            string cacheFile1 = Path.Combine(_cachePath, GetCacheFileName(item.FilePath, "start"));
            string cacheFile2 = Path.Combine(_cachePath, GetCacheFileName(item.FilePath, "2min"));

            bool need1 = force || !File.Exists(cacheFile1);
            bool need2 = force || !File.Exists(cacheFile2);

            // The image is copied into a new Bitmap and the loaded image is disposed, so the cache
            // file does not stay locked. A cache file that fails to load is regenerated.
            if (!need1 && item.Thumbnail == null) { try { using (var img = Image.FromFile(cacheFile1)) { item.Thumbnail = new Bitmap(img); } } catch { need1 = true; } }
            if (!need2 && item.Thumbnail2 == null) { try { using (var img = Image.FromFile(cacheFile2)) { item.Thumbnail2 = new Bitmap(img); } } catch { need2 = true; } }
            
            if (!need1 && !need2 && !force) return;
            
            // Forcing drops both thumbnails and repaints the grid on the UI thread before
            // extraction starts.
            if (force)
            {
                item.Thumbnail = null;
                item.Thumbnail2 = null;
                this.Invoke(new Action(() => { grid?.Refresh(); }));
            }

            await Task.Run(async () => {
                try
                {
                    using (var ffmpeg = new Process())
                    {
                        // ffmpeg is expected in an "Apps" folder beside the executing assembly.
                        ffmpeg.StartInfo.FileName = Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)!, "Apps", "ffmpeg.exe");
                        ffmpeg.StartInfo.CreateNoWindow = true; ffmpeg.StartInfo.UseShellExecute = false; ffmpeg.StartInfo.RedirectStandardOutput = true;
                        ffmpeg.StartInfo.StandardOutputEncoding = System.Text.Encoding.GetEncoding(28591);
                        bool isVideo = new[] { ".mp4", ".mkv", ".mov", ".avi", ".mpg", ".mpeg", ".wmv" }.Contains(Path.GetExtension(item.FilePath).ToLower());

                        bool ok1 = true;
                        if (need1)
                        {
                            // Videos are sampled at their in point and images at zero.
                            long ptsMs = isVideo ? item.InPoint : 0;
                            // Putting `-ss` before `-i` seeks the input, and ffmpeg writes a
                            // single frame as PNG to standard output.
                            ffmpeg.StartInfo.Arguments = $"-analyzeduration 100M -probesize 100M -ss {TimeSpan.FromMilliseconds(ptsMs).ToString(@"hh\:mm\:ss\.fff")} -i \"{item.FilePath}\" -frames:v 1 -f image2pipe -c:v png pipe:1 -threads 1";
                            ffmpeg.Start();
                            // Standard output is read before the exit wait, so the process is not
                            // left blocked on a full pipe. The token only cancels the wait.
                            byte[] d1 = ReadAllBytes(ffmpeg.StandardOutput.BaseStream);
                            await ffmpeg.WaitForExitAsync(token);
                            if (d1.Length > 0) {
                                File.WriteAllBytes(cacheFile1, d1);
                                try { using (var ms = new MemoryStream(d1)) using (var img = Image.FromStream(ms)) { item.Thumbnail = new Bitmap(img); } } catch { ok1 = false; }
                            } else ok1 = false;
                        }
                        
                        bool ok2 = true;
                        if (need2 && isVideo)
                        {
                            // The second frame is taken 120000 ms after the in point; an in point
                            // of 30000 ms gives `-ss 00:02:30.000`.
                            long ptsMs = item.InPoint + 120000;
                            ffmpeg.StartInfo.Arguments = $"-analyzeduration 100M -probesize 100M -ss {TimeSpan.FromMilliseconds(ptsMs).ToString(@"hh\:mm\:ss\.fff")} -i \"{item.FilePath}\" -frames:v 1 -f image2pipe -c:v png pipe:1 -threads 1";
                            ffmpeg.Start();
                            byte[] d2 = ReadAllBytes(ffmpeg.StandardOutput.BaseStream);
                            await ffmpeg.WaitForExitAsync(token);
                            if (d2.Length > 0) {
                                File.WriteAllBytes(cacheFile2, d2);
                                try { using (var ms = new MemoryStream(d2)) using (var img = Image.FromStream(ms)) { item.Thumbnail2 = new Bitmap(img); } } catch { ok2 = false; }
                            } else ok2 = false;
                        }

                        // `ok1` and `ok2` stay true when their frame was not needed, so the grid
                        // is repainted unless both extractions were attempted and failed.
                        if (ok1 || ok2)
                        {
                            this.Invoke(new Action(() => { grid?.Refresh(); }));
                        }
                    }
                }
                catch { }
            });
        }

        /// <summary>
        /// Builds the cache file name from a code found in the file name, plus a short hash of the
        /// full path, so files with the same name in different folders get different thumbnails.
        /// </summary>
        private string GetCacheFileName(string filePath, string type = "start")
        {
            var name = Path.GetFileNameWithoutExtension(filePath);
            // The first run of four or more digits, bounded as a word, is taken as the code.
            // "9051234" yields "1234", while "905123" backtracks and yields "905123". Without a
            // match, the whole file name is used.
            var match = Regex.Match(name, @"\b(905)?(\d{4,})\b");
            string apiCode = match.Success ? match.Groups[2].Value : name;
            using (var sha = SHA256.Create())
            {
                // The first six uppercase hex characters of the SHA-256 of the full path are used;
                // for example, the name becomes "1234_start_" followed by those six characters and
                // ".png".
                var hash = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(filePath))).Replace("-", "").Substring(0, 6);
                return $"{apiCode}_{type}_{hash}.png";
            }
        }

        /// <summary>
        /// Does nothing while previewing or already playing. Otherwise it plays the row the user
        /// points at, or falls back to the next item or to resuming.
        /// </summary>
        private void Play()
        {
            if (_mediaPlayer == null || _isPreviewing) return;
            if (_mediaPlayer.IsPlaying) return;

            if (ActiveGrid != null)
            {
                var grid = ActiveGrid;
                // The row is chosen in order: the current row, then the first selected row, then
                // the first row of the grid.
                DataGridViewRow? row = grid.CurrentRow; if (row == null && grid.SelectedRows.Count > 0) row = grid.SelectedRows[0]; if (row == null && grid.Rows.Count > 0) row = grid.Rows[0];
                // The row index doubles as the item index, so the grid rows must match
                // `ActiveManager.Items` one to one.
                if (row != null && row.Index >= 0 && row.Index < ActiveManager!.Items.Count) { PlayItem(ActiveManager.Items[row.Index]); return; }
            }
            // A stopped, idle or ended player moves on to the next item. Any other state, such as
            // paused, resumes both players after the monitor is set to the main player's time.
            if (_mediaPlayer.State == VLCState.Stopped || _mediaPlayer.State == VLCState.NothingSpecial || _mediaPlayer.State == VLCState.Ended) PlayNext();
            else {
                // Sync monitor
                if (_monitorPlayer != null) _monitorPlayer.Time = _mediaPlayer.Time;
                _mediaPlayer.Play();
                _monitorPlayer?.Play();
            }
        }
    }
}
