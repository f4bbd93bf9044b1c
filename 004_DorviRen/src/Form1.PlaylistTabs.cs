/*
 * Builds and wires the playlist interface: it styles each playlist grid, creates a playlist
 * together with its hidden content control and its navigation tab button, switches which playlist
 * is active, and applies theme colors to controls. AddNewPlaylist registers a PlaylistManager in
 * _playlistManagers, _playlistControls and _playlistButtons, and stores the manager in the grid's
 * Tag, where the row drag-and-drop handler reads it back. A tab click makes one control visible
 * and sets _activeControl, from which ActiveGrid and ActiveManager are derived. Row selection cues
 * an item only when the player is idle and the item differs from _lastLoadedItem. Row and tab
 * reordering both end in SavePlaylists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq;
using LibVLCSharp.Shared;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Applies the dark style, adds seven fixed columns and attaches the hover, double-click,
        /// selection-cueing and row drag-and-drop handlers. A null grid returns at once and nothing
        /// is changed.
        /// </summary>
        private void InitializeMainGrid(DataGridView grid)
        {
            if (grid == null) return;

            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = Color.FromArgb(20, 20, 20);
            grid.ShowCellToolTips = false;
            grid.GridColor = Color.FromArgb(20, 20, 20);
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            grid.BorderStyle = BorderStyle.None;
            grid.RowHeadersVisible = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToOrderColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.EnableHeadersVisualStyles = false;
            grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(45, 45, 45);
            grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            grid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            // DoubleBuffered is not public on Control, so it is set through reflection. This cuts
            // flicker from the repeated Invalidate calls made during drag feedback.
            typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(grid, true, null);
            grid.DefaultCellStyle.BackColor = Color.FromArgb(20, 20, 20);
            grid.DefaultCellStyle.ForeColor = Color.White;
            grid.DefaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            grid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0, 150, 255);
            grid.DefaultCellStyle.SelectionForeColor = Color.White;
            // A row height of 50 leaves room for the zoomed thumbnails in the two image columns.
            grid.RowTemplate.Height = 50;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Disable user row addition/editing
            grid.AllowUserToAddRows = false;
            grid.ReadOnly = true;

            // Play has no DataPropertyName, so it is not filled from the bound PlaylistItem. Its
            // header uses the accent color, and its selection color is set to match so the header
            // looks the same when selected.
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Play", HeaderText = "PLAY", Width = 50, MinimumWidth = 50, Resizable = DataGridViewTriState.False });
            grid.Columns["Play"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns["Play"].DefaultCellStyle.Padding = new Padding(0, 0, 5, 0);
            grid.Columns["Play"].HeaderCell.Style.BackColor = _accentColor;
            grid.Columns["Play"].HeaderCell.Style.ForeColor = Color.Black;
            grid.Columns["Play"].HeaderCell.Style.SelectionBackColor = _accentColor;
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Entry", HeaderText = "ENTRY", DataPropertyName = "Entry", Width = 80, MinimumWidth = 80, Resizable = DataGridViewTriState.False });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Format", HeaderText = "FORMAT", DataPropertyName = "Format", Width = 60, MinimumWidth = 60, Resizable = DataGridViewTriState.False });
            // The column names "Image" and "Image2" are compared as strings by the double-click
            // and drag handlers below, so renaming either column means changing those checks too.
            // Zoom scales each thumbnail to fit the 80-pixel cell and keeps its aspect ratio.
            grid.Columns.Add(new DataGridViewImageColumn { Name = "Image", HeaderText = "FIRST FRAME", DataPropertyName = "Thumbnail", Width = 80, MinimumWidth = 80, ImageLayout = DataGridViewImageCellLayout.Zoom, Resizable = DataGridViewTriState.False });
            grid.Columns.Add(new DataGridViewImageColumn { Name = "Image2", HeaderText = "2.5 MIN", DataPropertyName = "Thumbnail2", Width = 80, MinimumWidth = 80, ImageLayout = DataGridViewImageCellLayout.Zoom, Resizable = DataGridViewTriState.False, Visible = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Title", HeaderText = "CLIP TITLE", DataPropertyName = "Title", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 200, MinimumWidth = 150 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Duration", HeaderText = "DURATION", DataPropertyName = "Duration", Width = 80, MinimumWidth = 80, Resizable = DataGridViewTriState.False });

            grid.ContextMenuStrip = gridContextMenu;
            grid.CellMouseEnter += PlaylistGrid_CellMouseEnter;
            grid.CellMouseLeave += PlaylistGrid_CellMouseLeave;
            // Double-clicking a header (RowIndex -1) is ignored. On a row, only the two image
            // columns react, and the second argument tells ShowImageInfo whether the 2.5-minute
            // image was clicked.
            grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                string colName = grid.Columns[e.ColumnIndex].Name;
                if (colName == "Image" || colName == "Image2")
                {
                    PlaylistItem item = grid.Rows[e.RowIndex].DataBoundItem as PlaylistItem;
                    if (item != null)
                    {
                        ShowImageInfo(item, colName == "Image2");
                    }
                }
            };
            // UpdatePlaylistTimes runs on every selection change, before any guard, so times
            // refresh even during initialization or batch loading. Cueing is then blocked while
            // the player is playing, or while it is paused and the active manager has an item
            // marked Playing. Example: with the player stopped, clicking row B cues B and stores
            // it in _lastLoadedItem; clicking B again does not cue it a second time.
            grid.SelectionChanged += (s, e) =>
            {
                UpdatePlaylistTimes();
                if (_isInitializing) return;
                if (ActiveManager == null || ActiveManager.IsBatchLoading || _isPreviewing) return;
                if (grid.CurrentRow == null) return;
                PlaylistItem item = grid.CurrentRow.DataBoundItem as PlaylistItem;
                if (item != null)
                {
                    bool itemAlreadyLoaded = (_lastLoadedItem == item);
                    // The Playing item is looked up in ActiveManager, not in the manager held in
                    // this grid's Tag.
                    PlaylistItem currentPlaying = ActiveManager.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                    bool isAnyPlaying = (_mediaPlayer != null && _mediaPlayer.IsPlaying);
                    bool isPausedWithCurrentlyCued = (_mediaPlayer != null && _mediaPlayer.State == VLCState.Paused && currentPlaying != null);

                    if (!isAnyPlaying && !isPausedWithCurrentlyCued && !itemAlreadyLoaded)
                    {
                        _lastLoadedItem = item;
                        CueItem(item);
                    }
                }
            };

            // Drag and Drop Integration
            grid.AllowDrop = true;
            // A left press on a row records a box the size of SystemInformation.DragSize, centered
            // on the pointer, along with the hit result. A press outside any row clears both, so
            // no drag can start from it.
            grid.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    var hit = grid.HitTest(e.X, e.Y);
                    if (hit.RowIndex >= 0)
                    {
                        Size dragSize = SystemInformation.DragSize;
                        _dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                        _lastMouseDownHit = hit;
                    }
                    else
                    {
                        _dragBoxFromMouseDown = Rectangle.Empty;
                        _lastMouseDownHit = null;
                    }
                }
            };
            grid.MouseMove += (s, e) =>
            {
                // A drag starts only once the pointer leaves the recorded box with the left button
                // still held. For example, if DragSize is 4×4, the box spans e.X-2 to e.X+2, so
                // moving 3 pixels starts the drag.
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left && _dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    if (_lastMouseDownHit != null && _lastMouseDownHit.RowIndex >= 0)
                    {
                        // Don't start row drag if in Image column
                        string colName = grid.Columns[_lastMouseDownHit.ColumnIndex].Name;
                        if (colName != "Image" && colName != "Image2")
                        {
                            // DoDragDrop blocks until the drop ends. Clearing the box afterwards
                            // stops the same press from starting a second drag.
                            grid.DoDragDrop(grid.Rows[_lastMouseDownHit.RowIndex], DragDropEffects.Move);
                            _dragBoxFromMouseDown = Rectangle.Empty;
                        }
                    }
                }
            };
            // The target row and whether the pointer is in its upper half are stored in
            // _dragTargetIndex and _isDragAbove. The grid is repainted only when one of them
            // changes, not on every mouse move. A target of -1 means the pointer is not over a
            // row.
            grid.DragOver += (s, e) =>
            {
                e.Effect = DragDropEffects.Move;
                Point p = grid.PointToClient(new Point(e.X, e.Y));
                var hit = grid.HitTest(p.X, p.Y);
                int oldTarget = _dragTargetIndex;
                bool oldAbove = _isDragAbove;

                if (hit.RowIndex >= 0)
                {
                    _dragTargetIndex = hit.RowIndex;
                    // Determine if dropping above or below row center
                    Rectangle rowRect = grid.GetRowDisplayRectangle(hit.RowIndex, false);
                    // Example: a row with Top 100 and Height 50 counts as "above" while Y is less
                    // than 125.
                    _isDragAbove = p.Y < rowRect.Top + rowRect.Height / 2;
                }
                else
                {
                    _dragTargetIndex = -1;
                }

                if (oldTarget != _dragTargetIndex || oldAbove != _isDragAbove)
                {
                    grid.Invalidate();
                }
            };
            grid.DragLeave += (s, e) =>
            {
                _dragTargetIndex = -1;
                grid.Invalidate();
            };
            // Only a DataGridViewRow dragged from this same grid is accepted. The manager comes
            // from the grid's Tag, and if it is missing nothing is moved.
            grid.DragDrop += (s, e) =>
            {
                _dragTargetIndex = -1;
                Point p = grid.PointToClient(new Point(e.X, e.Y));
                var hit = grid.HitTest(p.X, p.Y);
                if (hit.RowIndex >= 0 && e.Data.GetDataPresent(typeof(DataGridViewRow)))
                {
                    DataGridViewRow row = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                    if (row.DataGridView == grid)
                    {
                        PlaylistItem draggedItem = row.DataBoundItem as PlaylistItem;
                        var manager = grid.Tag as PlaylistManager; // Store manager in Tag

                        if (draggedItem != null && manager != null)
                        {
                            int targetIndex = hit.RowIndex;
                            Rectangle rowRect = grid.GetRowDisplayRectangle(hit.RowIndex, false);
                            // A drop in the lower half of a row inserts the item after that row.
                            if (p.Y >= rowRect.Top + rowRect.Height / 2)
                            {
                                targetIndex++;
                            }

                            int oldIndex = manager.Items.IndexOf(draggedItem);
                            // Example with A,B,C,D: dragging A (index 0) onto the lower half of C
                            // gives a target of 3. Because 3 is greater than 0 it becomes 2;
                            // removing A leaves B,C,D, and inserting at 2 gives B,C,A,D. The clamp
                            // keeps the index valid for Insert once the item has been removed.
                            if (oldIndex != targetIndex)
                            {
                                // Adjust target index if moving down because RemoveAt will shift items
                                if (targetIndex > oldIndex)
                                    targetIndex--;

                                // Clamp
                                targetIndex = Math.Max(0, Math.Min(targetIndex, manager.Items.Count - 1));
                                manager.Items.RemoveAt(oldIndex);
                                manager.Items.Insert(targetIndex, draggedItem);
                                // The new order is persisted straight away.
                                SavePlaylists();
                            }
                        }
                    }
                }
                // Repainting after every drop, accepted or not, clears the insertion feedback once
                // _dragTargetIndex is -1.
                grid.Invalidate();
            };
        }

        /// <summary>
        /// The grid's Tag and tab button both carry the manager, so handlers can find it. Files
        /// passed in are added with _isInitializing set, and only the first playlist created is
        /// shown automatically. Returns the new manager.
        /// </summary>
        private async Task<PlaylistManager> AddNewPlaylist(string name, List<string> initialFiles = null)
        {
            PlaylistManager manager = new PlaylistManager(_libVLC);
            manager.Name = name;
            _playlistManagers.Add(manager);

            // Create User Control for Tab Content
            PlaylistUserControl control = new PlaylistUserControl(manager, name);
            // The row drag-and-drop handler in InitializeMainGrid reads the manager back from this
            // Tag.
            control.Grid.Tag = manager;
            control.Grid.ContextMenuStrip = gridContextMenu;
            control.Visible = false; // Hidden by default

            // Uses the same cue rule as the grid's SelectionChanged handler, but checks this
            // playlist's manager. The times refresh, the "PLAYING" log line and the up-next update
            // run even when the item was not cued.
            control.ItemSelected += (s, item) =>
            {
                if (!_isInitializing && !manager.IsBatchLoading && !_isPreviewing)
                {
                    bool itemAlreadyLoaded = (_lastLoadedItem == item);
                    PlaylistItem currentPlaying = manager.Items.FirstOrDefault(i => i.Status == PlayStatus.Playing);
                    bool isAnyPlaying = (_mediaPlayer != null && _mediaPlayer.IsPlaying);
                    bool isPausedWithCurrentlyCued = (_mediaPlayer != null && _mediaPlayer.State == VLCState.Paused && currentPlaying != null);

                    if (!isAnyPlaying && !isPausedWithCurrentlyCued && !itemAlreadyLoaded)
                    {
                        _lastLoadedItem = item;
                        CueItem(item);
                    }
                }
                UpdatePlaylistTimes();
                AddLog($"PLAYING: {item.Title}", Color.FromArgb(255, 128, 0));
                UpdateUpNextDisplay();
            };

            // Start times are recalculated before saving, so the saved data reflects the new order
            // or contents.
            control.PlaylistChanged += (s, e) =>
            {
                control.Manager.UpdateStartTimes();
                SavePlaylists();
            };

            control.OpenInExplorerRequested += (s, item) =>
            {
                FindInExplorer();
            };

            control.AddToNextRequested += (s, item) =>
            {
                // The item from the event is not passed on; the menu handler is called with a null
                // sender and null arguments, as are the Preview and Explorer handlers.
                addToNextToolStripMenuItem_Click(null, null);
            };

            control.PreviewRequested += (s, item) =>
            {
                PreviewEntry_Click(null, null);
            };

            control.ImageDoubleClicked += (s, args) =>
            {
                ShowImageInfo(args.Item1, args.Item2);
            };

            // A modal progress dialog runs the refresh. Work starts in Shown, after the dialog's
            // message loop is running, and ShowDialog blocks until the dialog closes. Closing it
            // cancels the token, which is checked before each item and passed to
            // GenerateThumbnail.
            control.RefreshThumbnailsRequested += async (s, selectedItems) =>
            {
                using (Form progressForm = new Form())
                {
                    progressForm.Text = "BATCH UPDATING PREVIEWS";
                    progressForm.Size = new Size(400, 150);
                    progressForm.StartPosition = FormStartPosition.CenterParent;
                    progressForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    progressForm.BackColor = Color.FromArgb(45, 45, 45);
                    progressForm.ForeColor = Color.White;
                    progressForm.TopMost = true;

                    var cts = new CancellationTokenSource();
                    progressForm.FormClosing += (fs, fe) => cts.Cancel();

                    Label lbl = new Label { 
                        Text = $"Preparing to refresh {selectedItems.Count} items...", 
                        Dock = DockStyle.Fill, 
                        TextAlign = ContentAlignment.MiddleCenter, 
                        Font = new Font("Segoe UI", 10F) 
                    };
                    // Maximum equals the item count, and Value is set before each item is
                    // generated. With 3 items the bar reads 1, 2, 3. With 0 items the loop is
                    // skipped and the dialog closes at once.
                    ProgressBar pb = new ProgressBar { 
                        Style = ProgressBarStyle.Continuous, 
                        Dock = DockStyle.Bottom, 
                        Height = 25, 
                        Maximum = selectedItems.Count,
                        Value = 0
                    };
                    
                    progressForm.Controls.Add(lbl);
                    progressForm.Controls.Add(pb);

                    progressForm.Shown += async (fs, fe) =>
                    {
                        try
                        {
                            int processed = 0;
                            foreach (var item in selectedItems)
                            {
                                if (cts.Token.IsCancellationRequested) break;

                                processed++;
                                lbl.Text = $"Refreshing {processed} of {selectedItems.Count}:\n{item.Title}";
                                pb.Value = processed;

                                await GenerateThumbnail(item, control.Grid, true, cts.Token);
                            }
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            // Closing here also raises FormClosing and cancels the token, which
                            // has no further effect once the loop has ended.
                            if (progressForm.Visible) progressForm.Close();
                        }
                    };

                    progressForm.ShowDialog();
                }
            };

            pnlPlaylistContent.Controls.Add(control);
            _playlistControls.Add(control);

            // Create Tab Button
            PlaylistTabButton btn = new PlaylistTabButton();
            btn.Text = name;
            btn.Tag = manager;
            btn.Dock = DockStyle.Top;
            btn.Click += PlaylistTabButton_Click;

            // Drag and Drop Setup for Tabs
            btn.AllowDrop = true;
            // Each button's closure has its own dragStart. A drag begins after more than 5 pixels
            // of movement on either axis, and dragStart is then cleared so the press does not
            // start another drag.
            Point dragStart = Point.Empty;
            btn.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left) dragStart = e.Location;
            };
            btn.MouseMove += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && dragStart != Point.Empty)
                {
                    if (Math.Abs(e.X - dragStart.X) > 5 || Math.Abs(e.Y - dragStart.Y) > 5)
                    {
                        btn.DoDragDrop(btn, DragDropEffects.Move);
                        dragStart = Point.Empty;
                    }
                }
            };
            btn.DragOver += (s, e) =>
            {
                if (e.Data.GetDataPresent(typeof(PlaylistTabButton)))
                    e.Effect = DragDropEffects.Move;
            };
            // Dropping one tab onto another gives the dragged button the target's child index in
            // pnlPlaylistNav. Because the buttons are docked to the top, this changes their visual
            // order. Dropping a tab onto itself does nothing.
            btn.DragDrop += (s, e) =>
            {
                PlaylistTabButton draggedBtn = e.Data.GetData(typeof(PlaylistTabButton)) as PlaylistTabButton;
                if (draggedBtn != null && draggedBtn != btn)
                {
                    int targetIndex = pnlPlaylistNav.Controls.IndexOf(btn);
                    pnlPlaylistNav.Controls.SetChildIndex(draggedBtn, targetIndex);
                    SavePlaylists();
                }
            };

            // BringToFront puts the new button at index 0. With top docking, that places the new
            // tab below the existing ones.
            pnlPlaylistNav.Controls.Add(btn);
            btn.BringToFront();
            // This map from manager to button is what SwitchToPlaylist and the tab click handler
            // use to find and highlight a tab.
            _playlistButtons[manager] = btn;

            if (initialFiles != null)
            {
                // The flag makes the selection handlers that check it skip cueing while the files
                // are added.
                _isInitializing = true;
                foreach (var file in initialFiles)
                {
                    manager.AddFile(file, -1, false, false);
                }
                _isInitializing = false;
            }

            // Select if it's the first
            if (_playlistControls.Count == 1)
            {
                // Later playlists stay hidden until their tab is clicked.
                SwitchToPlaylist(manager);
            }

            return manager;
        }

        /// <summary>
        /// Ignores any sender that is not a PlaylistTabButton with a manager in its Tag. Otherwise
        /// it highlights only this button, shows only the matching control, sets _activeControl
        /// (null if no control matches) and _activeManager, then refreshes times and the up-next
        /// display.
        /// </summary>
        private void PlaylistTabButton_Click(object sender, EventArgs e)
        {
            if (sender is PlaylistTabButton btn && btn.Tag is PlaylistManager manager)
            {
                // Update Selection UI
                foreach (var b in _playlistButtons.Values) b.IsSelected = (b == btn);

                // Switch Visibility
                foreach (var control in _playlistControls)
                {
                    control.Visible = (control.Manager == manager);
                }

                _activeControl = _playlistControls.FirstOrDefault(c => c.Manager == manager);
                _activeManager = manager;

                UpdatePlaylistTimes();
                UpdateUpNextDisplay();
            }
        }

        private void SwitchToPlaylist(PlaylistManager manager)
        {
            if (_playlistButtons.ContainsKey(manager))
            {
                // Switching in code goes through the same click path, so the selection state and
                // visibility stay consistent. A manager without a button is ignored.
                PlaylistTabButton_Click(_playlistButtons[manager], EventArgs.Empty);
            }
        }

        private DataGridView ActiveGrid => _activeControl?.Grid;
        /// <summary>
        /// With no active control this falls back to the first manager, and to null when no
        /// playlists exist. It is derived from _activeControl, not from the _activeManager field.
        /// </summary>
        private PlaylistManager ActiveManager => _activeControl?.Manager ?? _playlistManagers.FirstOrDefault();

        /// <summary>
        /// Only Panel children are themed recursively; other containers are not entered.
        /// StyledTabControl is checked before TabControl, so a StyledTabControl gets
        /// StyleTabControl instead of the fallback branch.
        /// </summary>
        private void ApplyThemeToControl(Control c)
        {
            if (c is Button btn)
            {
                btn.FlatStyle = FlatStyle.Flat;
                // These three buttons still become flat but keep their own background colors.
                if (btn.Name == "btnMarkIn" || btn.Name == "btnMarkOut" || btn.Name == "btnResetIO")
                {
                    // Keep their specific colors
                }
                else
                {
                    btn.BackColor = _buttonColor;
                }
            }
            else if (c is PictureBox)
            {
                // Do nothing, NO BackColor = Transparent
            }
            else if (c is DataGridView dgv)
            {
                dgv.BackgroundColor = _panelColor;
                dgv.DefaultCellStyle.BackColor = _panelColor;
                dgv.DefaultCellStyle.ForeColor = Color.White;
                dgv.DefaultCellStyle.SelectionBackColor = _accentColor;
                dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
                dgv.GridColor = Color.FromArgb(50, 50, 50);
                dgv.BorderStyle = BorderStyle.None;
            }
            else if (c is Label lbl)
            {
                if (lbl.Name == "lblElapsed" || lbl.Name == "lblRemaining")
                {
                    lbl.ForeColor = Color.White;
                    // The elapsed and remaining labels switch to Consolas at their current size.
                    // Consolas is monospaced, so the digits keep the same width.
                    lbl.Font = new Font("Consolas", lbl.Font.Size, FontStyle.Bold);
                }
                else
                {
                    lbl.ForeColor = _textColor;
                }
                lbl.BackColor = Color.Transparent;
            }
            else if (c is Panel pnl)
            {
                // pnlTop and pnlBottom take the main back color, and every other panel takes the
                // panel color.
                pnl.BackColor = (pnl.Name == "pnlTop" || pnl.Name == "pnlBottom") ? _backColor : _panelColor;
                foreach (Control child in pnl.Controls) ApplyThemeToControl(child);
            }
            else if (c is StyledTabControl stc)
            {
                StyleTabControl(stc);
            }
            else if (c is TabControl tc)
            {
                // Fallback for managed TabControl
                try { NativeMethods.SetWindowTheme(tc.Handle, "", ""); } catch { }
            }
        }

        private void StyleTabControl(StyledTabControl tc)
        {
            if (tc == null) return;
            tc.Font = new Font("Segoe UI", 10, FontStyle.Bold);

            // Tabs on the left or right get an ItemSize of 60×200, and tabs on the top or bottom
            // get 200×45.
            if (tc.Alignment == TabAlignment.Left || tc.Alignment == TabAlignment.Right)
            {
                tc.ItemSize = new Size(60, 200);
            }
            else
            {
                tc.ItemSize = new Size(200, 45);
            }
        }
    }
}
