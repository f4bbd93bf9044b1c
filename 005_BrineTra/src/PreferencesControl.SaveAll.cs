// PreferencesControl.cs – Preferences dialog (Tabs: General, Backgrounds, Lower 3rd, Logo, Database, Network, Hotkeys, Exchange Rate)
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        #region Save & Close & Preview Toggle

        /// <summary>
        /// Creates the SAVE ALL button in the sidebar. It is anchored bottom-left, so the y of 680
        /// holds only at the initial size. After a resize it keeps its distance from the sidebar's
        /// bottom edge.
        /// </summary>
        private void AddSaveAllButton()
        {
            var btnSaveAll = new Button();
            btnSaveAll.Text = "SAVE ALL";
            btnSaveAll.Name = "btnSaveAll";
            btnSaveAll.Size = new Size(130, 40);
            btnSaveAll.Location = new Point(PreferencesPreviewGap, 680);
            btnSaveAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            btnSaveAll.FlatStyle = FlatStyle.Flat;
            btnSaveAll.FlatAppearance.BorderSize = 1;
            btnSaveAll.FlatAppearance.BorderColor = Color.FromArgb(99, 140, 252);
            btnSaveAll.BackColor = Color.FromArgb(20, 20, 20);
            btnSaveAll.ForeColor = Color.White;
            btnSaveAll.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            btnSaveAll.Cursor = Cursors.Hand;

            btnSaveAll.MouseEnter += (s, e) => { btnSaveAll.BackColor = Color.FromArgb(99, 140, 252); btnSaveAll.ForeColor = Color.Black; };
            // Must restore the same colors set above, or the button keeps its hover colors after
            // the pointer leaves.
            btnSaveAll.MouseLeave += (s, e) => { btnSaveAll.BackColor = Color.FromArgb(20, 20, 20); btnSaveAll.ForeColor = Color.White; };

            btnSaveAll.Click += (s, e) =>
            {
                if (mainForm != null)
                {
                    try
                    {
                        SaveAllPreferences(true);
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        QUARILIXMessageDialog.Show(ex.Message, "Preferences", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                        return;
                    }
                    QUARILIXMessageDialog.Show("All preferences and session configurations saved successfully!", "Preferences Saved", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                }
                else
                {
                    QUARILIXMessageDialog.Show("Error: Main form connection is not initialized.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                }
            };
            panelSidebar.Controls.Add(btnSaveAll);
            // Keeps the button above any sidebar control that overlaps its position.
            btnSaveAll.BringToFront();
        }
        #endregion
    }
}
