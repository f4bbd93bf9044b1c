/*
 * Edits one EncoderRoute in a borderless WinForms dialog whose left column of buttons switches
 * between five section pages. The constructors store the route and an input snapshot and record
 * the route's overlay state before any edit. Outside the designer they fill the lists, set numeric
 * ranges, wire events and call LoadRoute last. Each field change goes through handlers that show
 * or hide transport-specific controls, update the muxrate estimate and rewrite the nav button
 * captions as live summaries, with _syncing flags blocking re-entrant update loops. OK calls
 * ApplyRoute and sets _accepted before closing, while close and cancel only return Cancel.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using BrineTra;
using JalteTec.Models;
using JalteTec.Services;

namespace JalteTec;

public sealed partial class RouteEditDialog : Form
{
    /// <summary>
    /// Placement choices offered in _phonePlacementComboBox, in this order.
    /// </summary>
    private const string PhonePlacement169 = "16:9";
    private const string PhonePlacement43 = "4:3";
    private const string PhonePlacementCustom = "Custom";
    private const int MaxLatencyMs = 8000;
    /// <summary>
    /// Bounds for the video bitrate text box and slider pair, in kbps.
    /// </summary>
    private const int MinVideoBitrateKbps = 250;
    private const int MaxVideoBitrateKbps = 20000;
    /// <summary>
    /// Bounds for the MPEG-TS muxrate text box and slider pair, in kbps.
    /// </summary>
    private const int MinMuxrateKbps = 1000;
    private const int MaxMuxrateKbps = 50000;
    /// <summary>
    /// Win32 WM_NCLBUTTONDOWN and HTCAPTION, sent together so Windows treats a press on a body
    /// control as a press on the title bar.
    /// </summary>
    private const int WmNcLButtonDown = 0xA1;
    private const int HtCaption = 0x2;

    /// <summary>
    /// Maps each nav button to the page it shows; RegisterSection fills it and SelectSection reads
    /// it.
    /// </summary>
    private readonly Dictionary<Button, Control> _sectionPages = new();
    private readonly EncoderRoute _route;
    private readonly RouteInputSnapshot _inputSnapshot;
    /// <summary>
    /// Taken from the route in the constructor before InitializeComponent and LoadRoute run, so it
    /// holds the overlay values as they were passed in.
    /// </summary>
    private readonly OverlayRouteSnapshot _originalOverlay;
    private Button? _activeSectionButton;
    private bool _loadingRoute;
    /// <summary>
    /// Set only by the OK handler, after ApplyRoute has run.
    /// </summary>
    private bool _accepted;
    /// <summary>
    /// The _syncing flags are raised while code updates one control of a linked pair, so that
    /// control's change handler does not start another round of updates.
    /// </summary>
    private bool _syncingVideoBitrate;
    private bool _syncingLatency;
    private bool _syncingMuxrate;
    private bool _syncingSrtMode;
    private bool _syncingInputSource;

    private Panel _shellPanel;
    private Panel _titleBarPanel;
    private Label _titleLabel;
    private Button _closeButton;
    private Panel _bodyPanel;
    private FlowLayoutPanel _navPanel;
    private Panel _contentPanel;
    private FlowLayoutPanel _buttonsPanel;
    private Button _destinationSectionButton;
    private Button _videoSectionButton;
    private Button _audioSectionButton;
    private Button _overlaySectionButton;
    private Button _advancedSectionButton;
    private Button _okButton;
    private Button _cancelButton;
    private Panel _panelDestination;
    private Panel _panelVideo;
    private Panel _panelAudio;
    private Panel _panelOverlay;
    private Panel _panelAdvanced;
    private Label _destinationHeaderLabel;
    private Label _videoHeaderLabel;
    private Label _audioHeaderLabel;
    private Label _overlayHeaderLabel;
    private Label _advancedHeaderLabel;
    private Label _destinationEnabledLabel;
    private Label _destinationDirectionLabel;
    private Label _destinationRouteNameLabel;
    private Label _destinationTypeLabel;
    private Label _destinationAddressLabel;
    private Label _destinationPortLabel;
    private Label _destinationModeLabel;
    private Label _destinationPathLabel;
    private Label _destinationFilePathLabel;
    private Label _destinationReceiveOutputLabel;
    private Label _videoStandardLabel;
    private Label _videoFramingLabel;
    private Label _videoCodecLabel;
    private Label _videoBitrateLabel;
    private Label _videoPresetLabel;
    private Label _encodingAudioHeaderLabel;
    private Label _audioCodecLabel;
    private Label _audioBitrateLabel;
    private Label _audioGainLabel;
    private Label _inputSourceLabel;
    private QUARILIXCheckBox _inputUseMasterSourceCheckBox;
    private ComboBox _inputSourceComboBox;
    private Label _inputRoleLabel;
    private Label _inputRoleValueLabel;
    private Label _inputSignalLabel;
    private Label _inputSignalValueLabel;
    private Label _inputVideoLabel;
    private Label _inputVideoValueLabel;
    private Label _inputAudioLabel;
    private Label _inputAudioValueLabel;
    private Label _inputOutputLabel;
    private Label _inputOutputValueLabel;
    private Label _overlayEnabledLabel;
    private Label _overlayImageLabel;
    private Label _overlayPhoneNumberLabel;
    private Label _overlayFontLabel;
    private Label _overlayFontSizeLabel;
    private Label _overlayColorLabel;
    private Label _overlayPlacementLabel;
    private Label _overlayBoundsLabel;
    private Label _advancedLatencyLabel;
    private Label _advancedUdpPacketLabel;
    private Label _mpegTsMuxrateLabel;
    private QUARILIXCheckBox _enabledCheckBox;
    private ComboBox _directionComboBox;
    private TextBox _nameTextBox;
    private ComboBox _typeComboBox;
    private TextBox _addressTextBox;
    private NumericUpDown _portInput;
    private ComboBox _modeComboBox;
    private Panel _modeButtonPanel;
    private QUARILIXRadioToggle _modeCallerToggle;
    private QUARILIXRadioToggle _modeListenerToggle;
    private QUARILIXRadioToggle _modeRendezvousToggle;
    private TextBox _pathTextBox;
    private TextBox _filePathTextBox;
    private TextBox _receiveOutputNameTextBox;
    private NumericUpDown _udpPacketInput;
    private ComboBox _standardComboBox;
    private ComboBox _framingComboBox;
    private ComboBox _videoCodecComboBox;
    private Panel _videoBitrateControlPanel;
    private TextBox _videoBitrateInput;
    private QUARILIXTrackBar _videoBitrateSlider;
    private TextBox _presetTextBox;
    private ComboBox _audioCodecComboBox;
    private NumericUpDown _audioBitrateInput;
    private NumericUpDown _audioGainInput;
    private QUARILIXCheckBox _phoneOverlayCheckBox;
    private PictureBox _phoneImagePreview;
    private TextBox _phoneImagePathTextBox;
    private Button _phoneImageBrowseButton;
    private Label _phoneImageHintLabel;
    private TextBox _phoneNumberTextBox;
    private ComboBox _phoneFontComboBox;
    private NumericUpDown _phoneFontSizeInput;
    private Panel _phoneColorPanel;
    private Button _phoneColorButton;
    private ComboBox _phonePlacementComboBox;
    private Label _phoneXLabel;
    private NumericUpDown _phoneXInput;
    private Label _phoneYLabel;
    private NumericUpDown _phoneYInput;
    private Label _phoneWLabel;
    private NumericUpDown _phoneWInput;
    private Label _phoneHLabel;
    private NumericUpDown _phoneHInput;
    private Panel _latencyControlPanel;
    private TextBox _latencyInput;
    private QUARILIXTrackBar _latencySlider;
    private Panel _muxrateControlPanel;
    private QUARILIXCheckBox _muxrateAutoCheckBox;
    private TextBox _muxrateInput;
    private QUARILIXTrackBar _muxrateSlider;

    public RouteEditDialog()
    {
        _route = new EncoderRoute
        {
            Name = "Route",
            Kind = OutputKind.Srt,
            Address = "127.0.0.1",
            Port = 9750
        };
        _inputSnapshot = RouteInputSnapshot.Empty;
        _originalOverlay = OverlayRouteSnapshot.FromRoute(_route);
        InitializeComponent();
        ConfigureRuntimeDialog();
    }

    /// <summary>
    /// Passes an empty input snapshot to the main constructor.
    /// </summary>
    public RouteEditDialog(EncoderRoute route)
        : this(route, RouteInputSnapshot.Empty)
    {
    }

    /// <summary>
    /// A null snapshot is replaced by RouteInputSnapshot.Empty, so later members can read
    /// SourceName and HasSource without null checks.
    /// </summary>
    public RouteEditDialog(EncoderRoute route, RouteInputSnapshot? inputSnapshot)
    {
        _route = route;
        _inputSnapshot = inputSnapshot ?? RouteInputSnapshot.Empty;
        _originalOverlay = OverlayRouteSnapshot.FromRoute(_route);
        InitializeComponent();
        ConfigureRuntimeDialog();
    }

    [DllImport("user32.dll")]
    private static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

    /// <summary>
    /// Runs only at run time. DesignMode is not yet reliable while a constructor runs, so
    /// LicenseManager.UsageMode is checked as well.
    /// </summary>
    private void ConfigureRuntimeDialog()
    {
        if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode)
        {
            return;
        }

        // Order matters: controls get their lists and handlers first, then the popup frame and
        // drag support. LoadRoute comes last, so every combo box already has its DataSource when
        // values are set.
        ConfigureDesignerBackedDialog();
        QUARILIXMessageDialog.ApplyPopupFrame(this, _titleLabel, _closeButton);
        EnableDialogDragging();
        LoadRoute();
    }

    private void ConfigureDesignerBackedDialog()
    {
        PrepareRuntimeHost();
        ApplyReadableTypography();
        // Cleared first so a second setup run cannot add the same button twice.
        _sectionPages.Clear();

        RegisterSection(_destinationSectionButton, _panelDestination);
        RegisterSection(_videoSectionButton, _panelVideo);

        RegisterSection(_audioSectionButton, _panelAudio);

        RegisterSection(_overlaySectionButton, _panelOverlay);

        RegisterSection(_advancedSectionButton, _panelAdvanced);

        _directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        // Combo boxes bound to enum arrays hold the enum values themselves, listed in order of
        // their underlying values.
        _directionComboBox.DataSource = Enum.GetValues<RouteDirection>();
        ConfigureDestinationDirectionField();

        _typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _typeComboBox.DataSource = Enum.GetValues<OutputKind>();

        _modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _modeComboBox.DataSource = Enum.GetValues<SrtConnectionMode>();
        _standardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _standardComboBox.DataSource = OutputStandard.Labels;
        _framingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _framingComboBox.DataSource = VideoFramingMode.Labels;

        _videoCodecComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        // These are ffmpeg encoder names, NVENC hardware encoders alongside libx264 and libx265
        // software ones.
        _videoCodecComboBox.DataSource = new[] { "h264_nvenc", "libx264", "hevc_nvenc", "libx265" };

        _audioCodecComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _audioCodecComboBox.DataSource = new[] { "aac", "mp2", "ac3", "libmp3lame" };

        _phoneFontComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        // Lists every installed font family, sorted by name.
        _phoneFontComboBox.DataSource = FontFamily.Families.Select(font => font.Name).OrderBy(name => name).ToArray();
        _phonePlacementComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        _phonePlacementComboBox.DataSource = new[] { PhonePlacement169, PhonePlacement43, PhonePlacementCustom };

        _enabledCheckBox.Text = "Include this route";
        _enabledCheckBox.BoxSize = 16;
        _phoneOverlayCheckBox.Text = "Use phone overlay";
        _phoneOverlayCheckBox.BoxSize = 16;

        ConfigureNumeric(_portInput, 0, 65535, 9000, 1);
        // 188 bytes is one MPEG-TS packet, and 1316 is 7 × 188, the usual number of TS packets per
        // UDP datagram.
        ConfigureNumeric(_udpPacketInput, 188, 9000, 1316, 1);
        ConfigureNumeric(_phoneFontSizeInput, 6, 120, 24, 1);
        ConfigureNumeric(_phoneXInput, 0, 4000, 110, 1);
        ConfigureNumeric(_phoneYInput, 0, 4000, 945, 1);
        ConfigureNumeric(_phoneWInput, 1, 4000, 278, 1);
        ConfigureNumeric(_phoneHInput, 1, 4000, 45, 1);
        ConfigureNumeric(_audioBitrateInput, 32, 1024, 128, 8);
        ConfigureNumeric(_audioGainInput, -30, 30, 0, 1);
        // Lets the gain be set in tenths of a decibel between -30 and 30.
        _audioGainInput.DecimalPlaces = 1;
        ConfigureVideoBitrateControls();
        ConfigureLatencyControls();
        ConfigureMuxrateControls();
        ConfigureSrtModeSelector();
        ConfigureInputSourceControls();
        WireDestinationFieldEvents();
        _phoneColorButton.Click += (_, _) => ChoosePhoneColor();
        _phoneImageBrowseButton.Click += (_, _) => BrowsePhoneImage();
        _phoneImagePreview.DoubleClick += (_, _) => BrowsePhoneImage();
        WireLiveOverlayEvents();

        // The title-bar close button acts like Cancel: ApplyRoute is not called.
        _closeButton.Click += (_, _) => { DialogResult = DialogResult.Cancel; Close(); };
        // ApplyRoute runs before DialogResult is set, so the route is updated before the dialog
        // closes with OK.
        _okButton.Click += (_, _) => { ApplyRoute(); _accepted = true; DialogResult = DialogResult.OK; Close(); };
        _cancelButton.Click += (_, _) => { DialogResult = DialogResult.Cancel; Close(); };
        // Enter triggers OK and Escape triggers Cancel.
        AcceptButton = _okButton;
        CancelButton = _cancelButton;
        // The dialog always opens on the Output page.
        SelectSection(_destinationSectionButton);
    }

    private void EnableDialogDragging()
    {
        // Only these surfaces start a window drag; input controls keep their normal mouse
        // behaviour.
        foreach (Control control in new Control[]
                 {
                     _titleBarPanel,
                     _titleLabel,
                     _shellPanel,
                     _bodyPanel,
                     _contentPanel,
                     _panelDestination,
                     _panelVideo,
                     _panelAudio,
                     _panelOverlay
                 })
        {
            control.MouseDown += DialogDragSurface_MouseDown;
        }
    }

    /// <summary>
    /// Only the left button drags. ReleaseCapture drops the mouse capture the control took on
    /// press, and the WM_NCLBUTTONDOWN/HTCAPTION message then starts Windows' own move loop, just
    /// as a drag on a native caption would.
    /// </summary>
    private void DialogDragSurface_MouseDown(object? sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
        {
            return;
        }

        ReleaseCapture();
        SendMessage(Handle, WmNcLButtonDown, HtCaption, 0);
    }

    /// <summary>
    /// Direction, type and mode changes run the full destination refresh. Plain text and number
    /// fields only refresh the summaries, because they do not change which controls are visible.
    /// </summary>
    private void WireDestinationFieldEvents()
    {
        _directionComboBox.SelectedIndexChanged += (_, _) => DestinationFieldsChanged();
        _typeComboBox.SelectedIndexChanged += (_, _) => DestinationFieldsChanged();
        // The selector is always refreshed. While _syncingSrtMode is set, the full refresh, which
        // can overwrite the address, is skipped.
        _modeComboBox.SelectedIndexChanged += (_, _) =>
        {
            RefreshSrtModeSelector();
            if (!_syncingSrtMode)
            {
                DestinationFieldsChanged();
            }
        };
        _addressTextBox.TextChanged += (_, _) => RefreshSectionSummaries();
        _nameTextBox.TextChanged += (_, _) => RefreshSectionSummaries();
        _receiveOutputNameTextBox.TextChanged += (_, _) => RefreshSectionSummaries();
        _portInput.ValueChanged += (_, _) => RefreshSectionSummaries();
        _latencyInput.TextChanged += LatencyInput_TextChanged;
        _latencyInput.Leave += LatencyInput_Leave;
        _latencyInput.KeyPress += WholeNumberTextBox_KeyPress;
        _latencySlider.ValueChanged += LatencySlider_ValueChanged;
        _muxrateAutoCheckBox.CheckedChanged += MuxrateAutoCheckBox_CheckedChanged;
        _muxrateInput.TextChanged += MuxrateInput_TextChanged;
        _muxrateInput.Leave += MuxrateInput_Leave;
        _muxrateInput.KeyPress += WholeNumberTextBox_KeyPress;
        _muxrateSlider.ValueChanged += MuxrateSlider_ValueChanged;
        _videoCodecComboBox.SelectedIndexChanged += (_, _) => RefreshSectionSummaries();
        _standardComboBox.SelectedIndexChanged += (_, _) => RefreshSectionSummaries();
        _framingComboBox.SelectedIndexChanged += (_, _) => RefreshSectionSummaries();
        _videoBitrateInput.TextChanged += VideoBitrateInput_TextChanged;
        _videoBitrateInput.Leave += VideoBitrateInput_Leave;
        _videoBitrateInput.KeyPress += WholeNumberTextBox_KeyPress;
        _videoBitrateSlider.ValueChanged += VideoBitrateSlider_ValueChanged;
        _audioCodecComboBox.SelectedIndexChanged += (_, _) => RefreshSectionSummaries();
        // Audio bitrate is part of the automatic muxrate estimate, so that estimate is recomputed
        // as well as the summaries.
        _audioBitrateInput.ValueChanged += (_, _) =>
        {
            UpdateAutomaticMuxrateEstimate();
            RefreshSectionSummaries();
        };
        _phoneOverlayCheckBox.CheckedChanged += (_, _) => RefreshSectionSummaries();
    }

    private void DestinationFieldsChanged()
    {
        RefreshSrtModeSelector();

        if (GetSelectedKind() == OutputKind.Srt && GetSelectedSrtMode() == SrtConnectionMode.Listener)
        {
            _addressTextBox.Text = "0.0.0.0";
        }

        UpdateDestinationFieldState();
        // Runs after the visibility update, so the estimate sees the new type and direction.
        UpdateAutomaticMuxrateEstimate();
        RefreshSectionSummaries();
    }

    private void ConfigureInputSourceControls()
    {
        _inputUseMasterSourceCheckBox.Text = "Use master source";
        _inputUseMasterSourceCheckBox.BoxSize = 16;
        // DropDown style lets the user type a source name that is not in the list.
        _inputSourceComboBox.DropDownStyle = ComboBoxStyle.DropDown;
        PopulateInputSourceChoices();

        _inputUseMasterSourceCheckBox.CheckedChanged += (_, _) =>
        {
            UpdateInputSourceFieldState();
            RefreshSectionSummaries();
        };
        _inputSourceComboBox.TextChanged += (_, _) => RefreshSectionSummaries();
        _inputSourceComboBox.SelectedIndexChanged += (_, _) => RefreshSectionSummaries();
    }

    /// <summary>
    /// Choices are added in priority order: the route's saved source, then the master snapshot's
    /// source, then the sources NdiSourceProvider finds. The first spelling of a name wins.
    /// </summary>
    private void PopulateInputSourceChoices()
    {
        _inputSourceComboBox.Items.Clear();
        AddInputSourceChoice(_route.InputSourceName);
        AddInputSourceChoice(_inputSnapshot.SourceName);

        foreach (NdiSourceInfo source in new NdiSourceProvider().GetSources())
        {
            AddInputSourceChoice(source.Name);
        }
    }

    /// <summary>
    /// Blank or null names are ignored and the rest are trimmed. Matching ignores case, so after "
    /// Cam 1 " is stored as "Cam 1", a later "cam 1" is rejected.
    /// </summary>
    private void AddInputSourceChoice(string? sourceName)
    {
        if (string.IsNullOrWhiteSpace(sourceName))
        {
            return;
        }

        string trimmed = sourceName.Trim();
        foreach (object? existing in _inputSourceComboBox.Items)
        {
            if (string.Equals(Convert.ToString(existing), trimmed, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
        }

        _inputSourceComboBox.Items.Add(trimmed);
    }

    /// <summary>
    /// Any nested call made while the flag is up returns at once.
    /// </summary>
    private void UpdateInputSourceFieldState()
    {
        if (_syncingInputSource)
        {
            return;
        }

        // Checked disables the combo box and shows the master snapshot's source in it. Unchecked
        // enables the combo box again but keeps whatever text it holds.
        _inputSourceComboBox.Enabled = !_inputUseMasterSourceCheckBox.Checked;
        if (_inputUseMasterSourceCheckBox.Checked)
        {
            _syncingInputSource = true;
            try
            {
                // Setting Text still raises TextChanged, so the summaries refresh through that
                // handler.
                _inputSourceComboBox.Text = _inputSnapshot.SourceName.Trim();
            }
            finally
            {
                _syncingInputSource = false;
            }
        }
    }

    /// <summary>
    /// Picks which controls are visible from the type, direction and SRT mode. For example, SRT
    /// Listener Send hides the address but shows the mode buttons, port, latency, muxrate and input
    /// source. UDP shows "IP / Host", port and packet size. RTMP shows only the path and File only
    /// the file path.
    /// </summary>
    private void UpdateDestinationFieldState()
    {
        OutputKind type = GetSelectedKind();
        RouteDirection direction = GetSelectedDirection();
        SrtConnectionMode mode = GetSelectedSrtMode();
        bool isSrt = type == OutputKind.Srt;
        bool isSrtListener = isSrt && mode == SrtConnectionMode.Listener;
        bool showDestination = type is OutputKind.Srt or OutputKind.Udp or OutputKind.Ndi;
        bool usesListenAddress = showDestination && !isSrtListener;
        bool showPort = type is OutputKind.Srt or OutputKind.Udp or OutputKind.Ndi;
        bool showLatency = isSrt;
        bool showMpegTsMuxrate = isSrt && direction == RouteDirection.Send;
        bool showUdpPacketSize = type == OutputKind.Udp;
        bool showPath = type == OutputKind.Rtmp;
        bool showFilePath = type == OutputKind.File;
        bool showReceiveOutput = isSrt && direction == RouteDirection.Receive;

        // The mode combo box stays hidden; the toggle button panel stands in for it and is shown
        // only for SRT.
        _modeComboBox.Visible = false;
        _modeButtonPanel.Visible = isSrt;
        _destinationModeLabel.Visible = isSrt;

        _destinationAddressLabel.Text = isSrt ? "Host" : "IP / Host";
        _destinationAddressLabel.Visible = usesListenAddress;
        // Address is enabled and visible under the same rule, so a hidden address can never take
        // input.
        _addressTextBox.Enabled = usesListenAddress;
        _addressTextBox.Visible = usesListenAddress;
        _destinationPortLabel.Visible = showPort;
        _portInput.Visible = showPort;
        _advancedLatencyLabel.Visible = showLatency;
        _latencyControlPanel.Visible = showLatency;
        _mpegTsMuxrateLabel.Visible = showMpegTsMuxrate;
        _muxrateControlPanel.Visible = showMpegTsMuxrate;
        _advancedUdpPacketLabel.Visible = showUdpPacketSize;
        _udpPacketInput.Visible = showUdpPacketSize;

        _destinationPathLabel.Visible = showPath;
        _pathTextBox.Visible = showPath;
        _destinationFilePathLabel.Visible = showFilePath;
        _filePathTextBox.Visible = showFilePath;
        _destinationReceiveOutputLabel.Visible = showReceiveOutput;
        _receiveOutputNameTextBox.Visible = showReceiveOutput;

        // An input source is chosen only for Send routes; Receive routes get no source controls.
        bool showInputSource = direction == RouteDirection.Send;
        _inputSourceLabel.Visible = showInputSource;
        _inputUseMasterSourceCheckBox.Visible = showInputSource;
        _inputSourceComboBox.Visible = showInputSource;
    }

    /// <summary>
    /// Each caption has two lines, a fixed title and a summary. The video button is titled
    /// "Encoding" and the audio button "Input", so captions do not follow field names.
    /// </summary>
    private void RefreshSectionSummaries()
    {
        _destinationSectionButton.Text = "Output" + Environment.NewLine + FormatDestinationSummary();
        _videoSectionButton.Text = "Encoding" + Environment.NewLine + FormatEncodingSummary();
        _audioSectionButton.Text = "Input" + Environment.NewLine + FormatInputSummary();
        _overlaySectionButton.Text = "Overlay" + Environment.NewLine + (_phoneOverlayCheckBox.Checked ? "Phone overlay on" : "Phone overlay off");
        UpdateInputPageInfo();
    }

    /// <summary>
    /// Produces the standard label, then the codecs, in the form "&lt;standard&gt; | h264_nvenc /
    /// aac".
    /// </summary>
    private string FormatEncodingSummary()
    {
        string standard = Convert.ToString(_standardComboBox.SelectedItem) ?? _route.OutputSizeLabel;
        string video = Convert.ToString(_videoCodecComboBox.SelectedItem) ?? _route.VideoCodec;
        string audio = Convert.ToString(_audioCodecComboBox.SelectedItem) ?? _route.AudioCodec;
        return $"{standard} | {video} / {audio}";
    }

    /// <summary>
    /// Receive routes always show a fixed label. Send routes with the master source report the
    /// snapshot's resolution and frame rate when it has video metadata. Otherwise the text shows
    /// whether a source is set at all.
    /// </summary>
    private string FormatInputSummary()
    {
        if (GetSelectedDirection() == RouteDirection.Receive)
        {
            return "SRT receive -> NDI";
        }

        if (UsesMasterInputSource())
        {
            return !_inputSnapshot.HasSource
                ? "Select NDI source"
                : _inputSnapshot.HasVideoMetadata
                    ? _inputSnapshot.Resolution + " @ " + _inputSnapshot.FrameRate
                    : "Master source selected";
        }

        return string.IsNullOrWhiteSpace(GetRouteInputSourceName())
            ? "Select NDI source"
            : "Route source assigned";
    }
}
