/*
 * Provides a borderless admin window over an MDIParent, mostly for choosing, creating, editing and
 * deleting database profiles. LoadProfileList refills the combo box from MDP.DBProfiles, and
 * SelectDBProfile turns the box's text into a selected item; the Apply, Edit and Delete handlers
 * call it before reading SelectedIndex. Apply makes the chosen profile active on MDP, reloads
 * MDP's data and calls UpdateConfiguration. The constructor hides and disables the item-input UDP
 * port group, and the form is dragged by its top bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelteVan;

namespace DrabeTec
{
    public class Admin : Form
    {
        /// <summary>
        /// Main window that holds the profile list, the active profile and the port settings; every
        /// handler reads and writes them through this reference.
        /// </summary>
        private readonly MDIParent MDP;

        /// <summary>
        /// Port values held between parsing the text boxes and copying them into
        /// MDP.udp_Params_Item_Input.
        /// </summary>
        private ushort Local_UDP_Port_Item_Input;
        private ushort Remote_UDP_Port_Item_Input;

        // Form Move
        private Point lastClick;

        /// <summary>
        /// A null parent is rejected up front because every handler dereferences MDP. The theme
        /// calls come after InitializeComponent because AddTopAccentLine is given MoveBar, which
        /// exists only once InitializeComponent has run. HideNetworkSettings then resizes the form
        /// before it is first shown.
        /// </summary>
        public Admin(MDIParent f)
        {
            MDP = f ?? throw new ArgumentNullException(nameof(f));
            InitializeComponent();
            QUARILIXTheme.ApplyTheme(this);
            QUARILIXTheme.AddTopAccentLine(MoveBar, 2);
            HideNetworkSettings();
        }

        #region Form Load and Paint

        private void Admin_Load(object sender, EventArgs e)
        {
            // put this form on top
            TopMost = true;

            Admin_Load_Database();
            Admin_Load_Settings();
        }

        private void Admin_Paint(object sender, PaintEventArgs e)
        {
            TopMost = false;
        }

        #endregion Form Load and Paint

        #region Form Management Functions

        /// <summary>
        /// The profile list is filled first so that the active profile's name has items to match.
        /// SelectDBProfile then turns that name into a selection. With no active profile or a blank
        /// name, nothing is selected.
        /// </summary>
        private void Admin_Load_Database()
        {
            LoadProfileList();

            // Any active profile
            if (MDP.DBActive != null && !string.IsNullOrEmpty(MDP.DBActive.Name))
            {
                ComboBoxDBProfile.Text = MDP.DBActive.Name;
            }

            SelectDBProfile();
        }

        /// <summary>
        /// With a profile selected, it becomes active, MDP reloads inventory, show dates and
        /// totals, and the print button is enabled. Otherwise the active profile becomes a blank
        /// DBProfile and a dialog reports it. Either way the status label is refreshed and
        /// UpdateConfiguration runs, so the empty choice goes through it too.
        /// </summary>
        private void ButtonDatabaseApply_Click(object sender, EventArgs e)
        {
            // determine which database to use

            SelectDBProfile();

            // did the input match a name in the array list

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                // a different profile was selected
                // read the contents of the new profile into a distinct array list to be used
               
                MDP.DBActive = ComboBoxDBProfile.SelectedItem as DBProfile;

                MDP.GetInventory();
                MDP.LoadDistinctShowDates();
                MDP.LoadTotals();
                MDP.buttonLV2Print.Enabled = true;
            }
            else
            {

                // no database selected, set to no database and lock
                // disable Live Show
                MDP.DBActive = new DBProfile();

                QUARILIXMessageDialog.Show("No Database Selected", "");
            }

            // update form for selected database
            MDP.SetDBStatusLabel();

            MDP.UpdateConfiguration();
        }

        /// <summary>
        /// Opens the profile dialog in new mode with an empty name. On OK the list is rebuilt from
        /// MDP.DBProfiles and the dialog's NewProfile is selected by its name.
        /// </summary>
        private void ButtonDBNew_Click(object sender, EventArgs e)
        {
            var vf = new DBProfileView(MDP)
            {
                NewProfileFlag = true,
                InitialName = ""
            };

            if (vf.ShowDialog() == DialogResult.OK)
            {
                LoadProfileList();
                ComboBoxDBProfile.Text = vf.NewProfile.Name;
                SelectDBProfile();
            }
        }

        private void ButtonDBEdit_Click(object sender, EventArgs e)
        {
            SelectDBProfile();

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                var vf = new DBProfileView(MDP)
                {
                    NewProfileFlag = false,
                    OldProfile = ComboBoxDBProfile.SelectedItem as DBProfile
                };

                // Set after the initializer because it reads vf.OldProfile, and vf can't be
                // referenced inside its own initializer.
                vf.InitialName = vf.OldProfile.Name;

                if (vf.ShowDialog() == DialogResult.OK)
                {
                    LoadProfileList();
                    ComboBoxDBProfile.Text = vf.NewProfile.Name;
                    SelectDBProfile();
                }
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // determine which profile is to be deleted

            SelectDBProfile();

            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                var p = ComboBoxDBProfile.SelectedItem as DBProfile;

                // confirm deletion

                if (QUARILIXMessageDialog.Show("Delete " + p?.Name + "?", "Delete",
                        MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Removes the profile from both MDP's list and the box. LoadProfileList then
                    // rebuilds the box from MDP.DBProfiles, which also leaves nothing selected.
                    MDP.DBProfiles.Remove(p); // from array list
                    ComboBoxDBProfile.Items.Remove(p); // from combo box
                    LoadProfileList();
                }
            }
        }

        /// <summary>
        /// Turns the combo text into a selection when no item is selected yet. Matching is
        /// case-insensitive and the first match wins, so the text "main" selects an item named
        /// "Main". Blank text, an existing selection or no match leaves the box as it is.
        /// </summary>
        private void SelectDBProfile()
        {
            // don't edit anything if the input is blank
            if (string.IsNullOrEmpty(ComboBoxDBProfile.Text))
            {
                return;
            }

            // the combo text matches a combo item
            if (ComboBoxDBProfile.SelectedIndex >= 0)
            {
                return;
            }

            // check the combo text to see if it matches a profile name

            var found = false;
            var p = new DBProfile();

            foreach (DBProfile tp in ComboBoxDBProfile.Items)
            {
                if (tp.Name.Equals(ComboBoxDBProfile.Text, StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                    p = tp;
                    break;
                }
            }

            if (found)
            {
                ComboBoxDBProfile.SelectedItem = p;
            }
        }

        /// <summary>
        /// Items.Clear also drops the selection, so callers that need one set Text and call
        /// SelectDBProfile afterwards, as the New and Edit handlers do.
        /// </summary>
        private void LoadProfileList()
        {
            ComboBoxDBProfile.Items.Clear();

            foreach (var item in MDP.DBProfiles)
            {
                ComboBoxDBProfile.Items.Add(item);
            }
        }

        private void Admin_Load_Settings()
        {
        }

        private void ButtonApplySettings_Click(object sender, EventArgs e)
        {
            // Set Configuration from settings to MainForm
            MDP.UpdateConfiguration();
        }

        private void HideNetworkSettings()
        {
            groupBoxItemInput.Visible = false;
            groupBoxItemInput.Enabled = false;
            // Moves the Close button beside the Apply button, 6 px to its left, and trims the form
            // to 14 px below that button. Example: Apply spans 149 to 172, so Close does too, and
            // the client height becomes 186.
            buttonClose.Location = new Point(ButtonDatabaseApply.Left - buttonClose.Width - 6, ButtonDatabaseApply.Top);
            ClientSize = new Size(ClientSize.Width, buttonClose.Bottom + 14);
        }

        private void Admin_Load_Remote()
        {
            Local_UDP_Port_Item_Input = MDP.udp_Params_Item_Input.Local_UDP_Port;
            Remote_UDP_Port_Item_Input = MDP.udp_Params_Item_Input.Remote_UDP_Port;

            TextBoxLocalUDPItemInput.Text = Local_UDP_Port_Item_Input.ToString();
            TextBoxRemoteUDPItemInput.Text = Remote_UDP_Port_Item_Input.ToString();
        }

        /// <summary>
        /// Puts the same default port in both fields and boxes. Nothing reaches MDP until
        /// ButtonApplyRemote_Click runs.
        /// </summary>
        private void ButtonRestoreDefaultUDPItemInput_Click(object sender, EventArgs e)
        {
            Local_UDP_Port_Item_Input = 13132;
            Remote_UDP_Port_Item_Input = 13132;

            TextBoxLocalUDPItemInput.Text = Local_UDP_Port_Item_Input.ToString();
            TextBoxRemoteUDPItemInput.Text = Remote_UDP_Port_Item_Input.ToString();
        }

        /// <summary>
        /// ushort.TryParse accepts only 0 to 65535, so "70000" or "abc" is rejected. On failure it
        /// writes 0 into the field and the method returns before MDP is touched, so MDP's ports
        /// change only when both boxes parse. When only the remote box fails, the local field still
        /// holds the newly parsed value.
        /// </summary>
        private void ButtonApplyRemote_Click(object sender, EventArgs e)
        {
            // Local UDP Port
            if (!ushort.TryParse(TextBoxLocalUDPItemInput.Text, out Local_UDP_Port_Item_Input))
            {
                QUARILIXMessageDialog.Show("Please enter a valid local UDP port for Item Input", "Error");
                return;
            }

            // Remote UDP Port
            if (!ushort.TryParse(TextBoxRemoteUDPItemInput.Text, out Remote_UDP_Port_Item_Input))
            {
                QUARILIXMessageDialog.Show("Please enter a valid remote UDP port for Item Input", "Error");
                return;
            }

            // Set the Port
            MDP.udp_Params_Item_Input.Local_UDP_Port = Local_UDP_Port_Item_Input;
            MDP.udp_Params_Item_Input.Remote_UDP_Port = Remote_UDP_Port_Item_Input;

            // Save to JSON file using the central method
            MDP.UpdateConfiguration();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        #endregion Form Management Functions
        
        #region Form Move
        
        /// <summary>
        /// Records the press point in the coordinates of the control that raised the event.
        /// </summary>
        private void DBProfileView_MouseDown(object sender, MouseEventArgs e)
        {
            lastClick = new Point(e.X, e.Y);
        }

        /// <summary>
        /// While the left button is down, the form moves by the cursor's offset from that point.
        /// Pressing at (10, 5) and moving to (14, 7) adds 4 to Left and 2 to Top; because the form
        /// follows, the cursor ends up back at the recorded point.
        /// </summary>
        private void DBProfileView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Left += e.X - lastClick.X;
                Top += e.Y - lastClick.Y;
            }
        }

        #endregion Form Move

        /// <summary>
        /// The form has no border or title bar, so the docked MoveBar passes its mouse events to
        /// the drag handlers.
        /// </summary>
        private void MoveBar_MouseDown(object sender, MouseEventArgs e)
        {
            DBProfileView_MouseDown(sender, e);
        }

        private void MoveBar_MouseMove(object sender, MouseEventArgs e)
        {
            DBProfileView_MouseMove(sender, e);
        }

        private void ButtonCloseMain_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        #region Designer

        private IContainer components;
        private GroupBox groupBoxDatabase;
        private Button ButtonDelete;
        private Button ButtonDBEdit;
        private Button ButtonDBNew;
        private ComboBox ComboBoxDBProfile;
        private Button ButtonDatabaseApply;
        private GroupBox groupBoxItemInput;
        private Button ButtonRestoreDefaultUDPItemInput;
        private Label labelUDPItemInput;
        private Label labelRemoteUDPItemInput;
        private TextBox TextBoxLocalUDPItemInput;
        private TextBox TextBoxRemoteUDPItemInput;
        private Button buttonClose;
        private Button ButtonCloseMain;
        private Label MoveBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out every control, including the item-input group at y 244 and the Close button at
        /// y 359, which HideNetworkSettings later hides and moves. Layout is suspended while
        /// controls are added and resumed at the end. Both close buttons use ButtonClose_Click.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxDatabase = new GroupBox();
            ButtonDelete = new Button();
            ButtonDBEdit = new Button();
            ButtonDBNew = new Button();
            ComboBoxDBProfile = new ComboBox();
            ButtonDatabaseApply = new Button();
            groupBoxItemInput = new GroupBox();
            ButtonRestoreDefaultUDPItemInput = new Button();
            labelUDPItemInput = new Label();
            labelRemoteUDPItemInput = new Label();
            TextBoxLocalUDPItemInput = new TextBox();
            TextBoxRemoteUDPItemInput = new TextBox();
            buttonClose = new Button();
            ButtonCloseMain = new Button();
            MoveBar = new Label();
            groupBoxDatabase.SuspendLayout();
            groupBoxItemInput.SuspendLayout();
            SuspendLayout();

            // groupBoxDatabase
            groupBoxDatabase.BackColor = Color.Transparent;
            groupBoxDatabase.Controls.Add(ButtonDelete);
            groupBoxDatabase.Controls.Add(ButtonDBEdit);
            groupBoxDatabase.Controls.Add(ButtonDBNew);
            groupBoxDatabase.Controls.Add(ComboBoxDBProfile);
            groupBoxDatabase.ForeColor = SystemColors.ControlLightLight;
            groupBoxDatabase.Location = new Point(12, 47);
            groupBoxDatabase.Name = "groupBoxDatabase";
            groupBoxDatabase.Size = new Size(313, 83);
            groupBoxDatabase.TabIndex = 9;
            groupBoxDatabase.TabStop = false;
            groupBoxDatabase.Text = "DataBase";

            // ButtonDelete
            ButtonDelete.BackColor = SystemColors.ControlDarkDark;
            ButtonDelete.FlatStyle = FlatStyle.Flat;
            ButtonDelete.Location = new Point(232, 46);
            ButtonDelete.Name = "ButtonDelete";
            ButtonDelete.Size = new Size(75, 23);
            ButtonDelete.TabIndex = 3;
            ButtonDelete.Text = "Delete";
            ButtonDelete.UseVisualStyleBackColor = false;
            ButtonDelete.Click += ButtonDelete_Click;

            // ButtonDBEdit
            ButtonDBEdit.BackColor = SystemColors.ControlDarkDark;
            ButtonDBEdit.FlatStyle = FlatStyle.Flat;
            ButtonDBEdit.Location = new Point(232, 17);
            ButtonDBEdit.Name = "ButtonDBEdit";
            ButtonDBEdit.Size = new Size(75, 23);
            ButtonDBEdit.TabIndex = 2;
            ButtonDBEdit.Text = "Edit";
            ButtonDBEdit.UseVisualStyleBackColor = false;
            ButtonDBEdit.Click += ButtonDBEdit_Click;

            // ButtonDBNew
            ButtonDBNew.BackColor = SystemColors.ControlDarkDark;
            ButtonDBNew.FlatStyle = FlatStyle.Flat;
            ButtonDBNew.Location = new Point(6, 46);
            ButtonDBNew.Name = "ButtonDBNew";
            ButtonDBNew.Size = new Size(75, 23);
            ButtonDBNew.TabIndex = 1;
            ButtonDBNew.Text = "New";
            ButtonDBNew.UseVisualStyleBackColor = false;
            ButtonDBNew.Click += ButtonDBNew_Click;

            // ComboBoxDBProfile
            ComboBoxDBProfile.BackColor = SystemColors.ControlDarkDark;
            ComboBoxDBProfile.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDBProfile.FlatStyle = FlatStyle.Flat;
            ComboBoxDBProfile.ForeColor = SystemColors.ControlLightLight;
            ComboBoxDBProfile.FormattingEnabled = true;
            ComboBoxDBProfile.Location = new Point(6, 19);
            ComboBoxDBProfile.Name = "ComboBoxDBProfile";
            ComboBoxDBProfile.Size = new Size(220, 21);
            ComboBoxDBProfile.TabIndex = 0;

            // ButtonDatabaseApply
            ButtonDatabaseApply.BackColor = Color.Transparent;
            ButtonDatabaseApply.FlatStyle = FlatStyle.Flat;
            ButtonDatabaseApply.ForeColor = SystemColors.ControlLightLight;
            ButtonDatabaseApply.Location = new Point(250, 149);
            ButtonDatabaseApply.Name = "ButtonDatabaseApply";
            ButtonDatabaseApply.Size = new Size(75, 23);
            ButtonDatabaseApply.TabIndex = 8;
            ButtonDatabaseApply.Text = "Apply";
            ButtonDatabaseApply.UseVisualStyleBackColor = false;
            ButtonDatabaseApply.Click += ButtonDatabaseApply_Click;

            // groupBoxItemInput
            groupBoxItemInput.Controls.Add(ButtonRestoreDefaultUDPItemInput);
            groupBoxItemInput.Controls.Add(labelUDPItemInput);
            groupBoxItemInput.Controls.Add(labelRemoteUDPItemInput);
            groupBoxItemInput.Controls.Add(TextBoxLocalUDPItemInput);
            groupBoxItemInput.Controls.Add(TextBoxRemoteUDPItemInput);
            groupBoxItemInput.ForeColor = SystemColors.ControlLightLight;
            groupBoxItemInput.Location = new Point(9, 244);
            groupBoxItemInput.Name = "groupBoxItemInput";
            groupBoxItemInput.Size = new Size(316, 101);
            groupBoxItemInput.TabIndex = 10;
            groupBoxItemInput.TabStop = false;
            groupBoxItemInput.Text = "Item Input";

            // ButtonRestoreDefaultUDPItemInput
            ButtonRestoreDefaultUDPItemInput.FlatStyle = FlatStyle.Flat;
            ButtonRestoreDefaultUDPItemInput.Location = new Point(131, 67);
            ButtonRestoreDefaultUDPItemInput.Name = "ButtonRestoreDefaultUDPItemInput";
            ButtonRestoreDefaultUDPItemInput.Size = new Size(140, 23);
            ButtonRestoreDefaultUDPItemInput.TabIndex = 3;
            ButtonRestoreDefaultUDPItemInput.Text = "Restore Default";
            ButtonRestoreDefaultUDPItemInput.UseVisualStyleBackColor = true;
            ButtonRestoreDefaultUDPItemInput.Click += ButtonRestoreDefaultUDPItemInput_Click;

            // labelUDPItemInput
            labelUDPItemInput.AutoSize = true;
            labelUDPItemInput.Location = new Point(6, 18);
            labelUDPItemInput.Name = "labelUDPItemInput";
            labelUDPItemInput.Size = new Size(131, 13);
            labelUDPItemInput.TabIndex = 1;
            labelUDPItemInput.Text = "Local UDP Port Item Input";

            // labelRemoteUDPItemInput
            labelRemoteUDPItemInput.AutoSize = true;
            labelRemoteUDPItemInput.Location = new Point(6, 44);
            labelRemoteUDPItemInput.Name = "labelRemoteUDPItemInput";
            labelRemoteUDPItemInput.Size = new Size(142, 13);
            labelRemoteUDPItemInput.TabIndex = 2;
            labelRemoteUDPItemInput.Text = "Remote UDP Port Item Input";

            // TextBoxLocalUDPItemInput
            TextBoxLocalUDPItemInput.BackColor = SystemColors.ControlDarkDark;
            TextBoxLocalUDPItemInput.ForeColor = SystemColors.ControlLightLight;
            TextBoxLocalUDPItemInput.Location = new Point(170, 15);
            TextBoxLocalUDPItemInput.Name = "TextBoxLocalUDPItemInput";
            TextBoxLocalUDPItemInput.Size = new Size(100, 20);
            TextBoxLocalUDPItemInput.TabIndex = 1;

            // TextBoxRemoteUDPItemInput
            TextBoxRemoteUDPItemInput.BackColor = SystemColors.ControlDarkDark;
            TextBoxRemoteUDPItemInput.ForeColor = SystemColors.ControlLightLight;
            TextBoxRemoteUDPItemInput.Location = new Point(170, 41);
            TextBoxRemoteUDPItemInput.Name = "TextBoxRemoteUDPItemInput";
            TextBoxRemoteUDPItemInput.Size = new Size(100, 20);
            TextBoxRemoteUDPItemInput.TabIndex = 2;

            // buttonClose
            buttonClose.BackColor = Color.Transparent;
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonClose.ForeColor = SystemColors.ControlLightLight;
            buttonClose.Location = new Point(250, 359);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(75, 23);
            buttonClose.TabIndex = 8;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = false;
            buttonClose.Click += ButtonClose_Click;

            // ButtonCloseMain
            ButtonCloseMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ButtonCloseMain.FlatStyle = FlatStyle.Flat;
            ButtonCloseMain.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ButtonCloseMain.ForeColor = SystemColors.ControlLightLight;
            ButtonCloseMain.Location = new Point(309, 7);
            ButtonCloseMain.Name = "ButtonCloseMain";
            ButtonCloseMain.Size = new Size(20, 20);
            ButtonCloseMain.TabIndex = 54;
            ButtonCloseMain.Text = "X";
            ButtonCloseMain.UseVisualStyleBackColor = true;
            ButtonCloseMain.Click += ButtonClose_Click;

            // MoveBar
            MoveBar.BackColor = Color.Black;
            MoveBar.Dock = DockStyle.Top;
            MoveBar.ForeColor = SystemColors.ControlLightLight;
            MoveBar.Location = new Point(0, 0);
            MoveBar.Name = "MoveBar";
            MoveBar.Size = new Size(337, 34);
            MoveBar.TabIndex = 55;
            MoveBar.TextAlign = ContentAlignment.MiddleCenter;
            MoveBar.MouseDown += MoveBar_MouseDown;
            MoveBar.MouseMove += MoveBar_MouseMove;

            // Admin
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(64, 64, 64);
            ClientSize = new Size(337, 394);
            Controls.Add(ButtonCloseMain);
            Controls.Add(MoveBar);
            Controls.Add(groupBoxItemInput);
            Controls.Add(groupBoxDatabase);
            Controls.Add(buttonClose);
            Controls.Add(ButtonDatabaseApply);
            FormBorderStyle = FormBorderStyle.None;
            Name = "Admin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Form1";
            Load += Admin_Load;
            groupBoxDatabase.ResumeLayout(false);
            groupBoxItemInput.ResumeLayout(false);
            groupBoxItemInput.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
