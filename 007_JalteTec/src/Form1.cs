/*
 * Main window of the encoder router. It keeps the routes in one BindingList, which is the data
 * source for a hidden grid and the source for the route cards shown in its place. The constructor
 * builds the UI in a fixed order: designer controls, version badge and health-strip layout first,
 * then an early return in the designer. Only at run time does it wire the preview, grid, cards,
 * overlay controls and events, load saved settings and refresh the status displays. Route cards
 * are rebuilt from the list in list order and tracked per route in dictionaries keyed by the route
 * object.
 */
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using JalteTec.Controls;
using JalteTec.Models;
using JalteTec.Services;
using JalteTec.Utilities;
using LanraVex;
namespace JalteTec;

public partial class Form1 : Form
{
    private const string PhonePlacement169 = "16:9";
    private const string PhonePlacement43 = "4:3";

    private bool _loadingSettings;
    private float _currentAudioPeakLeft;
    private float _currentAudioPeakRight;
    private float _smoothedAudioLevelLeft;
    private float _smoothedAudioLevelRight;
    private long _lastHealthStripRefreshTick;

    private ComboBox? _sourceCombo;
    private Form? _ndiSourcePickerForm;
    private bool _restartRoutesAfterSourceChange;
    private bool _manualRestartInProgress;
    private bool _stopRoutesInProgress;
    private bool _suppressNdiSourceSelection;
    private bool _ndiSourcesPopulated;
    private bool _updatingPhoneOverlayControls;
    private bool _shutdownInProgress;
    private bool _shutdownComplete;
    private bool _forceExitStarted;
    /// <summary>
    /// Set once in the constructor to a clone of pictureBoxPEO's designer image, so later changes
    /// to that picture box's image leave the template unchanged; it is null when the picture box
    /// had no image.
    /// </summary>
    private Image? _phoneOverlayTemplateImage;
    private NumericUpDown? _summaryAudioGainControl;
    private bool _updatingSummaryAudioGain;

    /// <summary>
    /// Bound to _routesGrid in ConfigureRoutesGrid and walked in list order by RebuildRouteCards,
    /// so the grid and the cards show the same routes in the same order.
    /// </summary>
    private readonly BindingList<EncoderRoute> _routes = [];
    private readonly NdiSourceProvider _sourceProvider = new();
    private readonly RouterEngine _routerEngine = new();
    private readonly SettingsStore _settingsStore = new();
    private readonly System.Windows.Forms.Timer _settingsSaveTimer = new();
    private readonly System.Windows.Forms.Timer _audioMeterTimer = new();
    private readonly object _audioMeterSync = new();
    /// <summary>
    /// Created only by ConfigureRouteCards, so it stays null when the constructor returns early in
    /// the designer; RebuildRouteCards checks for this.
    /// </summary>
    private FlowLayoutPanel? _routeCardsPanel;
    /// <summary>
    /// Holds one entry per route currently shown as a card; RebuildRouteCards clears and refills it
    /// together with the panel's controls, so the two stay in step.
    /// </summary>
    private readonly Dictionary<EncoderRoute, RouteCardControls> _routeCards = [];
    private readonly Dictionary<EncoderRoute, long> _routeProgressPaintTicks = [];
    private readonly Dictionary<EncoderRoute, string> _routeStatusPaintSnapshot = [];
    private readonly Dictionary<EncoderRoute, Bitmap> _routeSnapshots = [];
    private readonly Dictionary<EncoderRoute, DateTime> _routeSnapshotCapturedAt = [];
    private EncoderRoute? _selectedRoute;
    private PictureBox? _routeSnapshotPreview;
    private Label? _routeSnapshotPreviewStatus;
    private bool _suppressRouteGridSelectionChanged;
    private string _selectedSourceName = "";

