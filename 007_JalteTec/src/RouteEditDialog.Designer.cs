using System.Drawing;
using System.Windows.Forms;

namespace JalteTec;

public sealed partial class RouteEditDialog : Form
{
    /// <summary>
    /// Builds every section panel off-screen; only the shell sits inside the dialog's visible
    /// layout.
    /// </summary>
    private void InitializeComponent()
    {
            _shellPanel = new Panel();
            _bodyPanel = new Panel();
            _contentPanel = new Panel();
            _navPanel = new FlowLayoutPanel();
            _destinationSectionButton = new Button();
            _videoSectionButton = new Button();
            _audioSectionButton = new Button();
            _overlaySectionButton = new Button();
            _advancedSectionButton = new Button();
            _buttonsPanel = new FlowLayoutPanel();
            _okButton = new Button();
            _cancelButton = new Button();
            _titleBarPanel = new Panel();
            _titleLabel = new Label();
            _closeButton = new Button();
            _panelDestination = new Panel();
            _destinationHeaderLabel = new Label();
            _destinationEnabledLabel = new Label();
            _destinationDirectionLabel = new Label();
            _destinationRouteNameLabel = new Label();
            _destinationTypeLabel = new Label();
            _destinationAddressLabel = new Label();
            _destinationPortLabel = new Label();
            _destinationModeLabel = new Label();
            _advancedLatencyLabel = new Label();
            _advancedUdpPacketLabel = new Label();
            _mpegTsMuxrateLabel = new Label();
            _destinationPathLabel = new Label();
            _destinationFilePathLabel = new Label();
            _destinationReceiveOutputLabel = new Label();
            _enabledCheckBox = new BrineTra.QUARILIXCheckBox();
            _directionComboBox = new ComboBox();
            _nameTextBox = new TextBox();
            _typeComboBox = new ComboBox();
            _addressTextBox = new TextBox();
            _portInput = new NumericUpDown();
            _modeComboBox = new ComboBox();
            _modeButtonPanel = new Panel();
            _modeCallerToggle = new BrineTra.QUARILIXRadioToggle();
            _modeListenerToggle = new BrineTra.QUARILIXRadioToggle();
            _modeRendezvousToggle = new BrineTra.QUARILIXRadioToggle();
            _latencyControlPanel = new Panel();
            _latencyInput = new TextBox();
            _latencySlider = new BrineTra.QUARILIXTrackBar();
            _muxrateControlPanel = new Panel();
            _muxrateAutoCheckBox = new BrineTra.QUARILIXCheckBox();
            _muxrateInput = new TextBox();
            _muxrateSlider = new BrineTra.QUARILIXTrackBar();
            _udpPacketInput = new NumericUpDown();
            _pathTextBox = new TextBox();
            _filePathTextBox = new TextBox();
            _receiveOutputNameTextBox = new TextBox();
            _panelVideo = new Panel();
            _videoHeaderLabel = new Label();
            _videoStandardLabel = new Label();
            _videoFramingLabel = new Label();
            _videoCodecLabel = new Label();
            _videoBitrateLabel = new Label();
            _videoPresetLabel = new Label();
            _encodingAudioHeaderLabel = new Label();
            _audioCodecLabel = new Label();
            _audioBitrateLabel = new Label();
            _audioGainLabel = new Label();
            _standardComboBox = new ComboBox();
            _framingComboBox = new ComboBox();
            _videoCodecComboBox = new ComboBox();
            _videoBitrateControlPanel = new Panel();
            _videoBitrateInput = new TextBox();
            _videoBitrateSlider = new BrineTra.QUARILIXTrackBar();
            _presetTextBox = new TextBox();
            _audioCodecComboBox = new ComboBox();
            _audioBitrateInput = new NumericUpDown();
            _audioGainInput = new NumericUpDown();
            _panelAudio = new Panel();
            _audioHeaderLabel = new Label();
            _inputSourceLabel = new Label();
            _inputUseMasterSourceCheckBox = new BrineTra.QUARILIXCheckBox();
            _inputSourceComboBox = new ComboBox();
            _inputRoleLabel = new Label();
            _inputRoleValueLabel = new Label();
            _inputSignalLabel = new Label();
            _inputSignalValueLabel = new Label();
            _inputVideoLabel = new Label();
            _inputVideoValueLabel = new Label();
            _inputAudioLabel = new Label();
            _inputAudioValueLabel = new Label();
            _inputOutputLabel = new Label();
            _inputOutputValueLabel = new Label();
            _panelOverlay = new Panel();
            _overlayHeaderLabel = new Label();
            _overlayEnabledLabel = new Label();
            _overlayImageLabel = new Label();
            _overlayPhoneNumberLabel = new Label();
            _overlayFontLabel = new Label();
            _overlayFontSizeLabel = new Label();
            _overlayColorLabel = new Label();
            _overlayPlacementLabel = new Label();
            _overlayBoundsLabel = new Label();
            _phoneOverlayCheckBox = new BrineTra.QUARILIXCheckBox();
            _phoneImagePreview = new PictureBox();
            _phoneImagePathTextBox = new TextBox();
            _phoneImageBrowseButton = new Button();
            _phoneImageHintLabel = new Label();
            _phoneNumberTextBox = new TextBox();
            _phoneFontComboBox = new ComboBox();
            _phoneFontSizeInput = new NumericUpDown();
            _phoneColorPanel = new Panel();
            _phoneColorButton = new Button();
            _phonePlacementComboBox = new ComboBox();
            _phoneXLabel = new Label();
            _phoneXInput = new NumericUpDown();
            _phoneYLabel = new Label();
            _phoneYInput = new NumericUpDown();
            _phoneWLabel = new Label();
            _phoneWInput = new NumericUpDown();
            _phoneHLabel = new Label();
            _phoneHInput = new NumericUpDown();
            _panelAdvanced = new Panel();
            _advancedHeaderLabel = new Label();
            _shellPanel.SuspendLayout();
            _bodyPanel.SuspendLayout();
            _navPanel.SuspendLayout();
            _buttonsPanel.SuspendLayout();
            _titleBarPanel.SuspendLayout();
            _panelDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_portInput).BeginInit();
            _modeButtonPanel.SuspendLayout();
            _latencyControlPanel.SuspendLayout();
            _muxrateControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_udpPacketInput).BeginInit();
            _panelVideo.SuspendLayout();
            _videoBitrateControlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_audioBitrateInput).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_audioGainInput).BeginInit();
            _panelAudio.SuspendLayout();
            _panelOverlay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_phoneImagePreview).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_phoneFontSizeInput).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_phoneXInput).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_phoneYInput).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_phoneWInput).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_phoneHInput).BeginInit();
            _panelAdvanced.SuspendLayout();
            SuspendLayout();
            // 
            // _shellPanel
            // 
            _shellPanel.BackColor = Color.FromArgb(28, 28, 30);
            _shellPanel.Controls.Add(_bodyPanel);
            _shellPanel.Controls.Add(_buttonsPanel);
            _shellPanel.Controls.Add(_titleBarPanel);
            _shellPanel.Location = new Point(12, 12);
            _shellPanel.Name = "_shellPanel";
            _shellPanel.Padding = new Padding(18, 10, 18, 14);
            _shellPanel.Size = new Size(932, 660);
            _shellPanel.TabIndex = 0;
            // 
            // _bodyPanel
            // 
            _bodyPanel.BackColor = Color.FromArgb(28, 28, 30);
            _bodyPanel.Controls.Add(_contentPanel);
            _bodyPanel.Controls.Add(_navPanel);
            _bodyPanel.Dock = DockStyle.Fill;
            _bodyPanel.Location = new Point(18, 48);
            _bodyPanel.Name = "_bodyPanel";
            _bodyPanel.Size = new Size(896, 540);
            _bodyPanel.TabIndex = 1;
            // 
            // _contentPanel
            // 
            _contentPanel.BackColor = Color.FromArgb(14, 17, 19);
            _contentPanel.Dock = DockStyle.Fill;
            _contentPanel.Location = new Point(210, 0);
            _contentPanel.Name = "_contentPanel";
            _contentPanel.Size = new Size(686, 540);
            _contentPanel.TabIndex = 1;
            // 
            // _navPanel
            // 
            _navPanel.AutoScroll = true;
            _navPanel.BackColor = Color.FromArgb(28, 28, 30);
            _navPanel.Controls.Add(_destinationSectionButton);
            _navPanel.Controls.Add(_videoSectionButton);
            _navPanel.Controls.Add(_audioSectionButton);
            _navPanel.Controls.Add(_overlaySectionButton);
            _navPanel.Dock = DockStyle.Left;
            _navPanel.FlowDirection = FlowDirection.TopDown;
            _navPanel.Location = new Point(0, 0);
            _navPanel.Name = "_navPanel";
            _navPanel.Padding = new Padding(0, 0, 10, 0);
            _navPanel.Size = new Size(210, 540);
            _navPanel.TabIndex = 0;
            _navPanel.WrapContents = false;
            // 
            // _destinationSectionButton
            // 
            _destinationSectionButton.FlatStyle = FlatStyle.Popup;
            _destinationSectionButton.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _destinationSectionButton.Location = new Point(0, 0);
            _destinationSectionButton.Margin = new Padding(0, 0, 0, 8);
            _destinationSectionButton.Name = "_destinationSectionButton";
            _destinationSectionButton.Size = new Size(186, 74);
            _destinationSectionButton.TabIndex = 0;
            _destinationSectionButton.Text = "Output\r\nSrt | 127.0.0.1:9750";
            // 
            // _videoSectionButton
            // 
            _videoSectionButton.FlatStyle = FlatStyle.Popup;
            _videoSectionButton.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            _videoSectionButton.Location = new Point(0, 82);
            _videoSectionButton.Margin = new Padding(0, 0, 0, 8);
            _videoSectionButton.Name = "_videoSectionButton";
            _videoSectionButton.Size = new Size(186, 74);
            _videoSectionButton.TabIndex = 1;
            _videoSectionButton.Text = "Encoding\r\n720p59.94 | h264_nvenc / aac";
            // 
            // _audioSectionButton
            // 
            _audioSectionButton.FlatStyle = FlatStyle.Popup;
            _audioSectionButton.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            _audioSectionButton.Location = new Point(0, 164);
            _audioSectionButton.Margin = new Padding(0, 0, 0, 8);
            _audioSectionButton.Name = "_audioSectionButton";
            _audioSectionButton.Size = new Size(186, 74);
            _audioSectionButton.TabIndex = 2;
            _audioSectionButton.Text = "Input\r\nSelected NDI -> encode";
            // 
            // _overlaySectionButton
            // 
            _overlaySectionButton.FlatStyle = FlatStyle.Popup;
            _overlaySectionButton.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            _overlaySectionButton.Location = new Point(0, 246);
            _overlaySectionButton.Margin = new Padding(0, 0, 0, 8);
            _overlaySectionButton.Name = "_overlaySectionButton";
            _overlaySectionButton.Size = new Size(186, 74);
            _overlaySectionButton.TabIndex = 3;
            _overlaySectionButton.Text = "Overlay\r\nPhone overlay off";
            // 
            // _advancedSectionButton
            // 
            _advancedSectionButton.FlatStyle = FlatStyle.Popup;
            _advancedSectionButton.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold);
            _advancedSectionButton.Location = new Point(0, 328);
            _advancedSectionButton.Margin = new Padding(0, 0, 0, 8);
            _advancedSectionButton.Name = "_advancedSectionButton";
            _advancedSectionButton.Size = new Size(186, 74);
            _advancedSectionButton.TabIndex = 4;
            _advancedSectionButton.Text = "Advanced\r\nLatency 1000 ms";
            _advancedSectionButton.Visible = false;
            // 
            // _buttonsPanel
            // 
            _buttonsPanel.BackColor = Color.FromArgb(24, 27, 31);
            _buttonsPanel.Controls.Add(_okButton);
            _buttonsPanel.Controls.Add(_cancelButton);
            _buttonsPanel.Dock = DockStyle.Bottom;
            _buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonsPanel.Location = new Point(18, 588);
            _buttonsPanel.Name = "_buttonsPanel";
            _buttonsPanel.Padding = new Padding(0, 10, 0, 0);
            _buttonsPanel.Size = new Size(896, 58);
            _buttonsPanel.TabIndex = 2;
            // 
            // _okButton
            // 
            _okButton.FlatStyle = FlatStyle.Popup;
            _okButton.Location = new Point(770, 10);
            _okButton.Margin = new Padding(8, 0, 0, 0);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(126, 38);
            _okButton.TabIndex = 0;
            _okButton.Text = "Save";
            // 
            // _cancelButton
            // 
            _cancelButton.FlatStyle = FlatStyle.Popup;
            _cancelButton.Location = new Point(636, 10);
            _cancelButton.Margin = new Padding(8, 0, 0, 0);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(126, 38);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "Cancel";
            // 
            // _titleBarPanel
            // 
            _titleBarPanel.BackColor = Color.FromArgb(28, 28, 30);
            _titleBarPanel.Controls.Add(_titleLabel);
            _titleBarPanel.Controls.Add(_closeButton);
            _titleBarPanel.Dock = DockStyle.Top;
            _titleBarPanel.Location = new Point(18, 10);
            _titleBarPanel.Name = "_titleBarPanel";
            _titleBarPanel.Size = new Size(896, 38);
            _titleBarPanel.TabIndex = 0;
            // 
            // _titleLabel
            // 
            _titleLabel.Dock = DockStyle.Fill;
            _titleLabel.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            _titleLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _titleLabel.Location = new Point(0, 0);
            _titleLabel.Name = "_titleLabel";
            _titleLabel.Size = new Size(860, 38);
            _titleLabel.TabIndex = 0;
            _titleLabel.Text = "Encoder Route Settings";
            _titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _closeButton
            // 
            _closeButton.Dock = DockStyle.Right;
            _closeButton.FlatAppearance.BorderSize = 0;
            _closeButton.FlatStyle = FlatStyle.Flat;
            _closeButton.Font = new Font("Segoe UI", 10F);
            _closeButton.ForeColor = Color.White;
            _closeButton.Location = new Point(860, 0);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new Size(36, 38);
            _closeButton.TabIndex = 1;
            _closeButton.Text = "X";
            _closeButton.UseVisualStyleBackColor = false;
            // 
            // _panelDestination
            // 
            _panelDestination.BackColor = Color.FromArgb(14, 17, 19);
            _panelDestination.Controls.Add(_destinationHeaderLabel);
            _panelDestination.Controls.Add(_destinationEnabledLabel);
            _panelDestination.Controls.Add(_destinationDirectionLabel);
            _panelDestination.Controls.Add(_destinationRouteNameLabel);
            _panelDestination.Controls.Add(_destinationTypeLabel);
            _panelDestination.Controls.Add(_destinationAddressLabel);
            _panelDestination.Controls.Add(_destinationPortLabel);
            _panelDestination.Controls.Add(_destinationModeLabel);
            _panelDestination.Controls.Add(_advancedLatencyLabel);
            _panelDestination.Controls.Add(_advancedUdpPacketLabel);
            _panelDestination.Controls.Add(_mpegTsMuxrateLabel);
            _panelDestination.Controls.Add(_destinationPathLabel);
            _panelDestination.Controls.Add(_destinationFilePathLabel);
            _panelDestination.Controls.Add(_destinationReceiveOutputLabel);
            _panelDestination.Controls.Add(_enabledCheckBox);
            _panelDestination.Controls.Add(_directionComboBox);
            _panelDestination.Controls.Add(_nameTextBox);
            _panelDestination.Controls.Add(_typeComboBox);
            _panelDestination.Controls.Add(_addressTextBox);
            _panelDestination.Controls.Add(_portInput);
            _panelDestination.Controls.Add(_modeComboBox);
            _panelDestination.Controls.Add(_modeButtonPanel);
            _panelDestination.Controls.Add(_latencyControlPanel);
            _panelDestination.Controls.Add(_muxrateControlPanel);
            _panelDestination.Controls.Add(_udpPacketInput);
            _panelDestination.Controls.Add(_pathTextBox);
            _panelDestination.Controls.Add(_filePathTextBox);
            _panelDestination.Controls.Add(_receiveOutputNameTextBox);
            _panelDestination.Location = new Point(1051, 12);
            _panelDestination.Name = "_panelDestination";
            _panelDestination.Size = new Size(677, 580);
            _panelDestination.TabIndex = 1;
            // 
            // _destinationHeaderLabel
            // 
            _destinationHeaderLabel.AutoSize = true;
            _destinationHeaderLabel.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            _destinationHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _destinationHeaderLabel.Location = new Point(20, 18);
            _destinationHeaderLabel.Name = "_destinationHeaderLabel";
            _destinationHeaderLabel.Size = new Size(73, 25);
            _destinationHeaderLabel.TabIndex = 0;
            _destinationHeaderLabel.Text = "Output";
            // 
            // _destinationEnabledLabel
            // 
            _destinationEnabledLabel.BackColor = Color.Transparent;
            _destinationEnabledLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationEnabledLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationEnabledLabel.Location = new Point(20, 66);
            _destinationEnabledLabel.Name = "_destinationEnabledLabel";
            _destinationEnabledLabel.Size = new Size(140, 20);
            _destinationEnabledLabel.TabIndex = 20;
            _destinationEnabledLabel.Text = "Enabled";
            _destinationEnabledLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationDirectionLabel
            // 
            _destinationDirectionLabel.BackColor = Color.Transparent;
            _destinationDirectionLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationDirectionLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationDirectionLabel.Location = new Point(20, 108);
            _destinationDirectionLabel.Name = "_destinationDirectionLabel";
            _destinationDirectionLabel.Size = new Size(140, 20);
            _destinationDirectionLabel.TabIndex = 28;
            _destinationDirectionLabel.Text = "Direction";
            _destinationDirectionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationRouteNameLabel
            // 
            _destinationRouteNameLabel.BackColor = Color.Transparent;
            _destinationRouteNameLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationRouteNameLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationRouteNameLabel.Location = new Point(20, 150);
            _destinationRouteNameLabel.Name = "_destinationRouteNameLabel";
            _destinationRouteNameLabel.Size = new Size(140, 20);
            _destinationRouteNameLabel.TabIndex = 21;
            _destinationRouteNameLabel.Text = "Route name";
            _destinationRouteNameLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationTypeLabel
            // 
            _destinationTypeLabel.BackColor = Color.Transparent;
            _destinationTypeLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationTypeLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationTypeLabel.Location = new Point(20, 192);
            _destinationTypeLabel.Name = "_destinationTypeLabel";
            _destinationTypeLabel.Size = new Size(140, 20);
            _destinationTypeLabel.TabIndex = 22;
            _destinationTypeLabel.Text = "Type";
            _destinationTypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationAddressLabel
            // 
            _destinationAddressLabel.BackColor = Color.Transparent;
            _destinationAddressLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationAddressLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationAddressLabel.Location = new Point(20, 276);
            _destinationAddressLabel.Name = "_destinationAddressLabel";
            _destinationAddressLabel.Size = new Size(140, 20);
            _destinationAddressLabel.TabIndex = 23;
            _destinationAddressLabel.Text = "IP / Host";
            _destinationAddressLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationPortLabel
            // 
            _destinationPortLabel.BackColor = Color.Transparent;
            _destinationPortLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationPortLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationPortLabel.Location = new Point(20, 318);
            _destinationPortLabel.Name = "_destinationPortLabel";
            _destinationPortLabel.Size = new Size(140, 20);
            _destinationPortLabel.TabIndex = 24;
            _destinationPortLabel.Text = "Port";
            _destinationPortLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _destinationModeLabel
            // 
            _destinationModeLabel.BackColor = Color.Transparent;
            _destinationModeLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationModeLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationModeLabel.Location = new Point(20, 234);
            _destinationModeLabel.Name = "_destinationModeLabel";
            _destinationModeLabel.Size = new Size(140, 20);
            _destinationModeLabel.TabIndex = 25;
            _destinationModeLabel.Text = "SRT mode";
            _destinationModeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _advancedLatencyLabel
            // 
            _advancedLatencyLabel.BackColor = Color.Transparent;
            _advancedLatencyLabel.Font = new Font("Segoe UI", 9.5F);
            _advancedLatencyLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _advancedLatencyLabel.Location = new Point(20, 360);
            _advancedLatencyLabel.Name = "_advancedLatencyLabel";
            _advancedLatencyLabel.Size = new Size(140, 20);
            _advancedLatencyLabel.TabIndex = 20;
            _advancedLatencyLabel.Text = "Latency ms";
            _advancedLatencyLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _mpegTsMuxrateLabel
            // 
            _mpegTsMuxrateLabel.BackColor = Color.Transparent;
            _mpegTsMuxrateLabel.Font = new Font("Segoe UI", 9.5F);
            _mpegTsMuxrateLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _mpegTsMuxrateLabel.Location = new Point(20, 402);
            _mpegTsMuxrateLabel.Name = "_mpegTsMuxrateLabel";
            _mpegTsMuxrateLabel.Size = new Size(140, 20);
            _mpegTsMuxrateLabel.TabIndex = 31;
            _mpegTsMuxrateLabel.Text = "TS mux kbps";
            _mpegTsMuxrateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _advancedUdpPacketLabel
            // 
            _advancedUdpPacketLabel.BackColor = Color.Transparent;
            _advancedUdpPacketLabel.Font = new Font("Segoe UI", 9.5F);
            _advancedUdpPacketLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _advancedUdpPacketLabel.Location = new Point(20, 402);
            _advancedUdpPacketLabel.Name = "_advancedUdpPacketLabel";
            _advancedUdpPacketLabel.Size = new Size(140, 20);
            _advancedUdpPacketLabel.TabIndex = 21;
            _advancedUdpPacketLabel.Text = "Packet size";
            _advancedUdpPacketLabel.TextAlign = ContentAlignment.MiddleLeft;
            _advancedUdpPacketLabel.Visible = false;
            // 
            // _destinationPathLabel
            // 
            _destinationPathLabel.BackColor = Color.Transparent;
            _destinationPathLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationPathLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationPathLabel.Location = new Point(20, 402);
            _destinationPathLabel.Name = "_destinationPathLabel";
            _destinationPathLabel.Size = new Size(140, 20);
            _destinationPathLabel.TabIndex = 26;
            _destinationPathLabel.Text = "RTMP path";
            _destinationPathLabel.TextAlign = ContentAlignment.MiddleLeft;
            _destinationPathLabel.Visible = false;
            // 
            // _destinationFilePathLabel
            // 
            _destinationFilePathLabel.BackColor = Color.Transparent;
            _destinationFilePathLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationFilePathLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationFilePathLabel.Location = new Point(20, 402);
            _destinationFilePathLabel.Name = "_destinationFilePathLabel";
            _destinationFilePathLabel.Size = new Size(140, 20);
            _destinationFilePathLabel.TabIndex = 27;
            _destinationFilePathLabel.Text = "File path";
            _destinationFilePathLabel.TextAlign = ContentAlignment.MiddleLeft;
            _destinationFilePathLabel.Visible = false;
            // 
            // _destinationReceiveOutputLabel
            // 
            _destinationReceiveOutputLabel.BackColor = Color.Transparent;
            _destinationReceiveOutputLabel.Font = new Font("Segoe UI", 9.5F);
            _destinationReceiveOutputLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _destinationReceiveOutputLabel.Location = new Point(20, 402);
            _destinationReceiveOutputLabel.Name = "_destinationReceiveOutputLabel";
            _destinationReceiveOutputLabel.Size = new Size(140, 20);
            _destinationReceiveOutputLabel.TabIndex = 29;
            _destinationReceiveOutputLabel.Text = "Receive NDI name";
            _destinationReceiveOutputLabel.TextAlign = ContentAlignment.MiddleLeft;
            _destinationReceiveOutputLabel.Visible = false;
            // 
            // _enabledCheckBox
            // 
            _enabledCheckBox.BackColor = Color.Transparent;
            _enabledCheckBox.Checked = true;
            _enabledCheckBox.CheckState = CheckState.Checked;
            _enabledCheckBox.Font = new Font("Segoe UI", 10F);
            _enabledCheckBox.ForeColor = Color.FromArgb(240, 240, 240);
            _enabledCheckBox.Location = new Point(180, 62);
            _enabledCheckBox.Name = "_enabledCheckBox";
            _enabledCheckBox.Size = new Size(220, 24);
            _enabledCheckBox.TabIndex = 1;
            _enabledCheckBox.Text = "Include this route";
            _enabledCheckBox.UseVisualStyleBackColor = false;
            // 
            // _directionComboBox
            // 
            _directionComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _directionComboBox.BackColor = SystemColors.Control;
            _directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _directionComboBox.FormattingEnabled = true;
            _directionComboBox.Items.AddRange(new object[] { "Send", "Receive" });
            _directionComboBox.Location = new Point(180, 104);
            _directionComboBox.Name = "_directionComboBox";
            _directionComboBox.Size = new Size(460, 25);
            _directionComboBox.TabIndex = 2;
            // 
            // _nameTextBox
            // 
            _nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _nameTextBox.BackColor = SystemColors.Control;
            _nameTextBox.Location = new Point(180, 146);
            _nameTextBox.Name = "_nameTextBox";
            _nameTextBox.Size = new Size(460, 25);
            _nameTextBox.TabIndex = 3;
            // 
            // _typeComboBox
            // 
            _typeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _typeComboBox.BackColor = SystemColors.Control;
            _typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _typeComboBox.FormattingEnabled = true;
            _typeComboBox.Items.AddRange(new object[] { "Srt", "Udp", "Rtmp", "File" });
            _typeComboBox.Location = new Point(180, 188);
            _typeComboBox.Name = "_typeComboBox";
            _typeComboBox.Size = new Size(460, 25);
            _typeComboBox.TabIndex = 4;
            // 
            // _addressTextBox
            // 
            _addressTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _addressTextBox.BackColor = SystemColors.Control;
            _addressTextBox.Location = new Point(180, 272);
            _addressTextBox.Name = "_addressTextBox";
            _addressTextBox.Size = new Size(460, 25);
            _addressTextBox.TabIndex = 5;
            // 
            // _portInput
            // 
            _portInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _portInput.BackColor = SystemColors.Control;
            _portInput.Location = new Point(180, 314);
            _portInput.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            _portInput.Name = "_portInput";
            _portInput.Size = new Size(460, 25);
            _portInput.TabIndex = 6;
            _portInput.Value = new decimal(new int[] { 9750, 0, 0, 0 });
            // 
            // _modeComboBox
            // 
            _modeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _modeComboBox.BackColor = SystemColors.Control;
            _modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _modeComboBox.FormattingEnabled = true;
            _modeComboBox.Items.AddRange(new object[] { "Caller", "Listener", "Rendezvous" });
            _modeComboBox.Location = new Point(494, 230);
            _modeComboBox.Name = "_modeComboBox";
            _modeComboBox.Size = new Size(146, 25);
            _modeComboBox.TabIndex = 7;
            _modeComboBox.Visible = false;
            // 
            // _modeButtonPanel
            // 
            _modeButtonPanel.BackColor = Color.Transparent;
            _modeButtonPanel.Controls.Add(_modeCallerToggle);
            _modeButtonPanel.Controls.Add(_modeListenerToggle);
            _modeButtonPanel.Controls.Add(_modeRendezvousToggle);
            _modeButtonPanel.Location = new Point(180, 230);
            _modeButtonPanel.Name = "_modeButtonPanel";
            _modeButtonPanel.Size = new Size(460, 28);
            _modeButtonPanel.TabIndex = 30;
            // 
            // _modeCallerToggle
            // 
            _modeCallerToggle.Appearance = Appearance.Button;
            _modeCallerToggle.BackColor = Color.Transparent;
            _modeCallerToggle.Font = new Font("Segoe UI", 8.5F);
            _modeCallerToggle.ForeColor = Color.FromArgb(240, 240, 240);
            _modeCallerToggle.Location = new Point(0, 0);
            _modeCallerToggle.Name = "_modeCallerToggle";
            _modeCallerToggle.Size = new Size(84, 28);
            _modeCallerToggle.TabIndex = 0;
            _modeCallerToggle.Text = "Caller";
            _modeCallerToggle.TextAlign = ContentAlignment.MiddleCenter;
            _modeCallerToggle.UncheckedTextColor = Color.FromArgb(240, 240, 240);
            _modeCallerToggle.UseVisualStyleBackColor = false;
            // 
            // _modeListenerToggle
            // 
            _modeListenerToggle.Appearance = Appearance.Button;
            _modeListenerToggle.BackColor = Color.Transparent;
            _modeListenerToggle.Checked = true;
            _modeListenerToggle.Font = new Font("Segoe UI", 8.5F);
            _modeListenerToggle.ForeColor = Color.FromArgb(240, 240, 240);
            _modeListenerToggle.Location = new Point(92, 0);
            _modeListenerToggle.Name = "_modeListenerToggle";
            _modeListenerToggle.Size = new Size(90, 28);
            _modeListenerToggle.TabIndex = 1;
            _modeListenerToggle.TabStop = true;
            _modeListenerToggle.Text = "Listener";
            _modeListenerToggle.TextAlign = ContentAlignment.MiddleCenter;
            _modeListenerToggle.UncheckedTextColor = Color.FromArgb(240, 240, 240);
            _modeListenerToggle.UseVisualStyleBackColor = false;
            // 
            // _modeRendezvousToggle
            // 
            _modeRendezvousToggle.Appearance = Appearance.Button;
            _modeRendezvousToggle.BackColor = Color.Transparent;
            _modeRendezvousToggle.Font = new Font("Segoe UI", 8.5F);
            _modeRendezvousToggle.ForeColor = Color.FromArgb(240, 240, 240);
            _modeRendezvousToggle.Location = new Point(190, 0);
            _modeRendezvousToggle.Name = "_modeRendezvousToggle";
            _modeRendezvousToggle.Size = new Size(118, 28);
            _modeRendezvousToggle.TabIndex = 2;
            _modeRendezvousToggle.Text = "Rendezvous";
            _modeRendezvousToggle.TextAlign = ContentAlignment.MiddleCenter;
            _modeRendezvousToggle.UncheckedTextColor = Color.FromArgb(240, 240, 240);
            _modeRendezvousToggle.UseVisualStyleBackColor = false;
            // 
            // _latencyControlPanel
            // 
            _latencyControlPanel.BackColor = Color.Transparent;
            _latencyControlPanel.Controls.Add(_latencyInput);
            _latencyControlPanel.Controls.Add(_latencySlider);
            _latencyControlPanel.Location = new Point(180, 356);
            _latencyControlPanel.Name = "_latencyControlPanel";
            _latencyControlPanel.Size = new Size(460, 28);
            _latencyControlPanel.TabIndex = 30;
            // 
            // _latencyInput
            // 
            _latencyInput.BackColor = SystemColors.Control;
            _latencyInput.Location = new Point(0, 1);
            _latencyInput.MaxLength = 4;
            _latencyInput.Name = "_latencyInput";
            _latencyInput.Size = new Size(90, 25);
            _latencyInput.TabIndex = 1;
            _latencyInput.Text = "1000";
            _latencyInput.TextAlign = HorizontalAlignment.Right;
            // 
            // _latencySlider
            // 
            _latencySlider.BackColor = Color.Transparent;
            _latencySlider.ForeColor = Color.FromArgb(240, 240, 240);
            _latencySlider.LargeChange = MinMuxrateKbps;
            _latencySlider.Location = new Point(126, 0);

            _latencySlider.Maximum = MaxLatencyMs;
            _latencySlider.Name = "_latencySlider";
            _latencySlider.Size = new Size(334, 28);
            _latencySlider.SmallChange = 100;
            _latencySlider.TabIndex = 2;
            _latencySlider.TickFrequency = MinMuxrateKbps;
            _latencySlider.Value = MinMuxrateKbps;
            // 
            // _muxrateControlPanel
            // 
            _muxrateControlPanel.BackColor = Color.Transparent;
            _muxrateControlPanel.Controls.Add(_muxrateAutoCheckBox);
            _muxrateControlPanel.Controls.Add(_muxrateInput);
            _muxrateControlPanel.Controls.Add(_muxrateSlider);
            _muxrateControlPanel.Location = new Point(180, 398);
            _muxrateControlPanel.Name = "_muxrateControlPanel";
            _muxrateControlPanel.Size = new Size(460, 28);
            _muxrateControlPanel.TabIndex = 31;
            // 
            // _muxrateAutoCheckBox
            // 
            _muxrateAutoCheckBox.BackColor = Color.Transparent;
            _muxrateAutoCheckBox.Checked = true;
            _muxrateAutoCheckBox.CheckState = CheckState.Checked;
            _muxrateAutoCheckBox.Font = new Font("Segoe UI", 10F);
            _muxrateAutoCheckBox.ForeColor = Color.FromArgb(240, 240, 240);
            _muxrateAutoCheckBox.Location = new Point(0, 2);
            _muxrateAutoCheckBox.Name = "_muxrateAutoCheckBox";
            _muxrateAutoCheckBox.Size = new Size(72, 24);
            _muxrateAutoCheckBox.TabIndex = 0;
            _muxrateAutoCheckBox.Text = "Auto";
            _muxrateAutoCheckBox.UseVisualStyleBackColor = false;
            // 
            // _muxrateInput
            // 
            _muxrateInput.BackColor = SystemColors.Control;
            _muxrateInput.Location = new Point(84, 1);
            _muxrateInput.MaxLength = 5;
            _muxrateInput.Name = "_muxrateInput";
            _muxrateInput.Size = new Size(90, 25);
            _muxrateInput.TabIndex = 1;
            _muxrateInput.Text = "3400";
            _muxrateInput.TextAlign = HorizontalAlignment.Right;
            // 
            // _muxrateSlider
            // 
            _muxrateSlider.BackColor = Color.Transparent;
            _muxrateSlider.ForeColor = Color.FromArgb(240, 240, 240);
            _muxrateSlider.LargeChange = MinMuxrateKbps;
            _muxrateSlider.Location = new Point(198, 0);
            _muxrateSlider.Maximum = MaxMuxrateKbps;
            _muxrateSlider.Minimum = MinMuxrateKbps;
            _muxrateSlider.Name = "_muxrateSlider";
            _muxrateSlider.Size = new Size(262, 28);
            _muxrateSlider.SmallChange = 100;
            _muxrateSlider.TabIndex = 2;
            _muxrateSlider.TickFrequency = 2500;
            _muxrateSlider.Value = 3400;
            // 
            // _udpPacketInput
            // 
            _udpPacketInput.Location = new Point(180, 398);
            _udpPacketInput.Maximum = new decimal(new int[] { 9000, 0, 0, 0 });
            _udpPacketInput.Minimum = new decimal(new int[] { 188, 0, 0, 0 });
            _udpPacketInput.Name = "_udpPacketInput";
            _udpPacketInput.Size = new Size(460, 25);
            _udpPacketInput.TabIndex = 2;
            _udpPacketInput.Value = new decimal(new int[] { 1316, 0, 0, 0 });
            _udpPacketInput.Visible = false;
            // 
            // _pathTextBox
            // 
            _pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _pathTextBox.BackColor = SystemColors.Control;
            _pathTextBox.Location = new Point(180, 398);
            _pathTextBox.Name = "_pathTextBox";
            _pathTextBox.Size = new Size(460, 25);
            _pathTextBox.TabIndex = 8;
            _pathTextBox.Visible = false;
            // 
            // _filePathTextBox
            // 
            _filePathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _filePathTextBox.BackColor = SystemColors.Control;
            _filePathTextBox.Location = new Point(180, 398);
            _filePathTextBox.Name = "_filePathTextBox";
            _filePathTextBox.Size = new Size(460, 25);
            _filePathTextBox.TabIndex = 9;
            _filePathTextBox.Visible = false;
            // 
            // _receiveOutputNameTextBox
            // 
            _receiveOutputNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _receiveOutputNameTextBox.BackColor = SystemColors.Control;
            _receiveOutputNameTextBox.Location = new Point(180, 398);
            _receiveOutputNameTextBox.Name = "_receiveOutputNameTextBox";
            _receiveOutputNameTextBox.Size = new Size(460, 25);
            _receiveOutputNameTextBox.TabIndex = 10;
            _receiveOutputNameTextBox.Visible = false;
            // 
            // _panelVideo
            // 
            _panelVideo.BackColor = Color.FromArgb(14, 17, 19);
            _panelVideo.Controls.Add(_videoHeaderLabel);
            _panelVideo.Controls.Add(_videoStandardLabel);
            _panelVideo.Controls.Add(_videoFramingLabel);
            _panelVideo.Controls.Add(_videoCodecLabel);
            _panelVideo.Controls.Add(_videoBitrateLabel);
            _panelVideo.Controls.Add(_videoPresetLabel);
            _panelVideo.Controls.Add(_encodingAudioHeaderLabel);
            _panelVideo.Controls.Add(_audioCodecLabel);
            _panelVideo.Controls.Add(_audioBitrateLabel);
            _panelVideo.Controls.Add(_audioGainLabel);
            _panelVideo.Controls.Add(_standardComboBox);
            _panelVideo.Controls.Add(_framingComboBox);
            _panelVideo.Controls.Add(_videoCodecComboBox);
            _panelVideo.Controls.Add(_videoBitrateControlPanel);
            _panelVideo.Controls.Add(_presetTextBox);
            _panelVideo.Controls.Add(_audioCodecComboBox);
            _panelVideo.Controls.Add(_audioBitrateInput);
            _panelVideo.Controls.Add(_audioGainInput);
            _panelVideo.Location = new Point(1051, 448);
            _panelVideo.Name = "_panelVideo";
            _panelVideo.Size = new Size(677, 430);
            _panelVideo.TabIndex = 2;
            // 
            // _videoHeaderLabel
            // 
            _videoHeaderLabel.AutoSize = true;
            _videoHeaderLabel.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            _videoHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _videoHeaderLabel.Location = new Point(20, 18);
            _videoHeaderLabel.Name = "_videoHeaderLabel";
            _videoHeaderLabel.Size = new Size(91, 25);
            _videoHeaderLabel.TabIndex = 0;
            _videoHeaderLabel.Text = "Encoding";
            // 
            // _videoStandardLabel
            // 
            _videoStandardLabel.BackColor = Color.Transparent;
            _videoStandardLabel.Font = new Font("Segoe UI", 9.5F);
            _videoStandardLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _videoStandardLabel.Location = new Point(20, 66);
            _videoStandardLabel.Name = "_videoStandardLabel";
            _videoStandardLabel.Size = new Size(140, 20);
            _videoStandardLabel.TabIndex = 20;
            _videoStandardLabel.Text = "Output standard";
            _videoStandardLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _videoFramingLabel
            // 
            _videoFramingLabel.BackColor = Color.Transparent;
            _videoFramingLabel.Font = new Font("Segoe UI", 9.5F);
            _videoFramingLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _videoFramingLabel.Location = new Point(20, 104);
            _videoFramingLabel.Name = "_videoFramingLabel";
            _videoFramingLabel.Size = new Size(140, 20);
            _videoFramingLabel.TabIndex = 24;
            _videoFramingLabel.Text = "Framing";
            _videoFramingLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _videoCodecLabel
            // 
            _videoCodecLabel.BackColor = Color.Transparent;
            _videoCodecLabel.Font = new Font("Segoe UI", 9.5F);
            _videoCodecLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _videoCodecLabel.Location = new Point(20, 142);
            _videoCodecLabel.Name = "_videoCodecLabel";
            _videoCodecLabel.Size = new Size(140, 20);
            _videoCodecLabel.TabIndex = 21;
            _videoCodecLabel.Text = "Video codec";
            _videoCodecLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _videoBitrateLabel
            // 
            _videoBitrateLabel.BackColor = Color.Transparent;
            _videoBitrateLabel.Font = new Font("Segoe UI", 9.5F);
            _videoBitrateLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _videoBitrateLabel.Location = new Point(20, 180);
            _videoBitrateLabel.Name = "_videoBitrateLabel";
            _videoBitrateLabel.Size = new Size(140, 20);
            _videoBitrateLabel.TabIndex = 22;
            _videoBitrateLabel.Text = "Video kbps";
            _videoBitrateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _videoPresetLabel
            // 
            _videoPresetLabel.BackColor = Color.Transparent;
            _videoPresetLabel.Font = new Font("Segoe UI", 9.5F);
            _videoPresetLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _videoPresetLabel.Location = new Point(20, 218);
            _videoPresetLabel.Name = "_videoPresetLabel";
            _videoPresetLabel.Size = new Size(140, 20);
            _videoPresetLabel.TabIndex = 23;
            _videoPresetLabel.Text = "Preset";
            _videoPresetLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _encodingAudioHeaderLabel
            // 
            _encodingAudioHeaderLabel.AutoSize = true;
            _encodingAudioHeaderLabel.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            _encodingAudioHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _encodingAudioHeaderLabel.Location = new Point(20, 272);
            _encodingAudioHeaderLabel.Name = "_encodingAudioHeaderLabel";
            _encodingAudioHeaderLabel.Size = new Size(56, 21);
            _encodingAudioHeaderLabel.TabIndex = 25;
            _encodingAudioHeaderLabel.Text = "Audio";
            // 
            // _audioCodecLabel
            // 
            _audioCodecLabel.BackColor = Color.Transparent;
            _audioCodecLabel.Font = new Font("Segoe UI", 9.5F);
            _audioCodecLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _audioCodecLabel.Location = new Point(20, 310);
            _audioCodecLabel.Name = "_audioCodecLabel";
            _audioCodecLabel.Size = new Size(140, 20);
            _audioCodecLabel.TabIndex = 20;
            _audioCodecLabel.Text = "Audio codec";
            _audioCodecLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _audioBitrateLabel
            // 
            _audioBitrateLabel.BackColor = Color.Transparent;
            _audioBitrateLabel.Font = new Font("Segoe UI", 9.5F);
            _audioBitrateLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _audioBitrateLabel.Location = new Point(20, 348);
            _audioBitrateLabel.Name = "_audioBitrateLabel";
            _audioBitrateLabel.Size = new Size(140, 20);
            _audioBitrateLabel.TabIndex = 21;
            _audioBitrateLabel.Text = "Audio kbps";
            _audioBitrateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _audioGainLabel
            // 
            _audioGainLabel.BackColor = Color.Transparent;
            _audioGainLabel.Font = new Font("Segoe UI", 9.5F);
            _audioGainLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _audioGainLabel.Location = new Point(20, 386);
            _audioGainLabel.Name = "_audioGainLabel";
            _audioGainLabel.Size = new Size(140, 20);
            _audioGainLabel.TabIndex = 22;
            _audioGainLabel.Text = "Gain dB";
            _audioGainLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _standardComboBox
            // 
            _standardComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _standardComboBox.FormattingEnabled = true;
            _standardComboBox.Items.AddRange(new object[] { "1080p29.97", "1080p59.94", "1080i59.94", "720p59.94", "720p50", "576i50", "480i59.94" });
            _standardComboBox.Location = new Point(180, 62);
            _standardComboBox.Name = "_standardComboBox";
            _standardComboBox.Size = new Size(460, 25);
            _standardComboBox.TabIndex = 1;
            // 
            // _framingComboBox
            // 
            _framingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _framingComboBox.FormattingEnabled = true;
            _framingComboBox.Items.AddRange(new object[] { "Letterbox", "Center Cut", "Left Cut", "Right Cut" });
            _framingComboBox.Location = new Point(180, 100);
            _framingComboBox.Name = "_framingComboBox";
            _framingComboBox.Size = new Size(460, 25);
            _framingComboBox.TabIndex = 2;
            // 
            // _videoCodecComboBox
            // 
            _videoCodecComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _videoCodecComboBox.FormattingEnabled = true;
            _videoCodecComboBox.Items.AddRange(new object[] { "h264_nvenc", "libx264", "hevc_nvenc", "libx265" });
            _videoCodecComboBox.Location = new Point(180, 138);
            _videoCodecComboBox.Name = "_videoCodecComboBox";
            _videoCodecComboBox.Size = new Size(460, 25);
            _videoCodecComboBox.TabIndex = 2;
            // 
            // _videoBitrateControlPanel
            // 
            _videoBitrateControlPanel.BackColor = Color.Transparent;
            _videoBitrateControlPanel.Controls.Add(_videoBitrateInput);
            _videoBitrateControlPanel.Controls.Add(_videoBitrateSlider);
            _videoBitrateControlPanel.Location = new Point(180, 176);
            _videoBitrateControlPanel.Name = "_videoBitrateControlPanel";
            _videoBitrateControlPanel.Size = new Size(460, 28);
            _videoBitrateControlPanel.TabIndex = 3;
            // 
            // _videoBitrateInput
            // 
            _videoBitrateInput.BackColor = SystemColors.Control;
            _videoBitrateInput.Location = new Point(0, 1);
            _videoBitrateInput.MaxLength = 5;
            _videoBitrateInput.Name = "_videoBitrateInput";
            _videoBitrateInput.Size = new Size(90, 25);
            _videoBitrateInput.TabIndex = 1;
            _videoBitrateInput.Text = "2000";
            _videoBitrateInput.TextAlign = HorizontalAlignment.Right;
            // 
            // _videoBitrateSlider
            // 
            _videoBitrateSlider.BackColor = Color.Transparent;
            _videoBitrateSlider.ForeColor = Color.FromArgb(240, 240, 240);
            _videoBitrateSlider.LargeChange = MinMuxrateKbps;
            _videoBitrateSlider.Location = new Point(126, 0);
            _videoBitrateSlider.Maximum = MaxVideoBitrateKbps;
            _videoBitrateSlider.Minimum = MinVideoBitrateKbps;
            _videoBitrateSlider.Name = "_videoBitrateSlider";
            _videoBitrateSlider.Size = new Size(334, 28);
            _videoBitrateSlider.SmallChange = 100;
            _videoBitrateSlider.TabIndex = 2;
            _videoBitrateSlider.TickFrequency = MinMuxrateKbps;
            _videoBitrateSlider.Value = 2000;
            // 
            // _presetTextBox
            // 
            _presetTextBox.Location = new Point(180, 214);
            _presetTextBox.Name = "_presetTextBox";
            _presetTextBox.Size = new Size(460, 25);
            _presetTextBox.TabIndex = 4;
            // 
            // _audioCodecComboBox
            // 
            _audioCodecComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _audioCodecComboBox.FormattingEnabled = true;
            _audioCodecComboBox.Items.AddRange(new object[] { "aac", "mp2", "ac3", "libmp3lame" });
            _audioCodecComboBox.Location = new Point(180, 306);
            _audioCodecComboBox.Name = "_audioCodecComboBox";
            _audioCodecComboBox.Size = new Size(460, 25);
            _audioCodecComboBox.TabIndex = 1;
            // 
            // _audioBitrateInput
            // 
            _audioBitrateInput.Increment = new decimal(new int[] { 8, 0, 0, 0 });
            _audioBitrateInput.Location = new Point(180, 344);
            _audioBitrateInput.Maximum = new decimal(new int[] { 1024, 0, 0, 0 });
            _audioBitrateInput.Minimum = new decimal(new int[] { 32, 0, 0, 0 });
            _audioBitrateInput.Name = "_audioBitrateInput";
            _audioBitrateInput.Size = new Size(460, 25);
            _audioBitrateInput.TabIndex = 2;
            _audioBitrateInput.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // _audioGainInput
            // 
            _audioGainInput.DecimalPlaces = 1;
            _audioGainInput.Location = new Point(180, 382);
            _audioGainInput.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            _audioGainInput.Minimum = new decimal(new int[] { 30, 0, 0, int.MinValue });
            _audioGainInput.Name = "_audioGainInput";
            _audioGainInput.Size = new Size(460, 25);
            _audioGainInput.TabIndex = 3;
            // 
            // _panelAudio
            // 
            _panelAudio.BackColor = Color.FromArgb(14, 17, 19);
            _panelAudio.Controls.Add(_audioHeaderLabel);
            _panelAudio.Controls.Add(_inputSourceLabel);
            _panelAudio.Controls.Add(_inputUseMasterSourceCheckBox);
            _panelAudio.Controls.Add(_inputSourceComboBox);
            _panelAudio.Controls.Add(_inputRoleLabel);
            _panelAudio.Controls.Add(_inputRoleValueLabel);
            _panelAudio.Controls.Add(_inputSignalLabel);
            _panelAudio.Controls.Add(_inputSignalValueLabel);
            _panelAudio.Controls.Add(_inputVideoLabel);
            _panelAudio.Controls.Add(_inputVideoValueLabel);
            _panelAudio.Controls.Add(_inputAudioLabel);
            _panelAudio.Controls.Add(_inputAudioValueLabel);
            _panelAudio.Controls.Add(_inputOutputLabel);
            _panelAudio.Controls.Add(_inputOutputValueLabel);
            _panelAudio.Location = new Point(1051, 894);
            _panelAudio.Name = "_panelAudio";
            _panelAudio.Size = new Size(677, 360);
            _panelAudio.TabIndex = 3;
            // 
            // _audioHeaderLabel
            // 
            _audioHeaderLabel.AutoSize = true;
            _audioHeaderLabel.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            _audioHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _audioHeaderLabel.Location = new Point(20, 18);
            _audioHeaderLabel.Name = "_audioHeaderLabel";
            _audioHeaderLabel.Size = new Size(58, 25);
            _audioHeaderLabel.TabIndex = 0;
            _audioHeaderLabel.Text = "Input";
            // 
            // _inputSourceLabel
            // 
            _inputSourceLabel.BackColor = Color.Transparent;
            _inputSourceLabel.Font = new Font("Segoe UI", 9.5F);
            _inputSourceLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputSourceLabel.Location = new Point(20, 66);
            _inputSourceLabel.Name = "_inputSourceLabel";
            _inputSourceLabel.Size = new Size(140, 20);
            _inputSourceLabel.TabIndex = 30;
            _inputSourceLabel.Text = "Route source";
            _inputSourceLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputUseMasterSourceCheckBox
            // 
            _inputUseMasterSourceCheckBox.BackColor = Color.Transparent;
            _inputUseMasterSourceCheckBox.BoxSize = 16;
            _inputUseMasterSourceCheckBox.Font = new Font("Segoe UI", 9.5F);
            _inputUseMasterSourceCheckBox.ForeColor = Color.White;
            _inputUseMasterSourceCheckBox.Location = new Point(180, 62);
            _inputUseMasterSourceCheckBox.Name = "_inputUseMasterSourceCheckBox";
            _inputUseMasterSourceCheckBox.Size = new Size(190, 28);
            _inputUseMasterSourceCheckBox.TabIndex = 31;
            _inputUseMasterSourceCheckBox.Text = "Use master source";
            // 
            // _inputSourceComboBox
            // 
            _inputSourceComboBox.BackColor = SystemColors.Control;
            _inputSourceComboBox.Location = new Point(180, 96);
            _inputSourceComboBox.Name = "_inputSourceComboBox";
            _inputSourceComboBox.Size = new Size(460, 25);
            _inputSourceComboBox.TabIndex = 32;
            // 
            // _inputRoleLabel
            // 
            _inputRoleLabel.BackColor = Color.Transparent;
            _inputRoleLabel.Font = new Font("Segoe UI", 9.5F);
            _inputRoleLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputRoleLabel.Location = new Point(20, 142);
            _inputRoleLabel.Name = "_inputRoleLabel";
            _inputRoleLabel.Size = new Size(140, 20);
            _inputRoleLabel.TabIndex = 20;
            _inputRoleLabel.Text = "Role";
            _inputRoleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputRoleValueLabel
            // 
            _inputRoleValueLabel.BackColor = Color.FromArgb(18, 22, 25);
            _inputRoleValueLabel.BorderStyle = BorderStyle.FixedSingle;
            _inputRoleValueLabel.Font = new Font("Segoe UI", 10F);
            _inputRoleValueLabel.ForeColor = Color.White;
            _inputRoleValueLabel.Location = new Point(180, 138);
            _inputRoleValueLabel.Name = "_inputRoleValueLabel";
            _inputRoleValueLabel.Padding = new Padding(6, 0, 6, 0);
            _inputRoleValueLabel.Size = new Size(460, 28);
            _inputRoleValueLabel.TabIndex = 21;
            _inputRoleValueLabel.Text = "Selected NDI source from main window";
            _inputRoleValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputSignalLabel
            // 
            _inputSignalLabel.BackColor = Color.Transparent;
            _inputSignalLabel.Font = new Font("Segoe UI", 9.5F);
            _inputSignalLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputSignalLabel.Location = new Point(20, 180);
            _inputSignalLabel.Name = "_inputSignalLabel";
            _inputSignalLabel.Size = new Size(140, 20);
            _inputSignalLabel.TabIndex = 22;
            _inputSignalLabel.Text = "Signal";
            _inputSignalLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputSignalValueLabel
            // 
            _inputSignalValueLabel.BackColor = Color.FromArgb(18, 22, 25);
            _inputSignalValueLabel.BorderStyle = BorderStyle.FixedSingle;
            _inputSignalValueLabel.Font = new Font("Segoe UI", 10F);
            _inputSignalValueLabel.ForeColor = Color.White;
            _inputSignalValueLabel.Location = new Point(180, 176);
            _inputSignalValueLabel.Name = "_inputSignalValueLabel";
            _inputSignalValueLabel.Padding = new Padding(6, 0, 6, 0);
            _inputSignalValueLabel.Size = new Size(460, 28);
            _inputSignalValueLabel.TabIndex = 23;
            _inputSignalValueLabel.Text = "Idle";
            _inputSignalValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputVideoLabel
            // 
            _inputVideoLabel.BackColor = Color.Transparent;
            _inputVideoLabel.Font = new Font("Segoe UI", 9.5F);
            _inputVideoLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputVideoLabel.Location = new Point(20, 218);
            _inputVideoLabel.Name = "_inputVideoLabel";
            _inputVideoLabel.Size = new Size(140, 20);
            _inputVideoLabel.TabIndex = 24;
            _inputVideoLabel.Text = "Video";
            _inputVideoLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputVideoValueLabel
            // 
            _inputVideoValueLabel.BackColor = Color.FromArgb(18, 22, 25);
            _inputVideoValueLabel.BorderStyle = BorderStyle.FixedSingle;
            _inputVideoValueLabel.Font = new Font("Segoe UI", 10F);
            _inputVideoValueLabel.ForeColor = Color.White;
            _inputVideoValueLabel.Location = new Point(180, 214);
            _inputVideoValueLabel.Name = "_inputVideoValueLabel";
            _inputVideoValueLabel.Padding = new Padding(6, 0, 6, 0);
            _inputVideoValueLabel.Size = new Size(460, 28);
            _inputVideoValueLabel.TabIndex = 25;
            _inputVideoValueLabel.Text = "Waiting";
            _inputVideoValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputAudioLabel
            // 
            _inputAudioLabel.BackColor = Color.Transparent;
            _inputAudioLabel.Font = new Font("Segoe UI", 9.5F);
            _inputAudioLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputAudioLabel.Location = new Point(20, 256);
            _inputAudioLabel.Name = "_inputAudioLabel";
            _inputAudioLabel.Size = new Size(140, 20);
            _inputAudioLabel.TabIndex = 26;
            _inputAudioLabel.Text = "Audio";
            _inputAudioLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputAudioValueLabel
            // 
            _inputAudioValueLabel.BackColor = Color.FromArgb(18, 22, 25);
            _inputAudioValueLabel.BorderStyle = BorderStyle.FixedSingle;
            _inputAudioValueLabel.Font = new Font("Segoe UI", 10F);
            _inputAudioValueLabel.ForeColor = Color.White;
            _inputAudioValueLabel.Location = new Point(180, 252);
            _inputAudioValueLabel.Name = "_inputAudioValueLabel";
            _inputAudioValueLabel.Padding = new Padding(6, 0, 6, 0);
            _inputAudioValueLabel.Size = new Size(460, 28);
            _inputAudioValueLabel.TabIndex = 27;
            _inputAudioValueLabel.Text = "Embedded / waiting";
            _inputAudioValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputOutputLabel
            // 
            _inputOutputLabel.BackColor = Color.Transparent;
            _inputOutputLabel.Font = new Font("Segoe UI", 9.5F);
            _inputOutputLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _inputOutputLabel.Location = new Point(20, 294);
            _inputOutputLabel.Name = "_inputOutputLabel";
            _inputOutputLabel.Size = new Size(140, 20);
            _inputOutputLabel.TabIndex = 28;
            _inputOutputLabel.Text = "Output";
            _inputOutputLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _inputOutputValueLabel
            // 
            _inputOutputValueLabel.BackColor = Color.FromArgb(18, 22, 25);
            _inputOutputValueLabel.BorderStyle = BorderStyle.FixedSingle;
            _inputOutputValueLabel.Font = new Font("Segoe UI", 10F);
            _inputOutputValueLabel.ForeColor = Color.White;
            _inputOutputValueLabel.Location = new Point(180, 290);
            _inputOutputValueLabel.Name = "_inputOutputValueLabel";
            _inputOutputValueLabel.Padding = new Padding(6, 0, 6, 0);
            _inputOutputValueLabel.Size = new Size(460, 28);
            _inputOutputValueLabel.TabIndex = 29;
            _inputOutputValueLabel.Text = "SRT output";
            _inputOutputValueLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _panelOverlay
            // 
            _panelOverlay.BackColor = Color.FromArgb(14, 17, 19);
            _panelOverlay.Controls.Add(_overlayHeaderLabel);
            _panelOverlay.Controls.Add(_overlayEnabledLabel);
            _panelOverlay.Controls.Add(_overlayImageLabel);
            _panelOverlay.Controls.Add(_overlayPhoneNumberLabel);
            _panelOverlay.Controls.Add(_overlayFontLabel);
            _panelOverlay.Controls.Add(_overlayFontSizeLabel);
            _panelOverlay.Controls.Add(_overlayColorLabel);
            _panelOverlay.Controls.Add(_overlayPlacementLabel);
            _panelOverlay.Controls.Add(_overlayBoundsLabel);
            _panelOverlay.Controls.Add(_phoneOverlayCheckBox);
            _panelOverlay.Controls.Add(_phoneImagePreview);
            _panelOverlay.Controls.Add(_phoneImagePathTextBox);
            _panelOverlay.Controls.Add(_phoneImageBrowseButton);
            _panelOverlay.Controls.Add(_phoneImageHintLabel);
            _panelOverlay.Controls.Add(_phoneNumberTextBox);
            _panelOverlay.Controls.Add(_phoneFontComboBox);
            _panelOverlay.Controls.Add(_phoneFontSizeInput);
            _panelOverlay.Controls.Add(_phoneColorPanel);
            _panelOverlay.Controls.Add(_phoneColorButton);
            _panelOverlay.Controls.Add(_phonePlacementComboBox);
            _panelOverlay.Controls.Add(_phoneXLabel);
            _panelOverlay.Controls.Add(_phoneXInput);
            _panelOverlay.Controls.Add(_phoneYLabel);
            _panelOverlay.Controls.Add(_phoneYInput);
            _panelOverlay.Controls.Add(_phoneWLabel);
            _panelOverlay.Controls.Add(_phoneWInput);
            _panelOverlay.Controls.Add(_phoneHLabel);
            _panelOverlay.Controls.Add(_phoneHInput);
            _panelOverlay.Location = new Point(12, 694);
            _panelOverlay.Name = "_panelOverlay";
            _panelOverlay.Size = new Size(677, 540);
            _panelOverlay.TabIndex = 4;
            // 
            // _overlayHeaderLabel
            // 
            _overlayHeaderLabel.AutoSize = true;
            _overlayHeaderLabel.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            _overlayHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _overlayHeaderLabel.Location = new Point(20, 18);
            _overlayHeaderLabel.Name = "_overlayHeaderLabel";
            _overlayHeaderLabel.Size = new Size(78, 25);
            _overlayHeaderLabel.TabIndex = 0;
            _overlayHeaderLabel.Text = "Overlay";
            // 
            // _overlayEnabledLabel
            // 
            _overlayEnabledLabel.BackColor = Color.Transparent;
            _overlayEnabledLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayEnabledLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayEnabledLabel.Location = new Point(20, 66);
            _overlayEnabledLabel.Name = "_overlayEnabledLabel";
            _overlayEnabledLabel.Size = new Size(140, 20);
            _overlayEnabledLabel.TabIndex = 20;
            _overlayEnabledLabel.Text = "Overlay on";
            _overlayEnabledLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayImageLabel
            // 
            _overlayImageLabel.BackColor = Color.Transparent;
            _overlayImageLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayImageLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayImageLabel.Location = new Point(20, 136);
            _overlayImageLabel.Name = "_overlayImageLabel";
            _overlayImageLabel.Size = new Size(140, 20);
            _overlayImageLabel.TabIndex = 21;
            _overlayImageLabel.Text = "Image";
            _overlayImageLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayPhoneNumberLabel
            // 
            _overlayPhoneNumberLabel.BackColor = Color.Transparent;
            _overlayPhoneNumberLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayPhoneNumberLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayPhoneNumberLabel.Location = new Point(20, 224);
            _overlayPhoneNumberLabel.Name = "_overlayPhoneNumberLabel";
            _overlayPhoneNumberLabel.Size = new Size(140, 20);
            _overlayPhoneNumberLabel.TabIndex = 22;
            _overlayPhoneNumberLabel.Text = "Phone number";
            _overlayPhoneNumberLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayFontLabel
            // 
            _overlayFontLabel.BackColor = Color.Transparent;
            _overlayFontLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayFontLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayFontLabel.Location = new Point(20, 262);
            _overlayFontLabel.Name = "_overlayFontLabel";
            _overlayFontLabel.Size = new Size(140, 20);
            _overlayFontLabel.TabIndex = 23;
            _overlayFontLabel.Text = "Font";
            _overlayFontLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayFontSizeLabel
            // 
            _overlayFontSizeLabel.BackColor = Color.Transparent;
            _overlayFontSizeLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayFontSizeLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayFontSizeLabel.Location = new Point(503, 262);
            _overlayFontSizeLabel.Name = "_overlayFontSizeLabel";
            _overlayFontSizeLabel.Size = new Size(56, 20);
            _overlayFontSizeLabel.TabIndex = 24;
            _overlayFontSizeLabel.Text = "Font size";
            _overlayFontSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayColorLabel
            // 
            _overlayColorLabel.BackColor = Color.Transparent;
            _overlayColorLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayColorLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayColorLabel.Location = new Point(20, 301);
            _overlayColorLabel.Name = "_overlayColorLabel";
            _overlayColorLabel.Size = new Size(140, 20);
            _overlayColorLabel.TabIndex = 25;
            _overlayColorLabel.Text = "Font color";
            _overlayColorLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayPlacementLabel
            // 
            _overlayPlacementLabel.BackColor = Color.Transparent;
            _overlayPlacementLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayPlacementLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayPlacementLabel.Location = new Point(20, 376);
            _overlayPlacementLabel.Name = "_overlayPlacementLabel";
            _overlayPlacementLabel.Size = new Size(140, 20);
            _overlayPlacementLabel.TabIndex = 26;
            _overlayPlacementLabel.Text = "Placement";
            _overlayPlacementLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _overlayBoundsLabel
            // 
            _overlayBoundsLabel.BackColor = Color.Transparent;
            _overlayBoundsLabel.Font = new Font("Segoe UI", 9.5F);
            _overlayBoundsLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _overlayBoundsLabel.Location = new Point(20, 416);
            _overlayBoundsLabel.Name = "_overlayBoundsLabel";
            _overlayBoundsLabel.Size = new Size(140, 20);
            _overlayBoundsLabel.TabIndex = 27;
            _overlayBoundsLabel.Text = "Position / size";
            _overlayBoundsLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _phoneOverlayCheckBox
            // 
            _phoneOverlayCheckBox.BackColor = Color.Transparent;
            _phoneOverlayCheckBox.Checked = true;
            _phoneOverlayCheckBox.CheckState = CheckState.Checked;
            _phoneOverlayCheckBox.Font = new Font("Segoe UI", 10F);
            _phoneOverlayCheckBox.ForeColor = Color.FromArgb(240, 240, 240);
            _phoneOverlayCheckBox.Location = new Point(180, 62);
            _phoneOverlayCheckBox.Name = "_phoneOverlayCheckBox";
            _phoneOverlayCheckBox.Size = new Size(220, 24);
            _phoneOverlayCheckBox.TabIndex = 1;
            _phoneOverlayCheckBox.Text = "Use phone overlay";
            _phoneOverlayCheckBox.UseVisualStyleBackColor = false;
            // 
            // _phoneImagePreview
            // 
            _phoneImagePreview.BackColor = Color.FromArgb(16, 18, 21);
            _phoneImagePreview.BorderStyle = BorderStyle.FixedSingle;
            _phoneImagePreview.Location = new Point(180, 100);
            _phoneImagePreview.Name = "_phoneImagePreview";
            _phoneImagePreview.Size = new Size(190, 96);
            _phoneImagePreview.SizeMode = PictureBoxSizeMode.Zoom;
            _phoneImagePreview.TabIndex = 2;
            _phoneImagePreview.TabStop = false;
            // 
            // _phoneImagePathTextBox
            // 
            _phoneImagePathTextBox.Location = new Point(390, 103);
            _phoneImagePathTextBox.Name = "_phoneImagePathTextBox";
            _phoneImagePathTextBox.ReadOnly = true;
            _phoneImagePathTextBox.Size = new Size(253, 25);
            _phoneImagePathTextBox.TabIndex = 3;
            // 
            // _phoneImageBrowseButton
            // 
            _phoneImageBrowseButton.Location = new Point(390, 138);
            _phoneImageBrowseButton.Name = "_phoneImageBrowseButton";
            _phoneImageBrowseButton.Size = new Size(96, 31);
            _phoneImageBrowseButton.TabIndex = 4;
            _phoneImageBrowseButton.Text = "Browse";
            // 
            // _phoneImageHintLabel
            // 
            _phoneImageHintLabel.Font = new Font("Segoe UI", 9.5F);
            _phoneImageHintLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _phoneImageHintLabel.Location = new Point(390, 173);
            _phoneImageHintLabel.Name = "_phoneImageHintLabel";
            _phoneImageHintLabel.Size = new Size(253, 22);
            _phoneImageHintLabel.TabIndex = 5;
            _phoneImageHintLabel.Text = "Double-click preview to choose image";
            _phoneImageHintLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _phoneNumberTextBox
            // 
            _phoneNumberTextBox.Location = new Point(180, 220);
            _phoneNumberTextBox.Name = "_phoneNumberTextBox";
            _phoneNumberTextBox.Size = new Size(463, 25);
            _phoneNumberTextBox.TabIndex = 6;
            // 
            // _phoneFontComboBox
            // 
            _phoneFontComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _phoneFontComboBox.FormattingEnabled = true;
            _phoneFontComboBox.Items.AddRange(new object[] { "Arial", "Segoe UI", "Tahoma", "Verdana" });
            _phoneFontComboBox.Location = new Point(180, 258);
            _phoneFontComboBox.Name = "_phoneFontComboBox";
            _phoneFontComboBox.Size = new Size(292, 25);
            _phoneFontComboBox.TabIndex = 7;
            // 
            // _phoneFontSizeInput
            // 
            _phoneFontSizeInput.Location = new Point(565, 258);
            _phoneFontSizeInput.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            _phoneFontSizeInput.Minimum = new decimal(new int[] { 6, 0, 0, 0 });
            _phoneFontSizeInput.Name = "_phoneFontSizeInput";
            _phoneFontSizeInput.Size = new Size(78, 25);
            _phoneFontSizeInput.TabIndex = 8;
            _phoneFontSizeInput.Value = new decimal(new int[] { 28, 0, 0, 0 });
            // 
            // _phoneColorPanel
            // 
            _phoneColorPanel.BackColor = Color.Navy;
            _phoneColorPanel.BorderStyle = BorderStyle.FixedSingle;
            _phoneColorPanel.Location = new Point(180, 297);
            _phoneColorPanel.Name = "_phoneColorPanel";
            _phoneColorPanel.Size = new Size(70, 25);
            _phoneColorPanel.TabIndex = 9;
            // 
            // _phoneColorButton
            // 
            _phoneColorButton.Location = new Point(264, 294);
            _phoneColorButton.Name = "_phoneColorButton";
            _phoneColorButton.Size = new Size(96, 31);
            _phoneColorButton.TabIndex = 10;
            _phoneColorButton.Text = "Color";
            // 
            // _phonePlacementComboBox
            // 
            _phonePlacementComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _phonePlacementComboBox.FormattingEnabled = true;
            _phonePlacementComboBox.Items.AddRange(new object[] { PhonePlacement169, PhonePlacement43, PhonePlacementCustom });
            _phonePlacementComboBox.Location = new Point(180, 372);
            _phonePlacementComboBox.Name = "_phonePlacementComboBox";
            _phonePlacementComboBox.Size = new Size(180, 25);
            _phonePlacementComboBox.TabIndex = 11;
            // 
            // _phoneXLabel
            // 
            _phoneXLabel.AutoSize = true;
            _phoneXLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _phoneXLabel.Location = new Point(180, 416);
            _phoneXLabel.Name = "_phoneXLabel";
            _phoneXLabel.Size = new Size(17, 19);
            _phoneXLabel.TabIndex = 12;
            _phoneXLabel.Text = "X";
            // 
            // _phoneXInput
            // 
            _phoneXInput.Location = new Point(199, 412);
            _phoneXInput.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            _phoneXInput.Name = "_phoneXInput";
            _phoneXInput.Size = new Size(86, 25);
            _phoneXInput.TabIndex = 13;
            _phoneXInput.Value = new decimal(new int[] { 110, 0, 0, 0 });
            // 
            // _phoneYLabel
            // 
            _phoneYLabel.AutoSize = true;
            _phoneYLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _phoneYLabel.Location = new Point(295, 416);
            _phoneYLabel.Name = "_phoneYLabel";
            _phoneYLabel.Size = new Size(17, 19);
            _phoneYLabel.TabIndex = 14;
            _phoneYLabel.Text = "Y";
            // 
            // _phoneYInput
            // 
            _phoneYInput.Location = new Point(314, 412);
            _phoneYInput.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            _phoneYInput.Name = "_phoneYInput";
            _phoneYInput.Size = new Size(86, 25);
            _phoneYInput.TabIndex = 15;
            _phoneYInput.Value = new decimal(new int[] { 945, 0, 0, 0 });
            // 
            // _phoneWLabel
            // 
            _phoneWLabel.AutoSize = true;
            _phoneWLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _phoneWLabel.Location = new Point(413, 416);
            _phoneWLabel.Name = "_phoneWLabel";
            _phoneWLabel.Size = new Size(22, 19);
            _phoneWLabel.TabIndex = 16;
            _phoneWLabel.Text = "W";
            // 
            // _phoneWInput
            // 
            _phoneWInput.Location = new Point(436, 412);
            _phoneWInput.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            _phoneWInput.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _phoneWInput.Name = "_phoneWInput";
            _phoneWInput.Size = new Size(86, 25);
            _phoneWInput.TabIndex = 17;
            _phoneWInput.Value = new decimal(new int[] { 278, 0, 0, 0 });
            // 
            // _phoneHLabel
            // 
            _phoneHLabel.AutoSize = true;
            _phoneHLabel.ForeColor = Color.FromArgb(180, 180, 180);
            _phoneHLabel.Location = new Point(535, 416);
            _phoneHLabel.Name = "_phoneHLabel";
            _phoneHLabel.Size = new Size(19, 19);
            _phoneHLabel.TabIndex = 18;
            _phoneHLabel.Text = "H";
            // 
            // _phoneHInput
            // 
            _phoneHInput.Location = new Point(556, 412);
            _phoneHInput.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            _phoneHInput.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            _phoneHInput.Name = "_phoneHInput";
            _phoneHInput.Size = new Size(86, 25);
            _phoneHInput.TabIndex = 19;
            _phoneHInput.Value = new decimal(new int[] { 45, 0, 0, 0 });
            // 
            // _panelAdvanced
            // 
            _panelAdvanced.BackColor = Color.FromArgb(14, 17, 19);
            _panelAdvanced.Controls.Add(_advancedHeaderLabel);
            _panelAdvanced.Location = new Point(1051, 970);
            _panelAdvanced.Name = "_panelAdvanced";
            _panelAdvanced.Size = new Size(677, 220);
            _panelAdvanced.TabIndex = 5;
            _panelAdvanced.Visible = false;
            // 
            // _advancedHeaderLabel
            // 
            _advancedHeaderLabel.AutoSize = true;
            _advancedHeaderLabel.Font = new Font("Segoe UI", 13F, FontStyle.Bold);
            _advancedHeaderLabel.ForeColor = Color.FromArgb(52, 162, 231);
            _advancedHeaderLabel.Location = new Point(20, 18);
            _advancedHeaderLabel.Name = "_advancedHeaderLabel";
            _advancedHeaderLabel.Size = new Size(97, 25);
            _advancedHeaderLabel.TabIndex = 0;
            _advancedHeaderLabel.Text = "Advanced";
            // 
            // RouteEditDialog
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(20, 20, 20);
            ClientSize = new Size(1740, 1061);
            Controls.Add(_panelOverlay);
            Controls.Add(_panelAudio);
            Controls.Add(_panelVideo);
            Controls.Add(_panelDestination);
            Controls.Add(_shellPanel);
            Font = new Font("Segoe UI", 10F);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.None;
            Name = "RouteEditDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Encoder Route Settings";
            _shellPanel.ResumeLayout(false);
            _bodyPanel.ResumeLayout(false);
            _navPanel.ResumeLayout(false);
            _buttonsPanel.ResumeLayout(false);
            _titleBarPanel.ResumeLayout(false);
            _panelDestination.ResumeLayout(false);
            _panelDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_portInput).EndInit();
            _modeButtonPanel.ResumeLayout(false);
            _latencyControlPanel.ResumeLayout(false);
            _latencyControlPanel.PerformLayout();
            _muxrateControlPanel.ResumeLayout(false);
            _muxrateControlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_udpPacketInput).EndInit();
            _panelVideo.ResumeLayout(false);
            _panelVideo.PerformLayout();
            _videoBitrateControlPanel.ResumeLayout(false);
            _videoBitrateControlPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_audioBitrateInput).EndInit();
            ((System.ComponentModel.ISupportInitialize)_audioGainInput).EndInit();
            _panelAudio.ResumeLayout(false);
            _panelAudio.PerformLayout();
            _panelOverlay.ResumeLayout(false);
            _panelOverlay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_phoneImagePreview).EndInit();
            ((System.ComponentModel.ISupportInitialize)_phoneFontSizeInput).EndInit();
            ((System.ComponentModel.ISupportInitialize)_phoneXInput).EndInit();
            ((System.ComponentModel.ISupportInitialize)_phoneYInput).EndInit();
            ((System.ComponentModel.ISupportInitialize)_phoneWInput).EndInit();
            ((System.ComponentModel.ISupportInitialize)_phoneHInput).EndInit();
            _panelAdvanced.ResumeLayout(false);
            _panelAdvanced.PerformLayout();
            ResumeLayout(false);
        }
}
