/*
 * Lets the user edit settings held by the MDIParent1 passed to the constructor: overlay text and
 * logo, the active database profile, two flags, and UDP ports and item-view network parameters.
 * Admin_Load copies the parent's values into the controls, and into local fields for the remote
 * settings, then fills each tab in turn. Each tab's Apply button writes only that tab's values
 * back to the parent and then calls UpdateConfiguration. Edits not applied are dropped when the
 * window closes. The window has no border, so dragging the top bar moves it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;


using System.Xml;//use this for parsing
using System.Xml.Linq;//use this for Xelement

using MySql.Data.MySqlClient;

namespace BrineTra
{
    public partial class Admin : Form
    {
        /// <summary>
        /// Parent whose settings are read and written. Only the MDIParent1 constructor sets it, and
        /// Admin_Load dereferences it at once, so the form must be built that way.
        /// </summary>
        private readonly MDIParent1 MDP;

        /// <summary>
        /// Both start equal to the parent's ScaleValue_DisplayWindow when the form loads.
        /// </summary>
        public double OldScale;
        public double NewScale;

        public IPAddress IP_Destination;

        /// <summary>
        /// These starting values match the Restore Default buttons. Admin_Load_Remote overwrites
        /// them with the parent's values, and ButtonApplyRemote_Click overwrites them with the
        /// parsed text boxes.
        /// </summary>
        public ushort Local_UDP_Port_Item_Input = 13132;
        public ushort Local_UDP_Port_Item_Request = 13133;
        public ushort Local_UDP_Port_Bidding = 13137;
        public ushort Remote_UDP_Port_Item_Input = 13132;
        public ushort Remote_UDP_Port_Item_Request = 13133;
        public IPAddress IP_Address_Broadcast = IPAddress.Broadcast;
        public IPAddress IP_Address_Any = IPAddress.Any;

        /// <summary>
        /// Working copy of the parent's item-view parameters. The settings dialog replaces it, and
        /// the parent gets a copy only on Apply.
        /// </summary>
        private WelteVan.UDP_Params udp_Params_Item_View;

        /// <summary>
        /// Cursor position inside MoveBar at the last press. MoveBar_MouseMove measures drag
        /// offsets from it.
        /// </summary>
        private Point lastClick; //mouse when clicked        

        private delegate void Doit(TextBox tb);
        private delegate void Doit2(TextBox tb1, TextBox tb2);

        public Admin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor to use when showing the form, since it supplies the parent that Load depends
        /// on.
        /// </summary>
        public Admin(MDIParent1 f)
        {
            MDP = f;
            InitializeComponent();
        }

        private void Admin_Load(object sender, EventArgs e)
        {
            // Without this the window does not appear with the mouse in the right location.
            // Therefore we need the Admin_Paint routine to change it back
            TopMost = true;

            OldScale = MDP.ScaleValue_DisplayWindow;
            NewScale = OldScale;

            //static channel items
            TextBoxLL1.Text = MDP.Text_LL1;
            TextBoxLL2.Text = MDP.Text_LL2;
            try
            {
                // If the stored path is missing or not an image, the catch leaves the picture
                // empty and the path box blank. Apply Static would then pass an empty path to
                // UpdateNetworkLogo_Site.
                Image Image1 = Image.FromFile(MDP.NetworkLogo_FullFilename_Site);
                PictureBoxLRLogo.Image = Image1;
                TextBoxLRLogo.Text = MDP.NetworkLogo_FullFilename_Site;
            }
            catch
            {
            }

            // Each helper fills its own tab from the parent. The database tab is filled first so
            // its profile list exists before anything is selected.
            Admin_Load_Database();
            Admin_Load_Settings();
            Admin_Load_Remote();
        }
        /// <summary>
        /// Runs on every repaint, so TopMost stays off after the first paint that follows Load.
        /// </summary>
        private void Admin_Paint(object sender, PaintEventArgs e)
        {
            // Change it back after form is loaded by "Load" event
            TopMost = false;
        }

        /// <summary>
        /// Only shows the chosen image and its path on this form. The parent sees the path only
        /// when Apply Static is clicked. If the file cannot be read, the previous image and path
        /// stay in place.
        /// </summary>
        private void LRLogo_Browse(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Image files (*.bmp; *.gif; *.jpg; *.jpeg; *.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png"
            };

            if (DialogResult.OK == OpenFileDialog1.ShowDialog())
            {
                try
                {
                    Image Image1 = Image.FromFile(OpenFileDialog1.FileName);
                    PictureBoxLRLogo.Image = Image1;
                    TextBoxLRLogo.Text = OpenFileDialog1.FileName;
                }
                catch
                {
                    QUARILIXMessageDialog.Show(
                        "Unable to read image file.",
                        "Image",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error, this);
                    return;
                }
            }
        }

        /// <summary>
        /// Copies both text lines and the logo path from the text boxes to the parent, then calls
        /// UpdateConfiguration. Any other unapplied tab is left alone.
        /// </summary>
        private void ButtonApplyStatic_Click(object sender, EventArgs e)
        {
            MDP.Text_LL1 = TextBoxLL1.Text;
            MDP.Text_LL2 = TextBoxLL2.Text;

            MDP.UpdateNetworkLogo_Site(TextBoxLRLogo.Text);

            MDP.UpdateConfiguration();
        }

        private void Admin_Load_Database()
        {
            LoadProfileList();
            // The active profile's name is matched back to a list item by SelectDBProfile, without
            // regard to letter case.
            ComboBoxDBProfile.Text = MDP.DBActive.Name;
            SelectDBProfile();
        }

        private void ButtonDatabaseApply_Click(object sender, EventArgs e)
        {
            // Resolves the combo text to an item first, so a name that matches only in letter case
            // still counts as selected.
            SelectDBProfile();

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                MDP.DBActive = (DBProfile)ComboBoxDBProfile.SelectedItem;
            }
            else
            {
                // With nothing selected, the parent gets an empty profile. UpdateConfiguration
                // below still runs, after the warning closes.
                MDP.DBActive = new DBProfile();//clear out the values to "" defaults

                QUARILIXMessageDialog.Show(
                    "No Database Selected",
                    "Database",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation, this);
            }

            MDP.SetDBStatusLabel();

            MDP.UpdateConfiguration();
        }

        private void ButtonDBNew_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from the parent's DBProfiles after OK. The active profile does
            // not change until Database Apply is clicked.
            DBProfileView DBProfileView1 = new DBProfileView(MDP)
            {
                NewProfileFlag = true,
                InitialName = ""
            };

            if (DBProfileView1.ShowDialog() == DialogResult.OK)
            {
                LoadProfileList();

                ComboBoxDBProfile.Text = DBProfileView1.NewProfile.Name;
                SelectDBProfile();
            }
        }

        private void ButtonDBEdit_Click(object sender, EventArgs e)
        {
            SelectDBProfile();

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                // The selected profile goes in as OldProfile, and its name becomes the dialog's
                // starting name.
                DBProfileView DBProfileView1 = new DBProfileView(MDP)
                {
                    NewProfileFlag = false,
                    OldProfile = (DBProfile)(ComboBoxDBProfile.Items[ComboBoxDBProfile.SelectedIndex])
                };

                DBProfileView1.InitialName = DBProfileView1.OldProfile.Name;

                if (DBProfileView1.ShowDialog() == DialogResult.OK)
                {
                    LoadProfileList();
                    ComboBoxDBProfile.Text = DBProfileView1.NewProfile.Name;
                    SelectDBProfile();
                }
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            SelectDBProfile();

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                if (QUARILIXMessageDialog.Show(
                    "Delete " + ((DBProfile)ComboBoxDBProfile.SelectedItem).Name + "?",
                    "Delete",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question, this) == DialogResult.OK)
                {
                    // The profile is removed from the parent's list as well as from the combo box.
                    // If it was the active profile, MDP.DBActive still refers to it until Apply.
                    MDP.DBProfiles.Remove(ComboBoxDBProfile.SelectedItem);
                    ComboBoxDBProfile.Items.Remove(ComboBoxDBProfile.SelectedItem);

                    // Rebuilding clears the selection, so after a delete no profile is selected.
                    LoadProfileList();
                }
            }
        }

        /// <summary>
        /// Returns early when the text is empty or an item is already selected. Otherwise it picks
        /// the first item whose name equals the text, ignoring case; for example, text "main"
        /// selects an item named "Main". If nothing matches, SelectedIndex stays -1 and callers
        /// treat that as no selection.
        /// </summary>
        private void SelectDBProfile()
        // selects whole item in combo box . . .
        {
            if (ComboBoxDBProfile.Text == "")
            {
                return;
            }
            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                return;
            }

            bool found = false;
            // Placeholder only. It is used only when found is true, and by then it has been
            // replaced.
            DBProfile item = new DBProfile();
            foreach (DBProfile item2 in ComboBoxDBProfile.Items)
            {
                if (item2.Name.ToLower() == ComboBoxDBProfile.Text.ToLower())
                {
                    found = true;
                    item = item2;
                    break;
                }
            }

            if (found)
            {
                ComboBoxDBProfile.SelectedItem = item;
            }
            return;
        }
        /// <summary>
        /// Clearing the items also drops any selection, so every caller selects again afterwards.
        /// </summary>
        private void LoadProfileList()
        {
            ComboBoxDBProfile.Items.Clear();
            foreach (DBProfile item in MDP.DBProfiles)
            {
                ComboBoxDBProfile.Items.Add(item);
            }
        }

        private void Admin_Load_Settings()
        {
            CheckBoxSaveLayout.Checked = MDP.SaveLayoutWithoutAsking;

            CheckBoxPXMode.Checked = MDP.PXModeTest;
        }

        /// <summary>
        /// Writes both check boxes to the parent, then calls UpdateConfiguration.
        /// </summary>
        private void ButtonApplySettings_Click(object sender, EventArgs e)
        {
            MDP.SaveLayoutWithoutAsking = CheckBoxSaveLayout.Checked;
            MDP.PXModeTest = CheckBoxPXMode.Checked;
            MDP.UpdateConfiguration();
        }

        private void Admin_Load_Remote()
        {
            //make copies of variables so cancel will not process changes
            udp_Params_Item_View = new WelteVan.UDP_Params(MDP.udp_Params_Item_View);
            // Ports are copied into fields and shown as text. The parent's values change only in
            // ButtonApplyRemote_Click.
            Local_UDP_Port_Item_Input = MDP.udp_Params_Item_Input.Local_UDP_Port;
            Local_UDP_Port_Item_Request = MDP.udp_Params_Item_Request.Local_UDP_Port;
            Local_UDP_Port_Bidding = MDP.udp_Params_Bid.Local_UDP_Port;

            Remote_UDP_Port_Item_Input = MDP.udp_Params_Item_Input.Remote_UDP_Port;
            Remote_UDP_Port_Item_Request = MDP.udp_Params_Item_Request.Remote_UDP_Port;

            CheckBoxEnableItemView.Checked = MDP.Enable_Item_View;

            TextBoxLocalUDPItemInput.Text = Local_UDP_Port_Item_Input.ToString();
            TextBoxRemoteUDPItemInput.Text = Remote_UDP_Port_Item_Input.ToString();
            TextBoxLocalUDPItemRequest.Text = Local_UDP_Port_Item_Request.ToString();
            TextBoxRemoteUDPItemRequest.Text = Remote_UDP_Port_Item_Request.ToString();
            TextBoxLocalUDPBidding.Text = Local_UDP_Port_Bidding.ToString();
        }

        private void ButtonItemViewSettings_Click(object sender, EventArgs e)
        {
            // The dialog gets its own copy, so Cancel leaves udp_Params_Item_View unchanged.
            // Receive and send are both set on, and their Choose flags are set false.
            WelteVan.UDPSetupForm f = new WelteVan.UDPSetupForm
            {
                udp_Params = new WelteVan.UDP_Params(udp_Params_Item_View),
                Text = "UDP Setup: Item View",

                Choose_Enable_Receive = false,
                Enable_Receive = true,

                Choose_Enable_Send = false,
                Enable_Send = true
            };

            if (f.ShowDialog() == DialogResult.OK)
            {
                // Keeps a copy of the dialog's result. It reaches the parent only through Apply on
                // the Remote tab.
                udp_Params_Item_View = new WelteVan.UDP_Params(f.udp_Params);
            }
        }

        /// <summary>
        /// The three Restore Default handlers change only the text boxes. Nothing takes effect
        /// until Apply on the Remote tab parses them.
        /// </summary>
        private void ButtonRestoreDefaultUDPItemInput_Click(object sender, EventArgs e)
        {
            TextBoxLocalUDPItemInput.Text = ((ushort)13132).ToString();
            TextBoxRemoteUDPItemInput.Text = ((ushort)13132).ToString();
        }

        private void ButtonRestoreDefaultUDPItemRequest_Click(object sender, EventArgs e)
        {
            TextBoxLocalUDPItemRequest.Text = ((ushort)13133).ToString();
            TextBoxRemoteUDPItemRequest.Text = ((ushort)13133).ToString();
        }

        private void ButtonRestoreDefaultBidding_Click(object sender, EventArgs e)
        {
            TextBoxLocalUDPBidding.Text = ((ushort)13137).ToString();
        }

        private void ButtonApplyRemote_Click(object sender, EventArgs e)
        {
            // UInt16.Parse accepts 0 through 65535 and throws on empty text, non-digits, or values
            // such as 70000. Each box is parsed in order, and the first failure shows a message
            // and returns before the parent is touched. Fields already parsed keep their new
            // values: for example, "13140" then "abc" sets Local_UDP_Port_Item_Input to 13140, and
            // the parent stays unchanged.
            try { Local_UDP_Port_Item_Input = UInt16.Parse(TextBoxLocalUDPItemInput.Text); }
            catch
            {
                QUARILIXMessageDialog.Show("Please enter valid local UDP port for Item Input",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, this);
                return;
            }
            try { Remote_UDP_Port_Item_Input = UInt16.Parse(TextBoxRemoteUDPItemInput.Text); }
            catch
            {
                QUARILIXMessageDialog.Show("Please enter valid remote UDP port for Item Input",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, this);
                return;
            }
            try { Local_UDP_Port_Item_Request = UInt16.Parse(TextBoxLocalUDPItemRequest.Text); }
            catch
            {
                QUARILIXMessageDialog.Show("Please enter valid local UDP port for Item Request",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, this);
                return;
            }
            try { Remote_UDP_Port_Item_Request = UInt16.Parse(TextBoxRemoteUDPItemRequest.Text); }
            catch
            {
                QUARILIXMessageDialog.Show("Please enter valid remote UDP port for Item Request",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, this);
                return;
            }
            try { Local_UDP_Port_Bidding = UInt16.Parse(TextBoxLocalUDPBidding.Text); }
            catch
            {
                QUARILIXMessageDialog.Show("Please enter valid local UDP port for Bidding",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error, this);
                return;
            }

            //save dialog entered data to class members
            MDP.udp_Params_Item_Input.Local_UDP_Port = Local_UDP_Port_Item_Input;
            MDP.udp_Params_Item_Request.Local_UDP_Port = Local_UDP_Port_Item_Request;
            MDP.udp_Params_Bid.Local_UDP_Port = Local_UDP_Port_Bidding;

            MDP.udp_Params_Item_Input.Remote_UDP_Port = Remote_UDP_Port_Item_Input;
            MDP.udp_Params_Item_Request.Remote_UDP_Port = Remote_UDP_Port_Item_Request;

            MDP.Enable_Item_View = CheckBoxEnableItemView.Checked;
            // Gives the parent a separate copy, so later item-view edits on this form do not
            // change the parent's object without Apply.
            MDP.udp_Params_Item_View = new WelteVan.UDP_Params(udp_Params_Item_View);

            MDP.UpdateConfiguration();
        }

        #region Mouse Features

        private void MoveBar_MouseDown(object sender, MouseEventArgs e)
        {
            lastClick = new Point(e.X, e.Y);// it's mouse down
        }

        private void MoveBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // e.X and e.Y are measured within MoveBar, which moves with the form. Shifting the
                // form by the offset from the press point puts the cursor back over that point.
                // For example, a press at (100, 10) followed by a move to (105, 12) moves the form
                // 5 right and 2 down.
                this.Left += e.X - lastClick.X;
                this.Top += e.Y - lastClick.Y;
            }
        }
        #endregion

        /// <summary>
        /// Closes the form without applying anything. Values already applied stay with the parent.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
