/*
 * Edits one database profile and writes it into the parent window's profile list. Load copies
 * OldProfile into the controls. Changing the type radio buttons calls SetFieldsEnabled, which
 * turns fields on or off and, for local SQLite, fills blank names and the file path. Save runs
 * GetNewProfile to copy the controls into NewProfile, then adds or replaces it in MDP.DBProfiles,
 * makes it active and calls UpdateConfiguration. LayoutProfileEditor sizes the controls from the
 * client size when the form is built and on every resize, and the black top bar drags the
 * borderless window.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrabeTec
{
    public partial class DBProfileView : Form
    {
        /// <summary>
        /// Parent window whose DBProfiles list, DBActive profile and UpdateConfiguration are used
        /// when saving.
        /// </summary>
        private readonly MDIParent MDP;
        /// <summary>
        /// Read by the Load handler, so the caller must set it before the form is shown; otherwise
        /// the empty default profile is displayed.
        /// </summary>
        public DBProfile OldProfile = new DBProfile();
        /// <summary>
        /// Filled from the controls by GetNewProfile and stored into the parent's list as the same
        /// object, not a copy.
        /// </summary>
        public DBProfile NewProfile = new DBProfile();
        /// <summary>
        /// Name the profile had when editing began; on save, entries with exactly this name are
        /// removed. The match is case-sensitive.
        /// </summary>
        public string InitialName = "";
        /// <summary>
        /// True when creating a profile, false when editing. This decides whether a name clash asks
        /// before replacing and whether InitialName is removed first.
        /// </summary>
        public bool NewProfileFlag = false;

        /// <summary>
        /// Theme and accent line are applied after InitializeComponent because they work on
        /// controls that must already exist. The Resize hook keeps the layout in step with the
        /// window size.
        /// </summary>
        public DBProfileView(MDIParent m)
        {
            MDP = m;
            InitializeComponent();
            QUARILIXTheme.ApplyTheme(this);
            QUARILIXTheme.AddTopAccentLine(MoveBar, 2);
            ClientSize = new Size(760, 760);
            MinimumSize = new Size(760, 760);
            Resize += (s, e) => { LayoutProfileEditor(); };
            LayoutProfileEditor();
        }

        /// <summary>
        /// Checks CSV/XLS, then LocalSQLite, then MySQL, and returns the first checked one. It
        /// returns an empty string when none is checked.
        /// </summary>
        public string GetSelectedDatabaseType()
        {
            if (RadioButtonCSV_XLS.Checked) return "CSV_XLS";
            if (RadioButtonLocalSQLite.Checked) return "LocalSQLite";
            if (RadioButtonMySQL.Checked) return "MySQL";
            return string.Empty;
        }

        /// <summary>
        /// Order matters here. The name is set first because the default SQLite path is built from
        /// it. Setting the radio buttons raises CheckedChanged, which runs SetFieldsEnabled and may
        /// fill defaults before the column boxes are loaded.
        /// </summary>
        private void DBProfileView_Load(object sender, EventArgs e)
        {
            TextBoxName.Text = OldProfile.Name;
            RadioButtonCSV_XLS.Checked = OldProfile.Type_CSV_XLS;
            RadioButtonLocalSQLite.Checked = OldProfile.Type_LocalSQLite;
            RadioButtonMySQL.Checked = OldProfile.Type_MySQL;
            TextBoxServer.Text = OldProfile.Server;
            TextBoxPort.Text = OldProfile.Port;
            // For SQLite, a stored LocalDatabasePath is preferred over Database, and either one is
            // mapped into the shared local folder.
            TextBoxDatabase.Text = OldProfile.Type_LocalSQLite
                ? GetSharedLocalDatabasePath(!string.IsNullOrWhiteSpace(OldProfile.LocalDatabasePath) ? OldProfile.LocalDatabasePath : OldProfile.Database)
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
            TextBoxQuantity.Text = OldProfile.ColumnName_Quantity;
            TextBoxAddedOn.Text = OldProfile.ColumnName_AddedOn;
            TextBoxShowDate.Text = OldProfile.ColumnName_ShowDate;
            if (RadioButtonLocalSQLite.Checked && string.IsNullOrWhiteSpace(TextBoxDatabase.Text))
                TextBoxDatabase.Text = GetDefaultLocalDatabasePath();
            if (RadioButtonLocalSQLite.Checked)
                ApplyLocalSQLiteDefaults();
            SetFieldsEnabled();
            LayoutProfileEditor();
        }

        /// <summary>
        /// Nothing is changed when GetNewProfile fails. Declining the duplicate prompt returns
        /// before the active profile and configuration are touched.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (GetNewProfile())
            {
                bool nameExists = false;
                DBProfile p = new DBProfile();
                // An edited profile is saved in place of the one it was opened with, so a rename
                // leaves no copy under the old name.
                if (!NewProfileFlag) MDP.DBProfiles.RemoveAll(profile => profile.Name == InitialName);
                // Names are compared case-insensitively, so "Shop" and "SHOP" clash. If several
                // entries match, p ends up as the last one.
                foreach (DBProfile profile in MDP.DBProfiles)
                {
                    if (NewProfile.Name.ToLower() == profile.Name.ToLower())
                    {
                        nameExists = true;
                        p = profile;
                    }
                }

                if (nameExists)
                {
                    // A new profile with a clashing name replaces the old entry only if the user
                    // confirms. An edited profile renamed onto another profile's name replaces it
                    // without asking, because the entry under InitialName was already removed.
                    if (NewProfileFlag)
                    {
                        if (QUARILIXMessageDialog.Show("DataBase name " + NewProfile.Name + " exists. Replace?", "Duplicate Name", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            MDP.DBProfiles.Remove(p);
                            MDP.DBProfiles.Add(NewProfile);
                        }
                        else return;
                    }
                    else
                    {
                        MDP.DBProfiles.Remove(p);
                        MDP.DBProfiles.Add(NewProfile);
                    }
                }
                else MDP.DBProfiles.Add(NewProfile);
            }
            else return;

            // The saved profile becomes the active one before the configuration is written.
            MDP.DBActive = NewProfile;
            MDP.UpdateConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Copies every control into NewProfile and returns true. It returns false only when
        /// CheckName rejects the name.
        /// </summary>
        private bool GetNewProfile()
        {
            if (CheckName())
            {
                NewProfile.Name = TextBoxName.Text;
                NewProfile.Type_CSV_XLS = RadioButtonCSV_XLS.Checked;
                NewProfile.Type_LocalSQLite = RadioButtonLocalSQLite.Checked;
                NewProfile.Type_MySQL = RadioButtonMySQL.Checked;
                // Runs before the fields are copied, so blank SQLite table and column names are
                // saved as their defaults.
                if (NewProfile.Type_LocalSQLite)
                    ApplyLocalSQLiteDefaults();
                NewProfile.Server = TextBoxServer.Text;
                NewProfile.Port = TextBoxPort.Text;
                // For SQLite, the typed path is mapped into the shared folder, which may copy the
                // file there. For the other types it is stored as typed.
                NewProfile.Database = RadioButtonLocalSQLite.Checked
                    ? GetSharedLocalDatabasePath(TextBoxDatabase.Text)
                    : TextBoxDatabase.Text;
                // Only SQLite updates LocalDatabasePath. Other types keep whatever value
                // NewProfile already held.
                NewProfile.LocalDatabasePath = RadioButtonLocalSQLite.Checked ? NewProfile.Database : NewProfile.LocalDatabasePath;
                NewProfile.Username = TextBoxUsername.Text;
                NewProfile.Password = TextBoxPassword.Text;
                NewProfile.Table = TextBoxTableName.Text;
                NewProfile.ColumnName_ItemNumber = TextBoxItemNumber.Text;
                NewProfile.ColumnName_VendorNumber = TextBoxVendorNumber.Text;
                NewProfile.ColumnName_VendorSKU = TextBoxVendorSKU.Text;
                NewProfile.ColumnName_Description = TextBoxDescription.Text;
                NewProfile.ColumnName_ListPrice = TextBoxListPrice.Text;
                NewProfile.ColumnName_TargetPrice = TextBoxTargetPrice.Text;
                NewProfile.ColumnName_Quantity = TextBoxQuantity.Text;
                NewProfile.ColumnName_AddedOn = TextBoxAddedOn.Text;
                NewProfile.ColumnName_ShowDate = TextBoxShowDate.Text;
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Trims the name in the text box itself, so the trimmed value is both shown and saved,
        /// then returns true.
        /// </summary>
        private bool CheckName()
        {
            TextBoxName.Text = TextBoxName.Text.Trim();
            return true;
        }


        /// <summary>
        /// Shared by all three type buttons.
        /// </summary>
        private void RadioButtonDB_CheckedChanged(object sender, EventArgs e) { SetFieldsEnabled(); }
        /// <summary>
        /// The three checks are separate ifs, not else-ifs, so each checked type applies its own
        /// settings. When none is checked, no control changes.
        /// </summary>
        private void SetFieldsEnabled()
        {
            // CSV/XLS disables the connection fields, the column-type combos and the test button.
            // Of the column boxes, only the Quantity text box stays enabled.
            if (RadioButtonCSV_XLS.Checked)
            {
                labelDatabase.Text = "Database";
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
                TextBoxQuantity.Enabled = true;
                TextBoxAddedOn.Enabled = false;
                TextBoxShowDate.Enabled = false;
                ComboBoxItemNumber.Enabled = false;
                ComboBoxVendorNumber.Enabled = false;
                ComboBoxVendorSKU.Enabled = false;
                ComboBoxDescription.Enabled = false;
                ComboBoxListPrice.Enabled = false;
                ComboBoxTargetPrice.Enabled = false;
                ComboBoxQuantity.Enabled = false;
                ComboBoxAddedOn.Enabled = false;
                ComboBoxShowDate.Enabled = false;
                ButtonTestConnection.Enabled = false;
            }
            // Local SQLite relabels the path field and fills a default file path and names. It
            // enables the path, table and column-name boxes but keeps the type combos and the test
            // button disabled.
            if (RadioButtonLocalSQLite.Checked)
            {
                labelDatabase.Text = "Local DB File";
                if (string.IsNullOrWhiteSpace(TextBoxDatabase.Text)) TextBoxDatabase.Text = GetDefaultLocalDatabasePath();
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
                TextBoxQuantity.Enabled = true;
                TextBoxAddedOn.Enabled = true;
                TextBoxShowDate.Enabled = true;
                ComboBoxItemNumber.Enabled = false;
                ComboBoxVendorNumber.Enabled = false;
                ComboBoxVendorSKU.Enabled = false;
                ComboBoxDescription.Enabled = false;
                ComboBoxListPrice.Enabled = false;
                ComboBoxTargetPrice.Enabled = false;
                ComboBoxQuantity.Enabled = false;
                ComboBoxAddedOn.Enabled = false;
                ComboBoxShowDate.Enabled = false;
                ButtonTestConnection.Enabled = false;

            }
            // MySQL enables every connection field, column box, type combo and the test button.
            if (RadioButtonMySQL.Checked)
            {
                labelDatabase.Text = "Database";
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
                TextBoxQuantity.Enabled = true;
                TextBoxAddedOn.Enabled = true;
                TextBoxShowDate.Enabled = true;
                ComboBoxItemNumber.Enabled = true;
                ComboBoxVendorNumber.Enabled = true;
                ComboBoxVendorSKU.Enabled = true;
                ComboBoxDescription.Enabled = true;
                ComboBoxListPrice.Enabled = true;
                ComboBoxTargetPrice.Enabled = true;
                ComboBoxQuantity.Enabled = true;
                ComboBoxAddedOn.Enabled = true;
                ComboBoxShowDate.Enabled = true;
                ButtonTestConnection.Enabled = true;
            }

        }

        /// <summary>
        /// Positions controls from the current ClientSize. The constructor calls it, Resize calls
        /// it and Load calls it. Widths grow with the window, while vertical positions are fixed.
        /// </summary>
        private void LayoutProfileEditor()
        {
            // Skips layout when the group boxes have not been created yet.
            if (groupBoxConnection == null || groupBoxTableInfo == null)
                return;

            // Group width is the client width minus 32-pixel margins on each side, and never less
            // than 640. For example, 760 gives 696.
            int contentWidth = Math.Max(640, ClientSize.Width - 64);
            MoveBar.Height = 40;
            // Keeps the close button 12 pixels from the right edge; at width 760, x = 760 - 20 -
            // 12 = 728.
            ButtonCloseMain.Location = new Point(ClientSize.Width - ButtonCloseMain.Width - 12, 10);

            labelName.Location = new Point(48, 57);
            TextBoxName.Location = new Point(96, 53);
            TextBoxName.Size = new Size(300, 20);
            groupBoxType.Location = new Point(32, 88);
            groupBoxType.Size = new Size(336, 52);
            RadioButtonCSV_XLS.Location = new Point(12, 19);
            RadioButtonLocalSQLite.Location = new Point(88, 19);
            RadioButtonMySQL.Location = new Point(194, 19);

            groupBoxConnection.Location = new Point(32, 152);
            groupBoxConnection.Size = new Size(contentWidth, 178);
            // Server and Database text boxes fill the group width after the 130-pixel label column
            // and a 16-pixel right margin.
            LayoutProfileField(labelServer, TextBoxServer, 24, groupBoxConnection.ClientSize.Width - 130 - 16);
            LayoutProfileField(labelPort, TextBoxPort, 54, 92);
            LayoutProfileField(labelDatabase, TextBoxDatabase, 84, groupBoxConnection.ClientSize.Width - 130 - 16);
            LayoutProfileField(labelUsername, TextBoxUsername, 114, 360);
            LayoutProfileField(labelPassword, TextBoxPassword, 144, 360);
            // The test button stays 150 pixels in from the group's right edge, on the same row as
            // Password.
            ButtonTestConnection.Location = new Point(groupBoxConnection.ClientSize.Width - 150, 142);
            ButtonTestConnection.Size = new Size(134, 24);

            groupBoxTableInfo.Location = new Point(32, 344);
            groupBoxTableInfo.Size = new Size(contentWidth, 352);
            labelTableName.Location = new Point(18, 28);
            TextBoxTableName.Location = new Point(130, 24);
            TextBoxTableName.Size = new Size(390, 20);
            groupBoxColumnNames.Location = new Point(16, 62);
            groupBoxColumnNames.Size = new Size(groupBoxTableInfo.ClientSize.Width - 32, 284);

            // Text boxes get the width left after the label column (130) and room for the type
            // combo (132), and never less than 280. For a 664-wide column group: textWidth = 402,
            // typeLeft = 130 + 402 + 12 = 544, typeWidth = min(116, 664 - 544 - 16) = 104.
            int textWidth = Math.Max(280, groupBoxColumnNames.ClientSize.Width - 130 - 132);
            int typeLeft = 130 + textWidth + 12;
            int typeWidth = Math.Min(116, groupBoxColumnNames.ClientSize.Width - typeLeft - 16);
            LayoutColumnRow(labelItemNumber, TextBoxItemNumber, ComboBoxItemNumber, 24, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelVendorNumber, TextBoxVendorNumber, ComboBoxVendorNumber, 52, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelVendorSKU, TextBoxVendorSKU, ComboBoxVendorSKU, 80, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelDescription, TextBoxDescription, ComboBoxDescription, 108, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelListPrice, TextBoxListPrice, ComboBoxListPrice, 136, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelTargetPrice, TextBoxTargetPrice, ComboBoxTargetPrice, 164, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(label2, TextBoxQuantity, ComboBoxQuantity, 192, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(labelSelectOn, TextBoxAddedOn, ComboBoxAddedOn, 220, 104, textWidth, typeLeft, typeWidth);
            LayoutColumnRow(label1, TextBoxShowDate, ComboBoxShowDate, 248, 104, textWidth, typeLeft, typeWidth);

            ButtonCancel.Size = new Size(92, 28);
            ButtonSave.Size = new Size(92, 28);
            // Cancel is right-aligned 32 pixels from the edge and 18 pixels below the table group.
            // At 760 this gives x = 636 and y = 344 + 352 + 18 = 714. Save sits 10 pixels to its
            // left, at 534.
            ButtonCancel.Location = new Point(ClientSize.Width - 32 - ButtonCancel.Width, groupBoxTableInfo.Bottom + 18);
            ButtonSave.Location = new Point(ButtonCancel.Left - ButtonSave.Width - 10, ButtonCancel.Top);
        }

        /// <summary>
        /// Places one label and text box row in the connection group. The label is shifted 4 pixels
        /// down to line up with the box, and the box is never narrower than 80.
        /// </summary>
        private void LayoutProfileField(Label label, TextBox textBox, int y, int width)
        {
            label.Location = new Point(18, y + 4);
            label.Size = new Size(104, 18);
            label.TextAlign = ContentAlignment.MiddleRight;
            textBox.Location = new Point(130, y);
            textBox.Size = new Size(Math.Max(80, width), 20);
        }

        /// <summary>
        /// Places one column row: the label at x = 16, 3 pixels down; the text box at x = 130; and
        /// the type combo one pixel higher at typeLeft. The combo is at least 86 wide even when
        /// typeWidth is smaller.
        /// </summary>
        private void LayoutColumnRow(Label label, TextBox textBox, ComboBox comboBox, int y, int labelWidth, int textWidth, int typeLeft, int typeWidth)
        {
            label.Location = new Point(16, y + 3);
            label.Size = new Size(labelWidth, 18);
            label.TextAlign = ContentAlignment.MiddleRight;
            textBox.Location = new Point(130, y);
            textBox.Size = new Size(textWidth, 20);
            comboBox.Location = new Point(typeLeft, y - 1);
            comboBox.Size = new Size(Math.Max(86, typeWidth), 21);
        }

        /// <summary>
        /// Makes the SQLite fields usable. A blank path gets the default file, and any other path
        /// is mapped into the shared folder, which may copy the file. Only blank table and column
        /// names are filled, so user entries are kept.
        /// </summary>
        private void ApplyLocalSQLiteDefaults()
        {
            if (string.IsNullOrWhiteSpace(TextBoxDatabase.Text))
                TextBoxDatabase.Text = GetDefaultLocalDatabasePath();
            else
                TextBoxDatabase.Text = GetSharedLocalDatabasePath(TextBoxDatabase.Text);
            if (string.IsNullOrWhiteSpace(TextBoxTableName.Text)) TextBoxTableName.Text = "quarilix_data";
            if (string.IsNullOrWhiteSpace(TextBoxItemNumber.Text)) TextBoxItemNumber.Text = "ItemNumber";
            if (string.IsNullOrWhiteSpace(TextBoxVendorNumber.Text)) TextBoxVendorNumber.Text = "VendorNumber";
            if (string.IsNullOrWhiteSpace(TextBoxVendorSKU.Text)) TextBoxVendorSKU.Text = "VendorSKU";
            if (string.IsNullOrWhiteSpace(TextBoxDescription.Text)) TextBoxDescription.Text = "Description";
            if (string.IsNullOrWhiteSpace(TextBoxListPrice.Text)) TextBoxListPrice.Text = "ListPrice";
            if (string.IsNullOrWhiteSpace(TextBoxTargetPrice.Text)) TextBoxTargetPrice.Text = "TargetPrice";
            if (string.IsNullOrWhiteSpace(TextBoxQuantity.Text)) TextBoxQuantity.Text = "Quantity";
            if (string.IsNullOrWhiteSpace(TextBoxAddedOn.Text)) TextBoxAddedOn.Text = "AddedOn";
            if (string.IsNullOrWhiteSpace(TextBoxShowDate.Text)) TextBoxShowDate.Text = "ShowDate";
        }

        /// <summary>
        /// Builds "&lt;shared&gt;\&lt;name&gt;.db" from the profile name. Invalid file-name
        /// characters and spaces become '_', so "My Shop:1" gives "My_Shop_1.db". A blank name
        /// gives "quarilix_local.db".
        /// </summary>
        private string GetDefaultLocalDatabasePath()
        {
            string safeName = string.IsNullOrWhiteSpace(TextBoxName.Text) ? "quarilix_local" : TextBoxName.Text.Trim();
            foreach (char c in Path.GetInvalidFileNameChars())
                safeName = safeName.Replace(c, '_');
            // Spaces are not invalid in file names, so they are replaced separately.
            safeName = safeName.Replace(' ', '_');
            return Path.Combine(MDIParent.GetLocalDatabaseFolder(), safeName + ".db");
        }

        /// <summary>
        /// Turns any entered path into one under the shared local database folder. A blank path
        /// gives the default file. Environment variables are expanded first. A relative path such
        /// as "data.db" becomes "&lt;shared&gt;\data.db".
        /// </summary>
        private string GetSharedLocalDatabasePath(string databasePath)
        {
            if (string.IsNullOrWhiteSpace(databasePath))
                return GetDefaultLocalDatabasePath();

            string expandedPath = Environment.ExpandEnvironmentVariables(databasePath.Trim());
            if (!Path.IsPathRooted(expandedPath))
                return Path.Combine(MDIParent.GetLocalDatabaseFolder(), expandedPath);

            string sharedFolder = MDIParent.GetLocalDatabaseFolder();
            string directory = Path.GetDirectoryName(expandedPath);
            // Folders are compared as full paths, without trailing separators and ignoring case.
            // This way "C:\Db\" and "c:\db" count as the same folder.
            if (!string.IsNullOrWhiteSpace(directory) &&
                !string.Equals(
                    Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                    Path.GetFullPath(sharedFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                    StringComparison.OrdinalIgnoreCase))
            {
                // A file in another folder is redirected to a file of the same name in the shared
                // folder.
                string sharedPath = Path.Combine(sharedFolder, Path.GetFileName(expandedPath));
                try
                {
                    // Copies only when the source exists and the target does not, so an existing
                    // shared file is never overwritten. Any copy error is ignored and the shared
                    // path is still returned.
                    if (File.Exists(expandedPath) && !File.Exists(sharedPath))
                        File.Copy(expandedPath, sharedPath);
                }
                catch
                {
                }
                return sharedPath;
            }

            // The path is already inside the shared folder, or it has no directory part, so it is
            // kept as expanded.
            return expandedPath;
        }

        /// <summary>
        /// Tests the connection for the checked type and reports the result in a dialog. For
        /// CSV/XLS it only shows a notice.
        /// </summary>
        private void ButtonTestConnection_Click(object sender, EventArgs e)
        {
            if (RadioButtonCSV_XLS.Checked)
            {
                QUARILIXMessageDialog.Show("CSV/XLS connections are not implemented.", "Information", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            if (RadioButtonLocalSQLite.Checked)
            {
                // The normalized path is written back to the box, so the tested path is the one
                // that will be saved.
                string dbPath = GetSharedLocalDatabasePath(TextBoxDatabase.Text);
                TextBoxDatabase.Text = dbPath;
                if (string.IsNullOrWhiteSpace(dbPath))
                {
                    QUARILIXMessageDialog.Show("Enter a local SQLite database file path.", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                    return;
                }
                try
                {
                    string directory = Path.GetDirectoryName(dbPath);
                    // Creates the file's folder so the open can work for a folder that does not
                    // exist yet. A path with no directory part falls back to the application
                    // folder.
                    Directory.CreateDirectory(directory ?? AppDomain.CurrentDomain.BaseDirectory);
                    using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;"))
                    {
                        conn.Open();
                        QUARILIXMessageDialog.Show("Local SQLite database is available.", "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                    }
                }
                catch (Exception x)
                {
                    QUARILIXMessageDialog.Show("Local SQLite database failed: " + x.Message, "Local Database", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                }
            }
            else if (RadioButtonMySQL.Checked)
            {
                // An empty or non-numeric port shows the failure dialog instead of connecting.
                if (!uint.TryParse(TextBoxPort.Text, out uint port))
                {
                    QUARILIXMessageDialog.Show("Connection Failed: The port must be a number.", "Database Error: ");
                    return;
                }
                // The builder assembles the connection string from the fields, and
                // AllowZeroDateTime is switched on.
                MySql.Data.MySqlClient.MySqlConnectionStringBuilder cs = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder
                {
                    Server = TextBoxServer.Text,
                    Port = port,
                    UserID = TextBoxUsername.Text,
                    Password = TextBoxPassword.Text,
                    Database = TextBoxDatabase.Text,
                    AllowZeroDateTime = true
                };
                // The using block disposes the test connection whether the open succeeds or fails.
                using (MySql.Data.MySqlClient.MySqlConnection testConnection = new MySql.Data.MySqlClient.MySqlConnection(cs.ToString()))
                {
                    try
                    {
                        testConnection.Open();
                        QUARILIXMessageDialog.Show("Connection Successful", "Database");
                    }
                    catch (Exception x)
                    {
                        // The failure text includes the whole exception, not just its message.
                        QUARILIXMessageDialog.Show(string.Format("Connection Failed: Unable to connect to the database. {0}", x), "Database Error: ");
                    }
                }
            }
        }

        #region Move dialog window
        /// <summary>
        /// Mouse position inside the pressed control at button-down, used as the drag anchor.
        /// </summary>
        private Point lastClick;
        private void DBProfileView_MouseDown(object sender, MouseEventArgs e) { lastClick = new Point(e.X, e.Y); }
        /// <summary>
        /// While the left button is held, the form moves by the cursor's offset from the anchor.
        /// For example, pressing at (100,20) and moving to (105,18) shifts the form 5 right and 2
        /// up. The bar moves with the form, so the anchor stays valid.
        /// </summary>
        private void DBProfileView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Left += (e.X - lastClick.X);
                Top += (e.Y - lastClick.Y);
            }
        }
        /// <summary>
        /// The top bar forwards its mouse events to the form's drag handlers, so it acts as the
        /// title bar of the borderless window.
        /// </summary>
        private void MoveBar_MouseDown(object sender, MouseEventArgs e) { DBProfileView_MouseDown(sender, e); }
        private void MoveBar_MouseMove(object sender, MouseEventArgs e) { DBProfileView_MouseMove(sender, e); }
        /// <summary>
        /// Closes the form without setting a DialogResult.
        /// </summary>
        private void ButtonCloseMain_Click_1(object sender, EventArgs e) { Close(); }
        #endregion
    }
}
