/*
 * Hosts the exchange-rate controls in a tool window and forwards its three toggle-button changes
 * to the MDIParent1 form given at construction, passing the original sender so that form acts on
 * these checkboxes. Closing only hides the window, so one instance and its control values persist
 * between showings.
 */
using System;
using System.Windows.Forms;
using WelteVan;

namespace BrineTra
{
    public partial class ExchangeRateDialog : Form
    {
        private MDIParent1 mainForm;
        public ExchangeRateDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before
        /// QUARILIXTheme.ApplyTheme runs; the theme is applied only on this path.
        /// </summary>
        public ExchangeRateDialog(MDIParent1 parent) : this()
        {
            this.mainForm = parent;
            QUARILIXTheme.ApplyTheme(this);
            this.FormClosing += (s, e) => { e.Cancel = true; this.Hide(); };
        }

        /// <summary>
        /// When the dialog was built without a parent, each of the three toggle handlers does
        /// nothing.
        /// </summary>
        private void CheckBoxConversion_CheckedChanged(object sender, EventArgs e)
        {
            // This method is called when checkBoxConversion is checked/unchecked
            // Delegate to mainForm logic if needed
            if (mainForm != null)
            {
                mainForm.CheckBoxConversion_CheckedChanged(sender, e);
            }
        }

        private void CheckBoxShowConv1_CheckedChanged(object sender, EventArgs e)
        {
            if (mainForm != null)
            {
                mainForm.CheckBoxShowConv1_CheckedChanged(sender, e);
            }
        }

        private void CheckBoxShowConv2_CheckedChanged(object sender, EventArgs e)
        {
            if (mainForm != null)
            {
                mainForm.CheckBoxShowConv2_CheckedChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
