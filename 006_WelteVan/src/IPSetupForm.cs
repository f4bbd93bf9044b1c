/*
 * Lets a user edit UDP settings for sending and receiving: a local port, a default remote port
 * with D and E message flags, a broadcast switch and a table of remote endpoints. The caller sets
 * the public fields before showing the dialog. The Load handler copies those fields into the
 * controls and into DTREI, which backs the grid. While the user edits, CellValidating checks
 * addresses and ports cell by cell. On an OK close, FormClosing copies the controls back into the
 * public fields and rebuilds IP_Endpoint_List from the table rows.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Data;
using System.Windows.Forms;

namespace WelteVan
{
	/// <summary>
	/// Summary description for IPSetupForm.
	/// </summary>
	public class IPSetupForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private System.Windows.Forms.CheckBox checkBoxEnableSend;

		private System.Windows.Forms.CheckBox checkBoxEnableReceive;

		private System.Windows.Forms.GroupBox groupBoxRemote;
		private System.Windows.Forms.DataGridView dataGridViewRemote;
		private System.Windows.Forms.CheckBox checkBoxBroadcast;
		private System.Windows.Forms.TextBox textBoxUDP_Port_Remote;
		private System.Windows.Forms.Label labelDefaultUDPPort;
		private System.Windows.Forms.CheckBox checkBoxDmsg_Remote;
		private System.Windows.Forms.TextBox textBoxUDP_Port_Local;
		private System.Windows.Forms.Label labelUDP_Port_Local;
		private System.Windows.Forms.CheckBox checkBoxEmsg_Remote;
		
		/// <summary>
		/// Grid data source with one row per remote endpoint. The three flag columns are typed
		/// bool. The address, port and host columns keep the default string type, so addresses and
		/// ports are parsed back into values on close.
		/// </summary>
		private DataTable DTREI;

		/// <summary>
		/// Filled only by GetNetworkInfo.
		/// </summary>
		private string LocalMachineName = "";
		private	string LocalHostName = "";
		private string LocalIPAddress = "";

		public bool IP_Broadcast_Enable = true;
		/// <summary>
		/// Holds RemoteEndpoint objects. Load reads it, and an OK close clears it and refills it
		/// from the grid rows.
		/// </summary>
		public ArrayList IP_Endpoint_List = new ArrayList();

		/// <summary>
		/// The two defaults are what Reset restores; the form never assigns them itself, so the
		/// caller has to.
		/// </summary>
		public ushort Remote_UDP_Port_Default;
		public ushort Local_UDP_Port_Default;
		public ushort Remote_UDP_Port;
		public ushort Local_UDP_Port;
		public bool Remote_Dmsg = true;
		public bool Remote_Emsg = true;
		/// <summary>
		/// When false, Load hides the local port and receive controls.
		/// </summary>
		public bool Configure_Receive = true;
		/// <summary>
		/// When true, Load forces both message flags on and locks them in the checkboxes and in the
		/// grid.
		/// </summary>
		public bool Require_Dmsg_Emsg = false;
		/// <summary>
		/// The Choose_ flags only decide which controls and columns are visible; the Enable_ and
		/// Remote_ values are the ones loaded and written back.
		/// </summary>
		public bool Choose_Enable_Send = true;
		public bool Choose_Enable_Receive = true;
		private System.ComponentModel.IContainer components = null;


		public bool Enable_Send = true;
		public bool Enable_Receive = true;
		public bool Choose_Remote_Dmsg = true;
		public bool Choose_Remote_Emsg = true;

		public IPSetupForm()
		{

			InitializeComponent();
			// Lets Cancel be clicked while a grid cell is failing validation; otherwise e.Cancel
			// in CellValidating would hold focus in the cell and block the click.
			buttonCancel.CausesValidation = false;

			DTREI = new DataTable();
			DTREI.Columns.Add("RE_Active");
			DTREI.Columns["RE_Active"].DataType = typeof(bool);
			DTREI.Columns.Add("RE_IP_Address");
			DTREI.Columns.Add("RE_UDP_Port");
			DTREI.Columns.Add("RE_Dmsg");
			DTREI.Columns["RE_Dmsg"].DataType = typeof(bool);
			DTREI.Columns.Add("RE_Emsg");
			DTREI.Columns["RE_Emsg"].DataType = typeof(bool);
			DTREI.Columns.Add("RE_HostName");

			// Headers and widths are set after binding because the grid creates its columns from
			// the table's columns when DataSource is assigned. The bool columns appear as
			// checkboxes.
			dataGridViewRemote.DataSource = DTREI;
			dataGridViewRemote.Columns["RE_Active"].HeaderText = "A";
			dataGridViewRemote.Columns["RE_Active"].Width = 20;
			dataGridViewRemote.Columns["RE_IP_Address"].HeaderText = "IP Address";
			dataGridViewRemote.Columns["RE_IP_Address"].Width = 100;
			dataGridViewRemote.Columns["RE_UDP_Port"].HeaderText = "UDP Port";
			dataGridViewRemote.Columns["RE_UDP_Port"].Width = 80;
			dataGridViewRemote.Columns["RE_Dmsg"].HeaderText = "D";
			dataGridViewRemote.Columns["RE_Dmsg"].Width = 20;
			dataGridViewRemote.Columns["RE_Emsg"].HeaderText = "E";
			dataGridViewRemote.Columns["RE_Emsg"].Width = 20;
			dataGridViewRemote.Columns["RE_HostName"].HeaderText = "Host";
			dataGridViewRemote.Columns["RE_HostName"].Width = 300;
			dataGridViewRemote.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewRemote_CellValidating);
			dataGridViewRemote.CellEndEdit += new DataGridViewCellEventHandler(dataGridViewRemote_CellEndEdit);
		}

		/// <summary>
		/// Runs when the form is first shown, so every public field must be set before Show or
		/// ShowDialog.
		/// </summary>
		private void IPSetupForm_Load(object sender, System.EventArgs e)
		{

			checkBoxBroadcast.Checked = IP_Broadcast_Enable;
			// Each endpoint becomes one grid row, with its address and port stored as text to
			// match the untyped columns.
			foreach(RemoteEndpoint re in IP_Endpoint_List)
			{
				DataRow dr = DTREI.NewRow();
				dr["RE_Active"] = re.Active;
				dr["RE_IP_Address"]= re.IP.ToString();
				dr["RE_UDP_Port"] =  re.UDP_Port.ToString();
				dr["RE_Dmsg"] =	re.Dmsg;
				dr["RE_Emsg"] =	re.Emsg;
				dr["RE_HostName"] =	re.MachineName;
				DTREI.Rows.Add(dr);
			}

			textBoxUDP_Port_Remote.Text = Remote_UDP_Port.ToString();
			checkBoxDmsg_Remote.Checked = Remote_Dmsg;
			checkBoxEmsg_Remote.Checked = Remote_Emsg;

			textBoxUDP_Port_Local.Text = Local_UDP_Port.ToString();

			checkBoxEnableSend.Visible = Choose_Enable_Send;
			checkBoxEnableReceive.Visible = Choose_Enable_Receive;

			checkBoxEnableSend.Checked = Enable_Send;
			checkBoxEnableReceive.Checked = Enable_Receive;

			checkBoxDmsg_Remote.Visible = Choose_Remote_Dmsg;
			// Comes after the Choose_Enable_Receive line, so a false Configure_Receive hides the
			// receive checkbox whatever that flag says.
			if(!Configure_Receive)
			{
				labelUDP_Port_Local.Visible = false;
				textBoxUDP_Port_Local.Visible = false;
				checkBoxEnableReceive.Visible = false;
			}
			dataGridViewRemote.Columns["RE_Dmsg"].Visible = Choose_Remote_Dmsg;

			checkBoxEmsg_Remote.Visible = Choose_Remote_Emsg;
			dataGridViewRemote.Columns["RE_Emsg"].Visible = Choose_Remote_Emsg;

            if (Require_Dmsg_Emsg)
			{
                checkBoxDmsg_Remote.Checked = true;
				checkBoxDmsg_Remote.Enabled = false;
				checkBoxEmsg_Remote.Checked = true;
				checkBoxEmsg_Remote.Enabled = false;
				// Setting a column's Selected throws InvalidOperationException unless the grid is
				// in a column selection mode, so the columns are selected only in those modes.
				bool columnSelect = dataGridViewRemote.SelectionMode == DataGridViewSelectionMode.FullColumnSelect
					|| dataGridViewRemote.SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect;
				if (columnSelect) dataGridViewRemote.Columns["RE_Dmsg"].Selected = true;
				dataGridViewRemote.Columns["RE_Dmsg"].ReadOnly = true;
				if (columnSelect) dataGridViewRemote.Columns["RE_Emsg"].Selected = true;
				dataGridViewRemote.Columns["RE_Emsg"].ReadOnly = true;
			}
			
		}
	
		/// <summary>
		/// MachineName is read first. If the DNS lookup throws or returns no addresses, the name is
		/// still kept, while the host name and address keep their earlier values. The first listed
		/// address is taken, whatever its address family.
		/// </summary>
		public void GetNetworkInfo()
		{
			try
			{
				// Get host name and IP address.
				LocalMachineName = System.Environment.MachineName;
				LocalHostName = System.Net.Dns.GetHostName();
				System.Net.IPAddress [] IPA =  System.Net.Dns.GetHostEntry(LocalHostName).AddressList;
				LocalIPAddress = IPA[0].ToString();
			}
			catch
			{
			}
		}

		/// <summary>
		/// An empty address is accepted so a new row can be abandoned; a changed valid address
		/// fills the rest of the row from the current defaults, overwriting any port or flags
		/// already typed in that row.
		/// </summary>
		private void dataGridViewRemote_CellValidating(object Sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the address and port columns are checked; every other cell passes.
			if(e.ColumnIndex == dataGridViewRemote.Columns["RE_IP_Address"].Index)
			{
				if(e.FormattedValue.Equals(""))return;

				try
				{
					// Test IP address
					System.Net.IPAddress.Parse((string)e.FormattedValue);
					if(!e.FormattedValue.Equals(Convert.ToString(dataGridViewRemote.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)))
					{
						dataGridViewRemote.Rows[e.RowIndex].Cells["RE_Active"].Value = true;
						dataGridViewRemote.Rows[e.RowIndex].Cells[dataGridViewRemote.Columns["RE_UDP_Port"].Index].Value = 
							textBoxUDP_Port_Remote.Text;
						dataGridViewRemote.Rows[e.RowIndex].Cells[dataGridViewRemote.Columns["RE_Dmsg"].Index].Value = 
							checkBoxDmsg_Remote.Checked.ToString();
						dataGridViewRemote.Rows[e.RowIndex].Cells[dataGridViewRemote.Columns["RE_Emsg"].Index].Value = 
							checkBoxEmsg_Remote.Checked.ToString();
					}
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("Please enter valid IP Address","Error");
					e.Cancel = true;
				}
			}

			// ushort.Parse rejects empty text, negative numbers and anything above 65535, such as
			// 70000. A rejected value cancels the edit and keeps focus in the cell.
			if(e.ColumnIndex == dataGridViewRemote.Columns["RE_UDP_Port"].Index)
			{
				try
				{
					ushort.Parse((string)e.FormattedValue);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("Please enter valid UDP Port (0 through 65535","Error");
					e.Cancel = true;
				}
			}
		}
		private void dataGridViewRemote_CellEndEdit(object Sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// Writes the defaults into the public fields straight away, not only into the controls, so
		/// they stay changed even if the dialog is then cancelled.
		/// </summary>
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
		// Clear Remote endpoint table
			DTREI.Clear();
			IP_Broadcast_Enable = true;
			Remote_UDP_Port = Remote_UDP_Port_Default;
			Remote_Dmsg = true;
			Remote_Emsg = true;
			Local_UDP_Port = Local_UDP_Port_Default;
			Enable_Send = true;
			Enable_Receive = true;

			checkBoxBroadcast.Checked = IP_Broadcast_Enable;
			textBoxUDP_Port_Remote.Text = Remote_UDP_Port.ToString();
			checkBoxDmsg_Remote.Checked = Remote_Dmsg;
			checkBoxEmsg_Remote.Checked = Remote_Emsg;

			textBoxUDP_Port_Local.Text = Local_UDP_Port.ToString();
			checkBoxEnableSend.Checked = Enable_Send;
			checkBoxEnableReceive.Checked = Enable_Receive;
		}

		private void IPSetupForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Copies back only on OK; any other dialog result leaves the public fields as they
			// were.
			if(this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				Enable_Send = checkBoxEnableSend.Checked;
				Enable_Receive = checkBoxEnableReceive.Checked;

				IP_Broadcast_Enable = checkBoxBroadcast.Checked;

				// A bad port shows a message and sets e.Cancel, which keeps the form open. The
				// method still goes on to rebuild the endpoint list, and the previous port value
				// stays in the field.
				try
				{
					Local_UDP_Port = ushort.Parse(textBoxUDP_Port_Local.Text);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("Local UDP Port Invalid.\nEnter value from 1 to 65535");
					e.Cancel = true;
				}

				try
				{
					Remote_UDP_Port = ushort.Parse(textBoxUDP_Port_Remote.Text);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("Remote UDP Port Invalid.\nEnter value from 1 to 65535");
					e.Cancel = true;
				}

				Remote_Dmsg = checkBoxDmsg_Remote.Checked;
				Remote_Emsg = checkBoxEmsg_Remote.Checked;

				IP_Endpoint_List.Clear();
				foreach(DataRow dr in DTREI.Rows)
				{
					bool Active = false;
					System.Net.IPAddress rip = new System.Net.IPAddress(0);
					ushort rup = Remote_UDP_Port;
					bool pmsg = Remote_Dmsg;
					bool emsg = Remote_Emsg;

					try
					{
						Active = (bool)dr["RE_Active"];
					}
					catch
					{
					}
					try
					{
					// Test IP address
						rip = IPAddress.Parse((string)dr["RE_IP_Address"]);
					}
					catch
					{
					}
					try
					{
						rup = ushort.Parse((string)dr["RE_UDP_Port"]);
					}
					catch
					{
					}
					try
					{
						 pmsg = (bool)dr["RE_Dmsg"];
					}
					catch
					{
					}
					try
					{

						 emsg = (bool) dr["RE_Emsg"];
					}
					catch
					{
					}

					RemoteEndpoint re = new RemoteEndpoint(rip, rup, pmsg, emsg);

					re.Active = Active;
					if(!re.IP.Equals(new System.Net.IPAddress(0)))
						IP_Endpoint_List.Add(re);
				}
			}
		}

		/// <summary>
		/// Setting Cancel before Close makes FormClosing skip the copy-back.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonReset = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxEnableSend = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableReceive = new System.Windows.Forms.CheckBox();
			this.groupBoxRemote = new System.Windows.Forms.GroupBox();
			this.checkBoxEmsg_Remote = new System.Windows.Forms.CheckBox();
			this.textBoxUDP_Port_Remote = new System.Windows.Forms.TextBox();
			this.labelDefaultUDPPort = new System.Windows.Forms.Label();
			this.checkBoxDmsg_Remote = new System.Windows.Forms.CheckBox();
			this.checkBoxBroadcast = new System.Windows.Forms.CheckBox();
			this.dataGridViewRemote = new System.Windows.Forms.DataGridView();
			this.textBoxUDP_Port_Local = new System.Windows.Forms.TextBox();
			this.labelUDP_Port_Local = new System.Windows.Forms.Label();
			this.groupBoxRemote.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRemote)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point(291, 321);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(75, 23);
			this.buttonReset.TabIndex = 0;
			this.buttonReset.Text = "Reset";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(372, 321);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(453, 321);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// checkBoxEnableSend
			// 
			this.checkBoxEnableSend.AutoSize = true;
			this.checkBoxEnableSend.Location = new System.Drawing.Point(39, 80);
			this.checkBoxEnableSend.Name = "checkBoxEnableSend";
			this.checkBoxEnableSend.Size = new System.Drawing.Size(87, 17);
			this.checkBoxEnableSend.TabIndex = 13;
			this.checkBoxEnableSend.Text = "Enable Send";
			this.checkBoxEnableSend.UseVisualStyleBackColor = true;
			// 
			// checkBoxEnableReceive
			// 
			this.checkBoxEnableReceive.AutoSize = true;
			this.checkBoxEnableReceive.Location = new System.Drawing.Point(39, 57);
			this.checkBoxEnableReceive.Name = "checkBoxEnableReceive";
			this.checkBoxEnableReceive.Size = new System.Drawing.Size(102, 17);
			this.checkBoxEnableReceive.TabIndex = 14;
			this.checkBoxEnableReceive.Text = "Enable Receive";
			this.checkBoxEnableReceive.UseVisualStyleBackColor = true;
			// 
			// groupBoxRemote
			// 
			this.groupBoxRemote.Controls.Add(this.checkBoxEmsg_Remote);
			this.groupBoxRemote.Controls.Add(this.textBoxUDP_Port_Remote);
			this.groupBoxRemote.Controls.Add(this.labelDefaultUDPPort);
			this.groupBoxRemote.Controls.Add(this.checkBoxDmsg_Remote);
			this.groupBoxRemote.Controls.Add(this.checkBoxBroadcast);
			this.groupBoxRemote.Controls.Add(this.dataGridViewRemote);
			this.groupBoxRemote.Location = new System.Drawing.Point(12, 119);
			this.groupBoxRemote.Name = "groupBoxRemote";
			this.groupBoxRemote.Size = new System.Drawing.Size(514, 184);
			this.groupBoxRemote.TabIndex = 15;
			this.groupBoxRemote.TabStop = false;
			this.groupBoxRemote.Text = "Remote";
			// 
			// checkBoxEmsg_Remote
			// 
			this.checkBoxEmsg_Remote.AutoSize = true;
			this.checkBoxEmsg_Remote.Location = new System.Drawing.Point(370, 19);
			this.checkBoxEmsg_Remote.Name = "checkBoxEmsg_Remote";
			this.checkBoxEmsg_Remote.Size = new System.Drawing.Size(106, 17);
			this.checkBoxEmsg_Remote.TabIndex = 18;
			this.checkBoxEmsg_Remote.Text = "Message Type E";
			this.checkBoxEmsg_Remote.UseVisualStyleBackColor = true;
			// 
			// textBoxUDP_Port_Remote
			// 
			this.textBoxUDP_Port_Remote.Location = new System.Drawing.Point(179, 17);
			this.textBoxUDP_Port_Remote.Name = "textBoxUDP_Port_Remote";
			this.textBoxUDP_Port_Remote.Size = new System.Drawing.Size(62, 20);
			this.textBoxUDP_Port_Remote.TabIndex = 3;
			// 
			// labelDefaultUDPPort
			// 
			this.labelDefaultUDPPort.AutoSize = true;
			this.labelDefaultUDPPort.Location = new System.Drawing.Point(121, 20);
			this.labelDefaultUDPPort.Name = "labelDefaultUDPPort";
			this.labelDefaultUDPPort.Size = new System.Drawing.Size(52, 13);
			this.labelDefaultUDPPort.TabIndex = 2;
			this.labelDefaultUDPPort.Text = "UDP Port";
			// 
			// checkBoxDmsg_Remote
			// 
			this.checkBoxDmsg_Remote.AutoSize = true;
			this.checkBoxDmsg_Remote.Location = new System.Drawing.Point(257, 19);
			this.checkBoxDmsg_Remote.Name = "checkBoxDmsg_Remote";
			this.checkBoxDmsg_Remote.Size = new System.Drawing.Size(107, 17);
			this.checkBoxDmsg_Remote.TabIndex = 4;
			this.checkBoxDmsg_Remote.Text = "Message Type D";
			this.checkBoxDmsg_Remote.UseVisualStyleBackColor = true;
			// 
			// checkBoxBroadcast
			// 
			this.checkBoxBroadcast.AutoSize = true;
			this.checkBoxBroadcast.Location = new System.Drawing.Point(27, 19);
			this.checkBoxBroadcast.Name = "checkBoxBroadcast";
			this.checkBoxBroadcast.Size = new System.Drawing.Size(74, 17);
			this.checkBoxBroadcast.TabIndex = 1;
			this.checkBoxBroadcast.Text = "Broadcast";
			this.checkBoxBroadcast.UseVisualStyleBackColor = true;
			// 
			// dataGridViewRemote
			// 
			this.dataGridViewRemote.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewRemote.Location = new System.Drawing.Point(21, 42);
			this.dataGridViewRemote.Name = "dataGridViewRemote";
			this.dataGridViewRemote.Size = new System.Drawing.Size(487, 123);
			this.dataGridViewRemote.TabIndex = 0;
			// 
			// textBoxUDP_Port_Local
			// 
			this.textBoxUDP_Port_Local.Location = new System.Drawing.Point(123, 21);
			this.textBoxUDP_Port_Local.Name = "textBoxUDP_Port_Local";
			this.textBoxUDP_Port_Local.Size = new System.Drawing.Size(62, 20);
			this.textBoxUDP_Port_Local.TabIndex = 17;
			// 
			// labelUDP_Port_Local
			// 
			this.labelUDP_Port_Local.AutoSize = true;
			this.labelUDP_Port_Local.Location = new System.Drawing.Point(36, 24);
			this.labelUDP_Port_Local.Name = "labelUDP_Port_Local";
			this.labelUDP_Port_Local.Size = new System.Drawing.Size(81, 13);
			this.labelUDP_Port_Local.TabIndex = 0;
			this.labelUDP_Port_Local.Text = "Local UDP Port";
			// 
			// IPSetupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(543, 364);
			this.Controls.Add(this.textBoxUDP_Port_Local);
			this.Controls.Add(this.groupBoxRemote);
			this.Controls.Add(this.labelUDP_Port_Local);
			this.Controls.Add(this.checkBoxEnableReceive);
			this.Controls.Add(this.checkBoxEnableSend);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonReset);
			this.Name = "IPSetupForm";
			this.Text = "IP Setup";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IPSetupForm_FormClosing);
			this.Load += new System.EventHandler(this.IPSetupForm_Load);
			this.groupBoxRemote.ResumeLayout(false);
			this.groupBoxRemote.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewRemote)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
