namespace JalteTec {
    public partial class Form1 : Form {
        
        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            _mockRouteVideoTile = new Controls.RouteHealthTile();
            _mockRouteNameLabel = new Label();
            _mockRoutePhoneLabel = new Label();
            _mockRouteDestinationLabel = new Label();
            _mockRouteStandardLabel = new Label();
            _mockRouteFpsLabel = new Label();
            _mockRouteBitrateLabel = new Label();
            _mockRouteCodecLabel = new Label();
            _mockRouteStatusLabel = new Label();
            _mockRouteEnableButton = new Button();
            _mockRouteEditButton = new Button();
            _mockRouteHealthPanel = new FlowLayoutPanel();
            _mockRouteAudioTile = new Controls.RouteHealthTile();
            _mockRouteEncoderTile = new Controls.RouteHealthTile();
            _mockRouteOutputTile = new Controls.RouteHealthTile();
            _mockRouteSignalTile = new Controls.RouteHealthTile();
            _mockRouteCard = new Panel();
            _addSrtRouteButton = new Button();
            _addUdpRouteButton = new Button();
            _addRtmpRouteButton = new Button();
            _addFileRouteButton = new Button();
            _removeRouteButton = new Button();
            _advancedCommandButton = new Button();
            checkBoxPhonePlacement43 = new BrineTra.QUARILIXCheckBox();
            numericPhoneH = new NumericUpDown();
            numericPhoneW = new NumericUpDown();
            _showEncoderLogButton = new Button();
            _summaryCodecLabel = new Label();
            manualLabel = new Label();
            ndiPickerTitleLabel = new Label();
            _ndiSourcesCountLabel = new Label();
            _ndiSourcesTree = new TreeView();
            _refreshNdiSourcesButton = new Button();
            _closeNdiSourcePickerButton = new Button();
            _logTextBox = new TextBox();
            label7 = new Label();
            _ndiPreview = new Controls.QUARILIXNdiPreviewControl();
            _selectNdiSourceButton = new Controls.TransparentPictureBox();
            videoInputTitleLabel = new Label();
            videoInputResolutionCaption = new Label();
            _videoInputResolutionLabel = new Label();
            videoInputFrameRateCaption = new Label();
            _videoInputFrameRateLabel = new Label();
            videoInputModeCaption = new Label();
            _videoInputModeLabel = new Label();
            videoInputAudioCaption = new Label();
            _videoInputAudioLabel = new Label();
            panelPFC = new Panel();
            numericPhoneY = new NumericUpDown();
            summaryCodecCaption = new Label();
            label9 = new Label();
            summaryAudioCannelsCaption = new Label();
            _summaryAudioCHLabel = new Label();
            panel5 = new Panel();
            summaryAudioCaption = new Label();
            _summaryAudioLabel = new Label();
            label6 = new Label();
            panel3 = new Panel();
            _selectedNdiSourceLabel = new Label();
            sourceCaption = new Label();
            _previewTextBox = new TextBox();
            panel2 = new Panel();
            label3 = new Label();
            summaryOutputTypeCaption = new Label();
            _summaryPhoneOverlayLabel = new Label();
            _summaryOutputTypeLabel = new Label();
            summaryPhoneOverlayCaption = new Label();
            summaryModeCaption = new Label();
            _ffmpegPathTextBox = new Label();
            _summaryModeLabel = new Label();
            label8 = new Label();
            summaryTargetCaption = new Label();
            _summaryVideoBitrateLabel = new Label();
            _summaryTargetLabel = new Label();
            summaryVideoBitrateCaption = new Label();
            panel1 = new Panel();
            numericPhoneX = new NumericUpDown();
            labelPhoneH = new Label();
            labelPhoneW = new Label();
            labelPhoneY = new Label();
            labelPhoneX = new Label();
            comboBoxFontSizePO = new ComboBox();
            comboBoxFontPO = new ComboBox();
            label5 = new Label();
            label4 = new Label();
            label2 = new Label();
            label1 = new Label();
            pictureBoxPEO = new PictureBox();
            routeToolbar = new FlowLayoutPanel();
            _instructionsButton = new Button();
            _routesHeaderLabel = new Label();
            audioMeterRightLabel = new Label();
            audioMeterLeftLabel = new Label();
            _audioMeterRight = new DorviRen.AudioMeter();
            _routeCardsMockupPanel = new Panel();
            _audioMeterLeft = new DorviRen.AudioMeter();
            titleLabel = new Label();
            _versionLicenseLabel = new Label();
            pictureBox1 = new PictureBox();
            _startButton = new Button();
            button1 = new Button();
            _stopButton = new Button();
            _encoderStatusBadge = new Label();
            videoInputPanel = new Panel();
            brandLabel = new Label();
            previewHost = new Panel();
            audioMeterCaption = new Label();
            panel4 = new Panel();
            _routesGrid = new DataGridView();
            _ndiSourcePickerPanel = new Panel();
            _sourceHealthTile = new Controls.RouteHealthTile();
            _healthStripPanel = new Panel();
            _signalHealthTile = new Controls.RouteHealthTile();
            _mockRouteHealthPanel.SuspendLayout();
            _mockRouteCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericPhoneH).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericPhoneW).BeginInit();
            _ndiPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_selectNdiSourceButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericPhoneY).BeginInit();
            panel5.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericPhoneX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxPEO).BeginInit();
            routeToolbar.SuspendLayout();
            _routeCardsMockupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            videoInputPanel.SuspendLayout();
            previewHost.SuspendLayout();
            panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_routesGrid).BeginInit();
            _ndiSourcePickerPanel.SuspendLayout();
            _healthStripPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _mockRouteVideoTile
            // 
            _mockRouteVideoTile.BackColor = Color.FromArgb(18, 22, 25);
            _mockRouteVideoTile.Detail = "59.94fps";
            _mockRouteVideoTile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteVideoTile.ForeColor = Color.White;
            _mockRouteVideoTile.HealthPercent = 100;
            _mockRouteVideoTile.Location = new Point(0, 0);
            _mockRouteVideoTile.Margin = new Padding(0, 0, 4, 0);
            _mockRouteVideoTile.Name = "_mockRouteVideoTile";
            _mockRouteVideoTile.ReceivePercent = 0;
            _mockRouteVideoTile.SendPercent = 0;
            _mockRouteVideoTile.ShowNetworkMeters = false;
            _mockRouteVideoTile.Size = new Size(149, 50);
            _mockRouteVideoTile.State = JalteTec.Controls.RouteHealthState.Good;
            _mockRouteVideoTile.TabIndex = 0;
            _mockRouteVideoTile.Title = "VIDEO";
            _mockRouteVideoTile.UseNeutralPalette = false;
            _mockRouteVideoTile.Value = "2375k";
            // 
            // _mockRouteNameLabel
            // 
            _mockRouteNameLabel.Font = new Font("Segoe UI", 11.5F, FontStyle.Bold);
            _mockRouteNameLabel.ForeColor = Color.White;
            _mockRouteNameLabel.Location = new Point(14, 10);
            _mockRouteNameLabel.Name = "_mockRouteNameLabel";
            _mockRouteNameLabel.Size = new Size(190, 24);
            _mockRouteNameLabel.TabIndex = 0;
            _mockRouteNameLabel.Text = "TRAX 200";
            // 
            // _mockRoutePhoneLabel
            // 
            _mockRoutePhoneLabel.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _mockRoutePhoneLabel.ForeColor = Color.FromArgb(218, 222, 228);
            _mockRoutePhoneLabel.Location = new Point(214, 11);
            _mockRoutePhoneLabel.Name = "_mockRoutePhoneLabel";
            _mockRoutePhoneLabel.Size = new Size(132, 22);
            _mockRoutePhoneLabel.TabIndex = 1;
            _mockRoutePhoneLabel.Text = "5550100199";
            // 
            // _mockRouteDestinationLabel
            // 
            _mockRouteDestinationLabel.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _mockRouteDestinationLabel.ForeColor = Color.FromArgb(218, 222, 228);
            _mockRouteDestinationLabel.Location = new Point(356, 11);
            _mockRouteDestinationLabel.Name = "_mockRouteDestinationLabel";
            _mockRouteDestinationLabel.Size = new Size(190, 22);
            _mockRouteDestinationLabel.TabIndex = 2;
            _mockRouteDestinationLabel.Text = "172.16.30.202:9750";
            // 
            // _mockRouteStandardLabel
            // 
            _mockRouteStandardLabel.Font = new Font("Segoe UI", 9.5F, FontStyle.Bold);
            _mockRouteStandardLabel.ForeColor = Color.FromArgb(48, 159, 242);
            _mockRouteStandardLabel.Location = new Point(14, 39);
            _mockRouteStandardLabel.Name = "_mockRouteStandardLabel";
            _mockRouteStandardLabel.Size = new Size(112, 22);
            _mockRouteStandardLabel.TabIndex = 3;
            _mockRouteStandardLabel.Text = "720p59.94";
            // 
            // _mockRouteFpsLabel
            // 
            _mockRouteFpsLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteFpsLabel.ForeColor = Color.FromArgb(218, 222, 228);
            _mockRouteFpsLabel.Location = new Point(132, 39);
            _mockRouteFpsLabel.Name = "_mockRouteFpsLabel";
            _mockRouteFpsLabel.Size = new Size(74, 22);
            _mockRouteFpsLabel.TabIndex = 4;
            _mockRouteFpsLabel.Text = "59.94 fps";
            // 
            // _mockRouteBitrateLabel
            // 
            _mockRouteBitrateLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteBitrateLabel.ForeColor = Color.FromArgb(218, 222, 228);
            _mockRouteBitrateLabel.Location = new Point(214, 39);
            _mockRouteBitrateLabel.Name = "_mockRouteBitrateLabel";
            _mockRouteBitrateLabel.Size = new Size(116, 22);
            _mockRouteBitrateLabel.TabIndex = 5;
            _mockRouteBitrateLabel.Text = "2000 / 160 kbps";
            // 
            // _mockRouteCodecLabel
            // 
            _mockRouteCodecLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteCodecLabel.ForeColor = Color.FromArgb(218, 222, 228);
            _mockRouteCodecLabel.Location = new Point(338, 39);
            _mockRouteCodecLabel.Name = "_mockRouteCodecLabel";
            _mockRouteCodecLabel.Size = new Size(140, 22);
            _mockRouteCodecLabel.TabIndex = 6;
            _mockRouteCodecLabel.Text = "h264_nvenc / aac";
            // 
            // _mockRouteStatusLabel
            // 
            _mockRouteStatusLabel.BackColor = Color.FromArgb(42, 177, 81);
            _mockRouteStatusLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteStatusLabel.ForeColor = Color.White;
            _mockRouteStatusLabel.Location = new Point(486, 38);
            _mockRouteStatusLabel.Name = "_mockRouteStatusLabel";
            _mockRouteStatusLabel.Size = new Size(88, 24);
            _mockRouteStatusLabel.TabIndex = 7;
            _mockRouteStatusLabel.Text = "Running";
            _mockRouteStatusLabel.TextAlign = ContentAlignment.MiddleCenter;
            _mockRouteStatusLabel.Visible = false;
            // 
            // _mockRouteEnableButton
            // 
            _mockRouteEnableButton.BackColor = Color.FromArgb(48, 159, 242);
            _mockRouteEnableButton.FlatStyle = FlatStyle.Flat;
            _mockRouteEnableButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteEnableButton.ForeColor = Color.Black;
            _mockRouteEnableButton.Location = new Point(802, 12);
            _mockRouteEnableButton.Name = "_mockRouteEnableButton";
            _mockRouteEnableButton.Size = new Size(76, 28);
            _mockRouteEnableButton.TabIndex = 8;
            _mockRouteEnableButton.Text = "Start Feed";
            _mockRouteEnableButton.UseVisualStyleBackColor = false;
            // 
            // _mockRouteEditButton
            // 
            _mockRouteEditButton.BackColor = Color.FromArgb(55, 64, 74);
            _mockRouteEditButton.FlatStyle = FlatStyle.Popup;
            _mockRouteEditButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteEditButton.ForeColor = Color.White;
            _mockRouteEditButton.Location = new Point(720, 12);
            _mockRouteEditButton.Name = "_mockRouteEditButton";
            _mockRouteEditButton.Size = new Size(76, 28);
            _mockRouteEditButton.TabIndex = 9;
            _mockRouteEditButton.Text = "...";
            _mockRouteEditButton.UseVisualStyleBackColor = false;
            // 
            // _mockRouteHealthPanel
            // 
            _mockRouteHealthPanel.BackColor = Color.Transparent;
            _mockRouteHealthPanel.Controls.Add(_mockRouteVideoTile);
            _mockRouteHealthPanel.Controls.Add(_mockRouteAudioTile);
            _mockRouteHealthPanel.Controls.Add(_mockRouteEncoderTile);
            _mockRouteHealthPanel.Controls.Add(_mockRouteOutputTile);
            _mockRouteHealthPanel.Controls.Add(_mockRouteSignalTile);
            _mockRouteHealthPanel.Location = new Point(14, 76);
            _mockRouteHealthPanel.Margin = new Padding(0);
            _mockRouteHealthPanel.Name = "_mockRouteHealthPanel";
            _mockRouteHealthPanel.Size = new Size(764, 54);
            _mockRouteHealthPanel.TabIndex = 10;
            _mockRouteHealthPanel.WrapContents = false;
            // 
            // _mockRouteAudioTile
            // 
            _mockRouteAudioTile.BackColor = Color.FromArgb(18, 22, 25);
            _mockRouteAudioTile.Detail = "2ch | -11 dB";
            _mockRouteAudioTile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteAudioTile.ForeColor = Color.White;
            _mockRouteAudioTile.HealthPercent = 100;
            _mockRouteAudioTile.Location = new Point(153, 0);
            _mockRouteAudioTile.Margin = new Padding(0, 0, 4, 0);
            _mockRouteAudioTile.Name = "_mockRouteAudioTile";
            _mockRouteAudioTile.ReceivePercent = 0;
            _mockRouteAudioTile.SendPercent = 0;
            _mockRouteAudioTile.ShowNetworkMeters = false;
            _mockRouteAudioTile.Size = new Size(149, 50);
            _mockRouteAudioTile.State = JalteTec.Controls.RouteHealthState.Good;
            _mockRouteAudioTile.TabIndex = 1;
            _mockRouteAudioTile.Title = "AUDIO";
            _mockRouteAudioTile.UseNeutralPalette = false;
            _mockRouteAudioTile.Value = "48kHz";
            // 
            // _mockRouteEncoderTile
            // 
            _mockRouteEncoderTile.BackColor = Color.FromArgb(18, 22, 25);
            _mockRouteEncoderTile.Detail = "AAC 160k";
            _mockRouteEncoderTile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteEncoderTile.ForeColor = Color.White;
            _mockRouteEncoderTile.HealthPercent = 100;
            _mockRouteEncoderTile.Location = new Point(306, 0);
            _mockRouteEncoderTile.Margin = new Padding(0, 0, 4, 0);
            _mockRouteEncoderTile.Name = "_mockRouteEncoderTile";
            _mockRouteEncoderTile.ReceivePercent = 0;
            _mockRouteEncoderTile.SendPercent = 0;
            _mockRouteEncoderTile.ShowNetworkMeters = false;
            _mockRouteEncoderTile.Size = new Size(149, 50);
            _mockRouteEncoderTile.State = JalteTec.Controls.RouteHealthState.Good;
            _mockRouteEncoderTile.TabIndex = 2;
            _mockRouteEncoderTile.Title = "ENCODER";
            _mockRouteEncoderTile.UseNeutralPalette = false;
            _mockRouteEncoderTile.Value = "h264_nvenc";
            // 
            // _mockRouteOutputTile
            // 
            _mockRouteOutputTile.BackColor = Color.FromArgb(18, 22, 25);
            _mockRouteOutputTile.Detail = "172.16.30.202:9750";
            _mockRouteOutputTile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteOutputTile.ForeColor = Color.White;
            _mockRouteOutputTile.HealthPercent = 100;
            _mockRouteOutputTile.Location = new Point(459, 0);
            _mockRouteOutputTile.Margin = new Padding(0, 0, 4, 0);
            _mockRouteOutputTile.Name = "_mockRouteOutputTile";
            _mockRouteOutputTile.ReceivePercent = 0;
            _mockRouteOutputTile.SendPercent = 0;
            _mockRouteOutputTile.ShowNetworkMeters = false;
            _mockRouteOutputTile.Size = new Size(149, 50);
            _mockRouteOutputTile.State = JalteTec.Controls.RouteHealthState.Good;
            _mockRouteOutputTile.TabIndex = 3;
            _mockRouteOutputTile.Title = "OUTPUT";
            _mockRouteOutputTile.UseNeutralPalette = false;
            _mockRouteOutputTile.Value = "SRT";
            // 
            // _mockRouteSignalTile
            // 
            _mockRouteSignalTile.BackColor = Color.FromArgb(18, 22, 25);
            _mockRouteSignalTile.Detail = "";
            _mockRouteSignalTile.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _mockRouteSignalTile.ForeColor = Color.White;
            _mockRouteSignalTile.HealthPercent = 100;
            _mockRouteSignalTile.Location = new Point(612, 0);
            _mockRouteSignalTile.Margin = new Padding(0);
            _mockRouteSignalTile.Name = "_mockRouteSignalTile";
            _mockRouteSignalTile.ReceivePercent = 0;
            _mockRouteSignalTile.SendPercent = 0;
            _mockRouteSignalTile.ShowNetworkMeters = false;
            _mockRouteSignalTile.Size = new Size(149, 50);
            _mockRouteSignalTile.State = JalteTec.Controls.RouteHealthState.Good;
            _mockRouteSignalTile.TabIndex = 4;
            _mockRouteSignalTile.Title = "SIGNAL";
            _mockRouteSignalTile.UseNeutralPalette = false;
            _mockRouteSignalTile.Value = "TRAX 200";
            // 
            // _mockRouteCard
            // 
            _mockRouteCard.BackColor = Color.FromArgb(29, 44, 58);
            _mockRouteCard.BorderStyle = BorderStyle.FixedSingle;
            _mockRouteCard.Controls.Add(_mockRouteNameLabel);
            _mockRouteCard.Controls.Add(_mockRoutePhoneLabel);
            _mockRouteCard.Controls.Add(_mockRouteDestinationLabel);
            _mockRouteCard.Controls.Add(_mockRouteStandardLabel);
            _mockRouteCard.Controls.Add(_mockRouteFpsLabel);
            _mockRouteCard.Controls.Add(_mockRouteBitrateLabel);
            _mockRouteCard.Controls.Add(_mockRouteCodecLabel);
            _mockRouteCard.Controls.Add(_mockRouteStatusLabel);
            _mockRouteCard.Controls.Add(_mockRouteEnableButton);
            _mockRouteCard.Controls.Add(_mockRouteEditButton);
            _mockRouteCard.Controls.Add(_mockRouteHealthPanel);
            _mockRouteCard.Location = new Point(8, 8);
            _mockRouteCard.Name = "_mockRouteCard";
            _mockRouteCard.Size = new Size(890, 140);
            _mockRouteCard.TabIndex = 0;
            // 
            // _addSrtRouteButton
            // 
            _addSrtRouteButton.BackColor = Color.FromArgb(55, 64, 74);
            _addSrtRouteButton.FlatStyle = FlatStyle.Popup;
            _addSrtRouteButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _addSrtRouteButton.ForeColor = Color.White;
            _addSrtRouteButton.Location = new Point(4, 12);
            _addSrtRouteButton.Margin = new Padding(4);
            _addSrtRouteButton.Name = "_addSrtRouteButton";
            _addSrtRouteButton.Size = new Size(88, 30);
            _addSrtRouteButton.TabIndex = 0;
            _addSrtRouteButton.Text = "+ SRT";
            _addSrtRouteButton.UseVisualStyleBackColor = false;
            // 
            // _addUdpRouteButton
            // 
            _addUdpRouteButton.BackColor = Color.FromArgb(55, 64, 74);
            _addUdpRouteButton.FlatStyle = FlatStyle.Popup;
            _addUdpRouteButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _addUdpRouteButton.ForeColor = Color.White;
            _addUdpRouteButton.Location = new Point(100, 12);
            _addUdpRouteButton.Margin = new Padding(4);
            _addUdpRouteButton.Name = "_addUdpRouteButton";
            _addUdpRouteButton.Size = new Size(88, 30);
            _addUdpRouteButton.TabIndex = 1;
            _addUdpRouteButton.Text = "+ UDP";
            _addUdpRouteButton.UseVisualStyleBackColor = false;
            // 
            // _addRtmpRouteButton
            // 
            _addRtmpRouteButton.BackColor = Color.FromArgb(55, 64, 74);
            _addRtmpRouteButton.FlatStyle = FlatStyle.Popup;
            _addRtmpRouteButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _addRtmpRouteButton.ForeColor = Color.White;
            _addRtmpRouteButton.Location = new Point(196, 12);
            _addRtmpRouteButton.Margin = new Padding(4);
            _addRtmpRouteButton.Name = "_addRtmpRouteButton";
            _addRtmpRouteButton.Size = new Size(88, 30);
            _addRtmpRouteButton.TabIndex = 2;
            _addRtmpRouteButton.Text = "+ RTMP";
            _addRtmpRouteButton.UseVisualStyleBackColor = false;
            // 
            // _addFileRouteButton
            // 
            _addFileRouteButton.BackColor = Color.FromArgb(55, 64, 74);
            _addFileRouteButton.FlatStyle = FlatStyle.Popup;
            _addFileRouteButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _addFileRouteButton.ForeColor = Color.White;
            _addFileRouteButton.Location = new Point(292, 12);
            _addFileRouteButton.Margin = new Padding(4);
            _addFileRouteButton.Name = "_addFileRouteButton";
            _addFileRouteButton.Size = new Size(88, 30);
            _addFileRouteButton.TabIndex = 3;
            _addFileRouteButton.Text = "+ File";
            _addFileRouteButton.UseVisualStyleBackColor = false;
            // 
            // _removeRouteButton
            // 
            _removeRouteButton.BackColor = Color.FromArgb(55, 64, 74);
            _removeRouteButton.FlatStyle = FlatStyle.Popup;
            _removeRouteButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _removeRouteButton.ForeColor = Color.White;
            _removeRouteButton.Location = new Point(388, 12);
            _removeRouteButton.Margin = new Padding(4);
            _removeRouteButton.Name = "_removeRouteButton";
            _removeRouteButton.Size = new Size(88, 30);
            _removeRouteButton.TabIndex = 4;
            _removeRouteButton.Text = "Remove";
            _removeRouteButton.UseVisualStyleBackColor = false;
            // 
            // _advancedCommandButton
            // 
            _advancedCommandButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _advancedCommandButton.BackColor = Color.FromArgb(55, 64, 74);
            _advancedCommandButton.FlatStyle = FlatStyle.Popup;
            _advancedCommandButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _advancedCommandButton.ForeColor = Color.White;
            _advancedCommandButton.Location = new Point(483, 11);
            _advancedCommandButton.Name = "_advancedCommandButton";
            _advancedCommandButton.Size = new Size(150, 30);
            _advancedCommandButton.TabIndex = 15;
            _advancedCommandButton.Text = "Advanced Command";
            _advancedCommandButton.UseVisualStyleBackColor = false;
            // 
            // checkBoxPhonePlacement43
            // 
            checkBoxPhonePlacement43.AutoSize = true;
            checkBoxPhonePlacement43.BackColor = Color.Transparent;
            checkBoxPhonePlacement43.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            checkBoxPhonePlacement43.ForeColor = Color.White;
            checkBoxPhonePlacement43.Location = new Point(15, 227);
            checkBoxPhonePlacement43.Name = "checkBoxPhonePlacement43";
            checkBoxPhonePlacement43.Size = new Size(134, 18);
            checkBoxPhonePlacement43.TabIndex = 21;
            checkBoxPhonePlacement43.Text = "Use 4:3 placement";
            checkBoxPhonePlacement43.UseVisualStyleBackColor = false;
            // 
            // numericPhoneH
            // 
            numericPhoneH.Location = new Point(104, 288);
            numericPhoneH.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            numericPhoneH.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericPhoneH.Name = "numericPhoneH";
            numericPhoneH.Size = new Size(45, 23);
            numericPhoneH.TabIndex = 20;
            numericPhoneH.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericPhoneW
            // 
            numericPhoneW.Location = new Point(34, 288);
            numericPhoneW.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            numericPhoneW.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericPhoneW.Name = "numericPhoneW";
            numericPhoneW.Size = new Size(45, 23);
            numericPhoneW.TabIndex = 19;
            numericPhoneW.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // _showEncoderLogButton
            // 
            _showEncoderLogButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _showEncoderLogButton.BackColor = Color.FromArgb(55, 64, 74);
            _showEncoderLogButton.FlatStyle = FlatStyle.Popup;
            _showEncoderLogButton.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _showEncoderLogButton.ForeColor = Color.White;
            _showEncoderLogButton.Location = new Point(639, 11);
            _showEncoderLogButton.Name = "_showEncoderLogButton";
            _showEncoderLogButton.Size = new Size(140, 30);
            _showEncoderLogButton.TabIndex = 7;
            _showEncoderLogButton.Text = "Encoder Log";
            _showEncoderLogButton.UseVisualStyleBackColor = false;
            // 
            // _summaryCodecLabel
            // 
            _summaryCodecLabel.AutoEllipsis = true;
            _summaryCodecLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryCodecLabel.ForeColor = Color.White;
            _summaryCodecLabel.Location = new Point(68, 101);
            _summaryCodecLabel.Name = "_summaryCodecLabel";
            _summaryCodecLabel.Size = new Size(116, 20);
            _summaryCodecLabel.TabIndex = 8;
            _summaryCodecLabel.Text = "-";
            _summaryCodecLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // manualLabel
            // 
            manualLabel.Location = new Point(0, 5);
            manualLabel.Name = "manualLabel";
            manualLabel.Size = new Size(100, 23);
            manualLabel.TabIndex = 31;
            // 
            // ndiPickerTitleLabel
            // 
            ndiPickerTitleLabel.AutoSize = true;
            ndiPickerTitleLabel.Font = new Font("Segoe UI", 9.75F);
            ndiPickerTitleLabel.ForeColor = Color.White;
            ndiPickerTitleLabel.Location = new Point(13, 10);
            ndiPickerTitleLabel.Name = "ndiPickerTitleLabel";
            ndiPickerTitleLabel.Size = new Size(136, 17);
            ndiPickerTitleLabel.TabIndex = 0;
            ndiPickerTitleLabel.Text = "Network NDI Sources:";
            // 
            // _ndiSourcesCountLabel
            // 
            _ndiSourcesCountLabel.AutoSize = true;
            _ndiSourcesCountLabel.Font = new Font("Segoe UI", 9.75F);
            _ndiSourcesCountLabel.ForeColor = Color.White;
            _ndiSourcesCountLabel.Location = new Point(241, 10);
            _ndiSourcesCountLabel.Name = "_ndiSourcesCountLabel";
            _ndiSourcesCountLabel.Size = new Size(56, 17);
            _ndiSourcesCountLabel.TabIndex = 1;
            _ndiSourcesCountLabel.Text = "Count: 0";
            _ndiSourcesCountLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // _ndiSourcesTree
            // 
            _ndiSourcesTree.BackColor = Color.FromArgb(24, 27, 31);
            _ndiSourcesTree.Font = new Font("Segoe UI", 9.75F);
            _ndiSourcesTree.ForeColor = Color.White;
            _ndiSourcesTree.HideSelection = false;
            _ndiSourcesTree.LineColor = Color.White;
            _ndiSourcesTree.Location = new Point(14, 35);
            _ndiSourcesTree.Name = "_ndiSourcesTree";
            _ndiSourcesTree.Size = new Size(283, 218);
            _ndiSourcesTree.TabIndex = 2;
            // 
            // _refreshNdiSourcesButton
            // 
            _refreshNdiSourcesButton.BackColor = Color.FromArgb(55, 64, 74);
            _refreshNdiSourcesButton.FlatStyle = FlatStyle.Popup;
            _refreshNdiSourcesButton.ForeColor = Color.White;
            _refreshNdiSourcesButton.Location = new Point(12, 265);
            _refreshNdiSourcesButton.Name = "_refreshNdiSourcesButton";
            _refreshNdiSourcesButton.Size = new Size(78, 23);
            _refreshNdiSourcesButton.TabIndex = 4;
            _refreshNdiSourcesButton.Text = "REFRESH";
            _refreshNdiSourcesButton.UseVisualStyleBackColor = false;
            // 
            // _closeNdiSourcePickerButton
            // 
            _closeNdiSourcePickerButton.BackColor = Color.FromArgb(55, 64, 74);
            _closeNdiSourcePickerButton.FlatStyle = FlatStyle.Popup;
            _closeNdiSourcePickerButton.ForeColor = Color.White;
            _closeNdiSourcePickerButton.Location = new Point(272, 265);
            _closeNdiSourcePickerButton.Name = "_closeNdiSourcePickerButton";
            _closeNdiSourcePickerButton.Size = new Size(25, 23);
            _closeNdiSourcePickerButton.TabIndex = 5;
            _closeNdiSourcePickerButton.Text = "X";
            _closeNdiSourcePickerButton.UseVisualStyleBackColor = false;
            // 
            // _logTextBox
            // 
            _logTextBox.BackColor = Color.FromArgb(17, 19, 22);
            _logTextBox.Dock = DockStyle.Fill;
            _logTextBox.Font = new Font("Consolas", 9F);
            _logTextBox.ForeColor = Color.FromArgb(229, 234, 240);
            _logTextBox.Location = new Point(0, 30);
            _logTextBox.Margin = new Padding(3, 10, 3, 3);
            _logTextBox.Multiline = true;
            _logTextBox.Name = "_logTextBox";
            _logTextBox.ReadOnly = true;
            _logTextBox.ScrollBars = ScrollBars.Vertical;
            _logTextBox.Size = new Size(282, 71);
            _logTextBox.TabIndex = 0;
            _logTextBox.WordWrap = false;
            // 
            // label7
            // 
            label7.Dock = DockStyle.Top;
            label7.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            label7.ForeColor = Color.White;
            label7.Location = new Point(0, 0);
            label7.Name = "label7";
            label7.Size = new Size(282, 30);
            label7.TabIndex = 0;
            label7.Text = "Encoder Log";
            // 
            // _ndiPreview
            // 
            _ndiPreview.BackColor = Color.Black;
            _ndiPreview.Controls.Add(_selectNdiSourceButton);
            _ndiPreview.Dock = DockStyle.Fill;
            _ndiPreview.Location = new Point(0, 0);
            _ndiPreview.Name = "_ndiPreview";
            _ndiPreview.Size = new Size(533, 300);
            _ndiPreview.TabIndex = 0;
            // 
            // _selectNdiSourceButton
            // 
            _selectNdiSourceButton.BackColor = Color.Transparent;
            _selectNdiSourceButton.Image = (Image)resources.GetObject("_selectNdiSourceButton.Image");
            _selectNdiSourceButton.Location = new Point(486, 250);
            _selectNdiSourceButton.Name = "_selectNdiSourceButton";
            _selectNdiSourceButton.Size = new Size(39, 42);
            _selectNdiSourceButton.SizeMode = PictureBoxSizeMode.Zoom;
            _selectNdiSourceButton.TabIndex = 3;
            _selectNdiSourceButton.TabStop = false;
            _selectNdiSourceButton.Visible = false;
            // 
            // videoInputTitleLabel
            // 
            videoInputTitleLabel.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            videoInputTitleLabel.ForeColor = Color.White;
            videoInputTitleLabel.Location = new Point(12, 8);
            videoInputTitleLabel.Name = "videoInputTitleLabel";
            videoInputTitleLabel.Size = new Size(180, 22);
            videoInputTitleLabel.TabIndex = 0;
            videoInputTitleLabel.Text = "Video/Audio Input";
            // 
            // videoInputResolutionCaption
            // 
            videoInputResolutionCaption.ForeColor = Color.FromArgb(140, 140, 140);
            videoInputResolutionCaption.Location = new Point(14, 34);
            videoInputResolutionCaption.Name = "videoInputResolutionCaption";
            videoInputResolutionCaption.Size = new Size(72, 18);
            videoInputResolutionCaption.TabIndex = 1;
            videoInputResolutionCaption.Text = "Resolution:";
            // 
            // _videoInputResolutionLabel
            // 
            _videoInputResolutionLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _videoInputResolutionLabel.ForeColor = Color.White;
            _videoInputResolutionLabel.Location = new Point(92, 34);
            _videoInputResolutionLabel.Name = "_videoInputResolutionLabel";
            _videoInputResolutionLabel.Size = new Size(104, 18);
            _videoInputResolutionLabel.TabIndex = 2;
            _videoInputResolutionLabel.Text = "Waiting";
            // 
            // videoInputFrameRateCaption
            // 
            videoInputFrameRateCaption.ForeColor = Color.FromArgb(140, 140, 140);
            videoInputFrameRateCaption.Location = new Point(226, 34);
            videoInputFrameRateCaption.Name = "videoInputFrameRateCaption";
            videoInputFrameRateCaption.Size = new Size(72, 18);
            videoInputFrameRateCaption.TabIndex = 3;
            videoInputFrameRateCaption.Text = "Frame rate:";
            // 
            // _videoInputFrameRateLabel
            // 
            _videoInputFrameRateLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _videoInputFrameRateLabel.ForeColor = Color.White;
            _videoInputFrameRateLabel.Location = new Point(304, 34);
            _videoInputFrameRateLabel.Name = "_videoInputFrameRateLabel";
            _videoInputFrameRateLabel.Size = new Size(86, 18);
            _videoInputFrameRateLabel.TabIndex = 4;
            _videoInputFrameRateLabel.Text = "Waiting";
            // 
            // videoInputModeCaption
            // 
            videoInputModeCaption.ForeColor = Color.FromArgb(140, 140, 140);
            videoInputModeCaption.Location = new Point(14, 56);
            videoInputModeCaption.Name = "videoInputModeCaption";
            videoInputModeCaption.Size = new Size(72, 18);
            videoInputModeCaption.TabIndex = 5;
            videoInputModeCaption.Text = "Mode:";
            // 
            // _videoInputModeLabel
            // 
            _videoInputModeLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _videoInputModeLabel.ForeColor = Color.White;
            _videoInputModeLabel.Location = new Point(92, 56);
            _videoInputModeLabel.Name = "_videoInputModeLabel";
            _videoInputModeLabel.Size = new Size(104, 18);
            _videoInputModeLabel.TabIndex = 6;
            _videoInputModeLabel.Text = "NDI";
            // 
            // videoInputAudioCaption
            // 
            videoInputAudioCaption.ForeColor = Color.FromArgb(140, 140, 140);
            videoInputAudioCaption.Location = new Point(226, 56);
            videoInputAudioCaption.Name = "videoInputAudioCaption";
            videoInputAudioCaption.Size = new Size(72, 18);
            videoInputAudioCaption.TabIndex = 7;
            videoInputAudioCaption.Text = "Audio:";
            // 
            // _videoInputAudioLabel
            // 
            _videoInputAudioLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _videoInputAudioLabel.ForeColor = Color.White;
            _videoInputAudioLabel.Location = new Point(304, 56);
            _videoInputAudioLabel.Name = "_videoInputAudioLabel";
            _videoInputAudioLabel.Size = new Size(140, 18);
            _videoInputAudioLabel.TabIndex = 8;
            _videoInputAudioLabel.Text = "Embedded";
            // 
            // panelPFC
            // 
            panelPFC.BorderStyle = BorderStyle.FixedSingle;
            panelPFC.Location = new Point(88, 186);
            panelPFC.Name = "panelPFC";
            panelPFC.Size = new Size(24, 23);
            panelPFC.TabIndex = 22;
            // 
            // numericPhoneY
            // 
            numericPhoneY.Location = new Point(104, 258);
            numericPhoneY.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            numericPhoneY.Name = "numericPhoneY";
            numericPhoneY.Size = new Size(45, 23);
            numericPhoneY.TabIndex = 18;
            // 
            // summaryCodecCaption
            // 
            summaryCodecCaption.Font = new Font("Segoe UI", 8.5F);
            summaryCodecCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryCodecCaption.Location = new Point(14, 101);
            summaryCodecCaption.Name = "summaryCodecCaption";
            summaryCodecCaption.Size = new Size(48, 20);
            summaryCodecCaption.TabIndex = 7;
            summaryCodecCaption.Text = "Codec:";
            summaryCodecCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            label9.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            label9.ForeColor = Color.White;
            label9.Location = new Point(12, 8);
            label9.Name = "label9";
            label9.Size = new Size(333, 22);
            label9.TabIndex = 0;
            label9.Text = "Encoder Audio Summary";
            // 
            // summaryAudioCannelsCaption
            // 
            summaryAudioCannelsCaption.Font = new Font("Segoe UI", 8.5F);
            summaryAudioCannelsCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryAudioCannelsCaption.Location = new Point(190, 41);
            summaryAudioCannelsCaption.Name = "summaryAudioCannelsCaption";
            summaryAudioCannelsCaption.Size = new Size(48, 20);
            summaryAudioCannelsCaption.TabIndex = 11;
            summaryAudioCannelsCaption.Text = "CH:";
            summaryAudioCannelsCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryAudioCHLabel
            // 
            _summaryAudioCHLabel.AutoEllipsis = true;
            _summaryAudioCHLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryAudioCHLabel.ForeColor = Color.White;
            _summaryAudioCHLabel.Location = new Point(244, 41);
            _summaryAudioCHLabel.Name = "_summaryAudioCHLabel";
            _summaryAudioCHLabel.Size = new Size(113, 20);
            _summaryAudioCHLabel.TabIndex = 12;
            _summaryAudioCHLabel.Text = "-";
            _summaryAudioCHLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel5
            // 
            panel5.BackColor = Color.FromArgb(24, 27, 31);
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Controls.Add(label9);
            panel5.Controls.Add(summaryAudioCannelsCaption);
            panel5.Controls.Add(_summaryAudioCHLabel);
            panel5.Controls.Add(summaryAudioCaption);
            panel5.Controls.Add(_summaryAudioLabel);
            panel5.Location = new Point(25, 736);
            panel5.Name = "panel5";
            panel5.Size = new Size(362, 105);
            panel5.TabIndex = 59;
            // 
            // summaryAudioCaption
            // 
            summaryAudioCaption.Font = new Font("Segoe UI", 8.5F);
            summaryAudioCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryAudioCaption.Location = new Point(12, 41);
            summaryAudioCaption.Name = "summaryAudioCaption";
            summaryAudioCaption.Size = new Size(48, 20);
            summaryAudioCaption.TabIndex = 11;
            summaryAudioCaption.Text = "Audio:";
            summaryAudioCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryAudioLabel
            // 
            _summaryAudioLabel.AutoEllipsis = true;
            _summaryAudioLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryAudioLabel.ForeColor = Color.White;
            _summaryAudioLabel.Location = new Point(66, 41);
            _summaryAudioLabel.Name = "_summaryAudioLabel";
            _summaryAudioLabel.Size = new Size(116, 20);
            _summaryAudioLabel.TabIndex = 12;
            _summaryAudioLabel.Text = "-";
            _summaryAudioLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            label6.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            label6.ForeColor = Color.White;
            label6.Location = new Point(118, 55);
            label6.Name = "label6";
            label6.Size = new Size(149, 19);
            label6.TabIndex = 34;
            label6.Text = "Secure Reliable Transport";
            // 
            // panel3
            // 
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(_selectedNdiSourceLabel);
            panel3.Controls.Add(sourceCaption);
            panel3.Location = new Point(27, 375);
            panel3.Name = "panel3";
            panel3.Size = new Size(529, 0);
            panel3.TabIndex = 60;
            panel3.Visible = false;
            // 
            // _selectedNdiSourceLabel
            // 
            _selectedNdiSourceLabel.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            _selectedNdiSourceLabel.ForeColor = Color.White;
            _selectedNdiSourceLabel.Location = new Point(3, 1);
            _selectedNdiSourceLabel.Name = "_selectedNdiSourceLabel";
            _selectedNdiSourceLabel.Size = new Size(193, 20);
            _selectedNdiSourceLabel.TabIndex = 0;
            _selectedNdiSourceLabel.Text = "None";
            _selectedNdiSourceLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // sourceCaption
            // 
            sourceCaption.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            sourceCaption.ForeColor = Color.White;
            sourceCaption.Location = new Point(3, 23);
            sourceCaption.Name = "sourceCaption";
            sourceCaption.Size = new Size(193, 20);
            sourceCaption.TabIndex = 1;
            sourceCaption.Text = "Source";
            sourceCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _previewTextBox
            // 
            _previewTextBox.BackColor = Color.FromArgb(17, 19, 22);
            _previewTextBox.Font = new Font("Consolas", 9F);
            _previewTextBox.ForeColor = Color.FromArgb(229, 234, 240);
            _previewTextBox.Location = new Point(330, 22);
            _previewTextBox.Multiline = true;
            _previewTextBox.Name = "_previewTextBox";
            _previewTextBox.ReadOnly = true;
            _previewTextBox.ScrollBars = ScrollBars.Both;
            _previewTextBox.Size = new Size(69, 44);
            _previewTextBox.TabIndex = 35;
            _previewTextBox.Visible = false;
            _previewTextBox.WordWrap = false;
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(24, 27, 31);
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(label3);
            panel2.Controls.Add(summaryOutputTypeCaption);
            panel2.Controls.Add(_summaryPhoneOverlayLabel);
            panel2.Controls.Add(_summaryOutputTypeLabel);
            panel2.Controls.Add(summaryPhoneOverlayCaption);
            panel2.Controls.Add(summaryModeCaption);
            panel2.Controls.Add(_ffmpegPathTextBox);
            panel2.Controls.Add(_summaryModeLabel);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(summaryTargetCaption);
            panel2.Controls.Add(_summaryVideoBitrateLabel);
            panel2.Controls.Add(_summaryTargetLabel);
            panel2.Controls.Add(summaryVideoBitrateCaption);
            panel2.Controls.Add(summaryCodecCaption);
            panel2.Controls.Add(_summaryCodecLabel);
            panel2.Location = new Point(25, 516);
            panel2.Name = "panel2";
            panel2.Size = new Size(362, 207);
            panel2.TabIndex = 58;
            // 
            // label3
            // 
            label3.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            label3.ForeColor = Color.White;
            label3.Location = new Point(12, 8);
            label3.Name = "label3";
            label3.Size = new Size(333, 22);
            label3.TabIndex = 0;
            label3.Text = "Encoder Video Summary";
            // 
            // summaryOutputTypeCaption
            // 
            summaryOutputTypeCaption.Font = new Font("Segoe UI", 8.5F);
            summaryOutputTypeCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryOutputTypeCaption.Location = new Point(14, 47);
            summaryOutputTypeCaption.Name = "summaryOutputTypeCaption";
            summaryOutputTypeCaption.Size = new Size(48, 20);
            summaryOutputTypeCaption.TabIndex = 1;
            summaryOutputTypeCaption.Text = "Output:";
            summaryOutputTypeCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryPhoneOverlayLabel
            // 
            _summaryPhoneOverlayLabel.AutoEllipsis = true;
            _summaryPhoneOverlayLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryPhoneOverlayLabel.ForeColor = Color.White;
            _summaryPhoneOverlayLabel.Location = new Point(63, 131);
            _summaryPhoneOverlayLabel.Name = "_summaryPhoneOverlayLabel";
            _summaryPhoneOverlayLabel.Size = new Size(104, 20);
            _summaryPhoneOverlayLabel.TabIndex = 14;
            _summaryPhoneOverlayLabel.Text = "-";
            _summaryPhoneOverlayLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryOutputTypeLabel
            // 
            _summaryOutputTypeLabel.AutoEllipsis = true;
            _summaryOutputTypeLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryOutputTypeLabel.ForeColor = Color.White;
            _summaryOutputTypeLabel.Location = new Point(68, 47);
            _summaryOutputTypeLabel.Name = "_summaryOutputTypeLabel";
            _summaryOutputTypeLabel.Size = new Size(116, 20);
            _summaryOutputTypeLabel.TabIndex = 2;
            _summaryOutputTypeLabel.Text = "-";
            _summaryOutputTypeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // summaryPhoneOverlayCaption
            // 
            summaryPhoneOverlayCaption.Font = new Font("Segoe UI", 8.5F);
            summaryPhoneOverlayCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryPhoneOverlayCaption.Location = new Point(12, 131);
            summaryPhoneOverlayCaption.Name = "summaryPhoneOverlayCaption";
            summaryPhoneOverlayCaption.Size = new Size(58, 20);
            summaryPhoneOverlayCaption.TabIndex = 13;
            summaryPhoneOverlayCaption.Text = "Overlay:";
            summaryPhoneOverlayCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // summaryModeCaption
            // 
            summaryModeCaption.Font = new Font("Segoe UI", 8.5F);
            summaryModeCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryModeCaption.Location = new Point(190, 47);
            summaryModeCaption.Name = "summaryModeCaption";
            summaryModeCaption.Size = new Size(45, 20);
            summaryModeCaption.TabIndex = 3;
            summaryModeCaption.Text = "Mode:";
            summaryModeCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _ffmpegPathTextBox
            // 
            _ffmpegPathTextBox.AutoEllipsis = true;
            _ffmpegPathTextBox.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _ffmpegPathTextBox.ForeColor = Color.White;
            _ffmpegPathTextBox.Location = new Point(81, 157);
            _ffmpegPathTextBox.Name = "_ffmpegPathTextBox";
            _ffmpegPathTextBox.Size = new Size(116, 20);
            _ffmpegPathTextBox.TabIndex = 12;
            _ffmpegPathTextBox.Text = "ffmpeg";
            _ffmpegPathTextBox.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryModeLabel
            // 
            _summaryModeLabel.AutoEllipsis = true;
            _summaryModeLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryModeLabel.ForeColor = Color.White;
            _summaryModeLabel.Location = new Point(233, 47);
            _summaryModeLabel.Name = "_summaryModeLabel";
            _summaryModeLabel.Size = new Size(112, 20);
            _summaryModeLabel.TabIndex = 4;
            _summaryModeLabel.Text = "-";
            _summaryModeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            label8.Font = new Font("Segoe UI", 8.5F);
            label8.ForeColor = Color.FromArgb(150, 154, 160);
            label8.Location = new Point(12, 157);
            label8.Name = "label8";
            label8.Size = new Size(63, 20);
            label8.TabIndex = 11;
            label8.Text = "Encoding:";
            label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // summaryTargetCaption
            // 
            summaryTargetCaption.Font = new Font("Segoe UI", 8.5F);
            summaryTargetCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryTargetCaption.Location = new Point(14, 74);
            summaryTargetCaption.Name = "summaryTargetCaption";
            summaryTargetCaption.Size = new Size(48, 20);
            summaryTargetCaption.TabIndex = 5;
            summaryTargetCaption.Text = "Target:";
            summaryTargetCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryVideoBitrateLabel
            // 
            _summaryVideoBitrateLabel.AutoEllipsis = true;
            _summaryVideoBitrateLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryVideoBitrateLabel.ForeColor = Color.White;
            _summaryVideoBitrateLabel.Location = new Point(233, 101);
            _summaryVideoBitrateLabel.Name = "_summaryVideoBitrateLabel";
            _summaryVideoBitrateLabel.Size = new Size(112, 20);
            _summaryVideoBitrateLabel.TabIndex = 10;
            _summaryVideoBitrateLabel.Text = "-";
            _summaryVideoBitrateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _summaryTargetLabel
            // 
            _summaryTargetLabel.AutoEllipsis = true;
            _summaryTargetLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _summaryTargetLabel.ForeColor = Color.White;
            _summaryTargetLabel.Location = new Point(68, 74);
            _summaryTargetLabel.Name = "_summaryTargetLabel";
            _summaryTargetLabel.Size = new Size(277, 20);
            _summaryTargetLabel.TabIndex = 6;
            _summaryTargetLabel.Text = "-";
            _summaryTargetLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // summaryVideoBitrateCaption
            // 
            summaryVideoBitrateCaption.Font = new Font("Segoe UI", 8.5F);
            summaryVideoBitrateCaption.ForeColor = Color.FromArgb(150, 154, 160);
            summaryVideoBitrateCaption.Location = new Point(190, 101);
            summaryVideoBitrateCaption.Name = "summaryVideoBitrateCaption";
            summaryVideoBitrateCaption.Size = new Size(45, 20);
            summaryVideoBitrateCaption.TabIndex = 9;
            summaryVideoBitrateCaption.Text = "Bitrate:";
            summaryVideoBitrateCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(24, 27, 31);
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(panelPFC);
            panel1.Controls.Add(checkBoxPhonePlacement43);
            panel1.Controls.Add(numericPhoneH);
            panel1.Controls.Add(numericPhoneW);
            panel1.Controls.Add(numericPhoneY);
            panel1.Controls.Add(numericPhoneX);
            panel1.Controls.Add(labelPhoneH);
            panel1.Controls.Add(labelPhoneW);
            panel1.Controls.Add(labelPhoneY);
            panel1.Controls.Add(labelPhoneX);
            panel1.Controls.Add(comboBoxFontSizePO);
            panel1.Controls.Add(comboBoxFontPO);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(pictureBoxPEO);
            panel1.Location = new Point(393, 516);
            panel1.Name = "panel1";
            panel1.Size = new Size(165, 324);
            panel1.TabIndex = 53;
            // 
            // numericPhoneX
            // 
            numericPhoneX.Location = new Point(34, 258);
            numericPhoneX.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            numericPhoneX.Name = "numericPhoneX";
            numericPhoneX.Size = new Size(45, 23);
            numericPhoneX.TabIndex = 17;
            // 
            // labelPhoneH
            // 
            labelPhoneH.AutoSize = true;
            labelPhoneH.Font = new Font("Segoe UI", 8.5F);
            labelPhoneH.ForeColor = Color.White;
            labelPhoneH.Location = new Point(86, 291);
            labelPhoneH.Name = "labelPhoneH";
            labelPhoneH.Size = new Size(16, 15);
            labelPhoneH.TabIndex = 16;
            labelPhoneH.Text = "H";
            // 
            // labelPhoneW
            // 
            labelPhoneW.AutoSize = true;
            labelPhoneW.Font = new Font("Segoe UI", 8.5F);
            labelPhoneW.ForeColor = Color.White;
            labelPhoneW.Location = new Point(15, 291);
            labelPhoneW.Name = "labelPhoneW";
            labelPhoneW.Size = new Size(18, 15);
            labelPhoneW.TabIndex = 15;
            labelPhoneW.Text = "W";
            // 
            // labelPhoneY
            // 
            labelPhoneY.AutoSize = true;
            labelPhoneY.Font = new Font("Segoe UI", 8.5F);
            labelPhoneY.ForeColor = Color.White;
            labelPhoneY.Location = new Point(86, 261);
            labelPhoneY.Name = "labelPhoneY";
            labelPhoneY.Size = new Size(14, 15);
            labelPhoneY.TabIndex = 14;
            labelPhoneY.Text = "Y";
            // 
            // labelPhoneX
            // 
            labelPhoneX.AutoSize = true;
            labelPhoneX.Font = new Font("Segoe UI", 8.5F);
            labelPhoneX.ForeColor = Color.White;
            labelPhoneX.Location = new Point(15, 261);
            labelPhoneX.Name = "labelPhoneX";
            labelPhoneX.Size = new Size(14, 15);
            labelPhoneX.TabIndex = 13;
            labelPhoneX.Text = "X";
            // 
            // comboBoxFontSizePO
            // 
            comboBoxFontSizePO.FormattingEnabled = true;
            comboBoxFontSizePO.Location = new Point(15, 154);
            comboBoxFontSizePO.Name = "comboBoxFontSizePO";
            comboBoxFontSizePO.Size = new Size(134, 23);
            comboBoxFontSizePO.TabIndex = 12;
            // 
            // comboBoxFontPO
            // 
            comboBoxFontPO.FormattingEnabled = true;
            comboBoxFontPO.Location = new Point(15, 100);
            comboBoxFontPO.Name = "comboBoxFontPO";
            comboBoxFontPO.Size = new Size(134, 23);
            comboBoxFontPO.TabIndex = 11;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Segoe UI", 9.75F);
            label5.ForeColor = Color.White;
            label5.Location = new Point(13, 189);
            label5.Name = "label5";
            label5.Size = new Size(69, 17);
            label5.TabIndex = 0;
            label5.Text = "Font Color";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 9.75F);
            label4.ForeColor = Color.White;
            label4.Location = new Point(15, 130);
            label4.Name = "label4";
            label4.Size = new Size(60, 17);
            label4.TabIndex = 0;
            label4.Text = "Font Size";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Segoe UI", 9.75F);
            label2.ForeColor = Color.White;
            label2.Location = new Point(15, 74);
            label2.Name = "label2";
            label2.Size = new Size(64, 17);
            label2.TabIndex = 0;
            label2.Text = "Font Type";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 9.75F);
            label1.ForeColor = Color.White;
            label1.Location = new Point(13, 13);
            label1.Name = "label1";
            label1.Size = new Size(132, 17);
            label1.TabIndex = 0;
            label1.Text = "Phone Bkgnd Overlay";
            // 
            // pictureBoxPEO
            // 
            pictureBoxPEO.Location = new Point(15, 39);
            pictureBoxPEO.Name = "pictureBoxPEO";
            pictureBoxPEO.Size = new Size(134, 29);
            pictureBoxPEO.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxPEO.TabIndex = 10;
            pictureBoxPEO.TabStop = false;
            // 
            // routeToolbar
            // 
            routeToolbar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            routeToolbar.Controls.Add(_addSrtRouteButton);
            routeToolbar.Controls.Add(_addUdpRouteButton);
            routeToolbar.Controls.Add(_addRtmpRouteButton);
            routeToolbar.Controls.Add(_addFileRouteButton);
            routeToolbar.Controls.Add(_removeRouteButton);
            routeToolbar.Controls.Add(_advancedCommandButton);
            routeToolbar.Controls.Add(_showEncoderLogButton);
            routeToolbar.Controls.Add(_instructionsButton);
            routeToolbar.Location = new Point(596, 81);
            routeToolbar.Name = "routeToolbar";
            routeToolbar.Padding = new Padding(0, 8, 0, 0);
            routeToolbar.Size = new Size(916, 42);
            routeToolbar.TabIndex = 40;
            // 
            // _instructionsButton
            // 
            _instructionsButton.BackColor = Color.FromArgb(55, 64, 74);
            _instructionsButton.FlatStyle = FlatStyle.Popup;
            _instructionsButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _instructionsButton.ForeColor = Color.White;
            _instructionsButton.Location = new Point(785, 11);
            _instructionsButton.Name = "_instructionsButton";
            _instructionsButton.Size = new Size(100, 30);
            _instructionsButton.TabIndex = 37;
            _instructionsButton.Text = "Instructions";
            _instructionsButton.UseVisualStyleBackColor = false;
            // 
            // _routesHeaderLabel
            // 
            _routesHeaderLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _routesHeaderLabel.BackColor = Color.FromArgb(24, 27, 31);
            _routesHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
            _routesHeaderLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _routesHeaderLabel.ForeColor = Color.FromArgb(48, 159, 242);
            _routesHeaderLabel.Location = new Point(596, 124);
            _routesHeaderLabel.Name = "_routesHeaderLabel";
            _routesHeaderLabel.Padding = new Padding(6, 0, 6, 0);
            _routesHeaderLabel.Size = new Size(916, 24);
            _routesHeaderLabel.TabIndex = 55;
            _routesHeaderLabel.Text = "Encoder Routes";
            _routesHeaderLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // audioMeterRightLabel
            // 
            audioMeterRightLabel.Font = new Font("Consolas", 7F, FontStyle.Bold);
            audioMeterRightLabel.ForeColor = Color.White;
            audioMeterRightLabel.Location = new Point(576, 363);
            audioMeterRightLabel.Name = "audioMeterRightLabel";
            audioMeterRightLabel.Size = new Size(14, 13);
            audioMeterRightLabel.TabIndex = 54;
            audioMeterRightLabel.Text = "R";
            audioMeterRightLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // audioMeterLeftLabel
            // 
            audioMeterLeftLabel.Font = new Font("Consolas", 7F, FontStyle.Bold);
            audioMeterLeftLabel.ForeColor = Color.White;
            audioMeterLeftLabel.Location = new Point(562, 363);
            audioMeterLeftLabel.Name = "audioMeterLeftLabel";
            audioMeterLeftLabel.Size = new Size(14, 13);
            audioMeterLeftLabel.TabIndex = 52;
            audioMeterLeftLabel.Text = "L";
            audioMeterLeftLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _audioMeterRight
            // 
            _audioMeterRight.BackColor = Color.Black;
            _audioMeterRight.IsMonitoring = false;
            _audioMeterRight.IsMuted = false;
            _audioMeterRight.Location = new Point(579, 103);
            _audioMeterRight.Name = "_audioMeterRight";
            _audioMeterRight.Size = new Size(8, 260);
            _audioMeterRight.TabIndex = 57;
            _audioMeterRight.Value = 0F;
            // 
            // _routeCardsMockupPanel
            // 
            _routeCardsMockupPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _routeCardsMockupPanel.BackColor = Color.FromArgb(18, 22, 25);
            _routeCardsMockupPanel.BorderStyle = BorderStyle.FixedSingle;
            _routeCardsMockupPanel.Controls.Add(_mockRouteCard);
            _routeCardsMockupPanel.Location = new Point(598, 148);
            _routeCardsMockupPanel.Name = "_routeCardsMockupPanel";
            _routeCardsMockupPanel.Padding = new Padding(8);
            _routeCardsMockupPanel.Size = new Size(916, 160);
            _routeCardsMockupPanel.TabIndex = 64;
            // 
            // _audioMeterLeft
            // 
            _audioMeterLeft.BackColor = Color.Black;
            _audioMeterLeft.IsMonitoring = false;
            _audioMeterLeft.IsMuted = false;
            _audioMeterLeft.Location = new Point(565, 103);
            _audioMeterLeft.Name = "_audioMeterLeft";
            _audioMeterLeft.Size = new Size(8, 260);
            _audioMeterLeft.TabIndex = 56;
            _audioMeterLeft.Value = 0F;
            // 
            // titleLabel
            // 
            titleLabel.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            titleLabel.ForeColor = Color.White;
            titleLabel.Location = new Point(598, 46);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(175, 28);
            titleLabel.TabIndex = 32;
            titleLabel.Text = "Video Stream Output";
            titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _versionLicenseLabel
            // 
            _versionLicenseLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _versionLicenseLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _versionLicenseLabel.ForeColor = Color.FromArgb(48, 159, 242);
            _versionLicenseLabel.Location = new Point(1255, 50);
            _versionLicenseLabel.Name = "_versionLicenseLabel";
            _versionLicenseLabel.Size = new Size(250, 24);
            _versionLicenseLabel.TabIndex = 63;
            _versionLicenseLabel.Text = "VERSION 1.0.4.0 | DEMO";
            _versionLicenseLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(25, 17);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(79, 57);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 50;
            pictureBox1.TabStop = false;
            // 
            // _startButton
            // 
            _startButton.BackColor = Color.FromArgb(55, 64, 74);
            _startButton.FlatStyle = FlatStyle.Popup;
            _startButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _startButton.ForeColor = Color.White;
            _startButton.Location = new Point(20, 383);
            _startButton.Name = "_startButton";
            _startButton.Size = new Size(92, 27);
            _startButton.TabIndex = 46;
            _startButton.Text = "Start All";
            _startButton.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            button1.BackColor = Color.FromArgb(55, 64, 74);
            button1.Enabled = false;
            button1.FlatStyle = FlatStyle.Popup;
            button1.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            button1.ForeColor = Color.White;
            button1.Location = new Point(216, 383);
            button1.Name = "button1";
            button1.Size = new Size(100, 27);
            button1.TabIndex = 48;
            button1.Text = "Refresh All";
            button1.UseVisualStyleBackColor = false;
            // 
            // _stopButton
            // 
            _stopButton.BackColor = Color.FromArgb(55, 64, 74);
            _stopButton.Enabled = false;
            _stopButton.FlatStyle = FlatStyle.Popup;
            _stopButton.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _stopButton.ForeColor = Color.White;
            _stopButton.Location = new Point(118, 383);
            _stopButton.Name = "_stopButton";
            _stopButton.Size = new Size(92, 27);
            _stopButton.TabIndex = 47;
            _stopButton.Text = "Stop All";
            _stopButton.UseVisualStyleBackColor = false;
            // 
            // _encoderStatusBadge
            // 
            _encoderStatusBadge.BackColor = Color.FromArgb(48, 159, 242);
            _encoderStatusBadge.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _encoderStatusBadge.ForeColor = Color.White;
            _encoderStatusBadge.Location = new Point(420, 383);
            _encoderStatusBadge.Name = "_encoderStatusBadge";
            _encoderStatusBadge.Size = new Size(135, 27);
            _encoderStatusBadge.TabIndex = 61;
            _encoderStatusBadge.Text = "OFF LINE";
            _encoderStatusBadge.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // videoInputPanel
            // 
            videoInputPanel.BackColor = Color.FromArgb(35, 35, 35);
            videoInputPanel.BorderStyle = BorderStyle.FixedSingle;
            videoInputPanel.Controls.Add(videoInputTitleLabel);
            videoInputPanel.Controls.Add(videoInputResolutionCaption);
            videoInputPanel.Controls.Add(_videoInputResolutionLabel);
            videoInputPanel.Controls.Add(videoInputFrameRateCaption);
            videoInputPanel.Controls.Add(_videoInputFrameRateLabel);
            videoInputPanel.Controls.Add(videoInputModeCaption);
            videoInputPanel.Controls.Add(_videoInputModeLabel);
            videoInputPanel.Controls.Add(videoInputAudioCaption);
            videoInputPanel.Controls.Add(_videoInputAudioLabel);
            videoInputPanel.Location = new Point(25, 423);
            videoInputPanel.Name = "videoInputPanel";
            videoInputPanel.Size = new Size(533, 82);
            videoInputPanel.TabIndex = 49;
            // 
            // brandLabel
            // 
            brandLabel.Font = new Font("Segoe UI Semibold", 22F, FontStyle.Bold);
            brandLabel.ForeColor = Color.FromArgb(48, 159, 242);
            brandLabel.Location = new Point(110, 6);
            brandLabel.Name = "brandLabel";
            brandLabel.Size = new Size(164, 58);
            brandLabel.TabIndex = 33;
            brandLabel.Text = "QUARILIX SRT";
            brandLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // previewHost
            // 
            previewHost.BackColor = Color.Black;
            previewHost.Controls.Add(_ndiPreview);
            previewHost.Location = new Point(25, 77);
            previewHost.Name = "previewHost";
            previewHost.Size = new Size(533, 300);
            previewHost.TabIndex = 39;
            // 
            // audioMeterCaption
            // 
            audioMeterCaption.Font = new Font("Segoe UI", 6F, FontStyle.Bold, GraphicsUnit.Point, 0);
            audioMeterCaption.ForeColor = Color.FromArgb(140, 140, 140);
            audioMeterCaption.ImageAlign = ContentAlignment.MiddleLeft;
            audioMeterCaption.Location = new Point(555, 84);
            audioMeterCaption.Name = "audioMeterCaption";
            audioMeterCaption.Size = new Size(41, 14);
            audioMeterCaption.TabIndex = 51;
            audioMeterCaption.Text = "METERS";
            audioMeterCaption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel4
            // 
            panel4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Controls.Add(_logTextBox);
            panel4.Controls.Add(label7);
            panel4.Location = new Point(796, 22);
            panel4.Name = "panel4";
            panel4.Size = new Size(284, 103);
            panel4.TabIndex = 62;
            panel4.Visible = false;
            // 
            // _routesGrid
            // 
            _routesGrid.AllowUserToAddRows = false;
            _routesGrid.AllowUserToDeleteRows = false;
            _routesGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _routesGrid.BackgroundColor = Color.FromArgb(22, 24, 27);
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            _routesGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle2.ForeColor = Color.White;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            _routesGrid.DefaultCellStyle = dataGridViewCellStyle2;
            _routesGrid.EnableHeadersVisualStyles = false;
            _routesGrid.GridColor = Color.FromArgb(64, 68, 74);
            _routesGrid.Location = new Point(596, 150);
            _routesGrid.MultiSelect = false;
            _routesGrid.Name = "_routesGrid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            _routesGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            _routesGrid.RowHeadersVisible = false;
            _routesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _routesGrid.Size = new Size(916, 836);
            _routesGrid.TabIndex = 42;
            // 
            // _ndiSourcePickerPanel
            // 
            _ndiSourcePickerPanel.BackColor = Color.FromArgb(25, 26, 28);
            _ndiSourcePickerPanel.BorderStyle = BorderStyle.FixedSingle;
            _ndiSourcePickerPanel.Controls.Add(ndiPickerTitleLabel);
            _ndiSourcePickerPanel.Controls.Add(_ndiSourcesCountLabel);
            _ndiSourcePickerPanel.Controls.Add(_ndiSourcesTree);
            _ndiSourcePickerPanel.Controls.Add(_refreshNdiSourcesButton);
            _ndiSourcePickerPanel.Controls.Add(_closeNdiSourcePickerButton);
            _ndiSourcePickerPanel.Location = new Point(1102, 22);
            _ndiSourcePickerPanel.Name = "_ndiSourcePickerPanel";
            _ndiSourcePickerPanel.Size = new Size(311, 302);
            _ndiSourcePickerPanel.TabIndex = 38;
            _ndiSourcePickerPanel.Visible = false;
            // 
            // _sourceHealthTile
            // 
            _sourceHealthTile.BackColor = Color.FromArgb(18, 22, 25);
            _sourceHealthTile.Detail = "Select NDI";
            _sourceHealthTile.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _sourceHealthTile.ForeColor = Color.White;
            _sourceHealthTile.HealthPercent = 10;
            _sourceHealthTile.Location = new Point(10, 8);
            _sourceHealthTile.Name = "_sourceHealthTile";
            _sourceHealthTile.ReceivePercent = 0;
            _sourceHealthTile.SendPercent = 0;
            _sourceHealthTile.ShowNetworkMeters = false;
            _sourceHealthTile.Size = new Size(250, 116);
            _sourceHealthTile.State = JalteTec.Controls.RouteHealthState.Idle;
            _sourceHealthTile.TabIndex = 1;
            _sourceHealthTile.Title = "SOURCE";
            _sourceHealthTile.UseNeutralPalette = false;
            _sourceHealthTile.Value = "Idle";
            // 
            // _healthStripPanel
            // 
            _healthStripPanel.BackColor = Color.FromArgb(24, 27, 31);
            _healthStripPanel.BorderStyle = BorderStyle.FixedSingle;
            _healthStripPanel.Controls.Add(_signalHealthTile);
            _healthStripPanel.Controls.Add(_sourceHealthTile);
            _healthStripPanel.Location = new Point(25, 850);
            _healthStripPanel.Name = "_healthStripPanel";
            _healthStripPanel.Size = new Size(533, 136);
            _healthStripPanel.TabIndex = 63;
            // 
            // _signalHealthTile
            // 
            _signalHealthTile.BackColor = Color.FromArgb(18, 22, 25);
            _signalHealthTile.Detail = "No active routes";
            _signalHealthTile.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            _signalHealthTile.ForeColor = Color.White;
            _signalHealthTile.HealthPercent = 10;
            _signalHealthTile.Location = new Point(272, 8);
            _signalHealthTile.Name = "_signalHealthTile";
            _signalHealthTile.ReceivePercent = 0;
            _signalHealthTile.SendPercent = 0;
            _signalHealthTile.ShowNetworkMeters = false;
            _signalHealthTile.Size = new Size(250, 116);
            _signalHealthTile.State = JalteTec.Controls.RouteHealthState.Idle;
            _signalHealthTile.TabIndex = 6;
            _signalHealthTile.Title = "SIGNAL";
            _signalHealthTile.UseNeutralPalette = false;
            _signalHealthTile.Value = "Idle";
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(35, 35, 35);
            ClientSize = new Size(1535, 1001);
            Controls.Add(manualLabel);
            Controls.Add(panel5);
            Controls.Add(panel3);
            Controls.Add(_previewTextBox);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(_versionLicenseLabel);
            Controls.Add(routeToolbar);
            Controls.Add(_routesHeaderLabel);
            Controls.Add(audioMeterRightLabel);
            Controls.Add(audioMeterLeftLabel);
            Controls.Add(_audioMeterRight);
            Controls.Add(_routeCardsMockupPanel);
            Controls.Add(_audioMeterLeft);
            Controls.Add(titleLabel);
            Controls.Add(_startButton);
            Controls.Add(button1);
            Controls.Add(_stopButton);
            Controls.Add(_encoderStatusBadge);
            Controls.Add(videoInputPanel);
            Controls.Add(previewHost);
            Controls.Add(audioMeterCaption);
            Controls.Add(panel4);
            Controls.Add(_routesGrid);
            Controls.Add(_ndiSourcePickerPanel);
            Controls.Add(_healthStripPanel);
            Controls.Add(label6);
            Controls.Add(pictureBox1);
            Controls.Add(brandLabel);
            Font = new Font("Segoe UI", 9F);
            ForeColor = Color.White;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(1180, 1030);
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QUARILIX SRT";
            WindowState = FormWindowState.Maximized;
            Load += Form1_Load;
            _mockRouteHealthPanel.ResumeLayout(false);
            _mockRouteCard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)numericPhoneH).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericPhoneW).EndInit();
            _ndiPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_selectNdiSourceButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericPhoneY).EndInit();
            panel5.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericPhoneX).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxPEO).EndInit();
            routeToolbar.ResumeLayout(false);
            _routeCardsMockupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            videoInputPanel.ResumeLayout(false);
            previewHost.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_routesGrid).EndInit();
            _ndiSourcePickerPanel.ResumeLayout(false);
            _ndiSourcePickerPanel.PerformLayout();
            _healthStripPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
