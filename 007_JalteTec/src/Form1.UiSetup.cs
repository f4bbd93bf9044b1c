/*
 * Builds the main form's dark-themed controls in code and then connects them to the router engine,
 * timers and handlers. The builders create the routes grid bound to `_routes`, a two-pane command
 * preview and log area, sidebar and status cards, and a hidden NDI source picker, storing several
 * controls in fields. `WireEvents` then subscribes to those field instances, so it reaches only
 * controls that exist when it runs. Grid edits and list changes fan out to preview, summary, card
 * and health-strip refreshes and to a settings save driven by a 600 ms timer. Closing the form is
 * intercepted so an async shutdown can finish behind a progress dialog before the window really
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using JalteTec.Models;
using JalteTec.Services;
using BrineTra;

namespace JalteTec;

public partial class Form1 : Form
{
    /// <summary>
    /// Columns are declared by hand because `AutoGenerateColumns` is off, so only these 17 columns
    /// appear. Each column binds to an `EncoderRoute` property through `DataPropertyName`. Combo
    /// columns take their items from enum values or from `VideoCodecs`, `OutputStandards` and
    /// `AudioCodecs`. A bound value that is not in a combo's list raises the grid's `DataError`
    /// event instead of displaying.
    /// </summary>
    private Control BuildRoutesGrid()
    {
        // With add and delete rows disabled, rows come and go only through the bound `_routes`
        // list. The add and remove buttons wired below change that list.
        _routesGrid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            BackgroundColor = Color.FromArgb(22, 24, 27),
            GridColor = Color.FromArgb(64, 68, 74),
            BorderStyle = BorderStyle.FixedSingle,
            DataSource = _routes
        };
        _routesGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(44, 48, 54);
        _routesGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        _routesGrid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10, FontStyle.Bold);
        _routesGrid.ColumnHeadersHeight = 30;
        // Header visual styles must be off, or the system theme draws the headers and ignores the
        // header colors set just above.
        _routesGrid.EnableHeadersVisualStyles = false;
        _routesGrid.DefaultCellStyle.BackColor = Color.FromArgb(31, 34, 38);
        _routesGrid.DefaultCellStyle.ForeColor = Color.White;
        _routesGrid.DefaultCellStyle.Font = new Font("Segoe UI", 10.5f, FontStyle.Bold);
        _routesGrid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(57, 92, 130);
        _routesGrid.DefaultCellStyle.SelectionForeColor = Color.White;
        // The 22-pixel bottom padding in a 58-pixel row keeps the cell text in the upper part of
        // each row and leaves a band free at the bottom. The row and cell painting handlers
        // attached in `WireEvents` draw on these same rows.
        _routesGrid.DefaultCellStyle.Padding = new Padding(2, 0, 2, 22);
        _routesGrid.RowTemplate.Height = 58;
        _routesGrid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(EncoderRoute.Enabled), HeaderText = "On", Width = 42 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.Name), HeaderText = "Name", Width = 120 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.Direction), HeaderText = "Direction", DataSource = Enum.GetValues<RouteDirection>(), Width = 82 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.Kind), HeaderText = "Type", DataSource = Enum.GetValues<OutputKind>(), Width = 78 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.Address), HeaderText = "IP / Host / File", Width = 150 });
        _routesGrid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(EncoderRoute.PhoneOverlayEnabled), HeaderText = "Phone", Width = 58 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.PhoneNumber), HeaderText = "Phone number", Width = 130 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.Mode), HeaderText = "Mode", DataSource = Enum.GetValues<SrtConnectionMode>(), Width = 86 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.Port), HeaderText = "Port", Width = 64 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.VideoCodec), HeaderText = "Codec", DataSource = VideoCodecs(), Width = 105 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.OutputSizeLabel), HeaderText = "Standard", DataSource = OutputStandards(), Width = 118 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.VideoBitrateKbps), HeaderText = "V kbps", Width = 72 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.AudioBitrateKbps), HeaderText = "A kbps", Width = 72 });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = nameof(EncoderRoute.AudioCodec), HeaderText = "A codec", DataSource = AudioCodecs(), Width = 82 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.AudioGainDb), HeaderText = "A gain", Width = 72 });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.LatencyMs), HeaderText = "Latency ms", Width = 82 });
        // Status is read-only and fills whatever width the fixed-width columns leave, but never
        // shrinks below 92 pixels.
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(EncoderRoute.Status), HeaderText = "Status", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, MinimumWidth = 92, ReadOnly = true });
        return _routesGrid;
    }

    /// <summary>
    /// Splits the area 48/52 percent, with the command preview on the left and the encoder log on
    /// the right. The two text areas are stored in `_previewTextBox` and `_logTextBox`.
    /// </summary>
    private Control BuildOutputMonitorPanel()
    {
        var layout = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            RowCount = 1,
            Margin = new Padding(0, 10, 0, 0)
        };
        layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48));
        layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52));

        var previewGroup = CreateGroup("Command preview");
        _previewTextBox = CreateTextArea();
        previewGroup.Controls.Add(_previewTextBox);

        var logGroup = CreateGroup("Encoder log");
        _logTextBox = CreateTextArea();
        logGroup.Controls.Add(_logTextBox);

        layout.Controls.Add(previewGroup, 0, 0);
        layout.Controls.Add(logGroup, 1, 0);
        return layout;
    }

    /// <summary>
    /// `active` only switches the background between the blue highlight and the dark gray used for
    /// inactive tabs.
    /// </summary>
    private static Label CreateTabLabel(string text, bool active)
    {
        return new Label
        {
            Text = text,
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            BackColor = active ? Color.FromArgb(48, 159, 242) : Color.FromArgb(47, 47, 47),
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9, FontStyle.Bold),
            BorderStyle = BorderStyle.FixedSingle
        };
    }

    /// <summary>
    /// The three strings are joined with `Environment.NewLine` into one label, so each argument
    /// appears on its own line. A 22-pixel `&gt;` glyph sits docked on the left.
    /// </summary>
    private static Control CreateStatusCard(string title, string line1, string line2)
    {
        var panel = new Panel
        {
            Dock = DockStyle.Fill,
            BackColor = Color.FromArgb(52, 52, 52),
            Padding = new Padding(16, 8, 12, 8),
            Margin = new Padding(0, 4, 0, 4)
        };
        panel.Controls.Add(new Label { Text = ">", Dock = DockStyle.Left, Width = 22, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 18, FontStyle.Bold), ForeColor = Color.White });
        panel.Controls.Add(new Label { Text = $"{title}{Environment.NewLine}{line1}{Environment.NewLine}{line2}", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Segoe UI", 9, FontStyle.Bold), ForeColor = Color.White });
        return panel;
    }

    /// <summary>
    /// Same layout as a status card but in the highlight blue. Its text is a fixed string, so it
    /// does not follow any route's actual mode, port or latency.
    /// </summary>
    private static Control CreateActiveNavCard()
    {
        var panel = new Panel
        {
            Dock = DockStyle.Fill,
            BackColor = Color.FromArgb(48, 159, 242),
            Padding = new Padding(16, 8, 12, 8),
            Margin = new Padding(0, 4, 0, 4)
        };
        panel.Controls.Add(new Label { Text = ">", Dock = DockStyle.Left, Width = 22, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 18, FontStyle.Bold), ForeColor = Color.White });
        panel.Controls.Add(new Label { Text = "Video Stream Output\r\nMode: SRT\r\nPort: 9530\r\nLatency (ms): 1000", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Segoe UI", 9, FontStyle.Bold), ForeColor = Color.White });
        return panel;
    }

    /// <summary>
    /// Stacks the sidebar buttons top-down without wrapping and scrolls when they overflow. No
    /// click handlers are attached to these buttons here.
    /// </summary>
    private static Control CreateNavStack()
    {
        var flow = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            AutoScroll = true
        };
        flow.Controls.Add(CreateSidebarButton("Network Interfaces"));
        flow.Controls.Add(CreateSidebarButton("Cloud Services"));
        flow.Controls.Add(CreateSidebarButton("Recording"));
        return flow;
    }

    /// <summary>
    /// The flow panel does not size its children, so each button gets a fixed 240x46 size. Its text
    /// carries a trailing `&gt;` pushed right by padding spaces.
    /// </summary>
    private static Button CreateSidebarButton(string text)
    {
        return new Button
        {
            Text = text + "     >",
            Width = 240,
            Height = 46,
            TextAlign = ContentAlignment.MiddleLeft,
            FlatStyle = FlatStyle.Flat,
            BackColor = Color.FromArgb(52, 52, 52),
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9.5f, FontStyle.Bold),
            Margin = new Padding(0, 4, 0, 8)
        };
    }

    /// <summary>
    /// Fills its layout cell. The 14-pixel top and bottom margins make the button shorter than the
    /// cell.
    /// </summary>
    private static Button CreateRoundArrowButton()
    {
        return new Button
        {
            Text = ">",
            Dock = DockStyle.Fill,
            FlatStyle = FlatStyle.Flat,
            BackColor = Color.FromArgb(56, 56, 56),
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 15, FontStyle.Bold),
            Margin = new Padding(4, 14, 0, 14)
        };
    }

    /// <summary>
    /// Lays out children at absolute pixel positions inside a fixed 311x248 panel. The panel starts
    /// hidden, so other code must position and show it. The count label starts at "Count: 0" and is
    /// stored in a field so it can be updated later.
    /// </summary>
    private Panel BuildNdiSourcePickerPanel()
    {
        var panel = new Panel
        {
            Size = new Size(311, 248),
            BackColor = Color.FromArgb(25, 26, 28),
            BorderStyle = BorderStyle.FixedSingle,
            Visible = false
        };

        var title = new Label
        {
            Text = "Network NDI Sources:",
            Location = new Point(13, 10),
            AutoSize = true,
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9.75f)
        };

        _ndiSourcesCountLabel = new Label
        {
            Text = "Count: 0",
            Location = new Point(164, 10),
            AutoSize = true,
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9.75f)
        };

        // `HideSelection = false` keeps the chosen source highlighted after focus moves to another
        // control.
        _ndiSourcesTree = new TreeView
        {
            BackColor = SystemColors.ControlDarkDark,
            ForeColor = Color.White,
            LineColor = Color.White,
            Font = new Font("Segoe UI", 9.75f),
            Location = new Point(14, 35),
            Size = new Size(283, 171),
            HideSelection = false
        };
        _ndiSourcesTree.AfterSelect += TreeViewNdiSourcesAfterSelect;

        var refresh = CreateButton("REFRESH");
        refresh.Location = new Point(13, 212);
        refresh.Size = new Size(78, 23);
        refresh.Margin = Padding.Empty;
        // REFRESH simply repopulates the tree. The X button reuses the same close handler that
        // `WireEvents` attaches to `_closeNdiSourcePickerButton`.
        refresh.Click += (_, _) => PopulateNdiSourcesTree();

        var close = CreateButton("X");
        close.Location = new Point(273, 212);
        close.Size = new Size(25, 23);
        close.Margin = Padding.Empty;
        close.Click += CloseNdiSourcePickerButton_Click;

        panel.Controls.Add(title);
        panel.Controls.Add(_ndiSourcesCountLabel);
        panel.Controls.Add(_ndiSourcesTree);
        panel.Controls.Add(refresh);
        panel.Controls.Add(close);
        return panel;
    }

    private void WireEvents()
    {
        // Engine events are forwarded to the log and to per-route row refreshes.
        _routerEngine.LogReceived += (_, message) => AppendLog(message);
        _routerEngine.RouteUpdated += (_, route) => RefreshRouteRow(route);
        _routerEngine.AudioLevelReceived += HandleAudioLevelReceived;
        _routerEngine.RouteSnapshotReceived += HandleRouteSnapshotReceived;
        // The tick stops the timer before calling `SaveSettings`, so one started timer produces
        // one save rather than a save every 600 ms.
        _settingsSaveTimer.Interval = 600;
        _settingsSaveTimer.Tick += (_, _) =>
        {
            _settingsSaveTimer.Stop();
            SaveSettings();
        };
        // Meters are redrawn every 50 ms (20 times a second) from the moment events are wired,
        // whether or not any route is running.
        _audioMeterTimer.Interval = 50;
        _audioMeterTimer.Tick += (_, _) => UpdateAudioMeters();
        _audioMeterTimer.Start();
        _ffmpegPathTextBox.TextChanged += (_, _) =>
        {
            // The trimmed path is pushed to the engine on every keystroke, so a path with stray
            // spaces is still used as typed without them.
            _routerEngine.FfmpegPath = _ffmpegPathTextBox.Text.Trim();
            QueueSettingsSave();
        };
        // Any change to the route list rebuilds all route cards and resets the health strip with
        // no route selected, besides refreshing the preview and queuing a save.
        _routes.ListChanged += (_, _) =>
        {
            RebuildRouteCards();
            RefreshCommandPreview();
            UpdateHealthStrip(null);
            QueueSettingsSave();
        };
        _routesGrid.CellValueChanged += (_, e) =>
        {
            // `HandleRoutesGridCellValueChanged` runs first, so the refreshes that follow see
            // whatever it changed on the route.
            HandleRoutesGridCellValueChanged(e);
            RefreshCommandPreview();
            RefreshEncoderSummary();
            UpdatePhoneOverlayPreview();
            QueueSettingsSave();
        };
        _routesGrid.CellEndEdit += (_, _) => RefreshEncoderSummary();
        // Code that moves the selection programmatically can set
        // `_suppressRouteGridSelectionChanged` to skip all of these side effects.
        _routesGrid.SelectionChanged += (_, _) =>
        {
            if (_suppressRouteGridSelectionChanged)
            {
                return;
            }

            var previousRoute = _selectedRoute;
            // If there is no current row or it is not bound to an `EncoderRoute`, the previous
            // selection is kept. For example, clearing the grid leaves `_selectedRoute` unchanged,
            // so the null branch below is reached only when nothing was ever selected.
            _selectedRoute = _routesGrid?.CurrentRow?.DataBoundItem as EncoderRoute ?? _selectedRoute;
            SyncPhoneOverlayControlsFromRoute();
            RefreshEncoderSummary();
            // Both the card losing the selection and the card gaining it are refreshed. The
            // previous card is skipped when the same route stays selected.
            if (previousRoute is not null && previousRoute != _selectedRoute)
            {
                UpdateRouteCard(previousRoute);
            }
            if (_selectedRoute is not null)
            {
                UpdateRouteCard(_selectedRoute);
                UpdateHealthStrip(_selectedRoute);
            }
            else
            {
                UpdateHealthStrip(null);
            }
        };
        _routesGrid.RowPostPaint += RoutesGridRowPostPaint;
        _routesGrid.CellPainting += RoutesGridCellPainting;
        _routesGrid.CellFormatting += RoutesGridCellFormatting;
        _routesGrid.CurrentCellDirtyStateChanged += (_, _) =>
        {
            // Committing as soon as the cell turns dirty makes checkbox toggles and combo picks
            // raise `CellValueChanged` immediately, instead of only when the user leaves the cell.
            if (_routesGrid.IsCurrentCellDirty)
            {
                _routesGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        };
        _startButton.Click += (_, _) => StartRoutes();
        _stopButton.Click += (_, _) => StopRoutes();
        // The restart is awaited inside an async lambda, so the UI thread is not blocked while
        // routes restart.
        button1.Click += async (_, _) => await RestartRoutes();
        ConfigurePreviewSourceSelector();
        _ndiSourcesTree.AfterSelect += TreeViewNdiSourcesAfterSelect;
        _refreshNdiSourcesButton.Click += RefreshNdiSourcesButton_Click;
        _closeNdiSourcePickerButton.Click += CloseNdiSourcePickerButton_Click;
        // Each add button differs only in the `OutputKind` it passes to `AddRoute`.
        _addSrtRouteButton.Click += (_, _) => AddRoute(OutputKind.Srt);
        _addUdpRouteButton.Click += (_, _) => AddRoute(OutputKind.Udp);
        _addRtmpRouteButton.Click += (_, _) => AddRoute(OutputKind.Rtmp);
        _addFileRouteButton.Click += (_, _) => AddRoute(OutputKind.File);
        _removeRouteButton.Click += (_, _) => RemoveSelectedRoute();
        _instructionsButton.Click += InstructionsButton_Click;
        // Font, placement and the four position and size boxes each route to a phone-overlay
        // handler. The color panel and image box get a hand cursor because they act as buttons.
        comboBoxFontPO.SelectedIndexChanged += (_, _) => PhoneOverlayFontChanged();
        comboBoxFontSizePO.SelectedIndexChanged += (_, _) => PhoneOverlayFontChanged();
        checkBoxPhonePlacement43.CheckedChanged += (_, _) => PhoneOverlayPlacementChanged();
        numericPhoneX.ValueChanged += (_, _) => PhoneOverlayLayoutChanged();
        numericPhoneY.ValueChanged += (_, _) => PhoneOverlayLayoutChanged();
        numericPhoneW.ValueChanged += (_, _) => PhoneOverlayLayoutChanged();
        numericPhoneH.ValueChanged += (_, _) => PhoneOverlayLayoutChanged();
        panelPFC.Click += (_, _) => ChoosePhoneFontColor();
        panelPFC.Cursor = Cursors.Hand;
        pictureBoxPEO.Click += (_, _) => BrowsePhoneOverlayImage();
        pictureBoxPEO.Cursor = Cursors.Hand;
        // Every resize of the form re-applies the preview's aspect ratio.
        Resize += (_, _) => MaintainPreviewAspectRatio();
        FormClosing += Form1_FormClosing;
    }

    /// <summary>
    /// The first close request is cancelled and turned into an async shutdown. Close requests that
    /// arrive while that shutdown is running are cancelled and ignored. A close after
    /// `_shutdownComplete` is set passes through untouched.
    /// </summary>
    private async void Form1_FormClosing(object? sender, FormClosingEventArgs e)
    {
        if (_shutdownComplete)
        {
            return;
        }

        // `Cancel` must be set before the first await, because the close proceeds as soon as this
        // async void handler returns at that await.
        e.Cancel = true;
        if (_shutdownInProgress)
        {
            return;
        }

        _shutdownInProgress = true;
        // The watchdog starts before any awaited work, so it is already running if the shutdown
        // stalls.
        StartForceExitWatchdog();
        using var shutdownDialog = CreateShutdownDialog(out var shutdownDetails);
        CenterDialogOnCurrentScreen(shutdownDialog);
        // `Show` is modeless so the UI thread stays free to run the shutdown. `Refresh` paints the
        // dialog right away, before the await yields.
        shutdownDialog.Show(this);
        shutdownDialog.Refresh();
        try
        {
            // `ConfigureAwait(true)` resumes on the UI thread, which the dialog close and
            // `CompleteApplicationShutdown` below need.
            await ShutdownApplicationAsync(shutdownDetails).ConfigureAwait(true);
        }
        finally
        {
            // Runs even if the shutdown throws, so the dialog always goes away and completion is
            // always called. The `IsDisposed` check skips a dialog that has already been closed.
            if (!shutdownDialog.IsDisposed)
            {
                shutdownDialog.Close();
            }

            CompleteApplicationShutdown();
        }
    }
}
