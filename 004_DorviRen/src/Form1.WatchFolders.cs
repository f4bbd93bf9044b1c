/*
 * Shows startup progress, sizes the window on load, renames playlists and interleaves two of them
 * into a master playlist, starts libvlc, loads icons, shows hover tooltips for the transport
 * buttons, and runs the watch-folder auto-ingest. Watch folders are read from JSON, and then
 * InitializeWatchers replaces all watchers, ingests files already present and attaches a
 * FileSystemWatcher per folder. Each event goes through OnFileDiscovered, which drops duplicates
 * using lock-guarded in-flight and recent-event state shared with CleanupWatchFolderEventCache. It
 * then waits on a background task in WaitForFile until the file is stable, and
 * ProcessDiscoveredFile adds it to the named playlist on the UI thread. The tooltip handlers share
 * _pendingTooltipText, _pendingTooltipControl and _tooltipTimer: enter sets them and restarts the
 * timer, leave stops it and clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LibVLCSharp.Shared;
using LibVLCSharp.WinForms;
using Microsoft.VisualBasic;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Marshals the update onto the UI thread with BeginInvoke, so background threads may call
        /// it. Stage labels light up cumulatively by threshold: for example, percent 65 colors the
        /// VLC, NDI and Macro stages but not Hotkeys (80) or Files (90). percent is written
        /// straight into pbLoading.Value, so it must stay within the bar's Minimum–Maximum range or
        /// the setter throws.
        /// </summary>
        private void UpdateLoading(int percent, string status, string file = "")
        {
            // Calls made before the window handle exists are dropped, because BeginInvoke needs a
            // handle.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(() => {
                    if (lblLoadingStatus != null) lblLoadingStatus.Text = status;
                    if (pbLoading != null) pbLoading.Value = percent;
                    if (lblLoadingFile != null) lblLoadingFile.Text = file;
                    
                    // At 100 percent the file label is blanked whatever file argument was passed.
                    if (percent >= 100)
                    {
                        lblLoadingFile.Text = "";
                    }
                    
                    // Stage Tracker Logic
                    if (lblStageVLC != null && percent >= 20) lblStageVLC.ForeColor = Color.FromArgb(48, 159, 242);
                    if (lblStageNDI != null && percent >= 40) lblStageNDI.ForeColor = Color.FromArgb(48, 159, 242);
                    if (lblStageMacro != null && percent >= 60) lblStageMacro.ForeColor = Color.FromArgb(48, 159, 242);
                    if (lblStageHotkeys != null && percent >= 80) lblStageHotkeys.ForeColor = Color.FromArgb(48, 159, 242);
                    if (lblStageFiles != null && percent >= 90) lblStageFiles.ForeColor = Color.FromArgb(48, 159, 242);
                }));
            }
        }

        /// <summary>
        /// base.OnLoad runs first so Load handlers still fire. The form is then forced to Normal
        /// state and given explicit bounds, which fills the screen minus the taskbar without
        /// maximizing. A stored _launchWorkingArea takes priority over the working area of the
        /// screen that holds the form.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_launchWorkingArea.HasValue)
            {
                WindowState = FormWindowState.Normal;
                Bounds = _launchWorkingArea.Value;
                return;
            }

            WindowState = FormWindowState.Normal;
            Bounds = Screen.FromControl(this).WorkingArea;
        }

        /// <summary>
        /// InputBox is prefilled with the current name and returns an empty string on Cancel, so
        /// cancel and an empty entry both leave everything unchanged. On a real name, the manager,
        /// its tab button (if mapped) and the active control's label are all updated before the
        /// playlists are saved.
        /// </summary>
        private void RenameActivePlaylist()
        {
            string input = Microsoft.VisualBasic.Interaction.InputBox("Enter new name:", "Rename Playlist", ActiveManager.Name);
            if (!string.IsNullOrEmpty(input))
            {
                ActiveManager.Name = input;
                if (_playlistButtons.ContainsKey(ActiveManager))
                    _playlistButtons[ActiveManager].Text = input;
                if (_activeControl != null)
                    _activeControl.PlaylistName = input;
                SavePlaylists();
            }
        }

        /// <summary>
        /// Builds a modal picker listing every playlist except the active one. With no other
        /// playlist, a message is shown and the method returns before the dialog opens.
        /// </summary>
        private void InterleaveActivePlaylist()
        {
            if (ActiveManager == null) return;
            
            Form dialog = new Form { Text = "Interleave Playlist", Width = 400, Height = 250, StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog, BackColor = Color.FromArgb(30, 30, 30), ForeColor = Color.White };
            AddBrandedHeader(dialog, "Interleave Playlists");
            Label label = new Label { Text = "Select 'Still' Playlist to alternate with:", Left = 20, Top = 70, Width = 350 };
            ComboBox combo = new ComboBox { Left = 20, Top = 95, Width = 340, DropDownStyle = ComboBoxStyle.DropDownList, BackColor = Color.FromArgb(45, 45, 45), ForeColor = Color.White };
            
            foreach (var p in _playlistManagers)
                if (p != ActiveManager) combo.Items.Add(p.Name);
            
            if (combo.Items.Count == 0) { MessageBox.Show("No other playlists found to interleave with. Create a playlist of 'Stills' first."); return; }
            combo.SelectedIndex = 0;
            
            Button btn = new Button { Text = "GENERATE MASTER", Left = 20, Top = 150, Width = 340, Height = 40, FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.Black, Font = new Font("Segoe UI", 9, FontStyle.Bold) };
            // Setting DialogResult on a modal form closes it. Closing through the title bar yields
            // Cancel instead, so no master is built.
            btn.Click += (s, ev) => { dialog.DialogResult = DialogResult.OK; };
            
            dialog.Controls.AddRange(new Control[] { label, combo, btn });
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string targetName = combo.SelectedItem.ToString();
                // The choice is resolved back by name, so if two playlists share that name the
                // first one in _playlistManagers is used.
                var secondary = _playlistManagers.FirstOrDefault(p => p.Name == targetName);
                if (secondary != null)
                {
                    PerformInterleaveAsync(ActiveManager, secondary);
                }
            }
        }

        /// <summary>
        /// The master is named from the first word of the primary name plus " FINAL SHOW",
        /// upper-cased; for example, "Morning reel" becomes "MORNING FINAL SHOW". Each primary item
        /// is followed by secondary item i mod sCount, so the secondary list wraps. With 5 primary
        /// and 2 secondary items the order is P0 S0 P1 S1 P2 S0 P3 S1 P4 S0. An empty secondary
        /// gives a plain copy of the primary, and an empty primary gives an empty master.
        /// </summary>
        private async Task PerformInterleaveAsync(PlaylistManager primary, PlaylistManager secondary)
        {
            try
            {
                string masterName = primary.Name.Split(' ')[0] + " FINAL SHOW";
                var master = await AddNewPlaylist(masterName.ToUpper());
                
                // Counts are captured before the background loop, so the loop runs over this many
                // items.
                int pCount = primary.Items.Count;
                int sCount = secondary.Items.Count;
                
                master.IsBatchLoading = true;
                await Task.Run(() => {
                    // Interleaving 1:1
                    List<PlaylistItem> addedBatch = new();
                    for (int i = 0; i < pCount; i++)
                    {
                        PlaylistItem pItem = primary.Items[i];
                        // Items created here are only collected. Appending them to master.Items
                        // and generating their thumbnails is done inside Invoke on the UI thread.
                        var clonedP = master.AddFile(pItem.FilePath, -1, true, true);
                        if (clonedP != null) addedBatch.Add(clonedP);
                        
                        if (sCount > 0)
                        {
                            PlaylistItem sItem = secondary.Items[i % sCount];
                            var clonedS = master.AddFile(sItem.FilePath, -1, true, true);
                            if (clonedS != null) addedBatch.Add(clonedS);
                        }

                        // Flushes once 20 items have been collected or at the last primary index.
                        // With a non-empty secondary, two items arrive per iteration, so the first
                        // flush happens at i = 9.
                        if (addedBatch.Count >= 20 || i == pCount - 1)
                        {
                            // The snapshot is taken before Clear, because the UI-thread delegate
                            // reads batch; clearing the accumulator first would hand it an empty
                            // list.
                            var batch = addedBatch.ToList();
                            addedBatch.Clear();
                            // Invoke blocks the worker until the UI thread has appended the batch,
                            // so the master keeps exactly the interleave order.
                            Invoke(new Action(() => {
                                foreach (var item in batch)
                                {
                                    master.Items.Add(item);
                                    GenerateThumbnail(item, ActiveGrid);
                                }
                            }));
                        }
                    }
                });
                master.IsBatchLoading = false;
                
                // Saving, time totals and the notification run only after the whole background
                // fill has returned.
                SavePlaylists();
                UpdatePlaylistTimes();
                ShowMacroNotification("MASTER PLAYLIST GENERATED!");
            }
            catch (Exception ex) { MessageBox.Show("Error generating interleaved playlist: " + ex.Message); }
        }

        /// <summary>
        /// Shows a modal text prompt themed with _backColor and _textColor. Enter or OK returns the
        /// typed text, and closing through the title bar returns an empty string, so callers cannot
        /// tell a cancel from an empty entry.
        /// </summary>
        private string ShowInputDialog(string title, string prompt, string defaultValue)
        {
            Form promptForm = new Form
            {
                Width = 400,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = title,
                StartPosition = FormStartPosition.CenterParent,
                BackColor = _backColor,
                ForeColor = _textColor
            };
            Label textLabel = new Label() { Left = 20, Top = 20, Text = prompt, AutoSize = true };
            TextBox textBox = new TextBox() { Left = 20, Top = 50, Width = 340, Text = defaultValue };
            // Because the button carries DialogResult.OK, clicking it sets the form's result; the
            // Close in the handler below then ends the dialog.
            Button confirmation = new Button() { Text = "OK", Left = 260, Width = 100, Top = 80, DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };

            confirmation.Click += (sender, e) => { promptForm.Close(); };
            promptForm.Controls.Add(textBox);
            promptForm.Controls.Add(confirmation);
            promptForm.Controls.Add(textLabel);
            promptForm.AcceptButton = confirmation;

            return promptForm.ShowDialog() == DialogResult.OK ? textBox.Text : "";
        }

        /// <summary>
        /// The outer catch also covers InitializeVlcCore. If that call throws after a successful
        /// default Core.Initialize, the bundled-folder branch initializes again and reruns it.
        /// </summary>
        private void InitializeCore()
        {
            // If the default libvlc lookup fails, a second attempt loads it from the bundled
            // libvlc\win-x64 folder next to the executable. A failure on that second attempt, or a
            // missing bundled folder, is shown to the user.
            try { Core.Initialize(); InitializeVlcCore(); }
            catch (Exception ex1) { 
                try { 
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libvlc", "win-x64");
                    if (Directory.Exists(path)) { Core.Initialize(path); InitializeVlcCore(); }
                    else MessageBox.Show("Engine Error: " + ex1.Message);
                } catch (Exception ex2) { MessageBox.Show("Engine Error: " + ex2.Message); }
            }
        }

        /// <summary>
        /// Draws a one-pixel solid border in _borderColor around the video frame on every repaint.
        /// Each call attaches one more Paint handler and reloads the watch folders.
        /// </summary>
        private void ApplyTheme()
        {
            pnlVideoFrame.BackColor = _backColor;
            pnlVideoFrame.Paint += (s, e) => ControlPaint.DrawBorder(e.Graphics, pnlVideoFrame.ClientRectangle, _borderColor, ButtonBorderStyle.Solid);
            LoadWatchFolders(); // Initialize auto-ingest engine
        }

        /// <summary>
        /// Uses the first candidate icon file that exists, checked in array order. It tries the app
        /// folder, a Resources subfolder, a fixed absolute path, then up to three parent folders;
        /// with no match the default icon stays. Any exception is swallowed, and one thrown while
        /// creating the Icon also skips LoadTransportIcons.
        /// </summary>
        private void ApplyBranding()
        {
            try
            {
                string iconPath = new[] {
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUARILIX-Logo-T.ico"),
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "QUARILIX-Logo-T.ico"),
                    @"D:\Owner\CC\QUARILIX Playout\QUARILIX-Logo-T.ico",
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "QUARILIX-Logo-T.ico"),
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "QUARILIX-Logo-T.ico"),
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "QUARILIX-Logo-T.ico")
                }.FirstOrDefault(File.Exists);
                
                if (!string.IsNullOrEmpty(iconPath)) { this.Icon = new Icon(iconPath); this.ShowIcon = true; }
                LoadTransportIcons();
            }
            catch { }
        }

        private void LoadTransportIcons()
        {
            try
            {
                string appDir = AppDomain.CurrentDomain.BaseDirectory;
                // A candidate folder counts only if it contains play.png. The first one that does
                // is used for every transport image.
                string assetDir = new[] {
                    Path.Combine(appDir, "Resources", "Playout Assets"),
                    Path.Combine(appDir, "..", "..", "Resources", "Playout Assets"),
                    @"D:\Owner\CC\QUARILIX Playout\Resources\Playout Assets",
                    @"D:\Owner\CC\QUARILIX\QUARILIX NDI Assets\Playout Assets"
                }.FirstOrDefault(p => Directory.Exists(p) && File.Exists(Path.Combine(p, "play.png")));

                // With no asset folder found, the PictureBoxes keep whatever images they already
                // had.
                if (string.IsNullOrEmpty(assetDir)) return;

                var mapping = new Dictionary<PictureBox, string> {
                    { picPrev, "prev.png" },
                    { picPlay, "play.png" },
                    { picPause, "pause.png" },
                    { picStop, "stop.png" },
                    { picNext, "next.png" },
                    { picLoop, "loop.png" },
                    { picSingle, "all.png" },
                    { picList, "selection.png" },
                    { picAll, "heart.png" }
                };

                // Each PictureBox gets its image only if its own file exists, so a single missing
                // file leaves just that button unchanged. Image.FromFile keeps the source file
                // open while the image is alive.
                foreach (var kvp in mapping)
                {
                    string iconPath = Path.Combine(assetDir, kvp.Value);
                    if (File.Exists(iconPath))
                    {
                        kvp.Key.Image = System.Drawing.Image.FromFile(iconPath);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Only PictureBoxes get the hover background; other controls, such as btnMuteNDI, receive
        /// the tooltip without highlighting.
        /// </summary>
        private void TransportPic_MouseEnter(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl != null)
            {
                if (ctrl is PictureBox pb) pb.BackColor = Color.FromArgb(60, 60, 60);
                
                string text = GetTransportTooltip(ctrl);
                ShowCustomTooltip(ctrl, text);
            }
        }

        /// <summary>
        /// Empty text only stops the timer and leaves the previous pending values in place.
        /// Otherwise, Stop followed by Start restarts the interval from zero, so moving between
        /// controls resets the delay.
        /// </summary>
        private void ShowCustomTooltip(Control c, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                _tooltipTimer.Stop();
                return;
            }

            _pendingTooltipText = text;
            _pendingTooltipControl = c;
            
            _tooltipTimer.Stop();
            _tooltipTimer.Start();
        }

        /// <summary>
        /// Measures the text in bold 11pt Segoe UI and adds 20 px of width and 10 px of height as
        /// padding. The tooltip goes 15 px right of and below the cursor, flipped left or up when
        /// it would overflow the working area. For example, cursor (100,40) and text 80×20 give a
        /// 100×30 tooltip at (115,55); on overflow to the right, x becomes 100−100−5 = −5. It is
        /// shown for 3000 ms.
        /// </summary>
        private void ExecuteShowTooltip(Control c, string text)
        {
            Size textSize;
            using (var font = new Font("Segoe UI", 11, FontStyle.Bold))
            {
                textSize = TextRenderer.MeasureText(text, font);
            }

            int toolTipWidth = textSize.Width + 20;
            int toolTipHeight = textSize.Height + 10;

            var mousePos = c.PointToClient(Cursor.Position);
            int x = mousePos.X + 15;
            int y = mousePos.Y + 15;
            
            // Check if tooltip would go off-screen
            var screenPos = c.PointToScreen(new Point(x, y));
            var screen = Screen.FromControl(c);
            
            if (screenPos.X + toolTipWidth > screen.WorkingArea.Right) x = mousePos.X - toolTipWidth - 5;
            if (screenPos.Y + toolTipHeight > screen.WorkingArea.Bottom) y = mousePos.Y - toolTipHeight - 5;

            _playlistToolTip.Show(text, c, x, y, 3000);
        }

        /// <summary>
        /// Stopping the timer and clearing the pending values keeps a queued tooltip from appearing
        /// after the pointer has left.
        /// </summary>
        private void TransportPic_MouseLeave(object sender, EventArgs e)
        {
            _tooltipTimer.Stop();
            _pendingTooltipControl = null;
            _pendingTooltipText = null;

            var ctrl = sender as Control;
            if (ctrl != null)
            {
                if (ctrl is PictureBox pb) pb.BackColor = Color.Transparent;
                _playlistToolTip.Hide(ctrl);
            }
        }

        /// <summary>
        /// Controls are matched by reference. Only play, pause, stop, previous, next and loop look
        /// up a shortcut; the others get a plain label. For example, a key mapped to "Play" gives
        /// "PLAY [ key ]". An unmatched control yields an empty string, which ShowCustomTooltip
        /// treats as nothing to show. The loop label reflects _isLooping at hover time.
        /// </summary>
        private string GetTransportTooltip(Control ctrl)
        {
            string baseText = "";
            string key = "";

            if (ctrl == picPlay) { baseText = "PLAY"; key = GetShortcutKeyForAction("Play"); }
            else if (ctrl == picPause) { baseText = "PAUSE"; key = GetShortcutKeyForAction("Pause or Resume"); }
            else if (ctrl == picStop) { baseText = "STOP"; key = GetShortcutKeyForAction("Stop"); }
            else if (ctrl == picPrev) { baseText = "PREVIOUS"; key = GetShortcutKeyForAction("Previous"); }
            else if (ctrl == picNext) { baseText = "NEXT"; key = GetShortcutKeyForAction("Next"); }
            else if (ctrl == picLoop) { baseText = _isLooping ? "LOOP: ON" : "LOOP: OFF"; key = GetShortcutKeyForAction("Toggle Loop"); }
            else if (ctrl == picSingle) baseText = "MODE: SINGLE";
            else if (ctrl == picList) baseText = "MODE: PLAYLIST";
            else if (ctrl == picAll) baseText = "MODE: ALL";
            else if (ctrl == picAdd) baseText = "ADD FILE";
            else if (ctrl == picImportFolder) baseText = "IMPORT FOLDER";
            else if (ctrl == picNewPlaylist) baseText = "NEW TAB";
            else if (ctrl == picClear) baseText = "CLEAR LIST";
            else if (ctrl == btnMuteNDI) baseText = "MUTE NDI";
            else if (ctrl == btnMonNDI) baseText = "TOGGLE NDI MON";

            return !string.IsNullOrEmpty(key) ? $"{baseText} [ {key} ]" : baseText;
        }

        /// <summary>
        /// Does a reverse lookup in _customShortcuts (key to action name) by linear scan. It
        /// returns the first matching key in enumeration order, or an empty string when no key is
        /// bound to the action.
        /// </summary>
        private string GetShortcutKeyForAction(string action)
        {
            foreach (var kvp in _customShortcuts)
            {
                if (kvp.Value == action) return kvp.Key.ToString();
            }
            return "";
        }

        private void picLoop_Click(object sender, EventArgs e)
        {
            _isLooping = !_isLooping;
            UpdatePlayModeUI();
            // PlayMode_Changed is called with null sender and args, so that handler must not rely
            // on either.
            PlayMode_Changed(null, null);
        }

        /// <summary>
        /// If the resolved file does not exist, _watchFolders and the running watchers are left as
        /// they were. A JSON literal null becomes an empty list. Read or parse failures are logged
        /// rather than thrown.
        /// </summary>
        private void LoadWatchFolders()
        {
            try
            {
                string path = ResolveConfigPath(GetAppConfigPath("watchfolders.json"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "watchfolders.json"));
                if (File.Exists(path))
                {
                    string json = ReadTextWithBackup(path);
                    _watchFolders = JsonSerializer.Deserialize<List<WatchFolder>>(json) ?? new List<WatchFolder>();
                    InitializeWatchers();
                }
            }
            catch (Exception ex)
            {
                LogOperationalError("Watch folder config load failed", ex);
            }
        }

        private void SaveWatchFolders()
        {
            try
            {
                // Saving always targets the app-config location, even when loading read the copy
                // beside the executable.
                string path = GetAppConfigPath("watchfolders.json");
                string json = JsonSerializer.Serialize(_watchFolders);
                WriteTextAtomicWithBackup(path, json);
            }
            catch (Exception ex)
            {
                LogOperationalError("Watch folder config save failed", ex);
            }
        }

        /// <summary>
        /// Disposes all previous watchers and clears the dedupe state before rebuilding, so
        /// rerunning replaces watchers rather than stacking them. A folder is skipped, with a log
        /// entry, when it is null, has a blank path or target, or its directory is missing.
        /// </summary>
        private void InitializeWatchers()
        {
            foreach (var w in _watchers) w.Dispose();
            _watchers.Clear();
            lock (_watchFolderLock)
            {
                // Cleared under _watchFolderLock because background ingest tasks remove in-flight
                // keys under the same lock.
                _watchFolderRecentEvents.Clear();
                _watchFolderInFlight.Clear();
            }

            foreach (var folder in _watchFolders)
            {
                if (folder == null || string.IsNullOrWhiteSpace(folder.Path))
                {
                    LogOperationalMessage("Watch folder skipped: empty path.");
                    continue;
                }
                if (string.IsNullOrWhiteSpace(folder.TargetPlaylistName))
                {
                    LogOperationalMessage("Watch folder skipped, no target playlist: " + folder.Path);
                    continue;
                }
                if (!Directory.Exists(folder.Path))
                {
                    LogOperationalMessage("Watch folder skipped, path not found: " + folder.Path);
                    continue;
                }

                // Startup reconciliation: ingest files that already existed before this launch.
                foreach (var existingFile in Directory.GetFiles(folder.Path).Where(IsSupportedWatchMedia))
                {
                    ProcessDiscoveredFile(folder, existingFile);
                }

                var watcher = new FileSystemWatcher(folder.Path)
                {
                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite,
                    Filter = "*.*",
                    EnableRaisingEvents = true,
                    IncludeSubdirectories = true
                };

                // Watcher errors are only logged; the watcher is not recreated here.
                watcher.Error += (s, e) => LogOperationalError("Watch folder error: " + folder.Path, e.GetException());
                // Only Created and Renamed are handled, and Renamed passes the new full path. Each
                // lambda captures its own folder, because a foreach variable is fresh on every
                // iteration.
                watcher.Created += (s, e) => OnFileDiscovered(folder, e.FullPath);
                watcher.Renamed += (s, e) => OnFileDiscovered(folder, e.FullPath);
                _watchers.Add(watcher);
                LogOperationalMessage("Watch folder active: " + folder.Path + " -> " + folder.TargetPlaylistName);
            }
        }

        /// <summary>
        /// Runs on the watcher's thread. Under the lock it prunes old entries, then drops events
        /// whose key is in flight or was seen less than 10 s ago; otherwise it records the time and
        /// marks the key in flight. For example, Created at t=0 and a rename to the same path at
        /// t=3 are one ingest; an event at t=12, after the first finished, is processed again.
        /// </summary>
        private void OnFileDiscovered(WatchFolder config, string filePath)
        {
            if (!IsSupportedWatchMedia(filePath))
            {
                LogOperationalMessage("Watch folder ignored unsupported file: " + filePath);
                return;
            }

            string eventKey = GetWatchEventKey(config, filePath);
            lock (_watchFolderLock)
            {
                CleanupWatchFolderEventCache();
                if (_watchFolderInFlight.Contains(eventKey))
                {
                    LogOperationalMessage("Watch folder duplicate suppressed while processing: " + filePath);
                    return;
                }
                if (_watchFolderRecentEvents.TryGetValue(eventKey, out DateTime lastSeenUtc) &&
                    DateTime.UtcNow - lastSeenUtc < TimeSpan.FromSeconds(10))
                {
                    LogOperationalMessage("Watch folder duplicate event suppressed: " + filePath);
                    return;
                }
                _watchFolderRecentEvents[eventKey] = DateTime.UtcNow;
                _watchFolderInFlight.Add(eventKey);
            }

            // Run in background so we don't block the UI or other transfers
            Task.Run(() => {
                try
                {
                    // Give it a moment to finish writing
                    if (WaitForFile(filePath))
                    {
                        ProcessDiscoveredFile(config, filePath);
                    }
                    else
                    {
                        LogOperationalMessage("Watch folder timed out waiting for file: " + filePath);
                    }
                }
                finally
                {
                    // Removal sits in finally so a throw during the wait or processing cannot
                    // block the key forever. The recent timestamp stays, so the 10-second window
                    // still applies.
                    lock (_watchFolderLock)
                    {
                        _watchFolderInFlight.Remove(eventKey);
                    }
                }
            });
        }

        /// <summary>
        /// Polls once a second, up to 60 times. It succeeds when an exclusive FileShare.None open
        /// works and the non-zero length and last-write time have matched the previous poll twice
        /// in a row. The earliest success is the third poll: −1 gives 0, an unchanged file gives 1,
        /// then 2. A vanished file or an unexpected error returns false at once.
        /// </summary>
        private bool WaitForFile(string filePath)
        {
            int retries = 0;
            const int maxRetries = 60;
            long lastLength = -1;
            DateTime lastWriteUtc = DateTime.MinValue;
            int stableChecks = 0;
            
            while (retries < maxRetries)
            {
                try
                {
                    if (!File.Exists(filePath)) return false;
                    
                    var fi = new FileInfo(filePath);
                    // Zero-length files never count as stable, so an empty placeholder waits until
                    // content arrives or the retries run out.
                    stableChecks = fi.Length > 0 && fi.Length == lastLength && fi.LastWriteTimeUtc == lastWriteUtc
                        ? stableChecks + 1
                        : 0;
                    lastLength = fi.Length;
                    lastWriteUtc = fi.LastWriteTimeUtc;

                    // Try open + exclusive lock. For network copies (SMB) with FileShare.None can
                    // still fail/transient; require exclusive read lock and stable metadata twice.
                    using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        // Readiness is decided while the exclusive handle is open, and the handle
                        // is released on leaving the using block before the caller opens the file.
                        if (stableChecks >= 2)
                        {
                            return true;
                        }
                    }
                }
                catch (IOException)
                {
                    // A failed open means a writer still holds the file, so stability must be
                    // rebuilt from zero.
                    stableChecks = 0;
                }
                catch (Exception ex)
                {
                    LogOperationalError("Watch folder file-ready check failed for " + filePath, ex);
                    return false;
                }
                retries++;
                Thread.Sleep(1000); 
            }
            return false;
        }

        /// <summary>
        /// The extension check is repeated because the startup scan calls this method directly.
        /// BeginInvoke makes this return before the add happens, so OnFileDiscovered releases the
        /// in-flight key ahead of the actual insertion. Each file added triggers a full
        /// SavePlaylists.
        /// </summary>
        private void ProcessDiscoveredFile(WatchFolder config, string filePath)
        {
            if (!IsSupportedWatchMedia(filePath))
            {
                LogOperationalMessage("Watch folder skipped unsupported file: " + filePath);
                return;
            }
            
            LogOperationalMessage("Watch folder processing: " + filePath + " -> " + config.TargetPlaylistName);

            this.BeginInvoke(new Action(() => {
                // The target is matched case-insensitively by name, and the first match wins.
                var manager = _playlistManagers.FirstOrDefault(p => p.Name.Equals(config.TargetPlaylistName, StringComparison.OrdinalIgnoreCase));
                if (manager != null)
                {
                    var added = manager.AddFile(filePath, -1, false, false);
                    if (added != null)
                    {
                        LogOperationalMessage("Watch folder added: " + filePath + " -> " + manager.Name);
                        GenerateThumbnail(added, ActiveGrid);
                        SavePlaylists();
                        UpdatePlaylistTimes();
                    }
                    else
                    {
                        LogOperationalMessage("Watch folder add skipped by playlist manager, likely duplicate or missing file: " + filePath);
                    }
                }
                else
                {
                    LogOperationalMessage("Watch folder target playlist not found: " + config.TargetPlaylistName + " for " + filePath);
                }
            }));
        }

        /// <summary>
        /// The extension is lowercased with its leading dot, so "Clip.MP4" is looked up as ".mp4".
        /// _watchMediaExtensions therefore needs lowercase, dotted entries. Paths without an
        /// extension are rejected.
        /// </summary>
        private bool IsSupportedWatchMedia(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;

            string ext = Path.GetExtension(filePath);
            if (string.IsNullOrWhiteSpace(ext)) return false;

            return _watchMediaExtensions.Contains(ext.ToLowerInvariant());
        }

        /// <summary>
        /// Builds the key as target name, "|", then the normalized full path. The same file sent to
        /// two playlists is tracked separately, and relative and absolute spellings of one path
        /// collapse to one key. If GetFullPath fails, the raw path is used.
        /// </summary>
        private string GetWatchEventKey(WatchFolder config, string filePath)
        {
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(filePath);
            }
            catch
            {
                fullPath = filePath ?? "";
            }

            return (config?.TargetPlaylistName ?? "") + "|" + fullPath;
        }

        /// <summary>
        /// Called under _watchFolderLock from OnFileDiscovered. Entries older than 5 minutes are
        /// far past the 10-second suppression window, so pruning them only limits how large the
        /// dictionary grows. Keys are copied with ToList because removing entries while enumerating
        /// the dictionary would throw.
        /// </summary>
        private void CleanupWatchFolderEventCache()
        {
            DateTime cutoff = DateTime.UtcNow.AddMinutes(-5);
            var expiredKeys = _watchFolderRecentEvents
                .Where(kvp => kvp.Value < cutoff)
                .Select(kvp => kvp.Key)
                .ToList();

            foreach (var key in expiredKeys)
            {
                _watchFolderRecentEvents.Remove(key);
            }
        }
    }
}
