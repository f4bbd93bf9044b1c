/*
 * Dialog for editing a UDP_Params object that the caller assigns to udp_Params before showing it,
 * together with the public send and receive flags. Load copies the settings into check boxes, text
 * boxes and a DataTable bound to the endpoint grid, and cell validation checks addresses and ports
 * as they are edited. When the dialog closes with OK, the controls are read back into udp_Params,
 * Enable_Send and Enable_Receive. Reset writes the defaults straight into udp_Params, not only
 * into the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace WelteVan {
    public partial class UDPSetupForm : Form {
        private string LocalMachineName = "";
        private string LocalHostName = "";
        private string LocalIPAddress = "";
        /// <summary>
        /// The Choose_Enable_* flags decide whether the send and receive check boxes are shown,
        /// while the Enable_* flags carry their checked state in before showing and out after OK.
        /// </summary>
        public bool Choose_Enable_Send = true;
        public bool Choose_Enable_Receive = true;
        public bool Enable_Send = true;
        public bool Enable_Receive = true;
        private DataTable DTREI;
        public UDP_Params udp_Params;
        /// <summary>
        /// When false, Load hides the local port controls and the receive check box, overriding
        /// Choose_Enable_Receive.
        /// </summary>
        public bool Configure_Receive = true;
        public UDPSetupForm() {
            InitializeComponent();
            // prevent validation of remote IP data when the form cancels
            buttonCancel.CausesValidation = false;
            //
            // Create datagridview for Remote Endpoints List
            //
            DTREI = new DataTable();
            // Only RE_Active is typed Boolean, which makes the grid show a check box; the other
            // columns hold strings, which is why the closing code casts them to string before
            // parsing.
            DTREI.Columns.Add("RE_Active");
            DTREI.Columns["RE_Active"].DataType = typeof(System.Boolean);
            DTREI.Columns.Add("RE_IP_Address");
            DTREI.Columns.Add("RE_UDP_Port");
            DTREI.Columns.Add("RE_UserName");
            DTREI.Columns.Add("RE_HostName");
            //
            dataGridViewRemote.DataSource = DTREI;
            dataGridViewRemote.Columns["RE_Active"].HeaderText = "A";
            dataGridViewRemote.Columns["RE_Active"].Width = 20;
            dataGridViewRemote.Columns["RE_IP_Address"].HeaderText = "IP Address";
            dataGridViewRemote.Columns["RE_IP_Address"].Width = 100;
            dataGridViewRemote.Columns["RE_UDP_Port"].HeaderText = "UDP Port";
            dataGridViewRemote.Columns["RE_UDP_Port"].Width = 80;
            // User and Host are filled from the loaded endpoints, but they are read-only here and
            // are not read back when the dialog closes.
            dataGridViewRemote.Columns["RE_UserName"].HeaderText = "User";
            dataGridViewRemote.Columns["RE_UserName"].ReadOnly = true;
            dataGridViewRemote.Columns["RE_UserName"].Width = 250;
            dataGridViewRemote.Columns["RE_HostName"].HeaderText = "Host";
            dataGridViewRemote.Columns["RE_HostName"].ReadOnly = true;
            dataGridViewRemote.Columns["RE_HostName"].Width = 250;
            //
            dataGridViewRemote.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewRemote_CellValidating);
            dataGridViewRemote.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewRemote_CellEndEdit);
            //
        }
        private void IPSetupForm_Load(object sender, EventArgs e) {
            // udp_Params must be set before the form loads, because it is dereferenced here
            // without a check.
            checkBoxBroadcast.Checked = udp_Params.IP_Broadcast_Enable;
            //
            foreach (RemoteEndpoint re in udp_Params.IP_Endpoint_List) {
                DataRow r = DTREI.NewRow();
                r["RE_Active"] = (bool)re.Active;
                r["RE_IP_Address"] = (string)re.IP.ToString();
                r["RE_UDP_Port"] = (string)re.UDP_Port.ToString();
                r["RE_UserName"] = (string)re.UserName;
                r["RE_HostName"] = (string)re.MachineName;
                DTREI.Rows.Add(r);
            }
            //
            textBoxUDP_Port_Remote.Text = udp_Params.Remote_UDP_Port.ToString();
            textBoxUDP_Port_Local.Text = udp_Params.Local_UDP_Port.ToString();
            //
            checkBoxEnableSend.Visible = Choose_Enable_Send;
            checkBoxEnableReceive.Visible = Choose_Enable_Receive;
            checkBoxEnableSend.Checked = Enable_Send;
            checkBoxEnableReceive.Checked = Enable_Receive;
            //
            if (Configure_Receive == false) {
                // This runs after the visibility assignments above so that it overrides them.
                labelUDP_Port_Local.Visible = false;
                textBoxUDP_Port_Local.Visible = false;
                checkBoxEnableReceive.Visible = false;
            }
        }
        /// <summary>
        /// Fills the local machine name, host name and first resolved address. Any failure is
        /// swallowed, e.g. an empty address list throws at ip[0] and LocalIPAddress keeps its
        /// previous value.
        /// </summary>
        public void GetNetworkInfo() {
            try {
                LocalMachineName = System.Environment.MachineName;
                LocalHostName = Dns.GetHostName();
                IPAddress[] ip;
                ip = Dns.GetHostEntry(LocalHostName).AddressList;
                LocalIPAddress = ip[0].ToString();
            }
            catch { }
        }
        private void dataGridViewRemote_CellValidating(Object Sender, DataGridViewCellValidatingEventArgs e) {
            //    
            // validate IP Address
            if (e.ColumnIndex == dataGridViewRemote.Columns["RE_IP_Address"].Index) {
                // allow empty string
                if (e.FormattedValue.Equals("")) return;
                try {
                    IPAddress newIP;
                    // Parse throws on text that is not an address, and the catch turns that into a
                    // message plus a cancelled edit that keeps focus in the cell.
                    newIP = IPAddress.Parse((string)e.FormattedValue);
                    // A changed valid address also marks the row active and overwrites its port with
                    // the current default remote port text.
                    if (!e.FormattedValue.Equals(Convert.ToString(dataGridViewRemote.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))) {
                        dataGridViewRemote.Rows[e.RowIndex].Cells["RE_Active"].Value = true;
                        dataGridViewRemote.Rows[e.RowIndex].Cells[dataGridViewRemote.Columns["RE_UDP_Port"].Index].Value = textBoxUDP_Port_Remote.Text;
                    }
                } //end try
                catch {
                    MessageBox.Show("Please enter valid IP Address", "Error");
                    e.Cancel = true;
                } //end catch
            } //end if
              // validate RE_UDP_Port
            if (e.ColumnIndex == dataGridViewRemote.Columns["RE_UDP_Port"].Index) {
                try {
                    UInt16 newUDP;
                    // The value is only checked, not stored. Unlike the address column, an empty
                    // port is rejected, and negative values or values above 65535 fail the parse.
                    newUDP = UInt16.Parse((string)e.FormattedValue);
                } //end try
                catch {
                    MessageBox.Show("Please enter valid UDP Port (0 through 65535", "Error");
                    e.Cancel = true;
                } //end catch
            } //end if
        }
        private void dataGridViewRemote_CellEndEdit(Object Sender, DataGridViewCellEventArgs e) {
        }
        private void buttonReset_Click(object sender, EventArgs e) {
            // Clears every endpoint row; udp_Params.IP_Endpoint_List itself is only rebuilt from
            // the rows when the dialog closes with OK.
            DTREI.Clear();
            udp_Params.IP_Broadcast_Enable = true;
            // Writes the defaults into udp_Params at once, so they persist even if the dialog is
            // then cancelled.
            udp_Params.Remote_UDP_Port = udp_Params.Remote_UDP_Port_Default;
            udp_Params.Local_UDP_Port = udp_Params.Local_UDP_Port_Default;
            //
            Enable_Send = true;
            Enable_Receive = true;
            //
            checkBoxBroadcast.Checked = udp_Params.IP_Broadcast_Enable;
            textBoxUDP_Port_Remote.Text = udp_Params.Remote_UDP_Port.ToString();
            textBoxUDP_Port_Local.Text = udp_Params.Local_UDP_Port.ToString();
            //
            checkBoxEnableSend.Checked = Enable_Send;
            checkBoxEnableReceive.Checked = Enable_Receive;
        }
        private void IPSetupForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Any result other than OK skips the whole read-back.
            if (DialogResult == DialogResult.OK) {
                //
                Enable_Send = checkBoxEnableSend.Checked;
                Enable_Receive = checkBoxEnableReceive.Checked;
                //
                udp_Params.IP_Broadcast_Enable = checkBoxBroadcast.Checked;
                //
                try {
                    udp_Params.Local_UDP_Port = UInt16.Parse(textBoxUDP_Port_Local.Text);
                } //end try
                catch {
                    MessageBox.Show("Local UDP Port Invalid.\nEnter value from 1 to 65535");
                    // Cancelling keeps the dialog open, but fields already assigned above and the
                    // endpoint list rebuilt below still take effect.
                    e.Cancel = true;
                } //end catch
                  //
                try {
                    udp_Params.Remote_UDP_Port = UInt16.Parse(textBoxUDP_Port_Remote.Text);
                } //end try
                catch {
                    MessageBox.Show("Remote UDP Port Invalid.\nEnter value from 1 to 65535");
                    e.Cancel = true;
                } //end catch
                  //
                udp_Params.IP_Endpoint_List.Clear();
                foreach (DataRow r in DTREI.Rows) {
                    Boolean ra = false;
                    IPAddress rip = new IPAddress(0);
                    UInt16 rup = udp_Params.Remote_UDP_Port;
                    try { ra = (Boolean)r["RE_Active"]; } catch { }
                    try { rip = IPAddress.Parse((string)r["RE_IP_Address"]); } catch { }
                    try { rup = UInt16.Parse((string)r["RE_UDP_Port"]); } catch { }
                    RemoteEndpoint re = new RemoteEndpoint(rip, rup);
                    re.Active = ra;
                    //
                    if (!re.IP.Equals(new IPAddress(0))) {
                        udp_Params.IP_Endpoint_List.Add(re);
                    }
                }
            }
        }
        private void buttonCancel_Click(object sender, EventArgs e) {
            // Setting DialogResult before Close makes the closing handler skip the read-back.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
