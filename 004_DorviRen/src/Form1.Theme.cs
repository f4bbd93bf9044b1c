/*
 * Styles the form's overlay labels, mark buttons and transport and playlist icons, and wires
 * progress-bar scrubbing, preview clicks and in/out marking for the active playlist. Scrubbing
 * runs from the mouse handlers through ScrubToPosition, which moves both the main and the monitor
 * player, then redraws the bar and the time labels; _isDraggingProgressBar and _isScrubbing are
 * shared between those handlers. Mark In, Mark Out and Reset edit PlaylistItem points on the
 * selected rows or the playing item, recompute start times and show a short-lived notification
 * label. Shortcuts map keys to action names, are loaded from and saved to JSON, and are registered
 * as system-wide hotkeys. WndProc turns hotkey messages and hardware media keys into playback
 * actions, mostly through ExecuteShortcutAction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Attaches the mouse and click handlers, then applies colors, fonts and owner-drawn Paint
        /// handlers. The paint lambdas read player and mode state at paint time, so an icon's
        /// highlight changes only when that control is repainted.
        /// </summary>
        private void EnsureCustomControls()
        {
            // Re-attach events idempotently (no-op if already bound by designer).
            if (progressBar1 != null)
            {
                // Removing a handler before adding it leaves exactly one subscription per handler,
                // because -= on a handler that was never attached does nothing.
                progressBar1.MouseDown -= ProgressBar1_MouseDown;
                progressBar1.MouseDown += ProgressBar1_MouseDown;
                progressBar1.MouseMove -= ProgressBar1_MouseMove;
                progressBar1.MouseMove += ProgressBar1_MouseMove;
                progressBar1.MouseUp -= ProgressBar1_MouseUp;
                progressBar1.MouseUp += ProgressBar1_MouseUp;
            }

            if (picPreview != null)
            {
                picPreview.MouseDown -= PicPreview_MouseDown;
                picPreview.MouseDown += PicPreview_MouseDown;
            }

            if (btnMarkIn != null)
            {
                btnMarkIn.Click -= BtnMarkIn_Click;
                btnMarkIn.Click += BtnMarkIn_Click;
            }

            if (btnMarkOut != null)
            {
                btnMarkOut.Click -= BtnMarkOut_Click;
                btnMarkOut.Click += BtnMarkOut_Click;
            }

            // Style and Configure Overlay Labels
            if (lblCurFile != null)
            {
                lblCurFile.BackColor = Color.Transparent;
                lblCurFile.ForeColor = Color.FromArgb(255, 165, 0); // Theme Orange
                lblCurFile.Font = new Font("Segoe UI", 10, FontStyle.Bold);
                // BringToFront keeps these labels drawn above the preview area they overlay.
                lblCurFile.BringToFront();
            }
            if (lblNextFile != null)
            {
                lblNextFile.BackColor = Color.Transparent;
                lblNextFile.ForeColor = _accentColor;
                lblNextFile.Font = new Font("Segoe UI", 10, FontStyle.Bold);
                lblNextFile.BringToFront();
            }

            // Theme ProgressBar
            if (progressBar1 != null)
            {
                progressBar1.Height = 24;
            }

            // Theme Buttons
            if (btnMarkIn != null)
            {
                btnMarkIn.BackColor = Color.FromArgb(0, 120, 215); // NDI Blue
                btnMarkIn.UseVisualStyleBackColor = false;
                btnMarkIn.ForeColor = Color.White;
                btnMarkIn.FlatStyle = FlatStyle.Flat;
            }

            if (btnMarkOut != null)
            {
                btnMarkOut.BackColor = Color.FromArgb(200, 0, 0); // Red
                btnMarkOut.UseVisualStyleBackColor = false;
                btnMarkOut.ForeColor = Color.White;
                btnMarkOut.FlatStyle = FlatStyle.Flat;
            }

            if (btnResetIO != null)
            {
                btnResetIO.BackColor = Color.FromArgb(255, 165, 0); // Company Orange
                btnResetIO.UseVisualStyleBackColor = false;
                btnResetIO.FlatStyle = FlatStyle.Flat;
                btnResetIO.ForeColor = Color.White;
                // Ensure text is sane
                btnResetIO.Text = "RESET";
            }
            // Theme Transport icons
            if (picPlay != null)
            {
                // Once _isClosing is set, the transport icons skip drawing entirely. Play is lit
                // green only while the player reports IsPlaying, and a null player counts as not
                // playing.
                picPlay.Paint += (s, e) => {
                    if (_isClosing) return;
                    bool playing = (_mediaPlayer?.IsPlaying == true);
                    DrawThemedBackground(e.Graphics, picPlay, playing ? Color.LimeGreen : Color.FromArgb(40, 40, 40), playing);
                };
            }
            if (picPause != null)
            {
                picPause.Paint += (s, e) => {
                    if (_isClosing) return;
                    // A null player gives a null State, which never equals Paused, so the icon
                    // stays dark.
                    bool paused = (_mediaPlayer?.State == LibVLCSharp.Shared.VLCState.Paused);
                    DrawThemedBackground(e.Graphics, picPause, paused ? Color.FromArgb(255, 128, 0) : Color.FromArgb(40, 40, 40), paused);
                };
            }
            if (picStop != null)
            {
                picStop.Paint += (s, e) => {
                    if (_isClosing) return;
                    // Both Stopped and Ended count as stopped, so the stop icon stays lit after a
                    // clip plays to its end.
                    bool stopped = (_mediaPlayer?.State == LibVLCSharp.Shared.VLCState.Stopped || _mediaPlayer?.State == LibVLCSharp.Shared.VLCState.Ended);
                    DrawThemedBackground(e.Graphics, picStop, stopped ? Color.Red : Color.FromArgb(40, 40, 40), stopped);
                };
            }
            if (picNext != null)
            {
                picNext.Paint += (s, e) => {
                    if (_isClosing) return;
                    DrawThemedBackground(e.Graphics, picNext, Color.FromArgb(40, 40, 40), false);
                };
            }
            if (picPrev != null)
            {
                picPrev.Paint += (s, e) => {
                    if (_isClosing) return;
                    DrawThemedBackground(e.Graphics, picPrev, Color.FromArgb(40, 40, 40), false);
                };
            }

            // Theme Playlist controls
            if (picLoop != null)
            {
                // The loop icon follows the _isLooping flag, and each of the three mode icons
                // lights only when _currentPlayMode equals its own mode. Together they act as a
                // radio group.
                picLoop.Paint += (s, e) =>
                {
                    bool on = _isLooping;
                    DrawThemedBackground(e.Graphics, picLoop, on ? Color.FromArgb(48, 159, 242) : Color.FromArgb(60, 60, 60), on);
                };
            }
            if (picSingle != null)
            {
                picSingle.Paint += (s, e) =>
                {
                    bool on = (_currentPlayMode == PlayMode.Single);
                    DrawThemedBackground(e.Graphics, picSingle, on ? Color.FromArgb(48, 159, 242) : Color.FromArgb(60, 60, 60), on);
                };
            }
            if (picList != null)
            {
                picList.Paint += (s, e) =>
                {
                    bool on = (_currentPlayMode == PlayMode.Selected);
                    DrawThemedBackground(e.Graphics, picList, on ? Color.FromArgb(48, 159, 242) : Color.FromArgb(60, 60, 60), on);
                };
            }
            if (picAll != null)
            {
                picAll.Paint += (s, e) =>
                {
                    bool on = (_currentPlayMode == PlayMode.All);
                    DrawThemedBackground(e.Graphics, picAll, on ? Color.FromArgb(48, 159, 242) : Color.FromArgb(60, 60, 60), on);
                    // Fallback manually drawn PLAY ALL icon
                    if (picAll.Image == null || picAll.Image.Width < 5)
                    {
                        // Draws two white triangles as a fallback when there is no image or the
                        // image is under 5 px wide.
                        using (Brush b = new SolidBrush(Color.White))
                        {
                            // The points are fractions of the box size. For a 40x40 box the first
                            // triangle is (12,12),(12,28),(20,20) and the second is
                            // (22,12),(22,28),(30,20).
                            int w = picAll.Width, h = picAll.Height;
                            PointF[] pts1 = { new PointF(w * 0.3f, h * 0.3f), new PointF(w * 0.3f, h * 0.7f), new PointF(w * 0.5f, h * 0.5f) };
                            PointF[] pts2 = { new PointF(w * 0.55f, h * 0.3f), new PointF(w * 0.55f, h * 0.7f), new PointF(w * 0.75f, h * 0.5f) };
                            e.Graphics.FillPolygon(b, pts1);
                            e.Graphics.FillPolygon(b, pts2);
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Restores the full in/out range for every selected grid row. When there is no grid or
        /// nothing is selected, it does this for the item currently playing instead; with neither,
        /// it does nothing.
        /// </summary>
        private void BtnResetIO_Click(object? sender, EventArgs e)
        {
            var mgr = ActiveManager; if (mgr == null) return;
            var selectedRows = new System.Collections.Generic.List<PlaylistItem>();
            if (ActiveGrid != null && ActiveGrid.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in ActiveGrid.SelectedRows)
                {
                    if (row.DataBoundItem is PlaylistItem item) selectedRows.Add(item);
                }
            }
            else
            {
                var playing = mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                if (playing != null) selectedRows.Add(playing);
            }

            if (selectedRows.Count == 0) return;

            foreach (var item in selectedRows)
            {
                // When the total length is unknown (0) but an out point exists, the out point
                // stands in as the total, so the range does not collapse to zero. For example,
                // Total 0 and Out 90000 become Total 90000, In 0 and Out 90000.
                if (item.TotalDuration == 0 && item.OutPoint > 0) item.TotalDuration = item.OutPoint;
                
                item.InPoint = 0;
                item.OutPoint = item.TotalDuration;
                // Duration is refreshed from PlayDuration only after both points have been
                // changed.
                item.Duration = item.PlayDuration;

                // The progress-bar markers belong to a single item, so they are reset only for the
                // playing item or the grid's current row.
                bool isVisible = false;
                if (item.Status == PlayStatus.Playing) isVisible = true;
                else if (ActiveGrid != null && ActiveGrid.CurrentRow?.DataBoundItem == item) isVisible = true;

                if (isVisible && progressBar1 != null)
                {
                    progressBar1.InPointPct = 0; 
                    progressBar1.OutPointPct = 1.0f;
                    progressBar1.Invalidate();
                }
            }
            // Start times are recomputed once, after all items have changed.
            mgr.UpdateStartTimes();
            ShowNotification($"{selectedRows.Count} ITEM(S) RESET", Color.Orange);
        }


        /// <summary>
        /// Capturing the mouse keeps MouseMove and MouseUp arriving even when the pointer is
        /// dragged past the bar's edges. The first seek happens right away on the click.
        /// </summary>
        private void ProgressBar1_MouseDown(object? sender, MouseEventArgs e)
        {
            if (_mediaPlayer != null)
            {
                _isScrubbing = true; 
                _isDraggingProgressBar = true;
                progressBar1!.Capture = true;
                ScrubToPosition(e.X);
            }
        }

        /// <summary>
        /// A move seeks only between a MouseDown and a MouseUp, because _isDraggingProgressBar is
        /// set on press and cleared on release.
        /// </summary>
        private void ProgressBar1_MouseMove(object? sender, MouseEventArgs e)
        {
            if (_isDraggingProgressBar && _mediaPlayer != null)
            {
                ScrubToPosition(e.X);
            }
        }

        /// <summary>
        /// Clears the drag state and releases capture unconditionally, so a release is handled even
        /// when the player is null. A player left paused by the seek is set to pause again.
        /// </summary>
        private void ProgressBar1_MouseUp(object? sender, MouseEventArgs e)
        {
            _isDraggingProgressBar = false;
            if (progressBar1 != null) progressBar1.Capture = false;
            if (_mediaPlayer != null) 
            { 
                _isScrubbing = false; 
                if (_mediaPlayer.State == LibVLCSharp.Shared.VLCState.Paused) 
                { 
                    _mediaPlayer.SetPause(true); 
                    if (_mediaPlayer != null) _mediaPlayer.SetPause(true);
                } 
            }
        }

        /// <summary>
        /// Maps a pixel position on the bar to a time and seeks to it. The total length comes from
        /// the player, falling back to the playing item or else the grid's focused item. With no
        /// known length, the method returns without doing anything.
        /// </summary>
        private void ScrubToPosition(int mouseX)
        {
            if (_mediaPlayer == null || progressBar1 == null) return;

            // Prefer focused item for duration lookup
            var mgr = ActiveManager;
            var item = mgr?.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
            if (item == null && ActiveGrid != null)
            {
                if (ActiveGrid.CurrentRow?.DataBoundItem is PlaylistItem focused)
                    item = focused;
            }

            // If the player reports a length of 0, for example before the media has been parsed,
            // the item's stored TotalDuration is used instead.
            long totalMs = _mediaPlayer.Length > 0 ? _mediaPlayer.Length : (item?.TotalDuration ?? 0L);
            if (totalMs <= 0) return;

            // Throttle scrub updates only (50ms)
            if ((DateTime.Now - _lastScrubTime).TotalMilliseconds < 50) return;
            _lastScrubTime = DateTime.Now;

            // Clamping covers captured drags past either edge. For example, mouseX 150 on a 600 px
            // bar with 120000 ms gives pct 0.25 and newTime 30000, and mouseX -20 gives pct 0.
            double pct = (double)mouseX / progressBar1.Width;
            pct = Math.Clamp(pct, 0, 1.0);

            long newTime = (long)(totalMs * pct);            _mediaPlayer.Time = newTime; // SYNC TARGET
            // Direct Monitor Sync
            if (_monitorPlayer != null) _monitorPlayer.Time = newTime;

            // Refresh frame if paused during seek
            if (_mediaPlayer.State == LibVLCSharp.Shared.VLCState.Paused) 
            {
                // A paused player does not repaint after a seek. Stepping one frame makes the new
                // position visible on both outputs.
                _mediaPlayer.NextFrame(); 
                if (_monitorPlayer != null) _monitorPlayer.NextFrame();
            }

            // The bar's Value is on a 0–100 scale, so 0.25 becomes 25.
            progressBar1.Value = (int)(pct * 100);

            // Continuing the example, 30000 ms shows 30 s elapsed and 90 s remaining. Max keeps
            // the countdown from going negative.
            long curSec = newTime / 1000;
            long remainSec = (totalMs / 1000) - curSec;
            if (lblElapsed != null) lblElapsed.Text = FormatTime(curSec);
            if (lblRemaining != null) lblRemaining.Text = FormatCountdown(Math.Max(0, remainSec));

            progressBar1.Invalidate();
        }

        /// <summary>
        /// A click on the preview seeks in proportion to its horizontal position. For example, x
        /// 200 on a 400 px preview with a 60000 ms length seeks to 30000. Clicks are ignored until
        /// the length is known.
        /// </summary>
        private void PicPreview_MouseDown(object? sender, MouseEventArgs e)
        {
            if (_mediaPlayer != null && _mediaPlayer.Length > 0)
            {
                double percent = (double)e.X / picPreview!.Width;
                _mediaPlayer.Time = (long)(_mediaPlayer.Length * percent);
            }
        }

        /// <summary>
        /// Sets the in point of every selected row to the player's current time. The playing item
        /// is used only when there is no grid at all; a grid with no selection makes this return
        /// without changes.
        /// </summary>
        private void BtnMarkIn_Click(object? sender, EventArgs e)
        {
            var mgr = ActiveManager; if (mgr == null) return;
            
            var selectedRows = new System.Collections.Generic.List<PlaylistItem>();
            if (ActiveGrid != null)
            {
                foreach (DataGridViewRow row in ActiveGrid.SelectedRows)
                {
                    if (row.DataBoundItem is PlaylistItem item) selectedRows.Add(item);
                }
            }
            else
            {
                var playing = mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                if (playing != null) selectedRows.Add(playing);
            }

            if (selectedRows.Count == 0 || _mediaPlayer == null) return;

            foreach (var item in selectedRows)
            {
                // Every selected item gets the same time, which is taken from whatever clip the
                // player currently holds.
                item.InPoint = _mediaPlayer.Time;
                item.Duration = item.PlayDuration;

                bool isVisible = false;
                if (item.Status == PlayStatus.Playing) isVisible = true;
                else if (ActiveGrid != null && ActiveGrid.CurrentRow?.DataBoundItem == item) isVisible = true;

                if (isVisible && progressBar1 != null && _mediaPlayer.Length > 0)
                {
                    // The marker is stored as a fraction of the media length. For example, an in
                    // point of 15000 in a 60000 ms clip gives 0.25.
                    progressBar1.InPointPct = (float)((double)item.InPoint / _mediaPlayer.Length);
                    progressBar1.Invalidate();
                }
            }
            
            mgr.UpdateStartTimes();
            // Unlike Reset, marking saves the playlists to disk straight away.
            SavePlaylists();
            ShowNotification("IN POINT SET", Color.FromArgb(48, 159, 242));
        }

        /// <summary>
        /// Mirrors BtnMarkIn_Click but writes the out point and the end marker. Target selection
        /// follows the same rules.
        /// </summary>
        private void BtnMarkOut_Click(object? sender, EventArgs e)
        {
            var mgr = ActiveManager; if (mgr == null) return;
            
            var selectedRows = new System.Collections.Generic.List<PlaylistItem>();
            if (ActiveGrid != null)
            {
                foreach (DataGridViewRow row in ActiveGrid.SelectedRows)
                {
                    if (row.DataBoundItem is PlaylistItem item) selectedRows.Add(item);
                }
            }
            else
            {
                var playing = mgr.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                if (playing != null) selectedRows.Add(playing);
            }

            if (selectedRows.Count == 0 || _mediaPlayer == null) return;

            foreach (var item in selectedRows)
            {
                item.OutPoint = _mediaPlayer.Time;
                item.Duration = item.PlayDuration;

                bool isVisible = false;
                if (item.Status == PlayStatus.Playing) isVisible = true;
                else if (ActiveGrid != null && ActiveGrid.CurrentRow?.DataBoundItem == item) isVisible = true;

                if (isVisible && progressBar1 != null && _mediaPlayer.Length > 0)
                {
                    // An out point of 45000 in a 60000 ms clip gives 0.75.
                    progressBar1.OutPointPct = (float)((double)item.OutPoint / _mediaPlayer.Length);
                    progressBar1.Invalidate();
                }
            }

            mgr.UpdateStartTimes();
            SavePlaylists();
            ShowNotification("OUT POINT SET", Color.Red);
        }

        /// <summary>
        /// Shows a colored label for 2 seconds. Invoke runs the creation on the UI thread and
        /// blocks the caller until it has finished.
        /// </summary>
        private void ShowNotification(string message, Color color)
        {
            this.Invoke(new Action(() => {
                Label lbl = new Label();
                lbl.Text = message;
                lbl.BackColor = color;
                lbl.ForeColor = Color.White;
                lbl.AutoSize = true;
                lbl.Padding = new Padding(10, 5, 10, 5);
                lbl.Font = new Font("Segoe UI", 12, FontStyle.Bold); 
                // Every notification uses this fixed position, so overlapping messages stack on
                // top of one another.
                lbl.Location = new Point(54, 570); // Standardized location
                
                this.Controls.Add(lbl);
                lbl.BringToFront();

                // A one-shot timer: on its first tick it removes and disposes the label, then
                // stops and disposes itself.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 2000;
                timer.Tick += (s, e) => {
                    this.Controls.Remove(lbl);
                    lbl.Dispose();
                    timer.Stop();
                    timer.Dispose();
                };
                timer.Start();
            }));
        }

        /// <summary>
        /// Replaces every existing binding with the F1–F11 and Ctrl+F11 set and forces global mode.
        /// It then re-registers the hotkeys before saving, so the running app and the saved file
        /// agree.
        /// </summary>
        private void ApplyMandatoryDefaults()
        {
            _customShortcuts.Clear();
            _customShortcuts[Keys.F1] = "Previous";
            _customShortcuts[Keys.F2] = "Play";
            _customShortcuts[Keys.F3] = "Pause or Resume";
            _customShortcuts[Keys.F4] = "Stop";
            _customShortcuts[Keys.F5] = "Next";
            _customShortcuts[Keys.F6] = "Add to Next";
            _customShortcuts[Keys.F7] = "Duplicate Clip";
            _customShortcuts[Keys.F8] = "Toggle Loop";
            _customShortcuts[Keys.F9] = "Set Inpoint";
            _customShortcuts[Keys.F10] = "Set Outpoint";
            _customShortcuts[Keys.F11] = "Toggle NDI Mute";
            _customShortcuts[Keys.Control | Keys.F11] = "Toggle Monitor";
            _shortcutsGlobal = true;
            ApplyGlobalShortcuts();
            SaveShortcuts();
        }

        /// <summary>
        /// ResolveConfigPath chooses between the per-app config location and a file beside the
        /// executable. A missing file, a null result from deserializing or any exception leaves the
        /// current bindings untouched; exceptions are only logged.
        /// </summary>
        private void LoadShortcuts()
        {
            try
            {
                string defaultConfig = GetAppConfigPath("shortcuts.json");
                string portableConfig = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shortcuts.json");
                string path = ResolveConfigPath(defaultConfig, portableConfig);
                if (System.IO.File.Exists(path))
                {
                    string json = ReadTextWithBackup(path);
                    var config = System.Text.Json.JsonSerializer.Deserialize<ShortcutConfig>(json);
                    if (config != null) 
                    { 
                        // The loaded dictionary replaces the current one completely, and the
                        // hotkeys are re-registered against it straight away.
                        _customShortcuts = config.Shortcuts; 
                        _shortcutsGlobal = config.Global;
                        ApplyGlobalShortcuts();
                    }
                }
            }
            catch (Exception ex)
            {
                LogOperationalError("Shortcut config load failed", ex);
            }
        }

        /// <summary>
        /// Always writes to the per-app config path, even when the bindings were loaded from the
        /// file beside the executable. Failures are logged rather than thrown.
        /// </summary>
        private void SaveShortcuts()
        {
            try
            {
                string path = GetAppConfigPath("shortcuts.json");
                var config = new ShortcutConfig { Shortcuts = _customShortcuts, Global = _shortcutsGlobal };
                string json = System.Text.Json.JsonSerializer.Serialize(config);
                WriteTextAtomicWithBackup(path, json);
            }
            catch (Exception ex)
            {
                LogOperationalError("Shortcut config save failed", ex);
            }
        }

        /// <summary>
        /// Registers each binding as a system-wide hotkey on this window. The registration id
        /// equals the binding's index in _hotkeyIds, which WndProc relies on to find the key again.
        /// </summary>
        private void ApplyGlobalShortcuts()
        {
            // First, unregister ALL previously registered hotkeys
            for (int i = 0; i < 100; i++)
            {
                UnregisterHotKey(this.Handle, i);
            }
            _hotkeyIds.Clear();

            if (!_shortcutsGlobal) return;

            int id = 0;
            foreach (var kvp in _customShortcuts)
            {
                uint modifiers = 0;
                Keys keyCode = kvp.Key;

                // Modifier flags are split off the Keys value. For example, Control|F11 becomes
                // MOD_CONTROL plus the plain F11 key code.
                if ((keyCode & Keys.Control) == Keys.Control) { modifiers |= MOD_CONTROL; keyCode &= ~Keys.Control; }
                if ((keyCode & Keys.Alt) == Keys.Alt) { modifiers |= MOD_ALT; keyCode &= ~Keys.Alt; }
                if ((keyCode & Keys.Shift) == Keys.Shift) { modifiers |= MOD_SHIFT; keyCode &= ~Keys.Shift; }

                // The key is added before registering, and id++ advances even on failure. This
                // keeps each list index matched to its id when some keys fail to register.
                _hotkeyIds.Add(kvp.Key);
                if (!RegisterHotKey(this.Handle, id++, modifiers, (uint)keyCode))
                {
                    // A failed registration shows a conflict notice, except for F12. BeginInvoke
                    // defers the notice so that registration finishes first.
                    if (kvp.Key != Keys.F12)
                    {
                        string keyName = kvp.Key.ToString();
                        this.BeginInvoke(new Action(() => {
                            ShowNotification("HOTKEY CONFLICT: " + keyName, System.Drawing.Color.Orange);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Both message branches fall through to base.WndProc, so normal window processing is never
        /// skipped.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                // The hotkey's wParam is the id given at registration. It is bounds-checked
                // against _hotkeyIds and then resolved to an action name through the current
                // bindings.
                int id = m.WParam.ToInt32();
                if (id >= 0 && id < _hotkeyIds.Count)
                {
                    Keys key = _hotkeyIds[id];
                    if (_customShortcuts.ContainsKey(key))
                    {
                        ExecuteShortcutAction(_customShortcuts[key]);
                    }
                }
            }
            else if (m.Msg == WM_APPCOMMAND)
            {
                // The application command is read from the upper 16 bits of lParam.
                int cmd = (int)((long)m.LParam >> 16 & 0xFFFF);
                // Handle Hardware Media Keys
                switch (cmd)
                {
                    case APPCOMMAND_MEDIA_PLAY_PAUSE:
                        _lastTriggerSource = "D6 / Multimedia";
                        // The media play/pause key toggles on the player's current state. Play is
                        // called even when there is no player.
                        if (_mediaPlayer != null && _mediaPlayer.IsPlaying) { _mediaPlayer.Pause(); AddLog("MEDIA KEY: PAUSE", Color.Cyan); }
                        else { Play(); AddLog("MEDIA KEY: PLAY", Color.Cyan); }
                        break;
                    case APPCOMMAND_MEDIA_STOP:
                        _lastTriggerSource = "D6 / Multimedia";
                        StopItem(); AddLog("MEDIA KEY: STOP", Color.Cyan); break;
                    case APPCOMMAND_MEDIA_NEXTTRACK:
                        _lastTriggerSource = "D6 / Multimedia";
                        PlayNext(); AddLog("MEDIA KEY: NEXT", Color.Cyan); break;
                    case APPCOMMAND_MEDIA_PREVIOUSTRACK:
                        _lastTriggerSource = "D6 / Multimedia";
                        PlayPrev(); AddLog("MEDIA KEY: PREV", Color.Cyan); break;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Records the keyboard as the trigger source right away, then queues the label update and
        /// the action on the UI thread. BeginInvoke returns before the action runs, and an unknown
        /// action name only updates the label.
        /// </summary>
        private void ExecuteShortcutAction(string action)
        {
            _lastTriggerSource = "D6 / Keyboard";
            // Log to Review (bottom pane) for confirmation
            this.BeginInvoke(new Action(() => {
                if (lblLastMacro != null) 
                {
                    lblLastMacro.Text = "LAST TRIGGER: " + action.ToUpper() + "\nSOURCE: KEYBOARD/HOTKEY";
                    lblLastMacro.ForeColor = Color.Yellow;
                }

                switch(action)
                {
                    case "Play": AddLog("MACRO: PLAY", Color.FromArgb(0, 255, 255)); Play(); ShowMacroNotification("PLAY"); break;
                    case "Stop": AddLog("MACRO: STOP", Color.FromArgb(0, 255, 255)); StopItem(); ShowMacroNotification("STOP"); break;
                    case "Pause or Resume": 
                        // LibVLC's Pause toggles between paused and playing. The log and
                        // notification text are chosen from IsPlaying as read straight afterwards.
                        _mediaPlayer?.Pause(); 
                        var isPlaying = _mediaPlayer?.IsPlaying ?? false;
                        AddLog("MACRO: " + (isPlaying ? "PAUSE" : "RESUME"), Color.FromArgb(0, 255, 255));
                        ShowMacroNotification("PAUSE/RESUME: " + (isPlaying ? "PAUSED" : "PLAYING"));
                        break;
                    case "Next": AddLog("MACRO: NEXT", Color.FromArgb(0, 255, 255)); PlayNext(); ShowMacroNotification("NEXT"); break;
                    case "Previous": AddLog("MACRO: PREV", Color.FromArgb(0, 255, 255)); PlayPrev(); ShowMacroNotification("PREVIOUS"); break;
                    // These actions reuse the menu and click handlers with null sender and args,
                    // so those handlers must not depend on either argument.
                    case "Add to Next": addToNextToolStripMenuItem_Click(null, null); break;
                    case "Duplicate Clip": duplicateToolStripMenuItem_Click(null, null); break;
                    case "Toggle Loop": 
                        picLoop_Click(null, null); 
                        AddLog("MACRO: LOOP " + (_isLooping ? "ON" : "OFF"), Color.FromArgb(0, 255, 255)); 
                        ShowMacroNotification("LOOP: " + (_isLooping ? "ON" : "OFF"));
                        break;
                    case "Set Inpoint":  AddLog("MACRO: SET IN", Color.FromArgb(0, 255, 255)); BtnMarkIn_Click(null, null); break;
                    case "Set Outpoint": AddLog("MACRO: SET OUT", Color.FromArgb(0, 255, 255)); BtnMarkOut_Click(null, null); break;
                    case "Toggle NDI Mute": 
                        // The mute flag is flipped first, so the UI refresh and the volume update
                        // both see the new state.
                        _ndiMuted = !_ndiMuted; RefreshMuteUI(); UpdateNDIVolume(); 
                        ShowMacroNotification(_ndiMuted ? "NDI MUTED" : "NDI UNMUTED");
                        break;
                    case "Toggle Monitor": 
                        ToggleMonitorState(); 
                        break;
                    // The three mode actions are not part of the default bindings and are
                    // reachable only through loaded shortcut configs. Each sets the mode and then
                    // runs the shared mode-change handler.
                    case "Set Play All Mode": _currentPlayMode = PlayMode.All; PlayMode_Changed(null, null); AddLog("MACRO: MODE -> ALL", Color.FromArgb(0, 255, 255)); ShowMacroNotification("MODE: PLAY ALL"); break;
                    case "Set Play Selection Mode": _currentPlayMode = PlayMode.Selected; PlayMode_Changed(null, null); AddLog("MACRO: MODE -> SELECTION", Color.FromArgb(0, 255, 255)); ShowMacroNotification("MODE: SELECTION"); break;
                    case "Set Play Single Mode": _currentPlayMode = PlayMode.Single; PlayMode_Changed(null, null); AddLog("MACRO: MODE -> SINGLE", Color.FromArgb(0, 255, 255)); ShowMacroNotification("MODE: SINGLE"); break;                }
            }));
        }
    }
}
