/*
 * Edits one database connection profile in a form that runs either as a borderless dialog or,
 * after PrepareForEmbeddedHost, as a child control filling its host. LoadProfile or the Load event
 * copies OldProfile into the controls, and the checked type radio button drives SetFieldsEnabled,
 * which enables the fields that type uses and fills blank SQLite fields with defaults. On Save,
 * GetNewProfile copies the controls into NewProfile, which is added to MDP.DBProfiles or replaces
 * an entry matched by name, ignoring case. Test Connection opens a MySQL or SQLite connection from
 * the current field values; CSV/XLS and MSSQL only show a message. In embedded mode Save raises
 * ProfileSaved and reloads the saved profile, and Cancel clears the form instead of closing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace BrineTra
{
    public partial class DBProfileView : Form
    {
        /// <summary>
        /// Owner of the DBProfiles list that Save adds to and removes from; it is set once in the
        /// constructor.
        /// </summary>
        private readonly MDIParent1 MDP;
        /// <summary>
        /// True when the form creates a profile, false when it edits OldProfile; it decides whether
        /// a name clash asks before replacing and whether OldProfile is removed on a rename.
        /// </summary>
        public bool NewProfileFlag;
        /// <summary>
        /// Set only by PrepareForEmbeddedHost; it switches Save and Cancel from closing the form to
        /// reloading it in place.
        /// </summary>
        private bool embeddedMode;
        /// <summary>
        /// Point of the last mouse-down on the move bar, in the bar's own coordinates; the drag
        /// handlers measure from it.
        /// </summary>
        private Point lastClick;
        /// <summary>
        /// Raised only in embedded mode, after the profile list has been updated, so a handler sees
        /// the saved profile already in MDP.DBProfiles.
        /// </summary>
        public event EventHandler ProfileSaved;

        /// <summary>
        /// The profile whose values fill the controls; an edit removes this instance from the list
        /// when the name is new.
        /// </summary>
        public DBProfile OldProfile = new DBProfile();
        /// <summary>
        /// Target that GetNewProfile fills from the controls and that Save inserts into the list.
        /// </summary>
        public DBProfile NewProfile = new DBProfile();
        /// <summary>
        /// When not blank, this name overrides OldProfile.Name in the name box.
        /// </summary>
        public string InitialName = "";

        public DBProfileView(MDIParent1 m)
        {
            MDP = m;
            InitializeComponent();
            // The designer gives Save DialogResult.OK, and on a modal form that would close it on
            // every click; with None the click handler decides, so declining the replace prompt
            // leaves the form open.
            ButtonSave.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Turns the form into a child control: TopLevel must be false before a host can add it to
        /// its Controls. The drag bar and close button are hidden, Cancel becomes a Clear button
        /// that does not close, and the layout is moved up to fill the space the bar left.
        /// </summary>
        public void PrepareForEmbeddedHost()
        {
            TopLevel = false;
            TopMost = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            embeddedMode = true;

            MoveBar.Visible = false;
            ButtonCloseMain.Visible = false;

            labelName.Visible = true;
            TextBoxName.Visible = true;
            ButtonCancel.DialogResult = DialogResult.None;
            ButtonCancel.Text = "Clear";

            // The bar is hidden, so these handlers could not fire; detaching them also keeps a
            // hidden bar from moving the host's child form.
            MoveBar.MouseDown -= MoveBar_MouseDown;
            MoveBar.MouseMove -= MoveBar_MouseMove;

            CompactEmbeddedLayout();
            // The theme runs after the layout so it styles the controls at their final places.
            ApplyEmbeddedTheme();
        }

        /// <summary>
        /// Resets the form to show a profile. A null profile becomes an empty one. A blank
        /// profileName falls back to the profile's own name, otherwise it is trimmed, so "  Stock "
        /// shows as "Stock".
        /// </summary>
        public void LoadProfile(DBProfile profile, bool isNew, string profileName)
        {
            OldProfile = profile ?? new DBProfile();
            // The saved profile stays as it is in MDP.DBProfiles; the next save builds a new one.
            NewProfile = new DBProfile();
            NewProfileFlag = isNew;
            InitialName = string.IsNullOrWhiteSpace(profileName) ? OldProfile.Name : profileName.Trim();
            PopulateProfileFields();
        }

        /// <summary>
        /// Shifts everything up for the hidden 39-pixel bar: the type box moves from 52 to 43,
        /// connection from 101 to 92, table info from 261 to 252, both buttons from 548 to 530, and
        /// the client height drops from 592 to 565.
        /// </summary>
        private void CompactEmbeddedLayout()
        {
            labelName.Location = new Point(34, 15);
            TextBoxName.Location = new Point(75, 12);
            groupBoxType.Location = new Point(groupBoxType.Left, 43);
            groupBoxConnection.Location = new Point(groupBoxConnection.Left, 92);
            groupBoxTableInfo.Location = new Point(groupBoxTableInfo.Left, 252);
            ButtonSave.Location = new Point(ButtonSave.Left, 530);
            ButtonCancel.Location = new Point(ButtonCancel.Left, 530);
            ClientSize = new Size(506, 565);
        }

        /// <summary>
        /// Recolors the whole control tree, then gives Save and Cancel their own colors and bold
        /// fonts; this must follow the tree walk, which would otherwise repaint both buttons as
        /// plain dark buttons.
        /// </summary>
        private void ApplyEmbeddedTheme()
        {
            BackColor = Color.FromArgb(35, 35, 35);
            ForeColor = Color.White;
            Font = new Font("Segoe UI", 8.5F);
            StyleEmbeddedControlTree(this);

            ButtonSave.BackColor = Color.FromArgb(48, 159, 242);
            ButtonSave.ForeColor = Color.Black;
            ButtonSave.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            ButtonCancel.BackColor = Color.FromArgb(35, 35, 35);
            ButtonCancel.ForeColor = Color.White;
            ButtonCancel.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
        }

        /// <summary>
        /// Walks the control tree depth-first, styling each control by the first type it matches,
        /// and then descends into any control with children, so controls inside nested group boxes
        /// such as the column-name box are reached too.
        /// </summary>
        private void StyleEmbeddedControlTree(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is GroupBox g)
                {
                    g.BackColor = Color.FromArgb(35, 35, 35);
                    g.ForeColor = Color.White;
                }
                else if (c is RadioButton r)
                {
                    r.BackColor = Color.FromArgb(35, 35, 35);
                    r.ForeColor = Color.White;
                    r.UseVisualStyleBackColor = false;
                }
                else if (c is TextBox t)
                {
                    t.BackColor = Color.FromArgb(245, 245, 245);
                    t.ForeColor = Color.Black;
                    t.BorderStyle = BorderStyle.FixedSingle;
                }
                else if (c is ComboBox cb)
                {
                    cb.BackColor = Color.FromArgb(245, 245, 245);
                    cb.ForeColor = Color.Black;
                    cb.FlatStyle = FlatStyle.Flat;
                }
                else if (c is Button b)
                {
                    b.FlatStyle = FlatStyle.Flat;
                    b.FlatAppearance.BorderColor = Color.FromArgb(85, 85, 85);
                    b.FlatAppearance.BorderSize = 1;
                    b.BackColor = Color.FromArgb(35, 35, 35);
                    b.ForeColor = Color.White;
                    b.UseVisualStyleBackColor = false;
                }
                else if (c is Label l)
                {
                    l.BackColor = Color.Transparent;
                    l.ForeColor = Color.White;
                }

                if (c.HasChildren)
                {
                    StyleEmbeddedControlTree(c);
                }
            }
        }

        /// <summary>
        /// Also fills the controls when the form is first shown, from whatever OldProfile and
        /// InitialName hold at that moment.
        /// </summary>
        private void DBProfileView_Load(object sender, EventArgs e)
        {
            PopulateProfileFields();
        }

        /// <summary>
        /// The radio buttons are set before the text boxes, and setting one to checked fires
        /// CheckedChanged, so for a SQLite profile the defaults are applied to the old text and
        /// then overwritten by the profile's values. The closing SetFieldsEnabled call applies
        /// defaults to the final values and sets the enabled states. If no type flag is set, no
        /// branch there runs and the controls keep their earlier enabled states.
        /// </summary>
        private void PopulateProfileFields()
        {
            TextBoxName.Text = OldProfile.Name;
            if (!string.IsNullOrWhiteSpace(InitialName))
            {
                TextBoxName.Text = InitialName;
            }

            RadioButtonCSV_XLS.Checked = OldProfile.Type_CSV_XLS;
            RadioButtonMySQL.Checked = OldProfile.Type_MySQL;
            RadioButtonMSSQL.Checked = OldProfile.Type_MSSQL;
            RadioButtonLocalSQLite.Checked = OldProfile.Type_LocalSQLite;

            TextBoxServer.Text = OldProfile.Server;
            TextBoxPort.Text = OldProfile.Port;
            // For SQLite the stored file path wins over Database when it is not blank; other types
            // always show Database.
            TextBoxDatabase.Text = OldProfile.Type_LocalSQLite && !string.IsNullOrWhiteSpace(OldProfile.LocalDatabasePath)
                ? OldProfile.LocalDatabasePath
                : OldProfile.Database;
            TextBoxUsername.Text = OldProfile.Username;
            TextBoxPassword.Text = OldProfile.Password;

            TextBoxTableName.Text = OldProfile.Table;
            TextBoxItemNumber.Text = OldProfile.ColumnName_ItemNumber;
            TextBoxVendorNumber.Text = OldProfile.ColumnName_VendorNumber;
            TextBoxVendorSKU.Text = OldProfile.ColumnName_VendorSKU;
            TextBoxDescription.Text = OldProfile.ColumnName_Description;
            TextBoxListPrice.Text = OldProfile.ColumnName_ListPrice;
            TextBoxTargetPrice.Text = OldProfile.ColumnName_TargetPrice;
            TextBoxSelectOn.Text = OldProfile.ColumnName_Selection_Condition;

            SetFieldsEnabled();
        }

        /// <summary>
        /// Copies the controls into NewProfile and then updates the list. A name clash, compared in
        /// lower case so "Parts" matches "parts", asks before replacing when creating and replaces
        /// without asking when editing; when the name is unchanged the clash is with the edited
        /// entry itself. With no clash an edit removes OldProfile, which is how a rename drops the
        /// old name.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (GetNewProfile())
            {
                bool FlagMatch = false;
                DBProfile matchedProfile = new DBProfile();

                // The loop does not stop at a match, so when several names match, the last one is
                // the entry replaced.
                foreach (DBProfile profile in MDP.DBProfiles)
                {
                    if (NewProfile.Name.ToLower() == profile.Name.ToLower())
                    {
                        FlagMatch = true;
                        matchedProfile = profile;
                    }
                }

                if (FlagMatch)
                {
                    if (NewProfileFlag)
                    {
                        if (QUARILIXMessageDialog.Show("DataBase name " + NewProfile.Name + " exists. Replace?", "Duplicate Name", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
                        {
                            MDP.DBProfiles.Remove(matchedProfile);
                            MDP.DBProfiles.Add(NewProfile);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        MDP.DBProfiles.Remove(matchedProfile);
                        MDP.DBProfiles.Add(NewProfile);
                    }
                }
                else
                {
                    if (!NewProfileFlag)
                    {
                        MDP.DBProfiles.Remove(OldProfile);
                    }
                    MDP.DBProfiles.Add(NewProfile);
                }

                // Setting DialogResult lets a caller that showed this form modally read OK after
                // Close.
                DialogResult = DialogResult.OK;
                if (embeddedMode)
                {
                    ProfileSaved?.Invoke(this, EventArgs.Empty);
                    // Reloading with isNew false makes the next Save an edit of the profile just
                    // stored, and LoadProfile gives the form a fresh NewProfile so that later
                    // edits do not change the instance now in the list.
                    LoadProfile(NewProfile, false, NewProfile.Name);
                }
                else
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// In embedded mode Cancel loads an empty new profile but keeps the typed name, so only the
        /// name survives the clear.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            if (embeddedMode)
            {
                LoadProfile(new DBProfile(), true, TextBoxName.Text);
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Returns false only if CheckName rejects the name. Database always takes the box text,
        /// while LocalDatabasePath gets it only for SQLite and is emptied otherwise; the type combo
        /// boxes are not saved.
        /// </summary>
        private bool GetNewProfile()
        {
            if (CheckName())
            {
                NewProfile.Name = TextBoxName.Text;
                NewProfile.Type_CSV_XLS = RadioButtonCSV_XLS.Checked;
                NewProfile.Type_MySQL = RadioButtonMySQL.Checked;
                NewProfile.Type_MSSQL = RadioButtonMSSQL.Checked;
                NewProfile.Type_LocalSQLite = RadioButtonLocalSQLite.Checked;
                NewProfile.Server = TextBoxServer.Text;
                NewProfile.Port = TextBoxPort.Text;
                NewProfile.Database = TextBoxDatabase.Text;
                NewProfile.LocalDatabasePath = RadioButtonLocalSQLite.Checked ? TextBoxDatabase.Text : "";
                NewProfile.Username = TextBoxUsername.Text;
                NewProfile.Password = TextBoxPassword.Text;

                NewProfile.Table = TextBoxTableName.Text;
                NewProfile.ColumnName_ItemNumber = TextBoxItemNumber.Text;
                NewProfile.ColumnName_VendorNumber = TextBoxVendorNumber.Text;
                NewProfile.ColumnName_VendorSKU = TextBoxVendorSKU.Text;
                NewProfile.ColumnName_Description = TextBoxDescription.Text;
                NewProfile.ColumnName_ListPrice = TextBoxListPrice.Text;
                NewProfile.ColumnName_TargetPrice = TextBoxTargetPrice.Text;
                NewProfile.ColumnName_Selection_Condition = TextBoxSelectOn.Text;

                return true;
            }

            return false;
        }

        private bool CheckName()
        {
            // Trimming here also updates the box, so the trimmed name is what gets saved and
            // compared for clashes.
            TextBoxName.Text = TextBoxName.Text.Trim();
            return true;
        }

        /// <summary>
        /// Shared by all four type radio buttons, so both the unchecked and the newly checked
        /// button run this.
        /// </summary>
        private void RadioButtonDB_CheckedChanged(object sender, EventArgs e)
        {
            SetFieldsEnabled();
        }

        /// <summary>
        /// Labels are reset first so that leaving SQLite restores the server and database captions.
        /// CSV/XLS and MSSQL disable every field; SQLite enables only the file box, table and
        /// column names, Browse and Test; MySQL enables all text fields and Test. The type combo
        /// boxes are disabled in every branch. The checks are separate ifs, and since the buttons
        /// share one group box at most one branch runs.
        /// </summary>
        private void SetFieldsEnabled()
        {
            labelServer.Text = "Server URL";
            labelDatabase.Text = "Database";

            if (RadioButtonCSV_XLS.Checked || RadioButtonMSSQL.Checked)
            {
                TextBoxServer.Enabled = false;
                TextBoxPort.Enabled = false;
                TextBoxDatabase.Enabled = false;
                TextBoxUsername.Enabled = false;
                TextBoxPassword.Enabled = false;

                TextBoxTableName.Enabled = false;
                TextBoxItemNumber.Enabled = false;
                TextBoxVendorNumber.Enabled = false;
                TextBoxVendorSKU.Enabled = false;
                TextBoxDescription.Enabled = false;
                TextBoxListPrice.Enabled = false;
                TextBoxTargetPrice.Enabled = false;
                TextBoxSelectOn.Enabled = false;

                ComboBoxItemNumber.Enabled = false;
                ComboBoxVendorNumber.Enabled = false;
                ComboBoxVendorSKU.Enabled = false;
                ComboBoxDescription.Enabled = false;
                ComboBoxListPrice.Enabled = false;
                ComboBoxTargetPrice.Enabled = false;
                ComboBoxSelectOn.Enabled = false;

                ButtonBrowseDatabase.Enabled = false;
                ButtonTestConnection.Enabled = false;
            }

            if (RadioButtonLocalSQLite.Checked)
            {
                labelServer.Text = "Server";
                labelDatabase.Text = "DB File";
                // Fills blanks before the fields are enabled, so choosing SQLite on an empty
                // profile shows a full set of default names at once.
                ApplyLocalSQLiteDefaults();

                TextBoxServer.Enabled = false;
                TextBoxPort.Enabled = false;
                TextBoxDatabase.Enabled = true;
                TextBoxUsername.Enabled = false;
                TextBoxPassword.Enabled = false;

                TextBoxTableName.Enabled = true;
                TextBoxItemNumber.Enabled = true;
                TextBoxVendorNumber.Enabled = true;
                TextBoxVendorSKU.Enabled = true;
                TextBoxDescription.Enabled = true;
                TextBoxListPrice.Enabled = true;
                TextBoxTargetPrice.Enabled = true;
                TextBoxSelectOn.Enabled = true;

                ComboBoxItemNumber.Enabled = false;
                ComboBoxVendorNumber.Enabled = false;
                ComboBoxVendorSKU.Enabled = false;
                ComboBoxDescription.Enabled = false;
                ComboBoxListPrice.Enabled = false;
                ComboBoxTargetPrice.Enabled = false;
                ComboBoxSelectOn.Enabled = false;

                ButtonBrowseDatabase.Enabled = true;
                ButtonTestConnection.Enabled = true;
            }

            if (RadioButtonMySQL.Checked)
            {
                TextBoxServer.Enabled = true;
                TextBoxPort.Enabled = true;
                TextBoxDatabase.Enabled = true;
                TextBoxUsername.Enabled = true;
                TextBoxPassword.Enabled = true;

                TextBoxTableName.Enabled = true;
                TextBoxItemNumber.Enabled = true;
                TextBoxVendorNumber.Enabled = true;
                TextBoxVendorSKU.Enabled = true;
                TextBoxDescription.Enabled = true;
                TextBoxListPrice.Enabled = true;
                TextBoxTargetPrice.Enabled = true;
                TextBoxSelectOn.Enabled = true;

                ComboBoxItemNumber.Enabled = false;
                ComboBoxVendorNumber.Enabled = false;
                ComboBoxVendorSKU.Enabled = false;
                ComboBoxDescription.Enabled = false;
                ComboBoxListPrice.Enabled = false;
                ComboBoxTargetPrice.Enabled = false;
                ComboBoxSelectOn.Enabled = false;

                ButtonBrowseDatabase.Enabled = false;
                ButtonTestConnection.Enabled = true;
            }
        }

        /// <summary>
        /// Fills only blank boxes, so values the user typed are never overwritten; the Select On
        /// column has no default and stays as entered.
        /// </summary>
        private void ApplyLocalSQLiteDefaults()
        {
            if (string.IsNullOrWhiteSpace(TextBoxDatabase.Text))
            {
                TextBoxDatabase.Text = Path.Combine(MDIParent1.GetSharedDatabaseFolder(), "quarilix_local.db");
            }

            if (string.IsNullOrWhiteSpace(TextBoxTableName.Text))
            {
                TextBoxTableName.Text = "quarilix_data";
            }

            if (string.IsNullOrWhiteSpace(TextBoxItemNumber.Text))
            {
                TextBoxItemNumber.Text = "ItemNumber";
            }

            if (string.IsNullOrWhiteSpace(TextBoxVendorNumber.Text))
            {
                TextBoxVendorNumber.Text = "VendorNumber";
            }

            if (string.IsNullOrWhiteSpace(TextBoxVendorSKU.Text))
            {
                TextBoxVendorSKU.Text = "VendorSKU";
            }

            if (string.IsNullOrWhiteSpace(TextBoxDescription.Text))
            {
                TextBoxDescription.Text = "Description";
            }

            if (string.IsNullOrWhiteSpace(TextBoxListPrice.Text))
            {
                TextBoxListPrice.Text = "ListPrice";
            }

            if (string.IsNullOrWhiteSpace(TextBoxTargetPrice.Text))
            {
                TextBoxTargetPrice.Text = "TargetPrice";
            }
        }

        private void ButtonBrowseDatabase_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "SQLite database (*.db;*.sqlite;*.sqlite3)|*.db;*.sqlite;*.sqlite3|All files (*.*)|*.*";
                dlg.Title = "Select Local SQLite Database";
                dlg.InitialDirectory = Directory.Exists(MDIParent1.GetSharedDatabaseFolder())
                    ? MDIParent1.GetSharedDatabaseFolder()
                    : AppDomain.CurrentDomain.BaseDirectory;
                // Lets the user name a file that does not exist yet; the SQLite test then creates
                // it.
                dlg.CheckFileExists = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    TextBoxDatabase.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Each branch builds its connection from the text in the boxes as they stand, not from a
        /// saved profile, so unsaved edits can be tested.
        /// </summary>
        private void ButtonTestConnection_Click(object sender, EventArgs e)
        {
            if (RadioButtonCSV_XLS.Checked)
            {
                QUARILIXMessageDialog.Show("CSV/XLS connections are not implemented.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
            else if (RadioButtonMySQL.Checked)
            {
                MySqlConnectionStringBuilder MySQLSettings = new MySqlConnectionStringBuilder();
                MySQLSettings.Server = TextBoxServer.Text;
                // An empty or non-numeric port shows the failure dialog instead of connecting.
                if (!uint.TryParse(TextBoxPort.Text, out uint port))
                {
                    QUARILIXMessageDialog.Show("Connection Failed: The port must be a number.", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                    return;
                }
                MySQLSettings.Port = port;
                MySQLSettings.UserID = TextBoxUsername.Text;
                MySQLSettings.Password = TextBoxPassword.Text;
                MySQLSettings.Database = TextBoxDatabase.Text;

                // Lets the driver accept all-zero dates rather than failing on them.
                MySQLSettings.AllowZeroDateTime = true;

                using (MySqlConnection conn = new MySqlConnection(MySQLSettings.ToString()))
                {
                    try
                    {
                        conn.Open();
                        QUARILIXMessageDialog.Show("Connection Successful", "Database", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                    }
                    catch (Exception exc)
                    {
                        // The message includes the whole exception text, stack trace included,
                        // where the SQLite branch shows only its Message.
                        QUARILIXMessageDialog.Show(string.Format("Connection Failed: Unable to connect to the database. {0}", exc), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                    }
                }
            }
            else if (RadioButtonLocalSQLite.Checked)
            {
                // Ensures a blank file box gets the default path before it is opened.
                ApplyLocalSQLiteDefaults();
                try
                {
                    string dbPath = MDIParent1.GetSQLiteDatabasePath(TextBoxDatabase.Text);
                    string dbDir = Path.GetDirectoryName(dbPath);
                    if (!string.IsNullOrWhiteSpace(dbDir))
                    {
                        // Opening fails if the folder is missing, so it is created first; a bare
                        // file name has no folder part and skips this step.
                        Directory.CreateDirectory(dbDir);
                    }

                    using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;"))
                    {
                        // SQLite creates the file when it does not exist, so a successful test
                        // also creates an empty database; the using block closes it at once.
                        conn.Open();
                    }

                    // Writes the resolved path back so a following Save stores the path that was
                    // actually opened.
                    TextBoxDatabase.Text = dbPath;
                    QUARILIXMessageDialog.Show("Local SQLite database opened successfully.",
                        "Database", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                }
                catch (Exception exc)
                {
                    QUARILIXMessageDialog.Show("Connection Failed: Unable to open the SQLite database. " + exc.Message,
                        "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                }
            }
            else if (RadioButtonMSSQL.Checked)
            {
                QUARILIXMessageDialog.Show("MSSQL connections are not implemented.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
        }

        private void DBProfileView_MouseDown(object sender, MouseEventArgs e)
        {
            lastClick = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Moves the form by how far the pointer has moved from the grab point. Pressing at (100,
        /// 10) and moving to (130, 15) shifts the form 30 right and 5 down; the bar moves with the
        /// form, so later events are still measured against the same grab point and lastClick need
        /// not change.
        /// </summary>
        private void DBProfileView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Left += e.X - lastClick.X;
                Top += e.Y - lastClick.Y;
            }
        }

        private void MoveBar_MouseDown(object sender, MouseEventArgs e)
        {
            DBProfileView_MouseDown(sender, e);
        }

        private void MoveBar_MouseMove(object sender, MouseEventArgs e)
        {
            DBProfileView_MouseMove(sender, e);
        }

        /// <summary>
        /// The close button cancels like Cancel does in dialog mode.
        /// </summary>
        private void ButtonCloseMain_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
