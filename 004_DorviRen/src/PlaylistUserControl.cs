/*
 * Shows the playlist in a dark-themed DataGridView bound to Manager.Items, colours each row by its
 * play status and draws an in/out and playback progress bar inside the Title cell. The constructor
 * builds the grid first and the context menu second, because the menu attaches itself to Grid and
 * reads its selection. A left press records a drag box and hit result, and a mouse move outside
 * that box starts a row drag. DragOver stores the insertion marker that cell painting reads, and
 * DragDrop moves the item within Manager.Items. User actions are passed out through events, and
 * PlaylistChanged is raised after each reorder, duplicate or removal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DorviRen
{
    public class PlaylistUserControl : UserControl
    {
        public DataGridView Grid { get; private set; }
        public PlaylistManager Manager { get; private set; }
        public string PlaylistName { get; set; }
        /// <summary>
        /// Box centred on the left-button press point and sized by the system drag threshold;
        /// Rectangle.Empty means no drag is armed.
        /// </summary>
        private Rectangle _dragBoxFromMouseDown;
        /// <summary>
        /// Hit result of the last left press on a row; Grid_MouseMove uses its row to pick what to
        /// drag and its column to refuse thumbnail drags.
        /// </summary>
        private DataGridView.HitTestInfo _lastMouseDownHit;
        /// <summary>
        /// Row under the pointer during a drag, read by Grid_CellPainting to draw the insertion
        /// line; -1 means no marker is shown.
        /// </summary>
        private int _dragTargetIndex = -1;
        /// <summary>
        /// True draws the insertion line on the top edge of the target row, false on its bottom
        /// edge.
        /// </summary>
        private bool _isDragAbove = true;
        /// <summary>
        /// Shared accent colour for the Play header, the selection outline and the drop marker.
        /// </summary>
        private Color _accentColor = Color.FromArgb(0, 150, 255);

        public event EventHandler<PlaylistItem> ItemSelected;
        /// <summary>
        /// IsSecond is true when the double click landed on the Image2 column and false when it
        /// landed on Image.
        /// </summary>
        public event EventHandler<(PlaylistItem Item, bool IsSecond)> ImageDoubleClicked;
        public event EventHandler PlaylistChanged;
        public event EventHandler<PlaylistItem> OpenInExplorerRequested;
        public event EventHandler<PlaylistItem> AddToNextRequested;
        public event EventHandler<PlaylistItem> PreviewRequested;
        public event EventHandler<List<PlaylistItem>> RefreshThumbnailsRequested;

        /// <summary>
        /// Manager must not be null, because InitializeGrid binds the grid to Manager.Items.
        /// </summary>
        public PlaylistUserControl(PlaylistManager manager, string name)
        {
            Manager = manager;
            PlaylistName = name;
            this.Dock = DockStyle.Fill;
            this.BackColor = Color.FromArgb(20, 20, 20);

            InitializeGrid();
            InitializeContextMenu();
        }

        private void InitializeGrid()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                BackgroundColor = Color.FromArgb(20, 20, 20),
                ShowCellToolTips = false,
                GridColor = Color.FromArgb(20, 20, 20),
                CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal,
                BorderStyle = BorderStyle.None,
                RowHeadersVisible = false,
                AllowUserToResizeColumns = false,
                AllowUserToOrderColumns = false,
                AllowUserToResizeRows = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                EnableHeadersVisualStyles = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AllowUserToAddRows = false,
                ReadOnly = true,
                RowTemplate = { Height = 50 },
                AllowDrop = true
            };

            // DoubleBuffered is protected on Control, so it is set through reflection to reduce
            // flicker during drags and progress repaints; the null-conditional skips the call if
            // the property lookup fails.
            typeof(Control).GetProperty("DoubleBuffered", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(Grid, true);

            Grid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(45, 45, 45);
            Grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            Grid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            Grid.DefaultCellStyle.BackColor = Color.FromArgb(20, 20, 20);
            Grid.DefaultCellStyle.ForeColor = Color.White;
            Grid.DefaultCellStyle.Font = new Font("Segoe UI", 9, FontStyle.Bold);

            // Selection colours match the normal background, so selected rows get no fill;
            // selection is shown instead by the accent lines drawn in Grid_CellPainting.
            Grid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(20, 20, 20);
            Grid.DefaultCellStyle.SelectionForeColor = Color.White;

            // Play has no DataPropertyName, so its cells stay empty unless Grid_CellFormatting
            // supplies CUR, NEXT or DONE.
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Play", HeaderText = "PLAY", Width = 50, MinimumWidth = 50, Resizable = DataGridViewTriState.False });
            Grid.Columns["Play"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            Grid.Columns["Play"].DefaultCellStyle.Padding = new Padding(0, 0, 5, 0);
            Grid.Columns["Play"].HeaderCell.Style.BackColor = _accentColor;
            Grid.Columns["Play"].HeaderCell.Style.ForeColor = Color.Black;
            
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Entry", HeaderText = "ENTRY", DataPropertyName = "Entry", Width = 80, MinimumWidth = 80, Resizable = DataGridViewTriState.False });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Format", HeaderText = "FORMAT", DataPropertyName = "Format", Width = 60, MinimumWidth = 60, Resizable = DataGridViewTriState.False });
            // Presses on this column and on Image2 never start a row drag, which leaves their
            // double clicks for ImageDoubleClicked.
            Grid.Columns.Add(new DataGridViewImageColumn { Name = "Image", HeaderText = "FIRST FRAME", DataPropertyName = "Thumbnail", Width = 80, MinimumWidth = 80, ImageLayout = DataGridViewImageCellLayout.Zoom, Resizable = DataGridViewTriState.False });
            Grid.Columns.Add(new DataGridViewImageColumn { Name = "Image2", HeaderText = "2.5 MIN", DataPropertyName = "Thumbnail2", Width = 80, MinimumWidth = 80, ImageLayout = DataGridViewImageCellLayout.Zoom, Resizable = DataGridViewTriState.False, Visible = true });
            // Title is the only fill column, so it takes the remaining width, and that width sets
            // the length of the progress bar painted in it.
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Title", HeaderText = "CLIP TITLE", DataPropertyName = "Title", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 200, MinimumWidth = 150 });
            Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Duration", HeaderText = "DURATION", DataPropertyName = "Duration", Width = 80, MinimumWidth = 80, Resizable = DataGridViewTriState.False });

            Grid.SelectionChanged += (s, e) => 
            {
                // CurrentRow can be null while the bound list is empty or being rebuilt.
                if (Grid.CurrentRow != null && Grid.CurrentRow.DataBoundItem is PlaylistItem item)
                    ItemSelected?.Invoke(this, item);
            };

            Grid.CellDoubleClick += (s, e) => 
            {
                // RowIndex is -1 for the header row, so double clicks on headers are ignored.
                if (e.RowIndex >= 0 && Grid.Rows[e.RowIndex].DataBoundItem is PlaylistItem item)
                {
                     string colName = Grid.Columns[e.ColumnIndex].Name;
                     if (colName == "Image" || colName == "Image2")
                     {
                         ImageDoubleClicked?.Invoke(this, (item, colName == "Image2"));
                     }
                }
            };

            Grid.CellFormatting += Grid_CellFormatting;
            Grid.CellPainting += Grid_CellPainting;
            Grid.MouseDown += Grid_MouseDown;
            Grid.MouseMove += Grid_MouseMove;
            Grid.DragOver += Grid_DragOver;
            Grid.DragLeave += Grid_DragLeave;
            Grid.DragDrop += Grid_DragDrop;

            this.Controls.Add(Grid);
            // Binding comes last so the columns and handlers exist before rows are created; with
            // AutoGenerateColumns off, columns map to PlaylistItem properties only through
            // DataPropertyName.
            Grid.DataSource = Manager.Items;
        }
        
        /// <summary>
        /// Playback position in the same units as InPoint, OutPoint and TotalDuration; the painter
        /// uses it only for the row whose Status is Playing and only when it is above zero, and
        /// setting it does not trigger a repaint.
        /// </summary>
        public long PlaybackTime { get; set; } = 0;

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Looks the item up by row index, which relies on grid rows staying in the same order
            // as Manager.Items; the range check covers formatting calls made while the list is
            // changing.
            if (e.RowIndex < 0 || e.RowIndex >= Manager.Items.Count) return;
            var item = Manager.Items[e.RowIndex];

            // Copying the base colours into the selection colours keeps selected rows looking
            // unselected; the status branches below then override both, and other statuses keep
            // the defaults.
            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;

            if (item.Status == PlayStatus.Playing)
            {
                e.CellStyle.BackColor = Color.FromArgb(255, 120, 0);
                e.CellStyle.ForeColor = Color.Black;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor; 
                e.CellStyle.SelectionForeColor = Color.Black;
                
                if (Grid.Columns[e.ColumnIndex].Name == "Play")
                    e.Value = "CUR";
            }
            else if (item.Status == PlayStatus.Next)
            {
                e.CellStyle.BackColor = Color.FromArgb(0, 150, 255);
                e.CellStyle.ForeColor = Color.Black;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = Color.Black;
                
                if (Grid.Columns[e.ColumnIndex].Name == "Play")
                    e.Value = "NEXT";
            }
            else if (item.Status == PlayStatus.Played)
            {
                e.CellStyle.BackColor = Color.FromArgb(35, 35, 35);
                e.CellStyle.ForeColor = Color.FromArgb(100, 100, 100);
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                
                if (Grid.Columns[e.ColumnIndex].Name == "Play")
                    e.Value = "DONE";
            }
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have a row or column index of -1 and keep the grid's default painting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            
            // Paints every part except SelectionBackground, so the default selection fill never
            // appears; the overlays below are drawn on top.
            e.Paint(e.CellBounds, DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Focus);

            if (Grid.Columns[e.ColumnIndex].Name == "Title")
            {
                var item = Grid.Rows[e.RowIndex].DataBoundItem as PlaylistItem;
                // A TotalDuration of zero would divide by zero in the position maths, so items
                // without a total get no bar.
                if (item != null && item.TotalDuration > 0)
                {
                    // The bar is a 4-pixel strip 10 pixels above the bottom of the cell, inset 10
                    // pixels on each side.
                    int barH = 4;
                    int barY = e.CellBounds.Bottom - 10;
                    int barX = e.CellBounds.X + 10;
                    int barW = e.CellBounds.Width - 20;

                    using (var pen = new Pen(Color.FromArgb(60, 60, 60), 1))
                        e.Graphics.DrawLine(pen, barX, barY + barH/2, barX + barW, barY + barH/2);

                    // Example: barW 200, InPoint 30000, OutPoint 120000 and TotalDuration 150000
                    // give inX = barX + 40 and outX = barX + 160; an OutPoint of 0 gives outX =
                    // barX, so the range fill is skipped.
                    int inX = barX + (int)((double)barW * item.InPoint / item.TotalDuration);
                    int outX = barX + (int)((double)barW * item.OutPoint / item.TotalDuration);
                    
                    if (outX > inX)
                    {
                         using (var brush = new SolidBrush(Color.FromArgb(30, 30, 80)))
                         {
                             e.Graphics.FillRectangle(brush, inX, barY - 1, outX - inX, barH + 2);
                         }
                    }

                    if (item.Status == PlayStatus.Playing && PlaybackTime > 0)
                    {
                        // Clamped so a PlaybackTime beyond TotalDuration keeps the playhead on the
                        // bar.
                        int curX = barX + (int)((double)barW * PlaybackTime / item.TotalDuration);
                        curX = Math.Clamp(curX, barX, barX + barW);

                        Color barColor = Color.FromArgb(0, 120, 215);
                        // Remaining time is measured to the out mark, or to the end when OutPoint
                        // is 0. At 10000 or less the fill turns red and at 15000 or less amber, so
                        // OutPoint 120000 with PlaybackTime 108000 leaves 12000 and gives amber.
                        long rem = (item.OutPoint > 0 ? item.OutPoint : item.TotalDuration) - PlaybackTime;
                        if (rem <= 10000) barColor = Color.FromArgb(200, 0, 0);
                        else if (rem <= 15000) barColor = Color.FromArgb(200, 160, 0);

                        // The fill starts at the in mark, so a playhead still before InPoint gives
                        // right <= left and draws no fill.
                        int left = inX;
                        // The progress fill runs from the in mark to the playhead and stops at the
                        // out mark when one is set.
                        int right = item.OutPoint > 0 ? Math.Min(curX, outX) : curX;
                        if (right > left)
                        {
                            using (var brush = new SolidBrush(barColor))
                                e.Graphics.FillRectangle(brush, left, barY - 2, right - left, barH + 4);
                        }

                        // The white playhead is 3 pixels wide, centred on curX, and taller than
                        // the bar so it stands out.
                        using (var brush = new SolidBrush(Color.White))
                             e.Graphics.FillRectangle(brush, curX - 1, barY - 4, 3, barH + 8);
                    }

                    // The in and out markers are drawn last so they stay visible over the range
                    // fill and the progress fill.
                    using (var brushIn = new SolidBrush(Color.FromArgb(48, 159, 242)))
                        e.Graphics.FillRectangle(brushIn, inX - 2, barY - 2, 4, barH + 4);
                    using (var brushOut = new SolidBrush(Color.FromArgb(255, 50, 50)))
                        e.Graphics.FillRectangle(brushOut, outX - 2, barY - 2, 4, barH + 4);
                }
            }

            // Each cell of a selected row gets accent lines along its top and bottom, and the
            // first and last columns add 5-pixel end caps, so the whole row reads as one outlined
            // block.
            if (Grid.Rows[e.RowIndex].Selected)
            {
                using (var accentPen = new Pen(_accentColor, 2))
                {
                    e.Graphics.DrawLine(accentPen, e.CellBounds.Left, e.CellBounds.Top + 1, e.CellBounds.Right, e.CellBounds.Top + 1);
                    e.Graphics.DrawLine(accentPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);

                    if (e.ColumnIndex == 0)
                    {
                        using (var brush = new SolidBrush(_accentColor))
                            e.Graphics.FillRectangle(brush, e.CellBounds.X, e.CellBounds.Y, 5, e.CellBounds.Height);
                    }
                    if (e.ColumnIndex == Grid.ColumnCount - 1)
                    {
                        using (var brush = new SolidBrush(_accentColor))
                            e.Graphics.FillRectangle(brush, e.CellBounds.Right - 5, e.CellBounds.Y, 5, e.CellBounds.Height);
                    }
                }
            }

            // The marker sits on the top or bottom edge of the row under the pointer, matching the
            // slot that Grid_DragDrop will insert into.
            if (e.RowIndex == _dragTargetIndex && _dragTargetIndex >= 0)
            {
                using (var dragPen = new Pen(_accentColor, 4))
                {
                    int lineY = _isDragAbove ? e.CellBounds.Top : e.CellBounds.Bottom - 1;
                    e.Graphics.DrawLine(dragPen, e.CellBounds.Left, lineY, e.CellBounds.Right, lineY);
                }
            }

            // Handled stops the grid's own painting from drawing over these overlays.
            e.Handled = true;
        }

        private ContextMenuStrip _gridMenu;

        private void InitializeContextMenu()
        {
            _gridMenu = new ContextMenuStrip();
            _gridMenu.BackColor = Color.FromArgb(45, 45, 45);
            _gridMenu.ForeColor = Color.White;
            _gridMenu.ShowCheckMargin = false;
            _gridMenu.ShowImageMargin = false;

            // Enabled state is worked out again each time the menu opens; with no selection every
            // item, separators included, is disabled.
            _gridMenu.Opening += (s, e) => 
            {
                bool hasSelection = Grid.SelectedRows.Count > 0;
                foreach (ToolStripItem item in _gridMenu.Items)
                {
                    item.Enabled = hasSelection;
                }
            };

            var refreshThumbsItem = new ToolStripMenuItem("Refresh Thumbnails", null, (s, e) => 
            {
                // This action works on all selected rows, while Preview, Explorer, Add to Next and
                // Duplicate use only CurrentRow.
                var items = Grid.SelectedRows.Cast<DataGridViewRow>()
                    .Select(r => r.DataBoundItem as PlaylistItem)
                    .Where(i => i != null).ToList();
                
                if (items.Count > 0)
                {
                    RefreshThumbnailsRequested?.Invoke(this, items);
                }
            });
            refreshThumbsItem.ForeColor = Color.White;

            var previewItem = new ToolStripMenuItem("Preview Entry", null, (s, e) => 
            {
                if (Grid.CurrentRow?.DataBoundItem is PlaylistItem item) PreviewRequested?.Invoke(this, item);
            });

            var explorerItem = new ToolStripMenuItem("Open in Explorer", null, (s, e) => 
            {
                if (Grid.CurrentRow?.DataBoundItem is PlaylistItem item) 
                    OpenInExplorerRequested?.Invoke(this, item);
            });

            var nextItem = new ToolStripMenuItem("Add to Next", null, (s, e) => 
            {
                if (Grid.CurrentRow?.DataBoundItem is PlaylistItem item) 
                    AddToNextRequested?.Invoke(this, item);
            });

            var duplicateItem = new ToolStripMenuItem("Duplicate Entry", null, (s, e) => 
            {
                // The copy reuses the same thumbnail Image instances instead of generating new
                // ones, and Status is not copied.
                if (Grid.CurrentRow?.DataBoundItem is PlaylistItem item) 
                {
                    // Create a copy
                    var copy = new PlaylistItem 
                    {
                        FilePath = item.FilePath,
                        Title = item.Title + " (Copy)",
                        InPoint = item.InPoint,
                        OutPoint = item.OutPoint,
                        Duration = item.Duration,
                        TotalDuration = item.TotalDuration,
                        Format = item.Format,
                        Thumbnail = item.Thumbnail,
                        Thumbnail2 = item.Thumbnail2
                    };
                    
                    // Insert after current row
                    int currentIndex = Grid.CurrentRow.Index;
                    // When the current row is the last one, currentIndex + 1 equals Count, so the
                    // copy is appended.
                    Manager.Items.Insert(currentIndex + 1, copy);
                    PlaylistChanged?.Invoke(this, EventArgs.Empty);
                    Grid.Refresh();
                }
            });

            var removeItem = new ToolStripMenuItem("Remove from Playlist", null, (s, e) => 
            {
                if (Grid.SelectedRows.Count > 0)
                {
                    // The items are collected into a list first, so removing them does not change
                    // SelectedRows while it is being iterated.
                    var itemsToRemove = Grid.SelectedRows.Cast<DataGridViewRow>()
                        .Select(r => r.DataBoundItem as PlaylistItem)
                        .ToList();
                    
                    foreach(var item in itemsToRemove)
                        Manager.Items.Remove(item);
                        
                    // PlaylistChanged fires once for the whole batch, not once per removed item.
                    PlaylistChanged?.Invoke(this, EventArgs.Empty);
                    Grid.Refresh();
                }
            });

            _gridMenu.Items.AddRange(new ToolStripItem[] {
                refreshThumbsItem, previewItem, new ToolStripSeparator(), 
                explorerItem, new ToolStripSeparator(), 
                nextItem, duplicateItem, new ToolStripSeparator(),
                removeItem
            });

            // Restyles every item after it is added; the remove item is matched by its text, so
            // renaming it would lose the red colour.
            foreach (ToolStripItem item in _gridMenu.Items)
            {
                item.BackColor = Color.FromArgb(45, 45, 45);
                item.ForeColor = Color.White;
                if (item.Text == "Remove from Playlist") item.ForeColor = Color.FromArgb(255, 100, 100);
            }

            Grid.ContextMenuStrip = _gridMenu;
        }

        /// <summary>
        /// Only left presses on a row arm a drag; a left press elsewhere clears the box and hit, so
        /// a later move cannot start one.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var hit = Grid.HitTest(e.X, e.Y);
                if (hit.RowIndex >= 0)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // Example: with a 4x4 DragSize and a press at (100, 60), the box spans (98,
                    // 58) to (102, 62), and the drag starts once the pointer leaves it.
                    _dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                    _lastMouseDownHit = hit;
                }
                else
                {
                    _dragBoxFromMouseDown = Rectangle.Empty;
                    _lastMouseDownHit = null;
                }
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Rectangle.Empty means the last left press was not on a row.
                if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    if (_lastMouseDownHit != null && _lastMouseDownHit.RowIndex >= 0)
                    {
                        if (Grid.Columns[_lastMouseDownHit.ColumnIndex].Name == "Image" || Grid.Columns[_lastMouseDownHit.ColumnIndex].Name == "Image2")
                        {
                            return;
                        }

                        // The row object itself is the drag payload, and Grid_DragDrop accepts it
                        // only when it belongs to this grid.
                        Grid.DoDragDrop(Grid.Rows[_lastMouseDownHit.RowIndex], DragDropEffects.Move);
                    }
                }
            }
        }

        private void Grid_DragOver(object sender, DragEventArgs e)
        {
            // The effect is always Move at this point; rejecting foreign data is left to
            // Grid_DragDrop.
            e.Effect = DragDropEffects.Move;
            // Drag coordinates arrive in screen space and must be converted to client space before
            // hit testing.
            var clientPoint = Grid.PointToClient(new Point(e.X, e.Y));
            var hit = Grid.HitTest(clientPoint.X, clientPoint.Y);
            
            int oldTarget = _dragTargetIndex;
            bool oldAbove = _isDragAbove;

            if (hit.RowIndex >= 0)
            {
                _dragTargetIndex = hit.RowIndex;
                var rect = Grid.GetRowDisplayRectangle(hit.RowIndex, false);
                // A pointer in the upper half of the row means insert above it, and in the lower
                // half means insert below it.
                _isDragAbove = clientPoint.Y < (rect.Top + rect.Height / 2);
            }
            else
            {
                _dragTargetIndex = -1;
            }

            // The grid is invalidated only when the marker moves, which avoids a full repaint on
            // every DragOver.
            if (oldTarget != _dragTargetIndex || oldAbove != _isDragAbove)
                Grid.Invalidate();
        }

        private void Grid_DragLeave(object sender, EventArgs e)
        {
            // Clears the marker when the pointer leaves the grid during a drag.
            _dragTargetIndex = -1;
            Grid.Invalidate();
        }

        private void Grid_DragDrop(object sender, DragEventArgs e)
        {
            // The marker is cleared first so the final repaint shows no drop line, even when the
            // drop is rejected.
            _dragTargetIndex = -1;
            var clientPoint = Grid.PointToClient(new Point(e.X, e.Y));
            var hit = Grid.HitTest(clientPoint.X, clientPoint.Y);
            
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)) && (e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow)?.DataGridView == Grid)
            {
                int oldIndex = (e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow).Index;
                int targetIndex = hit.RowIndex;

                // Dropping below the last row targets Grid.RowCount, which means the end of the
                // list.
                if (targetIndex < 0) targetIndex = Grid.RowCount;
                else 
                {
                    var rect = Grid.GetRowDisplayRectangle(targetIndex, false);
                    int clientY = clientPoint.Y;
                    // The lower half of a row makes the target the slot after it, the same rule
                    // DragOver uses for the marker.
                    if (clientY >= (rect.Top + rect.Height / 2)) targetIndex++;
                }

                if (oldIndex != targetIndex)
                {
                    int insertIndex = targetIndex;
                    // RemoveAt shifts later indexes down by one, so targets after the old position
                    // are reduced. Moving row 1 into the slot before row 4 gives targetIndex 4 and
                    // insertIndex 3. Dropping just below the row's own position gives insertIndex
                    // equal to oldIndex, so nothing moves, but PlaylistChanged still fires.
                    if (oldIndex < insertIndex) insertIndex--; 

                    var item = Manager.Items[oldIndex];
                    Manager.Items.RemoveAt(oldIndex);
                    // The clamp keeps the index within 0..Count of the list after the removal.
                    insertIndex = Math.Max(0, Math.Min(insertIndex, Manager.Items.Count));
                    Manager.Items.Insert(insertIndex, item);
                    
                    PlaylistChanged?.Invoke(this, EventArgs.Empty);
                    Grid.Refresh();

                    // Selecting the moved row and making it current also raises SelectionChanged,
                    // and through it ItemSelected.
                    if (insertIndex >= 0 && insertIndex < Grid.RowCount)
                    {
                        Grid.ClearSelection();
                        Grid.Rows[insertIndex].Selected = true;
                        Grid.CurrentCell = Grid.Rows[insertIndex].Cells[0];
                    }
                }
            }
            // Repaints in every case so no drop marker is left behind.
            Grid.Invalidate();
        }
    }
}
