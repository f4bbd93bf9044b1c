namespace BrineTra
{
    partial class Admin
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.CheckBoxPXMode = new System.Windows.Forms.CheckBox();
            this.ButtonApplySettings = new System.Windows.Forms.Button();
            this.CheckBoxSaveLayout = new System.Windows.Forms.CheckBox();
            this.tabPageDatabase = new System.Windows.Forms.TabPage();
            this.groupBoxDatabase = new System.Windows.Forms.GroupBox();
            this.ButtonDelete = new System.Windows.Forms.Button();
            this.ButtonDBEdit = new System.Windows.Forms.Button();
            this.ButtonDBNew = new System.Windows.Forms.Button();
            this.ComboBoxDBProfile = new System.Windows.Forms.ComboBox();
            this.ButtonDatabaseApply = new System.Windows.Forms.Button();
            this.tabPageStaticItems = new System.Windows.Forms.TabPage();
            this.labelNote_Logo = new System.Windows.Forms.Label();
            this.TextBoxLRLogo = new System.Windows.Forms.TextBox();
            this.TextBoxLL2 = new System.Windows.Forms.TextBox();
            this.TextBoxLL1 = new System.Windows.Forms.TextBox();
            this.PictureBoxLRLogo = new System.Windows.Forms.PictureBox();
            this.ButtonLRLogoBrowse = new System.Windows.Forms.Button();
            this.labelLRLogo = new System.Windows.Forms.Label();
            this.ButtonApplyStatic = new System.Windows.Forms.Button();
            this.labelLL2 = new System.Windows.Forms.Label();
            this.labelLL1 = new System.Windows.Forms.Label();
            this.tabControlStaticItems = new QUARILIXTabControl();
            this.tabPageRemote = new System.Windows.Forms.TabPage();
            this.groupBoxBidding = new System.Windows.Forms.GroupBox();
            this.ButtonRestoreDefaultBidding = new System.Windows.Forms.Button();
            this.TextBoxLocalUDPBidding = new System.Windows.Forms.TextBox();
            this.labelLocalUDPPortBidding = new System.Windows.Forms.Label();
            this.groupBoxItemRequest = new System.Windows.Forms.GroupBox();
            this.labelLocalUDPItemRequest = new System.Windows.Forms.Label();
            this.labelRemoteUDPItemRequest = new System.Windows.Forms.Label();
            this.TextBoxRemoteUDPItemRequest = new System.Windows.Forms.TextBox();
            this.TextBoxLocalUDPItemRequest = new System.Windows.Forms.TextBox();
            this.ButtonRestoreDefaultUDPItemRequest = new System.Windows.Forms.Button();
            this.groupBoxItemInput = new System.Windows.Forms.GroupBox();
            this.ButtonRestoreDefaultUDPItemInput = new System.Windows.Forms.Button();
            this.labelUDPItemInput = new System.Windows.Forms.Label();
            this.labelRemoteUDPItemInput = new System.Windows.Forms.Label();
            this.TextBoxLocalUDPItemInput = new System.Windows.Forms.TextBox();
            this.TextBoxRemoteUDPItemInput = new System.Windows.Forms.TextBox();
            this.groupBoxItemView = new System.Windows.Forms.GroupBox();
            this.CheckBoxEnableItemView = new System.Windows.Forms.CheckBox();
            this.ButtonItemViewSettings = new System.Windows.Forms.Button();
            this.ButtonApplyRemote = new System.Windows.Forms.Button();
            this.MoveBar = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.tabPageSettings.SuspendLayout();
            this.tabPageDatabase.SuspendLayout();
            this.groupBoxDatabase.SuspendLayout();
            this.tabPageStaticItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLRLogo)).BeginInit();
            this.tabControlStaticItems.SuspendLayout();
            this.tabPageRemote.SuspendLayout();
            this.groupBoxBidding.SuspendLayout();
            this.groupBoxItemRequest.SuspendLayout();
            this.groupBoxItemInput.SuspendLayout();
            this.groupBoxItemView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tabPageSettings.Controls.Add(this.CheckBoxPXMode);
            this.tabPageSettings.Controls.Add(this.ButtonApplySettings);
            this.tabPageSettings.Controls.Add(this.CheckBoxSaveLayout);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettings.Size = new System.Drawing.Size(349, 440);
            this.tabPageSettings.TabIndex = 5;
            this.tabPageSettings.Text = "Settings";
            // 
            // CheckBoxPXMode
            // 
            this.CheckBoxPXMode.AutoSize = true;
            this.CheckBoxPXMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CheckBoxPXMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckBoxPXMode.Location = new System.Drawing.Point(79, 76);
            this.CheckBoxPXMode.Name = "CheckBoxPXMode";
            this.CheckBoxPXMode.Size = new System.Drawing.Size(105, 20);
            this.CheckBoxPXMode.TabIndex = 3;
            this.CheckBoxPXMode.Text = "PXMode Test";
            this.CheckBoxPXMode.UseVisualStyleBackColor = true;
            // 
            // ButtonApplySettings
            // 
            this.ButtonApplySettings.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonApplySettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonApplySettings.Location = new System.Drawing.Point(79, 111);
            this.ButtonApplySettings.Name = "ButtonApplySettings";
            this.ButtonApplySettings.Size = new System.Drawing.Size(75, 23);
            this.ButtonApplySettings.TabIndex = 2;
            this.ButtonApplySettings.Text = "Apply";
            this.ButtonApplySettings.UseVisualStyleBackColor = false;
            this.ButtonApplySettings.Click += new System.EventHandler(this.ButtonApplySettings_Click);
            // 
            // CheckBoxSaveLayout
            // 
            this.CheckBoxSaveLayout.AutoSize = true;
            this.CheckBoxSaveLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CheckBoxSaveLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckBoxSaveLayout.Location = new System.Drawing.Point(79, 53);
            this.CheckBoxSaveLayout.Name = "CheckBoxSaveLayout";
            this.CheckBoxSaveLayout.Size = new System.Drawing.Size(185, 20);
            this.CheckBoxSaveLayout.TabIndex = 1;
            this.CheckBoxSaveLayout.Text = "Save Layout without Asking";
            this.CheckBoxSaveLayout.UseVisualStyleBackColor = true;
            // 
            // tabPageDatabase
            // 
            this.tabPageDatabase.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tabPageDatabase.Controls.Add(this.groupBoxDatabase);
            this.tabPageDatabase.Controls.Add(this.ButtonDatabaseApply);
            this.tabPageDatabase.Location = new System.Drawing.Point(4, 22);
            this.tabPageDatabase.Name = "tabPageDatabase";
            this.tabPageDatabase.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDatabase.Size = new System.Drawing.Size(349, 440);
            this.tabPageDatabase.TabIndex = 4;
            this.tabPageDatabase.Text = "Database";
            // 
            // groupBoxDatabase
            // 
            this.groupBoxDatabase.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxDatabase.Controls.Add(this.ButtonDelete);
            this.groupBoxDatabase.Controls.Add(this.ButtonDBEdit);
            this.groupBoxDatabase.Controls.Add(this.ButtonDBNew);
            this.groupBoxDatabase.Controls.Add(this.ComboBoxDBProfile);
            this.groupBoxDatabase.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxDatabase.Location = new System.Drawing.Point(20, 34);
            this.groupBoxDatabase.Name = "groupBoxDatabase";
            this.groupBoxDatabase.Size = new System.Drawing.Size(313, 83);
            this.groupBoxDatabase.TabIndex = 7;
            this.groupBoxDatabase.TabStop = false;
            this.groupBoxDatabase.Text = "DataBase";
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDelete.Location = new System.Drawing.Point(232, 46);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(75, 23);
            this.ButtonDelete.TabIndex = 3;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.UseVisualStyleBackColor = false;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // ButtonDBEdit
            // 
            this.ButtonDBEdit.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonDBEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDBEdit.Location = new System.Drawing.Point(232, 17);
            this.ButtonDBEdit.Name = "ButtonDBEdit";
            this.ButtonDBEdit.Size = new System.Drawing.Size(75, 23);
            this.ButtonDBEdit.TabIndex = 2;
            this.ButtonDBEdit.Text = "Edit";
            this.ButtonDBEdit.UseVisualStyleBackColor = false;
            this.ButtonDBEdit.Click += new System.EventHandler(this.ButtonDBEdit_Click);
            // 
            // ButtonDBNew
            // 
            this.ButtonDBNew.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonDBNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDBNew.Location = new System.Drawing.Point(6, 46);
            this.ButtonDBNew.Name = "ButtonDBNew";
            this.ButtonDBNew.Size = new System.Drawing.Size(75, 23);
            this.ButtonDBNew.TabIndex = 1;
            this.ButtonDBNew.Text = "New";
            this.ButtonDBNew.UseVisualStyleBackColor = false;
            this.ButtonDBNew.Click += new System.EventHandler(this.ButtonDBNew_Click);
            // 
            // ComboBoxDBProfile
            // 
            this.ComboBoxDBProfile.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ComboBoxDBProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxDBProfile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxDBProfile.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ComboBoxDBProfile.FormattingEnabled = true;
            this.ComboBoxDBProfile.Location = new System.Drawing.Point(6, 19);
            this.ComboBoxDBProfile.Name = "ComboBoxDBProfile";
            this.ComboBoxDBProfile.Size = new System.Drawing.Size(220, 21);
            this.ComboBoxDBProfile.TabIndex = 0;
            // 
            // ButtonDatabaseApply
            // 
            this.ButtonDatabaseApply.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonDatabaseApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonDatabaseApply.Location = new System.Drawing.Point(258, 136);
            this.ButtonDatabaseApply.Name = "ButtonDatabaseApply";
            this.ButtonDatabaseApply.Size = new System.Drawing.Size(75, 23);
            this.ButtonDatabaseApply.TabIndex = 6;
            this.ButtonDatabaseApply.Text = "Apply";
            this.ButtonDatabaseApply.UseVisualStyleBackColor = false;
            this.ButtonDatabaseApply.Click += new System.EventHandler(this.ButtonDatabaseApply_Click);
            // 
            // tabPageStaticItems
            // 
            this.tabPageStaticItems.AutoScroll = true;
            this.tabPageStaticItems.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tabPageStaticItems.Controls.Add(this.labelNote_Logo);
            this.tabPageStaticItems.Controls.Add(this.TextBoxLRLogo);
            this.tabPageStaticItems.Controls.Add(this.TextBoxLL2);
            this.tabPageStaticItems.Controls.Add(this.TextBoxLL1);
            this.tabPageStaticItems.Controls.Add(this.PictureBoxLRLogo);
            this.tabPageStaticItems.Controls.Add(this.ButtonLRLogoBrowse);
            this.tabPageStaticItems.Controls.Add(this.labelLRLogo);
            this.tabPageStaticItems.Controls.Add(this.ButtonApplyStatic);
            this.tabPageStaticItems.Controls.Add(this.labelLL2);
            this.tabPageStaticItems.Controls.Add(this.labelLL1);
            this.tabPageStaticItems.Location = new System.Drawing.Point(4, 22);
            this.tabPageStaticItems.Name = "tabPageStaticItems";
            this.tabPageStaticItems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStaticItems.Size = new System.Drawing.Size(349, 440);
            this.tabPageStaticItems.TabIndex = 1;
            this.tabPageStaticItems.Text = "Static Items";
            // 
            // labelNote_Logo
            // 
            this.labelNote_Logo.AutoSize = true;
            this.labelNote_Logo.Location = new System.Drawing.Point(58, 97);
            this.labelNote_Logo.Name = "labelNote_Logo";
            this.labelNote_Logo.Size = new System.Drawing.Size(190, 13);
            this.labelNote_Logo.TabIndex = 24;
            this.labelNote_Logo.Text = "Note: ShowLogo Main and Alt override";
            // 
            // TextBoxLRLogo
            // 
            this.TextBoxLRLogo.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLRLogo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLRLogo.Location = new System.Drawing.Point(111, 68);
            this.TextBoxLRLogo.Name = "TextBoxLRLogo";
            this.TextBoxLRLogo.ReadOnly = true;
            this.TextBoxLRLogo.Size = new System.Drawing.Size(222, 20);
            this.TextBoxLRLogo.TabIndex = 19;
            // 
            // TextBoxLL2
            // 
            this.TextBoxLL2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLL2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLL2.Location = new System.Drawing.Point(111, 44);
            this.TextBoxLL2.Name = "TextBoxLL2";
            this.TextBoxLL2.Size = new System.Drawing.Size(222, 20);
            this.TextBoxLL2.TabIndex = 18;
            // 
            // TextBoxLL1
            // 
            this.TextBoxLL1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLL1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLL1.Location = new System.Drawing.Point(111, 18);
            this.TextBoxLL1.Name = "TextBoxLL1";
            this.TextBoxLL1.Size = new System.Drawing.Size(222, 20);
            this.TextBoxLL1.TabIndex = 17;
            // 
            // PictureBoxLRLogo
            // 
            this.PictureBoxLRLogo.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.PictureBoxLRLogo.Location = new System.Drawing.Point(226, 122);
            this.PictureBoxLRLogo.Name = "PictureBoxLRLogo";
            this.PictureBoxLRLogo.Size = new System.Drawing.Size(107, 52);
            this.PictureBoxLRLogo.TabIndex = 23;
            this.PictureBoxLRLogo.TabStop = false;
            // 
            // ButtonLRLogoBrowse
            // 
            this.ButtonLRLogoBrowse.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonLRLogoBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLRLogoBrowse.Location = new System.Drawing.Point(258, 180);
            this.ButtonLRLogoBrowse.Name = "ButtonLRLogoBrowse";
            this.ButtonLRLogoBrowse.Size = new System.Drawing.Size(75, 23);
            this.ButtonLRLogoBrowse.TabIndex = 22;
            this.ButtonLRLogoBrowse.Text = "Browse";
            this.ButtonLRLogoBrowse.UseVisualStyleBackColor = false;
            this.ButtonLRLogoBrowse.Click += new System.EventHandler(this.LRLogo_Browse);
            // 
            // labelLRLogo
            // 
            this.labelLRLogo.AutoSize = true;
            this.labelLRLogo.Location = new System.Drawing.Point(14, 71);
            this.labelLRLogo.Name = "labelLRLogo";
            this.labelLRLogo.Size = new System.Drawing.Size(91, 13);
            this.labelLRLogo.TabIndex = 14;
            this.labelLRLogo.Text = "Lower Right Logo";
            // 
            // ButtonApplyStatic
            // 
            this.ButtonApplyStatic.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonApplyStatic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonApplyStatic.Location = new System.Drawing.Point(258, 218);
            this.ButtonApplyStatic.Name = "ButtonApplyStatic";
            this.ButtonApplyStatic.Size = new System.Drawing.Size(75, 23);
            this.ButtonApplyStatic.TabIndex = 20;
            this.ButtonApplyStatic.Text = "Apply";
            this.ButtonApplyStatic.UseVisualStyleBackColor = false;
            this.ButtonApplyStatic.Click += new System.EventHandler(this.ButtonApplyStatic_Click);
            // 
            // labelLL2
            // 
            this.labelLL2.AutoSize = true;
            this.labelLL2.Location = new System.Drawing.Point(39, 47);
            this.labelLL2.Name = "labelLL2";
            this.labelLL2.Size = new System.Drawing.Size(66, 13);
            this.labelLL2.TabIndex = 15;
            this.labelLL2.Text = "Lower Left 2";
            // 
            // labelLL1
            // 
            this.labelLL1.AutoSize = true;
            this.labelLL1.Location = new System.Drawing.Point(39, 21);
            this.labelLL1.Name = "labelLL1";
            this.labelLL1.Size = new System.Drawing.Size(66, 13);
            this.labelLL1.TabIndex = 16;
            this.labelLL1.Text = "Lower Left 1";
            // 
            // tabControlStaticItems
            // 
            this.tabControlStaticItems.Controls.Add(this.tabPageStaticItems);
            this.tabControlStaticItems.Controls.Add(this.tabPageDatabase);
            this.tabControlStaticItems.Controls.Add(this.tabPageSettings);
            this.tabControlStaticItems.Controls.Add(this.tabPageRemote);
            this.tabControlStaticItems.Location = new System.Drawing.Point(12, 42);
            this.tabControlStaticItems.Name = "tabControlStaticItems";
            this.tabControlStaticItems.SelectedIndex = 0;
            this.tabControlStaticItems.Size = new System.Drawing.Size(357, 466);
            this.tabControlStaticItems.TabIndex = 11;
            // 
            // tabPageRemote
            // 
            this.tabPageRemote.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tabPageRemote.Controls.Add(this.groupBoxBidding);
            this.tabPageRemote.Controls.Add(this.groupBoxItemRequest);
            this.tabPageRemote.Controls.Add(this.groupBoxItemInput);
            this.tabPageRemote.Controls.Add(this.groupBoxItemView);
            this.tabPageRemote.Controls.Add(this.ButtonApplyRemote);
            this.tabPageRemote.Location = new System.Drawing.Point(4, 22);
            this.tabPageRemote.Name = "tabPageRemote";
            this.tabPageRemote.Size = new System.Drawing.Size(349, 440);
            this.tabPageRemote.TabIndex = 6;
            this.tabPageRemote.Text = "Remote";
            // 
            // groupBoxBidding
            // 
            this.groupBoxBidding.Controls.Add(this.ButtonRestoreDefaultBidding);
            this.groupBoxBidding.Controls.Add(this.TextBoxLocalUDPBidding);
            this.groupBoxBidding.Controls.Add(this.labelLocalUDPPortBidding);
            this.groupBoxBidding.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxBidding.Location = new System.Drawing.Point(17, 318);
            this.groupBoxBidding.Name = "groupBoxBidding";
            this.groupBoxBidding.Size = new System.Drawing.Size(316, 69);
            this.groupBoxBidding.TabIndex = 6;
            this.groupBoxBidding.TabStop = false;
            this.groupBoxBidding.Text = "Bidding";
            // 
            // ButtonRestoreDefaultBidding
            // 
            this.ButtonRestoreDefaultBidding.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultBidding.Location = new System.Drawing.Point(130, 39);
            this.ButtonRestoreDefaultBidding.Name = "ButtonRestoreDefaultBidding";
            this.ButtonRestoreDefaultBidding.Size = new System.Drawing.Size(140, 23);
            this.ButtonRestoreDefaultBidding.TabIndex = 14;
            this.ButtonRestoreDefaultBidding.Text = "Restore Default";
            this.ButtonRestoreDefaultBidding.UseVisualStyleBackColor = true;
            this.ButtonRestoreDefaultBidding.Click += new System.EventHandler(this.ButtonRestoreDefaultBidding_Click);
            // 
            // TextBoxLocalUDPBidding
            // 
            this.TextBoxLocalUDPBidding.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLocalUDPBidding.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLocalUDPBidding.Location = new System.Drawing.Point(170, 13);
            this.TextBoxLocalUDPBidding.Name = "TextBoxLocalUDPBidding";
            this.TextBoxLocalUDPBidding.Size = new System.Drawing.Size(100, 20);
            this.TextBoxLocalUDPBidding.TabIndex = 13;
            // 
            // labelLocalUDPPortBidding
            // 
            this.labelLocalUDPPortBidding.AutoSize = true;
            this.labelLocalUDPPortBidding.Location = new System.Drawing.Point(9, 16);
            this.labelLocalUDPPortBidding.Name = "labelLocalUDPPortBidding";
            this.labelLocalUDPPortBidding.Size = new System.Drawing.Size(119, 13);
            this.labelLocalUDPPortBidding.TabIndex = 2;
            this.labelLocalUDPPortBidding.Text = "Local UDP Port Bidding";
            // 
            // groupBoxItemRequest
            // 
            this.groupBoxItemRequest.Controls.Add(this.labelLocalUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.labelRemoteUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.TextBoxRemoteUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.TextBoxLocalUDPItemRequest);
            this.groupBoxItemRequest.Controls.Add(this.ButtonRestoreDefaultUDPItemRequest);
            this.groupBoxItemRequest.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxItemRequest.Location = new System.Drawing.Point(17, 129);
            this.groupBoxItemRequest.Name = "groupBoxItemRequest";
            this.groupBoxItemRequest.Size = new System.Drawing.Size(316, 101);
            this.groupBoxItemRequest.TabIndex = 5;
            this.groupBoxItemRequest.TabStop = false;
            this.groupBoxItemRequest.Text = "Item Request";
            // 
            // labelLocalUDPItemRequest
            // 
            this.labelLocalUDPItemRequest.AutoSize = true;
            this.labelLocalUDPItemRequest.Location = new System.Drawing.Point(6, 18);
            this.labelLocalUDPItemRequest.Name = "labelLocalUDPItemRequest";
            this.labelLocalUDPItemRequest.Size = new System.Drawing.Size(147, 13);
            this.labelLocalUDPItemRequest.TabIndex = 1;
            this.labelLocalUDPItemRequest.Text = "Local UDP Port Item Request";
            // 
            // labelRemoteUDPItemRequest
            // 
            this.labelRemoteUDPItemRequest.AutoSize = true;
            this.labelRemoteUDPItemRequest.Location = new System.Drawing.Point(6, 44);
            this.labelRemoteUDPItemRequest.Name = "labelRemoteUDPItemRequest";
            this.labelRemoteUDPItemRequest.Size = new System.Drawing.Size(158, 13);
            this.labelRemoteUDPItemRequest.TabIndex = 2;
            this.labelRemoteUDPItemRequest.Text = "Remote UDP Port Item Request";
            // 
            // TextBoxRemoteUDPItemRequest
            // 
            this.TextBoxRemoteUDPItemRequest.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxRemoteUDPItemRequest.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxRemoteUDPItemRequest.Location = new System.Drawing.Point(170, 41);
            this.TextBoxRemoteUDPItemRequest.Name = "TextBoxRemoteUDPItemRequest";
            this.TextBoxRemoteUDPItemRequest.Size = new System.Drawing.Size(100, 20);
            this.TextBoxRemoteUDPItemRequest.TabIndex = 13;
            // 
            // TextBoxLocalUDPItemRequest
            // 
            this.TextBoxLocalUDPItemRequest.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLocalUDPItemRequest.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLocalUDPItemRequest.Location = new System.Drawing.Point(170, 15);
            this.TextBoxLocalUDPItemRequest.Name = "TextBoxLocalUDPItemRequest";
            this.TextBoxLocalUDPItemRequest.Size = new System.Drawing.Size(100, 20);
            this.TextBoxLocalUDPItemRequest.TabIndex = 12;
            // 
            // ButtonRestoreDefaultUDPItemRequest
            // 
            this.ButtonRestoreDefaultUDPItemRequest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultUDPItemRequest.Location = new System.Drawing.Point(131, 67);
            this.ButtonRestoreDefaultUDPItemRequest.Name = "ButtonRestoreDefaultUDPItemRequest";
            this.ButtonRestoreDefaultUDPItemRequest.Size = new System.Drawing.Size(140, 23);
            this.ButtonRestoreDefaultUDPItemRequest.TabIndex = 3;
            this.ButtonRestoreDefaultUDPItemRequest.Text = "Restore Default";
            this.ButtonRestoreDefaultUDPItemRequest.UseVisualStyleBackColor = true;
            this.ButtonRestoreDefaultUDPItemRequest.Click += new System.EventHandler(this.ButtonRestoreDefaultUDPItemRequest_Click);
            // 
            // groupBoxItemInput
            // 
            this.groupBoxItemInput.Controls.Add(this.ButtonRestoreDefaultUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.labelUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.labelRemoteUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.TextBoxLocalUDPItemInput);
            this.groupBoxItemInput.Controls.Add(this.TextBoxRemoteUDPItemInput);
            this.groupBoxItemInput.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxItemInput.Location = new System.Drawing.Point(17, 22);
            this.groupBoxItemInput.Name = "groupBoxItemInput";
            this.groupBoxItemInput.Size = new System.Drawing.Size(316, 101);
            this.groupBoxItemInput.TabIndex = 4;
            this.groupBoxItemInput.TabStop = false;
            this.groupBoxItemInput.Text = "Item Input";
            // 
            // ButtonRestoreDefaultUDPItemInput
            // 
            this.ButtonRestoreDefaultUDPItemInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonRestoreDefaultUDPItemInput.Location = new System.Drawing.Point(131, 67);
            this.ButtonRestoreDefaultUDPItemInput.Name = "ButtonRestoreDefaultUDPItemInput";
            this.ButtonRestoreDefaultUDPItemInput.Size = new System.Drawing.Size(140, 23);
            this.ButtonRestoreDefaultUDPItemInput.TabIndex = 3;
            this.ButtonRestoreDefaultUDPItemInput.Text = "Restore Default";
            this.ButtonRestoreDefaultUDPItemInput.UseVisualStyleBackColor = true;
            this.ButtonRestoreDefaultUDPItemInput.Click += new System.EventHandler(this.ButtonRestoreDefaultUDPItemInput_Click);
            // 
            // labelUDPItemInput
            // 
            this.labelUDPItemInput.AutoSize = true;
            this.labelUDPItemInput.Location = new System.Drawing.Point(6, 18);
            this.labelUDPItemInput.Name = "labelUDPItemInput";
            this.labelUDPItemInput.Size = new System.Drawing.Size(131, 13);
            this.labelUDPItemInput.TabIndex = 1;
            this.labelUDPItemInput.Text = "Local UDP Port Item Input";
            // 
            // labelRemoteUDPItemInput
            // 
            this.labelRemoteUDPItemInput.AutoSize = true;
            this.labelRemoteUDPItemInput.Location = new System.Drawing.Point(6, 44);
            this.labelRemoteUDPItemInput.Name = "labelRemoteUDPItemInput";
            this.labelRemoteUDPItemInput.Size = new System.Drawing.Size(142, 13);
            this.labelRemoteUDPItemInput.TabIndex = 2;
            this.labelRemoteUDPItemInput.Text = "Remote UDP Port Item Input";
            // 
            // TextBoxLocalUDPItemInput
            // 
            this.TextBoxLocalUDPItemInput.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxLocalUDPItemInput.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxLocalUDPItemInput.Location = new System.Drawing.Point(170, 15);
            this.TextBoxLocalUDPItemInput.Name = "TextBoxLocalUDPItemInput";
            this.TextBoxLocalUDPItemInput.Size = new System.Drawing.Size(100, 20);
            this.TextBoxLocalUDPItemInput.TabIndex = 1;
            // 
            // TextBoxRemoteUDPItemInput
            // 
            this.TextBoxRemoteUDPItemInput.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBoxRemoteUDPItemInput.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.TextBoxRemoteUDPItemInput.Location = new System.Drawing.Point(170, 41);
            this.TextBoxRemoteUDPItemInput.Name = "TextBoxRemoteUDPItemInput";
            this.TextBoxRemoteUDPItemInput.Size = new System.Drawing.Size(100, 20);
            this.TextBoxRemoteUDPItemInput.TabIndex = 2;
            // 
            // groupBoxItemView
            // 
            this.groupBoxItemView.Controls.Add(this.CheckBoxEnableItemView);
            this.groupBoxItemView.Controls.Add(this.ButtonItemViewSettings);
            this.groupBoxItemView.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxItemView.Location = new System.Drawing.Point(17, 236);
            this.groupBoxItemView.Name = "groupBoxItemView";
            this.groupBoxItemView.Size = new System.Drawing.Size(316, 76);
            this.groupBoxItemView.TabIndex = 3;
            this.groupBoxItemView.TabStop = false;
            this.groupBoxItemView.Text = "Item View";
            // 
            // CheckBoxEnableItemView
            // 
            this.CheckBoxEnableItemView.AutoSize = true;
            this.CheckBoxEnableItemView.Location = new System.Drawing.Point(48, 19);
            this.CheckBoxEnableItemView.Name = "CheckBoxEnableItemView";
            this.CheckBoxEnableItemView.Size = new System.Drawing.Size(108, 17);
            this.CheckBoxEnableItemView.TabIndex = 2;
            this.CheckBoxEnableItemView.Text = "Enable Item View";
            this.CheckBoxEnableItemView.UseVisualStyleBackColor = true;
            // 
            // ButtonItemViewSettings
            // 
            this.ButtonItemViewSettings.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonItemViewSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonItemViewSettings.Location = new System.Drawing.Point(48, 47);
            this.ButtonItemViewSettings.Name = "ButtonItemViewSettings";
            this.ButtonItemViewSettings.Size = new System.Drawing.Size(184, 23);
            this.ButtonItemViewSettings.TabIndex = 1;
            this.ButtonItemViewSettings.Text = "Item View Network Settings";
            this.ButtonItemViewSettings.UseVisualStyleBackColor = false;
            this.ButtonItemViewSettings.Click += new System.EventHandler(this.ButtonItemViewSettings_Click);
            // 
            // ButtonApplyRemote
            // 
            this.ButtonApplyRemote.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonApplyRemote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonApplyRemote.Location = new System.Drawing.Point(258, 403);
            this.ButtonApplyRemote.Name = "ButtonApplyRemote";
            this.ButtonApplyRemote.Size = new System.Drawing.Size(75, 23);
            this.ButtonApplyRemote.TabIndex = 3;
            this.ButtonApplyRemote.Text = "Apply";
            this.ButtonApplyRemote.UseVisualStyleBackColor = false;
            this.ButtonApplyRemote.Click += new System.EventHandler(this.ButtonApplyRemote_Click);
            // 
            // MoveBar
            // 
            this.MoveBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.MoveBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.MoveBar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MoveBar.Location = new System.Drawing.Point(0, 0);
            this.MoveBar.Name = "MoveBar";
            this.MoveBar.Size = new System.Drawing.Size(386, 34);
            this.MoveBar.TabIndex = 18;
            this.MoveBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MoveBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseDown);
            this.MoveBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseMove);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.button1.Location = new System.Drawing.Point(358, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 18);
            this.button1.TabIndex = 28;
            this.button1.Text = "X";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // Admin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(386, 527);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.MoveBar);
            this.Controls.Add(this.tabControlStaticItems);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Admin";
            this.Text = "Admin";
            this.Load += new System.EventHandler(this.Admin_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Admin_Paint);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.tabPageDatabase.ResumeLayout(false);
            this.groupBoxDatabase.ResumeLayout(false);
            this.tabPageStaticItems.ResumeLayout(false);
            this.tabPageStaticItems.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxLRLogo)).EndInit();
            this.tabControlStaticItems.ResumeLayout(false);
            this.tabPageRemote.ResumeLayout(false);
            this.groupBoxBidding.ResumeLayout(false);
            this.groupBoxBidding.PerformLayout();
            this.groupBoxItemRequest.ResumeLayout(false);
            this.groupBoxItemRequest.PerformLayout();
            this.groupBoxItemInput.ResumeLayout(false);
            this.groupBoxItemInput.PerformLayout();
            this.groupBoxItemView.ResumeLayout(false);
            this.groupBoxItemView.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.Button ButtonApplySettings;
        private System.Windows.Forms.CheckBox CheckBoxSaveLayout;
        private System.Windows.Forms.TabPage tabPageDatabase;
        private System.Windows.Forms.GroupBox groupBoxDatabase;
        private System.Windows.Forms.Button ButtonDelete;
        private System.Windows.Forms.Button ButtonDBEdit;
        private System.Windows.Forms.Button ButtonDBNew;
        private System.Windows.Forms.ComboBox ComboBoxDBProfile;
        private System.Windows.Forms.Button ButtonDatabaseApply;
        private System.Windows.Forms.TabPage tabPageStaticItems;
        private System.Windows.Forms.Label labelNote_Logo;
        private System.Windows.Forms.TextBox TextBoxLRLogo;
        private System.Windows.Forms.TextBox TextBoxLL2;
        private System.Windows.Forms.TextBox TextBoxLL1;
        private System.Windows.Forms.PictureBox PictureBoxLRLogo;
        private System.Windows.Forms.Button ButtonLRLogoBrowse;
        private System.Windows.Forms.Label labelLRLogo;
        private System.Windows.Forms.Button ButtonApplyStatic;
        private System.Windows.Forms.Label labelLL2;
        private System.Windows.Forms.Label labelLL1;
        private QUARILIXTabControl tabControlStaticItems;
        private System.Windows.Forms.CheckBox CheckBoxPXMode;
        private System.Windows.Forms.Label MoveBar;
        private System.Windows.Forms.TabPage tabPageRemote;
        private System.Windows.Forms.Button ButtonItemViewSettings;
        private System.Windows.Forms.Button ButtonApplyRemote;
        private System.Windows.Forms.GroupBox groupBoxItemInput;
        private System.Windows.Forms.Button ButtonRestoreDefaultUDPItemInput;
        private System.Windows.Forms.Label labelUDPItemInput;
        private System.Windows.Forms.Label labelRemoteUDPItemInput;
        private System.Windows.Forms.TextBox TextBoxLocalUDPItemInput;
        private System.Windows.Forms.TextBox TextBoxRemoteUDPItemInput;
        private System.Windows.Forms.GroupBox groupBoxItemView;
        private System.Windows.Forms.GroupBox groupBoxItemRequest;
        private System.Windows.Forms.Label labelLocalUDPItemRequest;
        private System.Windows.Forms.Label labelRemoteUDPItemRequest;
        private System.Windows.Forms.TextBox TextBoxRemoteUDPItemRequest;
        private System.Windows.Forms.TextBox TextBoxLocalUDPItemRequest;
        private System.Windows.Forms.Button ButtonRestoreDefaultUDPItemRequest;
        private System.Windows.Forms.CheckBox CheckBoxEnableItemView;
        private System.Windows.Forms.GroupBox groupBoxBidding;
        private System.Windows.Forms.Label labelLocalUDPPortBidding;
        private System.Windows.Forms.TextBox TextBoxLocalUDPBidding;
        private System.Windows.Forms.Button ButtonRestoreDefaultBidding;
        private System.Windows.Forms.Button button1;
    }
}