    private IContainer? components = null;
    private RouteHealthTile _mockRouteVideoTile;
    private Label _mockRouteNameLabel;
    private Label _mockRoutePhoneLabel;
    private Label _mockRouteDestinationLabel;
    private Label _mockRouteStandardLabel;
    private Label _mockRouteFpsLabel;
    private Label _mockRouteBitrateLabel;
    private Label _mockRouteCodecLabel;
    private Label _mockRouteStatusLabel;
    private Button _mockRouteEnableButton;
    private Button _mockRouteEditButton;
    private FlowLayoutPanel _mockRouteHealthPanel;
    private RouteHealthTile _mockRouteAudioTile;
    private RouteHealthTile _mockRouteEncoderTile;
    private RouteHealthTile _mockRouteOutputTile;
    private RouteHealthTile _mockRouteSignalTile;
    private Panel _mockRouteCard;
    private Button _addSrtRouteButton;
    private Button _addUdpRouteButton;
    private Button _addRtmpRouteButton;
    private Button _addFileRouteButton;
    private Button _removeRouteButton;
    private Button _advancedCommandButton;
    private BrineTra.QUARILIXCheckBox checkBoxPhonePlacement43;
    private NumericUpDown numericPhoneH;
    private NumericUpDown numericPhoneW;
    private Button _showEncoderLogButton;
    private Label _summaryCodecLabel;
    private Label manualLabel;
    private Label ndiPickerTitleLabel;
    private Label _ndiSourcesCountLabel;
    private TreeView _ndiSourcesTree;
    private Button _refreshNdiSourcesButton;
    private Button _closeNdiSourcePickerButton;
    private TextBox _logTextBox;
    private Label label7;
    private QUARILIXNdiPreviewControl _ndiPreview;
    private Label videoInputTitleLabel;
    private Label videoInputResolutionCaption;
    private Label _videoInputResolutionLabel;
    private Label videoInputFrameRateCaption;
    private Label _videoInputFrameRateLabel;
    private Label videoInputModeCaption;
    private Label _videoInputModeLabel;
    private Label videoInputAudioCaption;
    private Label _videoInputAudioLabel;
    private Panel panelPFC;
    private NumericUpDown numericPhoneY;
    private Label summaryCodecCaption;
    private Label label9;
    private Label summaryAudioCannelsCaption;
    private Label _summaryAudioCHLabel;
    private Panel panel5;
    private Label summaryAudioCaption;
    private Label _summaryAudioLabel;
    private Label label6;
    private Panel panel3;
    private Label _selectedNdiSourceLabel;
    private Label sourceCaption;
    private TransparentPictureBox _selectNdiSourceButton;
    private TextBox _previewTextBox;
    private Panel panel2;
    private Label label3;
    private Label summaryOutputTypeCaption;
    private Label _summaryPhoneOverlayLabel;
    private Label _summaryOutputTypeLabel;
    private Label summaryPhoneOverlayCaption;
    private Label summaryModeCaption;
    private Label _ffmpegPathTextBox;
    private Label _summaryModeLabel;
    private Label label8;
    private Label summaryTargetCaption;
    private Label _summaryVideoBitrateLabel;
    private Label _summaryTargetLabel;
    private Label summaryVideoBitrateCaption;
    private Panel panel1;
    private NumericUpDown numericPhoneX;
    private Label labelPhoneH;
    private Label labelPhoneW;
    private Label labelPhoneY;
    private Label labelPhoneX;
    private ComboBox comboBoxFontSizePO;
    private ComboBox comboBoxFontPO;
    private Label label5;
    private Label label4;
    private Label label2;
    private Label label1;
    private PictureBox pictureBoxPEO;
    private FlowLayoutPanel routeToolbar;
    private Label _routesHeaderLabel;
    private Label audioMeterRightLabel;
    private Label audioMeterLeftLabel;
    private DorviRen.AudioMeter _audioMeterRight;
    private Panel _routeCardsMockupPanel;
    private Button _instructionsButton;
    private DorviRen.AudioMeter _audioMeterLeft;
    private Label titleLabel;
    private Label _versionLicenseLabel;
    private PictureBox pictureBox1;
    private Button _startButton;
    private Button button1;
    private Button _stopButton;
    private Label _encoderStatusBadge;
    private Panel videoInputPanel;
    private Label brandLabel;
    private Panel previewHost;
    private Label audioMeterCaption;
    private Panel panel4;
    private DataGridView _routesGrid;
    private Panel _ndiSourcePickerPanel;
    private RouteHealthTile _sourceHealthTile;
    private Panel _healthStripPanel;
    private RouteHealthTile _signalHealthTile;

