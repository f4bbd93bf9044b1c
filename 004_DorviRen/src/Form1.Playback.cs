/*
 * Cues and plays playlist items through LibVLC and keeps the session's logs and transport display
 * in step with them. A cue loads an item muted into the master player and freezes it on a frame. A
 * play starts the master player and an audio-only copy in the monitor player, then moves the
 * Playing status to the new item. Shared flags link the methods: _isPreviewing blocks cue and play
 * while the modal preview holds VLC, and the session counters build up until WriteSessionSummary
 * writes them out and resets them. Logging has three outputs: an on-screen log capped at 50 lines,
 * a text log and CSV history per session under the session's Reports folder, and an operational
 * log whose writes are serialized by a lock. On close, _isClosing is set before the summary is
 * written, so error reports stop going to the UI during teardown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LibVLCSharp.Shared;
using NewTek.NDI;
using ExcelDataReader;


namespace DorviRen
{
    public partial class Form1 
    {
/// <summary>
/// Loads the item into the master player on a pool thread and returns at once. Each player and
/// control call goes back to the UI thread through BeginInvoke. After a short delay the player is
/// paused and stepped one frame, so the item shows as a still and is not left running.
/// </summary>
private void CueItem(PlaylistItem item)
        {
            // The same guard as PlayItem: nothing is cued while the preview dialog owns VLC.
            if (item == null || _mediaPlayer == null || _isPreviewing) return;
            LogOperationalMessage("Cue requested: " + item.Title + " | " + item.FilePath);

            Task.Run(() =>
            {
                try
                {
                    // If the player is already playing or opening, skip this cue.
                    if (_mediaPlayer != null)
                    {
                        // This check runs on the background thread. A cue that arrives while a
                        // clip is playing or still opening is dropped, so it cannot replace that
                        // clip.
                        if (_mediaPlayer.IsPlaying || _mediaPlayer.State == VLCState.Opening)
                        {
                            return;
                        }
                    }
                    if (!File.Exists(item.FilePath))
                    {
                        LogOperationalMessage("Cue skipped, file missing: " + item.FilePath);
                        BeginInvoke(new Action(() => ShowNotification("PREVIEW ERROR: FILE MISSING", Color.DarkRed)));
                        return;
                    }
                    var media = new Media(_libVLC, item.FilePath, FromType.FromPath);
                    // Waits at most 5 seconds for the parse. A failure is only logged, and the cue
                    // goes on with the unparsed media.
                    try { media.Parse(MediaParseOptions.ParseLocal).Wait(TimeSpan.FromSeconds(5)); } catch (Exception parseEx) { LogOperationalError("Cue metadata parse failed for " + item.FilePath, parseEx); }
                    
                    if (item.InPoint > 0)
                    {
                        // InPoint is in milliseconds, but VLC's start-time option takes seconds.
                        // For example, InPoint 12500 gives ":start-time=12.5".
                        media.AddOption($":start-time={item.InPoint / 1000.0}");
                    }
                    BeginInvoke(new Action(() =>
                    {
                        // The mute state is captured here so the delayed callback can restore it
                        // once the silent cue is frozen.
                        bool wasMuted = _mediaPlayer.Mute;
                        _mediaPlayer.Mute = true; // Silence the preview
                        if (!_mediaPlayer.Play(media))
                        {
                            LogOperationalMessage("Cue play request returned false: " + item.FilePath);
                            ShowNotification("PREVIEW ERROR: CUE FAILED", Color.DarkRed);
                            return;
                        }
                        if (lblCurFile != null) lblCurFile.Text = "CUE: " + item.Title;
                        if (progressBar1 != null)
                        {
                            // The markers are fractions of the total duration. InPoint 30000 with
                            // TotalDuration 120000 gives 0.25, and Math.Max(1L, ...) stops a zero
                            // duration from dividing by zero.
                            progressBar1.InPointPct = (float)((double)item.InPoint / Math.Max(1L, item.TotalDuration));
                            progressBar1.OutPointPct = (float)((double)item.OutPoint / Math.Max(1L, item.TotalDuration));
                            progressBar1.Value = 0;
                            progressBar1.Invalidate();
                        }
                        // The 350 ms gives playback time to start before pausing. The continuation
                        // runs on a pool thread, so it comes back to the UI thread through
                        // BeginInvoke.
                        Task.Delay(350).ContinueWith(t =>
                        {
                            BeginInvoke(new Action(() =>
                            {
                                if (_mediaPlayer != null)
                                {
                                    // Pause, then NextFrame, leaves the player paused on a frame
                                    // that has been rendered. Mute is restored only after playback
                                    // is halted.
                                    _mediaPlayer.Pause();
                                    _mediaPlayer.NextFrame();
                                    _mediaPlayer.Mute = wasMuted;
                                }
                                if (_mediaPlayer != null) { _mediaPlayer.Pause(); _mediaPlayer.NextFrame(); }
                                picPreview.Refresh();
                            }));
                        });
                    }));
                }
                catch (Exception ex) { LogOperationalError("Cue failed for " + item.FilePath, ex); }
            });
        }

        private void UpdateUpNextDisplay()
        {
            if (ActiveManager == null) return;
            // Only the first item marked Next in the active playlist is shown. When there is none,
            // the panel is blanked to placeholders.
            var nextItem = ActiveManager.Items.FirstOrDefault(i => i.Status == PlayStatus.Next);
            if (nextItem != null)
            {
                lblUpNextTitle.Text = nextItem.Title;
                lblUpNextDetails.Text = $"{nextItem.Format}  |  {nextItem.Duration}";
                picUpNext.Image = nextItem.Thumbnail;
                picUpNext2.Image = nextItem.Thumbnail2;
            }
            else
            {
                lblUpNextTitle.Text = "NONE";
                lblUpNextDetails.Text = "-";
                picUpNext.Image = null;
                picUpNext2.Image = null;
            }
		}

        private void ExportLogMenuItem_Click(object sender, EventArgs e)
        {
            ExportActivityLog();
        }

        /// <summary>
        /// Builds the report from the session log files on disk, not from the on-screen log, which
        /// keeps only the last 50 lines.
        /// </summary>
        private void ExportActivityLog()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
                sfd.FileName = $"QUARILIX_Playout_Report_{DateTime.Now:yyyyMMdd_HHmm}.txt";
                sfd.Title = "Export Activity Log";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("====================================================");
                        sb.AppendLine("QUARILIX PLAYOUT - SESSION ACTIVITY REPORT");
                        sb.AppendLine($"SESSION: {CurrentSession?.Name ?? "Unknown"}");
                        sb.AppendLine($"SESSION REPORT GENERATED: {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
                        sb.AppendLine("====================================================");
                        
                        // Append current logs
                        foreach(var f in Directory.GetFiles(Path.Combine(_sessionDir, "Reports"), "Session_Log_*.txt").OrderBy(f => f).TakeLast(2))
                        {
                            sb.AppendLine($"--- SOURCE: {Path.GetFileName(f)} ---");
                            sb.AppendLine(File.ReadAllText(f));
                            sb.AppendLine();
                        }

                        sb.AppendLine("====================================================");
                        sb.AppendLine("END OF REPORT");

                        // Writes plain text whichever filter the user picked.
                        File.WriteAllText(sfd.FileName, sb.ToString());
                        MessageBox.Show("Report exported successfully from disk history to:\n" + sfd.FileName, "Export Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error exporting log: " + ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a trigger source address into a label for the CSV history. Empty, loopback and
        /// "Local" become the local UI, one fixed address and its subnet prefix get names, and any
        /// other value is returned unchanged.
        /// </summary>
        private string GetSourceName(string ip)
        {
            if (string.IsNullOrEmpty(ip) || ip == "127.0.0.1" || ip == "::1" || ip == "Local") return "Local UI";
            if (ip == "172.16.30.91") return "TriCaster";
            if (ip.StartsWith("172.16.")) return "Production Net";
            return ip;
        }

        /// <summary>
        /// Can be called from any thread. A call made off the UI thread reposts itself and returns,
        /// so all RichTextBox work and the file append happen on the UI thread.
        /// </summary>
        private void AddLog(string message, Color? color = null)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => AddLog(message, color)));
                return;
            }
            
            var ts = DateTime.Now;
            string time = ts.ToString("HH:mm:ss");
            string line = "[" + time + "]\t" + message;

            // Apply formatting to RTB
            rtbLog.SelectionStart = rtbLog.TextLength;
            rtbLog.SelectionLength = 0;
            rtbLog.SelectionColor = color ?? Color.FromArgb(150, 150, 150);
            rtbLog.AppendText(line + "\n");
            rtbLog.ScrollToCaret();

            // Write to Disk History (Session Report)
            try {
                if (!string.IsNullOrEmpty(_sessionDir))
                {
                    string reportsDir = Path.Combine(_sessionDir, "Reports");
                    if (!Directory.Exists(reportsDir)) Directory.CreateDirectory(reportsDir);
                    
                    string logFile = Path.Combine(reportsDir, "Session_Log_" + _sessionLogId + ".txt");
                    // The header is written only when this session ID's file is first created.
                    // Later lines are appended below it.
                    if (!File.Exists(logFile))
                    {
                        string header = $"\n====================================================\n" +
                                        $"QUARILIX PLAYOUT LOG - {DateTime.Now:yyyy-MM-dd}\n" +
                                        $"Session: {CurrentSession?.Name ?? "Default"}\n" +
                                        $"ID: {_sessionLogId}\n" +
                                        $"Started: {DateTime.Now:F}\n" +
                                        $"====================================================\n\n";
                        File.WriteAllText(logFile, header);
                    }
                    File.AppendAllText(logFile, line + Environment.NewLine);
                }
            } catch {}

            // Update Session Errors
            if (message.Contains("ERROR") || message.Contains("Warning")) _sessionErrors++;

            // Keeps the last 50 lines by deleting everything before line Length-50. With 53 lines,
            // the first 3 are removed. ReadOnly is lifted around the deletion and then put back.
            if (rtbLog.Lines.Length > 50)
            {
                rtbLog.ReadOnly = false;
                 rtbLog.Select(0, rtbLog.GetFirstCharIndexFromLine(rtbLog.Lines.Length - 50));
                rtbLog.SelectedText = "";
                 rtbLog.ReadOnly = true;
            }
        }

        /// <summary>
        /// Writes the full exception, with its stack trace from ex.ToString(), to the operational
        /// log. Only a one-line summary goes to the UI log, and only while the form has a handle
        /// and is not closing, because BeginInvoke needs a live handle.
        /// </summary>
        private void LogOperationalError(string area, Exception ex)
        {
            string detail = $"{area}: {ex.GetType().Name}: {ex.Message}";
            LogOperationalMessage(detail + Environment.NewLine + ex);
            try
            {
                if (!_isClosing && !IsDisposed && IsHandleCreated)
                {
                    BeginInvoke(new Action(() => AddLog("ERROR: " + detail, Color.Red)));
                }
            }
            catch { }
        }

        /// <summary>
        /// Falls back to AppPaths.LogsRoot when no session folder is set. The lock serializes
        /// appends from pool threads (cue and parse tasks) and from the UI thread. Any failure is
        /// swallowed.
        /// </summary>
        private void LogOperationalMessage(string message)
        {
            try
            {
                string reportsDir = !string.IsNullOrEmpty(_sessionDir)
                    ? Path.Combine(_sessionDir, "Reports")
                    : AppPaths.LogsRoot;
                if (!Directory.Exists(reportsDir)) Directory.CreateDirectory(reportsDir);

                string path = Path.Combine(reportsDir, "Operational_Errors.log");
                string line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}{Environment.NewLine}";
                lock (_operationalLogLock)
                {
                    File.AppendAllText(path, line);
                }
            }
            catch { }
        }

        /// <summary>
        /// Appends one CSV row per event. Lines starting with '#' mark the header and the summary.
        /// </summary>
        private void LogHistoryCSV(string action, string filename, string duration, string trigger, string ip = "Local")
        {
            try {
                if (!string.IsNullOrEmpty(_sessionDir))
                {
                    string reportsDir = Path.Combine(_sessionDir, "Reports");
                    if (!Directory.Exists(reportsDir)) Directory.CreateDirectory(reportsDir);
                    
                    string csvFile = Path.Combine(reportsDir, "Session_History_" + _sessionLogId + ".csv");
                    string sourceName = GetSourceName(ip);
                    
                    // Checked before the StreamWriter opens in append mode, because opening it
                    // creates the file.
                    bool isNewFile = !File.Exists(csvFile);
                    using (StreamWriter sw = new StreamWriter(csvFile, true))
                    {
                        if (isNewFile)
                        {
                            sw.WriteLine("# --- SESSION START: " + (CurrentSession?.Name ?? "Default") + " ---");
                            sw.WriteLine("# Date,Time,Action,Filename,Duration,Trigger,SourceDevice,Status");
                        }
                        string date = DateTime.Now.ToString("yyyy-MM-dd");
                        string time = DateTime.Now.ToString("HH:mm:ss");
                        // Commas in the title are replaced with spaces so the columns stay
                        // aligned. A null title is written as "None".
                        string cleanFile = filename?.Replace(",", " ") ?? "None";
                        // This reflects the whole session so far, not this event. Once any issue
                        // is counted, every row says WARNING until WriteSessionSummary resets the
                        // counter.
                        string status = _sessionErrors > 0 ? "WARNING" : "OK";
                        sw.WriteLine($"{date},{time},{action},{cleanFile},{duration},{trigger},{sourceName},{status}");
                    }
                }
            } catch {}
        }

        /// <summary>
        /// Appends the counters to the text log, and to the CSV if it exists, then zeroes them so
        /// the next logging period starts from zero. AppendAllText creates the text log if it is
        /// missing.
        /// </summary>
        private void WriteSessionSummary()
        {
            try {
                if (!string.IsNullOrEmpty(_sessionDir))
                {
                    string reportsDir = Path.Combine(_sessionDir, "Reports");
                    string logFile = Path.Combine(reportsDir, "Session_Log_" + _sessionLogId + ".txt");
                    string csvFile = Path.Combine(reportsDir, "Session_History_" + _sessionLogId + ".csv");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine();
                    sb.AppendLine("====================================================");
                    sb.AppendLine($"SESSION SUMMARY - {_sessionLogId}");
                    sb.AppendLine($"Total Clips Played: {_sessionFilesPlayed}");
                    sb.AppendLine($"Total Macros Received: {_sessionTriggers}");
                    sb.AppendLine($"Total Issues Logged: {_sessionErrors}");
                    sb.AppendLine($"End of Logging Period: {DateTime.Now:F}");
                    sb.AppendLine("====================================================");
                    sb.AppendLine();
                    File.AppendAllText(logFile, sb.ToString());
                    if (File.Exists(csvFile)) File.AppendAllText(csvFile, $"\n# --- SESSION SUMMARY: Played: {_sessionFilesPlayed}, Macros: {_sessionTriggers}, Issues: {_sessionErrors} ---\n");
                    _sessionFilesPlayed = 0; _sessionTriggers = 0; _sessionErrors = 0;
                }
            } catch {}
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first, so that LogOperationalError stops posting to the UI during teardown. The
            // summary is written before the servers and players stop.
            _isClosing = true;
            AddLog("Application Closing - Generating Final Summary...");
            WriteSessionSummary();
            _macroServer?.Stop();
            _streamlabsServer?.Stop();
            _mediaPlayer?.Stop();
            _monitorPlayer?.Stop();
        }

        /// <summary>
        /// Runs on the UI thread. It checks the file, counts and logs the request, starts the
        /// master player and the monitor copy at the same in point, then moves the Playing status
        /// to this item.
        /// </summary>
        private void PlayItem(PlaylistItem item)
        {
            if (item == null || _mediaPlayer == null || _isPreviewing) return;
            if (!File.Exists(item.FilePath))
            {
                string msg = "Play skipped, file missing: " + item.FilePath;
                AddLog("ERROR: " + msg, Color.Red);
                LogOperationalMessage(msg);
                ShowNotification("PLAY ERROR: FILE MISSING", Color.DarkRed);
                return;
            }
            AddLog("PLAYING: " + item.Title, Color.FromArgb(255, 128, 0));
            LogOperationalMessage($"Play requested: {item.Title} | {item.FilePath} | In={item.InPoint} Out={item.OutPoint}");
            
            // Stats Tracking
            _sessionFilesPlayed++;
            // The count and CSV row come before the play attempt, so a request that VLC rejects
            // below still appears in the totals. _lastTriggerSource fills the source column
            // through GetSourceName.
            LogHistoryCSV("START", item.Title, item.Duration.ToString(), "Auto/User", _lastTriggerSource);
            
            try
            {
                var media = new Media(_libVLC, item.FilePath, FromType.FromPath);
                if (item.InPoint > 0) 
                {
                    media.AddOption($":start-time={item.InPoint / 1000.0}");
                }
                if (!_mediaPlayer.Play(media))
                {
                    string msg = "Master player rejected play request: " + item.FilePath;
                    AddLog("ERROR: " + msg, Color.Red);
                    LogOperationalMessage(msg);
                    ShowNotification("PLAY ERROR: VLC REJECTED FILE", Color.DarkRed);
                    return;
                }
                // The monitor is a second player with ":no-video", so it carries audio only. If it
                // rejects the media, that is only logged and the master keeps playing.
                if (_monitorPlayer != null)
                {
                    var monitorMedia = new Media(_libVLC, item.FilePath, FromType.FromPath);
                    monitorMedia.AddOption(":no-video");
                    if (item.InPoint > 0) monitorMedia.AddOption($":start-time={item.InPoint / 1000.0}");
                    if (!_monitorPlayer.Play(monitorMedia)) LogOperationalMessage("Monitor player rejected play request: " + item.FilePath);
                }
                UpdateLocalVolume();
                // Clears the first Playing item in every playlist before this item is marked. The
                // tally, which reports the first Playing item it finds, then points here.
                foreach (var m in _playlistManagers)
                {
                    var old = m.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                    if (old != null) old.Status = PlayStatus.None;
                }
                item.Status = PlayStatus.Playing;
                RefreshNextItemIndicator();
                ActiveManager.UpdateStartTimes();
                RefreshTransportTally();
                if (ActiveGrid != null) ActiveGrid.Invalidate();

                // Parses metadata off the UI thread after playback has started. The result only
                // fills the resolution label, and a failure is just logged.
                Task.Run(async () => {
                    try {
                        await media.Parse(MediaParseOptions.ParseLocal);
                        var vTrack = media.Tracks.FirstOrDefault(tr => tr.TrackType == TrackType.Video);
                        if (vTrack.TrackType == TrackType.Video) {
                            // The codec is a FourCC packed into a uint. Its four bytes read as
                            // ASCII give the tag, and Trim drops any padding spaces.
                            byte[] bytes = BitConverter.GetBytes(vTrack.Codec);
                            string codec = Encoding.ASCII.GetString(bytes).Trim();
                            // The frame rate is stored as a ratio. For example, 30000/1001 prints
                            // as 29.97.
                            float fps = (float)vTrack.Data.Video.FrameRateNum / vTrack.Data.Video.FrameRateDen;
                            string res = $"{vTrack.Data.Video.Width}x{vTrack.Data.Video.Height} @ {fps:F2}fps ({codec})";
                            BeginInvoke(new Action(() => { if (lblResolution != null) lblResolution.Text = "FILE: " + res; }));
                        }
                    } catch (Exception parseEx) { LogOperationalError("Metadata parse failed for " + item.FilePath, parseEx); }
                });
            }
            catch (Exception ex) { AddLog("ERROR PLAYING " + item.Title + ": " + ex.Message, Color.Red); LogOperationalError("PlayItem failed for " + item.FilePath, ex); }
        }



        /// <summary>
        /// Refuses to delete the last playlist. Otherwise it removes the active playlist's manager,
        /// nav button and content control, switches to the first remaining playlist and saves.
        /// </summary>
        private void DeleteActivePlaylist()
        {
            if (_playlistManagers.Count <= 1) { MessageBox.Show("Cannot delete the only playlist."); return; }
            if (MessageBox.Show("Delete playlist '" + ActiveManager.Name + "'?", "Confirm Delete", MessageBoxButtons.YesNo) != DialogResult.Yes) return;

            var target = ActiveManager;
            _playlistManagers.Remove(target);
            if (_playlistButtons.ContainsKey(target)) { var btn = _playlistButtons[target]; pnlPlaylistNav.Controls.Remove(btn); _playlistButtons.Remove(target); }
            var ctrl = _playlistControls.FirstOrDefault(c => c.Manager == target);
            if (ctrl != null) { pnlPlaylistContent.Controls.Remove(ctrl); _playlistControls.Remove(ctrl); }
            if (_playlistManagers.Count > 0) SwitchToPlaylist(_playlistManagers[0]);
            SavePlaylists();
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, so only a double-click on a data row opens the
            // preview of the current row.
            if (e.RowIndex >= 0) PreviewEntry_Click(null, null);
        }
        
 /// <summary>
 /// While the modal preview is open, _isPreviewing blocks cue and play, monitoring is turned off
 /// and the monitor player is stopped. Afterwards the flags are restored and, if the master is
 /// still playing, the monitor is restarted and synced to it.
 /// </summary>
 private void PreviewEntry_Click(object sender, EventArgs e)
        {
            var grid = ActiveGrid;
            if (grid == null || grid.CurrentRow == null) return;
            var item = grid.CurrentRow.DataBoundItem as PlaylistItem;
            if (item == null) return;

            _isPreviewing = true;
            bool oldMonMain = _isMonitoringMain;
            bool oldMonNDI = _isMonitoringNDI;
            _isMonitoringMain = false;
            _isMonitoringNDI = false;
            if (_monitorPlayer != null) _monitorPlayer.Stop();
            UpdateLocalVolume();
            UpdateNDIVolume();
            RefreshMuteUI();
            
            // The modal preview has VLC to itself until closed
            using (var preview = new PreviewForm(_libVLC, item))
            {
                if (preview.ShowDialog() == DialogResult.OK)
                {
                    item.InPoint = preview.SelectedInPoint;
                    item.OutPoint = preview.SelectedOutPoint;
                    // Duration is recomputed from the new points. In 10000 and Out 95000 give
                    // 85000 ms, shown as "00:01:25".
                    TimeSpan dur = TimeSpan.FromMilliseconds(item.OutPoint - item.InPoint);
                    item.Duration = dur.ToString(@"hh\:mm\:ss");
                    ActiveManager?.UpdateStartTimes();
                    SavePlaylists();
                    grid.Invalidate();
                }
            }
            
            _isPreviewing = false;
            _isMonitoringMain = oldMonMain;
            _isMonitoringNDI = oldMonNDI;
            
            // RESTORE mirror player state if we are currently playing
            var currentPlaying = ActiveManager?.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
            if (currentPlaying != null && _monitorPlayer != null && _mediaPlayer.IsPlaying)
            {
                var monimedia = new Media(_libVLC, currentPlaying.FilePath, FromType.FromPath);
                monimedia.AddOption(":no-video");
                _monitorPlayer.Play(monimedia);
                // The 200 ms lets the monitor open before it seeks to the master's time. Invoke
                // blocks the continuation thread until the UI thread has applied the seek.
                Task.Delay(200).ContinueWith(t => Invoke(new Action(() => { if (_monitorPlayer != null) _monitorPlayer.Time = _mediaPlayer.Time; })));
            }

            UpdateLocalVolume();
            UpdateNDIVolume();
            RefreshMuteUI();
        }
private void PlayMode_Changed(object sender, EventArgs e)
        {
            UpdatePlayModeUI();
            // Sync ALL playlists to the GLOBAL mode when they are switched
            bool globalLoop = _isLooping;
            // Pushes the global mode and loop flag into every playlist, then has each one
            // recompute its Next item.
            foreach (var m in _playlistManagers) { m.Mode = _currentPlayMode; m.IsLooping = globalLoop; m.RefreshNextStatus(); }
            if (ActiveGrid != null) ActiveGrid.Refresh();
        }

        private void picMode_Click(object sender, EventArgs e)
        {
            // The sender is compared by reference to find which mode button was clicked. Any other
            // sender leaves the mode as it is but still resyncs the playlists.
            if (sender == picSingle) _currentPlayMode = PlayMode.Single;
            else if (sender == picList) _currentPlayMode = PlayMode.Selected;
            else if (sender == picAll) _currentPlayMode = PlayMode.All;
            PlayMode_Changed(null, null);
        }

        private void UpdatePlayModeUI()
        {
            RefreshTransportTally();
        }
        
        private void trackNDIVolL_ValueChanged(object sender, EventArgs e)
        {
            // The slider value is in tenths of a dB. A value of 60 gives 6.0 dB and a linear gain
            // of about 2.0, -60 gives about 0.5, and 0 gives 1.0.
            float db = trackNDIVolL.Value / 10.0f;
            _gainNDIL = (float)Math.Pow(10, db / 20.0f);
            // With the lock checked, the other channel takes this slider's position and gain, so
            // both channels stay equal.
            if (chkLockNDIVol != null && chkLockNDIVol.Checked) { trackNDIVolR.Value = trackNDIVolL.Value; _gainNDIR = _gainNDIL; }
            UpdateNDIVolume();
        }
        private void trackNDIVolR_ValueChanged(object sender, EventArgs e)
        {
            float db = trackNDIVolR.Value / 10.0f;
            _gainNDIR = (float)Math.Pow(10, db / 20.0f);
            if (chkLockNDIVol != null && chkLockNDIVol.Checked) { trackNDIVolL.Value = trackNDIVolR.Value; _gainNDIL = _gainNDIR; }
            UpdateNDIVolume(); 
        }
        private void trackNDIVol_MouseUp(object sender, MouseEventArgs e) { UpdateNDIVolume(); }

        /// <summary>
        /// Marshals itself to the UI thread and resyncs mode and loop to all playlists. It then
        /// scans the playlists in list order for the first Playing item and the first Next item to
        /// label, and invalidates the transport buttons so they repaint their state.
        /// </summary>
        private void RefreshTransportTally()
        {
            if (this.InvokeRequired) { this.BeginInvoke(new Action(RefreshTransportTally)); return; }
            foreach (var m in _playlistManagers) { m.IsLooping = _isLooping; m.Mode = _currentPlayMode; }

            PlaylistManager activePlayMgr = null;
            PlaylistItem activeItem = null;
            foreach (var mgr in _playlistManagers)
            {
                activeItem = mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                if (activeItem != null) { activePlayMgr = mgr; break; }
            }

            PlaylistManager nextPlayMgr = null;
            PlaylistItem nextItem = null;
            foreach (var mgr in _playlistManagers)
            {
                nextItem = mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Next);
                if (nextItem != null) { nextPlayMgr = mgr; break; }
            }

            if (lblCurFile != null) {
                if (activeItem != null) {
                    lblCurFile.Text = $"PLAYING: {activeItem.Title}\n[ {activePlayMgr?.Name} ]";
                    lblCurFile.ForeColor = Color.FromArgb(255, 165, 0);
                } else {
                    // When no item is Playing, the label reads PAUSED only if VLC reports Paused,
                    // and READY otherwise.
                    lblCurFile.Text = _mediaPlayer != null && _mediaPlayer.State == VLCState.Paused ? "PAUSED" : "READY";
                    lblCurFile.ForeColor = _accentColor;
                }
            }
            if (lblNextFile != null) {
                if (nextItem != null) { lblNextFile.Text = $"NEXT: {nextItem.Title}\n[ {nextPlayMgr?.Name} ]"; }
                else { lblNextFile.Text = "NEXT: NONE"; }
                lblNextFile.ForeColor = _accentColor;
            }
            if (picPlay != null) picPlay.Invalidate();
            if (picPause != null) picPause.Invalidate();
            if (picStop != null) picStop.Invalidate();
            if (picLoop != null) picLoop.Invalidate();
            if (picPrev != null) picPrev.Invalidate();
            if (picNext != null) picNext.Invalidate();
            if (picSingle != null) picSingle.Invalidate();
            if (picList != null) picList.Invalidate();
            if (picAll != null) picAll.Invalidate();
        }
        
        /// <summary>
        /// Looks for the button image in Resources next to the executable, then two folders up. The
        /// inactive variant adds "g" before the extension, so "play.png" becomes "playg.png". A
        /// missing file leaves the current image in place.
        /// </summary>
        private void UpdatePicTally(PictureBox pic, string fileName, bool isActive)
        {
            if (pic == null) return;
            try {
                string basePath = System.AppDomain.CurrentDomain.BaseDirectory;
                string assetPath = Path.Combine(basePath, "Resources", "Playout Assets");
                if (!Directory.Exists(assetPath)) assetPath = Path.Combine(basePath, "..", "..", "Resources", "Playout Assets");
                if (!Directory.Exists(assetPath)) assetPath = "D:\\Owner\\Studio\\QUARILIX Playout\\Resources\\Playout Assets";

                string searchName = fileName;
                if (!isActive) {
                    searchName = Path.GetFileNameWithoutExtension(fileName) + "g" + Path.GetExtension(fileName);
                }
                
                string fullPath = Path.Combine(assetPath, searchName);
                if (File.Exists(fullPath)) {
                    pic.Image = Image.FromFile(fullPath);
                }
            } catch {}
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns.
        /// </summary>
        private Image TintImage(Image image, Color color)
        {
            Bitmap bmp = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The zero rows drop the source colour, the alpha row keeps the original alpha,
                // and the last row adds the target colour. Each pixel becomes the given colour
                // with its own transparency: with red, an opaque pixel of any colour comes out as
                // opaque red.
                ColorMatrix matrix = new ColorMatrix(new float[][] {
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 1.0f, 0.0f },
                    new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0.0f, 1.0f }
                });
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(matrix);
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
            }
            return bmp;
        }

    }
}
