using System.Drawing;
using System.Windows.Forms;

namespace DrabeTec
{
    partial class DBProfileView
    {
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
            this.labelName = new System.Windows.Forms.Label();
            this.labelServer = new System.Windows.Forms.Label();
            this.RadioButtonCSV_XLS = new BrineTra.QUARILIXRadioToggle();
            this.RadioButtonLocalSQLite = new BrineTra.QUARILIXRadioToggle();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.RadioButtonMySQL = new BrineTra.QUARILIXRadioToggle();
            this.TextBoxName = new System.Windows.Forms.TextBox();
            this.ButtonSave = new System.Windows.Forms.Button();
            this.TextBoxServer = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.TextBoxPort = new System.Windows.Forms.TextBox();
            this.labelDatabase = new System.Windows.Forms.Label();
            this.TextBoxDatabase = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.TextBoxUsername = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.TextBoxPassword = new System.Windows.Forms.TextBox();
            this.groupBoxConnection = new System.Windows.Forms.GroupBox();
            this.ButtonTestConnection = new System.Windows.Forms.Button();
            this.groupBoxTableInfo = new System.Windows.Forms.GroupBox();
            this.groupBoxColumnNames = new System.Windows.Forms.GroupBox();
            this.ComboBoxShowDate = new System.Windows.Forms.ComboBox();
            this.ComboBoxAddedOn = new System.Windows.Forms.ComboBox();
            this.ComboBoxQuantity = new System.Windows.Forms.ComboBox();
            this.ComboBoxTargetPrice = new System.Windows.Forms.ComboBox();
            this.ComboBoxListPrice = new System.Windows.Forms.ComboBox();
            this.ComboBoxDescription = new System.Windows.Forms.ComboBox();
            this.ComboBoxVendorSKU = new System.Windows.Forms.ComboBox();
            this.ComboBoxVendorNumber = new System.Windows.Forms.ComboBox();
            this.ComboBoxItemNumber = new System.Windows.Forms.ComboBox();
            this.TextBoxShowDate = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TextBoxAddedOn = new System.Windows.Forms.TextBox();
            this.labelSelectOn = new System.Windows.Forms.Label();
            this.TextBoxQuantity = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxTargetPrice = new System.Windows.Forms.TextBox();
            this.labelTargetPrice = new System.Windows.Forms.Label();
            this.TextBoxListPrice = new System.Windows.Forms.TextBox();
            this.labelListPrice = new System.Windows.Forms.Label();
            this.TextBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.TextBoxVendorSKU = new System.Windows.Forms.TextBox();
            this.labelVendorSKU = new System.Windows.Forms.Label();
            this.TextBoxVendorNumber = new System.Windows.Forms.TextBox();
            this.labelVendorNumber = new System.Windows.Forms.Label();
            this.TextBoxItemNumber = new System.Windows.Forms.TextBox();
            this.labelItemNumber = new System.Windows.Forms.Label();
            this.TextBoxTableName = new System.Windows.Forms.TextBox();
            this.labelTableName = new System.Windows.Forms.Label();
            this.ButtonCloseMain = new System.Windows.Forms.Button();
            this.MoveBar = new System.Windows.Forms.Label();
            this.groupBoxType.SuspendLayout();
            this.groupBoxConnection.SuspendLayout();
            this.groupBoxTableInfo.SuspendLayout();
            this.groupBoxColumnNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.BackColor = System.Drawing.Color.Black;
            this.labelName.Location = new System.Drawing.Point(48, 57);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = false;
            this.labelServer.Location = new System.Drawing.Point(18, 28);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(104, 18);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server URL";
            this.labelServer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RadioButtonCSV_XLS
            // 
            this.RadioButtonCSV_XLS.Appearance = System.Windows.Forms.Appearance.Button;
            this.RadioButtonCSV_XLS.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonCSV_XLS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RadioButtonCSV_XLS.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.RadioButtonCSV_XLS.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.RadioButtonCSV_XLS.Location = new System.Drawing.Point(12, 19);
            this.RadioButtonCSV_XLS.Name = "RadioButtonCSV_XLS";
            this.RadioButtonCSV_XLS.Size = new System.Drawing.Size(70, 23);
            this.RadioButtonCSV_XLS.TabIndex = 2;
            this.RadioButtonCSV_XLS.TabStop = true;
            this.RadioButtonCSV_XLS.Text = "CSV/XLS";
            this.RadioButtonCSV_XLS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RadioButtonCSV_XLS.UseVisualStyleBackColor = true;
            this.RadioButtonCSV_XLS.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // RadioButtonLocalSQLite
            // 
            this.RadioButtonLocalSQLite.Appearance = System.Windows.Forms.Appearance.Button;
            this.RadioButtonLocalSQLite.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonLocalSQLite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RadioButtonLocalSQLite.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.RadioButtonLocalSQLite.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.RadioButtonLocalSQLite.Location = new System.Drawing.Point(88, 19);
            this.RadioButtonLocalSQLite.Name = "RadioButtonLocalSQLite";
            this.RadioButtonLocalSQLite.Size = new System.Drawing.Size(92, 23);
            this.RadioButtonLocalSQLite.TabIndex = 3;
            this.RadioButtonLocalSQLite.TabStop = true;
            this.RadioButtonLocalSQLite.Text = "Local SQLite";
            this.RadioButtonLocalSQLite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RadioButtonLocalSQLite.UseVisualStyleBackColor = true;
            this.RadioButtonLocalSQLite.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCancel.Location = new System.Drawing.Point(636, 714);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(92, 28);
            this.ButtonCancel.TabIndex = 51;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.RadioButtonLocalSQLite);
            this.groupBoxType.Controls.Add(this.RadioButtonMySQL);
            this.groupBoxType.Controls.Add(this.RadioButtonCSV_XLS);
            this.groupBoxType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxType.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxType.Location = new System.Drawing.Point(32, 88);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(336, 52);
            this.groupBoxType.TabIndex = 2;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "Type";
            // 
            // RadioButtonMySQL
            // 
            this.RadioButtonMySQL.Appearance = System.Windows.Forms.Appearance.Button;
            this.RadioButtonMySQL.BackColor = System.Drawing.Color.Transparent;
            this.RadioButtonMySQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RadioButtonMySQL.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.RadioButtonMySQL.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.RadioButtonMySQL.Location = new System.Drawing.Point(194, 19);
            this.RadioButtonMySQL.Name = "RadioButtonMySQL";
            this.RadioButtonMySQL.Size = new System.Drawing.Size(72, 23);
            this.RadioButtonMySQL.TabIndex = 4;
            this.RadioButtonMySQL.TabStop = true;
            this.RadioButtonMySQL.Text = "MySQL";
            this.RadioButtonMySQL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RadioButtonMySQL.UseVisualStyleBackColor = true;
            this.RadioButtonMySQL.CheckedChanged += new System.EventHandler(this.RadioButtonDB_CheckedChanged);
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new System.Drawing.Point(96, 53);
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(300, 20);
            this.TextBoxName.TabIndex = 1;
            // 
            // ButtonSave
            // 
            this.ButtonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSave.Location = new System.Drawing.Point(534, 714);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new System.Drawing.Size(92, 28);
            this.ButtonSave.TabIndex = 50;
            this.ButtonSave.Text = "Save";
            this.ButtonSave.UseVisualStyleBackColor = true;
            this.ButtonSave.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // TextBoxServer
            // 
            this.TextBoxServer.Location = new System.Drawing.Point(130, 24);
            this.TextBoxServer.Name = "TextBoxServer";
            this.TextBoxServer.Size = new System.Drawing.Size(550, 20);
            this.TextBoxServer.TabIndex = 5;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = false;
            this.labelPort.Location = new System.Drawing.Point(18, 58);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(104, 18);
            this.labelPort.TabIndex = 8;
            this.labelPort.Text = "Port";
            this.labelPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPort
            // 
            this.TextBoxPort.Location = new System.Drawing.Point(130, 54);
            this.TextBoxPort.Name = "TextBoxPort";
            this.TextBoxPort.Size = new System.Drawing.Size(92, 20);
            this.TextBoxPort.TabIndex = 6;
            // 
            // labelDatabase
            // 
            this.labelDatabase.AutoSize = false;
            this.labelDatabase.Location = new System.Drawing.Point(18, 88);
            this.labelDatabase.Name = "labelDatabase";
            this.labelDatabase.Size = new System.Drawing.Size(104, 18);
            this.labelDatabase.TabIndex = 10;
            this.labelDatabase.Text = "Database";
            this.labelDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxDatabase
            // 
            this.TextBoxDatabase.Location = new System.Drawing.Point(130, 84);
            this.TextBoxDatabase.Name = "TextBoxDatabase";
            this.TextBoxDatabase.Size = new System.Drawing.Size(550, 20);
            this.TextBoxDatabase.TabIndex = 7;
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = false;
            this.labelUsername.Location = new System.Drawing.Point(18, 118);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(104, 18);
            this.labelUsername.TabIndex = 12;
            this.labelUsername.Text = "Username";
            this.labelUsername.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxUsername
            // 
            this.TextBoxUsername.Location = new System.Drawing.Point(130, 114);
            this.TextBoxUsername.Name = "TextBoxUsername";
            this.TextBoxUsername.Size = new System.Drawing.Size(360, 20);
            this.TextBoxUsername.TabIndex = 8;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = false;
            this.labelPassword.Location = new System.Drawing.Point(18, 148);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(104, 18);
            this.labelPassword.TabIndex = 14;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxPassword
            // 
            this.TextBoxPassword.Location = new System.Drawing.Point(130, 144);
            this.TextBoxPassword.Name = "TextBoxPassword";
            this.TextBoxPassword.PasswordChar = '*';
            this.TextBoxPassword.Size = new System.Drawing.Size(360, 20);
            this.TextBoxPassword.TabIndex = 9;
            // 
            // groupBoxConnection
            // 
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
            this.groupBoxConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxConnection.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxConnection.Location = new System.Drawing.Point(32, 152);
            this.groupBoxConnection.Name = "groupBoxConnection";
            this.groupBoxConnection.Size = new System.Drawing.Size(696, 178);
            this.groupBoxConnection.TabIndex = 16;
            this.groupBoxConnection.TabStop = false;
            this.groupBoxConnection.Text = "Connection";
            // 
            // ButtonTestConnection
            // 
            this.ButtonTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonTestConnection.Location = new System.Drawing.Point(546, 142);
            this.ButtonTestConnection.Name = "ButtonTestConnection";
            this.ButtonTestConnection.Size = new System.Drawing.Size(134, 24);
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
            this.groupBoxTableInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxTableInfo.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxTableInfo.Location = new System.Drawing.Point(32, 344);
            this.groupBoxTableInfo.Name = "groupBoxTableInfo";
            this.groupBoxTableInfo.Size = new System.Drawing.Size(696, 352);
            this.groupBoxTableInfo.TabIndex = 3;
            this.groupBoxTableInfo.TabStop = false;
            this.groupBoxTableInfo.Text = "Table Info";
            // 
            // groupBoxColumnNames
            // 
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxShowDate);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxAddedOn);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxQuantity);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxTargetPrice);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxListPrice);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxDescription);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxVendorSKU);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxVendorNumber);
            this.groupBoxColumnNames.Controls.Add(this.ComboBoxItemNumber);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxShowDate);
            this.groupBoxColumnNames.Controls.Add(this.label1);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxAddedOn);
            this.groupBoxColumnNames.Controls.Add(this.labelSelectOn);
            this.groupBoxColumnNames.Controls.Add(this.TextBoxQuantity);
            this.groupBoxColumnNames.Controls.Add(this.label2);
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
            this.groupBoxColumnNames.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxColumnNames.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBoxColumnNames.Location = new System.Drawing.Point(16, 62);
            this.groupBoxColumnNames.Name = "groupBoxColumnNames";
            this.groupBoxColumnNames.Size = new System.Drawing.Size(664, 284);
            this.groupBoxColumnNames.TabIndex = 2;
            this.groupBoxColumnNames.TabStop = false;
            this.groupBoxColumnNames.Text = "Column Names";
            // 
            // ComboBoxShowDate
            // 
            this.ComboBoxShowDate.Enabled = false;
            this.ComboBoxShowDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxShowDate.FormattingEnabled = true;
            this.ComboBoxShowDate.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxShowDate.Location = new System.Drawing.Point(544, 247);
            this.ComboBoxShowDate.Name = "ComboBoxShowDate";
            this.ComboBoxShowDate.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxShowDate.TabIndex = 24;
            this.ComboBoxShowDate.Text = "DATE";
            // 
            // ComboBoxAddedOn
            // 
            this.ComboBoxAddedOn.Enabled = false;
            this.ComboBoxAddedOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxAddedOn.FormattingEnabled = true;
            this.ComboBoxAddedOn.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxAddedOn.Location = new System.Drawing.Point(544, 219);
            this.ComboBoxAddedOn.Name = "ComboBoxAddedOn";
            this.ComboBoxAddedOn.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxAddedOn.TabIndex = 24;
            this.ComboBoxAddedOn.Text = "DATE";
            // 
            // ComboBoxQuantity
            // 
            this.ComboBoxQuantity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxQuantity.FormattingEnabled = true;
            this.ComboBoxQuantity.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxQuantity.Location = new System.Drawing.Point(544, 191);
            this.ComboBoxQuantity.Name = "ComboBoxQuantity";
            this.ComboBoxQuantity.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxQuantity.TabIndex = 22;
            this.ComboBoxQuantity.Text = "string";
            // 
            // ComboBoxTargetPrice
            // 
            this.ComboBoxTargetPrice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxTargetPrice.FormattingEnabled = true;
            this.ComboBoxTargetPrice.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxTargetPrice.Location = new System.Drawing.Point(544, 163);
            this.ComboBoxTargetPrice.Name = "ComboBoxTargetPrice";
            this.ComboBoxTargetPrice.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxTargetPrice.TabIndex = 22;
            this.ComboBoxTargetPrice.Text = "string";
            // 
            // ComboBoxListPrice
            // 
            this.ComboBoxListPrice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxListPrice.FormattingEnabled = true;
            this.ComboBoxListPrice.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxListPrice.Location = new System.Drawing.Point(544, 135);
            this.ComboBoxListPrice.Name = "ComboBoxListPrice";
            this.ComboBoxListPrice.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxListPrice.TabIndex = 20;
            this.ComboBoxListPrice.Text = "string";
            // 
            // ComboBoxDescription
            // 
            this.ComboBoxDescription.Enabled = false;
            this.ComboBoxDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxDescription.FormattingEnabled = true;
            this.ComboBoxDescription.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxDescription.Location = new System.Drawing.Point(544, 107);
            this.ComboBoxDescription.Name = "ComboBoxDescription";
            this.ComboBoxDescription.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxDescription.TabIndex = 18;
            this.ComboBoxDescription.Text = "string";
            // 
            // ComboBoxVendorSKU
            // 
            this.ComboBoxVendorSKU.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxVendorSKU.FormattingEnabled = true;
            this.ComboBoxVendorSKU.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxVendorSKU.Location = new System.Drawing.Point(544, 79);
            this.ComboBoxVendorSKU.Name = "ComboBoxVendorSKU";
            this.ComboBoxVendorSKU.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxVendorSKU.TabIndex = 16;
            this.ComboBoxVendorSKU.Text = "string";
            // 
            // ComboBoxVendorNumber
            // 
            this.ComboBoxVendorNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxVendorNumber.FormattingEnabled = true;
            this.ComboBoxVendorNumber.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxVendorNumber.Location = new System.Drawing.Point(544, 51);
            this.ComboBoxVendorNumber.Name = "ComboBoxVendorNumber";
            this.ComboBoxVendorNumber.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxVendorNumber.TabIndex = 14;
            this.ComboBoxVendorNumber.Text = "int";
            // 
            // ComboBoxItemNumber
            // 
            this.ComboBoxItemNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxItemNumber.FormattingEnabled = true;
            this.ComboBoxItemNumber.Items.AddRange(new object[] {
            "int",
            "string",
            "DATE"});
            this.ComboBoxItemNumber.Location = new System.Drawing.Point(544, 23);
            this.ComboBoxItemNumber.Name = "ComboBoxItemNumber";
            this.ComboBoxItemNumber.Size = new System.Drawing.Size(104, 21);
            this.ComboBoxItemNumber.TabIndex = 12;
            this.ComboBoxItemNumber.Text = "string";
            // 
            // TextBoxShowDate
            // 
            this.TextBoxShowDate.Location = new System.Drawing.Point(130, 248);
            this.TextBoxShowDate.Name = "TextBoxShowDate";
            this.TextBoxShowDate.Size = new System.Drawing.Size(402, 20);
            this.TextBoxShowDate.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = false;
            this.label1.Location = new System.Drawing.Point(16, 251);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 18);
            this.label1.TabIndex = 20;
            this.label1.Text = "ShowDate";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxAddedOn
            // 
            this.TextBoxAddedOn.Location = new System.Drawing.Point(130, 220);
            this.TextBoxAddedOn.Name = "TextBoxAddedOn";
            this.TextBoxAddedOn.Size = new System.Drawing.Size(402, 20);
            this.TextBoxAddedOn.TabIndex = 23;
            // 
            // labelSelectOn
            // 
            this.labelSelectOn.AutoSize = false;
            this.labelSelectOn.Location = new System.Drawing.Point(16, 223);
            this.labelSelectOn.Name = "labelSelectOn";
            this.labelSelectOn.Size = new System.Drawing.Size(104, 18);
            this.labelSelectOn.TabIndex = 20;
            this.labelSelectOn.Text = "Added On";
            this.labelSelectOn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxQuantity
            // 
            this.TextBoxQuantity.Location = new System.Drawing.Point(130, 192);
            this.TextBoxQuantity.Name = "TextBoxQuantity";
            this.TextBoxQuantity.Size = new System.Drawing.Size(402, 20);
            this.TextBoxQuantity.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.AutoSize = false;
            this.label2.Location = new System.Drawing.Point(16, 195);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 18);
            this.label2.TabIndex = 18;
            this.label2.Text = "Quantity";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxTargetPrice
            // 
            this.TextBoxTargetPrice.Location = new System.Drawing.Point(130, 164);
            this.TextBoxTargetPrice.Name = "TextBoxTargetPrice";
            this.TextBoxTargetPrice.Size = new System.Drawing.Size(402, 20);
            this.TextBoxTargetPrice.TabIndex = 21;
            // 
            // labelTargetPrice
            // 
            this.labelTargetPrice.AutoSize = false;
            this.labelTargetPrice.Location = new System.Drawing.Point(16, 167);
            this.labelTargetPrice.Name = "labelTargetPrice";
            this.labelTargetPrice.Size = new System.Drawing.Size(104, 18);
            this.labelTargetPrice.TabIndex = 18;
            this.labelTargetPrice.Text = "Target Price";
            this.labelTargetPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxListPrice
            // 
            this.TextBoxListPrice.Location = new System.Drawing.Point(130, 136);
            this.TextBoxListPrice.Name = "TextBoxListPrice";
            this.TextBoxListPrice.Size = new System.Drawing.Size(402, 20);
            this.TextBoxListPrice.TabIndex = 19;
            // 
            // labelListPrice
            // 
            this.labelListPrice.AutoSize = false;
            this.labelListPrice.Location = new System.Drawing.Point(16, 139);
            this.labelListPrice.Name = "labelListPrice";
            this.labelListPrice.Size = new System.Drawing.Size(104, 18);
            this.labelListPrice.TabIndex = 9;
            this.labelListPrice.Text = "List Price";
            this.labelListPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxDescription
            // 
            this.TextBoxDescription.Location = new System.Drawing.Point(130, 108);
            this.TextBoxDescription.Name = "TextBoxDescription";
            this.TextBoxDescription.Size = new System.Drawing.Size(402, 20);
            this.TextBoxDescription.TabIndex = 17;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = false;
            this.labelDescription.Location = new System.Drawing.Point(16, 111);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(104, 18);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxVendorSKU
            // 
            this.TextBoxVendorSKU.Location = new System.Drawing.Point(130, 80);
            this.TextBoxVendorSKU.Name = "TextBoxVendorSKU";
            this.TextBoxVendorSKU.Size = new System.Drawing.Size(402, 20);
            this.TextBoxVendorSKU.TabIndex = 15;
            // 
            // labelVendorSKU
            // 
            this.labelVendorSKU.AutoSize = false;
            this.labelVendorSKU.Location = new System.Drawing.Point(16, 83);
            this.labelVendorSKU.Name = "labelVendorSKU";
            this.labelVendorSKU.Size = new System.Drawing.Size(104, 18);
            this.labelVendorSKU.TabIndex = 6;
            this.labelVendorSKU.Text = "Vendor SKU";
            this.labelVendorSKU.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxVendorNumber
            // 
            this.TextBoxVendorNumber.Location = new System.Drawing.Point(130, 52);
            this.TextBoxVendorNumber.Name = "TextBoxVendorNumber";
            this.TextBoxVendorNumber.Size = new System.Drawing.Size(402, 20);
            this.TextBoxVendorNumber.TabIndex = 13;
            // 
            // labelVendorNumber
            // 
            this.labelVendorNumber.AutoSize = false;
            this.labelVendorNumber.Location = new System.Drawing.Point(16, 55);
            this.labelVendorNumber.Name = "labelVendorNumber";
            this.labelVendorNumber.Size = new System.Drawing.Size(104, 18);
            this.labelVendorNumber.TabIndex = 4;
            this.labelVendorNumber.Text = "Vendor Number";
            this.labelVendorNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxItemNumber
            // 
            this.TextBoxItemNumber.Location = new System.Drawing.Point(130, 24);
            this.TextBoxItemNumber.Name = "TextBoxItemNumber";
            this.TextBoxItemNumber.Size = new System.Drawing.Size(402, 20);
            this.TextBoxItemNumber.TabIndex = 11;
            // 
            // labelItemNumber
            // 
            this.labelItemNumber.AutoSize = false;
            this.labelItemNumber.Location = new System.Drawing.Point(16, 27);
            this.labelItemNumber.Name = "labelItemNumber";
            this.labelItemNumber.Size = new System.Drawing.Size(104, 18);
            this.labelItemNumber.TabIndex = 2;
            this.labelItemNumber.Text = "Item Number";
            this.labelItemNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxTableName
            // 
            this.TextBoxTableName.Location = new System.Drawing.Point(130, 24);
            this.TextBoxTableName.Name = "TextBoxTableName";
            this.TextBoxTableName.Size = new System.Drawing.Size(390, 20);
            this.TextBoxTableName.TabIndex = 10;
            // 
            // labelTableName
            // 
            this.labelTableName.AutoSize = false;
            this.labelTableName.Location = new System.Drawing.Point(18, 28);
            this.labelTableName.Name = "labelTableName";
            this.labelTableName.Size = new System.Drawing.Size(104, 18);
            this.labelTableName.TabIndex = 0;
            this.labelTableName.Text = "Table Name";
            this.labelTableName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ButtonCloseMain
            // 
            this.ButtonCloseMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ButtonCloseMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCloseMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonCloseMain.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonCloseMain.Location = new System.Drawing.Point(728, 10);
            this.ButtonCloseMain.Name = "ButtonCloseMain";
            this.ButtonCloseMain.Size = new System.Drawing.Size(20, 20);
            this.ButtonCloseMain.TabIndex = 52;
            this.ButtonCloseMain.Text = "X";
            this.ButtonCloseMain.UseVisualStyleBackColor = true;
            this.ButtonCloseMain.Click += new System.EventHandler(this.ButtonCloseMain_Click_1);
            // 
            // MoveBar
            // 
            this.MoveBar.BackColor = System.Drawing.Color.Black;
            this.MoveBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.MoveBar.Location = new System.Drawing.Point(0, 0);
            this.MoveBar.Name = "MoveBar";
            this.MoveBar.Size = new System.Drawing.Size(760, 40);
            this.MoveBar.TabIndex = 53;
            this.MoveBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MoveBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseDown);
            this.MoveBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveBar_MouseMove);
            // 
            // DBProfileView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(760, 760);
            this.Controls.Add(this.ButtonCloseMain);
            this.Controls.Add(this.groupBoxTableInfo);
            this.Controls.Add(this.groupBoxConnection);
            this.Controls.Add(this.ButtonSave);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.groupBoxType);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.MoveBar);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DBProfileView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DBProfileView_Load);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxConnection.ResumeLayout(false);
            this.groupBoxConnection.PerformLayout();
            this.groupBoxTableInfo.ResumeLayout(false);
            this.groupBoxTableInfo.PerformLayout();
            this.groupBoxColumnNames.ResumeLayout(false);
            this.groupBoxColumnNames.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Button ButtonCancel;
        private GroupBox groupBoxType;
        private Label labelName;
        private Label labelServer;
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
        private ComboBox ComboBoxAddedOn;
        private ComboBox ComboBoxTargetPrice;
        private ComboBox ComboBoxListPrice;
        private ComboBox ComboBoxDescription;
        private ComboBox ComboBoxVendorSKU;
        private ComboBox ComboBoxVendorNumber;
        private ComboBox ComboBoxItemNumber;
        private TextBox TextBoxAddedOn;
        private Button ButtonTestConnection;
        private Button ButtonCloseMain;
        private Label MoveBar;
        public QUARILIXRadioToggle RadioButtonCSV_XLS;
        public QUARILIXRadioToggle RadioButtonLocalSQLite;
        public QUARILIXRadioToggle RadioButtonMySQL;
        private ComboBox ComboBoxShowDate;
        private TextBox TextBoxShowDate;
        private Label label1;
        private ComboBox ComboBoxQuantity;
        private TextBox TextBoxQuantity;
        private Label label2;
    }
}