    public Form1()
    {
        // These first steps also run in the Visual Studio designer, before the design-time check
        // below returns.
        InitializeComponent();
        UpdateVersionLicenseBadge();
        // Re-lays out the tiles on every resize; the direct call after it handles the size the
        // panel has now.
        _healthStripPanel.Resize += (_, _) => LayoutHealthStripTiles();
        LayoutHealthStripTiles();
        // DesignMode is still false while a constructor runs, so LicenseManager.UsageMode is
        // checked as well to detect the designer.
        if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode)
            return;
        ApplyBranding();
        PlaceOnLaunchScreen();
        ApplyNdiSourcePickerFrame();
        // Clone() copies the image, so the template does not follow later changes to
        // pictureBoxPEO.Image.
        _phoneOverlayTemplateImage = pictureBoxPEO.Image is null ? null : (Image)pictureBoxPEO.Image.Clone();
        _ndiSourcePickerPanel.Visible = false;
        _ndiPreview.StatusMessage += (_, message) => AppendLog(message);
        _ndiPreview.VideoMetadataChanged += (_, metadata) => UpdateVideoInputMetadata(metadata);
        // Must run after InitializeComponent has created _ndiPreview, because the snapshot
        // controls are added into it.
        ConfigureRouteSnapshotPreview();
        // The grid is configured before the cards because ConfigureRouteCards copies the grid's
        // anchor, location and size and then hides it.
        ConfigureRoutesGrid();
        ConfigureRouteCards();
        AddSummaryAudioGainControl();
        LoadPhoneOverlayFonts();
        BuildEncoderSummaryPanel();
        WireEvents();
        MaintainPreviewAspectRatio();
        QueueInitialNdiSourceLoad();
        LoadSavedSettings();
        SyncPhoneOverlayControlsFromRoute();
        RefreshCommandPreview();
        UpdateEncoderStatusBadge();
        // Passing null gives the health strip its initial state before any route is selected.
        UpdateHealthStrip(null);
    }

    /// <summary>
    /// Builds the badge text from the display version and the license state, e.g. "VERSION 1.4.2 |
    /// DEMO". The label is green when the module is licensed and amber otherwise. Because state is
    /// always one of the two literals, the case-insensitive compare simply picks the colour.
    /// </summary>
    private void UpdateVersionLicenseBadge()
    {
        string version = GetDisplayVersion();
        string state = SuiteLicense.IsModuleLicensed("QUARILIX_SRT") ? "LICENSED" : "DEMO";
        _versionLicenseLabel.Text = $"VERSION {version} | {state}";
        _versionLicenseLabel.ForeColor = string.Equals(state, "LICENSED", StringComparison.OrdinalIgnoreCase)
            ? Color.FromArgb(105, 235, 135)
            : Color.FromArgb(255, 196, 64);
    }

    private static string GetDisplayVersion()
    {
        object[] attributes = typeof(Form1).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyInformationalVersionAttribute), false);
        string version = attributes.Length > 0
            ? ((System.Reflection.AssemblyInformationalVersionAttribute)attributes[0]).InformationalVersion
            : Application.ProductVersion;

        if (string.IsNullOrWhiteSpace(version))
            version = "0.0.0.0";

        int metadataIndex = version.IndexOf('+');
        return metadataIndex >= 0 ? version[..metadataIndex] : version;
    }

    private void ConfigureRoutesGrid()
    {
        // A grid that already has columns is left as it is, so a second call adds no duplicate
        // columns and does not bind again.
        if (_routesGrid.Columns.Count > 0)
            return;
        _routesGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(44, 48, 54);
        _routesGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        _routesGrid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
        _routesGrid.ColumnHeadersHeight = 30;
        _routesGrid.EnableHeadersVisualStyles = false;
        _routesGrid.DefaultCellStyle.BackColor = Color.FromArgb(31, 34, 38);
        _routesGrid.DefaultCellStyle.ForeColor = Color.White;
        _routesGrid.DefaultCellStyle.Font = new Font("Segoe UI", 10.5f, FontStyle.Bold);
        _routesGrid.DefaultCellStyle.SelectionBackColor = Color.FromArgb(57, 92, 130);
        _routesGrid.DefaultCellStyle.SelectionForeColor = Color.White;
        // The 22-pixel bottom padding in 58-pixel rows pushes the cell text towards the top of
        // each tall row.
        _routesGrid.DefaultCellStyle.Padding = new Padding(2, 0, 2, 22);
        _routesGrid.RowTemplate.Height = 58;
        // With auto-generation off, only the columns added below appear, and each binds to the
        // EncoderRoute property named in its DataPropertyName.
        _routesGrid.AutoGenerateColumns = false;

        _routesGrid.Columns.Add(new DataGridViewCheckBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Enabled),
            HeaderText = "On",
            Width = 42
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Name),
            HeaderText = "Name",
            Width = 120
        });
        // Combo columns bound to enum values show those values as the choices; a route value that
        // is not in a column's list raises the grid's DataError event.
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Direction),
            HeaderText = "Direction",
            DataSource = Enum.GetValues<RouteDirection>(),
            Width = 82
        });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Kind),
            HeaderText = "Type",
            DataSource = Enum.GetValues<OutputKind>(),
            Width = 78
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Address),
            HeaderText = "IP / Host / File",
            Width = 150
        });
        _routesGrid.Columns.Add(new DataGridViewCheckBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.PhoneOverlayEnabled),
            HeaderText = "Phone",
            Width = 58
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.PhoneNumber),
            HeaderText = "Phone number",
            Width = 130
        });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Mode),
            HeaderText = "Mode",
            DataSource = Enum.GetValues<SrtConnectionMode>(),
            Width = 86
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Port),
            HeaderText = "Port",
            Width = 64
        });
        // The codec and standard columns take their choices from lists built by VideoCodecs(),
        // OutputStandards() and AudioCodecs(). The bound route property must hold one of those
        // values.
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.VideoCodec),
            HeaderText = "Codec",
            DataSource = VideoCodecs(),
            Width = 105
        });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.OutputSizeLabel),
            HeaderText = "Standard",
            DataSource = OutputStandards(),
            Width = 118
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.VideoBitrateKbps),
            HeaderText = "V kbps",
            Width = 72
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.AudioBitrateKbps),
            HeaderText = "A kbps",
            Width = 72
        });
        _routesGrid.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.AudioCodec),
            HeaderText = "A codec",
            DataSource = AudioCodecs(),
            Width = 82
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.AudioGainDb),
            HeaderText = "A gain",
            Width = 72
        });
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.LatencyMs),
            HeaderText = "Latency ms",
            Width = 82
        });
        // Status fills whatever width the fixed columns leave, never narrower than 92 pixels, and
        // is read-only so it can only change through the route.
        _routesGrid.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(EncoderRoute.Status),
            HeaderText = "Status",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 92,
            ReadOnly = true
        });

        // The data source is set after all the columns exist, so binding uses these columns
        // instead of generated ones.
        _routesGrid.DataSource = _routes;
        EnableDoubleBuffering(_routesGrid);
    }

    /// <summary>
    /// Replaces the grid, and the designer mock-up card if present, with a scrolling top-down panel
    /// at the same anchor, position and size. WrapContents is false, so the cards stack in one
    /// column. Resizing the panel re-fits the cards, and BringToFront keeps the panel above the
    /// hidden grid's area.
    /// </summary>
    private void ConfigureRouteCards()
    {
        _routesGrid.Visible = false;
        if (_routeCardsMockupPanel is not null)
            _routeCardsMockupPanel.Visible = false;

        _routeCardsPanel = new FlowLayoutPanel
        {
            Anchor = _routesGrid.Anchor,
            Location = _routesGrid.Location,
            Size = _routesGrid.Size,
            AutoScroll = true,
            BackColor = Color.FromArgb(18, 22, 25),
            BorderStyle = BorderStyle.FixedSingle,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            Padding = new Padding(8),
            Margin = Padding.Empty
        };

        _routeCardsPanel.Resize += (_, _) => ResizeRouteCards();
        Controls.Add(_routeCardsPanel);
        _routeCardsPanel.BringToFront();
    }

    /// <summary>
    /// Adds a zoomed picture box filling the preview and a semi-transparent caption strip docked at
    /// its top; both start hidden. They use the same mouse-enter and mouse-leave handlers as the
    /// source selector, so hovering over them behaves like hovering over the preview. The
    /// BringToFront calls stack the picture box, then the caption, then the source button on top of
    /// the live preview.
    /// </summary>
    private void ConfigureRouteSnapshotPreview()
    {
        _routeSnapshotPreview = new PictureBox
        {
            BackColor = Color.Black,
            Dock = DockStyle.Fill,
            SizeMode = PictureBoxSizeMode.Zoom,
            Visible = false
        };
        _routeSnapshotPreviewStatus = new Label
        {
            AutoEllipsis = true,
            BackColor = Color.FromArgb(190, 0, 0, 0),
            Dock = DockStyle.Top,
            ForeColor = Color.White,
            Font = new Font("Segoe UI", 9f, FontStyle.Bold),
            Height = 26,
            TextAlign = ContentAlignment.MiddleCenter,
            Visible = false
        };
        _ndiPreview.Controls.Add(_routeSnapshotPreview);
        _ndiPreview.Controls.Add(_routeSnapshotPreviewStatus);
        _routeSnapshotPreview.MouseEnter += PreviewSourceSelector_MouseEnter;
        _routeSnapshotPreview.MouseLeave += PreviewSourceSelector_MouseLeave;
        _routeSnapshotPreviewStatus.MouseEnter += PreviewSourceSelector_MouseEnter;
        _routeSnapshotPreviewStatus.MouseLeave += PreviewSourceSelector_MouseLeave;
        _routeSnapshotPreview.BringToFront();
        _routeSnapshotPreviewStatus.BringToFront();
        _selectNdiSourceButton?.BringToFront();
    }

    /// <summary>
    /// Throws away all cards and creates them again, one per route in list order. It does nothing
    /// when the panel was never created or is already disposed. Each card is added to _routeCards
    /// before UpdateRouteCard is called with just the route.
    /// </summary>
    private void RebuildRouteCards()
    {
        if (_routeCardsPanel is null || _routeCardsPanel.IsDisposed)
            return;

        // Layout is suspended so that adding many cards does not re-lay out the panel each time;
        // the finally block resumes it even if creating a card throws.
        _routeCardsPanel.SuspendLayout();
        try
        {
            _routeCardsPanel.Controls.Clear();
            _routeCards.Clear();
            foreach (EncoderRoute route in _routes)
            {
                RouteCardControls card = CreateRouteCard(route);
                _routeCards[route] = card;
                _routeCardsPanel.Controls.Add(card.Card);
                UpdateRouteCard(route);
            }
            // Sizes all the new cards to the panel's current width in one pass after they have
            // been added.
            ResizeRouteCards();
        }
        finally
        {
            _routeCardsPanel.ResumeLayout();
        }
    }
}
