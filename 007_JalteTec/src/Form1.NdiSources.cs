/*
 * Manages the main form's routes, NDI source choice, phone overlay preview and saved settings.
 * Route cards and the edit dialog start or stop single routes through the router engine, then
 * refresh the previews and call QueueSettingsSave. QueueSettingsSave restarts a timer and does
 * nothing while _loadingSettings is set. NDI sources are first loaded after the form is shown and
 * are grouped into a tree by computer name. _suppressNdiSourceSelection is set while the code
 * clears or resets that tree, so those changes are not taken as user picks. The source picker is a
 * borderless form, built on demand, that hosts the existing picker panel.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using NewTek;
using NewTek.NDI;
using JalteTec.Models;

namespace JalteTec;

public partial class Form1 : Form
{
    /// <summary>
    /// Eases a meter toward its target, rising faster (32% of the gap) than it falls (7.5%). For
    /// example, 0.5 toward 1 gives 0.66, and 0.5 toward 0 gives 0.4625. Values below 0.001 snap to
    /// 0, so a decaying meter reaches zero instead of shrinking forever.
    /// </summary>
    private static float SmoothMeterLevel(float current, float target)
    {
        target = Math.Clamp(target, 0f, 1f);
        var smoothing = target > current ? 0.32f : 0.075f;
        var next = current + ((target - current) * smoothing);
        return next < 0.001f ? 0f : next;
    }

    /// <summary>
    /// Async void because it is a card event handler. The stop branch awaits the route's shutdown
    /// before refreshing the preview and queueing a save.
    /// </summary>
    private async void ToggleRouteFromCard(EncoderRoute route)
    {
        SelectRoute(route);

        if (IsRouteStarted(route))
        {
            route.Enabled = false;
            await StopSingleRouteAsync(route);
            RefreshCommandPreview();
            QueueSettingsSave();
            return;
        }

        route.Enabled = true;
        // Only send routes need an input source, so receive routes skip this check. Enabled is
        // reset here so the saved settings do not keep a route marked on that never started.
        if (route.Direction == RouteDirection.Send && string.IsNullOrWhiteSpace(ResolveRouteInputSource(route)))
        {
            route.Enabled = false;
            AppendLog($"{route.Name}: Start skipped. Assign a route NDI source or select a master NDI source first.");
            UpdateRouteCard(route);
            RefreshCommandPreview();
            QueueSettingsSave();
            return;
        }

        StartSingleRoute(route, false);
        RefreshCommandPreview();
        QueueSettingsSave();
    }

    private async void EditRouteFromCard(EncoderRoute route)
    {
        SelectRoute(route);

        // Encoding state is captured before the dialog opens, so the restart below uses the state
        // from before the edit.
        var encoding = IsRouteEncoding(route);

        using var dialog = new RouteEditDialog(route, BuildRouteInputSnapshot());
        CenterDialogOnCurrentScreen(dialog);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        // Tells the bound grid to re-read this route's row, since the dialog edited the object in
        // place.
        _routes.ResetItem(_routes.IndexOf(route));
        SyncPhoneOverlayControlsFromRoute();
        UpdatePhoneOverlayPreview();
        RefreshCommandPreview();
        RefreshEncoderSummary();
        RebuildRouteCards();
        // Routes only restart while the engine runs. A route that was encoding is stopped first,
        // then started again if it is still enabled, so the edited settings take effect.
        if (_routerEngine.IsRunning)
        {
            if (encoding)
            {
                StopSingleRoute(route);
            }

            if (route.Enabled)
            {
                StartSingleRoute(route, false);
            }
        }

        QueueSettingsSave();
    }

    /// <summary>
    /// Copies the current input labels into a snapshot for the edit dialog. A null label falls back
    /// to a fixed default text.
    /// </summary>
    private RouteInputSnapshot BuildRouteInputSnapshot()
    {
        return new RouteInputSnapshot(
            GetSelectedSourceName(),
            _selectedNdiSourceLabel?.Text ?? "",
            _videoInputResolutionLabel?.Text ?? "Waiting",
            _videoInputFrameRateLabel?.Text ?? "Waiting",
            _videoInputModeLabel?.Text ?? "NDI",
            _videoInputAudioLabel?.Text ?? "Embedded");
    }

    /// <summary>
    /// Uses the same geometry as RoutesGridRowPostPaint: 4 px side margins and a 20 px strip ending
    /// 2 px above the row bottom. Only that strip is repainted when progress text changes.
    /// </summary>
    private void InvalidateRouteProgressStrip(int rowIndex)
    {
        var rowBounds = _routesGrid.GetRowDisplayRectangle(rowIndex, false);
        // The rectangle is empty when the row is scrolled out of view, so there is nothing to
        // repaint.
        if (rowBounds.IsEmpty)
        {
            return;
        }

        var stripBounds = new Rectangle(rowBounds.Left + 4, rowBounds.Bottom - 22, Math.Max(1, rowBounds.Width - 8), 20);
        _routesGrid.Invalidate(stripBounds);
    }

    private void RoutesGridRowPostPaint(object? sender, DataGridViewRowPostPaintEventArgs e)
    {
        // Skips header or out-of-range rows, rows not bound to a route, and routes with no encoder
        // or audio progress text.
        if (e.RowIndex < 0 || e.RowIndex >= _routesGrid.Rows.Count || _routesGrid.Rows[e.RowIndex].DataBoundItem is not EncoderRoute route || (string.IsNullOrWhiteSpace(route.EncoderProgress) && string.IsNullOrWhiteSpace(route.AudioProgress)))
        {
            return;
        }

        const int stripHeight = 20;
        var stripBounds = new Rectangle(e.RowBounds.Left + 4, e.RowBounds.Bottom - stripHeight - 2, Math.Max(1, e.RowBounds.Width - 8), stripHeight);

        using var backBrush = new SolidBrush(Color.FromArgb(24, 27, 31));
        using var accentBrush = new SolidBrush(Color.FromArgb(48, 159, 242));
        using var borderPen = new Pen(Color.FromArgb(56, 64, 74));
        using var font = new Font("Consolas", 9.5f, FontStyle.Bold);
        using var format = new StringFormat
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center,
            Trimming = StringTrimming.EllipsisCharacter,
            FormatFlags = StringFormatFlags.NoWrap
        };

        e.Graphics.FillRectangle(backBrush, stripBounds);
        e.Graphics.DrawRectangle(borderPen, stripBounds);
        // Blank parts are dropped, so a route with only encoder progress shows that text with no
        // separator.
        var progressParts = new[] { route.EncoderProgress, route.AudioProgress }.Where(value => !string.IsNullOrWhiteSpace(value));
        e.Graphics.DrawString(string.Join("  |  ", progressParts), font, accentBrush, stripBounds, format);
    }

    private void RoutesGridCellPainting(object? sender, DataGridViewCellPaintingEventArgs e)
    {
        // Paints only column header cells: row index -1 with a real column. The top-left corner
        // cell has column index -1 and keeps its default look.
        if (e.RowIndex != -1 || e.ColumnIndex < 0 || e.Graphics is null)
        {
            return;
        }

        // Handled stops the grid drawing its default header over this custom one.
        e.Handled = true;
        using var backgroundBrush = new SolidBrush(Color.FromArgb(44, 48, 54));
        using var borderPen = new Pen(Color.FromArgb(92, 96, 104));
        using var textBrush = new SolidBrush(Color.White);
        using var font = new Font("Segoe UI", 10f, FontStyle.Bold);
        using var format = new StringFormat
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Center,
            Trimming = StringTrimming.EllipsisCharacter,
            FormatFlags = StringFormatFlags.NoWrap
        };

        e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);
        var textBounds = Rectangle.Inflate(e.CellBounds, -5, 0);
        e.Graphics.DrawString(Convert.ToString(e.Value) ?? string.Empty, font, textBrush, textBounds, format);
        // Width and height are reduced by one so the right and bottom border lines stay inside the
        // cell.
        e.Graphics.DrawRectangle(borderPen, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);
    }

    private void RoutesGridCellFormatting(object? sender, DataGridViewCellFormattingEventArgs e)
    {
        // Only the Status column is coloured. Other cells keep their normal style.
        if (e.RowIndex < 0 || e.ColumnIndex < 0 || _routesGrid.Columns[e.ColumnIndex].DataPropertyName != nameof(EncoderRoute.Status))
        {
            return;
        }

        var backColor = GetRouteStatusBackColor(Convert.ToString(e.Value));
        if (e.CellStyle is null)
        {
            return;
        }

        // The selection colours are set to the same values, so a selected row still shows its
        // status colour.
        e.CellStyle.BackColor = backColor;
        e.CellStyle.SelectionBackColor = backColor;
        e.CellStyle.ForeColor = Color.White;
        e.CellStyle.SelectionForeColor = Color.White;
    }

    /// <summary>
    /// Rebuilds the preview image from the selected route's overlay image, or from the shared
    /// template when the route has none.
    /// </summary>
    private void UpdatePhoneOverlayPreview()
    {
        if (pictureBoxPEO is null)
        {
            return;
        }

        var route = GetSelectedRoute();
        // The loaded image is always a fresh copy and is disposed after rendering, because the
        // rendered bitmap holds its own pixels.
        using var templateImage = LoadPreviewOverlayImage(route?.PhoneOverlayImagePath);
        var old = pictureBoxPEO.Image;
        pictureBoxPEO.Image = RenderPhoneOverlayBackgroundPreview(templateImage);
        // The old image is disposed unless it is the shared template, which other code still uses.
        if (!ReferenceEquals(old, _phoneOverlayTemplateImage))
        {
            old?.Dispose();
        }
    }

    /// <summary>
    /// Returns a new Bitmap in every case, so the caller can dispose it without touching
    /// _phoneOverlayTemplateImage. The file image is copied and disposed, so GDI+ releases its lock
    /// on the file at once.
    /// </summary>
    private Image? LoadPreviewOverlayImage(string? path)
    {
        if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
        {
            return _phoneOverlayTemplateImage is null ? null : new Bitmap(_phoneOverlayTemplateImage);
        }

        try
        {
            using var image = Image.FromFile(path);
            return new Bitmap(image);
        }
        catch
        {
            return _phoneOverlayTemplateImage is null ? null : new Bitmap(_phoneOverlayTemplateImage);
        }
    }

    private Bitmap RenderPhoneOverlayBackgroundPreview(Image? templateImage)
    {
        // Size is at least 1 px, because a Bitmap cannot be created with zero width or height
        // while the picture box is collapsed.
        var width = Math.Max(1, pictureBoxPEO.Width);
        var height = Math.Max(1, pictureBoxPEO.Height);
        var bitmap = new Bitmap(width, height);
        using var graphics = Graphics.FromImage(bitmap);
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

        if (templateImage != null)
        {
            graphics.DrawImage(templateImage, new Rectangle(0, 0, width, height));
        }
        else
        {
            using var backgroundBrush = new SolidBrush(Color.FromArgb(238, 244, 249));
            using var activeBrush = new SolidBrush(Color.FromArgb(48, 159, 242));
            using var borderPen = new Pen(Color.FromArgb(30, 70, 105));
            graphics.FillRectangle(backgroundBrush, 0, 0, width, height);
            // The accent bar is one fourteenth of the width but at least 5 px. A width of 280
            // gives 20, and a width of 42 gives 5.
            graphics.FillRectangle(activeBrush, 0, 0, Math.Max(5, width / 14), height);
            graphics.DrawRectangle(borderPen, 0, 0, width - 1, height - 1);
        }

        return bitmap;
    }

    /// <summary>
    /// Builds a pixel-unit font of at least 6 px. If the named font cannot be created, it falls
    /// back to Arial at the same size and style.
    /// </summary>
    private static Font CreateSizedFont(string fontName, float size, FontStyle style)
    {
        try
        {
            return new Font(fontName, Math.Max(6f, size), style, GraphicsUnit.Pixel);
        }
        catch
        {
            return new Font("Arial", Math.Max(6f, size), style, GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Keeps the preview host at 16:9 by setting its height from its width; 640 wide gives 360
    /// high. The button is laid out again because its position depends on the preview size.
    /// </summary>
    private void MaintainPreviewAspectRatio()
    {
        if (previewHost is null)
        {
            return;
        }

        var width = previewHost.Width;
        if (width <= 0)
        {
            return;
        }

        previewHost.Height = Math.Max(1, (int)Math.Round(width * 9d / 16d));
        LayoutPreviewSourceButton();
    }

    private void ConfigurePreviewSourceSelector()
    {
        EnsurePreviewSourceButtonParent();
        _selectNdiSourceButton.Cursor = Cursors.Hand;
        // The Click handler is removed before it is added, so calling this more than once does not
        // attach a second Click handler.
        _selectNdiSourceButton.Click -= SelectNdiSourceButton_Click;
        _selectNdiSourceButton.Click += SelectNdiSourceButton_Click;
        previewHost.MouseEnter += PreviewSourceSelector_MouseEnter;
        previewHost.MouseLeave += PreviewSourceSelector_MouseLeave;
        _ndiPreview.MouseEnter += PreviewSourceSelector_MouseEnter;
        _ndiPreview.MouseLeave += PreviewSourceSelector_MouseLeave;
        _selectNdiSourceButton.MouseEnter += PreviewSourceSelector_MouseEnter;
        _selectNdiSourceButton.MouseLeave += PreviewSourceSelector_MouseLeave;
        previewHost.Resize += (_, _) => LayoutPreviewSourceButton();
        _ndiPreview.Resize += (_, _) => LayoutPreviewSourceButton();
        LayoutPreviewSourceButton();
        // The selector button starts hidden and only appears on hover.
        SetPreviewSourceButtonVisible(false);
    }

    /// <summary>
    /// Moves the selector button into the preview control, so it draws over the video and is
    /// positioned in the preview's coordinates.
    /// </summary>
    private void EnsurePreviewSourceButtonParent()
    {
        if (_ndiPreview is null || _selectNdiSourceButton is null)
        {
            return;
        }

        _selectNdiSourceButton.BackColor = Color.Transparent;
        if (_selectNdiSourceButton.Parent == _ndiPreview)
        {
            return;
        }

        // Removing and re-adding a control can change its Visible state, so the old value is
        // restored afterwards.
        var visible = _selectNdiSourceButton.Visible;
        _selectNdiSourceButton.Parent?.Controls.Remove(_selectNdiSourceButton);
        _ndiPreview.Controls.Add(_selectNdiSourceButton);
        _selectNdiSourceButton.Visible = visible;
    }

    private void PreviewSourceSelector_MouseEnter(object? sender, EventArgs e)
    {
        SetPreviewSourceButtonVisible(true);
    }

    /// <summary>
    /// The visibility check is deferred with BeginInvoke. Moving from the preview onto the button
    /// raises a leave before the enter, so the cursor position decides after both events.
    /// </summary>
    private void PreviewSourceSelector_MouseLeave(object? sender, EventArgs e)
    {
        if (IsDisposed)
        {
            return;
        }

        BeginInvoke(new Action(() =>
        {
            if (IsDisposed || _ndiPreview is null)
            {
                return;
            }

            var previewClientPosition = _ndiPreview.PointToClient(Cursor.Position);
            // The button stays visible while the cursor is anywhere inside the preview, including
            // over the button itself.
            SetPreviewSourceButtonVisible(_ndiPreview.ClientRectangle.Contains(previewClientPosition));
        }));
    }

    private void LayoutPreviewSourceButton()
    {
        if (_ndiPreview is null || _selectNdiSourceButton is null)
        {
            return;
        }

        // Puts the button in the bottom-right corner with an 8 px margin. When the preview is
        // smaller than the button, each coordinate is held at 8.
        _selectNdiSourceButton.Location = new Point(
            Math.Max(8, _ndiPreview.ClientSize.Width - _selectNdiSourceButton.Width - 8),
            Math.Max(8, _ndiPreview.ClientSize.Height - _selectNdiSourceButton.Height - 8));
        _selectNdiSourceButton.BringToFront();
    }

    private void SetPreviewSourceButtonVisible(bool visible)
    {
        // Returns early when nothing changes, so hover events do not call BringToFront over and
        // over.
        if (_selectNdiSourceButton is null || _selectNdiSourceButton.Visible == visible)
        {
            return;
        }

        _selectNdiSourceButton.Visible = visible;
        if (visible)
        {
            _selectNdiSourceButton.BringToFront();
        }
    }

    /// <summary>
    /// Source discovery waits until the form is first shown.
    /// </summary>
    private void QueueInitialNdiSourceLoad()
    {
        Shown += FormShownLoadNdiSources;
    }

    private void FormShownLoadNdiSources(object? sender, EventArgs e)
    {
        // Unsubscribes at once so the delayed load runs only for the first Shown event.
        Shown -= FormShownLoadNdiSources;

        // A 350 ms one-shot timer lets the form finish its first paint before the source list is
        // built. The timer stops and disposes itself in its own Tick.
        var initialSourceLoadTimer = new System.Windows.Forms.Timer { Interval = 350 };
        initialSourceLoadTimer.Tick += (_, _) =>
        {
            initialSourceLoadTimer.Stop();
            initialSourceLoadTimer.Dispose();

            if (!IsDisposed)
            {
                LoadSources();
            }
        };
        initialSourceLoadTimer.Start();
    }

    private void LoadSources()
    {
        PopulateNdiSourcesTree();
    }

    /// <summary>
    /// Rebuilds the source tree as computer nodes, each with its source names as children, both
    /// sorted case-insensitively.
    /// </summary>
    private void PopulateNdiSourcesTree()
    {
        if (_ndiSourcesTree is null)
        {
            return;
        }

        try
        {
            // Clearing the nodes and resetting the selection raise selection events. The flag
            // makes the tree handlers ignore them until the finally block clears it.
            _suppressNdiSourceSelection = true;
            _ndiSourcesTree.BeginUpdate();
            _ndiSourcesTree.Nodes.Clear();

            var nodes = new SortedDictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (var source in _sourceProvider.GetSources())
            {
                // Names that do not split into a computer and a source are left out of the tree
                // and the count.
                if (TrySplitNdiSourceName(source.Name, out var computerName, out var sourceName))
                {
                    AddSourceNode(nodes, computerName, sourceName);
                }
            }

            foreach (var node in nodes)
            {
                var computerNode = new TreeNode(node.Key) { Name = node.Key };
                foreach (var sourceNode in node.Value)
                {
                    computerNode.Nodes.Add(new TreeNode(sourceNode) { Name = sourceNode });
                }

                _ndiSourcesTree.Nodes.Add(computerNode);
            }

            // The count is the number of distinct sources per computer. Two names that differ only
            // in case fold into one node and count once.
            _ndiSourcesCountLabel.Text = "Count: " + nodes.Values.Sum(static set => set.Count);
            // Set only on success, so a failed refresh makes ShowNdiSourcePicker try again on its
            // next call.
            _ndiSourcesPopulated = true;
            CollapseAllNodes(_ndiSourcesTree.Nodes);
            _ndiSourcesTree.SelectedNode = null;
        }
        catch (Exception ex)
        {
            // A failure is only logged, and the tree is left as far as it got.
            AppendLog("NDI source refresh failed: " + ex.Message);
        }
        finally
        {
            // EndUpdate and the flag reset run even after an exception, so the tree does not stay
            // frozen or keep ignoring selections.
            _ndiSourcesTree.EndUpdate();
            _suppressNdiSourceSelection = false;
        }
    }

    /// <summary>
    /// Adds a source under its computer, creating the computer's case-insensitive set on first use.
    /// Duplicate source names are ignored.
    /// </summary>
    private static void AddSourceNode(SortedDictionary<string, SortedSet<string>> nodes, string computerName, string sourceName)
    {
        if (!nodes.TryGetValue(computerName, out var sourceNodes))
        {
            sourceNodes = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            nodes[computerName] = sourceNodes;
        }

        sourceNodes.Add(sourceName);
    }

    /// <summary>
    /// Collapses every node at every depth by recursing into child collections.
    /// </summary>
    private static void CollapseAllNodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            node.Collapse();
            if (node.Nodes.Count > 0)
            {
                CollapseAllNodes(node.Nodes);
            }
        }
    }

    /// <summary>
    /// Used when no saved routes exist. The first route keeps the EncoderRoute defaults apart from
    /// its name and kind, and the UDP backup starts disabled.
    /// </summary>
    private void SeedDefaultRoutes()
    {
        _routes.Add(new EncoderRoute
        {
            Name = "Primary SRT",
            Kind = OutputKind.Srt
        });
        _routes.Add(new EncoderRoute
        {
            Name = "Backup UDP",
            Kind = OutputKind.Udp,
            Enabled = false,
            Address = "239.10.10.10",
            Port = 5000
        });
    }

    private void LoadSavedSettings()
    {
        // Set for the whole load, so route changes made here do not queue or write a save. The
        // finally block clears it even if loading fails.
        _loadingSettings = true;
        try
        {
            var settings = _settingsStore.Load();
            // A blank saved path falls back to the plain command name "ffmpeg". The engine gets
            // the trimmed text.
            _ffmpegPathTextBox.Text = string.IsNullOrWhiteSpace(settings.FfmpegPath) ? "ffmpeg" : settings.FfmpegPath;
            _routerEngine.FfmpegPath = _ffmpegPathTextBox.Text.Trim();
            _routes.Clear();
            foreach (var route in settings.Routes.Select(routeSettings => routeSettings.ToRoute()))
            {
                _routes.Add(route);
            }

            // An empty saved list is replaced with the default routes, so the app never starts
            // with no routes.
            if (_routes.Count == 0)
            {
                SeedDefaultRoutes();
            }
            
            SyncPhoneOverlayControlsFromRoute();
        }
        finally
        {
            _loadingSettings = false;
        }
    }

    /// <summary>
    /// Stop then Start restarts the timer's interval, so a burst of edits leaves a single pending
    /// tick.
    /// </summary>
    private void QueueSettingsSave()
    {
        if (_loadingSettings)
        {
            return;
        }

        _settingsSaveTimer.Stop();
        _settingsSaveTimer.Start();
    }

    /// <summary>
    /// Writes the trimmed ffmpeg path and every route, enabled or not, through the settings store.
    /// It does nothing during a load.
    /// </summary>
    private void SaveSettings()
    {
        if (_loadingSettings)
        {
            return;
        }

        var settings = new AppSettings
        {
            FfmpegPath = _ffmpegPathTextBox.Text.Trim(),
            Routes = _routes.Select(EncoderRouteSettings.FromRoute).ToList()
        };
        _settingsStore.Save(settings);
    }

    /// <summary>
    /// New routes start disabled. Only file routes get the default file path, and all other kinds
    /// get "output.ts".
    /// </summary>
    private void AddRoute(OutputKind kind)
    {
        _routes.Add(new EncoderRoute
        {
            Enabled = false,
            Name = $"{kind} output",
            Kind = kind,
            Address = DefaultAddress(kind),
            Port = DefaultPort(kind),
            Path = "/live/program",
            FilePath = kind == OutputKind.File ? DefaultFilePath() : "output.ts"
        });

        SyncPhoneOverlayControlsFromRoute();
    }

    /// <summary>
    /// The route is marked disabled and stopped before it leaves the list.
    /// </summary>
    private void RemoveSelectedRoute()
    {
        var selectedRoute = GetSelectedRoute();
        if (selectedRoute is not null)
        {
            selectedRoute.Enabled = false;
            StopSingleRoute(selectedRoute);
            _routes.Remove(selectedRoute);
        }
    }

    private void StartRoutes()
    {
        try
        {
            // Only enabled routes count toward the empty check. Send routes are checked separately
            // for an input source.
            var activeRoutes = _routes.Where(route => route.Enabled).ToList();
            var sendRoutes = activeRoutes.Where(route => route.Direction == RouteDirection.Send).ToList();

            if (activeRoutes.Count == 0)
            {
                AppendLog("Start skipped. Enable at least one route first.");
                _routesGrid.Refresh();
                RefreshAllRouteCards();
                UpdateHealthStrip(null);
                return;
            }

            // A send route with no input only logs a warning. Starting goes on, so enabled receive
            // routes still run.
            if (sendRoutes.Count > 0 && sendRoutes.Any(route => string.IsNullOrWhiteSpace(ResolveRouteInputSource(route))))
            {
                AppendLog("Some send route(s) have no input. Assign a route NDI source or select a master NDI source first. Receive route(s), if enabled, will still start.");
            }

            _routerEngine.FfmpegPath = _ffmpegPathTextBox.Text.Trim();
            // The engine gets the master source name and the full route list, enabled or not.
            _routerEngine.Start(GetSelectedSourceName(), _routes);
            _startButton.Enabled = false;
            _stopButton.Enabled = true;
            UpdateEncoderStatusBadge();
            _routesGrid.Refresh();
            RefreshAllRouteCards();
            UpdateHealthStrip(null);
        }
        catch (Exception ex)
        {
            AppendLog($"Start failed: {ex.Message}");
            UpdateEncoderStatusBadge();
            RefreshAllRouteCards();
            UpdateHealthStrip(null);
        }
    }

    private void PreviewSelectedSource()
    {
        var sourceName = GetSelectedSourceName();
        if (string.IsNullOrWhiteSpace(sourceName))
        {
            AppendLog("Preview skipped. Select an NDI source first.");
            return;
        }

        // A source name must split into computer and source parts before it can be selected for
        // preview.
        if (TrySplitNdiSourceName(sourceName, out var computerName, out var sourceOnlyName))
        {
            SetSelectedNdiSource(computerName, sourceOnlyName);
        }
        else
        {
            AppendLog("Preview skipped. Source name must look like Computer (Source): " + sourceName);
        }
    }

    private void SelectNdiSourceButton_Click(object? sender, EventArgs e)
    {
        ShowNdiSourcePicker(sender as Control);
    }

    private void RefreshNdiSourcesButton_Click(object? sender, EventArgs e)
    {
        LoadSources();
    }

    private void CloseNdiSourcePickerButton_Click(object? sender, EventArgs e)
    {
        HideNdiSourcePicker();
    }

    private void InstructionsButton_Click(object? sender, EventArgs e)
    {
        InstructionsDialog.Show(this);
    }

    /// <summary>
    /// Shows the floating picker next to the anchor control, which defaults to the preview's
    /// selector button.
    /// </summary>
    private void ShowNdiSourcePicker(Control? anchorControl = null)
    {
        // Fills the tree on first use if the delayed load has not run yet or failed.
        if (!_ndiSourcesPopulated)
        {
            PopulateNdiSourcesTree();
        }

        // Resets the tree to collapsed with no selection, with the flag set so the reset is not
        // taken as a source pick.
        _suppressNdiSourceSelection = true;
        try
        {
            CollapseAllNodes(_ndiSourcesTree.Nodes);
            _ndiSourcesTree.SelectedNode = null;
        }
        finally
        {
            _suppressNdiSourceSelection = false;
        }

        anchorControl ??= _selectNdiSourceButton;
        var form = GetNdiSourcePickerForm();
        var location = anchorControl.PointToScreen(Point.Empty);
        var screen = Screen.FromPoint(location);
        var bounds = screen.WorkingArea;

        // Opens 4 px below the anchor. It shifts left if it would pass the screen's right edge. It
        // flips above the anchor if it would pass the bottom; for example, anchor y 900, height
        // 30, form 300 and bottom 1080 give 934, then 596.
        var x = location.X;
        var y = location.Y + anchorControl.Height + 4;

        if (x + form.Width > bounds.Right)
        {
            x = bounds.Right - form.Width;
        }

        if (y + form.Height > bounds.Bottom)
        {
            y = location.Y - form.Height - 4;
        }

        // Final clamp so the form never starts left of or above the working area.
        x = Math.Max(bounds.Left, x);
        y = Math.Max(bounds.Top, y);

        form.Location = new Point(x, y);
        form.Size = _ndiSourcePickerPanel.Size;
        _ndiSourcePickerPanel.Visible = true;
        // Show is called only when the form is hidden, so repeated opens just move and re-focus
        // it.
        if (!form.Visible)
        {
            form.Show(this);
        }

        _ndiSourcePickerPanel.BringToFront();
        _ndiSourcesTree.BringToFront();

        form.Activate();
        form.BringToFront();
        _ndiSourcesTree.Focus();
    }

    /// <summary>
    /// Builds the borderless picker form when it is missing or disposed, moving the panel out of
    /// its old parent to fill the new form.
    /// </summary>
    private Form GetNdiSourcePickerForm()
    {
        if (_ndiSourcePickerForm is null || _ndiSourcePickerForm.IsDisposed)
        {
            _ndiSourcePickerPanel.Parent?.Controls.Remove(_ndiSourcePickerPanel);
            _ndiSourcePickerPanel.Dock = DockStyle.Fill;
            _ndiSourcePickerPanel.Visible = true;

            _ndiSourcePickerForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = _ndiSourcePickerPanel.Size,
                BackColor = _ndiSourcePickerPanel.BackColor,
                ForeColor = ForeColor
            };
            _ndiSourcePickerForm.Controls.Add(_ndiSourcePickerPanel);

            // When the form closes, the panel is released and the field cleared, so the next call
            // builds a fresh form.
            _ndiSourcePickerForm.FormClosing += (_, _) =>
            {
                ReleaseNdiSourcePickerPanel();
                _ndiSourcePickerForm = null;
            };
        }

        return _ndiSourcePickerForm;
    }
}
