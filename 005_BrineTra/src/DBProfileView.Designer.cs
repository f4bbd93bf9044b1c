using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    partial class DBProfileView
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
            this.labelName = new Label();
            this.labelServer = new Label();
            this.RadioButtonCSV_XLS = new RadioButton();
            this.ButtonCancel = new Button();
            this.groupBoxType = new GroupBox();
            this.RadioButtonLocalSQLite = new RadioButton();
            this.RadioButtonMSSQL = new RadioButton();
            this.RadioButtonMySQL = new RadioButton();
            this.TextBoxName = new TextBox();
            this.ButtonSave = new Button();
            this.TextBoxServer = new TextBox();
            this.labelPort = new Label();
            this.TextBoxPort = new TextBox();
            this.labelDatabase = new Label();
            this.TextBoxDatabase = new TextBox();
            this.labelUsername = new Label();
            this.TextBoxUsername = new TextBox();
            this.labelPassword = new Label();
            this.TextBoxPassword = new TextBox();
            this.groupBoxConnection = new GroupBox();
            this.ButtonBrowseDatabase = new Button();
            this.ButtonTestConnection = new Button();
            this.groupBoxTableInfo = new GroupBox();
            this.groupBoxColumnNames = new GroupBox();
            this.ComboBoxSelectOn = new ComboBox();
            this.ComboBoxTargetPrice = new ComboBox();
            this.ComboBoxListPrice = new ComboBox();
            this.ComboBoxDescription = new ComboBox();
            this.ComboBoxVendorSKU = new ComboBox();
            this.ComboBoxVendorNumber = new ComboBox();
            this.ComboBoxItemNumber = new ComboBox();
            this.TextBoxSelectOn = new TextBox();
            this.labelSelectOn = new Label();
            this.TextBoxTargetPrice = new TextBox();
            this.labelTargetPrice = new Label();
            this.TextBoxListPrice = new TextBox();
            this.labelListPrice = new Label();
            this.TextBoxDescription = new TextBox();
            this.labelDescription = new Label();
            this.TextBoxVendorSKU = new TextBox();
            this.labelVendorSKU = new Label();
            this.TextBoxVendorNumber = new TextBox();
            this.labelVendorNumber = new Label();
            this.TextBoxItemNumber = new TextBox();
            this.labelItemNumber = new Label();
            this.TextBoxTableName = new TextBox();
            this.labelTableName = new Label();
            this.ButtonCloseMain = new Button();
            this.MoveBar = new Label();
            this.groupBoxType.SuspendLayout();
            this.groupBoxConnection.SuspendLayout();
            this.groupBoxTableInfo.SuspendLayout();
            this.groupBoxColumnNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.BackColor = Color.Black;
            this.labelName.Location = new Point(34, 15);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(35, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new Point(6, 16);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new Size(63, 13);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server URL";
            // 
            // RadioButtonCSV_XLS
            // 
            this.RadioButtonCSV_XLS.AutoSize = true;
            this.RadioButtonCSV_XLS.FlatStyle = FlatStyle.Flat;
            this.RadioButtonCSV_XLS.Location = new Point(6, 15);
            this.RadioButtonCSV_XLS.Name = "RadioButtonCSV_XLS";
            this.RadioButtonCSV_XLS.Size = new Size(70, 17);
            this.RadioButtonCSV_XLS.TabIndex = 2;
            this.RadioButtonCSV_XLS.TabStop = true;
            this.RadioButtonCSV_XLS.Text = "CSV/XLS";
            this.RadioButtonCSV_XLS.UseVisualStyleBackColor = true;
            this.RadioButtonCSV_XLS.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.FlatStyle = FlatStyle.Flat;
            this.ButtonCancel.Location = new Point(411, 548);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(75, 23);
            this.ButtonCancel.TabIndex = 51;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.RadioButtonLocalSQLite);
            this.groupBoxType.Controls.Add(this.RadioButtonMSSQL);
            this.groupBoxType.Controls.Add(this.RadioButtonMySQL);
            this.groupBoxType.Controls.Add(this.RadioButtonCSV_XLS);
            this.groupBoxType.FlatStyle = FlatStyle.Flat;
            this.groupBoxType.Location = new Point(12, 52);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new Size(474, 38);
            this.groupBoxType.TabIndex = 2;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "Type";
            // 
            // RadioButtonLocalSQLite
            // 
            this.RadioButtonLocalSQLite.AutoSize = true;
            this.RadioButtonLocalSQLite.FlatStyle = FlatStyle.Flat;
            this.RadioButtonLocalSQLite.Location = new Point(283, 15);
            this.RadioButtonLocalSQLite.Name = "RadioButtonLocalSQLite";
            this.RadioButtonLocalSQLite.Size = new Size(85, 17);
            this.RadioButtonLocalSQLite.TabIndex = 5;
            this.RadioButtonLocalSQLite.TabStop = true;
            this.RadioButtonLocalSQLite.Text = "Local SQLite";
            this.RadioButtonLocalSQLite.UseVisualStyleBackColor = true;
            this.RadioButtonLocalSQLite.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // RadioButtonMSSQL
            // 
            this.RadioButtonMSSQL.AutoSize = true;
            this.RadioButtonMSSQL.FlatStyle = FlatStyle.Flat;
            this.RadioButtonMSSQL.Location = new Point(196, 15);
            this.RadioButtonMSSQL.Name = "RadioButtonMSSQL";
            this.RadioButtonMSSQL.Size = new Size(61, 17);
            this.RadioButtonMSSQL.TabIndex = 4;
            this.RadioButtonMSSQL.TabStop = true;
            this.RadioButtonMSSQL.Text = "MSSQL";
            this.RadioButtonMSSQL.UseVisualStyleBackColor = true;
            this.RadioButtonMSSQL.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // RadioButtonMySQL
            // 
            this.RadioButtonMySQL.AutoSize = true;
            this.RadioButtonMySQL.FlatStyle = FlatStyle.Flat;
            this.RadioButtonMySQL.Location = new Point(96, 15);
            this.RadioButtonMySQL.Name = "RadioButtonMySQL";
            this.RadioButtonMySQL.Size = new Size(59, 17);
            this.RadioButtonMySQL.TabIndex = 3;
            this.RadioButtonMySQL.TabStop = true;
            this.RadioButtonMySQL.Text = "MySQL";
            this.RadioButtonMySQL.UseVisualStyleBackColor = true;
            this.RadioButtonMySQL.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new Point(75, 12);
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new Size(200, 20);
            this.TextBoxName.TabIndex = 1;
            // 
            // ButtonSave
            // 
            this.ButtonSave.DialogResult = DialogResult.OK;
            this.ButtonSave.FlatStyle = FlatStyle.Flat;
            this.ButtonSave.Location = new Point(330, 548);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new Size(75, 23);
            this.ButtonSave.TabIndex = 50;
            this.ButtonSave.Text = "Save";
            this.ButtonSave.UseVisualStyleBackColor = true;
            this.ButtonSave.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // TextBoxServer
            // 
            this.TextBoxServer.Location = new Point(75, 13);
            this.TextBoxServer.Name = "TextBoxServer";
            this.TextBoxServer.Size = new Size(391, 20);
            this.TextBoxServer.TabIndex = 5;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new Point(43, 42);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new Size(26, 13);
            this.labelPort.TabIndex = 8;
            this.labelPort.Text = "Port";
            // 
            // TextBoxPort
            // 
            this.TextBoxPort.Location = new Point(75, 39);
            this.TextBoxPort.Name = "TextBoxPort";
            this.TextBoxPort.Size = new Size(77, 20);
            this.TextBoxPort.TabIndex = 6;
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = true;
            this.labelDatabase.Location = new Point(16, 68);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new Size(53, 13);
            this.labelDatabase.TabIndex = 10;
            this.labelDatabase.Text = "Database";
            // 
            // TextBoxDatabase
            // 
            this.TextBoxDatabase.Location = new Point(75, 65);
            this.TextBoxDatabase.Name = "TextBoxDatabase";
            this.TextBoxDatabase.Size = new Size(262, 20);
            this.TextBoxDatabase.TabIndex = 7;
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new Point(14, 94);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new Size(55, 13);
            this.labelUsername.TabIndex = 12;
            this.labelUsername.Text = "Username";
            // 
            // TextBoxUsername
            // 
            this.TextBoxUsername.Location = new Point(75, 91);
            this.TextBoxUsername.Name = "TextBoxUsername";
            this.TextBoxUsername.Size = new Size(262, 20);
            this.TextBoxUsername.TabIndex = 8;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new Point(16, 120);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new Size(53, 13);
            this.labelPassword.TabIndex = 14;
            this.labelPassword.Text = "Password";
            // 
            // TextBoxPassword
            // 
            this.TextBoxPassword.Location = new Point(75, 117);
            this.TextBoxPassword.Name = "TextBoxPassword";
            this.TextBoxPassword.PasswordChar = '*';
            this.TextBoxPassword.Size = new Size(262, 20);
            this.TextBoxPassword.TabIndex = 9;
            // 
            // groupBoxConnection
            // 
            this.groupBoxConnection.Controls.Add(this.ButtonBrowseDatabase);
            this.groupBoxConnection.Controls.Add(this.ButtonTestConnection);
            this.groupBoxConnection.Controls.Add(this.labelServer);
            this.groupBoxConnection.Controls.Add(this.TextBoxPassword);
            this.groupBoxConnection.Controls.Add(this.TextBoxServer);
            this.groupBoxConnection.Controls.Add(this.labelPassword);
            this.groupBoxConnection.Controls.Add(this.TextBoxPort);
            this.groupBoxConnection.Controls.Add(this.TextBoxUsername);
            this.groupBoxConnection.Controls.Add(this.labelUsername);
            this.groupBoxConnection.Controls.Add(this.labelPort);
            this.groupBoxConnection.Controls.Add(this.TextBoxDatabase);
            this.groupBoxConnection.Controls.Add(this.labelDatabase);
            this.groupBoxConnection.FlatStyle = FlatStyle.Flat;
            this.groupBoxConnection.Location = new Point(12, 101);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new Size(474, 149);
            this.groupBoxConnection.TabIndex = 16;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Connection";
            // 
            // ButtonBrowseDatabase
            // 
            this.ButtonBrowseDatabase.Enabled = false;
            this.ButtonBrowseDatabase.FlatStyle = FlatStyle.Flat;
            this.ButtonBrowseDatabase.Location = new Point(348, 63);
            this.ButtonBrowseDatabase.Name = "ButtonBrowseDatabase";
            this.ButtonBrowseDatabase.Size = new Size(118, 23);
            this.ButtonBrowseDatabase.TabIndex = 16;
            this.ButtonBrowseDatabase.Text = "Browse...";
            this.ButtonBrowseDatabase.UseVisualStyleBackColor = true;
            this.ButtonBrowseDatabase.Click += new System.EventHandler(this.ButtonBrowseDatabase_Click);
            // 
            // ButtonTestConnection
            // 
            this.ButtonTestConnection.FlatStyle = FlatStyle.Flat;
            this.ButtonTestConnection.Location = new Point(348, 115);
            this.ButtonTestConnection.Name = "ButtonTestConnection";
            this.ButtonTestConnection.Size = new Size(118, 23);
            this.ButtonTestConnection.TabIndex = 15;
            this.ButtonTestConnection.Text = "Test Connection";
            this.ButtonTestConnection.UseVisualStyleBackColor = true;
            this.ButtonTestConnection.Click += new System.EventHandler(this.ButtonTestConnection_Click);
            // 
            // groupBoxTableInfo
            // 
            this.groupBoxTableInfo.Controls.Add(this.groupBoxColumnNames);
            this.groupBoxTableInfo.Controls.Add(this.TextBoxTableName);
            this.groupBoxTableInfo.Controls.Add(this.labelTableName);
            this.groupBoxTableInfo.FlatStyle = FlatStyle.Flat;
            this.groupBoxTableInfo.Location = new Point(12, 261);
            this.groupBoxTableInfo.Name = "groupBoxTableInfo";
            this.groupBoxTableInfo.Size = new Size(474, 276);
            this.groupBoxTableInfo.TabIndex = 3;
            this.groupBoxTableInfo.TabStop = false;
            this.groupBoxTableInfo.Text = "Table Info";
            // 
            // groupBoxColumnNames
            // 
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxSelectOn);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxTargetPrice);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxListPrice);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxDescription);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxVendorSKU);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxVendorNumber);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxItemNumber);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxSelectOn);
            this.groupBoxColumnNames.Controls.Add(this.labelSelectOn);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxTargetPrice);
            this.groupBoxColumnNames.Controls.Add(this.labelTargetPrice);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxListPrice);
            this.groupBoxColumnNames.Controls.Add(this.labelListPrice);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxDescription);
            this.groupBoxColumnNames.Controls.Add(this.labelDescription);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxVendorSKU);
            this.groupBoxColumnNames.Controls.Add(this.labelVendorSKU);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxVendorNumber);
            this.groupBoxColumnNames.Controls.Add(this.labelVendorNumber);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxItemNumber);
            this.groupBoxColumnNames.Controls.Add(this.labelItemNumber);
            this.groupBoxColumnNames.FlatStyle = FlatStyle.Flat;
            this.groupBoxColumnNames.Location = new Point(9, 46);
            this.groupBoxColumnNames.Name = "groupBoxColumnNames";
            this.groupBoxColumnNames.Size = new Size(457, 224);
            this.groupBoxColumnNames.TabIndex = 2;
            this.groupBoxColumnNames.TabStop = false;
            this.groupBoxColumnNames.Text = "Column Names";
            // 
            // ComboBoxSelectOn
            // 
            this.ComboBoxSelectOn.Enabled = false;
            this.ComboBoxSelectOn.FlatStyle = FlatStyle.Flat;
            this.ComboBoxSelectOn.FormattingEnabled = true;
            this.ComboBoxSelectOn.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxSelectOn.Location = new Point(334, 175);
            this.ComboBoxSelectOn.Name = "ComboBoxSelectOn";
            this.ComboBoxSelectOn.Size = new Size(92, 21);
            this.ComboBoxSelectOn.TabIndex = 24;
            this.ComboBoxSelectOn.Text = "string";
            // 
            // ComboBoxTargetPrice
            // 
            this.ComboBoxTargetPrice.FlatStyle = FlatStyle.Flat;
            this.ComboBoxTargetPrice.FormattingEnabled = true;
            this.ComboBoxTargetPrice.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxTargetPrice.Location = new Point(334, 149);
            this.ComboBoxTargetPrice.Name = "ComboBoxTargetPrice";
            this.ComboBoxTargetPrice.Size = new Size(92, 21);
            this.ComboBoxTargetPrice.TabIndex = 22;
            this.ComboBoxTargetPrice.Text = "string";
            // 
            // ComboBoxListPrice
            // 
            this.ComboBoxListPrice.FlatStyle = FlatStyle.Flat;
            this.ComboBoxListPrice.FormattingEnabled = true;
            this.ComboBoxListPrice.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxListPrice.Location = new Point(334, 123);
            this.ComboBoxListPrice.Name = "ComboBoxListPrice";
            this.ComboBoxListPrice.Size = new Size(92, 21);
            this.ComboBoxListPrice.TabIndex = 20;
            this.ComboBoxListPrice.Text = "string";
            // 
            // ComboBoxDescription
            // 
            this.ComboBoxDescription.Enabled = false;
            this.ComboBoxDescription.FlatStyle = FlatStyle.Flat;
            this.ComboBoxDescription.FormattingEnabled = true;
            this.ComboBoxDescription.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxDescription.Location = new Point(334, 97);
            this.ComboBoxDescription.Name = "ComboBoxDescription";
            this.ComboBoxDescription.Size = new Size(92, 21);
            this.ComboBoxDescription.TabIndex = 18;
            this.ComboBoxDescription.Text = "string";
            // 
            // ComboBoxVendorSKU
            // 
            this.ComboBoxVendorSKU.FlatStyle = FlatStyle.Flat;
            this.ComboBoxVendorSKU.FormattingEnabled = true;
            this.ComboBoxVendorSKU.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxVendorSKU.Location = new Point(334, 71);
            this.ComboBoxVendorSKU.Name = "ComboBoxVendorSKU";
            this.ComboBoxVendorSKU.Size = new Size(92, 21);
            this.ComboBoxVendorSKU.TabIndex = 16;
            this.ComboBoxVendorSKU.Text = "string";
            // 
            // ComboBoxVendorNumber
            // 
            this.ComboBoxVendorNumber.FlatStyle = FlatStyle.Flat;
            this.ComboBoxVendorNumber.FormattingEnabled = true;
            this.ComboBoxVendorNumber.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxVendorNumber.Location = new Point(334, 45);
            this.ComboBoxVendorNumber.Name = "ComboBoxVendorNumber";
            this.ComboBoxVendorNumber.Size = new Size(92, 21);
            this.ComboBoxVendorNumber.TabIndex = 14;
            this.ComboBoxVendorNumber.Text = "int";
            // 
            // ComboBoxItemNumber
            // 
            this.ComboBoxItemNumber.FlatStyle = FlatStyle.Flat;
            this.ComboBoxItemNumber.FormattingEnabled = true;
            this.ComboBoxItemNumber.Items.AddRange(new object[] { "int", "string" });
            this.ComboBoxItemNumber.Location = new Point(334, 19);
            this.ComboBoxItemNumber.Name = "ComboBoxItemNumber";
            this.ComboBoxItemNumber.Size = new Size(92, 21);
            this.ComboBoxItemNumber.TabIndex = 12;
            this.ComboBoxItemNumber.Text = "string";
            // 
            // TextBoxSelectOn
            // 
            this.TextBoxSelectOn.Location = new Point(104, 175);
            this.TextBoxSelectOn.Name = "TextBoxSelectOn";
            this.TextBoxSelectOn.Size = new Size(224, 20);
            this.TextBoxSelectOn.TabIndex = 23;
            // 
            // labelSelectOn
            // 
            this.labelSelectOn.AutoSize = true;
            this.labelSelectOn.Location = new Point(44, 178);
            this.labelSelectOn.Name = "labelSelectOn";
            this.labelSelectOn.Size = new Size(54, 13);
            this.labelSelectOn.TabIndex = 20;
            this.labelSelectOn.Text = "Select On";
            // 
            // TextBoxTargetPrice
            // 
            this.TextBoxTargetPrice.Location = new Point(104, 149);
            this.TextBoxTargetPrice.Name = "TextBoxTargetPrice";
            this.TextBoxTargetPrice.Size = new Size(224, 20);
            this.TextBoxTargetPrice.TabIndex = 21;
            // 
            // labelTargetPrice
            // 
            this.labelTargetPrice.AutoSize = true;
            this.labelTargetPrice.Location = new Point(32, 152);
            this.labelTargetPrice.Name = "labelTargetPrice";
            this.labelTargetPrice.Size = new Size(65, 13);
            this.labelTargetPrice.TabIndex = 18;
            this.labelTargetPrice.Text = "Target Price";
            // 
            // TextBoxListPrice
            // 
            this.TextBoxListPrice.Location = new Point(104, 123);
            this.TextBoxListPrice.Name = "TextBoxListPrice";
            this.TextBoxListPrice.Size = new Size(224, 20);
            this.TextBoxListPrice.TabIndex = 19;
            // 
            // labelListPrice
            // 
            this.labelListPrice.AutoSize = true;
            this.labelListPrice.Location = new Point(48, 126);
            this.labelListPrice.Name = "labelListPrice";
            this.labelListPrice.Size = new Size(50, 13);
            this.labelListPrice.TabIndex = 9;
            this.labelListPrice.Text = "List Price";
            // 
            // TextBoxDescription
            // 
            this.TextBoxDescription.Location = new Point(104, 97);
            this.TextBoxDescription.Name = "TextBoxDescription";
            this.TextBoxDescription.Size = new Size(224, 20);
            this.TextBoxDescription.TabIndex = 17;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(38, 100);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(60, 13);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description";
            // 
            // TextBoxVendorSKU
            // 
            this.TextBoxVendorSKU.Location = new Point(104, 71);
            this.TextBoxVendorSKU.Name = "TextBoxVendorSKU";
            this.TextBoxVendorSKU.Size = new Size(224, 20);
            this.TextBoxVendorSKU.TabIndex = 15;
            // 
            // labelVendorSKU
            // 
            this.labelVendorSKU.AutoSize = true;
            this.labelVendorSKU.Location = new Point(32, 74);
            this.labelVendorSKU.Name = "labelVendorSKU";
            this.labelVendorSKU.Size = new Size(66, 13);
            this.labelVendorSKU.TabIndex = 6;
            this.labelVendorSKU.Text = "Vendor SKU";
            // 
            // TextBoxVendorNumber
            // 
            this.TextBoxVendorNumber.Location = new Point(103, 45);
            this.TextBoxVendorNumber.Name = "TextBoxVendorNumber";
            this.TextBoxVendorNumber.Size = new Size(225, 20);
            this.TextBoxVendorNumber.TabIndex = 13;
            // 
            // labelVendorNumber
            // 
            this.labelVendorNumber.AutoSize = true;
            this.labelVendorNumber.Location = new Point(17, 48);
            this.labelVendorNumber.Name = "labelVendorNumber";
            this.labelVendorNumber.Size = new Size(81, 13);
            this.labelVendorNumber.TabIndex = 4;
            this.labelVendorNumber.Text = "Vendor Number";
            // 
            // TextBoxItemNumber
            // 
            this.TextBoxItemNumber.Location = new Point(103, 19);
            this.TextBoxItemNumber.Name = "TextBoxItemNumber";
            this.TextBoxItemNumber.Size = new Size(225, 20);
            this.TextBoxItemNumber.TabIndex = 11;
            // 
            // labelItemNumber
            // 
            this.labelItemNumber.AutoSize = true;
            this.labelItemNumber.Location = new Point(30, 22);
            this.labelItemNumber.Name = "labelItemNumber";
            this.labelItemNumber.Size = new Size(67, 13);
            this.labelItemNumber.TabIndex = 2;
            this.labelItemNumber.Text = "Item Number";
            // 
            // TextBoxTableName
            // 
            this.TextBoxTableName.Location = new Point(77, 18);
            this.TextBoxTableName.Name = "TextBoxTableName";
            this.TextBoxTableName.Size = new Size(260, 20);
            this.TextBoxTableName.TabIndex = 10;
            // 
            // labelTableName
            // 
            this.labelTableName.AutoSize = true;
            this.labelTableName.Location = new Point(6, 21);
            this.labelTableName.Name = "labelTableName";
            this.labelTableName.Size = new Size(65, 13);
            this.labelTableName.TabIndex = 0;
            this.labelTableName.Text = "Table Name";
            // 
            // ButtonCloseMain
            // 
            this.ButtonCloseMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ButtonCloseMain.FlatStyle = FlatStyle.Flat;
            this.ButtonCloseMain.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ButtonCloseMain.ForeColor = SystemColors.ControlLightLight;
            this.ButtonCloseMain.Location = new Point(479, 7);
            this.ButtonCloseMain.Name = "ButtonCloseMain";
            this.ButtonCloseMain.Size = new Size(20, 20);
            this.ButtonCloseMain.TabIndex = 52;
            this.ButtonCloseMain.Text = "X";
            this.ButtonCloseMain.UseVisualStyleBackColor = true;
            this.ButtonCloseMain.Click += new System.EventHandler(this.ButtonCloseMain_Click_1);
            // 
            // MoveBar
            // 
            this.MoveBar.BackColor = Color.Black;
            this.MoveBar.Dock = DockStyle.Top;
            this.MoveBar.Location = new Point(0, 0);
            this.MoveBar.Name = "MoveBar";
            this.MoveBar.Size = new Size(506, 39);
            this.MoveBar.TabIndex = 53;
            this.MoveBar.TextAlign = ContentAlignment.MiddleCenter;
            this.MoveBar.MouseDown += new MouseEventHandler(this.MoveBar_MouseDown);
            this.MoveBar.MouseMove += new MouseEventHandler(this.MoveBar_MouseMove);
            // 
            // DBProfileView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlDarkDark;
            this.ClientSize = new Size(506, 592);
            this.Controls.Add(this.ButtonCloseMain);
            this.Controls.Add(this.groupBoxTableInfo);
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.ButtonSave);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.groupBoxType);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.MoveBar);
            this.ForeColor = SystemColors.ControlLightLight;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DBProfileView";
            this.Text = "Database";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DBProfileView_Load);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.groupBoxTableInfo.ResumeLayout(false);
            this.groupBoxTableInfo.PerformLayout();
            this.groupBoxColumnNames.ResumeLayout(false);
            this.groupBoxColumnNames.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelName;
        private Label labelServer;
        private RadioButton RadioButtonCSV_XLS;
        private Button ButtonCancel;
        private GroupBox groupBoxType;
        private RadioButton RadioButtonLocalSQLite;
        private RadioButton RadioButtonMSSQL;
        private RadioButton RadioButtonMySQL;
        private TextBox TextBoxName;
        private Button ButtonSave;
        private TextBox TextBoxServer;
        private Label labelPort;
        private TextBox TextBoxPort;
        private Label labelDatabase;
        private TextBox TextBoxDatabase;
        private Label labelUsername;
        private TextBox TextBoxUsername;
        private Label labelPassword;
        private TextBox TextBoxPassword;
        private GroupBox groupBoxConnection;
        private Button ButtonBrowseDatabase;
        private GroupBox groupBoxTableInfo;
        private TextBox TextBoxTableName;
        private Label labelTableName;
        private GroupBox groupBoxColumnNames;
        private Label labelSelectOn;
        private TextBox TextBoxTargetPrice;
        private Label labelTargetPrice;
        private TextBox TextBoxListPrice;
        private Label labelListPrice;
        private TextBox TextBoxDescription;
        private Label labelDescription;
        private TextBox TextBoxVendorSKU;
        private Label labelVendorSKU;
        private TextBox TextBoxVendorNumber;
        private Label labelVendorNumber;
        private TextBox TextBoxItemNumber;
        private Label labelItemNumber;
        private ComboBox ComboBoxSelectOn;
        private ComboBox ComboBoxTargetPrice;
        private ComboBox ComboBoxListPrice;
        private ComboBox ComboBoxDescription;
        private ComboBox ComboBoxVendorSKU;
        private ComboBox ComboBoxVendorNumber;
        private ComboBox ComboBoxItemNumber;
        private TextBox TextBoxSelectOn;
        private Button ButtonTestConnection;
        private Button ButtonCloseMain;
        private Label MoveBar;
    }
}
