/*
 * Shows item data pushed from the main form and marks the link as connected when a heartbeat
 * arrives. When the user closes the form, it is hidden rather than disposed, so the same instance
 * can be reused.
 */
using System.Data.Common;
using System.IO.Ports;
using System.Windows.Forms;

namespace BrineTra
{
    public partial class RemoteEntryDialog : Form
    {
        private MDIParent1 mainForm;

        public RemoteEntryDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameterless constructor leaves mainForm null; only this overload stores the parent
        /// and applies the theme.
        /// </summary>
        public RemoteEntryDialog(MDIParent1 parent) : this()
        {
            mainForm = parent;
            QUARILIXTheme.ApplyTheme(this);
            // Closing by the user is cancelled and the form hidden instead, so the same instance can be shown
            // again.
            this.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; this.Hide(); } };
        }

        public void REProcessHB()
        {
            if (labelREWaiting != null) labelREWaiting.Text = "Connected";
        }

        public void SetItemData(string item, string vsku, string list, string targ, string desc)
        {
            if (TextBoxREItemNumber != null) TextBoxREItemNumber.Text = item;
            if (TextBoxREList != null) TextBoxREList.Text = list;
            if (TextBoxREPrice != null) TextBoxREPrice.Text = targ;
            if (TextBoxREDescription != null) TextBoxREDescription.Text = desc;
        }
    }
}
