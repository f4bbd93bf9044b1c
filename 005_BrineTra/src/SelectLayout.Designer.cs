using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace BrineTra

{


    partial class SelectLayout

    {

        // Declare the SplitContainer control
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonMenuExit;
        private System.Windows.Forms.Button buttonMenuHelp;
        private System.Windows.Forms.Button buttonMenuConfig;
        private System.Windows.Forms.Button buttonMenuOpen;
        private System.Windows.Forms.Button buttonMenuNew;
        private System.Windows.Forms.Panel panelNewSession;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCreateNew;
        private System.Windows.Forms.TextBox textBoxSessionName;
        private System.Windows.Forms.Panel panelOpenSession;
        private System.Windows.Forms.Panel panelSessionList;
        private System.Windows.Forms.Panel panelSessionDetails;
        private System.Windows.Forms.Label labelDetailName;
        private System.Windows.Forms.Label labelDetailLocation;
        private System.Windows.Forms.Label labelDetailCounts;
        private System.Windows.Forms.Button buttonStartSession;
        private System.Windows.Forms.Label labelLoad;
        private System.Windows.Forms.Label MoveBar;
        private Panel panelAdmin;
        private Label label3;
        private Button ButtonManageSession;
        private Button buttonReadLogs;
        private GroupBox groupBoxFormat;
        private RadioButton radioFormat16x9;
        private RadioButton radioFormat4x3;
        private RadioButton radioFormat9x16;
        private Panel panelFooter;
        private PictureBox pictureBox1;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()

        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLayout));
            panelFooter = new Panel();
            labelLoad = new Label();
            buttonStartSession = new Button();
            splitContainer1 = new SplitContainer();
            labelVersion = new Label();
            pictureBox1 = new PictureBox();
            labelDescription = new Label();
            pictureBoxLogo = new PictureBox();
            buttonMenuExit = new Button();
            buttonMenuHelp = new Button();
            buttonMenuConfig = new Button();
            buttonMenuOpen = new Button();
            buttonMenuNew = new Button();
            panelOpenSession = new Panel();
            panelSessionList = new Panel();
            panelSessionDetails = new Panel();
            labelDetailName = new Label();
            labelDetailLocation = new Label();
            labelDetailCounts = new Label();
            MoveBar = new Label();
            panelAdmin = new Panel();
            label3 = new Label();
            ButtonManageSession = new Button();
            buttonReadLogs = new Button();
            panelNewSession = new Panel();
            label4 = new Label();
            label1 = new Label();
            buttonCreateNew = new Button();
            textBoxSessionName = new TextBox();
            groupBoxFormat = new GroupBox();
            radioFormat9x16 = new RadioButton();
            radioFormat4x3 = new RadioButton();
            radioFormat16x9 = new RadioButton();
            panelFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            panelOpenSession.SuspendLayout();
            panelSessionDetails.SuspendLayout();
            panelAdmin.SuspendLayout();
            panelNewSession.SuspendLayout();
            groupBoxFormat.SuspendLayout();
            SuspendLayout();

            // panelFooter
            panelFooter.BackColor = Color.FromArgb(45, 45, 48);
            panelFooter.Controls.Add(labelLoad);
            panelFooter.Controls.Add(buttonStartSession);
            panelFooter.Dock = DockStyle.Bottom;
            panelFooter.Location = new Point(0, 724);
            panelFooter.Name = "panelFooter";
            panelFooter.Size = new Size(811, 80);
            panelFooter.TabIndex = 21;

            // labelLoad
            labelLoad.AutoSize = true;
            labelLoad.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            labelLoad.ForeColor = Color.White;
            labelLoad.Location = new Point(20, 30);
            labelLoad.Name = "labelLoad";
            labelLoad.Size = new Size(100, 25);
            labelLoad.TabIndex = 30;
            labelLoad.Text = "Loading...";

            // buttonStartSession
            buttonStartSession.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonStartSession.BackColor = Color.FromArgb(48, 159, 242);
            buttonStartSession.FlatAppearance.BorderSize = 0;
            buttonStartSession.FlatStyle = FlatStyle.Flat;
            buttonStartSession.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            buttonStartSession.ForeColor = Color.Black;
            buttonStartSession.Location = new Point(620, 20);
            buttonStartSession.Name = "buttonStartSession";
            buttonStartSession.Size = new Size(200, 45);
            buttonStartSession.TabIndex = 3;
            buttonStartSession.Text = "Start Live Production";
            buttonStartSession.UseVisualStyleBackColor = false;
            buttonStartSession.Click += ButtonStartSession_Click;

            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.BackColor = Color.FromArgb(30, 30, 45);
            splitContainer1.Panel1.Controls.Add(labelVersion);
            splitContainer1.Panel1.Controls.Add(pictureBox1);
            splitContainer1.Panel1.Controls.Add(labelDescription);
            splitContainer1.Panel1.Controls.Add(pictureBoxLogo);
            splitContainer1.Panel1.Controls.Add(buttonMenuExit);
            splitContainer1.Panel1.Controls.Add(buttonMenuHelp);
            splitContainer1.Panel1.Controls.Add(buttonMenuConfig);
            splitContainer1.Panel1.Controls.Add(buttonMenuOpen);
            splitContainer1.Panel1.Controls.Add(buttonMenuNew);
            splitContainer1.Panel1.Paint += SplitContainer1_Panel1_Paint;
            splitContainer1.Panel2.BackColor = Color.FromArgb(28, 28, 30);
            splitContainer1.Panel2.Controls.Add(panelOpenSession);
            splitContainer1.Panel2.Controls.Add(panelAdmin);
            splitContainer1.Panel2.Controls.Add(panelNewSession);
            splitContainer1.Size = new Size(1422, 900);
            splitContainer1.SplitterDistance = 538;
            splitContainer1.TabIndex = 0;
            // labelVersion
            labelVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelVersion.AutoSize = true;
            labelVersion.BackColor = Color.Transparent;
            labelVersion.ForeColor = Color.Gray;
            labelVersion.Location = new Point(12, 878);
            labelVersion.Name = "labelVersion";
            labelVersion.Size = new Size(64, 13);
            labelVersion.TabIndex = 27;
            labelVersion.Text = "labelVersion";
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Image = Properties.Resources.logo_NDI_banner_1;
            pictureBox1.Location = new Point(425, 832);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(100, 56);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 24;
            pictureBox1.TabStop = false;
            // labelDescription
            labelDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDescription.BackColor = Color.Transparent;
            labelDescription.ForeColor = Color.Silver;
            labelDescription.Location = new Point(12, 220);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(401, 40);
            labelDescription.TabIndex = 26;
            labelDescription.Text = "The most complete production system on the planet";
            labelDescription.TextAlign = ContentAlignment.TopCenter;
            // pictureBoxLogo
            pictureBoxLogo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pictureBoxLogo.BackColor = Color.Transparent;
            pictureBoxLogo.Image = ((Image)resources.GetObject("pictureBoxLogo.Image"));
            pictureBoxLogo.Location = new Point(15, 20);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(313, 197);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxLogo.TabIndex = 19;
            pictureBoxLogo.TabStop = false;
            // buttonMenuExit
            buttonMenuExit.BackColor = Color.Transparent;
            buttonMenuExit.FlatAppearance.BorderSize = 0;
            buttonMenuExit.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonMenuExit.FlatStyle = FlatStyle.Flat;
            buttonMenuExit.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonMenuExit.ForeColor = Color.White;
            buttonMenuExit.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuExit.Location = new Point(60, 559);
            buttonMenuExit.Name = "buttonMenuExit";
            buttonMenuExit.Size = new Size(330, 60);
            buttonMenuExit.TabIndex = 5;
            buttonMenuExit.Text = "       Exit Application";
            buttonMenuExit.TextAlign = ContentAlignment.MiddleLeft;
            buttonMenuExit.UseVisualStyleBackColor = false;
            buttonMenuExit.Click += ButtonExit_Click;
            // buttonMenuHelp
            buttonMenuHelp.BackColor = Color.Transparent;
            buttonMenuHelp.FlatAppearance.BorderSize = 0;
            buttonMenuHelp.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonMenuHelp.FlatStyle = FlatStyle.Flat;
            buttonMenuHelp.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonMenuHelp.ForeColor = Color.White;
            buttonMenuHelp.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuHelp.Location = new Point(60, 489);
            buttonMenuHelp.Name = "buttonMenuHelp";
            buttonMenuHelp.Size = new Size(330, 60);
            buttonMenuHelp.TabIndex = 4;
            buttonMenuHelp.Text = "       Help";
            buttonMenuHelp.TextAlign = ContentAlignment.MiddleLeft;
            buttonMenuHelp.UseVisualStyleBackColor = false;
            // buttonMenuConfig
            buttonMenuConfig.BackColor = Color.Transparent;
            buttonMenuConfig.FlatAppearance.BorderSize = 0;
            buttonMenuConfig.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonMenuConfig.FlatStyle = FlatStyle.Flat;
            buttonMenuConfig.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonMenuConfig.ForeColor = Color.White;
            buttonMenuConfig.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuConfig.Location = new Point(60, 419);
            buttonMenuConfig.Name = "buttonMenuConfig";
            buttonMenuConfig.Size = new Size(330, 60);
            buttonMenuConfig.TabIndex = 3;
            buttonMenuConfig.Text = "       Configuration";
            buttonMenuConfig.TextAlign = ContentAlignment.MiddleLeft;
            buttonMenuConfig.UseVisualStyleBackColor = false;
            // buttonMenuOpen
            buttonMenuOpen.BackColor = Color.Transparent;
            buttonMenuOpen.FlatAppearance.BorderSize = 0;
            buttonMenuOpen.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonMenuOpen.FlatStyle = FlatStyle.Flat;
            buttonMenuOpen.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonMenuOpen.ForeColor = Color.White;
            buttonMenuOpen.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuOpen.Location = new Point(60, 283);
            buttonMenuOpen.Name = "buttonMenuOpen";
            buttonMenuOpen.Size = new Size(330, 60);
            buttonMenuOpen.TabIndex = 0;
            buttonMenuOpen.Text = "       Open Session";
            buttonMenuOpen.TextAlign = ContentAlignment.MiddleLeft;
            buttonMenuOpen.UseVisualStyleBackColor = false;
            buttonMenuOpen.Click += ButtonGetOpenSession_Click;
            // buttonMenuNew
            buttonMenuNew.BackColor = Color.Transparent;
            buttonMenuNew.FlatAppearance.BorderSize = 0;
            buttonMenuNew.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonMenuNew.FlatStyle = FlatStyle.Flat;
            buttonMenuNew.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            buttonMenuNew.ForeColor = Color.White;
            buttonMenuNew.ImageAlign = ContentAlignment.MiddleLeft;
            buttonMenuNew.Location = new Point(60, 353);
            buttonMenuNew.Name = "buttonMenuNew";
            buttonMenuNew.Size = new Size(330, 60);
            buttonMenuNew.TabIndex = 1;
            buttonMenuNew.Text = "       Create Session";
            buttonMenuNew.TextAlign = ContentAlignment.MiddleLeft;
            buttonMenuNew.UseVisualStyleBackColor = false;
            buttonMenuNew.Click += ButtonGetNewSession_Click;
            // 
            // panelOpenSession
            // 
            panelOpenSession.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelOpenSession.BackColor = Color.FromArgb(40, 40, 40);
            panelOpenSession.Controls.Add(panelSessionList);
            panelOpenSession.Controls.Add(panelSessionDetails);
            panelOpenSession.Controls.Add(MoveBar);
            panelOpenSession.Controls.Add(panelFooter);
            panelOpenSession.Location = new Point(40, 60);
            panelOpenSession.Name = "panelOpenSession";
            panelOpenSession.Size = new Size(811, 804);
            panelOpenSession.TabIndex = 20;
            // 
            // panelSessionList
            // 
            panelSessionList.AutoScroll = true;
            panelSessionList.Dock = DockStyle.Fill;
            panelSessionList.Location = new Point(0, 27);
            panelSessionList.Name = "panelSessionList";
            panelSessionList.Size = new Size(811, 342);
            panelSessionList.TabIndex = 1;
            // 
            // panelSessionDetails
            // 
            panelSessionDetails.BackColor = Color.FromArgb(50, 50, 55);
            panelSessionDetails.Controls.Add(labelDetailName);
            panelSessionDetails.Controls.Add(labelDetailLocation);
            panelSessionDetails.Controls.Add(labelDetailCounts);
            panelSessionDetails.Dock = DockStyle.Bottom;
            panelSessionDetails.Location = new Point(0, 369);
            panelSessionDetails.Name = "panelSessionDetails";
            panelSessionDetails.Size = new Size(811, 355);
            panelSessionDetails.TabIndex = 2;
            // 
            // labelDetailName
            // 
            labelDetailName.AutoSize = true;
            labelDetailName.Font = new Font("Segoe UI", 14F, FontStyle.Bold);
            labelDetailName.ForeColor = Color.White;
            labelDetailName.Location = new Point(20, 15);
            labelDetailName.Name = "labelDetailName";
            labelDetailName.Size = new Size(135, 25);
            labelDetailName.TabIndex = 0;
            labelDetailName.Text = "Session Name";
            // 
            // labelDetailLocation
            // 
            labelDetailLocation.AutoSize = true;
            labelDetailLocation.Font = new Font("Segoe UI", 10F);
            labelDetailLocation.ForeColor = Color.LightGray;
            labelDetailLocation.Location = new Point(22, 45);
            labelDetailLocation.Name = "labelDetailLocation";
            labelDetailLocation.Size = new Size(77, 19);
            labelDetailLocation.TabIndex = 1;
            labelDetailLocation.Text = "Location: ...";
            // 
            // labelDetailCounts
            // 
            labelDetailCounts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelDetailCounts.Font = new Font("Segoe UI", 10F);
            labelDetailCounts.ForeColor = Color.Silver;
            labelDetailCounts.Location = new Point(22, 75);
            labelDetailCounts.Name = "labelDetailCounts";
            labelDetailCounts.Size = new Size(790, 252);
            labelDetailCounts.TabIndex = 2;
            // 
            // MoveBar
            // 
            MoveBar.BackColor = Color.FromArgb(30, 30, 45);
            MoveBar.Dock = DockStyle.Top;
            MoveBar.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            MoveBar.ForeColor = Color.White;
            MoveBar.Location = new Point(0, 0);
            MoveBar.Name = "MoveBar";
            MoveBar.Size = new Size(811, 27);
            MoveBar.TabIndex = 18;
            MoveBar.Text = "Select a Session";
            MoveBar.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelAdmin
            // 
            panelAdmin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelAdmin.BackColor = Color.FromArgb(45, 45, 48);
            panelAdmin.Controls.Add(label3);
            panelAdmin.Controls.Add(ButtonManageSession);
            panelAdmin.Controls.Add(buttonReadLogs);
            panelAdmin.Location = new Point(40, 60);
            panelAdmin.Name = "panelAdmin";
            panelAdmin.Size = new Size(811, 804);
            panelAdmin.TabIndex = 28;
            panelAdmin.Visible = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.White;
            label3.Location = new Point(0, 0);
            label3.Name = "label3";
            label3.Size = new Size(145, 25);
            label3.TabIndex = 1;
            label3.Text = "Administration";
            // 
            // ButtonManageSession
            // 
            ButtonManageSession.BackColor = Color.FromArgb(48, 159, 242);
            ButtonManageSession.FlatAppearance.BorderSize = 0;
            ButtonManageSession.FlatAppearance.MouseDownBackColor = Color.FromArgb(37, 122, 186);
            ButtonManageSession.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            ButtonManageSession.FlatStyle = FlatStyle.Flat;
            ButtonManageSession.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            ButtonManageSession.ForeColor = Color.Black;
            ButtonManageSession.Location = new Point(107, 137);
            ButtonManageSession.Name = "ButtonManageSession";
            ButtonManageSession.Size = new Size(191, 35);
            ButtonManageSession.TabIndex = 0;
            ButtonManageSession.Text = "Manage Sessions";
            ButtonManageSession.UseVisualStyleBackColor = false;
            ButtonManageSession.Click += ButtonManageSessions_Click;
            // 
            // buttonReadLogs
            // 
            buttonReadLogs.BackColor = Color.FromArgb(48, 159, 242);
            buttonReadLogs.FlatAppearance.BorderSize = 0;
            buttonReadLogs.FlatAppearance.MouseDownBackColor = Color.FromArgb(37, 122, 186);
            buttonReadLogs.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonReadLogs.FlatStyle = FlatStyle.Flat;
            buttonReadLogs.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonReadLogs.ForeColor = Color.Black;
            buttonReadLogs.Location = new Point(107, 84);
            buttonReadLogs.Name = "buttonReadLogs";
            buttonReadLogs.Size = new Size(191, 35);
            buttonReadLogs.TabIndex = 0;
            buttonReadLogs.Text = "Read Logs";
            buttonReadLogs.UseVisualStyleBackColor = false;
            buttonReadLogs.Click += ButtonReadLogs_Click;
            // 
            // panelNewSession
            // 
            panelNewSession.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelNewSession.BackColor = Color.FromArgb(45, 45, 48);
            panelNewSession.Controls.Add(label4);
            panelNewSession.Controls.Add(label1);
            panelNewSession.Controls.Add(buttonCreateNew);
            panelNewSession.Controls.Add(textBoxSessionName);
            panelNewSession.Controls.Add(groupBoxFormat);
            panelNewSession.Location = new Point(40, 60);
            panelNewSession.Name = "panelNewSession";
            panelNewSession.Size = new Size(811, 804);
            panelNewSession.TabIndex = 23;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.White;
            label4.Location = new Point(0, 0);
            label4.Name = "label4";
            label4.Size = new Size(200, 25);
            label4.TabIndex = 1;
            label4.Text = "Create a New Session";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.FromArgb(150, 150, 150);
            label1.Location = new Point(10, 45);
            label1.Name = "label1";
            label1.Size = new Size(94, 19);
            label1.TabIndex = 1;
            label1.Text = "Session Name";
            // 
            // buttonCreateNew
            // 
            buttonCreateNew.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCreateNew.BackColor = Color.FromArgb(48, 159, 242);
            buttonCreateNew.FlatAppearance.BorderSize = 0;
            buttonCreateNew.FlatAppearance.MouseDownBackColor = Color.FromArgb(37, 122, 186);
            buttonCreateNew.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            buttonCreateNew.FlatStyle = FlatStyle.Flat;
            buttonCreateNew.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonCreateNew.ForeColor = Color.Black;
            buttonCreateNew.Location = new Point(620, 765);
            buttonCreateNew.Name = "buttonCreateNew";
            buttonCreateNew.Size = new Size(200, 35);
            buttonCreateNew.TabIndex = 0;
            buttonCreateNew.Text = "Create Session";
            buttonCreateNew.UseVisualStyleBackColor = false;
            buttonCreateNew.Click += ButtonCreateNew_Click;
            // 
            // textBoxSessionName
            // 
            textBoxSessionName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxSessionName.BackColor = Color.FromArgb(40, 40, 40);
            textBoxSessionName.BorderStyle = BorderStyle.FixedSingle;
            textBoxSessionName.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBoxSessionName.ForeColor = Color.White;
            textBoxSessionName.Location = new Point(120, 40);
            textBoxSessionName.Name = "textBoxSessionName";
            textBoxSessionName.Size = new Size(700, 29);
            textBoxSessionName.TabIndex = 0;
            // 
            // groupBoxFormat
            // 
            groupBoxFormat.Controls.Add(radioFormat9x16);
            groupBoxFormat.Controls.Add(radioFormat4x3);
            groupBoxFormat.Controls.Add(radioFormat16x9);
            groupBoxFormat.ForeColor = Color.White;
            groupBoxFormat.Location = new Point(120, 84);
            groupBoxFormat.Name = "groupBoxFormat";
            groupBoxFormat.Size = new Size(350, 70);
            groupBoxFormat.TabIndex = 5;
            groupBoxFormat.TabStop = false;
            groupBoxFormat.Text = "Session Format";
            // 
            // radioFormat9x16
            // 
            radioFormat9x16.Appearance = Appearance.Button;
            radioFormat9x16.BackColor = Color.FromArgb(60, 60, 60);
            radioFormat9x16.FlatAppearance.CheckedBackColor = Color.FromArgb(48, 159, 242);
            radioFormat9x16.FlatStyle = FlatStyle.Flat;
            radioFormat9x16.ForeColor = Color.White;
            radioFormat9x16.Location = new Point(230, 25);
            radioFormat9x16.Name = "radioFormat9x16";
            radioFormat9x16.Size = new Size(100, 35);
            radioFormat9x16.TabIndex = 2;
            radioFormat9x16.TabStop = true;
            radioFormat9x16.Text = "9:16";
            radioFormat9x16.TextAlign = ContentAlignment.MiddleCenter;
            radioFormat9x16.UseVisualStyleBackColor = false;
            // 
            // radioFormat4x3
            // 
            radioFormat4x3.Appearance = Appearance.Button;
            radioFormat4x3.BackColor = Color.FromArgb(60, 60, 60);
            radioFormat4x3.FlatAppearance.CheckedBackColor = Color.FromArgb(48, 159, 242);
            radioFormat4x3.FlatStyle = FlatStyle.Flat;
            radioFormat4x3.ForeColor = Color.White;
            radioFormat4x3.Location = new Point(120, 25);
            radioFormat4x3.Name = "radioFormat4x3";
            radioFormat4x3.Size = new Size(100, 35);
            radioFormat4x3.TabIndex = 1;
            radioFormat4x3.TabStop = true;
            radioFormat4x3.Text = "4:3";
            radioFormat4x3.TextAlign = ContentAlignment.MiddleCenter;
            radioFormat4x3.UseVisualStyleBackColor = false;
            // 
            // radioFormat16x9
            // 
            radioFormat16x9.Appearance = Appearance.Button;
            radioFormat16x9.BackColor = Color.FromArgb(60, 60, 60);
            radioFormat16x9.Checked = true;
            radioFormat16x9.FlatAppearance.CheckedBackColor = Color.FromArgb(48, 159, 242);
            radioFormat16x9.FlatStyle = FlatStyle.Flat;
            radioFormat16x9.ForeColor = Color.White;
            radioFormat16x9.Location = new Point(10, 25);
            radioFormat16x9.Name = "radioFormat16x9";
            radioFormat16x9.Size = new Size(100, 35);
            radioFormat16x9.TabIndex = 0;
            radioFormat16x9.TabStop = true;
            radioFormat16x9.Text = "16:9";
            radioFormat16x9.TextAlign = ContentAlignment.MiddleCenter;
            radioFormat16x9.UseVisualStyleBackColor = false;
            // Form settings and controls setup
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            ClientSize = new Size(1422, 900);
            Controls.Add(splitContainer1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SelectLayout";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Select Layout";
            Load += SelectLayout_Load;
            panelFooter.ResumeLayout(false);
            panelFooter.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).EndInit();
            panelOpenSession.ResumeLayout(false);
            panelSessionDetails.ResumeLayout(false);
            panelSessionDetails.PerformLayout();
            panelAdmin.ResumeLayout(false);
            panelAdmin.PerformLayout();
            panelNewSession.ResumeLayout(false);
            panelNewSession.PerformLayout();
            groupBoxFormat.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
