/*
 * Tracks unsaved edits in the preferences dialog and copies the edited values into the main form.
 * WireDirtyTracking hooks value-change events through the whole control tree, so any edit sets
 * isDirty and appends " *" to the title, except while suppressDirtyTracking is raised.
 * SaveAllPreferences runs ApplyAllPreferences, asks the main form to refresh its configuration and
 * autosave, and only then marks the dialog clean; validation errors surface as
 * InvalidOperationException. When the user closes the form, it offers to save pending changes and
 * then hides the form instead of disposing it. The Item View network section keeps its own
 * UDP_Params object, shown in text boxes and an endpoint grid and rebuilt from them on save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        #region Dirty Tracking

        /// <summary>
        /// Walks the whole control tree once per call; calling it twice subscribes every handler
        /// twice, so each change would run PreferenceValueChanged twice. The type checks are
        /// exclusive, and each control is hooked by its first matching branch only. Recursion runs
        /// for every control with children, so containers are descended into whether or not they
        /// were hooked.
        /// </summary>
        private void WireDirtyTracking(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is TextBoxBase tb)
                {
                    tb.TextChanged += PreferenceValueChanged;
                }
                else if (ctrl is ComboBox cb)
                {
                    // Both events are hooked so typed text and picking an item from the list each
                    // count as an edit.
                    cb.TextChanged += PreferenceValueChanged;
                    cb.SelectedIndexChanged += PreferenceValueChanged;
                }
                else if (ctrl is CheckBox cbo)
                {
                    cbo.CheckedChanged += PreferenceValueChanged;
                }
                else if (ctrl is RadioButton rb)
                {
                    rb.CheckedChanged += PreferenceValueChanged;
                }
                else if (ctrl is TrackBar tr)
                {
                    tr.ValueChanged += PreferenceValueChanged;
                }
                else if (ctrl is Panel p)
                {
                    // Panels count through BackColorChanged, so setting a panel's color (for
                    // example a color swatch) marks the dialog dirty.
                    p.BackColorChanged += PreferenceValueChanged;
                }

                if (ctrl.HasChildren)
                {
                    WireDirtyTracking(ctrl);
                }
            }
        }

        /// <summary>
        /// The preview refresh runs on every tracked change, even while dirty tracking is
        /// suppressed, because only MarkDirty checks the flag.
        /// </summary>
        private void PreferenceValueChanged(object sender, EventArgs e)
        {
            MarkDirty();
            RefreshBackgroundPreview();
        }

        private void MarkDirty()
        {
            // InitializeFromMain raises suppressDirtyTracking while it fills controls, so values
            // loaded from the main form are not taken as user edits.
            if (suppressDirtyTracking) return;
            isDirty = true;
            // The EndsWith check keeps a single marker, so repeated edits append " *" only once.
            if (labelTitle != null && !labelTitle.Text.EndsWith(" *"))
            {
                labelTitle.Text += " *";
            }
        }

        private void MarkClean()
        {
            isDirty = false;
            if (labelTitle != null)
            {
                // Removes the marker by trimming every trailing space and asterisk, not exactly
                // one " *".
                labelTitle.Text = labelTitle.Text.TrimEnd(' ', '*');
            }
        }

        /// <summary>
        /// Returns false on Cancel or when saving on Yes fails. Yes saves without a log line. No drops the edits by
        /// reloading every control from the main form. With no main form, No leaves the edited
        /// values on screen but marks them clean.
        /// </summary>
        private bool ConfirmSavePendingChanges()
        {
            if (!isDirty) return true;

            DialogResult result = QUARILIXMessageDialog.Show("Save changes before leaving this preferences section?", "Unsaved Preferences", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this);
            if (result == DialogResult.Cancel) return false;
            if (result == DialogResult.Yes)
            {
                try
                {
                    SaveAllPreferences(false);
                }
                catch (InvalidOperationException ex)
                {
                    QUARILIXMessageDialog.Show(ex.Message, "Unsaved Preferences", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                    return false;
                }
                return true;
            }

            MarkClean();
            if (mainForm != null)
            {
                InitializeFromMain(mainForm);
            }
            return true;
        }

        /// <summary>
        /// Values are applied to the main form before it recomputes the NDI bars and configuration
        /// and autosaves. MarkClean runs only after all of this succeeds, so an exception from
        /// ApplyAllPreferences leaves isDirty set. With no main form the method returns and the
        /// dirty state is left as it is.
        /// </summary>
        public void SaveAllPreferences(bool showStatusMessage)
        {
            if (mainForm == null) return;

            ApplyAllPreferences();
            mainForm.UpdateNDIBarsLogic();
            mainForm.UpdateConfiguration();
            mainForm.AutosaveSessionData();
            MarkClean();
            if (showStatusMessage)
            {
                mainForm.LogMessage("Preferences saved.");
            }
        }

        /// <summary>
        /// Copies every preference control onto the main form in a fixed order. It can throw
        /// InvalidOperationException from SaveItemViewNetworkSettings, and the steps before that
        /// call have already been applied when it does. With no main form nothing is copied.
        /// </summary>
        public void ApplyAllPreferences()
        {
            if (mainForm == null) return;

            mainForm.ApplyPreferenceColorPanels(this);
            mainForm.ApplySingleL3FromPreferences(this);
            mainForm.ApplyTopItemIdleLipFromPreferences(this);

            // Controls.Find with searchAllChildren set to true finds the font combo by name
            // anywhere in the dialog. If it is missing, not a ComboBox, or has no selected item,
            // the main form's font is left unchanged.
            var comboFonts = Controls.Find("ComboBoxGeneralFont", true);
            if (comboFonts.Length > 0 && comboFonts[0] is ComboBox cbFonts && cbFonts.SelectedItem != null)
            {
                mainForm.ComboBoxFonts.Text = cbFonts.SelectedItem.ToString();
            }

            var comboFormat = Controls.Find("ComboBoxGeneralFormat", true);
            if (comboFormat.Length > 0 && comboFormat[0] is ComboBox cbFormat && cbFormat.SelectedItem != null)
            {
                mainForm.ApplyFormatText(cbFormat.SelectedItem.ToString());
            }

            // SelectDBProfile first turns typed combo text into a list item. If nothing matches,
            // the active profile becomes an empty DBProfile and no connection is applied.
            SelectDBProfile();
            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                mainForm.DBActive = (DBProfile)ComboBoxDBProfile.SelectedItem;
                mainForm.ApplyActiveDatabaseConnection();
                mainForm.SetDBStatusLabel();
            }
            else
            {
                mainForm.DBActive = new DBProfile();
            }

            if (mainForm.udp_Params_Item_Input != null)
            {
                // Each port is set only when its text parses as an int, so blank or non-numeric
                // text keeps the current port. The parsed value is narrowed to ushort by a cast.
                if (int.TryParse(TextBoxLocalUDPItemInput.Text, out int localInput)) mainForm.udp_Params_Item_Input.Local_UDP_Port = (ushort)localInput;
                if (int.TryParse(TextBoxRemoteUDPItemInput.Text, out int remoteInput)) mainForm.udp_Params_Item_Input.Remote_UDP_Port = (ushort)remoteInput;
            }

            if (mainForm.udp_Params_Item_Request != null)
            {
                if (int.TryParse(TextBoxLocalUDPItemRequest.Text, out int localReq)) mainForm.udp_Params_Item_Request.Local_UDP_Port = (ushort)localReq;
                if (int.TryParse(TextBoxRemoteUDPItemRequest.Text, out int remoteReq)) mainForm.udp_Params_Item_Request.Remote_UDP_Port = (ushort)remoteReq;
            }

            if (mainForm.udp_Params_Bid != null)
            {
                // Only the local bidding port is read from this dialog.
                if (int.TryParse(TextBoxLocalUDPBidding.Text, out int localBid)) mainForm.udp_Params_Bid.Local_UDP_Port = (ushort)localBid;
            }

            // Validates and stores the Item View settings in the dialog's own
            // udp_Params_Item_View. If this throws, the rest of this method does not run.
            SaveItemViewNetworkSettings();
            mainForm.Enable_Item_View = checkBoxEnableItemView2.Checked;
            // Keeps the second Enable Item View checkbox in step with checkBoxEnableItemView2,
            // which is the one whose value is saved.
            if (CheckBoxEnableItemView != null)
            {
                CheckBoxEnableItemView.Checked = checkBoxEnableItemView2.Checked;
            }
            // The main form receives a newly constructed UDP_Params rather than the dialog's own
            // object reference.
            mainForm.udp_Params_Item_View = new WelteVan.UDP_Params(udp_Params_Item_View);

            // --- Update hotkey button names ---
            ApplyHotkeyNamePreferences();

            // Each logo path goes both to the main form's text box and to ndiBehaviorInstance. The
            // pair is set only when the main form's path control exists.
            if (mainForm.MainLogoPath != null)
            {
                mainForm.MainLogoPath.Text = MainLogoPath.Text;
                mainForm.ndiBehaviorInstance.MainLogoPath = MainLogoPath.Text;
            }
            if (mainForm.ClockLogoPath != null)
            {
                mainForm.ClockLogoPath.Text = ClockLogoPath.Text;
                mainForm.ndiBehaviorInstance.ClockLogoPath = ClockLogoPath.Text;
            }

            if (mainForm.TextBoxHW1Mdi != null) mainForm.TextBoxHW1Mdi.Text = textBoxHW1.Text;
            if (mainForm.TextBoxHW2Mdi != null) mainForm.TextBoxHW2Mdi.Text = textBoxHW2.Text;
            if (mainForm.TextBoxHW3Mdi != null) mainForm.TextBoxHW3Mdi.Text = textBoxHW3.Text;
            mainForm.SetPhoneNumberForOutput(textBoxPhoneNumber.Text);
            if (mainForm.TextBoxQRDynamicMdi != null) mainForm.TextBoxQRDynamicMdi.Text = textBoxQRDynamic.Text;
            if (mainForm.TextBoxQRStaticMdi != null) mainForm.TextBoxQRStaticMdi.Text = textBoxQRStatic.Text;
            // Runs after both QR text boxes are assigned, so it sees the new dynamic and static
            // values.
            mainForm.SyncQrConfiguration();
            mainForm.SetPriceCurrencyFormat(ComboBoxCurrency.Text);

            if (mainForm.CheckBoxHWMdi != null) mainForm.CheckBoxHWMdi.Checked = checkBoxHW.Checked;
            if (mainForm.TrackBarHWMdi != null) mainForm.TrackBarHWMdi.Value = TrackBarHW.Value;
            if (mainForm.RadioButtonHLeftMdi != null) mainForm.RadioButtonHLeftMdi.Checked = RadioButtonHLeft.Checked;
            if (mainForm.RadioButtonHCenterMdi != null) mainForm.RadioButtonHCenterMdi.Checked = RadioButtonHCenter.Checked;

            if (mainForm.RadioButtonAIAlignementLMdi != null) mainForm.RadioButtonAIAlignementLMdi.Checked = RadioButtonAIAlignementL.Checked;
            if (mainForm.RadioButtonAIAlignementCMdi != null) mainForm.RadioButtonAIAlignementCMdi.Checked = RadioButtonAIAlignementC.Checked;

            if (mainForm.RadioButtonL3LMdi != null) mainForm.RadioButtonL3LMdi.Checked = RadioButtonL3L.Checked;
            if (mainForm.RadioButtonL3CMdi != null) mainForm.RadioButtonL3CMdi.Checked = RadioButtonL3C.Checked;

            if (mainForm.RadioButtonMainPriceLMdi != null) mainForm.RadioButtonMainPriceLMdi.Checked = RadioButtonMainPriceL.Checked;
            if (mainForm.RadioButtonMainPriceCMdi != null) mainForm.RadioButtonMainPriceCMdi.Checked = RadioButtonMainPriceC.Checked;
            if (mainForm.RadioButtonMainPriceRMdi != null) mainForm.RadioButtonMainPriceRMdi.Checked = RadioButtonMainPriceR.Checked;

            if (mainForm.RadioButtonTCAlignementLMdi != null) mainForm.RadioButtonTCAlignementLMdi.Checked = RadioButtonTCAlignementL.Checked;
            if (mainForm.RadioButtonTCAlignementCMdi != null) mainForm.RadioButtonTCAlignementCMdi.Checked = RadioButtonTCAlignementC.Checked;

            mainForm.RadioButtonDescAlignL.Checked = RadioButtonDescAlignL.Checked;
            mainForm.RadioButtonDescAlignC.Checked = RadioButtonDescAlignC.Checked;
            mainForm.RadioButtonIncrementAlignL.Checked = RadioButtonIncrementAlignL.Checked;
            mainForm.RadioButtonIncrementAlignC.Checked = RadioButtonIncrementAlignC.Checked;
            mainForm.RadioButtonBottomMessageAlignL.Checked = RadioButtonBottomMessageAlignL.Checked;
            mainForm.RadioButtonBottomMessageAlignC.Checked = RadioButtonBottomMessageAlignC.Checked;

            // Called after every alignment radio button has been copied, so it works from the
            // final state. The background anchor and stack width are applied last.
            mainForm.ApplyJustificationSettings();
            mainForm.ApplyBackgroundAnchorFromPreferences(this);
            mainForm.ApplyStackWidthFromPreferences(this);
        }

        /// <summary>
        /// When the user closes the form, the close is cancelled either way. If the save prompt is
        /// cancelled or the save fails, the form stays visible; otherwise it is hidden and the
        /// instance kept for reuse. Other close reasons, such as application exit, go to the base
        /// handler without any prompt.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (!ConfirmSavePendingChanges())
                {
                    e.Cancel = true;
                    return;
                }

                e.Cancel = true;
                Hide();
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        /// <summary>
        /// A 1-pixel accent outline is drawn only when the form has no border. Width - 1 and Height
        /// - 1 keep the right and bottom lines inside the drawable area; for example, an
        /// 800-pixel-wide form draws its right edge at x 799.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (FormBorderStyle == FormBorderStyle.None)
            {
                using (Pen p = new Pen(Color.FromArgb(99, 140, 252), 1))
                {
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                }
            }
        }

        #endregion

        #region Network and ItemView

        /// <summary>
        /// Fills the Item View controls from the dialog's udp_Params_Item_View. When that object is
        /// null, it creates one first with both ports at 13134 and broadcast on. Grid rows are
        /// rebuilt in list order; entries that are not RemoteEndpoint are skipped, and a null IP,
        /// user or host shows as empty text.
        /// </summary>
        private void LoadItemViewNetworkSettings()
        {
            if (udp_Params_Item_View == null)
            {
                udp_Params_Item_View = new WelteVan.UDP_Params();
                udp_Params_Item_View.Local_UDP_Port = 13134;
                udp_Params_Item_View.Remote_UDP_Port = 13134;
                udp_Params_Item_View.IP_Broadcast_Enable = true;
            }

            textBoxLocalUDPItemView.Text = udp_Params_Item_View.Local_UDP_Port.ToString();
            textBoxRemoteUDPItemView.Text = udp_Params_Item_View.Remote_UDP_Port.ToString();
            checkBoxItemViewBroadcast.Checked = udp_Params_Item_View.IP_Broadcast_Enable;

            dataGridItemViewEndpoints.Rows.Clear();
            foreach (object item in udp_Params_Item_View.IP_Endpoint_List)
            {
                WelteVan.RemoteEndpoint endpoint = item as WelteVan.RemoteEndpoint;
                if (endpoint == null) continue;
                dataGridItemViewEndpoints.Rows.Add(
                    endpoint.Active,
                    endpoint.IP != null ? endpoint.IP.ToString() : "",
                    endpoint.UDP_Port.ToString(),
                    endpoint.UserName ?? "",
                    endpoint.MachineName ?? "");
            }
        }

        private void ConfigureItemViewNetworkGridAppearance()
        {
            if (dataGridItemViewEndpoints == null) return;

            dataGridItemViewEndpoints.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(20, 20, 20);
            dataGridItemViewEndpoints.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dataGridItemViewEndpoints.DefaultCellStyle.BackColor = Color.FromArgb(65, 65, 65);
            dataGridItemViewEndpoints.DefaultCellStyle.ForeColor = Color.White;
            dataGridItemViewEndpoints.DefaultCellStyle.SelectionBackColor = Color.FromArgb(99, 140, 252);
            dataGridItemViewEndpoints.DefaultCellStyle.SelectionForeColor = Color.Black;
            dataGridItemViewEndpoints.GridColor = Color.FromArgb(35, 35, 35);
        }

        private void SaveItemViewNetworkSettings()
        {
            // Port 0 is rejected along with text that does not parse, so the accepted range is
            // 1–65535. Port errors throw before udp_Params_Item_View is touched. Endpoint errors
            // from CollectItemViewEndpoints come after the ports and broadcast flag have already
            // been stored.
            if (!ushort.TryParse(textBoxLocalUDPItemView.Text, out ushort localPort) || localPort == 0)
            {
                throw new InvalidOperationException("Invalid Local UDP port for Item View / Host Clocks.");
            }

            if (!ushort.TryParse(textBoxRemoteUDPItemView.Text, out ushort remotePort) || remotePort == 0)
            {
                throw new InvalidOperationException("Invalid Remote UDP port for Item View / Host Clocks.");
            }

            udp_Params_Item_View.Local_UDP_Port = localPort;
            udp_Params_Item_View.Remote_UDP_Port = remotePort;
            udp_Params_Item_View.IP_Broadcast_Enable = checkBoxItemViewBroadcast.Checked;
            udp_Params_Item_View.IP_Endpoint_List = CollectItemViewEndpoints();
        }

        /// <summary>
        /// Builds a fresh endpoint list from the grid and skips the uncommitted new row. A single
        /// row with an unparsable IP or a port outside 1–65535 aborts the whole collection with
        /// InvalidOperationException, which blocks the save.
        /// </summary>
        private System.Collections.ArrayList CollectItemViewEndpoints()
        {
            var endpoints = new System.Collections.ArrayList();
            foreach (DataGridViewRow row in dataGridItemViewEndpoints.Rows)
            {
                if (row.IsNewRow) continue;

                // A null Active cell counts as inactive. Text cells fall back to empty strings.
                bool active = Convert.ToBoolean(row.Cells["Active"].Value ?? false);
                string ipText = Convert.ToString(row.Cells["IPAddress"].Value) ?? "";
                string portText = Convert.ToString(row.Cells["UDPPort"].Value) ?? "";
                string userName = Convert.ToString(row.Cells["User"].Value) ?? "";
                string machineName = Convert.ToString(row.Cells["Host"].Value) ?? "";

                if (!System.Net.IPAddress.TryParse(ipText, out IPAddress ip))
                {
                    throw new InvalidOperationException("Each endpoint needs a valid IP address.");
                }

                if (!ushort.TryParse(portText, out ushort udpPort) || udpPort == 0)
                {
                    throw new InvalidOperationException("Each endpoint needs a valid UDP port.");
                }

                WelteVan.RemoteEndpoint endpoint = new WelteVan.RemoteEndpoint(ip, udpPort) { Active = active };
                endpoint.UserName = userName;
                endpoint.MachineName = machineName;
                endpoints.Add(endpoint);
            }
            return endpoints;
        }

        /// <summary>
        /// Opens the edit dialog with no endpoint and the current default remote port. A row is
        /// added and the dialog marked dirty only on OK.
        /// </summary>
        private void AddItemViewEndpoint()
        {
            using (EndpointEditForm dlg = new EndpointEditForm(null, GetDefaultItemViewRemotePort()))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    WelteVan.RemoteEndpoint endpoint = dlg.Endpoint;
                    dataGridItemViewEndpoints.Rows.Add(endpoint.Active, endpoint.IP.ToString(), endpoint.UDP_Port.ToString(), endpoint.UserName, endpoint.MachineName);
                    MarkDirty();
                }
            }
        }

        /// <summary>
        /// Edits the current row in place and leaves the uncommitted new row alone. The dialog is
        /// pre-filled through GetEndpointFromRow, and its result overwrites all five cells.
        /// </summary>
        private void EditSelectedItemViewEndpoint()
        {
            if (dataGridItemViewEndpoints.CurrentRow == null || dataGridItemViewEndpoints.CurrentRow.IsNewRow) return;

            using (EndpointEditForm dlg = new EndpointEditForm(GetEndpointFromRow(dataGridItemViewEndpoints.CurrentRow), GetDefaultItemViewRemotePort()))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    WelteVan.RemoteEndpoint endpoint = dlg.Endpoint;
                    DataGridViewRow row = dataGridItemViewEndpoints.CurrentRow;
                    row.Cells["Active"].Value = endpoint.Active;
                    row.Cells["IPAddress"].Value = endpoint.IP.ToString();
                    row.Cells["UDPPort"].Value = endpoint.UDP_Port.ToString();
                    row.Cells["User"].Value = endpoint.UserName;
                    row.Cells["Host"].Value = endpoint.MachineName;
                    MarkDirty();
                }
            }
        }

        private void RemoveSelectedItemViewEndpoint()
        {
            // Nothing is removed when there is no current row or the current row is the
            // uncommitted new row.
            if (dataGridItemViewEndpoints.CurrentRow == null || dataGridItemViewEndpoints.CurrentRow.IsNewRow) return;
            dataGridItemViewEndpoints.Rows.Remove(dataGridItemViewEndpoints.CurrentRow);
            MarkDirty();
        }

        /// <summary>
        /// A lenient form of CollectItemViewEndpoints, used to pre-fill the edit dialog. Instead of
        /// throwing, an unparsable IP becomes loopback, and a port of 0 or bad text becomes the
        /// default remote port.
        /// </summary>
        private WelteVan.RemoteEndpoint GetEndpointFromRow(DataGridViewRow row)
        {
            bool active = Convert.ToBoolean(row.Cells["Active"].Value ?? false);
            string ipText = Convert.ToString(row.Cells["IPAddress"].Value) ?? "";
            string portText = Convert.ToString(row.Cells["UDPPort"].Value) ?? "";
            string userName = Convert.ToString(row.Cells["User"].Value) ?? "";
            string machineName = Convert.ToString(row.Cells["Host"].Value) ?? "";

            System.Net.IPAddress.TryParse(ipText, out IPAddress ip);
            ushort.TryParse(portText, out ushort port);

            WelteVan.RemoteEndpoint endpoint = new WelteVan.RemoteEndpoint(ip ?? System.Net.IPAddress.Loopback, port == 0 ? GetDefaultItemViewRemotePort() : port) { Active = active };
            endpoint.UserName = userName;
            endpoint.MachineName = machineName;
            return endpoint;
        }

        /// <summary>
        /// Returns the remote port text when it parses to 1–65535, otherwise 13134. For example,
        /// "5000" gives 5000, while "0" or "abc" give 13134.
        /// </summary>
        private ushort GetDefaultItemViewRemotePort()
        {
            return ushort.TryParse(textBoxRemoteUDPItemView.Text, out ushort port) && port > 0 ? port : (ushort)13134;
        }

        #endregion
    }
}
