namespace BrineTra
{
    partial class CrawlDialog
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
            this.ListBoxCrawl = new System.Windows.Forms.ListBox();
            this.buttonCrawlStart = new System.Windows.Forms.Button();
            this.listBoxMessages = new System.Windows.Forms.ListBox();
            this.groupBoxSeparatorImage = new System.Windows.Forms.GroupBox();
            this.buttonSeparator = new System.Windows.Forms.Button();
            this.pictureBoxSeparator = new System.Windows.Forms.PictureBox();
            this.buttonRemoveSeparator = new System.Windows.Forms.Button();
            this.label32 = new System.Windows.Forms.Label();
            this.labelCRSepPath = new System.Windows.Forms.Label();
            this.ButtonSendToCrawl = new System.Windows.Forms.Button();
            this.buttonStaticCrawl = new System.Windows.Forms.Button();
            this.pictureBox23 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxSeparatorImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).BeginInit();
            this.SuspendLayout();
            // 
            // ListBoxCrawl
            // 
            this.ListBoxCrawl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBoxCrawl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.ListBoxCrawl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ListBoxCrawl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxCrawl.ForeColor = System.Drawing.Color.White;
            this.ListBoxCrawl.FormattingEnabled = true;
            this.ListBoxCrawl.ItemHeight = 17;
            this.ListBoxCrawl.Location = new System.Drawing.Point(11, 289);
            this.ListBoxCrawl.Name = "ListBoxCrawl";
            this.ListBoxCrawl.Size = new System.Drawing.Size(613, 155);
            this.ListBoxCrawl.TabIndex = 127;
            // 
            // buttonCrawlStart
            // 
            this.buttonCrawlStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCrawlStart.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonCrawlStart.FlatAppearance.BorderSize = 0;
            this.buttonCrawlStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCrawlStart.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCrawlStart.ForeColor = System.Drawing.Color.White;
            this.buttonCrawlStart.Location = new System.Drawing.Point(630, 289);
            this.buttonCrawlStart.Name = "buttonCrawlStart";
            this.buttonCrawlStart.Size = new System.Drawing.Size(75, 30);
            this.buttonCrawlStart.TabIndex = 133;
            this.buttonCrawlStart.Text = "START";
            this.buttonCrawlStart.UseVisualStyleBackColor = false;
            // 
            // listBoxMessages
            // 
            this.listBoxMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxMessages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.listBoxMessages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxMessages.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxMessages.ForeColor = System.Drawing.Color.White;
            this.listBoxMessages.FormattingEnabled = true;
            this.listBoxMessages.ItemHeight = 17;
            this.listBoxMessages.Location = new System.Drawing.Point(11, 38);
            this.listBoxMessages.Name = "listBoxMessages";
            this.listBoxMessages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxMessages.Size = new System.Drawing.Size(609, 223);
            this.listBoxMessages.TabIndex = 131;
            // 
            // groupBoxSeparatorImage
            // 
            this.groupBoxSeparatorImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSeparatorImage.Controls.Add(this.buttonSeparator);
            this.groupBoxSeparatorImage.Controls.Add(this.pictureBoxSeparator);
            this.groupBoxSeparatorImage.Controls.Add(this.buttonRemoveSeparator);
            this.groupBoxSeparatorImage.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.groupBoxSeparatorImage.ForeColor = System.Drawing.Color.White;
            this.groupBoxSeparatorImage.Location = new System.Drawing.Point(630, 332);
            this.groupBoxSeparatorImage.Name = "groupBoxSeparatorImage";
            this.groupBoxSeparatorImage.Size = new System.Drawing.Size(145, 112);
            this.groupBoxSeparatorImage.TabIndex = 148;
            this.groupBoxSeparatorImage.TabStop = false;
            this.groupBoxSeparatorImage.Text = "Separator Image";
            // 
            // buttonSeparator
            // 
            this.buttonSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonSeparator.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSeparator.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSeparator.Location = new System.Drawing.Point(15, 30);
            this.buttonSeparator.Name = "buttonSeparator";
            this.buttonSeparator.Size = new System.Drawing.Size(60, 23);
            this.buttonSeparator.TabIndex = 13;
            this.buttonSeparator.Text = "Load";
            this.buttonSeparator.UseVisualStyleBackColor = false;
            // 
            // pictureBoxSeparator
            // 
            this.pictureBoxSeparator.Location = new System.Drawing.Point(84, 31);
            this.pictureBoxSeparator.Name = "pictureBoxSeparator";
            this.pictureBoxSeparator.Size = new System.Drawing.Size(55, 55);
            this.pictureBoxSeparator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxSeparator.TabIndex = 14;
            this.pictureBoxSeparator.TabStop = false;
            // 
            // buttonRemoveSeparator
            // 
            this.buttonRemoveSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonRemoveSeparator.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveSeparator.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveSeparator.Location = new System.Drawing.Point(15, 63);
            this.buttonRemoveSeparator.Name = "buttonRemoveSeparator";
            this.buttonRemoveSeparator.Size = new System.Drawing.Size(60, 23);
            this.buttonRemoveSeparator.TabIndex = 15;
            this.buttonRemoveSeparator.Text = "Default";
            this.buttonRemoveSeparator.UseVisualStyleBackColor = false;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.ForeColor = System.Drawing.Color.Silver;
            this.label32.Location = new System.Drawing.Point(8, 266);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(240, 17);
            this.label32.TabIndex = 132;
            this.label32.Text = "List of entries for crawls and flash cards";
            // 
            // labelCRSepPath
            // 
            this.labelCRSepPath.AutoSize = true;
            this.labelCRSepPath.Location = new System.Drawing.Point(630, 423);
            this.labelCRSepPath.Name = "labelCRSepPath";
            this.labelCRSepPath.Size = new System.Drawing.Size(0, 13);
            this.labelCRSepPath.TabIndex = 143;
            this.labelCRSepPath.Visible = false;
            // 
            // ButtonSendToCrawl
            // 
            this.ButtonSendToCrawl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonSendToCrawl.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ButtonSendToCrawl.FlatAppearance.BorderSize = 0;
            this.ButtonSendToCrawl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ButtonSendToCrawl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonSendToCrawl.ForeColor = System.Drawing.Color.White;
            this.ButtonSendToCrawl.Location = new System.Drawing.Point(630, 231);
            this.ButtonSendToCrawl.Name = "ButtonSendToCrawl";
            this.ButtonSendToCrawl.Size = new System.Drawing.Size(75, 30);
            this.ButtonSendToCrawl.TabIndex = 137;
            this.ButtonSendToCrawl.Text = "SEND";
            this.ButtonSendToCrawl.UseVisualStyleBackColor = false;
            // 
            // buttonStaticCrawl
            // 
            this.buttonStaticCrawl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStaticCrawl.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonStaticCrawl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStaticCrawl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStaticCrawl.ForeColor = System.Drawing.Color.White;
            this.buttonStaticCrawl.Location = new System.Drawing.Point(752, 38);
            this.buttonStaticCrawl.Name = "buttonStaticCrawl";
            this.buttonStaticCrawl.Size = new System.Drawing.Size(23, 23);
            this.buttonStaticCrawl.TabIndex = 142;
            this.buttonStaticCrawl.Text = "X";
            this.buttonStaticCrawl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonStaticCrawl.UseVisualStyleBackColor = false;
            this.buttonStaticCrawl.Visible = false;
            // 
            // pictureBox23
            // 
            this.pictureBox23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox23.Image = global::BrineTra.Properties.Resources.PlusIconB;
            this.pictureBox23.Location = new System.Drawing.Point(626, 38);
            this.pictureBox23.Name = "pictureBox23";
            this.pictureBox23.Size = new System.Drawing.Size(24, 24);
            this.pictureBox23.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox23.TabIndex = 135;
            this.pictureBox23.TabStop = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(711, 289);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(63, 30);
            this.button1.TabIndex = 133;
            this.button1.Text = "KILL";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.PictureBox19_Click);
            // 
            // CrawlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(786, 462);
            this.Controls.Add(this.pictureBox23);
            this.Controls.Add(this.ListBoxCrawl);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonCrawlStart);
            this.Controls.Add(this.listBoxMessages);
            this.Controls.Add(this.groupBoxSeparatorImage);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.labelCRSepPath);
            this.Controls.Add(this.ButtonSendToCrawl);
            this.Controls.Add(this.buttonStaticCrawl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CrawlDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Crawl Management";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CrawlDialog_FormClosing);
            this.groupBoxSeparatorImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
