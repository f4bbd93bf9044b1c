namespace BrineTra
{
    partial class ExchangeRateDialog
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.CheckBox checkBoxConversion;
        public System.Windows.Forms.ComboBox comboBoxConversionList;
        public System.Windows.Forms.CheckBox checkBoxShowConv2;
        public System.Windows.Forms.ComboBox comboBoxConversionListP;
        public System.Windows.Forms.CheckBox checkBoxShowConv1;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox comboBoxConversionList1;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.ComboBox comboBoxOffset;
        public System.Windows.Forms.Label label13;
        public System.Windows.Forms.Panel panelExchangeRate;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.TextBox textBoxOffset1;
        public System.Windows.Forms.TextBox textBoxOffset;
        public System.Windows.Forms.TextBox textBoxEXRate1;
        public System.Windows.Forms.TextBox textBoxEXRate;

        private void InitializeComponent()
        {
            this.checkBoxConversion = new System.Windows.Forms.CheckBox();
            this.comboBoxConversionList = new System.Windows.Forms.ComboBox();
            this.checkBoxShowConv2 = new System.Windows.Forms.CheckBox();
            this.comboBoxConversionListP = new System.Windows.Forms.ComboBox();
            this.checkBoxShowConv1 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxConversionList1 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxOffset = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panelExchangeRate = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxEXRate1 = new System.Windows.Forms.TextBox();
            this.textBoxEXRate = new System.Windows.Forms.TextBox();
            this.textBoxOffset = new System.Windows.Forms.TextBox();
            this.textBoxOffset1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // checkBoxConversion
            // 
            this.checkBoxConversion.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxConversion.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.checkBoxConversion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxConversion.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxConversion.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBoxConversion.Location = new System.Drawing.Point(12, 41);
            this.checkBoxConversion.Margin = new System.Windows.Forms.Padding(1);
            this.checkBoxConversion.Name = "checkBoxConversion";
            this.checkBoxConversion.Size = new System.Drawing.Size(28, 21);
            this.checkBoxConversion.TabIndex = 38;
            this.checkBoxConversion.Text = "o";
            this.checkBoxConversion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxConversion.UseVisualStyleBackColor = false;
            this.checkBoxConversion.CheckedChanged += new System.EventHandler(this.CheckBoxConversion_CheckedChanged);
            // 
            // comboBoxConversionList
            // 
            this.comboBoxConversionList.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxConversionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConversionList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxConversionList.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxConversionList.FormattingEnabled = true;
            this.comboBoxConversionList.Items.AddRange(new object[] {"USD","GBP","CAD","AUD"});
            this.comboBoxConversionList.Location = new System.Drawing.Point(273, 16);
            this.comboBoxConversionList.Name = "comboBoxConversionList";
            this.comboBoxConversionList.Size = new System.Drawing.Size(59, 21);
            this.comboBoxConversionList.TabIndex = 39;
            // 
            // checkBoxShowConv2
            // 
            this.checkBoxShowConv2.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxShowConv2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.checkBoxShowConv2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowConv2.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxShowConv2.Location = new System.Drawing.Point(219, 43);
            this.checkBoxShowConv2.Margin = new System.Windows.Forms.Padding(1);
            this.checkBoxShowConv2.Name = "checkBoxShowConv2";
            this.checkBoxShowConv2.Size = new System.Drawing.Size(28, 21);
            this.checkBoxShowConv2.TabIndex = 42;
            this.checkBoxShowConv2.Text = "o";
            this.checkBoxShowConv2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxShowConv2.UseVisualStyleBackColor = false;
            this.checkBoxShowConv2.CheckedChanged += new System.EventHandler(this.CheckBoxShowConv2_CheckedChanged);
            // 
            // comboBoxConversionListP
            // 
            this.comboBoxConversionListP.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxConversionListP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConversionListP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxConversionListP.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxConversionListP.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxConversionListP.FormattingEnabled = true;
            this.comboBoxConversionListP.Items.AddRange(new object[] {"USD","GBP","CAD","AUD","NONE"});
            this.comboBoxConversionListP.Location = new System.Drawing.Point(116, 41);
            this.comboBoxConversionListP.Name = "comboBoxConversionListP";
            this.comboBoxConversionListP.Size = new System.Drawing.Size(59, 24);
            this.comboBoxConversionListP.TabIndex = 39;
            // 
            // checkBoxShowConv1
            // 
            this.checkBoxShowConv1.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxShowConv1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.checkBoxShowConv1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxShowConv1.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxShowConv1.Location = new System.Drawing.Point(219, 15);
            this.checkBoxShowConv1.Margin = new System.Windows.Forms.Padding(1);
            this.checkBoxShowConv1.Name = "checkBoxShowConv1";
            this.checkBoxShowConv1.Size = new System.Drawing.Size(28, 22);
            this.checkBoxShowConv1.TabIndex = 42;
            this.checkBoxShowConv1.Text = "o";
            this.checkBoxShowConv1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxShowConv1.UseVisualStyleBackColor = false;
            this.checkBoxShowConv1.CheckedChanged += new System.EventHandler(this.CheckBoxShowConv1_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(251, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 13);
            this.label6.TabIndex = 41;
            this.label6.Text = "CC";
            // 
            // comboBoxConversionList1
            // 
            this.comboBoxConversionList1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxConversionList1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConversionList1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxConversionList1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxConversionList1.FormattingEnabled = true;
            this.comboBoxConversionList1.Items.AddRange(new object[] {"USD","GBP","CAD","AUD"});
            this.comboBoxConversionList1.Location = new System.Drawing.Point(273, 43);
            this.comboBoxConversionList1.Name = "comboBoxConversionList1";
            this.comboBoxConversionList1.Size = new System.Drawing.Size(59, 21);
            this.comboBoxConversionList1.TabIndex = 39;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(49, 25);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(35, 13);
            this.label12.TabIndex = 41;
            this.label12.Text = "Offset";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(113, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 41;
            this.label8.Text = "Primary";
            // 
            // comboBoxOffset
            // 
            this.comboBoxOffset.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.comboBoxOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOffset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxOffset.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxOffset.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxOffset.FormattingEnabled = true;
            this.comboBoxOffset.Items.AddRange(new object[] {"00","01","02","03","04","05","06"});
            this.comboBoxOffset.Location = new System.Drawing.Point(50, 41);
            this.comboBoxOffset.Name = "comboBoxOffset";
            this.comboBoxOffset.Size = new System.Drawing.Size(59, 24);
            this.comboBoxOffset.TabIndex = 39;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(251, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(21, 13);
            this.label13.TabIndex = 41;
            this.label13.Text = "CC";
            // 
            // panelExchangeRate
            // 
            this.panelExchangeRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelExchangeRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelExchangeRate.Controls.Add(this.label15);
            this.panelExchangeRate.Controls.Add(this.checkBoxConversion);
            this.panelExchangeRate.Controls.Add(this.label12);
            this.panelExchangeRate.Controls.Add(this.comboBoxConversionList);
            this.panelExchangeRate.Controls.Add(this.label13);
            this.panelExchangeRate.Controls.Add(this.checkBoxShowConv2);
            this.panelExchangeRate.Controls.Add(this.comboBoxOffset);
            this.panelExchangeRate.Controls.Add(this.label8);
            this.panelExchangeRate.Controls.Add(this.comboBoxConversionListP);
            this.panelExchangeRate.Controls.Add(this.textBoxEXRate1);
            this.panelExchangeRate.Controls.Add(this.textBoxEXRate);
            this.panelExchangeRate.Controls.Add(this.textBoxOffset);
            this.panelExchangeRate.Controls.Add(this.textBoxOffset1);
            this.panelExchangeRate.Controls.Add(this.comboBoxConversionList1);
            this.panelExchangeRate.Controls.Add(this.checkBoxShowConv1);
            this.panelExchangeRate.Controls.Add(this.label6);
            this.panelExchangeRate.Location = new System.Drawing.Point(6, 713);
            this.panelExchangeRate.Name = "panelExchangeRate";
            this.panelExchangeRate.Size = new System.Drawing.Size(477, 75);
            this.panelExchangeRate.TabIndex = 171;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(3, 3);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(121, 16);
            this.label15.TabIndex = 43;
            this.label15.Text = "EXCHANGE RATE";
            // 
            // textBoxEXRate1
            // 
            this.textBoxEXRate1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxEXRate1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEXRate1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEXRate1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxEXRate1.Location = new System.Drawing.Point(342, 44);
            this.textBoxEXRate1.Name = "textBoxEXRate1";
            this.textBoxEXRate1.Size = new System.Drawing.Size(57, 22);
            this.textBoxEXRate1.TabIndex = 5;
            // 
            // textBoxEXRate
            // 
            this.textBoxEXRate.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxEXRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEXRate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEXRate.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxEXRate.Location = new System.Drawing.Point(343, 16);
            this.textBoxEXRate.Name = "textBoxEXRate";
            this.textBoxEXRate.Size = new System.Drawing.Size(57, 22);
            this.textBoxEXRate.TabIndex = 5;
            // 
            // textBoxOffset
            // 
            this.textBoxOffset.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxOffset.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOffset.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOffset.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxOffset.Location = new System.Drawing.Point(409, 16);
            this.textBoxOffset.Name = "textBoxOffset";
            this.textBoxOffset.ReadOnly = true;
            this.textBoxOffset.Size = new System.Drawing.Size(57, 22);
            this.textBoxOffset.TabIndex = 5;
            // 
            // textBoxOffset1
            // 
            this.textBoxOffset1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textBoxOffset1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxOffset1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOffset1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxOffset1.Location = new System.Drawing.Point(409, 44);
            this.textBoxOffset1.Name = "textBoxOffset1";
            this.textBoxOffset1.ReadOnly = true;
            this.textBoxOffset1.Size = new System.Drawing.Size(57, 22);
            this.textBoxOffset1.TabIndex = 5;
            // 
            // panelExchangeRate
            // 
            this.panelExchangeRate.Location = new System.Drawing.Point(10, 10);
            // 
            // ExchangeRateDialog
            // 
            this.Controls.Add(this.panelExchangeRate);
            this.ClientSize = new System.Drawing.Size(500, 150);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exchange Rate Settings";
            this.Name = "ExchangeRateDialog";
            this.ResumeLayout(false);
        }
    }
}
