namespace ItemView
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.labelSCText = new System.Windows.Forms.Label();
            this.labelHCText = new System.Windows.Forms.Label();
            this.labelSCTime = new System.Windows.Forms.Label();
            this.labelHCTime = new System.Windows.Forms.Label();
            this.labelItemNumber_Main = new System.Windows.Forms.Label();
            this.labelSpecialPrice_Main = new System.Windows.Forms.Label();
            this.labelSpecialHeader_Main = new System.Windows.Forms.Label();
            this.labelPrice_Main = new System.Windows.Forms.Label();
            this.labelListPrice_Main = new System.Windows.Forms.Label();
            this.labelListHeader_Main = new System.Windows.Forms.Label();
            this.labelDescription_Main = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer_countdown = new System.Windows.Forms.Timer(this.components);
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelVSKU = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panelSC = new System.Windows.Forms.Panel();
            this.panelHC = new System.Windows.Forms.Panel();
            this.buttonConfig1 = new System.Windows.Forms.Button();
            this.panelTOI = new System.Windows.Forms.Panel();
            this.LabelTOIText = new System.Windows.Forms.Label();
            this.LabelTOITime = new System.Windows.Forms.Label();
            this.MoveBar = new System.Windows.Forms.Panel();
            this.ButtonMin = new System.Windows.Forms.Button();
            this.ButtonMax = new System.Windows.Forms.Button();
            this.ButtonCloseMain = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MWGear = new System.Windows.Forms.PictureBox();
            this.labelComputerName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelSelectNDISource = new System.Windows.Forms.Panel();
            this.treeViewNDISources = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.ButtonPanelNDIClose = new System.Windows.Forms.Button();
            this.labelNDISourcesCount = new System.Windows.Forms.Label();
            this.label112 = new System.Windows.Forms.Label();
            this.labelHeader_Main = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelPO = new System.Windows.Forms.Panel();
            this.labelPOTitle = new System.Windows.Forms.Label();
            this.LabelPOText = new System.Windows.Forms.Label();
            this.LabelPOTime = new System.Windows.Forms.Label();
            this.labelFrameSize = new System.Windows.Forms.Label();
            this.compositePreview1 = new CompositePreviewControl();
            this.panelSC.SuspendLayout();
            this.panelHC.SuspendLayout();
            this.panelTOI.SuspendLayout();
            this.MoveBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MWGear)).BeginInit();
            this.panel1.SuspendLayout();
            this.PanelSelectNDISource.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelPO.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSCText
            // 
            this.labelSCText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSCText.BackColor = System.Drawing.Color.Transparent;
            this.labelSCText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelSCText.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSCText.ForeColor = System.Drawing.Color.White;
            this.labelSCText.Location = new System.Drawing.Point(0, 0);
            this.labelSCText.Name = "labelSCText";
            this.labelSCText.Size = new System.Drawing.Size(454, 38);
            this.labelSCText.TabIndex = 29;
            this.labelSCText.Text = "SHOW CLOCK";
            this.labelSCText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHCText
            // 
            this.labelHCText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHCText.BackColor = System.Drawing.Color.Transparent;
            this.labelHCText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelHCText.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHCText.ForeColor = System.Drawing.Color.White;
            this.labelHCText.Location = new System.Drawing.Point(0, 0);
            this.labelHCText.Name = "labelHCText";
            this.labelHCText.Size = new System.Drawing.Size(454, 38);
            this.labelHCText.TabIndex = 29;
            this.labelHCText.Text = "HOST CLOCK";
            this.labelHCText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelSCTime
            // 
            this.labelSCTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSCTime.BackColor = System.Drawing.Color.Transparent;
            this.labelSCTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelSCTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 68F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSCTime.ForeColor = System.Drawing.Color.White;
            this.labelSCTime.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSCTime.Location = new System.Drawing.Point(0, 30);
            this.labelSCTime.Name = "labelSCTime";
            this.labelSCTime.Size = new System.Drawing.Size(454, 108);
            this.labelSCTime.TabIndex = 0;
            this.labelSCTime.Text = "4:00";
            this.labelSCTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelHCTime
            // 
            this.labelHCTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHCTime.BackColor = System.Drawing.Color.Transparent;
            this.labelHCTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelHCTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 68F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHCTime.ForeColor = System.Drawing.Color.White;
            this.labelHCTime.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelHCTime.Location = new System.Drawing.Point(0, 30);
            this.labelHCTime.Name = "labelHCTime";
            this.labelHCTime.Size = new System.Drawing.Size(454, 108);
            this.labelHCTime.TabIndex = 0;
            this.labelHCTime.Text = "4:00";
            this.labelHCTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelItemNumber_Main
            // 
            this.labelItemNumber_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelItemNumber_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelItemNumber_Main.Font = new System.Drawing.Font("Segoe UI", 46F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelItemNumber_Main.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.labelItemNumber_Main.Location = new System.Drawing.Point(30, 21);
            this.labelItemNumber_Main.Name = "labelItemNumber_Main";
            this.labelItemNumber_Main.Size = new System.Drawing.Size(1124, 80);
            this.labelItemNumber_Main.TabIndex = 1;
            this.labelItemNumber_Main.Text = "123456";
            this.labelItemNumber_Main.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSpecialPrice_Main
            // 
            this.labelSpecialPrice_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSpecialPrice_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelSpecialPrice_Main.Font = new System.Drawing.Font("Microsoft Sans Serif", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpecialPrice_Main.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelSpecialPrice_Main.Location = new System.Drawing.Point(930, 786);
            this.labelSpecialPrice_Main.Name = "labelSpecialPrice_Main";
            this.labelSpecialPrice_Main.Size = new System.Drawing.Size(270, 55);
            this.labelSpecialPrice_Main.TabIndex = 16;
            this.labelSpecialPrice_Main.Text = "...";
            this.labelSpecialPrice_Main.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSpecialHeader_Main
            // 
            this.labelSpecialHeader_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSpecialHeader_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelSpecialHeader_Main.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpecialHeader_Main.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelSpecialHeader_Main.Location = new System.Drawing.Point(930, 746);
            this.labelSpecialHeader_Main.Name = "labelSpecialHeader_Main";
            this.labelSpecialHeader_Main.Size = new System.Drawing.Size(270, 45);
            this.labelSpecialHeader_Main.TabIndex = 15;
            this.labelSpecialHeader_Main.Text = "Special Header";
            this.labelSpecialHeader_Main.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPrice_Main
            // 
            this.labelPrice_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPrice_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelPrice_Main.Font = new System.Drawing.Font("Segoe UI", 108F, System.Drawing.FontStyle.Bold);
            this.labelPrice_Main.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.labelPrice_Main.Location = new System.Drawing.Point(22, 811);
            this.labelPrice_Main.Name = "labelPrice_Main";
            this.labelPrice_Main.Size = new System.Drawing.Size(836, 170);
            this.labelPrice_Main.TabIndex = 14;
            this.labelPrice_Main.Text = "$90000";
            this.labelPrice_Main.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelListPrice_Main
            // 
            this.labelListPrice_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelListPrice_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelListPrice_Main.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelListPrice_Main.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelListPrice_Main.Location = new System.Drawing.Point(930, 893);
            this.labelListPrice_Main.Name = "labelListPrice_Main";
            this.labelListPrice_Main.Size = new System.Drawing.Size(270, 39);
            this.labelListPrice_Main.TabIndex = 12;
            this.labelListPrice_Main.Text = "...";
            this.labelListPrice_Main.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelListHeader_Main
            // 
            this.labelListHeader_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelListHeader_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelListHeader_Main.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelListHeader_Main.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelListHeader_Main.Location = new System.Drawing.Point(930, 858);
            this.labelListHeader_Main.Name = "labelListHeader_Main";
            this.labelListHeader_Main.Size = new System.Drawing.Size(270, 34);
            this.labelListHeader_Main.TabIndex = 11;
            this.labelListHeader_Main.Text = "List";
            this.labelListHeader_Main.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDescription_Main
            // 
            this.labelDescription_Main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDescription_Main.AutoEllipsis = true;
            this.labelDescription_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription_Main.Font = new System.Drawing.Font("Segoe UI", 42F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription_Main.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelDescription_Main.Location = new System.Drawing.Point(30, 120);
            this.labelDescription_Main.Name = "labelDescription_Main";
            this.labelDescription_Main.Size = new System.Drawing.Size(1124, 520);
            this.labelDescription_Main.TabIndex = 10;
            this.labelDescription_Main.Text = "Description";
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelStatus.Location = new System.Drawing.Point(1598, 15);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(154, 23);
            this.labelStatus.TabIndex = 30;
            this.labelStatus.Text = "Idle";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelVSKU
            // 
            this.labelVSKU.BackColor = System.Drawing.Color.Transparent;
            this.labelVSKU.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVSKU.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.labelVSKU.Location = new System.Drawing.Point(382, 14);
            this.labelVSKU.Name = "labelVSKU";
            this.labelVSKU.Size = new System.Drawing.Size(146, 27);
            this.labelVSKU.TabIndex = 1;
            this.labelVSKU.Text = "123456";
            this.labelVSKU.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label9.Location = new System.Drawing.Point(320, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 29);
            this.label9.TabIndex = 11;
            this.label9.Text = "SKU#:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelSC
            // 
            this.panelSC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSC.BackColor = System.Drawing.Color.Transparent;
            this.panelSC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelSC.Controls.Add(this.labelSCText);
            this.panelSC.Controls.Add(this.labelSCTime);
            this.panelSC.Location = new System.Drawing.Point(1445, 196);
            this.panelSC.Name = "panelSC";
            this.panelSC.Size = new System.Drawing.Size(454, 138);
            this.panelSC.TabIndex = 98;
            // 
            // panelHC
            // 
            this.panelHC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHC.BackColor = System.Drawing.Color.Transparent;
            this.panelHC.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelHC.Controls.Add(this.labelHCText);
            this.panelHC.Controls.Add(this.labelHCTime);
            this.panelHC.Location = new System.Drawing.Point(1445, 339);
            this.panelHC.Name = "panelHC";
            this.panelHC.Size = new System.Drawing.Size(454, 138);
            this.panelHC.TabIndex = 99;
            // 
            // buttonConfig1
            // 
            this.buttonConfig1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConfig1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConfig1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonConfig1.Location = new System.Drawing.Point(1758, 15);
            this.buttonConfig1.Name = "buttonConfig1";
            this.buttonConfig1.Size = new System.Drawing.Size(37, 23);
            this.buttonConfig1.TabIndex = 100;
            this.buttonConfig1.Text = "...";
            this.buttonConfig1.UseVisualStyleBackColor = true;
            this.buttonConfig1.Click += new System.EventHandler(this.buttonConfig1_Click);
            // 
            // panelTOI
            // 
            this.panelTOI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTOI.BackColor = System.Drawing.Color.Transparent;
            this.panelTOI.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelTOI.Controls.Add(this.LabelTOIText);
            this.panelTOI.Controls.Add(this.LabelTOITime);
            this.panelTOI.Location = new System.Drawing.Point(1445, 53);
            this.panelTOI.Name = "panelTOI";
            this.panelTOI.Size = new System.Drawing.Size(454, 138);
            this.panelTOI.TabIndex = 99;
            // 
            // LabelTOIText
            // 
            this.LabelTOIText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelTOIText.BackColor = System.Drawing.Color.Transparent;
            this.LabelTOIText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LabelTOIText.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelTOIText.ForeColor = System.Drawing.Color.White;
            this.LabelTOIText.Location = new System.Drawing.Point(0, 0);
            this.LabelTOIText.Name = "LabelTOIText";
            this.LabelTOIText.Size = new System.Drawing.Size(454, 38);
            this.LabelTOIText.TabIndex = 29;
            this.LabelTOIText.Text = "TIME ON ITEM";
            this.LabelTOIText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelTOITime
            // 
            this.LabelTOITime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelTOITime.BackColor = System.Drawing.Color.Transparent;
            this.LabelTOITime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LabelTOITime.Font = new System.Drawing.Font("Microsoft Sans Serif", 68F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelTOITime.ForeColor = System.Drawing.Color.White;
            this.LabelTOITime.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LabelTOITime.Location = new System.Drawing.Point(0, 30);
            this.LabelTOITime.Name = "LabelTOITime";
            this.LabelTOITime.Size = new System.Drawing.Size(454, 108);
            this.LabelTOITime.TabIndex = 0;
            this.LabelTOITime.Text = "4:00";
            this.LabelTOITime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MoveBar
            // 
            this.MoveBar.Controls.Add(this.ButtonMin);
            this.MoveBar.Controls.Add(this.ButtonMax);
            this.MoveBar.Controls.Add(this.ButtonCloseMain);
            this.MoveBar.Controls.Add(this.pictureBox1);
            this.MoveBar.Controls.Add(this.labelStatus);
            this.MoveBar.Controls.Add(this.buttonConfig1);
            this.MoveBar.Controls.Add(this.label5);
            this.MoveBar.Controls.Add(this.label9);
            this.MoveBar.Controls.Add(this.labelVSKU);
            this.MoveBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.MoveBar.Location = new System.Drawing.Point(0, 0);
            this.MoveBar.Name = "MoveBar";
            this.MoveBar.Size = new System.Drawing.Size(1910, 50);
            this.MoveBar.TabIndex = 101;
            this.MoveBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseDown);
            this.MoveBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseMove);
            // 
            // ButtonMin
            // 
            this.ButtonMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonMin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonMin.Location = new System.Drawing.Point(1802, 15);
            this.ButtonMin.Name = "ButtonMin";
            this.ButtonMin.Size = new System.Drawing.Size(28, 23);
            this.ButtonMin.TabIndex = 101;
            this.ButtonMin.Text = "-";
            this.ButtonMin.UseVisualStyleBackColor = true;
            this.ButtonMin.Click += new System.EventHandler(this.ButtonMin_Click);
            // 
            // ButtonMax
            // 
            this.ButtonMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonMax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonMax.Location = new System.Drawing.Point(1835, 15);
            this.ButtonMax.Name = "ButtonMax";
            this.ButtonMax.Size = new System.Drawing.Size(28, 23);
            this.ButtonMax.TabIndex = 101;
            this.ButtonMax.Text = "O";
            this.ButtonMax.UseVisualStyleBackColor = true;
            this.ButtonMax.Click += new System.EventHandler(this.ButtonMax_Click);
            // 
            // ButtonCloseMain
            // 
            this.ButtonCloseMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCloseMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCloseMain.Location = new System.Drawing.Point(1869, 15);
            this.ButtonCloseMain.Name = "ButtonCloseMain";
            this.ButtonCloseMain.Size = new System.Drawing.Size(28, 23);
            this.ButtonCloseMain.TabIndex = 101;
            this.ButtonCloseMain.Text = "X";
            this.ButtonCloseMain.UseVisualStyleBackColor = true;
            this.ButtonCloseMain.Click += new System.EventHandler(this.ButtonCloseMain_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 38);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label5.Location = new System.Drawing.Point(75, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(216, 29);
            this.label5.TabIndex = 11;
            this.label5.Text = "QUARILIX ITEM VIEWER";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MWGear
            // 
            this.MWGear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MWGear.BackColor = System.Drawing.Color.Transparent;
            this.MWGear.Image = ((System.Drawing.Image)(resources.GetObject("MWGear.Image")));
            this.MWGear.Location = new System.Drawing.Point(605, 370);
            this.MWGear.Name = "MWGear";
            this.MWGear.Size = new System.Drawing.Size(36, 31);
            this.MWGear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.MWGear.TabIndex = 183;
            this.MWGear.TabStop = false;
            this.MWGear.Click += new System.EventHandler(this.MWGear_Click);
            // 
            // labelComputerName
            // 
            this.labelComputerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComputerName.Location = new System.Drawing.Point(3, 370);
            this.labelComputerName.Name = "labelComputerName";
            this.labelComputerName.Size = new System.Drawing.Size(403, 23);
            this.labelComputerName.TabIndex = 184;
            this.labelComputerName.Text = "Source";
            this.labelComputerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.compositePreview1);
            this.panel1.Controls.Add(this.MWGear);
            this.panel1.Controls.Add(this.labelComputerName);
            this.panel1.Location = new System.Drawing.Point(1252, 648);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(648, 406);
            this.panel1.TabIndex = 185;
            // 
            // PanelSelectNDISource
            // 
            this.PanelSelectNDISource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelSelectNDISource.Controls.Add(this.treeViewNDISources);
            this.PanelSelectNDISource.Controls.Add(this.button1);
            this.PanelSelectNDISource.Controls.Add(this.ButtonPanelNDIClose);
            this.PanelSelectNDISource.Controls.Add(this.labelNDISourcesCount);
            this.PanelSelectNDISource.Controls.Add(this.label112);
            this.PanelSelectNDISource.Location = new System.Drawing.Point(926, 788);
            this.PanelSelectNDISource.Name = "PanelSelectNDISource";
            this.PanelSelectNDISource.Size = new System.Drawing.Size(311, 248);
            this.PanelSelectNDISource.TabIndex = 186;
            this.PanelSelectNDISource.Visible = false;
            // 
            // treeViewNDISources
            // 
            this.treeViewNDISources.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.treeViewNDISources.ForeColor = System.Drawing.Color.White;
            this.treeViewNDISources.LineColor = System.Drawing.Color.White;
            this.treeViewNDISources.Location = new System.Drawing.Point(14, 35);
            this.treeViewNDISources.Name = "treeViewNDISources";
            this.treeViewNDISources.Size = new System.Drawing.Size(283, 171);
            this.treeViewNDISources.TabIndex = 3;
            this.treeViewNDISources.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewNDISources_AfterSelect);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(14, 212);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(60, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Refresh";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ButtonPanelNDIClose
            // 
            this.ButtonPanelNDIClose.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonPanelNDIClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonPanelNDIClose.Location = new System.Drawing.Point(248, 212);
            this.ButtonPanelNDIClose.Name = "ButtonPanelNDIClose";
            this.ButtonPanelNDIClose.Size = new System.Drawing.Size(49, 23);
            this.ButtonPanelNDIClose.TabIndex = 2;
            this.ButtonPanelNDIClose.Text = "Close";
            this.ButtonPanelNDIClose.UseVisualStyleBackColor = false;
            this.ButtonPanelNDIClose.Click += new System.EventHandler(this.ButtonPanelNDIClose_Click);
            // 
            // labelNDISourcesCount
            // 
            this.labelNDISourcesCount.AutoSize = true;
            this.labelNDISourcesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNDISourcesCount.Location = new System.Drawing.Point(161, 10);
            this.labelNDISourcesCount.Name = "labelNDISourcesCount";
            this.labelNDISourcesCount.Size = new System.Drawing.Size(21, 16);
            this.labelNDISourcesCount.TabIndex = 0;
            this.labelNDISourcesCount.Text = "##";
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label112.Location = new System.Drawing.Point(11, 10);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(141, 16);
            this.label112.TabIndex = 0;
            this.label112.Text = "Network NDI Sources: ";
            // 
            // labelHeader_Main
            // 
            this.labelHeader_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelHeader_Main.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader_Main.Font = new System.Drawing.Font("Segoe UI Semibold", 22F);
            this.labelHeader_Main.ForeColor = System.Drawing.Color.Gainsboro;
            this.labelHeader_Main.Location = new System.Drawing.Point(22, 737);
            this.labelHeader_Main.Name = "labelHeader_Main";
            this.labelHeader_Main.Size = new System.Drawing.Size(836, 42);
            this.labelHeader_Main.TabIndex = 16;
            this.labelHeader_Main.Text = "USD";
            this.labelHeader_Main.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(45)))));
            this.panel2.Controls.Add(this.labelHeader_Main);
            this.panel2.Controls.Add(this.labelListHeader_Main);
            this.panel2.Controls.Add(this.labelListPrice_Main);
            this.panel2.Controls.Add(this.labelSpecialHeader_Main);
            this.panel2.Controls.Add(this.labelSpecialPrice_Main);
            this.panel2.Controls.Add(this.labelDescription_Main);
            this.panel2.Controls.Add(this.labelItemNumber_Main);
            this.panel2.Controls.Add(this.labelFrameSize);
            this.panel2.Controls.Add(this.labelPrice_Main);
            this.panel2.Location = new System.Drawing.Point(24, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1200, 992);
            this.panel2.TabIndex = 187;
            // 
            // panelPO
            // 
            this.panelPO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPO.BackColor = System.Drawing.Color.Transparent;
            this.panelPO.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelPO.Controls.Add(this.labelPOTitle);
            this.panelPO.Controls.Add(this.LabelPOText);
            this.panelPO.Controls.Add(this.LabelPOTime);
            this.panelPO.Location = new System.Drawing.Point(1445, 473);
            this.panelPO.Name = "panelPO";
            this.panelPO.Size = new System.Drawing.Size(454, 138);
            this.panelPO.TabIndex = 99;
            // 
            // labelPOTitle
            // 
            this.labelPOTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPOTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelPOTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelPOTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPOTitle.ForeColor = System.Drawing.Color.White;
            this.labelPOTitle.Location = new System.Drawing.Point(8, 111);
            this.labelPOTitle.Name = "labelPOTitle";
            this.labelPOTitle.Size = new System.Drawing.Size(438, 25);
            this.labelPOTitle.TabIndex = 29;
            this.labelPOTitle.Text = "PLAYOUT TITLE";
            this.labelPOTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelPOText
            // 
            this.LabelPOText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelPOText.BackColor = System.Drawing.Color.Transparent;
            this.LabelPOText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LabelPOText.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelPOText.ForeColor = System.Drawing.Color.White;
            this.LabelPOText.Location = new System.Drawing.Point(0, 0);
            this.LabelPOText.Name = "LabelPOText";
            this.LabelPOText.Size = new System.Drawing.Size(454, 38);
            this.LabelPOText.TabIndex = 29;
            this.LabelPOText.Text = "PLAYOUT CLOCK";
            this.LabelPOText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelPOTime
            // 
            this.LabelPOTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelPOTime.BackColor = System.Drawing.Color.Transparent;
            this.LabelPOTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LabelPOTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 60F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelPOTime.ForeColor = System.Drawing.Color.White;
            this.LabelPOTime.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LabelPOTime.Location = new System.Drawing.Point(0, 26);
            this.LabelPOTime.Name = "LabelPOTime";
            this.LabelPOTime.Size = new System.Drawing.Size(454, 88);
            this.LabelPOTime.TabIndex = 0;
            this.LabelPOTime.Text = "4:00";
            this.LabelPOTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelFrameSize
            // 
            this.labelFrameSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFrameSize.BackColor = System.Drawing.Color.Transparent;
            this.labelFrameSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 34F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFrameSize.ForeColor = System.Drawing.Color.White;
            this.labelFrameSize.Location = new System.Drawing.Point(790, 502);
            this.labelFrameSize.Name = "labelFrameSize";
            this.labelFrameSize.Size = new System.Drawing.Size(407, 64);
            this.labelFrameSize.TabIndex = 0;
            this.labelFrameSize.Text = "FRAME SIZE";
            this.labelFrameSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // compositePreview1
            // 
            this.compositePreview1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.compositePreview1.BackColor = System.Drawing.Color.Black;
            this.compositePreview1.Location = new System.Drawing.Point(2, 1);
            this.compositePreview1.Name = "compositePreview1";
            this.compositePreview1.Size = new System.Drawing.Size(642, 365);
            this.compositePreview1.TabIndex = 102;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(30)))));
            this.ClientSize = new System.Drawing.Size(1910, 1070);
            this.Controls.Add(this.PanelSelectNDISource);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MoveBar);
            this.Controls.Add(this.panelTOI);
            this.Controls.Add(this.panelPO);
            this.Controls.Add(this.panelHC);
            this.Controls.Add(this.panelSC);
            this.Controls.Add(this.panel2);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUARILIX Item View";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panelSC.ResumeLayout(false);
            this.panelHC.ResumeLayout(false);
            this.panelTOI.ResumeLayout(false);
            this.MoveBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MWGear)).EndInit();
            this.panel1.ResumeLayout(false);
            this.PanelSelectNDISource.ResumeLayout(false);
            this.PanelSelectNDISource.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panelPO.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label labelHCTime;
        private System.Windows.Forms.Label labelHCText;
        private System.Windows.Forms.Label labelSCText;
        private System.Windows.Forms.Label labelSCTime;
        private System.Windows.Forms.Label labelItemNumber_Main;
        private System.Windows.Forms.Label labelSpecialPrice_Main;
        private System.Windows.Forms.Label labelSpecialHeader_Main;
        private System.Windows.Forms.Label labelPrice_Main;
        private System.Windows.Forms.Label labelListPrice_Main;
        private System.Windows.Forms.Label labelListHeader_Main;
        private System.Windows.Forms.Label labelDescription_Main;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer_countdown;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelVSKU;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panelSC;
        private System.Windows.Forms.Panel panelHC;
        private System.Windows.Forms.Button buttonConfig1;
        private System.Windows.Forms.Panel panelTOI;
        private System.Windows.Forms.Label LabelTOIText;
        private System.Windows.Forms.Label LabelTOITime;
        private System.Windows.Forms.Panel MoveBar;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button ButtonCloseMain;
        private System.Windows.Forms.Button ButtonMin;
        private System.Windows.Forms.Button ButtonMax;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox MWGear;
        public System.Windows.Forms.Label labelComputerName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PanelSelectNDISource;
        private System.Windows.Forms.TreeView treeViewNDISources;
        private System.Windows.Forms.Button ButtonPanelNDIClose;
        private System.Windows.Forms.Label labelNDISourcesCount;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label labelHeader_Main;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panelPO;
        private System.Windows.Forms.Label LabelPOText;
        private System.Windows.Forms.Label LabelPOTime;
        private System.Windows.Forms.Label labelPOTitle;
        private CompositePreviewControl compositePreview1;
        private System.Windows.Forms.Label labelFrameSize;
    }
}
