using System.Windows.Forms;

namespace WelteVan
{
    partial class TestForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.richTextBoxTestData = new System.Windows.Forms.RichTextBox();
            this.buttonMakeNamedFields = new System.Windows.Forms.Button();
            this.buttonProcessConfig = new System.Windows.Forms.Button();
            this.buttonProcessFile = new System.Windows.Forms.Button();
            this.textBoxTestMessage = new System.Windows.Forms.TextBox();
            this.textBoxReceiveTest = new System.Windows.Forms.TextBox();
            this.buttonStartListen = new System.Windows.Forms.Button();
            this.buttonSendMessage = new System.Windows.Forms.Button();
            this.buttonUDPConfig = new System.Windows.Forms.Button();
            this.textBoxRmtIP = new System.Windows.Forms.TextBox();
            this.labelRmtIP = new System.Windows.Forms.Label();
            this.labelRmtPort = new System.Windows.Forms.Label();
            this.textBoxRmtPort = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // richTextBoxTestData
            // 
            this.richTextBoxTestData.Location = new System.Drawing.Point(12, 70);
            this.richTextBoxTestData.Name = "richTextBoxTestData";
            this.richTextBoxTestData.Size = new System.Drawing.Size(507, 224);
            this.richTextBoxTestData.TabIndex = 0;
            this.richTextBoxTestData.Text = "";
            // 
            // buttonMakeNamedFields
            // 
            this.buttonMakeNamedFields.Location = new System.Drawing.Point(541, 70);
            this.buttonMakeNamedFields.Name = "buttonMakeNamedFields";
            this.buttonMakeNamedFields.Size = new System.Drawing.Size(150, 23);
            this.buttonMakeNamedFields.TabIndex = 1;
            this.buttonMakeNamedFields.Text = "Make Named Fields";
            this.buttonMakeNamedFields.UseVisualStyleBackColor = true;
            this.buttonMakeNamedFields.Click += new System.EventHandler(this.buttonMakeNamedFields_Click);
            // 
            // buttonProcessConfig
            // 
            this.buttonProcessConfig.Location = new System.Drawing.Point(12, 12);
            this.buttonProcessConfig.Name = "buttonProcessConfig";
            this.buttonProcessConfig.Size = new System.Drawing.Size(112, 23);
            this.buttonProcessConfig.TabIndex = 2;
            this.buttonProcessConfig.Text = "Process Config";
            this.buttonProcessConfig.UseVisualStyleBackColor = true;
            this.buttonProcessConfig.Click += new System.EventHandler(this.buttonProcessConfig_Click);
            // 
            // buttonProcessFile
            // 
            this.buttonProcessFile.Location = new System.Drawing.Point(130, 12);
            this.buttonProcessFile.Name = "buttonProcessFile";
            this.buttonProcessFile.Size = new System.Drawing.Size(112, 23);
            this.buttonProcessFile.TabIndex = 3;
            this.buttonProcessFile.Text = "Process File";
            this.buttonProcessFile.UseVisualStyleBackColor = true;
            this.buttonProcessFile.Click += new System.EventHandler(this.buttonProcessFile_Click);
            // 
            // textBoxTestMessage
            // 
            this.textBoxTestMessage.Location = new System.Drawing.Point(590, 243);
            this.textBoxTestMessage.Name = "textBoxTestMessage";
            this.textBoxTestMessage.Size = new System.Drawing.Size(100, 20);
            this.textBoxTestMessage.TabIndex = 4;
            this.textBoxTestMessage.Text = "Test Message";
            // 
            // textBoxReceiveTest
            // 
            this.textBoxReceiveTest.Location = new System.Drawing.Point(590, 269);
            this.textBoxReceiveTest.Name = "textBoxReceiveTest";
            this.textBoxReceiveTest.Size = new System.Drawing.Size(100, 20);
            this.textBoxReceiveTest.TabIndex = 5;
            // 
            // buttonStartListen
            // 
            this.buttonStartListen.Location = new System.Drawing.Point(590, 295);
            this.buttonStartListen.Name = "buttonStartListen";
            this.buttonStartListen.Size = new System.Drawing.Size(101, 23);
            this.buttonStartListen.TabIndex = 6;
            this.buttonStartListen.Text = "Start Listen";
            this.buttonStartListen.UseVisualStyleBackColor = true;
            this.buttonStartListen.Click += new System.EventHandler(this.buttonStartListen_Click);
            // 
            // buttonSendMessage
            // 
            this.buttonSendMessage.Location = new System.Drawing.Point(590, 324);
            this.buttonSendMessage.Name = "buttonSendMessage";
            this.buttonSendMessage.Size = new System.Drawing.Size(101, 23);
            this.buttonSendMessage.TabIndex = 7;
            this.buttonSendMessage.Text = "Send Message";
            this.buttonSendMessage.UseVisualStyleBackColor = true;
            this.buttonSendMessage.Click += new System.EventHandler(this.buttonSendMessage_Click);
            // 
            // buttonUDPConfig
            // 
            this.buttonUDPConfig.Location = new System.Drawing.Point(590, 181);
            this.buttonUDPConfig.Name = "buttonUDPConfig";
            this.buttonUDPConfig.Size = new System.Drawing.Size(100, 23);
            this.buttonUDPConfig.TabIndex = 8;
            this.buttonUDPConfig.Text = "UDP Config";
            this.buttonUDPConfig.UseVisualStyleBackColor = true;
            this.buttonUDPConfig.Click += new System.EventHandler(this.buttonUDPConfig_Click);
            // 
            // textBoxRmtIP
            // 
            this.textBoxRmtIP.Location = new System.Drawing.Point(429, 326);
            this.textBoxRmtIP.Name = "textBoxRmtIP";
            this.textBoxRmtIP.Size = new System.Drawing.Size(100, 20);
            this.textBoxRmtIP.TabIndex = 9;
            // 
            // labelRmtIP
            // 
            this.labelRmtIP.AutoSize = true;
            this.labelRmtIP.Location = new System.Drawing.Point(384, 329);
            this.labelRmtIP.Name = "labelRmtIP";
            this.labelRmtIP.Size = new System.Drawing.Size(39, 13);
            this.labelRmtIP.TabIndex = 10;
            this.labelRmtIP.Text = "Rmt IP";
            // 
            // labelRmtPort
            // 
            this.labelRmtPort.AutoSize = true;
            this.labelRmtPort.Location = new System.Drawing.Point(375, 355);
            this.labelRmtPort.Name = "labelRmtPort";
            this.labelRmtPort.Size = new System.Drawing.Size(48, 13);
            this.labelRmtPort.TabIndex = 12;
            this.labelRmtPort.Text = "Rmt Port";
            // 
            // textBoxRmtPort
            // 
            this.textBoxRmtPort.Location = new System.Drawing.Point(429, 352);
            this.textBoxRmtPort.Name = "textBoxRmtPort";
            this.textBoxRmtPort.Size = new System.Drawing.Size(100, 20);
            this.textBoxRmtPort.TabIndex = 11;
            // 
            // TestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 383);
            this.Controls.Add(this.labelRmtPort);
            this.Controls.Add(this.textBoxRmtPort);
            this.Controls.Add(this.labelRmtIP);
            this.Controls.Add(this.textBoxRmtIP);
            this.Controls.Add(this.buttonUDPConfig);
            this.Controls.Add(this.buttonSendMessage);
            this.Controls.Add(this.buttonStartListen);
            this.Controls.Add(this.textBoxReceiveTest);
            this.Controls.Add(this.textBoxTestMessage);
            this.Controls.Add(this.buttonProcessFile);
            this.Controls.Add(this.buttonProcessConfig);
            this.Controls.Add(this.buttonMakeNamedFields);
            this.Controls.Add(this.richTextBoxTestData);
            this.Name = "TestForm";
            this.Text = "TestForm";
            this.Load += new System.EventHandler(this.TestForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RichTextBox richTextBoxTestData;
        private Button buttonMakeNamedFields;
        private Button buttonProcessConfig;
        private Button buttonProcessFile;
        private TextBox textBoxTestMessage;
        private TextBox textBoxReceiveTest;
        private Button buttonStartListen;
        private Button buttonSendMessage;
        private Button buttonUDPConfig;
        private TextBox textBoxRmtIP;
        private Label labelListen;
        private Label labelRmtIP;
        private Label labelRmtPort;
        private TextBox textBoxRmtPort;
    }
}
