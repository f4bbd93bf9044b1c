namespace ItemView
{
    partial class Setup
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
            this.labelPort = new System.Windows.Forms.Label();
            this.labelPlayoutPort = new System.Windows.Forms.Label();
            this.labelHostCompanionPort = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPlayoutPort = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHostCompanionPort = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlayoutPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostCompanionPort)).BeginInit();
            this.SuspendLayout();
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(12, 16);
            this.labelPort.Size = new System.Drawing.Size(170, 20);
            this.labelPort.Text = "QUARILIX NDI UDP Port";
            // 
            // labelPlayoutPort
            // 
            this.labelPlayoutPort.Location = new System.Drawing.Point(12, 48);
            this.labelPlayoutPort.Size = new System.Drawing.Size(170, 20);
            this.labelPlayoutPort.Text = "Playout UDP Port";
            // 
            // labelHostCompanionPort
            // 
            this.labelHostCompanionPort.Location = new System.Drawing.Point(12, 80);
            this.labelHostCompanionPort.Size = new System.Drawing.Size(170, 20);
            this.labelHostCompanionPort.Text = "Host Companion UDP Port";
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(190, 14);
            this.numericUpDownPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(90, 20);
            // 
            // numericUpDownPlayoutPort
            // 
            this.numericUpDownPlayoutPort.Location = new System.Drawing.Point(190, 46);
            this.numericUpDownPlayoutPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownPlayoutPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPlayoutPort.Name = "numericUpDownPlayoutPort";
            this.numericUpDownPlayoutPort.Size = new System.Drawing.Size(90, 20);
            // 
            // numericUpDownHostCompanionPort
            // 
            this.numericUpDownHostCompanionPort.Location = new System.Drawing.Point(190, 78);
            this.numericUpDownHostCompanionPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownHostCompanionPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownHostCompanionPort.Name = "numericUpDownHostCompanionPort";
            this.numericUpDownHostCompanionPort.Size = new System.Drawing.Size(90, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(124, 116);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(205, 116);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // Setup
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(294, 153);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.labelPlayoutPort);
            this.Controls.Add(this.labelHostCompanionPort);
            this.Controls.Add(this.numericUpDownPort);
            this.Controls.Add(this.numericUpDownPlayoutPort);
            this.Controls.Add(this.numericUpDownHostCompanionPort);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Setup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Item View UDP Ports";
            this.Load += new System.EventHandler(this.Setup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlayoutPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostCompanionPort)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelPlayoutPort;
        private System.Windows.Forms.Label labelHostCompanionPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPlayoutPort;
        private System.Windows.Forms.NumericUpDown numericUpDownHostCompanionPort;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
