using System.ComponentModel;
using System.Windows.Forms;

namespace BrineTra
{
    partial class RemoteEntryDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label label121;
        public Panel panelRemoteEntry;
        public TextBox TextBoxREPrice;
        public CheckBox CheckBoxRESendPrice;
        public TextBox TextBoxREList;
        public Button ButtonRESendToMain;
        public CheckBox CheckBoxRESendList;
        public Label labelREWaiting;
        public TextBox TextBoxREDescription;
        public Label labelDescription;
        public TextBox TextBoxREItemNumber;
        public Label labelItemNo;
        public Button ButtonREStart;
        public Label label124;
        public Label label125;
        public Button ButtonREClear;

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
            this.panelRemoteEntry = new System.Windows.Forms.Panel();
            this.ButtonREClear = new System.Windows.Forms.Button();
            this.ButtonRESendToMain = new System.Windows.Forms.Button();
            this.ButtonREStart = new System.Windows.Forms.Button();
            this.TextBoxREPrice = new System.Windows.Forms.TextBox();
            this.label121 = new System.Windows.Forms.Label();
            this.CheckBoxRESendPrice = new System.Windows.Forms.CheckBox();
            this.TextBoxREList = new System.Windows.Forms.TextBox();
            this.CheckBoxRESendList = new System.Windows.Forms.CheckBox();
            this.labelREWaiting = new System.Windows.Forms.Label();
            this.TextBoxREDescription = new System.Windows.Forms.TextBox();
            this.label125 = new System.Windows.Forms.Label();
            this.label124 = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.TextBoxREItemNumber = new System.Windows.Forms.TextBox();
            this.labelItemNo = new System.Windows.Forms.Label();
            this.Controls.Add(this.ButtonREClear);
            this.Controls.Add(this.ButtonRESendToMain);
            this.Controls.Add(this.ButtonREStart);
            this.Controls.Add(this.TextBoxREPrice);
            this.Controls.Add(this.label121);
            this.Controls.Add(this.CheckBoxRESendPrice);
            this.Controls.Add(this.TextBoxREList);
            this.Controls.Add(this.CheckBoxRESendList);
            this.Controls.Add(this.labelREWaiting);
            this.Controls.Add(this.TextBoxREDescription);
            this.Controls.Add(this.label125);
            this.Controls.Add(this.label124);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.TextBoxREItemNumber);
            this.Controls.Add(this.labelItemNo);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(430, 260);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RemoteEntryDialog";
            this.Text = "Remote Entry";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
