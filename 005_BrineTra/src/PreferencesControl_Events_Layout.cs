/*
 * Loads the preferences dialog from the main form and switches between its pages.
 * InitializeFromMain copies main-form state into every page with dirty tracking suppressed and
 * then marks the dialog clean; its finally block turns tracking back on even if loading throws.
 * The database profile helpers rebuild the combo box from the main form's shared profile list and
 * match typed names to items, ignoring case and surrounding spaces or quotes. SelectTab offers to
 * save pending changes before leaving a page, then shows one page panel and highlights its sidebar
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        #region Preferences Initialization & Selection

        /// <summary>
        /// The order of steps matters. mainForm is assigned first because the helpers below read
        /// it. The shared profiles are refreshed before the combo is filled. MarkClean runs last,
        /// so the title loses any " *" left from earlier edits.
        /// </summary>
        public void InitializeFromMain(MDIParent1 main)
        {
            suppressDirtyTracking = true;
            try
            {
                mainForm = main;
                SyncExchangeRateControlsFromDialog();

                // When the main form has no Item View parameters, the dialog keeps its current
                // object, and LoadItemViewNetworkSettings creates defaults if that is null too.
                if (mainForm.udp_Params_Item_View != null)
                {
                    udp_Params_Item_View = new WelteVan.UDP_Params(mainForm.udp_Params_Item_View);
                }
                LoadItemViewNetworkSettings();
                checkBoxEnableItemView2.Checked = mainForm.Enable_Item_View;
                if (CheckBoxEnableItemView != null)
                {
                    CheckBoxEnableItemView.Checked = mainForm.Enable_Item_View;
                }

                mainForm.RefreshSharedDatabaseProfiles();

                LoadProfileList();
                if (mainForm.DBActive != null)
                {
                    ComboBoxDBProfile.Text = mainForm.DBActive.Name;
                    SelectDBProfile();
                }

                // When no profile matched, the embedded editor is shown with true and an empty
                // DBProfile; otherwise it is shown with false and the selected profile.
                if (ComboBoxDBProfile.SelectedIndex >= 0)
                {
                    ShowEmbeddedDatabaseProfileEditor(false, (DBProfile)ComboBoxDBProfile.SelectedItem);
                }
                else
                {
                    ShowEmbeddedDatabaseProfileEditor(true, new DBProfile());
                }

                if (mainForm.udp_Params_Item_Input != null)
                {
                    TextBoxLocalUDPItemInput.Text = mainForm.udp_Params_Item_Input.Local_UDP_Port.ToString();
                    TextBoxRemoteUDPItemInput.Text = mainForm.udp_Params_Item_Input.Remote_UDP_Port.ToString();
                }
                if (mainForm.udp_Params_Item_Request != null)
                {
                    TextBoxLocalUDPItemRequest.Text = mainForm.udp_Params_Item_Request.Local_UDP_Port.ToString();
                    TextBoxRemoteUDPItemRequest.Text = mainForm.udp_Params_Item_Request.Remote_UDP_Port.ToString();
                }
                if (mainForm.udp_Params_Bid != null)
                {
                    TextBoxLocalUDPBidding.Text = mainForm.udp_Params_Bid.Local_UDP_Port.ToString();
                }

                // --- Load hotkey custom names ---
                for (int i = 1; i <= 12; i++)
                {
                    var fCtrl = this.Controls.Find("TextBoxF" + i + "Name", true);
                    if (fCtrl.Length > 0 && fCtrl[0] is TextBox tbF)
                    {
                        string name = mainForm.GetHotkeyButtonText("Buttonf" + i);
                        // A blank name falls back to the key label, for example "F3" or "CTRL F3"
                        // when i is 3.
                        tbF.Text = string.IsNullOrWhiteSpace(name) ? "F" + i : name;
                    }
                    var cfCtrl = this.Controls.Find("TextBoxCF" + i + "Name", true);
                    if (cfCtrl.Length > 0 && cfCtrl[0] is TextBox tbCF)
                    {
                        string name = mainForm.GetHotkeyButtonText("ButtonCF" + i);
                        tbCF.Text = string.IsNullOrWhiteSpace(name) ? "CTRL F" + i : name;
                    }
                }

                var comboFonts = Controls.Find("ComboBoxGeneralFont", true);
                if (comboFonts.Length > 0 && comboFonts[0] is ComboBox cbFonts)
                {
                    cbFonts.Text = mainForm.ComboBoxFonts.Text;
                }

                var comboFormat = Controls.Find("ComboBoxGeneralFormat", true);
                if (comboFormat.Length > 0 && comboFormat[0] is ComboBox cbFormat)
                {
                    cbFormat.Text = mainForm.CurrentPreviewFormatText;
                }

                // At any depth, only PictureBoxes whose names end in "GR" are repainted, through
                // RefreshPictureBoxes for nested containers.
                foreach (Control ctrl in panelPageBackgrounds.Controls)
                {
                    if (ctrl is PictureBox swatch && swatch.Name.EndsWith("GR")) swatch.Refresh();
                    if (ctrl.HasChildren) RefreshPictureBoxes(ctrl);
                }

                foreach (Control ctrl in panelPageLower3rd.Controls)
                {
                    if (ctrl is PictureBox swatch && swatch.Name.EndsWith("GR")) swatch.Refresh();
                    if (ctrl.HasChildren) RefreshPictureBoxes(ctrl);
                }

                mainForm.SyncToPreferencesControl();

                SyncLowerThirdFromMain();
                SyncDescBackgroundsFromMain();
                SyncStackWidthControlsFromMain();
                SyncSingleL3ControlsFromMain();
                // The top item idle lip shows as off when the main form has no
                // ndiBehaviorInstance.
                SetTopItemIdleLipState(mainForm.ndiBehaviorInstance?.TopItemIdleLipEnabled ?? false);
                ApplyStackWidthControlState();
                RefreshJustificationButtonColors();

                MarkClean();
            }
            finally
            {
                suppressDirtyTracking = false;
            }
        }

        private void RefreshPictureBoxes(Control parent)
        {
            foreach (Control sub in parent.Controls)
            {
                if (sub is PictureBox pb && pb.Name.EndsWith("GR")) pb.Refresh();
                if (sub.HasChildren) RefreshPictureBoxes(sub);
            }
        }

        private void LoadProfileList()
        {
            ComboBoxDBProfile.Items.Clear();
            if (mainForm != null && mainForm.DBProfiles != null)
            {
                foreach (object item in mainForm.DBProfiles)
                {
                    ComboBoxDBProfile.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Keeps the selection across a reload. The typed name, trimmed of spaces and quotes, is
        /// restored first; if it is blank, or no longer matches a profile, the active profile's
        /// name is used. For example, typing "'Main'" trims to Main and reselects a profile named
        /// main. The editor is refreshed only when something ends up selected.
        /// </summary>
        private void RefreshDatabaseProfileList()
        {
            if (mainForm == null) return;

            string currentText = ComboBoxDBProfile.Text?.Trim(' ', '"', '\'');
            if (string.IsNullOrWhiteSpace(currentText) && mainForm.DBActive != null)
            {
                currentText = mainForm.DBActive.Name;
            }

            mainForm.RefreshSharedDatabaseProfiles();
            LoadProfileList();

            if (!string.IsNullOrWhiteSpace(currentText))
            {
                ComboBoxDBProfile.Text = currentText;
                SelectDBProfile();
            }

            if (ComboBoxDBProfile.SelectedIndex < 0 && mainForm.DBActive != null)
            {
                ComboBoxDBProfile.Text = mainForm.DBActive.Name;
                SelectDBProfile();
            }

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                ShowEmbeddedDatabaseProfileEditor(false, (DBProfile)ComboBoxDBProfile.SelectedItem);
            }
        }

        /// <summary>
        /// Compares the combo text with each item's ToString, ignoring case and leading or trailing
        /// spaces and quotes, and selects the first match. Empty text or no match leaves the
        /// current selection unchanged.
        /// </summary>
        private void SelectDBProfile()
        {
            string currentText = ComboBoxDBProfile.Text?.Trim(' ', '"', '\'');
            if (string.IsNullOrEmpty(currentText)) return;

            foreach (object item in ComboBoxDBProfile.Items)
            {
                if (string.Equals(item.ToString()?.Trim(' ', '"', '\''), currentText, StringComparison.OrdinalIgnoreCase))
                {
                    ComboBoxDBProfile.SelectedItem = item;
                    return;
                }
            }
        }

        #endregion

        #region Navigation & Tabs

        /// <summary>
        /// Choosing the current page skips the save prompt. When leaving a page, the method returns
        /// early if the user cancels or the save fails, so currentTabIndex and the visible page
        /// stay as they were. Indexes 1–8 map to General through Exchange Rate; any other index
        /// hides every page.
        /// </summary>
        public void SelectTab(int index)
        {
            if (index != currentTabIndex && !ConfirmSavePendingChanges()) return;

            currentTabIndex = index;

            // Leaving the Backgrounds page (index 2) closes the preview if it is open; otherwise
            // only the toggle's visibility is updated.
            if (index != 2 && isBackgroundPreviewVisible)
            {
                SetBackgroundPreviewVisible(false);
            }
            else
            {
                UpdateBackgroundPreviewToggleVisibility();
            }
            LayoutPreferencesContent();

            panelPageGeneral.Visible = (index == 1);
            panelPageBackgrounds.Visible = (index == 2);
            panelPageLower3rd.Visible = (index == 3);
            panelPageLogo.Visible = (index == 4);
            panelPageDatabase.Visible = (index == 5);
            panelPageNetwork.Visible = (index == 6);
            panelPageHotkeys.Visible = (index == 7);
            panelPageExchangeRate.Visible = (index == 8);

            // Button highlight mapping
            Color inactive = Color.FromArgb(35, 35, 35);
            // The color named inactive is the selected button's background, and activeColor is its
            // text color. Every other button gets a transparent background and white text.
            Color activeColor = Color.FromArgb(48, 159, 242);

            btnGeneral.BackColor = (index == 1) ? inactive : Color.Transparent;
            btnBackgrounds.BackColor = (index == 2) ? inactive : Color.Transparent;
            btnLower3rd.BackColor = (index == 3) ? inactive : Color.Transparent;
            btnLogo.BackColor = (index == 4) ? inactive : Color.Transparent;
            btnDatabase.BackColor = (index == 5) ? inactive : Color.Transparent;
            btnNetwork.BackColor = (index == 6) ? inactive : Color.Transparent;
            btnHotkeys.BackColor = (index == 7) ? inactive : Color.Transparent;
            // In this mapping button1 is the Exchange Rate button, index 8.
            button1.BackColor = (index == 8) ? inactive : Color.Transparent;

            btnGeneral.ForeColor = (index == 1) ? activeColor : Color.White;
            btnBackgrounds.ForeColor = (index == 2) ? activeColor : Color.White;
            btnLower3rd.ForeColor = (index == 3) ? activeColor : Color.White;
            btnLogo.ForeColor = (index == 4) ? activeColor : Color.White;
            btnDatabase.ForeColor = (index == 5) ? activeColor : Color.White;
            btnNetwork.ForeColor = (index == 6) ? activeColor : Color.White;
            btnHotkeys.ForeColor = (index == 7) ? activeColor : Color.White;
            button1.ForeColor = (index == 8) ? activeColor : Color.White;

            // The database editor host is laid out only when its page is being shown.
            if (index == 5)
            {
                LayoutDatabaseEditorHost();
            }

            RefreshBackgroundPreview();
        }

        private void ButtonApplyOptions_Click(object sender, EventArgs e)
        {
            // Only asks the main form to update its configuration; no dialog values are applied
            // first.
            mainForm.UpdateConfiguration();
        }

        #endregion
    }
}
