namespace WelteVan {
    partial class UDPSetupForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxEnableSend = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableReceive = new System.Windows.Forms.CheckBox();
            this.groupBoxRemote = new System.Windows.Forms.GroupBox();
            this.textBoxUDP_Port_Remote = new System.Windows.Forms.TextBox();
            this.labelDefaultUDPPort = new System.Windows.Forms.Label();
            this.checkBoxBroadcast = new System.Windows.Forms.CheckBox();
            this.dataGridViewRemote = new System.Windows.Forms.DataGridView();
            this.textBoxUDP_Port_Local = new System.Windows.Forms.TextBox();
            this.labelUDP_Port_Local = new System.Windows.Forms.Label();
            this.groupBoxRemote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRemote)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(523, 329);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 0;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(604, 329);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(685, 329);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxEnableSend
            // 
            this.checkBoxEnableSend.AutoSize = true;
            this.checkBoxEnableSend.Location = new System.Drawing.Point(39, 80);
            this.checkBoxEnableSend.Name = "checkBoxEnableSend";
            this.checkBoxEnableSend.Size = new System.Drawing.Size(87, 17);
            this.checkBoxEnableSend.TabIndex = 13;
            this.checkBoxEnableSend.Text = "Enable Send";
            this.checkBoxEnableSend.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnableReceive
            // 
            this.checkBoxEnableReceive.AutoSize = true;
            this.checkBoxEnableReceive.Location = new System.Drawing.Point(39, 57);
            this.checkBoxEnableReceive.Name = "checkBoxEnableReceive";
            this.checkBoxEnableReceive.Size = new System.Drawing.Size(102, 17);
            this.checkBoxEnableReceive.TabIndex = 14;
            this.checkBoxEnableReceive.Text = "Enable Receive";
            this.checkBoxEnableReceive.UseVisualStyleBackColor = true;
            // 
            // groupBoxRemote
            // 
            this.groupBoxRemote.Controls.Add(this.textBoxUDP_Port_Remote);
            this.groupBoxRemote.Controls.Add(this.labelDefaultUDPPort);
            this.groupBoxRemote.Controls.Add(this.checkBoxBroadcast);
            this.groupBoxRemote.Controls.Add(this.dataGridViewRemote);
            this.groupBoxRemote.Location = new System.Drawing.Point(12, 119);
            this.groupBoxRemote.Name = "groupBoxRemote";
            this.groupBoxRemote.Size = new System.Drawing.Size(748, 184);
            this.groupBoxRemote.TabIndex = 15;
            this.groupBoxRemote.TabStop = false;
            this.groupBoxRemote.Text = "Remote";
            // 
            // textBoxUDP_Port_Remote
            // 
            this.textBoxUDP_Port_Remote.Location = new System.Drawing.Point(179, 17);
            this.textBoxUDP_Port_Remote.Name = "textBoxUDP_Port_Remote";
            this.textBoxUDP_Port_Remote.Size = new System.Drawing.Size(62, 20);
            this.textBoxUDP_Port_Remote.TabIndex = 3;
            // 
            // labelDefaultUDPPort
            // 
            this.labelDefaultUDPPort.AutoSize = true;
            this.labelDefaultUDPPort.Location = new System.Drawing.Point(121, 20);
            this.labelDefaultUDPPort.Name = "labelDefaultUDPPort";
            this.labelDefaultUDPPort.Size = new System.Drawing.Size(52, 13);
            this.labelDefaultUDPPort.TabIndex = 2;
            this.labelDefaultUDPPort.Text = "UDP Port";
            // 
            // checkBoxBroadcast
            // 
            this.checkBoxBroadcast.AutoSize = true;
            this.checkBoxBroadcast.Location = new System.Drawing.Point(27, 19);
            this.checkBoxBroadcast.Name = "checkBoxBroadcast";
            this.checkBoxBroadcast.Size = new System.Drawing.Size(74, 17);
            this.checkBoxBroadcast.TabIndex = 1;
            this.checkBoxBroadcast.Text = "Broadcast";
            this.checkBoxBroadcast.UseVisualStyleBackColor = true;
            // 
            // dataGridViewRemote
            // 
            this.dataGridViewRemote.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRemote.Location = new System.Drawing.Point(21, 42);
            this.dataGridViewRemote.Name = "dataGridViewRemote";
            this.dataGridViewRemote.Size = new System.Drawing.Size(700, 123);
            this.dataGridViewRemote.TabIndex = 0;
            // 
            // textBoxUDP_Port_Local
            // 
            this.textBoxUDP_Port_Local.Location = new System.Drawing.Point(123, 21);
            this.textBoxUDP_Port_Local.Name = "textBoxUDP_Port_Local";
            this.textBoxUDP_Port_Local.Size = new System.Drawing.Size(62, 20);
            this.textBoxUDP_Port_Local.TabIndex = 17;
            // 
            // labelUDP_Port_Local
            // 
            this.labelUDP_Port_Local.AutoSize = true;
            this.labelUDP_Port_Local.Location = new System.Drawing.Point(36, 24);
            this.labelUDP_Port_Local.Name = "labelUDP_Port_Local";
            this.labelUDP_Port_Local.Size = new System.Drawing.Size(81, 13);
            this.labelUDP_Port_Local.TabIndex = 0;
            this.labelUDP_Port_Local.Text = "Local UDP Port";
            // 
            // UDPSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 364);
            this.Controls.Add(this.textBoxUDP_Port_Local);
            this.Controls.Add(this.groupBoxRemote);
            this.Controls.Add(this.labelUDP_Port_Local);
            this.Controls.Add(this.checkBoxEnableReceive);
            this.Controls.Add(this.checkBoxEnableSend);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonReset);
            this.Name = "UDPSetupForm";
            this.Text = "UDP Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IPSetupForm_FormClosing);
            this.Load += new System.EventHandler(this.IPSetupForm_Load);
            this.groupBoxRemote.ResumeLayout(false);
            this.groupBoxRemote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRemote)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxEnableSend;
        private System.Windows.Forms.CheckBox checkBoxEnableReceive;
        private System.Windows.Forms.GroupBox groupBoxRemote;
        private System.Windows.Forms.TextBox textBoxUDP_Port_Local;
        private System.Windows.Forms.DataGridView dataGridViewRemote;
        private System.Windows.Forms.CheckBox checkBoxBroadcast;
        private System.Windows.Forms.TextBox textBoxUDP_Port_Remote;
        private System.Windows.Forms.Label labelDefaultUDPPort;
        private System.Windows.Forms.Label labelUDP_Port_Local;
    }
}
