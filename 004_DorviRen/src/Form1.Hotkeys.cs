/*
 * Routes remote macro commands, local key presses and user-defined shortcuts to the form's
 * playback, playlist and audio routines, and builds the dialog where those shortcuts are edited.
 * Macro events are queued onto the form's thread with BeginInvoke. Each of them raises
 * `_sessionTriggers` and writes a log line. The shortcut mapper edits a copy of `_customShortcuts`
 * (keyed by key combination, valued by action name), and only Save writes that copy back. Hotkey
 * ids 0 to 99 are released while the mapper is open and registered again afterwards through
 * ApplyGlobalShortcuts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibVLCSharp.Shared;

namespace DorviRen {
    public partial class Form1 : Form {
        /// <summary>
        /// A null server returns at once. The lock covers both the check and the add, so two
        /// callers attaching the same server cannot both pass the check and subscribe twice, which
        /// would run every macro action twice per command. `logLabel` is upper-cased into each log
        /// line, with the sender's ip.
        /// </summary>
        private void AttachMacroHandlers(MacroServer? server, string logLabel) {
            if (server == null) return;
            lock (_macroHandlersAttached) {
                if (_macroHandlersAttached.Contains(server)) return;
                _macroHandlersAttached.Add(server);
            }

            // Every handler queues its work with BeginInvoke, so the counter, flags, grid and
            // player are touched on the form's thread and the server's thread does not wait for
            // the action to finish. Play, Next and Previous also record the sender in
            // `_lastTriggerSource`; Pause and Stop only count and log.
            server.OnPlay += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _lastTriggerSource = ip; AddLog($"{logLabel.ToUpper()} @ {ip}: PLAY", Color.FromArgb(145, 124, 247)); Play(); }));
            server.OnPause += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; AddLog($"{logLabel.ToUpper()} @ {ip}: PAUSE", Color.FromArgb(145, 124, 247)); _mediaPlayer?.Pause(); }));
            server.OnStop += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; AddLog($"{logLabel.ToUpper()} @ {ip}: STOP", Color.FromArgb(145, 124, 247)); StopItem(); }));
            server.OnNext += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _lastTriggerSource = ip; AddLog($"{logLabel.ToUpper()} @ {ip}: NEXT", Color.FromArgb(145, 124, 247)); PlayNext(); }));
            server.OnPrevious += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _lastTriggerSource = ip; AddLog($"{logLabel.ToUpper()} @ {ip}: PREV", Color.FromArgb(145, 124, 247)); PlayPrev(); }));

            // The three loop-mode commands each set a play mode and force looping on. LoopToggle
            // only flips `_isLooping` and keeps the current mode. RefreshTransportTally runs after
            // each state change so the display matches the new state.
            server.OnLoopFile += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _currentPlayMode = PlayMode.Single; _isLooping = true; RefreshTransportTally(); AddLog($"{logLabel.ToUpper()} @ {ip}: MODE -> LOOP SINGLE", Color.Orange); }));
            server.OnLoopList += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _currentPlayMode = PlayMode.Selected; _isLooping = true; RefreshTransportTally(); AddLog($"{logLabel.ToUpper()} @ {ip}: MODE -> LOOP LIST", Color.Orange); }));
            server.OnLoopAll += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _currentPlayMode = PlayMode.All; _isLooping = true; RefreshTransportTally(); AddLog($"{logLabel.ToUpper()} @ {ip}: MODE -> LOOP ALL", Color.Orange); }));
            server.OnLoopToggle += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _isLooping = !_isLooping; RefreshTransportTally(); AddLog($"{logLabel.ToUpper()} @ {ip}: LOOP {(_isLooping ? "ON" : "OFF")}", Color.Orange); }));
            server.OnShuffle += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                // ToList materialises the random order before Clear runs, so clearing cannot empty
                // the sequence still being sorted. The same Items collection is refilled in place.
                // UpdateStartTimes then recomputes start times for the new order before the grid,
                // saved playlists and next-item marker are refreshed.
                var rnd = new Random(); var shuffled = ActiveManager.Items.OrderBy(i => rnd.Next()).ToList();
                ActiveManager.Items.Clear(); shuffled.ForEach(ActiveManager.Items.Add); ActiveManager.UpdateStartTimes();
                ActiveGrid?.Refresh(); SavePlaylists(); RefreshNextItemIndicator();
                AddLog($"{logLabel.ToUpper()} @ {ip}: PLAYLIST SHUFFLED", Color.Orange);
            }));

            server.OnToggleAll += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                // The two flags are flipped independently, not set to one shared value. For
                // example, NDI muted with the monitor on becomes NDI on with the monitor muted.
                _ndiMuted = !_ndiMuted;
                _isMutedMain = !_isMutedMain;
                RefreshMuteUI(); UpdateNDIVolume(); UpdateLocalVolume();
                AddLog($"{logLabel.ToUpper()} @ {ip}: [MACRO] AUDIO TOGGLE (ALL)", Color.Orange);
            }));

            server.OnAddNext += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                // Add to Next, Duplicate and Remove reuse the context-menu handlers, which act on
                // the grid's current row, and pass null for sender and event arguments. With no
                // current row nothing runs and nothing is logged, but the trigger is still
                // counted.
                if(ActiveGrid?.CurrentRow != null) { addToNextToolStripMenuItem_Click(null, null!); AddLog($"{logLabel.ToUpper()} @ {ip}: ADDED TO NEXT", Color.LimeGreen); }
            }));
            server.OnDuplicate += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                if(ActiveGrid?.CurrentRow != null) { duplicateToolStripMenuItem_Click(null, null!); AddLog($"{logLabel.ToUpper()} @ {ip}: DUPLICATED ITEM", Color.LimeGreen); }
            }));
            server.OnRemove += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                if(ActiveGrid?.CurrentRow != null) { removeToolStripMenuItem_Click(null, null!); AddLog($"{logLabel.ToUpper()} @ {ip}: REMOVED ITEM", Color.Red); }
            }));

            server.OnSetIn += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                // Copies the player's current time in milliseconds onto the current row's item. It
                // needs both a player and a row bound to a PlaylistItem. For example, a Time of
                // 83500 is logged as 00:01:23.5000000.
                if(_mediaPlayer != null && ActiveGrid?.CurrentRow?.DataBoundItem is PlaylistItem item) {
                    item.InPoint = _mediaPlayer.Time;
                    ActiveGrid.Refresh();
                    AddLog($"{logLabel.ToUpper()} @ {ip}: SET IN @ {TimeSpan.FromMilliseconds(item.InPoint)}", Color.FromArgb(48, 159, 242));
                }
            }));
            server.OnSetOut += (ip) => this.BeginInvoke(new Action(() => {
                _sessionTriggers++;
                if(_mediaPlayer != null && ActiveGrid?.CurrentRow?.DataBoundItem is PlaylistItem item) {
                    item.OutPoint = _mediaPlayer.Time;
                    ActiveGrid.Refresh();
                    AddLog($"{logLabel.ToUpper()} @ {ip}: SET OUT @ {TimeSpan.FromMilliseconds(item.OutPoint)}", Color.FromArgb(48, 159, 242));
                }
            }));

            // Unlike the toggle, these commands set a fixed value, so sending the same command
            // twice leaves the same state.
            server.OnMuteNDI += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _ndiMuted = true; RefreshMuteUI(); UpdateNDIVolume(); AddLog($"{logLabel.ToUpper()} @ {ip}: NDI MUTED", Color.Red); }));
            server.OnUnmuteNDI += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _ndiMuted = false; RefreshMuteUI(); UpdateNDIVolume(); AddLog($"{logLabel.ToUpper()} @ {ip}: NDI UNMUTED", Color.LimeGreen); }));
            
            server.OnMuteLocal += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _isMutedMain = true; RefreshMuteUI(); UpdateLocalVolume(); AddLog($"{logLabel.ToUpper()} @ {ip}: MONITOR MUTED", Color.Red); }));
            server.OnUnmuteLocal += (ip) => this.BeginInvoke(new Action(() => { _sessionTriggers++; _isMutedMain = false; RefreshMuteUI(); UpdateLocalVolume(); AddLog($"{logLabel.ToUpper()} @ {ip}: MONITOR UNMUTED", Color.LimeGreen); }));

            // Assigned with `=`, so this replaces any earlier status callback rather than adding
            // one. It runs on the caller's thread, not through BeginInvoke. It returns four
            // pipe-separated fields: state, media file name, monitor, NDI, e.g.
            // "PLAYING|clip.mp4|ON|MUTED". IsPlaying is tested before Paused, and any other player
            // state reports IDLE. A null Mrl gives "NONE". Any exception returns "ERROR".
            server.OnStatusRequest = () => {
                try {
                    string vState = "IDLE"; string vPath = "NONE";
                    if (_mediaPlayer != null) {
                        if (_mediaPlayer.IsPlaying) vState = "PLAYING";
                        else if (_mediaPlayer.State == VLCState.Paused) vState = "PAUSED";
                        var media = _mediaPlayer.Media; if (media != null) vPath = Path.GetFileName(media.Mrl ?? "NONE");
                    }
                    return $"{vState}|{vPath}|{(_isMutedMain ? "MUTED" : "ON")}|{(_ndiMuted ? "MUTED" : "ON")}";
                } catch { return "ERROR"; }
            };
        }

        /// <summary>
        /// Adds a 50-pixel top-docked bar with a 3-pixel accent strip docked along its bottom. The
        /// logo is added only when its file exists, and the title then starts at x=140 to clear the
        /// 120-wide logo placed at x=10; otherwise it starts at x=15.
        /// </summary>
        private void AddBrandedHeader(System.Windows.Forms.Form dialog, string title) {
            Panel pnlHeader = new Panel { Dock = DockStyle.Top, Height = 50, BackColor = Color.FromArgb(20, 20, 20) };
            Panel pnlAccent = new Panel { Dock = DockStyle.Bottom, Height = 3, BackColor = _accentColor };
            pnlHeader.Controls.Add(pnlAccent);

            string logoPath = @"D:\Owner\CC\QUARILIX\QUARILIX NDI Assets\QUARILIX-Logo-T_NewBlue.png";
            if (File.Exists(logoPath)) {
                PictureBox picLogo = new PictureBox { Image = Image.FromFile(logoPath), SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(120, 40), Location = new Point(10, 5) };
                pnlHeader.Controls.Add(picLogo);
            }

            Label lblTitle = new Label { Text = title.ToUpper(), ForeColor = _accentColor, Font = new Font("Segoe UI", 10F, FontStyle.Bold), Location = new Point(File.Exists(logoPath) ? 140 : 15, 15), AutoSize = true };
            pnlHeader.Controls.Add(lblTitle);
            dialog.Controls.Add(pnlHeader);
        }

        // ==================================================================================
        // FEATURE: HOTKEYS
        // ==================================================================================

        private async void Form1_KeyDown(object? sender, KeyEventArgs e) {
            // Only KeyCode is tested, so these fire with or without modifiers (Ctrl+N still plays
            // next). Each returns early, so a custom binding on Space, Escape, N or B never
            // reaches the lookup at the end.
            if (e.KeyCode == Keys.Space) { AddLog("HOTKEY: PLAY", Color.Gray); Play(); e.Handled = true; return; }
            if (e.KeyCode == Keys.Escape) { AddLog("HOTKEY: STOP", Color.Gray); StopItem(); e.Handled = true; return; }
            if (e.KeyCode == Keys.N) { AddLog("HOTKEY: NEXT", Color.Gray); PlayNext(); e.Handled = true; return; }
            if (e.KeyCode == Keys.B) { AddLog("HOTKEY: PREV", Color.Gray); PlayPrev(); e.Handled = true; return; }
            // The name comes from the current count, e.g. three playlists give "Playlist 4". The
            // new playlist is awaited before SavePlaylists so it is included in the save.
            if (e.Control && e.KeyCode == Keys.T) { await AddNewPlaylist($"Playlist {_playlistManagers.Count + 1}", null); SavePlaylists(); e.Handled = true; return; }
            
            // UI Jump
            if (e.KeyCode == Keys.F1) {
                // Both branches select the first row whose item has the wanted status. Setting
                // CurrentCell selects that row, and no match leaves the selection unchanged. F1
                // without Alt also needs a player, and the key is marked handled either way.
                if (e.Alt) {
                    // Alt+F1: Jump to NEXT item
                    var grid = ActiveGrid;
                    if (grid != null) {
                        foreach (DataGridViewRow row in grid.Rows) {
                            if (row.DataBoundItem is PlaylistItem pi && pi.Status == PlayStatus.Next) {
                                grid.CurrentCell = row.Cells[0];
                                break;
                            }
                        }
                    }
                } else {
                    // F1: Jump to PLAYING item
                    var grid = ActiveGrid;
                    if (grid != null && _mediaPlayer != null) {
                        foreach (DataGridViewRow row in grid.Rows) {
                            if (row.DataBoundItem is PlaylistItem pi && pi.Status == PlayStatus.Playing) {
                                grid.CurrentCell = row.Cells[0];
                                break;
                            }
                        }
                    }
                }
                e.Handled = true;
            }

            // Reordering
            if (e.Control) {
                // The grid row index is used directly as the index into the manager's Items, so
                // rows and items are taken to be in the same order. The bounds check makes Up on
                // the first row (new index -1) and Down on the last row do nothing. Example: Down
                // on row 2 removes item 2 and inserts it at 3, then moves the current cell to
                // follow it.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
                    var grid = ActiveGrid;
                    if (grid != null && grid.CurrentRow != null) {
                        int oldIdx = grid.CurrentRow.Index;
                        int newIdx = e.KeyCode == Keys.Up ? oldIdx - 1 : oldIdx + 1;
                        if (newIdx >= 0 && newIdx < grid.Rows.Count) {
                            var manager = ActiveManager;
                            if (manager != null) {
                                var item = manager.Items[oldIdx];
                                manager.Items.RemoveAt(oldIdx);
                                manager.Items.Insert(newIdx, item);
                                grid.CurrentCell = grid.Rows[newIdx].Cells[0];
                                SavePlaylists();
                            }
                        }
                    }
                    e.Handled = true;
                }
            }

            // Add Clips
            if (e.Control && e.KeyCode == Keys.O) { btnAdd_Click(null, null!); e.Handled = true; }
            if (e.Control && e.KeyCode == Keys.L) { btnAdd_Click(null, null!); e.Handled = true; }

            // Custom bindings are looked up by KeyData, so a binding stored with modifier bits
            // (such as Ctrl+K) matches here as well. When global mode is on, this local lookup is
            // skipped so one press does not run the action twice.
            if (!_shortcutsGlobal && _customShortcuts.ContainsKey(e.KeyData)) { ExecuteShortcutAction(_customShortcuts[e.KeyData]); e.Handled = true; }
        }

        private void ShortcutsMenuItem_Click(object? sender, EventArgs e) { ShowShortcutMapper(); }

        /// <summary>
        /// Edits `pendingShortcuts`, which maps action name to key, the reverse of
        /// `_customShortcuts`. Nothing in the live map changes until Save. ShowDialog blocks until
        /// the dialog closes.
        /// </summary>
        private void ShowShortcutMapper() {
            System.Windows.Forms.Form dialog = new System.Windows.Forms.Form { Width = 550, Height = 720, Text = "Shortcut Mapper", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, BackColor = Color.FromArgb(30, 30, 30), ForeColor = Color.White, KeyPreview = true };
            AddBrandedHeader(dialog, "Shortcut Mapper");

            Panel pnlMappings = new Panel { Left = 10, Top = 60, Width = 530, Height = 480, AutoScroll = true, Padding = new Padding(0, 0, 25, 0) };
            dialog.Controls.Add(pnlMappings);

            // Hotkey ids 0 to 99 are released while the dialog is open, so pressing a key to
            // capture it is not swallowed by an existing global binding. Both Save and Cancel call
            // ApplyGlobalShortcuts to register them again. Closing the dialog with the window's
            // close box skips both buttons, so they are also registered again after it closes.
            for (int i = 0; i < 100; i++) UnregisterHotKey(this.Handle, i);

            // Each name is both a row label and the value Save writes into `_customShortcuts`.
            // Renaming one here leaves any stored binding under the old name without a row, though
            // it is still carried through pending and saved back.
            string[] actions = new string[] {
                "Play", "Stop", "Pause or Resume", "Next", "Previous", "Add to Next", "Duplicate Clip",
                "Toggle Loop", "Set Inpoint", "Set Outpoint", "Toggle NDI Mute", "Toggle Monitor",
                "Set Play All Mode", "Set Play Selection Mode", "Set Play Single Mode"
            };
            
            Dictionary<string, Keys> pendingShortcuts = new Dictionary<string, Keys>();
            // Inverting the map keeps one key per action. If two keys point to the same action,
            // the last one enumerated wins, and only that one survives a Save.
            foreach (var kvp in _customShortcuts) pendingShortcuts[kvp.Value] = kvp.Key;

            // An action with no entry, or whose file is missing, gets an empty icon. "Set Play
            // Single Mode" reuses the play icon.
            var iconMap = new Dictionary<string, string>
            {
                {"Play", "play.png"},
                {"Stop", "stop.png"},
                {"Pause or Resume", "pause.png"},
                {"Next", "next.png"},
                {"Previous", "prev.png"},
                {"Add to Next", "addNext.png"},
                {"Duplicate Clip", "dupclip.png"},
                {"Toggle Loop", "loop.png"},
                {"Set Inpoint", "inpoint.png"},
                {"Set Outpoint", "outpoint.png"},
                {"Toggle NDI Mute", "muteon.png"},
                {"Toggle Monitor", "muteoff.png"},
                {"Set Play All Mode", "all.png"},
                {"Set Play Selection Mode", "selection.png"},
                {"Set Play Single Mode", "play.png"}
            };
            string iconPath = @"D:\Owner\CC\QUARILIX Playout\Resources\Playout Assets";

            // Rows are 40 high and placed every 50 pixels. The fifteenth row starts at 700, well
            // past the 480-pixel panel, so AutoScroll adds a scrollbar.
            int yPos = 0;
            foreach (string action in actions) {
                Panel rowPanel = new Panel { Width = 510, Height = 40, Top = yPos, Left = 5 };
                
                PictureBox actionIcon = new PictureBox { Left = 5, Top = 5, Width = 30, Height = 30, SizeMode = PictureBoxSizeMode.Zoom };
                if (iconMap.ContainsKey(action)) {
                    string fullIconPath = Path.Combine(iconPath, iconMap[action]);
                    if (File.Exists(fullIconPath)) actionIcon.Image = Image.FromFile(fullIconPath);
                }

                Label lblAction = new Label { Text = action, Left = 45, Top = 10, Width = 150, Font = new Font("Segoe UI", 9F) };

                Button btnKey = new Button {
                    Text = pendingShortcuts.ContainsKey(action) ? FormatKeyString(pendingShortcuts[action]) : "[ Unbound ]",
                    Left = 200, Top = 5, Width = 220, Height = 30,
                    FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(45,45,45), ForeColor = Color.White
                };
                
                Button btnClear = new Button { Text = "X", Left = 430, Top = 5, Width = 30, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(60,20,20) };

                string currentAction = action;
                // The DarkRed back color doubles as the capture-mode flag that the KeyDown handler
                // checks. Focus sends the next key press to this button.
                btnKey.Click += (s, ev) => { btnKey.Text = "PRESS ANY KEY..."; btnKey.BackColor = Color.DarkRed; btnKey.Focus(); };
                
                btnKey.KeyDown += (s, ev) => {
                    if (btnKey.BackColor != Color.DarkRed) return;
                    ev.SuppressKeyPress = true; ev.Handled = true;
                    // Builds the same form as KeyData, the key code plus modifier bits, so it
                    // matches the lookup in Form1_KeyDown. Example: Ctrl+Shift+K gives
                    // K|Control|Shift. A press of only Ctrl, Alt or Shift returns before storing
                    // and stays in capture mode, waiting for a real key.
                    Keys combined = ev.KeyCode;
                    if (ev.Control) combined |= Keys.Control;
                    if (ev.Alt) combined |= Keys.Alt;
                    if (ev.Shift) combined |= Keys.Shift;
                    if (ev.KeyCode == Keys.ControlKey || ev.KeyCode == Keys.Menu || ev.KeyCode == Keys.ShiftKey) return;
                    
                    pendingShortcuts[currentAction] = combined;
                    btnKey.Text = FormatKeyString(combined);
                    btnKey.BackColor = Color.FromArgb(45,45,45);
                };

                // Removes the pending binding and resets the label. The back color is not reset,
                // so a row cleared while capturing keeps capturing.
                btnClear.Click += (s, ev) => { if (pendingShortcuts.ContainsKey(currentAction)) pendingShortcuts.Remove(currentAction); btnKey.Text = "[ Unbound ]"; };

                rowPanel.Controls.Add(actionIcon);
                rowPanel.Controls.Add(lblAction);
                rowPanel.Controls.Add(btnKey);
                rowPanel.Controls.Add(btnClear);
                pnlMappings.Controls.Add(rowPanel);
                
                yPos += 50;
            }

            // Starts from the current global mode. The new value is applied only on Save.
            CheckBox chkGlobal = new CheckBox { 
                Text = "Enable Global Shortcuts (Active even if minimized)", 
                Left = 20, Top = 550, Width = 400, Checked = _shortcutsGlobal,
                FlatStyle = FlatStyle.Flat
            };
            dialog.Controls.Add(chkGlobal);

            Button btnSave = new Button { Text = "SAVE SHORTCUTS", Left = 290, Top = 600, Width = 220, Height = 40, FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.Black, Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
            // Rebuilds the live map by inverting pending. If two actions were given the same key,
            // the later one overwrites the earlier, so one action silently loses its binding. The
            // map is saved and global hotkeys are registered again before the dialog closes.
            btnSave.Click += (s, ev) => { 
                _customShortcuts.Clear(); 
                foreach (var kvp in pendingShortcuts) _customShortcuts[kvp.Value] = kvp.Key; 
                _shortcutsGlobal = chkGlobal.Checked;
                SaveShortcuts(); 
                ApplyGlobalShortcuts();
                dialog.Close(); 
                ShowNotification("SHORTCUTS SAVED", _accentColor); 
            };
            dialog.Controls.Add(btnSave);

            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button { Text = "CANCEL", Left = 180, Top = 600, Width = 100, Height = 40, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(60,60,60), ForeColor = Color.White };
            // Discards pending edits. Registering again from the unchanged map restores the
            // hotkeys released when the dialog opened.
            btnCancel.Click += (s, ev) => { ApplyGlobalShortcuts(); dialog.Close(); };
            dialog.Controls.Add(btnCancel);

            System.Windows.Forms.Button btnReset = new System.Windows.Forms.Button { Text = "RESET DEFAULTS", Left = 20, Top = 600, Width = 150, Height = 40, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(60,60,60), ForeColor = Color.White };
            // After confirmation, defaults are applied and a new mapper opens so its rows show the
            // new bindings. It runs nested inside this call's ShowDialog, and this call's own
            // ApplyGlobalShortcuts follows once it returns.
            btnReset.Click += (s, ev) => { if (System.Windows.Forms.MessageBox.Show("Reset to factory defaults?", "Reset", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) { ApplyMandatoryDefaults(); dialog.Close(); ShowShortcutMapper(); } };
            dialog.Controls.Add(btnReset);

            dialog.ShowDialog();
            ApplyGlobalShortcuts();
        }

        /// <summary>
        /// Prefixes are added in a fixed order: Ctrl, Alt, Shift. With any modifier, only the
        /// key-code part is named; without one, the whole value is. Examples: K|Control|Shift gives
        /// "Ctrl+Shift+K", and F5 gives "F5".
        /// </summary>
        private string FormatKeyString(Keys key) {
            string formatted = "";
            if ((key & Keys.Control) == Keys.Control) formatted += "Ctrl+";
            if ((key & Keys.Alt) == Keys.Alt) formatted += "Alt+";
            if ((key & Keys.Shift) == Keys.Shift) formatted += "Shift+";
            formatted += (key & Keys.Modifiers) != 0 ? (key & Keys.KeyCode).ToString() : key.ToString();
            return formatted;
        }
    }
}
