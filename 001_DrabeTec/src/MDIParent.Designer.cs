using WelteVan;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.Sockets;
using System.Text.Json;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace DrabeTec
{
    partial class MDIParent
    {
        private global::System.Windows.Forms.Panel panel1;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.Panel panel2;
        private global::System.Windows.Forms.Button ButtonMin;
        private global::System.Windows.Forms.Button ButtonCloseMain;
        private global::System.Windows.Forms.PictureBox pictureBox1;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.Button buttonReset;
        private global::System.Windows.Forms.ComboBox comboBoxExtQty;
        private global::System.Windows.Forms.Button buttonAdd;
        private global::System.Windows.Forms.TextBox textBoxList;
        private global::System.Windows.Forms.TextBox textBoxPrice;
        private global::System.Windows.Forms.Button button2;
        private global::System.Windows.Forms.Button buttonUpdate;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.Label label6;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.TextBox textBoxDescPg1;
        private global::System.Windows.Forms.Label labelItem;
        private global::System.Windows.Forms.TextBox textBoxItemNumber;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.TextBox textBoxVSkuNum;
        private global::System.Windows.Forms.StatusStrip statusStrip1;
        private global::System.Windows.Forms.ToolStripStatusLabel labelDBStatus;
        private global::System.Windows.Forms.DateTimePicker dateTimePicker1;
        private global::System.Windows.Forms.Panel panel6;
        private global::System.Windows.Forms.Label label11;
        private global::System.Windows.Forms.Label label7;
        private global::System.Windows.Forms.TextBox textBoxSearch;
        private global::System.Windows.Forms.Label label12;
        private global::System.Windows.Forms.ComboBox comboBoxVendorID;
        private global::System.Windows.Forms.Label labelVendor;
        private global::System.Windows.Forms.Button buttonDelete;
        private global::System.Windows.Forms.Button buttonImport;
        private global::System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private global::System.Windows.Forms.ListView listView1;
        private global::System.Windows.Forms.ColumnHeader ItemNumber1;
        private global::System.Windows.Forms.ColumnHeader Description1;
        private global::System.Windows.Forms.ColumnHeader TargetPrice1;
        private global::System.Windows.Forms.ColumnHeader ListPrice1;
        private global::System.Windows.Forms.ColumnHeader VendorSKU1;
        private global::System.Windows.Forms.ColumnHeader Quantity1;
        private global::System.Windows.Forms.ColumnHeader AddedOn1;
        private global::System.Windows.Forms.ColumnHeader ShowDate1;
        private global::System.Windows.Forms.ListView listView2;
        private global::System.Windows.Forms.ColumnHeader ItemNumber;
        private global::System.Windows.Forms.ColumnHeader Description;
        private global::System.Windows.Forms.ColumnHeader TargetPrice;
        private global::System.Windows.Forms.ColumnHeader ListPrice;
        private global::System.Windows.Forms.ColumnHeader VendorSku;
        private global::System.Windows.Forms.ColumnHeader Quantity;
        private global::System.Windows.Forms.ColumnHeader AddedOn;
        private global::System.Windows.Forms.ColumnHeader ShowDate;
        private global::System.Windows.Forms.ComboBox comboBoxShowDate;
        private global::System.Windows.Forms.Label label8;
        private global::System.Windows.Forms.DateTimePicker dateTimePicker2;
        private global::System.Windows.Forms.Label label9;
        private global::System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private global::System.Windows.Forms.Button buttonRefreshDCB;
        public global::System.Windows.Forms.Button buttonLV2Print;
        private global::System.Windows.Forms.Panel panel3;
        private global::System.Windows.Forms.Label labelTotShows;
        private global::System.Windows.Forms.Label labelTotItems;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSummary;
        private global::System.Windows.Forms.Panel panelDBFull;
        private global::System.Windows.Forms.Panel panelRunList;
        private Button ButtonTab1;
        private Button ButtonTab2;
        private Button buttonPrevious;
        private Button buttonNext;
        private Label labelFound;
        private Panel panel4;
        private Panel panel5;
        private ListView listViewDocs;
        private Label labelDocsPath;
        private PictureBox pictureBox2;
        private Panel panel7;
        private Panel panel8;
        private Label labelCurrentPath;
        public Button buttonSavePDF;
        private Panel panelAdmin;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            panel1 = new Panel();
            buttonImport = new Button();
            label1 = new Label();
            buttonReset = new Button();
            panel2 = new Panel();
            label2 = new Label();
            pictureBox1 = new PictureBox();
            ButtonMin = new Button();
            ButtonCloseMain = new Button();
            labelVendor = new Label();
            comboBoxVendorID = new ComboBox();
            comboBoxExtQty = new ComboBox();
            buttonAdd = new Button();
            textBoxList = new TextBox();
            textBoxPrice = new TextBox();
            button2 = new Button();
            buttonUpdate = new Button();
            label4 = new Label();
            label6 = new Label();
            label5 = new Label();
            textBoxDescPg1 = new TextBox();
            labelItem = new Label();
            textBoxItemNumber = new TextBox();
            label3 = new Label();
            textBoxVSkuNum = new TextBox();
            statusStrip1 = new StatusStrip();
            labelDBStatus = new ToolStripStatusLabel();
            toolStripStatusLabel2 = new ToolStripStatusLabel();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            label7 = new Label();
            textBoxSearch = new TextBox();
            dateTimePicker1 = new DateTimePicker();
            label12 = new Label();
            panel6 = new Panel();
            dateTimePicker2 = new DateTimePicker();
            label11 = new Label();
            label9 = new Label();
            buttonDelete = new Button();
            listView1 = new ListView();
            ItemNumber1 = new ColumnHeader();
            Description1 = new ColumnHeader();
            TargetPrice1 = new ColumnHeader();
            ListPrice1 = new ColumnHeader();
            VendorSKU1 = new ColumnHeader();
            Quantity1 = new ColumnHeader();
            AddedOn1 = new ColumnHeader();
            ShowDate1 = new ColumnHeader();
            listView2 = new ListView();
            ItemNumber = new ColumnHeader();
            Description = new ColumnHeader();
            TargetPrice = new ColumnHeader();
            ListPrice = new ColumnHeader();
            VendorSku = new ColumnHeader();
            Quantity = new ColumnHeader();
            AddedOn = new ColumnHeader();
            ShowDate = new ColumnHeader();
            comboBoxShowDate = new ComboBox();
            label8 = new Label();
            buttonRefreshDCB = new Button();
            buttonLV2Print = new Button();
            panel3 = new Panel();
            flowLayoutPanelSummary = new FlowLayoutPanel();
            labelTotShows = new Label();
            labelTotItems = new Label();
            panelDBFull = new Panel();
            panel4 = new Panel();
            buttonPrevious = new Button();
            labelFound = new Label();
            buttonNext = new Button();
            panelRunList = new Panel();
            panel5 = new Panel();
            buttonSavePDF = new Button();
            ButtonTab1 = new Button();
            ButtonTab2 = new Button();
            listViewDocs = new ListView();
            labelDocsPath = new Label();
            pictureBox2 = new PictureBox();
            panel7 = new Panel();
            labelCurrentPath = new Label();
            panel8 = new Panel();
            panelAdmin = new Panel();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            statusStrip1.SuspendLayout();
            panel6.SuspendLayout();
            panel3.SuspendLayout();
            panelDBFull.SuspendLayout();
            panel4.SuspendLayout();
            panelRunList.SuspendLayout();
            panel5.SuspendLayout();
            ((ISupportInitialize)pictureBox2).BeginInit();
            panel7.SuspendLayout();
            panel8.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(20, 20, 20);
            panel1.Controls.Add(buttonImport);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(buttonReset);
            panel1.Dock = DockStyle.Left;
            panel1.Location = new Point(0, 34);
            panel1.Name = "panel1";
            panel1.Size = new Size(70, 1024);
            panel1.TabIndex = 2;
            // 
            // buttonImport
            // 
            buttonImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonImport.FlatStyle = FlatStyle.Flat;
            buttonImport.Location = new Point(6, 94);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new Size(59, 23);
            buttonImport.TabIndex = 3;
            buttonImport.Text = "Import";
            buttonImport.UseVisualStyleBackColor = true;
            buttonImport.Click += buttonImport_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Size = new Size(43, 13);
            label1.TabIndex = 2;
            label1.Text = "TOOLS";
            // 
            // buttonReset
            // 
            buttonReset.BackColor = Color.Maroon;
            buttonReset.FlatStyle = FlatStyle.Flat;
            buttonReset.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonReset.ForeColor = Color.White;
            buttonReset.Location = new Point(6, 48);
            buttonReset.Name = "buttonReset";
            buttonReset.Size = new Size(59, 27);
            buttonReset.TabIndex = 37;
            buttonReset.Text = "Reset";
            buttonReset.UseVisualStyleBackColor = false;
            buttonReset.Click += buttonReset_Click;
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(20, 20, 20);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(pictureBox1);
            panel2.Controls.Add(ButtonMin);
            panel2.Controls.Add(ButtonCloseMain);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(1920, 34);
            panel2.TabIndex = 4;
            panel2.DoubleClick += MoveBar_DoubleClick;
            panel2.MouseDown += MoveBar_MouseDown;
            panel2.MouseMove += MoveBar_MouseMove;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new Point(42, 9);
            label2.Name = "label2";
            label2.Size = new Size(175, 17);
            label2.TabIndex = 37;
            label2.Text = "QUARILIX Database Management";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(36, 31);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 6;
            pictureBox1.TabStop = false;
            // 
            // ButtonMin
            // 
            ButtonMin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ButtonMin.FlatStyle = FlatStyle.Flat;
            ButtonMin.Font = new Font("Segoe UI", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonMin.ForeColor = SystemColors.ControlLightLight;
            ButtonMin.Location = new Point(1870, 7);
            ButtonMin.Name = "ButtonMin";
            ButtonMin.Size = new Size(20, 20);
            ButtonMin.TabIndex = 34;
            ButtonMin.Text = "-";
            ButtonMin.UseVisualStyleBackColor = true;
            ButtonMin.Click += ButtonMin_Click;
            // 
            // ButtonCloseMain
            // 
            ButtonCloseMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ButtonCloseMain.FlatStyle = FlatStyle.Flat;
            ButtonCloseMain.Font = new Font("Segoe UI", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonCloseMain.ForeColor = SystemColors.ControlLightLight;
            ButtonCloseMain.Location = new Point(1895, 7);
            ButtonCloseMain.Name = "ButtonCloseMain";
            ButtonCloseMain.Size = new Size(20, 20);
            ButtonCloseMain.TabIndex = 36;
            ButtonCloseMain.Text = "X";
            ButtonCloseMain.UseVisualStyleBackColor = true;
            ButtonCloseMain.Click += ButtonCloseMain_Click;
            // 
            // labelVendor
            // 
            labelVendor.AutoSize = true;
            labelVendor.BackColor = System.Drawing.Color.Transparent;
            labelVendor.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelVendor.Location = new Point(14, 17);
            labelVendor.Name = "labelVendor";
            labelVendor.Size = new Size(50, 17);
            labelVendor.TabIndex = 31;
            labelVendor.Text = "Vendor";
            // 
            // comboBoxVendorID
            // 
            comboBoxVendorID.BackColor = SystemColors.ControlDarkDark;
            comboBoxVendorID.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVendorID.FlatStyle = FlatStyle.Flat;
            comboBoxVendorID.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBoxVendorID.ForeColor = SystemColors.ControlLightLight;
            comboBoxVendorID.FormattingEnabled = true;
            comboBoxVendorID.Location = new Point(71, 11);
            comboBoxVendorID.Name = "comboBoxVendorID";
            comboBoxVendorID.Size = new Size(216, 25);
            comboBoxVendorID.TabIndex = 30;
            // 
            // comboBoxExtQty
            // 
            comboBoxExtQty.BackColor = SystemColors.ControlDarkDark;
            comboBoxExtQty.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxExtQty.FlatStyle = FlatStyle.Flat;
            comboBoxExtQty.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBoxExtQty.ForeColor = SystemColors.ControlLightLight;
            comboBoxExtQty.FormattingEnabled = true;
            comboBoxExtQty.Location = new Point(102, 371);
            comboBoxExtQty.Name = "comboBoxExtQty";
            comboBoxExtQty.Size = new Size(104, 25);
            comboBoxExtQty.TabIndex = 2;
            // 
            // buttonAdd
            // 
            buttonAdd.FlatStyle = FlatStyle.Flat;
            buttonAdd.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonAdd.Location = new Point(212, 308);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(75, 23);
            buttonAdd.TabIndex = 17;
            buttonAdd.Text = "ADD";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // textBoxList
            // 
            textBoxList.BackColor = SystemColors.ControlDarkDark;
            textBoxList.BorderStyle = BorderStyle.FixedSingle;
            textBoxList.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxList.ForeColor = SystemColors.ControlLightLight;
            textBoxList.Location = new Point(102, 308);
            textBoxList.Name = "textBoxList";
            textBoxList.Size = new Size(104, 25);
            textBoxList.TabIndex = 1;
            textBoxList.MouseClick += textBoxList_MouseClick;
            textBoxList.KeyPress += textBoxList_KeyPress;
            textBoxList.Leave += textBoxList_Leave;
            // 
            // textBoxPrice
            // 
            textBoxPrice.BackColor = SystemColors.ControlDarkDark;
            textBoxPrice.BorderStyle = BorderStyle.FixedSingle;
            textBoxPrice.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxPrice.ForeColor = SystemColors.ControlLightLight;
            textBoxPrice.Location = new Point(102, 339);
            textBoxPrice.Name = "textBoxPrice";
            textBoxPrice.Size = new Size(104, 25);
            textBoxPrice.TabIndex = 1;
            textBoxPrice.MouseClick += textBoxPrice_MouseClick;
            textBoxPrice.Leave += textBoxPrice_Leave;
            // 
            // button2
            // 
            button2.FlatStyle = FlatStyle.Flat;
            button2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button2.Location = new Point(212, 406);
            button2.Name = "button2";
            button2.Size = new Size(75, 23);
            button2.TabIndex = 18;
            button2.Text = "SEND";
            button2.UseVisualStyleBackColor = true;
            button2.Click += buttonSend_Click;
            // 
            // buttonUpdate
            // 
            buttonUpdate.FlatStyle = FlatStyle.Flat;
            buttonUpdate.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonUpdate.Location = new Point(212, 334);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new Size(75, 23);
            buttonUpdate.TabIndex = 18;
            buttonUpdate.Text = "UPDATE";
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += buttonUpdate_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new Point(14, 374);
            label4.Name = "label4";
            label4.Size = new Size(49, 17);
            label4.TabIndex = 0;
            label4.Text = "Ext Qty";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new Point(14, 310);
            label6.Name = "label6";
            label6.Size = new Size(59, 17);
            label6.TabIndex = 0;
            label6.Text = "List Price";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new Point(14, 341);
            label5.Name = "label5";
            label5.Size = new Size(77, 17);
            label5.TabIndex = 0;
            label5.Text = "Target Price";
            // 
            // textBoxDescPg1
            // 
            textBoxDescPg1.BackColor = SystemColors.ControlDarkDark;
            textBoxDescPg1.BorderStyle = BorderStyle.FixedSingle;
            textBoxDescPg1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxDescPg1.ForeColor = SystemColors.ControlLightLight;
            textBoxDescPg1.Location = new Point(15, 167);
            textBoxDescPg1.Multiline = true;
            textBoxDescPg1.Name = "textBoxDescPg1";
            textBoxDescPg1.ScrollBars = ScrollBars.Vertical;
            textBoxDescPg1.Size = new Size(272, 115);
            textBoxDescPg1.TabIndex = 16;
            textBoxDescPg1.KeyPress += textBoxDescPg1_KeyPress;
            // 
            // labelItem
            // 
            labelItem.AutoSize = true;
            labelItem.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelItem.Location = new Point(14, 102);
            labelItem.Name = "labelItem";
            labelItem.Size = new Size(33, 17);
            labelItem.TabIndex = 0;
            labelItem.Text = "Item";
            // 
            // textBoxItemNumber
            // 
            textBoxItemNumber.BackColor = SystemColors.ControlDarkDark;
            textBoxItemNumber.BorderStyle = BorderStyle.FixedSingle;
            textBoxItemNumber.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxItemNumber.ForeColor = SystemColors.ControlLightLight;
            textBoxItemNumber.Location = new Point(54, 99);
            textBoxItemNumber.Name = "textBoxItemNumber";
            textBoxItemNumber.Size = new Size(143, 25);
            textBoxItemNumber.TabIndex = 1;
            textBoxItemNumber.KeyPress += textBoxItemNumber_KeyPress;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new Point(14, 134);
            label3.Name = "label3";
            label3.Size = new Size(32, 17);
            label3.TabIndex = 0;
            label3.Text = "SKU";
            // 
            // textBoxVSkuNum
            // 
            textBoxVSkuNum.BackColor = SystemColors.ControlDarkDark;
            textBoxVSkuNum.BorderStyle = BorderStyle.FixedSingle;
            textBoxVSkuNum.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxVSkuNum.ForeColor = SystemColors.ControlLightLight;
            textBoxVSkuNum.Location = new Point(54, 132);
            textBoxVSkuNum.Name = "textBoxVSkuNum";
            textBoxVSkuNum.Size = new Size(143, 25);
            textBoxVSkuNum.TabIndex = 4;
            textBoxVSkuNum.KeyPress += textBoxVSkuNum_KeyPress;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { labelDBStatus, toolStripStatusLabel2, toolStripStatusLabel1 });
            statusStrip1.Location = new Point(0, 1058);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1920, 22);
            statusStrip1.TabIndex = 38;
            // 
            // labelDBStatus
            // 
            labelDBStatus.BackColor = System.Drawing.Color.Transparent;
            labelDBStatus.ForeColor = Color.Black;
            labelDBStatus.Name = "labelDBStatus";
            labelDBStatus.Size = new Size(55, 17);
            labelDBStatus.Text = "Database";
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.BackColor = System.Drawing.Color.Transparent;
            toolStripStatusLabel2.ForeColor = Color.Black;
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new Size(13, 17);
            toolStripStatusLabel2.Text = "||";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.BackColor = System.Drawing.Color.Transparent;
            toolStripStatusLabel1.ForeColor = Color.Black;
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(16, 17);
            toolStripStatusLabel1.Text = "...";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = System.Drawing.Color.Transparent;
            label7.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new Point(14, 17);
            label7.Name = "label7";
            label7.Size = new Size(47, 17);
            label7.TabIndex = 44;
            label7.Text = "Search";
            // 
            // textBoxSearch
            // 
            textBoxSearch.BackColor = SystemColors.ControlDarkDark;
            textBoxSearch.BorderStyle = BorderStyle.FixedSingle;
            textBoxSearch.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxSearch.ForeColor = SystemColors.ControlLightLight;
            textBoxSearch.Location = new Point(71, 13);
            textBoxSearch.Name = "textBoxSearch";
            textBoxSearch.Size = new Size(317, 25);
            textBoxSearch.TabIndex = 43;
            textBoxSearch.KeyPress += textBoxSearch_KeyPress;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dateTimePicker1.Format = DateTimePickerFormat.Short;
            dateTimePicker1.Location = new Point(102, 435);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(104, 25);
            dateTimePicker1.TabIndex = 19;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label12.Location = new Point(14, 441);
            label12.Name = "label12";
            label12.Size = new Size(70, 17);
            label12.TabIndex = 0;
            label12.Text = "Show Date";
            // 
            // panel6
            // 
            panel6.BackColor = Color.FromArgb(20, 20, 20);
            panel6.BorderStyle = BorderStyle.FixedSingle;
            panel6.Controls.Add(dateTimePicker2);
            panel6.Controls.Add(dateTimePicker1);
            panel6.Controls.Add(textBoxDescPg1);
            panel6.Controls.Add(labelVendor);
            panel6.Controls.Add(label6);
            panel6.Controls.Add(label11);
            panel6.Controls.Add(comboBoxVendorID);
            panel6.Controls.Add(comboBoxExtQty);
            panel6.Controls.Add(label9);
            panel6.Controls.Add(labelItem);
            panel6.Controls.Add(label12);
            panel6.Controls.Add(textBoxVSkuNum);
            panel6.Controls.Add(label5);
            panel6.Controls.Add(textBoxItemNumber);
            panel6.Controls.Add(buttonAdd);
            panel6.Controls.Add(label3);
            panel6.Controls.Add(textBoxList);
            panel6.Controls.Add(buttonDelete);
            panel6.Controls.Add(buttonUpdate);
            panel6.Controls.Add(button2);
            panel6.Controls.Add(textBoxPrice);
            panel6.Controls.Add(label4);
            panel6.Location = new Point(80, 40);
            panel6.Name = "panel6";
            panel6.Size = new Size(302, 478);
            panel6.TabIndex = 47;
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dateTimePicker2.Format = DateTimePickerFormat.Short;
            dateTimePicker2.Location = new Point(102, 407);
            dateTimePicker2.Name = "dateTimePicker2";
            dateTimePicker2.Size = new Size(104, 25);
            dateTimePicker2.TabIndex = 19;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label11.Location = new Point(14, 71);
            label11.Name = "label11";
            label11.Size = new Size(70, 17);
            label11.TabIndex = 0;
            label11.Text = "ITEM INFO";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label9.Location = new Point(14, 413);
            label9.Name = "label9";
            label9.Size = new Size(68, 17);
            label9.TabIndex = 0;
            label9.Text = "Added On";
            // 
            // buttonDelete
            // 
            buttonDelete.FlatStyle = FlatStyle.Flat;
            buttonDelete.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonDelete.Location = new Point(212, 365);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new Size(75, 23);
            buttonDelete.TabIndex = 18;
            buttonDelete.Text = "DELETE";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += buttonDelete_Click;
            // 
            // listView1
            // 
            listView1.BackColor = Color.FromArgb(20, 20, 20);
            listView1.BorderStyle = BorderStyle.None;
            listView1.Columns.AddRange(new ColumnHeader[] { ItemNumber1, Description1, TargetPrice1, ListPrice1, VendorSKU1, Quantity1, AddedOn1, ShowDate1 });
            listView1.Dock = DockStyle.Fill;
            listView1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            listView1.ForeColor = SystemColors.ControlLightLight;
            listView1.FullRowSelect = true;
            listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView1.HideSelection = false;
            listView1.Location = new Point(0, 52);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.OwnerDraw = true;
            listView1.Size = new Size(1288, 350);
            listView1.Sorting = SortOrder.Ascending;
            listView1.TabIndex = 49;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.DrawColumnHeader += ListView1_DrawColumnHeader;
            listView1.DrawItem += ListView1_DrawItem;
            listView1.DrawSubItem += ListView1_DrawSubItem;
            listView1.DoubleClick += listView_DoubleClick;
            // 
            // ItemNumber1
            // 
            ItemNumber1.Text = "Item Number";
            // 
            // Description1
            // 
            Description1.Text = "Description";
            // 
            // TargetPrice1
            // 
            TargetPrice1.Text = "Target Price";
            // 
            // ListPrice1
            // 
            ListPrice1.Text = "ListPrice";
            // 
            // VendorSKU1
            // 
            VendorSKU1.Text = "Vendor Sku";
            // 
            // Quantity1
            // 
            Quantity1.Text = "Quantity";
            // 
            // AddedOn1
            // 
            AddedOn1.Text = "Added On";
            // 
            // ShowDate1
            // 
            ShowDate1.Text = "Show Date";
            // 
            // listView2
            // 
            listView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView2.BackColor = Color.FromArgb(20, 20, 20);
            listView2.BorderStyle = BorderStyle.None;
            listView2.Columns.AddRange(new ColumnHeader[] { ItemNumber, Description, TargetPrice, ListPrice, VendorSku, Quantity, AddedOn, ShowDate });
            listView2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            listView2.ForeColor = SystemColors.ControlLightLight;
            listView2.FullRowSelect = true;
            listView2.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView2.HideSelection = false;
            listView2.Location = new Point(0, 62);
            listView2.MultiSelect = false;
            listView2.Name = "listView2";
            listView2.OwnerDraw = true;
            listView2.Size = new Size(1179, 468);
            listView2.Sorting = SortOrder.Ascending;
            listView2.TabIndex = 49;
            listView2.UseCompatibleStateImageBehavior = false;
            listView2.View = View.Details;
            listView2.DrawColumnHeader += ListView2_DrawColumnHeader;
            listView2.DrawItem += ListView2_DrawItem;
            listView2.DrawSubItem += ListView2_DrawSubItem;
            listView2.DoubleClick += listView_DoubleClick;
            // 
            // ItemNumber
            // 
            ItemNumber.Text = "Item Number";
            // 
            // Description
            // 
            Description.Text = "Description";
            // 
            // TargetPrice
            // 
            TargetPrice.Text = "Target Price";
            // 
            // ListPrice
            // 
            ListPrice.Text = "ListPrice";
            // 
            // VendorSku
            // 
            VendorSku.Text = "Vendor Sku";
            // 
            // Quantity
            // 
            Quantity.Text = "Quantity";
            // 
            // AddedOn
            // 
            AddedOn.Text = "Added On";
            // 
            // ShowDate
            // 
            ShowDate.Text = "Show Date";
            // 
            // comboBoxShowDate
            // 
            comboBoxShowDate.FlatStyle = FlatStyle.Flat;
            comboBoxShowDate.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBoxShowDate.FormattingEnabled = true;
            comboBoxShowDate.Location = new Point(14, 26);
            comboBoxShowDate.Name = "comboBoxShowDate";
            comboBoxShowDate.Size = new Size(121, 25);
            comboBoxShowDate.Sorted = true;
            comboBoxShowDate.TabIndex = 50;
            comboBoxShowDate.SelectedIndexChanged += comboBoxShowDate_SelectedIndexChanged;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = System.Drawing.Color.Transparent;
            label8.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label8.Location = new Point(11, 7);
            label8.Name = "label8";
            label8.Size = new Size(80, 17);
            label8.TabIndex = 51;
            label8.Text = "SHOW DATE";
            // 
            // buttonRefreshDCB
            // 
            buttonRefreshDCB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonRefreshDCB.FlatStyle = FlatStyle.Flat;
            buttonRefreshDCB.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonRefreshDCB.Location = new Point(1074, 26);
            buttonRefreshDCB.Name = "buttonRefreshDCB";
            buttonRefreshDCB.Size = new Size(92, 23);
            buttonRefreshDCB.TabIndex = 3;
            buttonRefreshDCB.Text = "REFRESH";
            buttonRefreshDCB.UseVisualStyleBackColor = true;
            buttonRefreshDCB.Click += buttonRefreshDCB_Click;
            // 
            // buttonLV2Print
            // 
            buttonLV2Print.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonLV2Print.Enabled = false;
            buttonLV2Print.FlatStyle = FlatStyle.Flat;
            buttonLV2Print.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonLV2Print.Location = new Point(1000, 26);
            buttonLV2Print.Name = "buttonLV2Print";
            buttonLV2Print.Size = new Size(68, 23);
            buttonLV2Print.TabIndex = 3;
            buttonLV2Print.Text = "PRINT";
            buttonLV2Print.UseVisualStyleBackColor = true;
            buttonLV2Print.Click += buttonLV2Print_Click;
            // 
            // panel3
            // 
            panel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel3.BackColor = Color.FromArgb(20, 20, 20);
            panel3.Controls.Add(flowLayoutPanelSummary);
            panel3.Controls.Add(labelTotShows);
            panel3.Controls.Add(labelTotItems);
            panel3.Dock = DockStyle.Right;
            panel3.Location = new Point(1703, 34);
            panel3.Name = "panel3";
            panel3.Size = new Size(217, 1024);
            panel3.TabIndex = 52;
            // 
            // flowLayoutPanelSummary
            // 
            flowLayoutPanelSummary.Location = new Point(16, 71);
            flowLayoutPanelSummary.Name = "flowLayoutPanelSummary";
            flowLayoutPanelSummary.Size = new Size(186, 168);
            flowLayoutPanelSummary.TabIndex = 53;
            // 
            // labelTotShows
            // 
            labelTotShows.AutoSize = true;
            labelTotShows.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelTotShows.Location = new Point(15, 42);
            labelTotShows.Name = "labelTotShows";
            labelTotShows.Size = new Size(148, 21);
            labelTotShows.TabIndex = 0;
            labelTotShows.Text = "Distinct Show Dates";
            // 
            // labelTotItems
            // 
            labelTotItems.AutoSize = true;
            labelTotItems.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelTotItems.Location = new Point(15, 13);
            labelTotItems.Name = "labelTotItems";
            labelTotItems.Size = new Size(84, 21);
            labelTotItems.TabIndex = 0;
            labelTotItems.Text = "Total Items";
            // 
            // panelDBFull
            // 
            panelDBFull.Controls.Add(listView1);
            panelDBFull.Controls.Add(panel4);
            panelDBFull.Location = new Point(399, 76);
            panelDBFull.Name = "panelDBFull";
            panelDBFull.Size = new Size(1288, 402);
            panelDBFull.TabIndex = 53;
            panelDBFull.Visible = false;
            // 
            // panel4
            // 
            panel4.Controls.Add(label7);
            panel4.Controls.Add(buttonPrevious);
            panel4.Controls.Add(labelFound);
            panel4.Controls.Add(buttonNext);
            panel4.Controls.Add(textBoxSearch);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(1288, 52);
            panel4.TabIndex = 50;
            // 
            // buttonPrevious
            // 
            buttonPrevious.FlatStyle = FlatStyle.Flat;
            buttonPrevious.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonPrevious.Location = new Point(527, 12);
            buttonPrevious.Name = "buttonPrevious";
            buttonPrevious.Size = new Size(33, 23);
            buttonPrevious.TabIndex = 17;
            buttonPrevious.Text = "<<";
            buttonPrevious.UseVisualStyleBackColor = true;
            buttonPrevious.Click += buttonPrevious_Click;
            // 
            // labelFound
            // 
            labelFound.AutoSize = true;
            labelFound.BackColor = System.Drawing.Color.Transparent;
            labelFound.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelFound.Location = new Point(605, 18);
            labelFound.Name = "labelFound";
            labelFound.Size = new Size(44, 17);
            labelFound.TabIndex = 44;
            labelFound.Text = "Found";
            labelFound.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonNext
            // 
            buttonNext.FlatStyle = FlatStyle.Flat;
            buttonNext.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonNext.Location = new Point(566, 12);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(33, 23);
            buttonNext.TabIndex = 17;
            buttonNext.Text = ">>";
            buttonNext.UseVisualStyleBackColor = true;
            buttonNext.Click += buttonNext_Click;
            // 
            // panelRunList
            // 
            panelRunList.Controls.Add(listView2);
            panelRunList.Controls.Add(panel5);
            panelRunList.Location = new Point(399, 508);
            panelRunList.Name = "panelRunList";
            panelRunList.Size = new Size(1179, 530);
            panelRunList.TabIndex = 54;
            panelRunList.Visible = false;
            // 
            // panel5
            // 
            panel5.Controls.Add(label8);
            panel5.Controls.Add(buttonRefreshDCB);
            panel5.Controls.Add(comboBoxShowDate);
            panel5.Controls.Add(buttonSavePDF);
            panel5.Controls.Add(buttonLV2Print);
            panel5.Dock = DockStyle.Top;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(1179, 62);
            panel5.TabIndex = 52;
            // 
            // buttonSavePDF
            // 
            buttonSavePDF.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSavePDF.FlatStyle = FlatStyle.Flat;
            buttonSavePDF.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonSavePDF.Location = new Point(926, 26);
            buttonSavePDF.Name = "buttonSavePDF";
            buttonSavePDF.Size = new Size(68, 23);
            buttonSavePDF.TabIndex = 3;
            buttonSavePDF.Text = "SAVE";
            buttonSavePDF.UseVisualStyleBackColor = true;
            buttonSavePDF.Click += button_SaveDocument_Click;
            // 
            // ButtonTab1
            // 
            ButtonTab1.FlatStyle = FlatStyle.Popup;
            ButtonTab1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonTab1.Location = new Point(388, 39);
            ButtonTab1.Name = "ButtonTab1";
            ButtonTab1.Size = new Size(126, 23);
            ButtonTab1.TabIndex = 38;
            ButtonTab1.Text = "DB Management";
            ButtonTab1.UseVisualStyleBackColor = true;
            ButtonTab1.Click += ButtonTab1_Click;
            // 
            // ButtonTab2
            // 
            ButtonTab2.FlatStyle = FlatStyle.Popup;
            ButtonTab2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ButtonTab2.Location = new Point(520, 40);
            ButtonTab2.Name = "ButtonTab2";
            ButtonTab2.Size = new Size(139, 23);
            ButtonTab2.TabIndex = 38;
            ButtonTab2.Text = "Show Management";
            ButtonTab2.UseVisualStyleBackColor = true;
            ButtonTab2.Click += ButtonTab2_Click;
            // 
            // listViewDocs
            // 
            listViewDocs.BackColor = Color.FromArgb(20, 20, 20);
            listViewDocs.BorderStyle = BorderStyle.FixedSingle;
            listViewDocs.Dock = DockStyle.Fill;
            listViewDocs.ForeColor = SystemColors.ControlLightLight;
            listViewDocs.HideSelection = false;
            listViewDocs.Location = new Point(0, 39);
            listViewDocs.Name = "listViewDocs";
            listViewDocs.Size = new Size(302, 286);
            listViewDocs.TabIndex = 53;
            listViewDocs.UseCompatibleStateImageBehavior = false;
            listViewDocs.View = View.SmallIcon;
            listViewDocs.DoubleClick += listViewDocs_DoubleClick;
            // 
            // labelDocsPath
            // 
            labelDocsPath.AutoSize = true;
            labelDocsPath.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelDocsPath.Location = new Point(3, 9);
            labelDocsPath.Name = "labelDocsPath";
            labelDocsPath.Size = new Size(96, 17);
            labelDocsPath.TabIndex = 52;
            labelDocsPath.Text = "RUNLIST DOCS";
            // 
            // pictureBox2
            // 
            pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.Location = new Point(267, 3);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(32, 32);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 53;
            pictureBox2.TabStop = false;
            pictureBox2.Click += buttonLoadDocs_Click;
            // 
            // panel7
            // 
            panel7.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel7.Controls.Add(listViewDocs);
            panel7.Controls.Add(panel8);
            panel7.Location = new Point(80, 713);
            panel7.Name = "panel7";
            panel7.Size = new Size(302, 325);
            panel7.TabIndex = 55;
            // 
            // labelCurrentPath
            // 
            labelCurrentPath.AutoSize = true;
            labelCurrentPath.Location = new Point(152, 13);
            labelCurrentPath.Name = "labelCurrentPath";
            labelCurrentPath.Size = new Size(41, 13);
            labelCurrentPath.TabIndex = 54;
            labelCurrentPath.Text = "label10";
            labelCurrentPath.Visible = false;
            // 
            // panel8
            // 
            panel8.Controls.Add(pictureBox2);
            panel8.Controls.Add(labelDocsPath);
            panel8.Controls.Add(labelCurrentPath);
            panel8.Dock = DockStyle.Top;
            panel8.Location = new Point(0, 0);
            panel8.Name = "panel8";
            panel8.Size = new Size(302, 39);
            panel8.TabIndex = 55;
            // 
            // panelAdmin
            // 
            panelAdmin.Location = new Point(81, 524);
            panelAdmin.Name = "panelAdmin";
            panelAdmin.Size = new Size(300, 174);
            panelAdmin.TabIndex = 56;
            // 
            // MDIParent
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(28, 28, 31);
            ClientSize = new Size(1920, 1080);
            Controls.Add(panelAdmin);
            Controls.Add(panel7);
            Controls.Add(panelDBFull);
            Controls.Add(ButtonTab2);
            Controls.Add(ButtonTab1);
            Controls.Add(panel3);
            Controls.Add(panel6);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Controls.Add(statusStrip1);
            Controls.Add(panelRunList);
            ForeColor = SystemColors.ControlLightLight;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "MDIParent";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "QUARILIX DBManagement";
            FormClosing += MDIParent_FormClosing;
            Load += MDIParent_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panelDBFull.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panelRunList.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            ((ISupportInitialize)pictureBox2).EndInit();
            panel7.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
