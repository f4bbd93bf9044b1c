/*
 * Event handlers for a preferences window that edits settings held by the form in mainForm. Most
 * handlers either copy values from this window's controls into that form or pass the event
 * straight to the main form method of the same name, and skip the work when mainForm is null. The
 * database page hosts a DBProfileView editor inside panelDatabaseEditorHost. That editor is built
 * on first use and reused, and its ProfileSaved event reloads the profile list and makes the saved
 * profile active. Hotkey name boxes are found by the name patterns TextBoxF{n}Name and
 * TextBoxCF{n}Name for n from 1 to 12. The suppressDirtyTracking flag is raised around text writes
 * made by the code itself.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        /// <summary>
        /// Copies the General page font, the format and the two QR texts into the main form, then
        /// syncs the QR settings, saves the configuration, clears the dirty state and confirms.
        /// Controls are found by name, so a renamed combo box skips its step instead of throwing.
        /// </summary>
        private void ButtonGeneralApply_Click(object sender, EventArgs e)
        {
            // Without a main form nothing is applied and no confirmation is shown.
            if (this.mainForm == null)
            {
                return;
            }

            // The true argument makes Find search every nested container on the form, and only the
            // first match is used.
            Control[] array = this.Controls.Find("ComboBoxGeneralFont", true);
            if (array.Length != 0)
            {
                ComboBox comboBox = array[0] as ComboBox;
                // SelectedItem is null when nothing has been picked from the list, and in that
                // case the font is left unchanged.
                if (comboBox != null && comboBox.SelectedItem != null)
                {
                    // The value goes into the Text of the main form's own font combo box, not into
                    // a separate setting.
                    this.mainForm.ComboBoxFonts.Text = comboBox.SelectedItem.ToString();
                }
            }

            Control[] array2 = this.Controls.Find("ComboBoxGeneralFormat", true);
            if (array2.Length != 0)
            {
                ComboBox comboBox2 = array2[0] as ComboBox;
                if (comboBox2 != null && comboBox2.SelectedItem != null)
                {
                    this.mainForm.ApplyFormatText(comboBox2.SelectedItem.ToString());
                }
            }

            if (this.mainForm.TextBoxQRDynamicMdi != null)
            {
                // When this page's QR box is null the main form's box is cleared to an empty
                // string rather than left as it was.
                this.mainForm.TextBoxQRDynamicMdi.Text = this.textBoxQRDynamic?.Text ?? string.Empty;
            }

            if (this.mainForm.TextBoxQRStaticMdi != null)
            {
                this.mainForm.TextBoxQRStaticMdi.Text = this.textBoxQRStatic?.Text ?? string.Empty;
            }

            // The QR sync and the configuration save run only after both QR boxes have been
            // written, so both see the new text.
            this.mainForm.SyncQrConfiguration();
            this.mainForm.UpdateConfiguration();
            // The page is marked clean only after every value has been pushed to the main form.
            this.MarkClean();
            QUARILIXMessageDialog.Show("General settings updated!", "General", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
        }

        /// <summary>
        /// Lets SelectDBProfile resolve the combo box text to a list entry first. If an entry is
        /// selected, it becomes the active profile and the connection, status label and
        /// configuration are refreshed. Otherwise a warning is shown.
        /// </summary>
        private void ButtonDatabaseApply_Click(object sender, EventArgs e)
        {
            this.SelectDBProfile();
            if (this.ComboBoxDBProfile.SelectedIndex >= 0)
            {
                // Every entry in ComboBoxDBProfile is cast to DBProfile, and the cast throws for
                // any other type.
                this.mainForm.DBActive = (DBProfile)this.ComboBoxDBProfile.SelectedItem;
                // DBActive is assigned before these three calls, so each of them works with the
                // newly chosen profile.
                this.mainForm.ApplyActiveDatabaseConnection();
                this.mainForm.SetDBStatusLabel();
                this.mainForm.UpdateConfiguration();
                return;
            }

            // With no selection the active profile is replaced by an empty DBProfile, so the
            // profile that was active before is dropped.
            this.mainForm.DBActive = new DBProfile();
            QUARILIXMessageDialog.Show("No Database Selected", "Database", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
        }

        /// <summary>
        /// Prepares the database page: it gives the host panel and the page a dark theme, adds the
        /// refresh button, re-runs the layout whenever the page resizes, styles the controls and
        /// lays them out once. The refresh button is created before the styling so it receives the
        /// primary style.
        /// </summary>
        private void ConfigureDatabaseEditorHost()
        {
            this.panelDatabaseEditorHost.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.panelDatabaseEditorHost.BackColor = Color.FromArgb(35, 35, 35);
            this.panelDatabaseEditorHost.BorderStyle = BorderStyle.FixedSingle;
            this.panelDatabaseEditorHost.Visible = true;
            this.panelPageDatabase.BackColor = Color.FromArgb(35, 35, 35);
            this.EnsureDatabaseRefreshButton();
            // The handler is an anonymous delegate and cannot be detached, so each call to this
            // method adds one more Resize handler.
            this.panelPageDatabase.Resize += delegate
            {
                this.LayoutDatabaseEditorHost();
            };
            this.StyleDatabasePageControls();
            this.LayoutDatabaseEditorHost();
        }

        /// <summary>
        /// Creates the refresh button only once. Later calls return at the null check, so repeated
        /// setup never adds a second button.
        /// </summary>
        private void EnsureDatabaseRefreshButton()
        {
            if (this.buttonDatabaseRefresh != null)
            {
                return;
            }

            this.buttonDatabaseRefresh = new Button
            {
                Name = "ButtonDBRefresh",
                Text = "REFRESH LIST",
                Size = new Size(120, 32),
                Location = new Point(165, 100),
                FlatStyle = FlatStyle.Flat
            };
            // A click rebuilds the profile list through RefreshDatabaseProfileList.
            this.buttonDatabaseRefresh.Click += delegate
            {
                this.RefreshDatabaseProfileList();
            };
            this.panelPageDatabase.Controls.Add(this.buttonDatabaseRefresh);
            // BringToFront keeps the new button above any sibling on the page panel that overlaps
            // its fixed location.
            this.buttonDatabaseRefresh.BringToFront();
        }

        /// <summary>
        /// Places the editor host at fixed coordinates and a fixed size, whatever the page size is.
        /// The Resize hook only reapplies these values and lets auto-scroll expose any part that
        /// does not fit.
        /// </summary>
        private void LayoutDatabaseEditorHost()
        {
            if (this.panelPageDatabase == null || this.panelDatabaseEditorHost == null)
            {
                return;
            }

            this.panelPageDatabase.AutoScroll = true;
            int x = 18;
            int y = 145;
            this.panelDatabaseEditorHost.Location = new Point(x, y);
            this.panelDatabaseEditorHost.Size = new Size(526, 570);
            this.panelPageDatabase.AutoScrollMargin = new Size(0, 16);
            // The scroll height is the host top plus its height plus a 20 pixel gap: 145 + 570 +
            // 20 = 735, so the page scrolls until the bottom of the host is visible.
            this.panelPageDatabase.AutoScrollMinSize = new Size(0, y + 570 + 20);
            // PerformLayout makes the new scroll range take effect at once instead of at the next
            // layout pass.
            this.panelPageDatabase.PerformLayout();
        }

        /// <summary>
        /// Applies the dark theme to the profile combo box and the five database buttons. Apply and
        /// Refresh get the highlighted primary style.
        /// </summary>
        private void StyleDatabasePageControls()
        {
            if (this.panelPageDatabase == null)
            {
                return;
            }

            this.panelPageDatabase.BackColor = Color.FromArgb(35, 35, 35);

            if (this.ComboBoxDBProfile != null)
            {
                this.ComboBoxDBProfile.BackColor = Color.FromArgb(45, 45, 45);
                this.ComboBoxDBProfile.ForeColor = Color.White;
                this.ComboBoxDBProfile.FlatStyle = FlatStyle.Flat;
            }

            this.StyleDatabaseButton(this.ButtonDBNew);
            this.StyleDatabaseButton(this.ButtonDBEdit);
            this.StyleDatabaseButton(this.ButtonDelete);
            this.StyleDatabaseButton(this.ButtonDatabaseApply, true);
            // This is null if EnsureDatabaseRefreshButton has not yet run, and StyleDatabaseButton
            // then returns without doing anything.
            this.StyleDatabaseButton(this.buttonDatabaseRefresh, true);
        }

        /// <summary>
        /// Flattens a button and colours it. A primary button gets a blue fill and border with
        /// black text; any other button gets a dark fill, a grey border and white text. A null
        /// button is ignored.
        /// </summary>
        private void StyleDatabaseButton(Button button, bool primary = false)
        {
            if (button == null)
            {
                return;
            }

            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderColor = primary ? Color.FromArgb(48, 159, 242) : Color.FromArgb(80, 80, 80);
            button.FlatAppearance.BorderSize = 1;
            button.BackColor = primary ? Color.FromArgb(48, 159, 242) : Color.FromArgb(35, 35, 35);
            button.ForeColor = primary ? Color.Black : Color.White;
            // Each call creates a new 8.25 point bold font object for the button.
            button.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            // With UseVisualStyleBackColor turned off, the BackColor set above is drawn instead of
            // the system theme colour.
            button.UseVisualStyleBackColor = false;
        }

        /// <summary>
        /// Shows the embedded profile editor and loads a profile into it. The editor is rebuilt
        /// only when none exists or the previous one was disposed. The name passed to the editor is
        /// the profile's own name, or else the combo box text. A new profile with no name becomes
        /// "New Profile".
        /// </summary>
        private void ShowEmbeddedDatabaseProfileEditor(bool isNew, DBProfile oldProfile)
        {
            if (this.embeddedDbProfileEditor == null || this.embeddedDbProfileEditor.IsDisposed)
            {
                this.embeddedDbProfileEditor = new DBProfileView(this.mainForm);
                this.embeddedDbProfileEditor.PrepareForEmbeddedHost();
                // The ProfileSaved subscription is made only when the editor is created, so
                // reusing the editor never subscribes twice.
                this.embeddedDbProfileEditor.ProfileSaved += this.EmbeddedDatabaseProfileEditor_ProfileSaved;

                // The host panel is cleared first so that the editor is its only child control.
                this.panelDatabaseEditorHost.Controls.Clear();
                this.panelDatabaseEditorHost.Controls.Add(this.embeddedDbProfileEditor);
                this.embeddedDbProfileEditor.Show();
            }

            this.panelDatabaseEditorHost.Visible = true;
            this.LayoutDatabaseEditorHost();

            // When oldProfile is given, the combo box text is ignored. Otherwise spaces and quote
            // characters are trimmed from both ends only; for example "Main DB" in double quotes
            // becomes Main DB.
            string profileNameForEditor = oldProfile?.Name ?? this.ComboBoxDBProfile.Text?.Trim(' ', '"', '\'');
            // The "New Profile" fallback applies only in new mode. When editing, a blank name is
            // passed to the editor unchanged.
            if (string.IsNullOrWhiteSpace(profileNameForEditor) && isNew)
            {
                profileNameForEditor = "New Profile";
                this.ComboBoxDBProfile.Text = profileNameForEditor;
            }

            // A null oldProfile is replaced by an empty DBProfile, so the editor always receives a
            // profile object.
            this.embeddedDbProfileEditor.LoadProfile(oldProfile ?? new DBProfile(), isNew, profileNameForEditor);
        }

        /// <summary>
        /// Removes and disposes the embedded editor. The field is cleared first so the next show
        /// call builds a fresh editor instead of reusing a disposed one. The ProfileSaved handler
        /// is detached before the editor is disposed.
        /// </summary>
        private void CloseEmbeddedDatabaseProfileEditor()
        {
            if (this.embeddedDbProfileEditor == null)
            {
                return;
            }

            DBProfileView editor = this.embeddedDbProfileEditor;
            this.embeddedDbProfileEditor = null;
            editor.ProfileSaved -= this.EmbeddedDatabaseProfileEditor_ProfileSaved;
            this.panelDatabaseEditorHost.Controls.Clear();
            editor.Dispose();
        }

        private void EmbeddedDatabaseProfileEditor_ProfileSaved(object sender, EventArgs e)
        {
            // Events whose sender is not a DBProfileView are ignored.
            DBProfileView editor = sender as DBProfileView;
            if (editor == null)
            {
                return;
            }

            // The saved profile is looked up by name only, through NewProfile.Name.
            this.ApplyDatabaseProfileEdit(editor.NewProfile.Name);
        }

        /// <summary>
        /// Reloads the list so a newly saved profile is included, then sets the combo box text to
        /// its name and lets SelectDBProfile find the matching entry. Only when an entry is found
        /// does it become active. If none matches, nothing changes and no message is shown.
        /// </summary>
        private void ApplyDatabaseProfileEdit(string profileName)
        {
            this.LoadProfileList();
            this.ComboBoxDBProfile.Text = profileName;
            this.SelectDBProfile();
            if (this.ComboBoxDBProfile.SelectedIndex >= 0)
            {
                this.mainForm.DBActive = (DBProfile)this.ComboBoxDBProfile.SelectedItem;
                this.mainForm.ApplyActiveDatabaseConnection();
                this.mainForm.SetDBStatusLabel();
                this.mainForm.UpdateConfiguration();
            }
        }

        /// <summary>
        /// Returns the first name not already used by a main form profile, compared
        /// case-insensitively. It tries "New Profile", then "New Profile 2", "New Profile 3" and so
        /// on. For example, with "new profile" and "New Profile 2" in use, it returns "New Profile
        /// 3". The number 1 is never added to the name.
        /// </summary>
        private string GetUniqueDatabaseProfileName()
        {
            int suffix = 1;
            string candidate = "New Profile";
            // The null-conditional chain yields a nullable bool, so "== true" treats a missing
            // form or list as no clash and returns "New Profile". OfType skips list entries that
            // are not DBProfile objects.
            while (this.mainForm?.DBProfiles?.OfType<DBProfile>().Any(profile => string.Equals(profile.Name, candidate, StringComparison.OrdinalIgnoreCase)) == true)
            {
                suffix++;
                candidate = "New Profile " + suffix;
            }

            return candidate;
        }

        private void ButtonDBNew_Click(object sender, EventArgs e)
        {
            // The unique name is put into the combo box because the editor, opened with no
            // profile, takes its name from that text.
            this.ComboBoxDBProfile.Text = this.GetUniqueDatabaseProfileName();
            this.ShowEmbeddedDatabaseProfileEditor(true, null);
        }
        private void ButtonDBEdit_Click(object sender, EventArgs e)
        {
            // The editor opens only when SelectDBProfile resolves the combo box text to an
            // existing entry. Otherwise the click does nothing.
            this.SelectDBProfile();
            if (this.ComboBoxDBProfile.SelectedIndex >= 0)
            {
                // Indexing Items with SelectedIndex gives the same object as SelectedItem.
                DBProfile dBProfile = (DBProfile)this.ComboBoxDBProfile.Items[this.ComboBoxDBProfile.SelectedIndex];
                this.ShowEmbeddedDatabaseProfileEditor(false, dBProfile);
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            this.SelectDBProfile();
            // Deletion needs both a resolved selection and an OK answer to the confirmation.
            // Cancel leaves everything as it was.
            if (this.ComboBoxDBProfile.SelectedIndex >= 0 && QUARILIXMessageDialog.Show("Delete " + ((DBProfile)this.ComboBoxDBProfile.SelectedItem).Name + "?", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
            {
                // The selected entry is read again here, before LoadProfileList rebuilds the combo
                // box and the selection is lost.
                this.mainForm.DBProfiles.Remove(this.ComboBoxDBProfile.SelectedItem);
                // The object cast makes this a reference comparison. The active profile is reset
                // only when it is the very instance being deleted, not merely one with the same
                // name.
                if ((object)this.mainForm.DBActive == this.ComboBoxDBProfile.SelectedItem)
                {
                    this.mainForm.DBActive = new DBProfile();
                    this.mainForm.SetDBStatusLabel();
                }

                this.LoadProfileList();
                // After a delete the editor opens in new mode on an empty profile, so it never
                // shows the removed entry.
                this.ShowEmbeddedDatabaseProfileEditor(true, new DBProfile());
                this.mainForm.UpdateConfiguration();
            }
        }

        private void ButtonRestoreDefaultUDPItemInput_Click(object sender, EventArgs e)
        {
            // Both the local and the remote box receive the same default, written as text.
            this.TextBoxLocalUDPItemInput.Text = 13132.ToString();
            this.TextBoxRemoteUDPItemInput.Text = 13132.ToString();
        }

        private void ButtonRestoreDefaultUDPItemRequest_Click(object sender, EventArgs e)
        {
            this.TextBoxLocalUDPItemRequest.Text = 13133.ToString();
            this.TextBoxRemoteUDPItemRequest.Text = 13133.ToString();
        }
        private void ButtonRestoreDefaultBidding_Click(object sender, EventArgs e)
        {
            // Only a local box exists for this setting, so only that one is reset.
            this.TextBoxLocalUDPBidding.Text = 13137.ToString();
        }

        private void ButtonItemViewSettings_Click(object sender, EventArgs e)
        {
            // Moves keyboard focus to the clocks group box; the null-conditional skips the call
            // when it is absent.
            this.groupBoxItemViewHostClocks?.Focus();
        }

        /// <summary>
        /// The buttons, the grid double-click and the context menu items all share the same three
        /// helpers.
        /// </summary>
        private void buttonAddItemViewEndpoint_Click(object sender, EventArgs e)
        {
            this.AddItemViewEndpoint();
        }

        private void buttonEditItemViewEndpoint_Click(object sender, EventArgs e)
        {
            this.EditSelectedItemViewEndpoint();
        }

        private void buttonRemoveItemViewEndpoint_Click(object sender, EventArgs e)
        {
            this.RemoveSelectedItemViewEndpoint();
        }

        private void dataGridItemViewEndpoints_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header row, so double-clicking a header does not open
            // the editor.
            if (e.RowIndex >= 0)
            {
                this.EditSelectedItemViewEndpoint();
            }
        }

        private void menuItemViewEndpointAdd_Click(object sender, EventArgs e)
        {
            this.AddItemViewEndpoint();
        }

        private void menuItemViewEndpointEdit_Click(object sender, EventArgs e)
        {
            this.EditSelectedItemViewEndpoint();
        }

        private void menuItemViewEndpointRemove_Click(object sender, EventArgs e)
        {
            this.RemoveSelectedItemViewEndpoint();
        }

        private void ButtonHotkeysApply_Click(object sender, EventArgs e)
        {
            // The names are pushed to the main form before the configuration is saved, so the save
            // includes them.
            this.ApplyHotkeyNamePreferences();
            this.mainForm.UpdateConfiguration();
            QUARILIXMessageDialog.Show("Hotkey names updated!", "Hotkeys", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
        }

        /// <summary>
        /// For each n from 1 to 12, copies TextBoxF{n}Name to the main form button Buttonf{n} and
        /// TextBoxCF{n}Name to ButtonCF{n}. A box that is missing or is not a TextBox is skipped.
        /// </summary>
        private void ApplyHotkeyNamePreferences()
        {
            if (this.mainForm == null)
            {
                return;
            }

            for (int i = 1; i <= 12; i++)
            {
                Control[] standardControls = this.Controls.Find("TextBoxF" + i + "Name", true);
                if (standardControls.Length != 0)
                {
                    TextBox standardTextBox = standardControls[0] as TextBox;
                    if (standardTextBox != null)
                    {
                        // The button names differ in letter case, with a lowercase f here and an
                        // uppercase CF below, and both are passed exactly as written.
                        string buttonName = "Buttonf" + i;
                        // Only an empty box falls back to the default. For n = 3 an empty box
                        // gives "F3", but text made only of spaces is kept as it is.
                        string buttonText = string.IsNullOrEmpty(standardTextBox.Text) ? "F" + i : standardTextBox.Text;
                        this.mainForm.SetHotkeyButtonText(buttonName, buttonText);
                    }
                }

                Control[] controlControls = this.Controls.Find("TextBoxCF" + i + "Name", true);
                if (controlControls.Length != 0)
                {
                    TextBox controlTextBox = controlControls[0] as TextBox;
                    if (controlTextBox != null)
                    {
                        string buttonName = "ButtonCF" + i;
                        string buttonText = string.IsNullOrEmpty(controlTextBox.Text) ? "CTRL F" + i : controlTextBox.Text;
                        this.mainForm.SetHotkeyButtonText(buttonName, buttonText);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the hotkey fields to their defaults while dirty tracking is off, then resets the
        /// main form's button texts and reads them back into the fields. Finally it saves,
        /// autosaves the session, marks the page clean and confirms.
        /// </summary>
        private void ButtonHotkeysReset_Click(object sender, EventArgs e)
        {
            if (this.mainForm == null)
            {
                return;
            }

            // The flag is cleared in finally, so it is lowered even if one of the resets throws.
            this.suppressDirtyTracking = true;
            try
            {
                this.ResetHotkeyPreferenceFields();
            }
            finally
            {
                this.suppressDirtyTracking = false;
            }

            this.mainForm.ResetHotkeyButtonTextsToDefaults();
            // Reading back after the main form reset makes the fields show what the main form
            // actually holds, not only the local defaults.
            this.RefreshHotkeyPreferenceFieldsFromMain();
            this.mainForm.UpdateConfiguration();
            this.mainForm.AutosaveSessionData();
            this.MarkClean();
            QUARILIXMessageDialog.Show("Hotkey names reset to defaults.", "Hotkeys", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
        }

        /// <summary>
        /// Writes "F{n}" and "CTRL F{n}" into the name boxes for n from 1 to 12. It does not raise
        /// suppressDirtyTracking itself; ButtonHotkeysReset raises it around this call.
        /// </summary>
        private void ResetHotkeyPreferenceFields()
        {
            for (int i = 1; i <= 12; i++)
            {
                Control[] standardControls = this.Controls.Find("TextBoxF" + i + "Name", true);
                if (standardControls.Length != 0 && standardControls[0] is TextBox standardTextBox)
                {
                    standardTextBox.Text = "F" + i;
                }

                Control[] controlControls = this.Controls.Find("TextBoxCF" + i + "Name", true);
                if (controlControls.Length != 0 && controlControls[0] is TextBox controlTextBox)
                {
                    controlTextBox.Text = "CTRL F" + i;
                }
            }
        }

        /// <summary>
        /// Fills each hotkey name box from the main form's button text. Null or whitespace text
        /// falls back to the default label, for example "CTRL F7" for n = 7.
        /// </summary>
        private void RefreshHotkeyPreferenceFieldsFromMain()
        {
            if (this.mainForm == null)
            {
                return;
            }

            this.suppressDirtyTracking = true;
            try
            {
                for (int i = 1; i <= 12; i++)
                {
                    Control[] standardControls = this.Controls.Find("TextBoxF" + i + "Name", true);
                    if (standardControls.Length != 0 && standardControls[0] is TextBox standardTextBox)
                    {
                        string text = this.mainForm.GetHotkeyButtonText("Buttonf" + i);
                        standardTextBox.Text = string.IsNullOrWhiteSpace(text) ? "F" + i : text;
                    }

                    Control[] controlControls = this.Controls.Find("TextBoxCF" + i + "Name", true);
                    if (controlControls.Length != 0 && controlControls[0] is TextBox controlTextBox)
                    {
                        string text = this.mainForm.GetHotkeyButtonText("ButtonCF" + i);
                        controlTextBox.Text = string.IsNullOrWhiteSpace(text) ? "CTRL F" + i : text;
                    }
                }
            }
            finally
            {
                // The flag is always lowered on exit, even if a caller had raised it before
                // calling this method.
                this.suppressDirtyTracking = false;
            }
        }

        private void btnGeneral_Click(object sender, EventArgs e)
        {
            // The sidebar buttons map in order to SelectTab indices 1 through 7, and button1
            // selects index 8.
            this.SelectTab(1);
        }

        private void btnBackgrounds_Click(object sender, EventArgs e)
        {
            this.SelectTab(2);
        }

        private void btnLower3rd_Click(object sender, EventArgs e)
        {
            this.SelectTab(3);
        }

        private void btnLogo_Click(object sender, EventArgs e)
        {
            this.SelectTab(4);
        }

        private void btnDatabase_Click(object sender, EventArgs e)
        {
            this.SelectTab(5);
        }

        private void btnNetwork_Click(object sender, EventArgs e)
        {
            this.SelectTab(6);
        }

        private void btnHotkeys_Click(object sender, EventArgs e)
        {
            this.SelectTab(7);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.SelectTab(8);
        }

        public void CloseHub()
        {
            // When ConfirmSavePendingChanges returns false, the window stays open.
            if (!this.ConfirmSavePendingChanges())
            {
                return;
            }

            // Hide keeps the form instance and its state so it can be shown again; it does not
            // close or dispose the form.
            this.Hide();
        }

        private void PopulateGeneralFontComboBox()
        {
            // Clears the font combo box and refills it with the name of every installed font
            // family, so any earlier selection is lost on each call.
            Control[] array = this.Controls.Find("ComboBoxGeneralFont", true);
            if (array.Length != 0)
            {
                ComboBox comboBox = array[0] as ComboBox;
                if (comboBox != null)
                {
                    comboBox.Items.Clear();
                    foreach (FontFamily fontFamily in FontFamily.Families)
                    {
                        comboBox.Items.Add(fontFamily.Name);
                    }
                }
            }
        }

        private void SetupHotkeyPanel()
        {
        }

        // Live handler for manual Lower Thirds edits.
        private void LowerThirdDefault_TextChanged(object sender, EventArgs e)
        {
            // Writes that the code makes while suppressDirtyTracking is raised do not reach the
            // main form.
            if (this.suppressDirtyTracking)
            {
                return;
            }

            if (this.mainForm == null)
            {
                return;
            }

            // A null Text becomes an empty string, and both the default and the current
            // lower-third text receive the same value.
            string updatedText = this.textBoxL3.Text ?? string.Empty;
            this.mainForm.LowerThirdDefault = updatedText;
            this.mainForm.LowerThirdCurrentText = updatedText;

            // The new-data flag is raised only after GetL3 holds the new text, and both steps are
            // skipped when there is no NDI instance.
            if (this.mainForm.ndiBehaviorInstance != null)
            {
                this.mainForm.ndiBehaviorInstance.GetL3 = updatedText;
                this.mainForm.ndiBehaviorInstance.isNewDataAvailable = true;
            }
        }

        // Double-click handler to load a message into the Lower Thirds input box.
        private void listBoxL3Messages_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click with no selected message does nothing.
            if (this.listBoxL3Messages.SelectedItem == null)
            {
                return;
            }

            string selectedMessage = this.listBoxL3Messages.SelectedItem.ToString();
            this.textBoxL3.Text = selectedMessage;

            if (this.mainForm != null)
            {
                this.mainForm.LowerThirdDefault = selectedMessage;
                this.mainForm.LowerThirdCurrentText = selectedMessage;

                // The main form's own textBoxL3 is found by name, and the TextBoxBase pattern
                // accepts either a TextBox or a RichTextBox with that name.
                Control[] array = this.mainForm.Controls.Find("textBoxL3", true);
                if (array.FirstOrDefault() is TextBoxBase textBoxBase)
                {
                    textBoxBase.Text = selectedMessage;
                }

                // UpdateItemInfoDisplay runs last, after both text boxes and both stored values
                // hold the selected message.
                this.mainForm.UpdateItemInfoDisplay();
            }
        }

        // Forwards to the main form's Lower Thirds file handler, then resyncs this page.
        private void pictureBox20_Click(object sender, EventArgs e)
        {
            // Without a main form the click is ignored. Afterwards SyncLowerThirdFromMain copies
            // the main form's result back onto this page.
            if (this.mainForm == null)
            {
                return;
            }

            this.mainForm.ButtonL3File_Click(sender, e);
            this.SyncLowerThirdFromMain();
        }

        // Forwards the Logo page buttons to the main form.
        private void ButtonLogoSet_Click(object sender, EventArgs e)
        {
            // The sender passed on is this page's control, so the main form handler receives this
            // window's button, not its own.
            if (this.mainForm != null)
            {
                this.mainForm.ButtonLogoSet_Click(sender, e);
            }
        }


        private void ButtonMainLogo_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.ButtonMainLogo_Click(sender, e);
            }
        }

        private void ButtonCLockLogo_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.ButtonCLockLogo_Click(sender, e);
            }
        }

        // Forwards backgrounds-page image buttons to the existing helper methods
        // on the main form and refreshes the local preview boxes afterward.
        private void BtnBotMessGr_Click(object sender, EventArgs e)
        {
            // Each background handler first checks for a main form, then refreshes the local
            // previews after the main form has handled the image choice.
            if (this.mainForm != null)
            {
                this.mainForm.BtnBotMessGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnInc1Gr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnInc1Gr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnInc2Gr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnInc2Gr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnSpecialGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnSpecialGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnSpecialHGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnSpecialHGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnAddItemGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnAddItemGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnAddItemHGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnAddItemHGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnListGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnListGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnListHGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnListHGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnPriceGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnPriceGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnPriceAltGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnPriceAltGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnPriceHGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnPriceHGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnDiscountBanner_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnDiscountBanner_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnCrawlGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnCrawlGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnLL3Gr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnLL3Gr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnSingleL3Gr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnSingleL3Gr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnTopCrawlGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnTopCrawlGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void ButtonWebGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.ButtonWebGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnPhoneGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnPhoneGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnTopItemGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnTopItemGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnDescGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnDescGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        private void BtnDescAltGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.BtnDescAltGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        // Sends the typed contact number from the embedded settings page to the
        // shared phone-number output path that already exists on the main form.
        private void ButtonSetPhone_Click(object sender, EventArgs e)
        {
            // With no main form the call is skipped, and the text is passed on untrimmed.
            this.mainForm?.SetPhoneNumberForOutput(this.textBoxPhoneNumber.Text);
        }

        // Forwards panel close buttons to the main form.
        private void buttonSLClose_Click(object sender, EventArgs e)
        {
            // Panel close clicks are forwarded only when a main form exists.
            if (this.mainForm != null)
            {
                this.mainForm.buttonSLClose_Click(sender, e);
            }
        }

        private void buttonL3Close_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.buttonL3Close_Click(sender, e);
            }
        }

        // Forwards marquee-adjustment controls back to the main form so the
        // embedded settings page reuses the same track-bar and text-entry helpers.
        private void TrackBarHW_ValueChanged(object sender, EventArgs e)
        {
            // The track bar, text box and check box changes on this page run the main form's
            // handlers with this page's control as sender.
            if (this.mainForm != null)
            {
                this.mainForm.TrackBarHW_ValueChanged(sender, e);
            }
        }

        private void TextBoxHW3_TextChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.TextBoxHW3_TextChanged(sender, e);
            }
        }

        private void TextBoxHW2_TextChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.TextBoxHW2_TextChanged(sender, e);
            }
        }

        private void TextBoxHW1_TextChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.TextBoxHW1_TextChanged(sender, e);
            }
        }

        private void CheckBoxHW_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CheckBoxHW_CheckedChanged(sender, e);
            }
        }

        private void CheckBoxConversion_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CheckBoxConversion_CheckedChanged(sender, e);
            }
        }

        private void CheckBoxShowConv1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CheckBoxShowConv1_CheckedChanged(sender, e);
            }
        }

        private void CheckBoxShowConv2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CheckBoxShowConv2_CheckedChanged(sender, e);
            }
        }

        private void BtnItemGr_Click(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                // Same pattern as the other background buttons: forward the click, then refresh
                // the previews.
                this.mainForm.BtnItemGr_Click(sender, e);
                this.RefreshBackgroundPreview();
            }
        }

        // Forwards QR / Extra font-size controls back to the main form so the
        // embedded settings page keeps the live-update behavior.
        private void CWebSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every font-size combo box change is forwarded to the main form handler of the same
            // name.
            if (this.mainForm != null)
            {
                this.mainForm.CWebSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CTISize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CTISize_SelectedIndexChanged(sender, e);
            }
        }

        private void CTCSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CTCSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CSPSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CSPSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CSPHSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CSPHSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CPSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CPSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CPHSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CPHSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CPHONSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CPHONSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CLPSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CLPSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CLHSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CLHSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CL3Size_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CL3Size_SelectedIndexChanged(sender, e);
            }
        }

        private void CINSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CINSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CINC2Size_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CINC2Size_SelectedIndexChanged(sender, e);
            }
        }

        private void CINC1Size_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CINC1Size_SelectedIndexChanged(sender, e);
            }
        }

        private void CDSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CDSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CCrawlSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CCrawlSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CClockSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CClockSize_SelectedIndexChanged(sender, e);
            }
        }

        private void CBMSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.CBMSize_SelectedIndexChanged(sender, e);
            }
        }

        private void PanelWEBc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.mainForm != null)
            {
                // The mouse arguments are passed through unchanged, so the main form sees this
                // page's panel and its click position.
                this.mainForm.PanelWEBc_MouseDoubleClick(sender, e);
            }
        }

        private void PanelTSc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.mainForm != null)
            {
                this.mainForm.PanelTSc_MouseDoubleClick(sender, e);
            }
        }
    }
}
