namespace BrineTra
{
    partial class PreferencesControl
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesControl));
            panelBackgrounds.Controls.Add(this.pictureBoxAddItemGR);
            panelBackgrounds.Controls.Add(this.pictureBoxSpecialGR);
            panelBackgrounds.Controls.Add(this.label69);
            panelBackgrounds.Controls.Add(this.label4);
            panelBackgrounds.Controls.Add(this.label3);
            panelBackgrounds.Controls.Add(this.label70);
            panelBackgrounds.Controls.Add(this.label71);
            panelBackgrounds.Controls.Add(this.label72);
            panelBackgrounds.Controls.Add(this.pictureBoxListHGR);
            panelBackgrounds.Controls.Add(this.pictureBoxListGR);
            panelBackgrounds.Controls.Add(this.pictureBoxPriceHGR);
            panelBackgrounds.Controls.Add(this.pictureBoxPriceGR);
            panelBackgrounds.Controls.Add(this.label98);
            panelBackgrounds.Controls.Add(this.label67);
            panelBackgrounds.Controls.Add(this.label30);
            panelBackgrounds.Controls.Add(this.label68);
            panelBackgrounds.Controls.Add(this.pictureBoxTopStackGR);
            panelBackgrounds.Controls.Add(this.pictureBoxPriceAltGR);
            panelBackgrounds.Controls.Add(this.pictureBoxDescAltGR);
            panelBackgrounds.Controls.Add(this.pictureBoxDescGR);
            panelBackgrounds.Controls.Add(this.pictureBoxTopItemGR);
            panelBackgrounds.Controls.Add(this.pictureBoxItemGR);
            panelBackgrounds.Controls.Add(this.listViewDescBkgrnd);
            panelBackgrounds.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            panelBackgrounds.ForeColor = System.Drawing.Color.White;
            panelBackgrounds.Location = new System.Drawing.Point(0, 0);
            panelBackgrounds.Name = "panelBackgrounds";
            panelBackgrounds.Size = new System.Drawing.Size(697, 715);
            panelBackgrounds.TabIndex = 187;
            panelBackgrounds.Paint += new System.Windows.Forms.PaintEventHandler(this.panelBackgrounds_Paint);
            panelBackgrounds.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelBackgrounds_MouseDown);
            panelBackgrounds.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelBackgrounds_MouseMove);
            // 
            // pictureBoxDiscountBanner
            // 
            this.pictureBoxDiscountBanner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxDiscountBanner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxDiscountBanner.Location = new System.Drawing.Point(594, 530);
            this.pictureBoxDiscountBanner.Name = "pictureBoxDiscountBanner";
            this.pictureBoxDiscountBanner.Size = new System.Drawing.Size(94, 76);
            this.pictureBoxDiscountBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDiscountBanner.TabIndex = 215;
            this.pictureBoxDiscountBanner.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.labelMainStackWidth);
            this.panel4.Controls.Add(this.checkBoxMainStackWidthAuto);
            this.panel4.Controls.Add(this.labelLowerThirdStackWidth);
            this.panel4.Controls.Add(this.checkBoxLowerThirdStackWidthAuto);
            this.panel4.Controls.Add(this.labelStackWidthTitle);
            this.panel4.Controls.Add(this.labelMainStackPx);
            this.panel4.Controls.Add(this.labelLowerThirdStackPx);
            this.panel4.Controls.Add(this.checkBoxStackLink);
            this.panel4.Controls.Add(this.comboBoxMainStackWidth);
            this.panel4.Controls.Add(this.comboBoxLowerThirdStackWidth);
            this.panel4.Controls.Add(this.pictureBox3);
            this.panel4.Location = new System.Drawing.Point(20, 593);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(293, 103);
            this.panel4.TabIndex = 196;
            // 
            // labelMainStackWidth
            // 
            this.labelMainStackWidth.AutoSize = true;
            this.labelMainStackWidth.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMainStackWidth.ForeColor = System.Drawing.Color.White;
            this.labelMainStackWidth.Location = new System.Drawing.Point(18, 29);
            this.labelMainStackWidth.Name = "labelMainStackWidth";
            this.labelMainStackWidth.Size = new System.Drawing.Size(64, 17);
            this.labelMainStackWidth.TabIndex = 130;
            this.labelMainStackWidth.Text = "Main GFX";
            // 
            // labelLowerThirdStackWidth
            // 
            this.labelLowerThirdStackWidth.AutoSize = true;
            this.labelLowerThirdStackWidth.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLowerThirdStackWidth.ForeColor = System.Drawing.Color.White;
            this.labelLowerThirdStackWidth.Location = new System.Drawing.Point(4, 63);
            this.labelLowerThirdStackWidth.Name = "labelLowerThirdStackWidth";
            this.labelLowerThirdStackWidth.Size = new System.Drawing.Size(77, 17);
            this.labelLowerThirdStackWidth.TabIndex = 130;
            this.labelLowerThirdStackWidth.Text = "Lower Third";
            // 
            // labelStackWidthTitle
            // 
            this.labelStackWidthTitle.AutoSize = true;
            this.labelStackWidthTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStackWidthTitle.ForeColor = System.Drawing.Color.White;
            this.labelStackWidthTitle.Location = new System.Drawing.Point(88, 5);
            this.labelStackWidthTitle.Name = "labelStackWidthTitle";
            this.labelStackWidthTitle.Size = new System.Drawing.Size(76, 17);
            this.labelStackWidthTitle.TabIndex = 130;
            this.labelStackWidthTitle.Text = "Stack Width";
            // 
            // labelMainStackPx
            // 
            this.labelMainStackPx.AutoSize = true;
            this.labelMainStackPx.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMainStackPx.ForeColor = System.Drawing.Color.White;
            this.labelMainStackPx.Location = new System.Drawing.Point(154, 29);
            this.labelMainStackPx.Name = "labelMainStackPx";
            this.labelMainStackPx.Size = new System.Drawing.Size(22, 17);
            this.labelMainStackPx.TabIndex = 130;
            this.labelMainStackPx.Text = "px";
            // 
            // labelLowerThirdStackPx
            // 
            this.labelLowerThirdStackPx.AutoSize = true;
            this.labelLowerThirdStackPx.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLowerThirdStackPx.ForeColor = System.Drawing.Color.White;
            this.labelLowerThirdStackPx.Location = new System.Drawing.Point(154, 63);
            this.labelLowerThirdStackPx.Name = "labelLowerThirdStackPx";
            this.labelLowerThirdStackPx.Size = new System.Drawing.Size(22, 17);
            this.labelLowerThirdStackPx.TabIndex = 130;
            this.labelLowerThirdStackPx.Text = "px";
            // 
            // comboBoxMainStackWidth
            // 
            this.comboBoxMainStackWidth.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxMainStackWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxMainStackWidth.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxMainStackWidth.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxMainStackWidth.FormattingEnabled = true;
            this.comboBoxMainStackWidth.Items.AddRange(new object[] {
            "285",
            "300",
            "320",
            "360",
            "400"});
            this.comboBoxMainStackWidth.Location = new System.Drawing.Point(88, 27);
            this.comboBoxMainStackWidth.Name = "comboBoxMainStackWidth";
            this.comboBoxMainStackWidth.Size = new System.Drawing.Size(60, 23);
            this.comboBoxMainStackWidth.TabIndex = 150;
            // 
            // comboBoxLowerThirdStackWidth
            // 
            this.comboBoxLowerThirdStackWidth.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxLowerThirdStackWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxLowerThirdStackWidth.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxLowerThirdStackWidth.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxLowerThirdStackWidth.FormattingEnabled = true;
            this.comboBoxLowerThirdStackWidth.Items.AddRange(new object[] {
            "285",
            "300",
            "320",
            "360",
            "400"});
            this.comboBoxLowerThirdStackWidth.Location = new System.Drawing.Point(88, 62);
            this.comboBoxLowerThirdStackWidth.Name = "comboBoxLowerThirdStackWidth";
            this.comboBoxLowerThirdStackWidth.Size = new System.Drawing.Size(60, 23);
            this.comboBoxLowerThirdStackWidth.TabIndex = 150;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(227, 27);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(52, 63);
            this.pictureBox3.TabIndex = 195;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBoxDescB
            // 
            this.pictureBoxDescB.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxDescB.Image = global::BrineTra.Properties.Resources.PlusIconB;
            this.pictureBoxDescB.InitialImage = global::BrineTra.Properties.Resources.Gear_icon1;
            this.pictureBoxDescB.Location = new System.Drawing.Point(302, 358);
            this.pictureBoxDescB.Name = "pictureBoxDescB";
            this.pictureBoxDescB.Size = new System.Drawing.Size(25, 22);
            this.pictureBoxDescB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDescB.TabIndex = 192;
            this.pictureBoxDescB.TabStop = false;
            this.pictureBoxDescB.Click += new System.EventHandler(this.pictureBoxDescB_Click);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.labelAIPath);
            this.panel13.Controls.Add(this.labelAIHPath);
            this.panel13.Controls.Add(this.labelTopStackPath);
            this.panel13.Controls.Add(this.labelTopItemPath);
            this.panel13.Controls.Add(this.labelPricePath);
            this.panel13.Controls.Add(this.labelPriceHPath);
            this.panel13.Controls.Add(this.labelL3Path);
            this.panel13.Controls.Add(this.labelSingleL3Path);
            this.panel13.Controls.Add(this.labelItemPath);
            this.panel13.Controls.Add(this.labelIncrement2Path);
            this.panel13.Controls.Add(this.labelIncrement1Path);
            this.panel13.Controls.Add(this.labelBottomMessagePath);
            this.panel13.Controls.Add(this.labelDescBkgrndPath);
            this.panel13.Controls.Add(this.labelFeaturedPath);
            this.panel13.Controls.Add(this.labelDescPath);
            this.panel13.Controls.Add(this.labelTopCrawlPath);
            this.panel13.Controls.Add(this.labelSpecialPath);
            this.panel13.Controls.Add(this.labelCrawlPath);
            this.panel13.Controls.Add(this.labelSpecialHPath);
            this.panel13.Controls.Add(this.labelWebPath);
            this.panel13.Controls.Add(this.labelPhonePath);
            this.panel13.Location = new System.Drawing.Point(608, 445);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(80, 31);
            this.panel13.TabIndex = 152;
            this.panel13.Visible = false;
            // 
            // labelAIPath
            // 
            this.labelAIPath.Location = new System.Drawing.Point(15, 46);
            this.labelAIPath.Name = "labelAIPath";
            this.labelAIPath.Size = new System.Drawing.Size(100, 23);
            this.labelAIPath.TabIndex = 0;
            // 
            // labelAIHPath
            // 
            this.labelAIHPath.Location = new System.Drawing.Point(15, 46);
            this.labelAIHPath.Name = "labelAIHPath";
            this.labelAIHPath.Size = new System.Drawing.Size(100, 23);
            this.labelAIHPath.TabIndex = 0;
            // 
            // CClockSize
            // 
            this.CClockSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CClockSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CClockSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CClockSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CClockSize.FormattingEnabled = true;
            this.CClockSize.Items.AddRange(new object[] {
            "30",
            "35",
            "40",
            "45",
            "50",
            "55",
            "60",
            "65"});
            this.CClockSize.Location = new System.Drawing.Point(510, 287);
            this.CClockSize.Name = "CClockSize";
            this.CClockSize.Size = new System.Drawing.Size(49, 23);
            this.CClockSize.TabIndex = 150;
            this.CClockSize.SelectedIndexChanged += new System.EventHandler(this.CClockSize_SelectedIndexChanged);
            // 
            // pictureBoxDescB2
            // 
            this.pictureBoxDescB2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxDescB2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxDescB2.Image = global::BrineTra.Properties.Resources.PlusIconB;
            this.pictureBoxDescB2.InitialImage = global::BrineTra.Properties.Resources.Gear_icon1;
            this.pictureBoxDescB2.Location = new System.Drawing.Point(525, 1091);
            this.pictureBoxDescB2.Name = "pictureBoxDescB2";
            this.pictureBoxDescB2.Size = new System.Drawing.Size(25, 22);
            this.pictureBoxDescB2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDescB2.TabIndex = 182;
            this.pictureBoxDescB2.TabStop = false;
            this.pictureBoxDescB2.Click += new System.EventHandler(this.pictureBoxDescB_Click);
            // 
            // CAIHSize
            // 
            this.CAIHSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CAIHSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CAIHSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CAIHSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CAIHSize.FormattingEnabled = true;
            this.CAIHSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CAIHSize.Location = new System.Drawing.Point(226, 406);
            this.CAIHSize.Name = "CAIHSize";
            this.CAIHSize.Size = new System.Drawing.Size(49, 23);
            this.CAIHSize.TabIndex = 150;
            this.CAIHSize.SelectedIndexChanged += new System.EventHandler(this.CSPSize_SelectedIndexChanged);
            // 
            // CAISize
            // 
            this.CAISize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CAISize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CAISize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CAISize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CAISize.FormattingEnabled = true;
            this.CAISize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CAISize.Location = new System.Drawing.Point(226, 435);
            this.CAISize.Name = "CAISize";
            this.CAISize.Size = new System.Drawing.Size(49, 23);
            this.CAISize.TabIndex = 150;
            this.CAISize.SelectedIndexChanged += new System.EventHandler(this.CSPSize_SelectedIndexChanged);
            // 
            // CSPSize
            // 
            this.CSPSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CSPSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CSPSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CSPSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CSPSize.FormattingEnabled = true;
            this.CSPSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CSPSize.Location = new System.Drawing.Point(226, 374);
            this.CSPSize.Name = "CSPSize";
            this.CSPSize.Size = new System.Drawing.Size(49, 23);
            this.CSPSize.TabIndex = 150;
            this.CSPSize.SelectedIndexChanged += new System.EventHandler(this.CSPSize_SelectedIndexChanged);
            // 
            // CCrawlSize
            // 
            this.CCrawlSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CCrawlSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CCrawlSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CCrawlSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CCrawlSize.FormattingEnabled = true;
            this.CCrawlSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CCrawlSize.Location = new System.Drawing.Point(510, 249);
            this.CCrawlSize.Name = "CCrawlSize";
            this.CCrawlSize.Size = new System.Drawing.Size(49, 23);
            this.CCrawlSize.TabIndex = 150;
            this.CCrawlSize.SelectedIndexChanged += new System.EventHandler(this.CCrawlSize_SelectedIndexChanged);
            // 
            // CSPHSize
            // 
            this.CSPHSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CSPHSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CSPHSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CSPHSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CSPHSize.FormattingEnabled = true;
            this.CSPHSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CSPHSize.Location = new System.Drawing.Point(226, 345);
            this.CSPHSize.Name = "CSPHSize";
            this.CSPHSize.Size = new System.Drawing.Size(49, 23);
            this.CSPHSize.TabIndex = 150;
            this.CSPHSize.SelectedIndexChanged += new System.EventHandler(this.CSPHSize_SelectedIndexChanged);
            // 
            // CTCSize
            // 
            this.CTCSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CTCSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CTCSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CTCSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CTCSize.FormattingEnabled = true;
            this.CTCSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CTCSize.Location = new System.Drawing.Point(510, 179);
            this.CTCSize.Name = "CTCSize";
            this.CTCSize.Size = new System.Drawing.Size(49, 23);
            this.CTCSize.TabIndex = 150;
            this.CTCSize.SelectedIndexChanged += new System.EventHandler(this.CTCSize_SelectedIndexChanged);
            // 
            // CPSize
            // 
            this.CPSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CPSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CPSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CPSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CPSize.FormattingEnabled = true;
            this.CPSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CPSize.Location = new System.Drawing.Point(226, 290);
            this.CPSize.Name = "CPSize";
            this.CPSize.Size = new System.Drawing.Size(49, 23);
            this.CPSize.TabIndex = 150;
            this.CPSize.SelectedIndexChanged += new System.EventHandler(this.CPSize_SelectedIndexChanged);
            // 
            // CWebSize
            // 
            this.CWebSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CWebSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CWebSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CWebSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CWebSize.FormattingEnabled = true;
            this.CWebSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CWebSize.Location = new System.Drawing.Point(510, 92);
            this.CWebSize.Name = "CWebSize";
            this.CWebSize.Size = new System.Drawing.Size(49, 23);
            this.CWebSize.TabIndex = 150;
            this.CWebSize.SelectedIndexChanged += new System.EventHandler(this.CWebSize_SelectedIndexChanged);
            // 
            // CPHSize
            // 
            this.CPHSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CPHSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CPHSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CPHSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CPHSize.FormattingEnabled = true;
            this.CPHSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CPHSize.Location = new System.Drawing.Point(226, 261);
            this.CPHSize.Name = "CPHSize";
            this.CPHSize.Size = new System.Drawing.Size(49, 23);
            this.CPHSize.TabIndex = 150;
            this.CPHSize.SelectedIndexChanged += new System.EventHandler(this.CPHSize_SelectedIndexChanged);
            // 
            // CPHONSize
            // 
            this.CPHONSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CPHONSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CPHONSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CPHONSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CPHONSize.FormattingEnabled = true;
            this.CPHONSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CPHONSize.Location = new System.Drawing.Point(510, 63);
            this.CPHONSize.Name = "CPHONSize";
            this.CPHONSize.Size = new System.Drawing.Size(49, 23);
            this.CPHONSize.TabIndex = 150;
            this.CPHONSize.SelectedIndexChanged += new System.EventHandler(this.CPHONSize_SelectedIndexChanged);
            // 
            // CLPSize
            // 
            this.CLPSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CLPSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CLPSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CLPSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CLPSize.FormattingEnabled = true;
            this.CLPSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CLPSize.Location = new System.Drawing.Point(226, 229);
            this.CLPSize.Name = "CLPSize";
            this.CLPSize.Size = new System.Drawing.Size(49, 23);
            this.CLPSize.TabIndex = 150;
            this.CLPSize.SelectedIndexChanged += new System.EventHandler(this.CLPSize_SelectedIndexChanged);
            // 
            // CL3Size
            // 
            this.CL3Size.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CL3Size.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CL3Size.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CL3Size.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CL3Size.FormattingEnabled = true;
            this.CL3Size.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CL3Size.Location = new System.Drawing.Point(510, 33);
            this.CL3Size.Name = "CL3Size";
            this.CL3Size.Size = new System.Drawing.Size(49, 23);
            this.CL3Size.TabIndex = 150;
            this.CL3Size.SelectedIndexChanged += new System.EventHandler(this.CL3Size_SelectedIndexChanged);
            // 
            // CLHSize
            // 
            this.CLHSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CLHSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CLHSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CLHSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CLHSize.FormattingEnabled = true;
            this.CLHSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CLHSize.Location = new System.Drawing.Point(226, 199);
            this.CLHSize.Name = "CLHSize";
            this.CLHSize.Size = new System.Drawing.Size(49, 23);
            this.CLHSize.TabIndex = 150;
            this.CLHSize.SelectedIndexChanged += new System.EventHandler(this.CLHSize_SelectedIndexChanged);
            // 
            // CBMSize
            // 
            this.CBMSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CBMSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBMSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CBMSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CBMSize.FormattingEnabled = true;
            this.CBMSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CBMSize.Location = new System.Drawing.Point(226, 530);
            this.CBMSize.Name = "CBMSize";
            this.CBMSize.Size = new System.Drawing.Size(49, 23);
            this.CBMSize.TabIndex = 150;
            this.CBMSize.SelectedIndexChanged += new System.EventHandler(this.CBMSize_SelectedIndexChanged);
            // 
            // CDSize
            // 
            this.CDSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CDSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CDSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CDSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CDSize.FormattingEnabled = true;
            this.CDSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CDSize.Location = new System.Drawing.Point(226, 143);
            this.CDSize.Name = "CDSize";
            this.CDSize.Size = new System.Drawing.Size(49, 23);
            this.CDSize.TabIndex = 150;
            this.CDSize.SelectedIndexChanged += new System.EventHandler(this.CDSize_SelectedIndexChanged);
            // 
            // CINC2Size
            // 
            this.CINC2Size.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CINC2Size.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CINC2Size.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CINC2Size.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CINC2Size.FormattingEnabled = true;
            this.CINC2Size.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CINC2Size.Location = new System.Drawing.Point(226, 493);
            this.CINC2Size.Name = "CINC2Size";
            this.CINC2Size.Size = new System.Drawing.Size(49, 23);
            this.CINC2Size.TabIndex = 150;
            this.CINC2Size.SelectedIndexChanged += new System.EventHandler(this.CINC2Size_SelectedIndexChanged);
            // 
            // CINSize
            // 
            this.CINSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CINSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CINSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CINSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CINSize.FormattingEnabled = true;
            this.CINSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CINSize.Location = new System.Drawing.Point(226, 113);
            this.CINSize.Name = "CINSize";
            this.CINSize.Size = new System.Drawing.Size(49, 23);
            this.CINSize.TabIndex = 150;
            this.CINSize.SelectedIndexChanged += new System.EventHandler(this.CINSize_SelectedIndexChanged);
            // 
            // CINC1Size
            // 
            this.CINC1Size.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CINC1Size.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CINC1Size.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CINC1Size.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CINC1Size.FormattingEnabled = true;
            this.CINC1Size.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CINC1Size.Location = new System.Drawing.Point(226, 464);
            this.CINC1Size.Name = "CINC1Size";
            this.CINC1Size.Size = new System.Drawing.Size(49, 23);
            this.CINC1Size.TabIndex = 150;
            this.CINC1Size.SelectedIndexChanged += new System.EventHandler(this.CINC1Size_SelectedIndexChanged);
            // 
            // CTSSize
            // 
            this.CTSSize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CTSSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CTSSize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CTSSize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CTSSize.FormattingEnabled = true;
            this.CTSSize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CTSSize.Location = new System.Drawing.Point(226, 32);
            this.CTSSize.Name = "CTSSize";
            this.CTSSize.Size = new System.Drawing.Size(49, 23);
            this.CTSSize.TabIndex = 150;
            this.CTSSize.SelectedIndexChanged += new System.EventHandler(this.CTISize_SelectedIndexChanged);
            // 
            // CTISize
            // 
            this.CTISize.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.CTISize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CTISize.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CTISize.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.CTISize.FormattingEnabled = true;
            this.CTISize.Items.AddRange(new object[] {
            "10",
            "20",
            "22.5",
            "25",
            "27.5",
            "30",
            "32.5",
            "35"});
            this.CTISize.Location = new System.Drawing.Point(226, 65);
            this.CTISize.Name = "CTISize";
            this.CTISize.Size = new System.Drawing.Size(49, 23);
            this.CTISize.TabIndex = 150;
            this.CTISize.SelectedIndexChanged += new System.EventHandler(this.CTISize_SelectedIndexChanged);
            // 
            // panelTopCrawlc
            // 
            this.panelTopCrawlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTopCrawlc.Location = new System.Drawing.Point(464, 177);
            this.panelTopCrawlc.Name = "panelTopCrawlc";
            this.panelTopCrawlc.Size = new System.Drawing.Size(23, 23);
            this.panelTopCrawlc.TabIndex = 133;
            this.panelTopCrawlc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelTCc_MouseDoubleClick);
            // 
            // panelCrawlc
            // 
            this.panelCrawlc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCrawlc.Location = new System.Drawing.Point(464, 247);
            this.panelCrawlc.Name = "panelCrawlc";
            this.panelCrawlc.Size = new System.Drawing.Size(23, 23);
            this.panelCrawlc.TabIndex = 133;
            this.panelCrawlc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelCRLc_MouseDoubleClick);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(327, 338);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(226, 17);
            this.label31.TabIndex = 38;
            this.label31.Text = "Dynamic Description Backgrounds list";
            // 
            // panelClockc
            // 
            this.panelClockc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelClockc.Location = new System.Drawing.Point(464, 286);
            this.panelClockc.Name = "panelClockc";
            this.panelClockc.Size = new System.Drawing.Size(23, 23);
            this.panelClockc.TabIndex = 133;
            this.panelClockc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelCLKc_MouseDoubleClick);
            // 
            // panelSingleL3c
            // 
            this.panelSingleL3c.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSingleL3c.Location = new System.Drawing.Point(464, 124);
            this.panelSingleL3c.Name = "panelSingleL3c";
            this.panelSingleL3c.Size = new System.Drawing.Size(23, 23);
            this.panelSingleL3c.TabIndex = 133;
            this.panelSingleL3c.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelSingleL3c_MouseDoubleClick);
            // 
            // panelWebc
            // 
            this.panelWebc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWebc.Location = new System.Drawing.Point(464, 92);
            this.panelWebc.Name = "panelWebc";
            this.panelWebc.Size = new System.Drawing.Size(23, 23);
            this.panelWebc.TabIndex = 133;
            this.panelWebc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelWEBc_MouseDoubleClick);
            // 
            // panelPhonec
            // 
            this.panelPhonec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPhonec.Location = new System.Drawing.Point(464, 62);
            this.panelPhonec.Name = "panelPhonec";
            this.panelPhonec.Size = new System.Drawing.Size(23, 23);
            this.panelPhonec.TabIndex = 133;
            this.panelPhonec.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelPHc_MouseDoubleClick);
            // 
            // panelL3c
            // 
            this.panelL3c.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelL3c.Location = new System.Drawing.Point(464, 33);
            this.panelL3c.Name = "panelL3c";
            this.panelL3c.Size = new System.Drawing.Size(23, 23);
            this.panelL3c.TabIndex = 133;
            this.panelL3c.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelL3c_MouseDoubleClick);
            // 
            // panelBottomMessagec
            // 
            this.panelBottomMessagec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBottomMessagec.Location = new System.Drawing.Point(174, 530);
            this.panelBottomMessagec.Name = "panelBottomMessagec";
            this.panelBottomMessagec.Size = new System.Drawing.Size(23, 23);
            this.panelBottomMessagec.TabIndex = 133;
            this.panelBottomMessagec.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelBotMessc_MouseDoubleClick);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.RadioButtonBottomMessageAlignL);
            this.groupBox4.Controls.Add(this.RadioButtonBottomMessageAlignC);
            this.groupBox4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.groupBox4.Location = new System.Drawing.Point(594, 393);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(94, 48);
            this.groupBox4.TabIndex = 41;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Bot Message";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RadioButtonIncrementAlignL);
            this.groupBox3.Controls.Add(this.RadioButtonIncrementAlignC);
            this.groupBox3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.groupBox3.Location = new System.Drawing.Point(594, 181);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(94, 48);
            this.groupBox3.TabIndex = 41;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Increments 1&2";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RadioButtonDescAlignL);
            this.groupBox2.Controls.Add(this.RadioButtonDescAlignC);
            this.groupBox2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.groupBox2.Location = new System.Drawing.Point(594, 75);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(94, 48);
            this.groupBox2.TabIndex = 41;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Description";
            // 
            // panelIncrement2c
            // 
            this.panelIncrement2c.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelIncrement2c.Location = new System.Drawing.Point(174, 491);
            this.panelIncrement2c.Name = "panelIncrement2c";
            this.panelIncrement2c.Size = new System.Drawing.Size(23, 23);
            this.panelIncrement2c.TabIndex = 133;
            this.panelIncrement2c.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelI2c_MouseDoubleClick);
            // 
            // panelIncrement1c
            // 
            this.panelIncrement1c.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelIncrement1c.Location = new System.Drawing.Point(174, 463);
            this.panelIncrement1c.Name = "panelIncrement1c";
            this.panelIncrement1c.Size = new System.Drawing.Size(23, 23);
            this.panelIncrement1c.TabIndex = 133;
            this.panelIncrement1c.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelI1c_MouseDoubleClick);
            // 
            // panelAddItemHc
            // 
            this.panelAddItemHc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAddItemHc.Location = new System.Drawing.Point(172, 404);
            this.panelAddItemHc.Name = "panelAddItemHc";
            this.panelAddItemHc.Size = new System.Drawing.Size(23, 23);
            this.panelAddItemHc.TabIndex = 133;
            this.panelAddItemHc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelSPc_MouseDoubleClick);
            // 
            // panelAddItemc
            // 
            this.panelAddItemc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAddItemc.Location = new System.Drawing.Point(172, 433);
            this.panelAddItemc.Name = "panelAddItemc";
            this.panelAddItemc.Size = new System.Drawing.Size(23, 23);
            this.panelAddItemc.TabIndex = 133;
            this.panelAddItemc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelSPc_MouseDoubleClick);
            // 
            // panelSpecialc
            // 
            this.panelSpecialc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSpecialc.Location = new System.Drawing.Point(172, 372);
            this.panelSpecialc.Name = "panelSpecialc";
            this.panelSpecialc.Size = new System.Drawing.Size(23, 23);
            this.panelSpecialc.TabIndex = 133;
            this.panelSpecialc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelSPc_MouseDoubleClick);
            // 
            // groupBoxBMAlign
            // 
            this.groupBoxBMAlign.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxBMAlign.Controls.Add(this.RadioButtonAIAlignementL);
            this.groupBoxBMAlign.Controls.Add(this.RadioButtonAIAlignementC);
            this.groupBoxBMAlign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxBMAlign.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxBMAlign.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.groupBoxBMAlign.Location = new System.Drawing.Point(594, 233);
            this.groupBoxBMAlign.Name = "groupBoxBMAlign";
            this.groupBoxBMAlign.Size = new System.Drawing.Size(94, 48);
            this.groupBoxBMAlign.TabIndex = 33;
            this.groupBoxBMAlign.TabStop = false;
            this.groupBoxBMAlign.Text = "Add Item";
            // 
            // panelSpecialHc
            // 
            this.panelSpecialHc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSpecialHc.Location = new System.Drawing.Point(172, 343);
            this.panelSpecialHc.Name = "panelSpecialHc";
            this.panelSpecialHc.Size = new System.Drawing.Size(23, 23);
            this.panelSpecialHc.TabIndex = 133;
            this.panelSpecialHc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelSPHc_MouseDoubleClick);
            // 
            // panelPricec
            // 
            this.panelPricec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPricec.Location = new System.Drawing.Point(172, 288);
            this.panelPricec.Name = "panelPricec";
            this.panelPricec.Size = new System.Drawing.Size(23, 23);
            this.panelPricec.TabIndex = 133;
            this.panelPricec.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelPc_MouseDoubleClick);
            // 
            // panelPriceHc
            // 
            this.panelPriceHc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPriceHc.Location = new System.Drawing.Point(172, 259);
            this.panelPriceHc.Name = "panelPriceHc";
            this.panelPriceHc.Size = new System.Drawing.Size(23, 23);
            this.panelPriceHc.TabIndex = 133;
            this.panelPriceHc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelPRHc_MouseDoubleClick);
            // 
            // panelListc
            // 
            this.panelListc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelListc.Location = new System.Drawing.Point(172, 227);
            this.panelListc.Name = "panelListc";
            this.panelListc.Size = new System.Drawing.Size(23, 23);
            this.panelListc.TabIndex = 133;
            this.panelListc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelLc_MouseDoubleClick);
            // 
            // panelListHc
            // 
            this.panelListHc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelListHc.Location = new System.Drawing.Point(172, 197);
            this.panelListHc.Name = "panelListHc";
            this.panelListHc.Size = new System.Drawing.Size(23, 23);
            this.panelListHc.TabIndex = 133;
            this.panelListHc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelLHc_MouseDoubleClick);
            // 
            // panelTopStackc
            // 
            this.panelTopStackc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTopStackc.Location = new System.Drawing.Point(172, 31);
            this.panelTopStackc.Name = "panelTopStackc";
            this.panelTopStackc.Size = new System.Drawing.Size(23, 22);
            this.panelTopStackc.TabIndex = 33;
            this.panelTopStackc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelTSc_MouseDoubleClick);
            // 
            // panelTopItemc
            // 
            this.panelTopItemc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTopItemc.Location = new System.Drawing.Point(172, 64);
            this.panelTopItemc.Name = "panelTopItemc";
            this.panelTopItemc.Size = new System.Drawing.Size(23, 22);
            this.panelTopItemc.TabIndex = 33;
            this.panelTopItemc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelTIc_MouseDoubleClick);
            // 
            // panelItemAltc
            // 
            this.panelItemAltc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelItemAltc.Location = new System.Drawing.Point(172, 112);
            this.panelItemAltc.Name = "panelItemAltc";
            this.panelItemAltc.Size = new System.Drawing.Size(23, 22);
            this.panelItemAltc.TabIndex = 33;
            this.panelItemAltc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelINAltc_MouseDoubleClick);
            // 
            // label126
            // 
            this.label126.AutoSize = true;
            this.label126.BackColor = System.Drawing.Color.Transparent;
            this.label126.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label126.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.label126.Location = new System.Drawing.Point(223, 13);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(31, 17);
            this.label126.TabIndex = 38;
            this.label126.Text = "Size";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.BackColor = System.Drawing.Color.Transparent;
            this.label66.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label66.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.label66.Location = new System.Drawing.Point(509, 14);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(27, 13);
            this.label66.TabIndex = 38;
            this.label66.Text = "Size";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.BackColor = System.Drawing.Color.Transparent;
            this.label95.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label95.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.label95.Location = new System.Drawing.Point(170, 93);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(20, 17);
            this.label95.TabIndex = 38;
            this.label95.Text = "M";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(159)))), ((int)(((byte)(242)))));
            this.label18.Location = new System.Drawing.Point(199, 93);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(16, 17);
            this.label18.TabIndex = 38;
            this.label18.Text = "C";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(591, 513);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(102, 17);
            this.label12.TabIndex = 130;
            this.label12.Text = "Discount Banner";
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label78.ForeColor = System.Drawing.Color.White;
            this.label78.Location = new System.Drawing.Point(303, 180);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(66, 17);
            this.label78.TabIndex = 130;
            this.label78.Text = "Top Crawl";
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label80.ForeColor = System.Drawing.Color.White;
            this.label80.Location = new System.Drawing.Point(339, 37);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(30, 17);
            this.label80.TabIndex = 129;
            this.label80.Text = "CTA";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(332, 251);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(37, 15);
            this.label11.TabIndex = 127;
            this.label11.Text = "Crawl";
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label91.Location = new System.Drawing.Point(422, 291);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(37, 15);
            this.label91.TabIndex = 127;
            this.label91.Text = "Clock";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(312, 127);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 17);
            this.label10.TabIndex = 127;
            this.label10.Text = "Single L3";
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label81.ForeColor = System.Drawing.Color.White;
            this.label81.Location = new System.Drawing.Point(335, 96);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(34, 17);
            this.label81.TabIndex = 127;
            this.label81.Text = "Web";
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label87.ForeColor = System.Drawing.Color.White;
            this.label87.Location = new System.Drawing.Point(325, 67);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(44, 17);
            this.label87.TabIndex = 128;
            this.label87.Text = "Phone";
            // 
            // pictureBoxL3GR
            // 
            this.pictureBoxL3GR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxL3GR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxL3GR.InitialImage = null;
            this.pictureBoxL3GR.Location = new System.Drawing.Point(375, 33);
            this.pictureBoxL3GR.Name = "pictureBoxL3GR";
            this.pictureBoxL3GR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxL3GR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxL3GR.TabIndex = 126;
            this.pictureBoxL3GR.TabStop = false;
            this.pictureBoxL3GR.DoubleClick += new System.EventHandler(this.BtnLL3Gr_Click);
            // 
            // pictureBoxTopCrawlGR
            // 
            this.pictureBoxTopCrawlGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxTopCrawlGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxTopCrawlGR.InitialImage = null;
            this.pictureBoxTopCrawlGR.Location = new System.Drawing.Point(375, 177);
            this.pictureBoxTopCrawlGR.Name = "pictureBoxTopCrawlGR";
            this.pictureBoxTopCrawlGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxTopCrawlGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTopCrawlGR.TabIndex = 125;
            this.pictureBoxTopCrawlGR.TabStop = false;
            this.pictureBoxTopCrawlGR.DoubleClick += new System.EventHandler(this.BtnTopCrawlGr_Click);
            // 
            // pictureBoxCrawlGR
            // 
            this.pictureBoxCrawlGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxCrawlGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxCrawlGR.InitialImage = null;
            this.pictureBoxCrawlGR.Location = new System.Drawing.Point(375, 247);
            this.pictureBoxCrawlGR.Name = "pictureBoxCrawlGR";
            this.pictureBoxCrawlGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxCrawlGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCrawlGR.TabIndex = 125;
            this.pictureBoxCrawlGR.TabStop = false;
            this.pictureBoxCrawlGR.DoubleClick += new System.EventHandler(this.BtnCrawlGr_Click);
            // 
            // pictureBoxSingleL3GR
            // 
            this.pictureBoxSingleL3GR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxSingleL3GR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxSingleL3GR.InitialImage = null;
            this.pictureBoxSingleL3GR.Location = new System.Drawing.Point(375, 124);
            this.pictureBoxSingleL3GR.Name = "pictureBoxSingleL3GR";
            this.pictureBoxSingleL3GR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxSingleL3GR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSingleL3GR.TabIndex = 123;
            this.pictureBoxSingleL3GR.TabStop = false;
            this.pictureBoxSingleL3GR.DoubleClick += new System.EventHandler(this.BtnSingleL3Gr_Click);
            // 
            // pictureBoxWebGR
            // 
            this.pictureBoxWebGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxWebGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxWebGR.InitialImage = null;
            this.pictureBoxWebGR.Location = new System.Drawing.Point(375, 92);
            this.pictureBoxWebGR.Name = "pictureBoxWebGR";
            this.pictureBoxWebGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxWebGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWebGR.TabIndex = 123;
            this.pictureBoxWebGR.TabStop = false;
            this.pictureBoxWebGR.DoubleClick += new System.EventHandler(this.ButtonWebGr_Click);
            // 
            // pictureBoxPhoneGR
            // 
            this.pictureBoxPhoneGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxPhoneGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPhoneGR.InitialImage = null;
            this.pictureBoxPhoneGR.Location = new System.Drawing.Point(375, 62);
            this.pictureBoxPhoneGR.Name = "pictureBoxPhoneGR";
            this.pictureBoxPhoneGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxPhoneGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPhoneGR.TabIndex = 124;
            this.pictureBoxPhoneGR.TabStop = false;
            this.pictureBoxPhoneGR.DoubleClick += new System.EventHandler(this.BtnPhoneGr_Click);
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label73.ForeColor = System.Drawing.Color.White;
            this.label73.Location = new System.Drawing.Point(39, 466);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(40, 17);
            this.label73.TabIndex = 115;
            this.label73.Text = "Incr 1";
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label97.ForeColor = System.Drawing.Color.White;
            this.label97.Location = new System.Drawing.Point(22, 534);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(57, 17);
            this.label97.TabIndex = 117;
            this.label97.Text = "Bot Msg";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label74.ForeColor = System.Drawing.Color.White;
            this.label74.Location = new System.Drawing.Point(31, 348);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(48, 17);
            this.label74.TabIndex = 116;
            this.label74.Text = "SP Hdr";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label75.ForeColor = System.Drawing.Color.White;
            this.label75.Location = new System.Drawing.Point(33, 493);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(46, 17);
            this.label75.TabIndex = 117;
            this.label75.Text = "Incrs 2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(33, 407);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 17);
            this.label2.TabIndex = 118;
            this.label2.Text = "AI Hdr";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(28, 439);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 17);
            this.label1.TabIndex = 118;
            this.label1.Text = "AI Price";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label76.ForeColor = System.Drawing.Color.White;
            this.label76.Location = new System.Drawing.Point(24, 375);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(54, 17);
            this.label76.TabIndex = 118;
            this.label76.Text = "SP Price";
            // 
            // pictureBoxBottomMessageGR
            // 
            this.pictureBoxBottomMessageGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxBottomMessageGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxBottomMessageGR.InitialImage = null;
            this.pictureBoxBottomMessageGR.Location = new System.Drawing.Point(85, 530);
            this.pictureBoxBottomMessageGR.Name = "pictureBoxBottomMessageGR";
            this.pictureBoxBottomMessageGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxBottomMessageGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxBottomMessageGR.TabIndex = 112;
            this.pictureBoxBottomMessageGR.TabStop = false;
            this.pictureBoxBottomMessageGR.DoubleClick += new System.EventHandler(this.BtnBotMessGr_Click);
            // 
            // pictureBoxIncrement1GR
            // 
            this.pictureBoxIncrement1GR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxIncrement1GR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxIncrement1GR.InitialImage = null;
            this.pictureBoxIncrement1GR.Location = new System.Drawing.Point(85, 462);
            this.pictureBoxIncrement1GR.Name = "pictureBoxIncrement1GR";
            this.pictureBoxIncrement1GR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxIncrement1GR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxIncrement1GR.TabIndex = 111;
            this.pictureBoxIncrement1GR.TabStop = false;
            this.pictureBoxIncrement1GR.DoubleClick += new System.EventHandler(this.BtnInc1Gr_Click);
            // 
            // pictureBoxIncrement2GR
            // 
            this.pictureBoxIncrement2GR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxIncrement2GR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxIncrement2GR.InitialImage = null;
            this.pictureBoxIncrement2GR.Location = new System.Drawing.Point(85, 491);
            this.pictureBoxIncrement2GR.Name = "pictureBoxIncrement2GR";
            this.pictureBoxIncrement2GR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxIncrement2GR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxIncrement2GR.TabIndex = 112;
            this.pictureBoxIncrement2GR.TabStop = false;
            this.pictureBoxIncrement2GR.DoubleClick += new System.EventHandler(this.BtnInc2Gr_Click);
            // 
            // pictureBoxAddItemHGR
            // 
            this.pictureBoxAddItemHGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAddItemHGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxAddItemHGR.InitialImage = null;
            this.pictureBoxAddItemHGR.Location = new System.Drawing.Point(85, 404);
            this.pictureBoxAddItemHGR.Name = "pictureBoxAddItemHGR";
            this.pictureBoxAddItemHGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxAddItemHGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxAddItemHGR.TabIndex = 114;
            this.pictureBoxAddItemHGR.TabStop = false;
            this.pictureBoxAddItemHGR.DoubleClick += new System.EventHandler(this.BtnAddItemHGr_Click);
            // 
            // pictureBoxAddItemGR
            // 
            this.pictureBoxAddItemGR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxAddItemGR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxAddItemGR.InitialImage = null;
            this.pictureBoxAddItemGR.Location = new System.Drawing.Point(85, 433);
            this.pictureBoxAddItemGR.Name = "pictureBoxAddItemGR";
            this.pictureBoxAddItemGR.Size = new System.Drawing.Size(81, 23);
            this.pictureBoxAddItemGR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxAddItemGR.TabIndex = 114;
            this.pictureBoxAddItemGR.TabStop = false;
        }

        #endregion
    }
}
