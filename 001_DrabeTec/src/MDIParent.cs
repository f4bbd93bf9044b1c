/*
 * Runs the main inventory window. Item rows are read from and written to the active database
 * profile, either a MySQL server or a local SQLite file. They are shown in two owner-drawn lists,
 * the full inventory and the rows for one show date, and edited through the item panel on the
 * left. Every database method opens its own connection through GetDatabaseConnection, creates the
 * SQLite table first through EnsureLocalSQLiteSchema, and takes table and column names from
 * DBActive, so changing the active profile redirects every query. Profiles come from a JSON file
 * and from the config file, whose reader replaces the list, and both are written back after admin
 * changes and on close. Saved items are also sent over UDP, a one-second timer sends a presence
 * message, run lists can be printed or saved as PDF, and spreadsheet or CSV rows can be imported
 * with generated item numbers.
 */
using MySql.Data.MySqlClient;
using WelteVan;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;

namespace DrabeTec
{
    public partial class MDIParent : Form
    {
        public int ItemCount;
        /// <summary>
        /// Created once by LoadConfiguration. Create_Config and UpdateConfiguration write through
        /// it, so both need LoadConfiguration to have run first.
        /// </summary>
        private Config_File CF;
        /// <summary>
        /// Builds the named-field strings for the extended UDP messages. It is created in the
        /// constructor before the timer starts, since every tick calls BuildEmsgTimed through it.
        /// </summary>
        public Named_Field_String NFS;
        public UDPClientList UCL;
        public UDP_Send_Receive udp_Send_Receive_Item_Input;
        public UDP_Params udp_Params_Item_Input;
        private const int InputScreenLimit = 4;
        private const int nlines = 4;
        private const int sdlimit = 15;
        public const int packet_limit = 200;
        public ushort UDP_Port;
        /// <summary>
        /// Unbound sending socket used for broadcasts and per-endpoint sends. Each send method
        /// returns without sending while it is null.
        /// </summary>
        private UdpClient UdpClient_Local;
        public IPAddress IP_Destination;
        /// <summary>
        /// Kept for its database-type radio buttons. Process_Config sets them and
        /// Collect_Config_Fields reads the selection, so it must exist before LoadConfiguration
        /// runs.
        /// </summary>
        private DBProfileView dbProfileViewInstance;
        /// <summary>
        /// Document used by the PRINT button. Its PrintPage handler is the same one the PDF save
        /// attaches to its own document.
        /// </summary>
        private PrintDocument printDocument;
        private ContextMenuStrip inventoryContextMenu;
        private GroupBox groupBoxAdminDatabase;
        private ComboBox comboBoxAdminDBProfile;
        private Button buttonAdminDBEdit;
        private Button buttonAdminDBNew;
        private Button buttonAdminDBDelete;
        private Button buttonAdminDatabaseApply;
        /// <summary>
        /// Top-level panels collected at load time, each given the focus-border handlers.
        /// </summary>
        private Panel[] panels;
        /// <summary>
        /// Mouse position inside the title bar at the last button press, in that control's
        /// coordinates, used as the drag anchor.
        /// </summary>
        private Point lastClick;
        /// <summary>
        /// Row count of listView2 taken when printing or saving starts, and printed in the page
        /// heading.
        /// </summary>
        private int totalItems;
        private ImageList imageList;

        /// <summary>
        /// Network defaults, overwritten by Process_Config from the config file and by the Network
        /// setup dialog. Both ports default to 13132.
        /// </summary>
        public bool IP_Broadcast_Enable = true;
        public ushort Remote_UDP_Port = 13132;
        public bool Remote_Dmsg = true;
        public bool Remote_Emsg = true;
        public ushort Local_UDP_Port = 13132;
        /// <summary>
        /// A Windows Forms timer, so its ticks run on the UI thread. The constructor sets it to one
        /// second.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public List<DBProfile> DBProfiles = new List<DBProfile>();
        public DBProfile DBActive = new DBProfile();
        /// <summary>
        /// Holds RemoteEndpoint objects. The send loop and the config loops cast every entry to
        /// that type, so nothing else may be added.
        /// </summary>
        public ArrayList IP_Endpoint_List = new ArrayList();
        public IPAddress IP_Address_Broadcast = IPAddress.Broadcast;
        public IPAddress IP_Address_Any = IPAddress.Any;
        private string LocalMachineHostName = "";
        private string LocalMachineIPAddress = "";
        /// <summary>
        /// Indexes into listView1 of the rows that matched the last search, in list order.
        /// currentMatchIndex points into this list, and -1 means there is no current match.
        /// </summary>
        private List<int> matchIndices = new List<int>();
        private int currentMatchIndex = -1;
        /// <summary>
        /// currentPage is the number printed at the foot of the next page. printRowIndex is the
        /// next listView2 row to print, and it carries over between PrintPage calls.
        /// </summary>
        private int currentPage = 1;
        private int printRowIndex;

        public MDIParent()
        {
            InitializeComponent();
            QUARILIXTheme.ApplyTheme(this);
            // This runs before the admin panel's controls are built. LayoutWorkspacePanels still
            // lays out the panels, and LayoutEmbeddedAdminPanel returns early while its group box
            // is null.
            FitToWorkingArea();
            printDocument = new PrintDocument();
            printDocument.PrintPage += PrintDocument_PrintPage;
            // Must be created before LoadConfiguration, because Process_Config checks its radio
            // buttons and Create_Config, handed to the config file as its create callback, reads
            // the selected type from it.
            dbProfileViewInstance = new DBProfileView(this);
            // Loads pdf.ico from the startup folder. Image.FromFile throws if that file is
            // missing, which stops construction of the form.
            InitializeImageList();
            InitializeInventoryContextMenu();
            AutoScroll = false;
            // Profiles are loaded from JSON first. LoadConfiguration then hands the config reader
            // Process_Config, which clears DBProfiles before adding the config's own profiles.
            // When the config is read, its list therefore wins and is saved back to JSON.
            LoadDBProfilesFromFile("db_profiles.json");
            // Built before LoadConfiguration so that LoadAdminProfileList, called at its end,
            // finds the profile combo box. While the combo is null that method returns without
            // filling it.
            InitializeEmbeddedAdminPanel();
            LoadConfiguration();
            NFS = new Named_Field_String();
            udp_Params_Item_Input = new UDP_Params { Local_UDP_Port_Default = 13132, Remote_UDP_Port_Default = 13132 };
            LocalMachineHostName = Dns.GetHostName();
            // First IPv4 address of this host, or an empty string when it has none. It goes into
            // every presence message.
            LocalMachineIPAddress = Dns.GetHostAddresses(LocalMachineHostName).FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "";
            UdpClient_Local = new UdpClient();
            // Ticks every 1000 ms. Each tick calls SendISBC, which broadcasts or sends to
            // endpoints as configured.
            timer.Interval = 1000;
            timer.Tick += Timer_Tick;
            timer.Start();
            // The vendor list is filled before its SelectedIndexChanged handler is attached, so
            // the initial selection does not run GetInventory and LoadTotals during construction.
            // Later AddVendors calls do fire the handler whenever the selection changes.
            AddVendors();
            comboBoxVendorID.SelectedIndexChanged += comboBoxVendorID_SelectedIndexChanged;
            SetAddUpdate();
            // Column widths are applied now and again on every resize of each list, and the
            // workspace panels are laid out again whenever the form resizes.
            AdjustListViewColumns();
            AdjustListViewColumns_Dates();
            listView1.Resize += (s, args) => AdjustListViewColumns();
            listView2.Resize += (s, args) => AdjustListViewColumns_Dates();
            Resize += (s, args) => LayoutWorkspacePanels();
            LayoutWorkspacePanels();
        }

        private void MDIParent_Load(object sender, EventArgs e)
        {
            FitToWorkingArea();
            LayoutWorkspacePanels();
            // Run list PDFs live in a Run List Files folder under the user's documents. It is
            // created if missing so the document list and the SAVE dialog can start there.
            string runListFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Run List Files");
            if (!Directory.Exists(runListFolder))
            {
                Directory.CreateDirectory(runListFolder);
            }
            LoadFilesIntoListView(runListFolder);

            // Only panels placed directly on the form are collected, so nested panels such as
            // panel4 or panel8 get no focus border.
            panels = Controls.OfType<Panel>().ToArray();
            foreach (Panel panel in panels)
            {
                panel.Enter += Panel_Enter;
                panel.Leave += Panel_Leave;
                panel.Paint += Panel_Paint;
            }

            // Any MdiClient area is painted black to match the form.
            BackColor = Color.Black;
            foreach (Control control in Controls)
            {
                if (control is MdiClient)
                {
                    control.BackColor = Color.Black;
                }
            }

            // Quantities 1 through 300 are added as boxed ints, so assigning SelectedItem a parsed
            // int selects the matching entry by value. A quantity above 300 has no entry.
            for (int quantity = 1; quantity < 301; quantity++)
            {
                comboBoxExtQty.Items.Add(quantity);
            }
            comboBoxExtQty.SelectedItem = 1;
            // Clicking the first tab shows the inventory panel and colours the tab buttons.
            ButtonTab1.PerformClick();
        }

        private void InitializeInventoryContextMenu()
        {
            inventoryContextMenu = new ContextMenuStrip();
            inventoryContextMenu.BackColor = QUARILIXTheme.PanelCharcoal;
            inventoryContextMenu.ForeColor = QUARILIXTheme.TextPrimary;
            ToolStripMenuItem deleteItem = new ToolStripMenuItem("Delete selected item");
            deleteItem.Click += DeleteSelectedInventoryItem_Click;
            inventoryContextMenu.Items.Add(deleteItem);
            // Attaching the menu makes a right-click open it. The MouseDown handler first moves
            // the selection to the row under the cursor, so the menu acts on that row.
            listView1.ContextMenuStrip = inventoryContextMenu;
            listView1.MouseDown += ListView1_MouseDown;
        }

        private void ListView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // A right-click on empty space leaves the selection as it was, so the menu then
            // deletes whichever row was already selected.
            ListViewHitTestInfo hit = listView1.HitTest(e.Location);
            if (hit.Item != null)
            {
                listView1.SelectedItems.Clear();
                hit.Item.Selected = true;
                hit.Item.Focused = true;
            }
        }

        private void DeleteSelectedInventoryItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                QUARILIXMessageDialog.Show("Select an item to delete.", "Delete Item", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                return;
            }
            // MultiSelect is off, so the first selected item is the only one. Its first column is
            // the item number used as the delete key.
            ListViewItem selected = listView1.SelectedItems[0];
            string itemNumber = selected.Text;
            // The description is used only in the confirmation text. A row without sub-items shows
            // none.
            string description = selected.SubItems.Count > 1 ? selected.SubItems[1].Text : "";
            if (QUARILIXMessageDialog.Show("Delete item " + itemNumber + "?\n\n" + description, "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, null) != DialogResult.OK)
            {
                return;
            }
            // Passing true reloads the list, restores its scroll position and selection, and
            // refreshes the totals and the show-date list after a successful delete.
            DeleteItemByNumber(itemNumber, true);
        }

        private void ListView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // The background is drawn first and then covered by the blue fill. The column title is
            // drawn in white and centred vertically.
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, listView1.Font, e.Bounds, Color.White, TextFormatFlags.VerticalCenter);
        }

        private void ListView1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Selected rows get a blue background and return without DrawDefault, leaving their
            // text to DrawSubItem. Unselected rows are drawn by the system.
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
                return;
            }
            e.DrawDefault = true;
        }

        private void ListView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // For a selected row each cell repaints the blue fill and draws its text in black, so
            // the full-row highlight keeps the text readable. Other cells are drawn by the system.
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, listView1.Font, e.Bounds, Color.Black, TextFormatFlags.VerticalCenter);
                return;
            }
            e.DrawDefault = true;
        }

        private void AdjustListViewColumns()
        {
            ApplyInventoryColumnLayout(listView1);
        }

        private void ApplyInventoryColumnLayout(ListView listView)
        {
            // Lists with fewer than eight columns are left untouched, since the loop sets columns
            // 0 to 7.
            if (listView == null || listView.Columns.Count < 8)
            {
                return;
            }
            // Widths for the eight columns in order. The zero entry is the Description column,
            // which takes whatever space is left. The fixed columns add up to 586 pixels.
            int[] widths = new int[] { 90, 0, 88, 76, 90, 66, 88, 88 };
            int fixedWidth = widths.Where(width => width > 0).Sum();
            // Example: a 1288-pixel list with a 17-pixel scroll bar gives max(700, 1288 - 17 - 8)
            // = 1263 available, so Description gets max(340, 1263 - 586) = 677. On narrow lists
            // the floors of 700 and 340 make the columns wider than the list, and it scrolls
            // sideways.
            int availableWidth = Math.Max(700, listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 8);
            int descriptionWidth = Math.Max(340, availableWidth - fixedWidth);
            for (int i = 0; i < widths.Length; i++)
            {
                listView.Columns[i].Width = i == 1 ? descriptionWidth : widths[i];
            }
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // Shared by listView1 and listView2, whose columns have the same order: item number,
            // description, target price, list price, SKU, quantity, added on, show date.
            ListView listView = sender as ListView;
            if (listView != null && listView.SelectedItems.Count > 0)
            {
                ListViewItem selected = listView.SelectedItems[0];
                // Target price goes to textBoxPrice and list price to textBoxList, matching
                // columns 2 and 3.
                textBoxItemNumber.Text = selected.SubItems[0].Text;
                textBoxDescPg1.Text = selected.SubItems[1].Text;
                textBoxPrice.Text = selected.SubItems[2].Text;
                textBoxList.Text = selected.SubItems[3].Text;
                textBoxVSkuNum.Text = selected.SubItems[4].Text;
                int quantity;
                // A quantity that is not a whole number, such as N/A, keeps the current quantity
                // selection and shows an error. The other fields are still filled.
                if (int.TryParse(selected.SubItems[5].Text, out quantity))
                {
                    comboBoxExtQty.SelectedItem = quantity;
                }
                else
                {
                    QUARILIXMessageDialog.Show("Invalid quantity value.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
                DateTime addedOn;
                // The date columns are checked for existence and parsed leniently, as the M/d/yyyy
                // text NormalizeDateText writes. Blank dates leave the pickers unchanged.
                if (selected.SubItems.Count > 6 && DateTime.TryParse(selected.SubItems[6].Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out addedOn))
                {
                    dateTimePicker2.Value = addedOn;
                }
                DateTime showDate;
                if (selected.SubItems.Count > 7 && DateTime.TryParse(selected.SubItems[7].Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out showDate))
                {
                    dateTimePicker1.Value = showDate;
                }
                // With an item number now present, SetAddUpdate enables Update instead of Add. The
                // SKU box stays disabled until Reset enables it again.
                SetAddUpdate();
                textBoxVSkuNum.Enabled = false;
            }
        }

        private void AdjustListViewColumns_Dates()
        {
            ApplyInventoryColumnLayout(listView2);
        }

        private void ListView2_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, listView2.Font, e.Bounds, Color.White, TextFormatFlags.VerticalCenter);
        }

        private void ListView2_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
                return;
            }
            e.DrawDefault = true;
        }

        private void ListView2_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DeepSkyBlue, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, listView2.Font, e.Bounds, Color.Black, TextFormatFlags.VerticalCenter);
                return;
            }
            e.DrawDefault = true;
        }

        public void LoadDistinctShowDates()
        {
            // The combo is cleared first, so a failed query leaves it empty.
            comboBoxShowDate.Items.Clear();
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    string query = "SELECT DISTINCT " + DBActive.ColumnName_ShowDate + " FROM " + DBActive.Table;
                    using (DbCommand command = CreateCommand(query, connection))
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Dates are normalized before the duplicate check, so one date stored
                            // both as 2024-03-05 and as 3/5/2024 becomes a single entry, 3/5/2024.
                            // Blank and N/A values are skipped. The combo is Sorted, so entries
                            // are ordered as text, for example 10/1/2024 before 3/5/2024.
                            string showDate = NormalizeDateText(reader[DBActive.ColumnName_ShowDate]?.ToString());
                            if (!string.IsNullOrWhiteSpace(showDate) && !comboBoxShowDate.Items.Contains(showDate))
                            {
                                comboBoxShowDate.Items.Add(showDate);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error loading distinct show dates: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
        }

        private void comboBoxShowDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetListView2ShowDate();
        }

        private void GetListView2ShowDate()
        {
            string selectedDate = comboBoxShowDate.Text;
            // The list is cleared before the query, so an empty selection or a failed query leaves
            // it empty.
            listView2.Items.Clear();
            if (string.IsNullOrEmpty(selectedDate))
            {
                return;
            }
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // Manual adds and updates store dates as yyyy-MM-dd through FormatDate, while
                    // imports store M/d/yyyy through NormalizeDateText, so both spellings are
                    // matched. Example: 3/5/2024 binds @ShowDate to 3/5/2024 and @IsoShowDate to
                    // 2024-03-05.
                    string query = "SELECT * FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_ShowDate + " = @ShowDate OR " + DBActive.ColumnName_ShowDate + " = @IsoShowDate";
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        // The combo holds M/d/yyyy text, so it is read in the invariant culture.
                        // DateTime.Parse throws if the combo text was typed and is not a date. The
                        // outer catch turns that into the error dialog.
                        DateTime showDate = DateTime.Parse(selectedDate, CultureInfo.InvariantCulture);
                        AddParameter(command, "@ShowDate", showDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture));
                        AddParameter(command, "@IsoShowDate", showDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Rows are built in the same column order as listView1, which
                                // listView_DoubleClick and the print layout rely on. Both dates
                                // are shown normalized to M/d/yyyy.
                                ListViewItem item = new ListViewItem(reader[DBActive.ColumnName_ItemNumber]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_Description]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_TargetPrice]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_ListPrice]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_VendorSKU]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_Quantity]?.ToString() ?? "N/A");
                                item.SubItems.Add(NormalizeDateText(reader[DBActive.ColumnName_AddedOn]?.ToString()));
                                item.SubItems.Add(NormalizeDateText(reader[DBActive.ColumnName_ShowDate]?.ToString()));
                                listView2.Items.Add(item);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error populating listView2: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // Column widths are applied again even after an error, so the Description column still
            // fills the list.
            AdjustListViewColumns_Dates();
        }

        private void buttonRefreshDCB_Click(object sender, EventArgs e)
        {
            if (DBActive == null || string.IsNullOrEmpty(DBActive.Name))
            {
                QUARILIXMessageDialog.Show("No active database profile is set. Please configure a database first.", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null);
                return;
            }
            try
            {
                // Reloads the date list, then runs the row query again for whatever text the combo
                // now holds.
                LoadDistinctShowDates();
                GetListView2ShowDate();
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show("Error loading distinct show dates: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
            }
        }

        private void Panel_Enter(object sender, EventArgs e)
        {
            // The focus colour is kept in the panel's Tag. Panel_Paint draws a border only while
            // Tag holds a Color, and leaving the panel clears it.
            Panel panel = sender as Panel;
            if (panel != null)
            {
                panel.Tag = Color.DeepSkyBlue;
                panel.Invalidate();
            }
        }

        private void Panel_Leave(object sender, EventArgs e)
        {
            Panel panel = sender as Panel;
            if (panel != null)
            {
                panel.Tag = null;
                panel.Invalidate();
            }
        }

        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            if (panel != null && panel.Tag is Color borderColor)
            {
                // The 2-pixel pen traces a rectangle of Width - 2 by Height - 2, so the whole
                // border stays inside the panel.
                using (Pen pen = new Pen(borderColor, 2f))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, panel.Width - 2, panel.Height - 2);
                }
            }
        }

        private DbConnection GetDatabaseConnection()
        {
            // Returns an unopened connection, or null after showing a message when there is no
            // named active profile, when the SQLite path is blank, or when the profile is neither
            // SQLite nor MySQL. Callers own the connection and dispose it through using.
            if (DBActive == null || string.IsNullOrEmpty(DBActive.Name))
            {
                QUARILIXMessageDialog.Show("No Active Database profile is set.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                return null;
            }
            if (DBActive.Type_LocalSQLite)
            {
                string databasePath = GetSQLiteDatabasePath(DBActive);
                if (string.IsNullOrWhiteSpace(databasePath))
                {
                    QUARILIXMessageDialog.Show("Local SQLite profile is missing a database file path.", "Database Provider", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null);
                    return null;
                }
                // The database file's folder is created so SQLite can create the file on first
                // open. A path with no folder part falls back to the application directory.
                Directory.CreateDirectory(Path.GetDirectoryName(databasePath) ?? AppDomain.CurrentDomain.BaseDirectory);
                return new SQLiteConnection("Data Source=" + databasePath + ";Version=3;");
            }
            if (!DBActive.Type_MySQL)
            {
                QUARILIXMessageDialog.Show("This database profile type is available for setup, but inventory operations are only implemented for MySQL and Local SQLite.", "Database Provider", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                return null;
            }
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = DBActive.Server;
            // Port is stored as text and must be a number in uint range. uint.Parse throws on
            // blank or other text.
            builder.Port = uint.Parse(DBActive.Port);
            builder.UserID = DBActive.Username;
            builder.Password = DBActive.Password;
            builder.Database = DBActive.Database;
            // AllowZeroDateTime lets MySQL zero dates be read without an exception.
            builder.AllowZeroDateTime = true;
            return new MySqlConnection(builder.ToString());
        }

        /// <summary>
        /// Works out where a local SQLite profile's file lives. LocalDatabasePath wins over
        /// Database, and if both are blank the file is named after the profile, or
        /// "quarilix_local.db" when there is no name. Relative names are placed in the shared
        /// database folder.
        /// </summary>
        private static string GetSQLiteDatabasePath(DBProfile profile)
        {
            if (profile == null)
            {
                return string.Empty;
            }
            string databasePath = !string.IsNullOrWhiteSpace(profile.LocalDatabasePath) ? profile.LocalDatabasePath : profile.Database;
            if (string.IsNullOrWhiteSpace(databasePath))
            {
                databasePath = string.IsNullOrWhiteSpace(profile.Name) ? "quarilix_local.db" : profile.Name + ".db";
            }
            // Rooted paths inside the old application DB folder or the old per-user DB folder are
            // moved to the shared folder. The file is copied only when the new file does not exist
            // yet, and the profile is rewritten to point at the new path. Example:
            // <app>\DB\stock.db becomes <shared>\stock.db. Other rooted paths are used as they
            // are.
            if (Path.IsPathRooted(databasePath))
            {
                string legacyLocalFolder = GetLegacyLocalDatabaseFolder();
                string legacyUserFolder = GetLegacyDBManagementDatabaseFolder();
                string directory = Path.GetDirectoryName(databasePath);
                if (!string.IsNullOrWhiteSpace(directory))
                {
                    if (IsSameFolder(directory, legacyLocalFolder) || IsSameFolder(directory, legacyUserFolder))
                    {
                        string newPath = Path.Combine(GetLocalDatabaseFolder(), Path.GetFileName(databasePath));
                        // Copy errors are ignored inside TryCopySQLiteDatabase, and the profile is
                        // pointed at the new path in either case.
                        TryCopySQLiteDatabase(databasePath, newPath);
                        profile.LocalDatabasePath = newPath;
                        profile.Database = newPath;
                        return newPath;
                    }
                }
                return databasePath;
            }
            // Example: a profile named Stock with no path set resolves to Stock.db in the shared
            // database folder.
            return Path.Combine(GetLocalDatabaseFolder(), databasePath);
        }

        public static string GetLocalDatabaseFolder()
        {
            // Same path as GetSharedDatabaseFolder, with the folder created first.
            string folder = GetSharedDatabaseFolder();
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetSharedDatabaseFolder()
        {
            // Folder under the roaming application data that holds the SQLite databases and,
            // through GetUserDataFolder, the profile JSON file.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "Shared", "Database");
        }

        private static string GetLegacyLocalDatabaseFolder()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB");
        }

        private static string GetLegacyDBManagementDatabaseFolder()
        {
            return Path.Combine(GetLegacyDBManagementUserDataFolder(), "DB");
        }

        private static string GetLegacyDBManagementUserDataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "DBManagement");
        }

        private static string GetUserDataFolder()
        {
            // Identical to GetLocalDatabaseFolder, so user data files such as db_profiles.json sit
            // in the same shared folder as the databases.
            string folder = GetSharedDatabaseFolder();
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string ResolveUserDataFilePath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                filePath = "db_profiles.json";
            }
            // Rooted paths are returned unchanged and are never migrated.
            if (Path.IsPathRooted(filePath))
            {
                return filePath;
            }
            string userDataPath = Path.Combine(GetUserDataFolder(), filePath);
            string legacyUserPath = Path.Combine(GetLegacyDBManagementUserDataFolder(), filePath);
            string legacyAppPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filePath);
            // The legacy per-user copy is tried first. Because a copy only happens when the target
            // is missing, the application-folder copy is used only when the per-user one did not
            // exist. The returned path may still not exist when neither legacy file did.
            TryCopyUserDataFile(legacyUserPath, userDataPath);
            TryCopyUserDataFile(legacyAppPath, userDataPath);
            return userDataPath;
        }

        private static void TryCopyUserDataFile(string oldPath, string newPath)
        {
            try
            {
                // An existing target is never overwritten. Any IO or permission error is ignored,
                // and the caller carries on with the new path.
                if (File.Exists(oldPath) && !File.Exists(newPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath) ?? GetUserDataFolder());
                    File.Copy(oldPath, newPath);
                }
            }
            catch
            {
            }
        }

        private static bool IsSameFolder(string first, string second)
        {
            // Compares full paths with trailing separators removed and case ignored, so C:\App\DB\
            // and c:\app\db are treated as the same folder.
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return string.Equals(Path.GetFullPath(first).TrimEnd(separators), Path.GetFullPath(second).TrimEnd(separators), StringComparison.OrdinalIgnoreCase);
        }

        private static void TryCopySQLiteDatabase(string oldPath, string newPath)
        {
            // Copies an old database file to its new place once. Errors are ignored, as in
            // TryCopyUserDataFile.
            try
            {
                if (File.Exists(oldPath) && !File.Exists(newPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath) ?? AppDomain.CurrentDomain.BaseDirectory);
                    File.Copy(oldPath, newPath);
                }
            }
            catch
            {
            }
        }

        private DbCommand CreateCommand(string query, DbConnection connection)
        {
            // The command comes from the connection's own provider, so the same calling code works
            // for both MySqlConnection and SQLiteConnection.
            DbCommand command = connection.CreateCommand();
            command.CommandText = query;
            return command;
        }

        private void AddParameter(DbCommand command, string parameterName, object value)
        {
            // The parameter is created through the command so each provider binds it. A null value
            // is sent as DBNull, which stores NULL.
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = parameterName;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        private void EnsureLocalSQLiteSchema(DbConnection connection)
        {
            // Only SQLite profiles get their table created here. A MySQL table must already exist.
            if (!DBActive.Type_LocalSQLite)
            {
                return;
            }
            // Blank table and column names in the active profile are filled with defaults before
            // they are used in the CREATE statement. This changes DBActive itself.
            EnsureDatabaseProfileDefaults(DBActive);
            // Every column is TEXT and the item number is the primary key, so inserting an
            // existing item number fails and the caller's catch shows the error. IF NOT EXISTS
            // leaves an existing table as it is, even if its columns differ.
            string createTable = "\nCREATE TABLE IF NOT EXISTS " + QuoteIdentifier(DBActive.Table) + " (\n    "
                + QuoteIdentifier(DBActive.ColumnName_ItemNumber) + " TEXT PRIMARY KEY,\n    "
                + QuoteIdentifier(DBActive.ColumnName_Description) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_VendorSKU) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_TargetPrice) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_ListPrice) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_VendorNumber) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_Quantity) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_AddedOn) + " TEXT,\n    "
                + QuoteIdentifier(DBActive.ColumnName_ShowDate) + " TEXT\n)";
            using (DbCommand command = CreateCommand(createTable, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        private static void EnsureDatabaseProfileDefaults(DBProfile profile)
        {
            if (profile == null)
            {
                return;
            }
            // Only blank or whitespace names are replaced, and names already set are kept. The
            // defaults match the names CreateDiscoveredSQLiteProfile assigns.
            if (string.IsNullOrWhiteSpace(profile.Table))
            {
                profile.Table = "quarilix_data";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_ItemNumber))
            {
                profile.ColumnName_ItemNumber = "ItemNumber";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_Description))
            {
                profile.ColumnName_Description = "Description";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_VendorSKU))
            {
                profile.ColumnName_VendorSKU = "VendorSKU";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_TargetPrice))
            {
                profile.ColumnName_TargetPrice = "TargetPrice";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_ListPrice))
            {
                profile.ColumnName_ListPrice = "ListPrice";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_VendorNumber))
            {
                profile.ColumnName_VendorNumber = "VendorNumber";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_Quantity))
            {
                profile.ColumnName_Quantity = "Quantity";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_AddedOn))
            {
                profile.ColumnName_AddedOn = "AddedOn";
            }
            if (string.IsNullOrWhiteSpace(profile.ColumnName_ShowDate))
            {
                profile.ColumnName_ShowDate = "ShowDate";
            }
        }

        private static string QuoteIdentifier(string identifier)
        {
            if (string.IsNullOrWhiteSpace(identifier))
            {
                identifier = "quarilix_data";
            }
            // The name is wrapped in backticks, which both MySQL and SQLite accept as identifier
            // quotes, and any backtick inside it is doubled. A blank name becomes the default
            // table name.
            return "`" + identifier.Replace("`", "``") + "`";
        }

        public void GetInventory()
        {
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // Vendor 0 is the All Vendors entry, which leaves the query unfiltered. Any
                    // other selected vendor is compared as text against the vendor column.
                    int vendorId = GetSelectedVendorId();
                    string query = "SELECT * FROM " + QuoteIdentifier(DBActive.Table);
                    if (vendorId > 0)
                    {
                        query = query + " WHERE " + QuoteIdentifier(DBActive.ColumnName_VendorNumber) + " = @VendorNumber";
                    }
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        if (vendorId > 0)
                        {
                            AddParameter(command, "@VendorNumber", vendorId.ToString());
                        }
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // The list is cleared only after the query has run, so a query that
                            // fails to execute leaves the previous rows visible.
                            listView1.Items.Clear();
                            while (reader.Read())
                            {
                                ListViewItem item = new ListViewItem(reader[DBActive.ColumnName_ItemNumber]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_Description]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_TargetPrice]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_ListPrice]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_VendorSKU]?.ToString() ?? "N/A");
                                item.SubItems.Add(reader[DBActive.ColumnName_Quantity]?.ToString() ?? "N/A");
                                item.SubItems.Add(NormalizeDateText(reader[DBActive.ColumnName_AddedOn]?.ToString()));
                                item.SubItems.Add(NormalizeDateText(reader[DBActive.ColumnName_ShowDate]?.ToString()));
                                listView1.Items.Add(item);
                            }
                            // An empty result is reported with a message, also when a vendor
                            // filter just has no rows.
                            if (listView1.Items.Count == 0)
                            {
                                QUARILIXMessageDialog.Show("No data found in the inventory.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error retrieving inventory: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // Add and Update are disabled after every reload. SetAddUpdate enables them again as
            // the editor fields change.
            AdjustListViewColumns();
            buttonAdd.Enabled = false;
            buttonUpdate.Enabled = false;
        }

        private void GetByItemNumber()
        {
            string itemNumber = textBoxItemNumber.Text;
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // The item number is matched exactly as typed, so surrounding spaces prevent a
                    // match.
                    string query = "SELECT * FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_ItemNumber + " = @ItemNumber";
                    Debug.WriteLine("Executing Query: " + query);
                    Debug.WriteLine("With Parameter: @ItemNumber = " + itemNumber);
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        AddParameter(command, "@ItemNumber", itemNumber);
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // Only the first matching row is read. The item number is the key, so
                            // a SQLite table holds at most one.
                            if (reader.Read())
                            {
                                textBoxItemNumber.Text = reader[DBActive.ColumnName_ItemNumber]?.ToString();
                                textBoxDescPg1.Text = reader[DBActive.ColumnName_Description]?.ToString();
                                textBoxPrice.Text = reader[DBActive.ColumnName_TargetPrice]?.ToString();
                                textBoxList.Text = reader[DBActive.ColumnName_ListPrice]?.ToString();
                                int quantity;
                                // A quantity that does not parse as a whole number leaves the
                                // quantity selection unchanged.
                                if (int.TryParse(reader[DBActive.ColumnName_Quantity]?.ToString(), out quantity))
                                {
                                    comboBoxExtQty.SelectedItem = quantity;
                                }
                                textBoxVSkuNum.Text = reader[DBActive.ColumnName_VendorSKU]?.ToString();
                                // Dates are parsed in the invariant culture, which accepts both
                                // the ISO and the M/d/yyyy forms written elsewhere here. A text
                                // that cannot be parsed throws into the catch, leaving the fields
                                // filled up to that point.
                                dateTimePicker2.Value = DateTime.Parse(reader[DBActive.ColumnName_AddedOn]?.ToString() ?? DateTime.Now.ToString(), CultureInfo.InvariantCulture);
                                dateTimePicker1.Value = DateTime.Parse(reader[DBActive.ColumnName_ShowDate]?.ToString() ?? DateTime.Now.ToString(), CultureInfo.InvariantCulture);
                                Debug.WriteLine("Show Date: " + dateTimePicker1.Value.ToString());
                            }
                            else
                            {
                                QUARILIXMessageDialog.Show("No data found for the given Item Number.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error retrieving item: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // Add and Update stay disabled after a lookup until the next keystroke calls
            // SetAddUpdate.
            buttonAdd.Enabled = false;
            buttonUpdate.Enabled = false;
        }

        private void GetByVendorSKU()
        {
            string vendorSku = textBoxVSkuNum.Text;
            int vendorId = 0;
            // With no vendor selected the cast yields null and the property access throws, so the
            // vendor id falls back to 0.
            try
            {
                vendorId = ((VendorInfo)comboBoxVendorID.SelectedItem).VendorId;
            }
            catch
            {
                vendorId = 0;
            }
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // The SKU must match under the selected vendor. With All Vendors (0), only
                    // rows whose vendor number is 0 match. No message is shown when nothing
                    // matches.
                    string query = "SELECT * FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_VendorSKU + " = @VendorSKU AND " + DBActive.ColumnName_VendorNumber + " = @VendorID";
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        AddParameter(command, "@VendorSKU", vendorSku);
                        AddParameter(command, "@VendorID", vendorId);
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            // Only the item number, description, prices and quantity are filled.
                            // Dates and the SKU box stay as they were.
                            if (reader.Read())
                            {
                                textBoxItemNumber.Text = reader[DBActive.ColumnName_ItemNumber]?.ToString();
                                textBoxDescPg1.Text = reader[DBActive.ColumnName_Description]?.ToString();
                                textBoxPrice.Text = reader[DBActive.ColumnName_TargetPrice]?.ToString();
                                textBoxList.Text = reader[DBActive.ColumnName_ListPrice]?.ToString();
                                int quantity;
                                if (int.TryParse(reader[DBActive.ColumnName_Quantity]?.ToString(), out quantity))
                                {
                                    comboBoxExtQty.SelectedItem = quantity;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error retrieving item: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // After the lookup, a found item enables Update. If nothing was found, the description
            // cleared by the reset keeps both Add and Update disabled.
            SetAddUpdate();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string description = textBoxDescPg1.Text;
            string targetPrice = textBoxPrice.Text;
            string listPrice = textBoxList.Text;
            // Quantity and vendor are read from the combos without a null check, so both need a
            // selection. The load handler and AddVendors normally provide one.
            string quantity = comboBoxExtQty.SelectedItem.ToString();
            int vendorId = ((VendorInfo)comboBoxVendorID.SelectedItem).VendorId;
            // Both dates are stored as yyyy-MM-dd through FormatDate.
            string addedOn = FormatDate(dateTimePicker2);
            string showDate = FormatDate(dateTimePicker1);
            string itemNumber = textBoxItemNumber.Text;

            if (string.IsNullOrEmpty(itemNumber))
            {
                using (DbConnection connection = GetDatabaseConnection())
                {
                    try
                    {
                        connection.Open();
                        EnsureLocalSQLiteSchema(connection);
                        // A blank item number is replaced by one more than the largest stored item
                        // number, or by 1000 when the table is empty or the maximum is not an
                        // integer. Example: a maximum of 1050042 gives 1050043.
                        string query = "SELECT MAX(" + DBActive.ColumnName_ItemNumber + ") FROM " + DBActive.Table;
                        using (DbCommand command = CreateCommand(query, connection))
                        {
                            object result = command.ExecuteScalar();
                            int maxItemNumber;
                            if (result != null && int.TryParse(result.ToString(), out maxItemNumber))
                            {
                                itemNumber = (maxItemNumber + 1).ToString();
                            }
                            else
                            {
                                itemNumber = "1000";
                            }
                            textBoxItemNumber.Text = itemNumber;
                        }
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Error retrieving latest item number: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                        return;
                    }
                }
            }

            string vendorSku = textBoxVSkuNum.Text;
            if (string.IsNullOrEmpty(vendorSku))
            {
                using (DbConnection connection = GetDatabaseConnection())
                {
                    try
                    {
                        connection.Open();
                        EnsureLocalSQLiteSchema(connection);
                        // A blank SKU is generated the same way, starting at 100 when no integer
                        // maximum exists.
                        string query = "SELECT MAX(" + DBActive.ColumnName_VendorSKU + ") FROM " + DBActive.Table;
                        using (DbCommand command = CreateCommand(query, connection))
                        {
                            object result = command.ExecuteScalar();
                            int maxVendorSku;
                            if (result != null && int.TryParse(result.ToString(), out maxVendorSku))
                            {
                                vendorSku = (maxVendorSku + 1).ToString();
                            }
                            else
                            {
                                vendorSku = "100";
                            }
                            textBoxVSkuNum.Text = vendorSku;
                        }
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Error retrieving latest vendor SKU: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                        return;
                    }
                }
            }

            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    string query = "INSERT INTO " + DBActive.Table + " (" + DBActive.ColumnName_ItemNumber + ", " + DBActive.ColumnName_Description + ", " + DBActive.ColumnName_VendorSKU + ", " + DBActive.ColumnName_TargetPrice + ", " + DBActive.ColumnName_ListPrice + ", " + DBActive.ColumnName_VendorNumber + ", " + DBActive.ColumnName_Quantity + ", " + DBActive.ColumnName_AddedOn + ", " + DBActive.ColumnName_ShowDate + ") VALUES (@ItemNumber, @Description, @VendorSKU, @TargetPrice, @ListPrice, @VendorID, @Quantity, @AddedOn, @ShowDate)";
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        AddParameter(command, "@ItemNumber", itemNumber);
                        AddParameter(command, "@Description", description);
                        AddParameter(command, "@VendorSKU", vendorSku);
                        AddParameter(command, "@TargetPrice", targetPrice);
                        AddParameter(command, "@ListPrice", listPrice);
                        AddParameter(command, "@Quantity", quantity);
                        AddParameter(command, "@VendorID", vendorId);
                        AddParameter(command, "@AddedOn", addedOn);
                        AddParameter(command, "@ShowDate", showDate);
                        // On success the inventory, totals and show-date list are reloaded. The
                        // REFRESH click also queries listView2 again for the selected date.
                        if (command.ExecuteNonQuery() > 0)
                        {
                            toolStripStatusLabel1.Text = "Item added successfully.";
                            GetInventory();
                            LoadTotals();
                            buttonRefreshDCB.PerformClick();
                        }
                        else
                        {
                            QUARILIXMessageDialog.Show("Failed to add item.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error adding item: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // After the insert, whether it succeeded or not, the inventory is reloaded, the editor
            // values are sent by SendToRemote, and Reset clears the editor. The send comes before
            // the reset, so it still carries the new item's fields.
            GetInventory();
            buttonAdd.Enabled = false;
            SendToRemote();
            buttonReset.PerformClick();
        }

        private string FormatDate(DateTimePicker dateTimePicker)
        {
            // The picker's date is written as ISO yyyy-MM-dd, whatever its display's culture.
            return dateTimePicker.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            string itemNumber = textBoxItemNumber.Text;
            string description = textBoxDescPg1.Text;
            string vendorSku = textBoxVSkuNum.Text;
            string listPrice = textBoxList.Text;
            string targetPrice = textBoxPrice.Text;
            // Update rewrites every column except the key, and the vendor only when one is
            // selected: with "All Vendors" (id 0) the item keeps its stored vendor. Zero affected
            // rows means no row had this item number.
            string quantity = comboBoxExtQty.SelectedItem.ToString();
            string addedOn = FormatDate(dateTimePicker2);
            string showDate = FormatDate(dateTimePicker1);
            int vendorId = ((VendorInfo)comboBoxVendorID.SelectedItem).VendorId;
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // Example: with vendor 105 selected the SET list includes the vendor column.
                    // With All Vendors it is left out, and the @VendorID parameter is still added
                    // either way.
                    string vendorSet = vendorId > 0 ? DBActive.ColumnName_VendorNumber + " = @VendorID, " : "";
                    string query = "UPDATE " + DBActive.Table + " SET " + DBActive.ColumnName_Description + " = @Description, " + DBActive.ColumnName_VendorSKU + " = @VendorSKU, " + DBActive.ColumnName_TargetPrice + " = @TargetPrice, " + DBActive.ColumnName_ListPrice + " = @ListPrice, " + vendorSet + DBActive.ColumnName_Quantity + " = @Quantity, " + DBActive.ColumnName_AddedOn + " = @AddedOn, " + DBActive.ColumnName_ShowDate + " = @ShowDate WHERE " + DBActive.ColumnName_ItemNumber + " = @ItemNumber";
                    Console.WriteLine(query);
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        AddParameter(command, "@ItemNumber", itemNumber);
                        AddParameter(command, "@Description", description);
                        AddParameter(command, "@VendorSKU", vendorSku);
                        AddParameter(command, "@TargetPrice", targetPrice);
                        AddParameter(command, "@ListPrice", listPrice);
                        AddParameter(command, "@VendorID", vendorId);
                        AddParameter(command, "@Quantity", quantity);
                        AddParameter(command, "@AddedOn", addedOn);
                        AddParameter(command, "@ShowDate", showDate);
                        if (command.ExecuteNonQuery() > 0)
                        {
                            toolStripStatusLabel1.Text = "Item updated successfully.";
                            GetInventory();
                            LoadTotals();
                            buttonRefreshDCB.PerformClick();
                        }
                        else
                        {
                            QUARILIXMessageDialog.Show("Failed to update item.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error updating item: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            // As with Add, the editor values are sent and the form is reset even when the update
            // changed no row.
            SendToRemote();
            buttonReset.PerformClick();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            string itemNumber = textBoxItemNumber.Text;
            if (string.IsNullOrWhiteSpace(itemNumber))
            {
                QUARILIXMessageDialog.Show("Select or enter an item number to delete.", "Delete Item", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                return;
            }
            // Deleting needs OK in the confirmation dialog. Cancel leaves both the row and the
            // editor untouched.
            if (QUARILIXMessageDialog.Show("Delete item " + itemNumber + "?", "Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, null) != DialogResult.OK)
            {
                return;
            }
            DeleteItemByNumber(itemNumber, true);
            // The editor is reset afterwards, whether or not a row was deleted.
            buttonReset.PerformClick();
        }

        private void DeleteItemByNumber(string itemNumber, bool refreshAfterDelete)
        {
            // The scroll position and selected row are recorded before the delete, because
            // GetInventory rebuilds the list and loses both.
            int topIndex = listView1.TopItem != null ? listView1.TopItem.Index : 0;
            int selectedIndex = listView1.SelectedItems.Count > 0 ? listView1.SelectedItems[0].Index : -1;
            using (DbConnection connection = GetDatabaseConnection())
            {
                // A null connection means GetDatabaseConnection has already shown why, and nothing
                // is deleted.
                if (connection == null)
                {
                    return;
                }
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    string query = "DELETE FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_ItemNumber + " = @ItemNumber";
                    using (DbCommand command = CreateCommand(query, connection))
                    {
                        AddParameter(command, "@ItemNumber", itemNumber);
                        // Zero affected rows means no row had that item number.
                        if (command.ExecuteNonQuery() > 0)
                        {
                            toolStripStatusLabel1.Text = "Item deleted successfully.";
                            if (refreshAfterDelete)
                            {
                                GetInventory();
                                // The position is restored right after the reload, before the
                                // totals and show-date refresh.
                                RestoreInventoryListPosition(topIndex, selectedIndex);
                                LoadTotals();
                                buttonRefreshDCB.PerformClick();
                            }
                        }
                        else
                        {
                            QUARILIXMessageDialog.Show("Item not found or failed to delete.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error deleting item: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
        }

        private void RestoreInventoryListPosition(int topIndex, int selectedIndex)
        {
            if (listView1.Items.Count == 0)
            {
                return;
            }
            // Both indexes are clamped into the shortened list. Example: with 10 rows and row 9
            // selected, deleting it leaves 9 rows, so row 8 becomes selected. With no earlier
            // selection, the top row is selected.
            int top = Math.Max(0, Math.Min(topIndex, listView1.Items.Count - 1));
            int selected = selectedIndex >= 0 ? Math.Max(0, Math.Min(selectedIndex, listView1.Items.Count - 1)) : top;
            // BeginUpdate and EndUpdate hold off repainting between the selection and scroll
            // changes. The finally block makes sure EndUpdate runs even if one of them throws.
            listView1.BeginUpdate();
            try
            {
                listView1.SelectedItems.Clear();
                listView1.Items[selected].Selected = true;
                listView1.Items[selected].Focused = true;
                listView1.TopItem = listView1.Items[top];
            }
            finally
            {
                listView1.EndUpdate();
            }
        }

        private void LoadConfiguration()
        {
            // The config file object is created once, and Init_Config_File is given Create_Config
            // and Process_Config as its callbacks.
            if (CF == null)
            {
                CF = new Config_File("QUARILIX", "QUARILIX", "QUARILIX DBManagement");
                CF.Init_Config_File(new Config_File.Create_Config(Create_Config), new Config_File.Process_Config(Process_Config));
            }
            // If the config file reports an error, the profiles stay as loaded from JSON and
            // nothing is saved here.
            if (CF.Config_File_Error)
            {
                QUARILIXMessageDialog.Show("Unable to load configuration file", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, null);
                return;
            }
            // Read_Config is handed Process_Config, which when run replaces DBProfiles and the
            // endpoint list with the file's contents.
            CF.Read_Config(new Config_File.Process_Config(Process_Config));
            // SQLite profile paths are moved to the shared folder and database files there without
            // a profile are added. The active profile's path is then resolved again, and the
            // result is written to JSON so both stores agree.
            NormalizeLocalSQLiteProfilesToSharedFolder();
            AddDiscoveredSharedSQLiteProfiles();
            if (DBActive != null && DBActive.Type_LocalSQLite)
            {
                string databasePath = GetSQLiteDatabasePath(DBActive);
                DBActive.Database = databasePath;
                DBActive.LocalDatabasePath = databasePath;
            }
            SaveDBProfilesToFile("db_profiles.json");
            LoadAdminProfileList();
        }

        public void UpdateConfiguration()
        {
            // The config file is rewritten only while a named profile is active, but the JSON file
            // is saved every time.
            if (DBActive != null && !string.IsNullOrEmpty(DBActive.Name))
            {
                CF.Write_Config(Collect_Config_Fields());
            }
            SaveDBProfilesToFile("db_profiles.json");
            // Write errors are only sent to the debug output here, not shown to the user.
            if (CF.Config_File_Error)
            {
                Debug.WriteLine("Unable to write configuration file", "Error");
                return;
            }
            Debug.WriteLine("Configuration file Updated.");
        }

        public void LoadDBProfilesFromFile(string filePath)
        {
            // A bare file name resolves into the shared user data folder, copying a legacy file
            // there first if one exists.
            filePath = ResolveUserDataFilePath(filePath);
            if (File.Exists(filePath))
            {
                // The list is cleared before parsing, so malformed JSON leaves it empty after the
                // error message, and shared databases are not discovered in that case.
                DBProfiles.Clear();
                string json = File.ReadAllText(filePath);
                try
                {
                    // A JSON null literal deserializes to null, which is replaced by an empty
                    // list.
                    DBProfiles = JsonSerializer.Deserialize<List<DBProfile>>(json, (JsonSerializerOptions)null) ?? new List<DBProfile>();
                    NormalizeLocalSQLiteProfilesToSharedFolder();
                    AddDiscoveredSharedSQLiteProfiles();
                }
                catch (JsonException ex)
                {
                    QUARILIXMessageDialog.Show("Failed to load DB profiles from JSON file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
            else
            {
                // Without a JSON file, the list holds only the profiles discovered in the shared
                // database folder.
                DBProfiles.Clear();
                AddDiscoveredSharedSQLiteProfiles();
            }
        }

        public void SaveDBProfilesToFile(string filePath)
        {
            try
            {
                // Paths are normalized before writing, so SQLite profiles are saved with their
                // shared-folder paths.
                NormalizeLocalSQLiteProfilesToSharedFolder();
                filePath = ResolveUserDataFilePath(filePath);
                Directory.CreateDirectory(Path.GetDirectoryName(filePath) ?? GetUserDataFolder());
                // Written with indentation. Any failure, including serialization, is reported in a
                // dialog rather than thrown.
                string json = JsonSerializer.Serialize(DBProfiles, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(filePath, json);
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show("Failed to save DB profiles to JSON file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
            }
        }

        private void NormalizeLocalSQLiteProfilesToSharedFolder()
        {
            foreach (DBProfile profile in DBProfiles)
            {
                if (profile != null && profile.Type_LocalSQLite)
                {
                    // GetSQLiteDatabasePath may also copy a legacy database file. The resolved
                    // path is written to both Database and LocalDatabasePath so either field gives
                    // the same file.
                    string databasePath = GetSQLiteDatabasePath(profile);
                    if (!string.IsNullOrWhiteSpace(databasePath))
                    {
                        profile.Database = databasePath;
                        profile.LocalDatabasePath = databasePath;
                    }
                }
            }
        }

        private void AddDiscoveredSharedSQLiteProfiles()
        {
            foreach (string dbFile in FindSharedSQLiteDatabaseFiles())
            {
                // A file already used by a SQLite profile, compared by full path with case
                // ignored, is skipped. Repeated calls therefore add each file only once.
                if (!LocalSQLiteProfileExists(dbFile))
                {
                    DBProfiles.Add(CreateDiscoveredSQLiteProfile(dbFile));
                }
            }
        }

        private IEnumerable<string> FindSharedSQLiteDatabaseFiles()
        {
            string folder = GetSharedDatabaseFolder();
            // This is an iterator: nothing runs until it is enumerated, and a missing shared
            // folder yields no files.
            if (!Directory.Exists(folder))
            {
                yield break;
            }
            foreach (string pattern in new string[] { "*.db", "*.sqlite", "*.sqlite3" })
            {
                foreach (string file in Directory.GetFiles(folder, pattern, SearchOption.TopDirectoryOnly))
                {
                    // A file is included only when its header marks it as a SQLite database,
                    // whichever extension pattern found it.
                    if (IsSQLiteDatabaseFile(file))
                    {
                        yield return Path.GetFullPath(file);
                    }
                }
            }
        }

        private bool LocalSQLiteProfileExists(string dbFile)
        {
            string fullPath = Path.GetFullPath(dbFile);
            foreach (DBProfile profile in DBProfiles)
            {
                if (profile != null && profile.Type_LocalSQLite)
                {
                    // LocalDatabasePath is preferred over Database, the same priority
                    // GetSQLiteDatabasePath uses.
                    string profilePath = !string.IsNullOrWhiteSpace(profile.LocalDatabasePath) ? profile.LocalDatabasePath : profile.Database;
                    if (!string.IsNullOrWhiteSpace(profilePath) && string.Equals(Path.GetFullPath(profilePath), fullPath, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private DBProfile CreateDiscoveredSQLiteProfile(string dbFile)
        {
            // The first table name in alphabetical order becomes the profile's table. If the file
            // has no table or cannot be read, the default table name is used, and
            // EnsureLocalSQLiteSchema creates that table on first use.
            string tableName = GetFirstSQLiteTableName(dbFile);
            string fileName = Path.GetFileNameWithoutExtension(dbFile);
            return new DBProfile
            {
                Name = GetUniqueDatabaseProfileName("Local - " + fileName),
                Type_CSV_XLS = false,
                Type_LocalSQLite = true,
                Type_MySQL = false,
                Database = dbFile,
                LocalDatabasePath = dbFile,
                Table = string.IsNullOrWhiteSpace(tableName) ? "quarilix_data" : tableName,
                ColumnName_ItemNumber = "ItemNumber",
                ColumnName_VendorNumber = "VendorNumber",
                ColumnName_VendorSKU = "VendorSKU",
                ColumnName_Description = "Description",
                ColumnName_ListPrice = "ListPrice",
                ColumnName_TargetPrice = "TargetPrice",
                ColumnName_Quantity = "Quantity",
                ColumnName_AddedOn = "AddedOn",
                ColumnName_ShowDate = "ShowDate"
            };
        }

        private string GetUniqueDatabaseProfileName(string baseName)
        {
            // Example: if "Local - stock" is taken, "Local - stock 2" is tried, then "Local -
            // stock 3", until no profile name matches with case ignored.
            string candidate = baseName;
            int suffix = 2;
            while (DBProfiles.Any(profile => string.Equals(profile.Name, candidate, StringComparison.OrdinalIgnoreCase)))
            {
                candidate = baseName + " " + suffix.ToString();
                suffix++;
            }
            return candidate;
        }

        private string GetFirstSQLiteTableName(string dbFile)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + dbFile + ";Version=3;"))
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    // sqlite_master lists the schema. Names starting with sqlite_ belong to
                    // SQLite's internal tables and are excluded.
                    command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name LIMIT 1";
                    return command.ExecuteScalar()?.ToString() ?? "";
                }
            }
            catch
            {
                return "";
            }
        }

        private bool IsSQLiteDatabaseFile(string filePath)
        {
            // Thumbs.db, the Windows thumbnail cache, is skipped by name without being opened.
            if (string.Equals(Path.GetFileName(filePath), "Thumbs.db", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            try
            {
                // A SQLite database file begins with the standard 16-byte SQLite header. Files
                // shorter than 16 bytes, or ones that cannot be opened, are rejected.
                byte[] header = new byte[16];
                using (FileStream stream = File.OpenRead(filePath))
                {
                    if (stream.Read(header, 0, header.Length) != header.Length)
                    {
                        return false;
                    }
                }
                return Encoding.ASCII.GetString(header) == "SQLite format 3\0";
            }
            catch
            {
                return false;
            }
        }

        public void Create_Config()
        {
            // Writes the full current settings. It is handed to the config file as its create
            // callback and is also called directly when the form closes.
            ArrayList fields = Collect_Config_Fields();
            CF.Write_Config(fields);
            // A write error is shown in a dialog.
            if (CF.Config_File_Error)
            {
                QUARILIXMessageDialog.Show("Unable to write configuration file", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, null);
            }
        }

        /// <summary>
        /// Builds the product identity fields, the selected database type, one nested DBProfile
        /// group per profile, the active profile and the network settings. Profile passwords are
        /// written into this config as well as the JSON file.
        /// </summary>
        private ArrayList Collect_Config_Fields()
        {
            ArrayList fields = new ArrayList
            {
                new Named_Field("Product_Group", "QUARILIX"),
                new Named_Field("Product_Family", "QUARILIX"),
                new Named_Field("Product_Name", "QUARILIX DBManagement"),
                new Named_Field("Product_Version", "1.0.1.2056")
            };
            // The type comes from the profile view's radio buttons. An empty result adds no field,
            // and Process_Config then leaves the buttons as they are.
            string databaseType = dbProfileViewInstance.GetSelectedDatabaseType();
            if (!string.IsNullOrEmpty(databaseType))
            {
                fields.Add(new Named_Field("SelectedDatabaseType", databaseType));
            }
            foreach (DBProfile profile in DBProfiles)
            {
                ArrayList profileFields = new ArrayList
                {
                    new Named_Field("Name", profile.Name),
                    new Named_Field("Type_CSV_XLS", profile.Type_CSV_XLS.ToString()),
                    new Named_Field("Type_LocalSQLite", profile.Type_LocalSQLite.ToString()),
                    new Named_Field("Type_MySQL", profile.Type_MySQL.ToString()),
                    new Named_Field("Server", profile.Server),
                    new Named_Field("Port", profile.Port),
                    new Named_Field("Database", profile.Database),
                    new Named_Field("LocalDatabasePath", profile.LocalDatabasePath),
                    new Named_Field("Username", profile.Username),
                    new Named_Field("Password", profile.Password),
                    new Named_Field("Table", profile.Table),
                    new Named_Field("ColumnName_ItemNumber", profile.ColumnName_ItemNumber),
                    new Named_Field("ColumnName_VendorNumber", profile.ColumnName_VendorNumber),
                    new Named_Field("ColumnName_VendorSKU", profile.ColumnName_VendorSKU),
                    new Named_Field("ColumnName_Description", profile.ColumnName_Description),
                    new Named_Field("ColumnName_ListPrice", profile.ColumnName_ListPrice),
                    new Named_Field("ColumnName_TargetPrice", profile.ColumnName_TargetPrice),
                    new Named_Field("ColumnName_Quantity", profile.ColumnName_Quantity),
                    new Named_Field("ColumnName_AddedOn", profile.ColumnName_AddedOn),
                    new Named_Field("ColumnName_ShowDate", profile.ColumnName_ShowDate)
                };
                fields.Add(new Named_Field("DBProfile", profileFields));
            }
            if (DBActive != null && !string.IsNullOrEmpty(DBActive.Name))
            {
                fields.Add(new Named_Field("ActiveDBProfile", DBActive.Name));
            }
            fields.Add(new Named_Field("IP_Broadcast_Enable", IP_Broadcast_Enable.ToString()));
            fields.Add(new Named_Field("Remote_UDP_Port", Remote_UDP_Port.ToString()));
            fields.Add(new Named_Field("Remote_Dmsg", Remote_Dmsg.ToString()));
            fields.Add(new Named_Field("Remote_Emsg", Remote_Emsg.ToString()));
            fields.Add(new Named_Field("Local_UDP_Port", Local_UDP_Port.ToString()));
            // Each endpoint becomes a nested group, which the IP_Remote_Entry case of
            // Process_Config reads back.
            foreach (RemoteEndpoint endpoint in IP_Endpoint_List)
            {
                fields.Add(new Named_Field("IP_Remote_Entry", new ArrayList
                {
                    new Named_Field("RE_Active", endpoint.Active.ToString()),
                    new Named_Field("RE_IP_Address", endpoint.IP.ToString()),
                    new Named_Field("RE_UDP_Port", endpoint.UDP_Port.ToString()),
                    new Named_Field("RE_Dmsg", endpoint.Dmsg.ToString()),
                    new Named_Field("RE_Emsg", endpoint.Emsg.ToString())
                }));
            }
            return fields;
        }

        /// <summary>
        /// Applies config fields in file order; the file's profiles and endpoints replace the lists.
        /// Unknown names are ignored, and any unparsable value falls back to its default, 13132 or
        /// true, instead of failing.
        /// </summary>
        public void Process_Config(ArrayList ar)
        {
            // Both lists are cleared first, so a file with no DBProfile entries leaves no
            // profiles, even ones loaded from JSON.
            DBProfiles.Clear();
            IP_Endpoint_List.Clear();
            foreach (Named_Field field in ar)
            {
                switch (field.Name)
                {
                    case "SelectedDatabaseType":
                        {
                            string databaseType = field.Field;
                            if (databaseType == "CSV_XLS")
                            {
                                dbProfileViewInstance.RadioButtonCSV_XLS.Checked = true;
                            }
                            else if (databaseType == "LocalSQLite")
                            {
                                dbProfileViewInstance.RadioButtonLocalSQLite.Checked = true;
                            }
                            else if (databaseType == "MySQL")
                            {
                                dbProfileViewInstance.RadioButtonMySQL.Checked = true;
                            }
                            break;
                        }
                    case "Product_Group":
                        // A product identity mismatch only shows a message. The remaining fields
                        // are still applied.
                        if (field.Field != "QUARILIX")
                        {
                            QUARILIXMessageDialog.Show("Invalid Configuration File", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, null);
                        }
                        break;
                    case "Product_Family":
                        if (field.Field != "QUARILIX")
                        {
                            QUARILIXMessageDialog.Show("Invalid Configuration File", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, null);
                        }
                        break;
                    case "Product_Name":
                        if (field.Field != "QUARILIX DBManagement")
                        {
                            QUARILIXMessageDialog.Show("Invalid Configuration File", "Error", MessageBoxButtons.OK, MessageBoxIcon.None, null);
                        }
                        break;
                    case "IP_Broadcast_Enable":
                        {
                            bool broadcastEnable;
                            IP_Broadcast_Enable = bool.TryParse(field.Field, out broadcastEnable) ? broadcastEnable : true;
                            break;
                        }
                    case "Remote_UDP_Port":
                        {
                            ushort remotePort;
                            Remote_UDP_Port = ushort.TryParse(field.Field, out remotePort) ? remotePort : (ushort)13132;
                            break;
                        }
                    case "Remote_Dmsg":
                        {
                            bool dmsg;
                            Remote_Dmsg = bool.TryParse(field.Field, out dmsg) ? dmsg : true;
                            break;
                        }
                    case "Remote_Emsg":
                        {
                            bool emsg;
                            Remote_Emsg = bool.TryParse(field.Field, out emsg) ? emsg : true;
                            break;
                        }
                    case "IP_Remote_Entry":
                        {
                            RemoteEndpoint endpoint = new RemoteEndpoint();
                            foreach (Named_Field entryField in field.List)
                            {
                                switch (entryField.Name)
                                {
                                    case "RE_Active":
                                        {
                                            bool active;
                                            // When parsing fails, TryParse sets active to false,
                                            // so the & yields false. Unparsable flags inside an
                                            // endpoint or profile group therefore read as false,
                                            // while the top-level flags fall back to true.
                                            endpoint.Active = bool.TryParse(entryField.Field, out active) & active;
                                            break;
                                        }
                                    case "RE_IP_Address":
                                        {
                                            IPAddress address;
                                            // An unparsable address becomes IPAddress.Any. An
                                            // unparsable port takes the current Remote_UDP_Port,
                                            // which the config writes before the endpoint groups.
                                            endpoint.IP = IPAddress.TryParse(entryField.Field, out address) ? address : IPAddress.Any;
                                            break;
                                        }
                                    case "RE_UDP_Port":
                                        {
                                            ushort port;
                                            endpoint.UDP_Port = ushort.TryParse(entryField.Field, out port) ? port : Remote_UDP_Port;
                                            break;
                                        }
                                    case "RE_Dmsg":
                                        {
                                            bool dmsg;
                                            endpoint.Dmsg = bool.TryParse(entryField.Field, out dmsg) & dmsg;
                                            break;
                                        }
                                    case "RE_Emsg":
                                        {
                                            bool emsg;
                                            endpoint.Emsg = bool.TryParse(entryField.Field, out emsg) & emsg;
                                            break;
                                        }
                                }
                            }
                            // Each IP_Remote_Entry adds a new endpoint to the list cleared above.
                            IP_Endpoint_List.Add(endpoint);
                            break;
                        }
                    case "Local_UDP_Port":
                        {
                            ushort localPort;
                            Local_UDP_Port = ushort.TryParse(field.Field, out localPort) ? localPort : (ushort)13132;
                            break;
                        }
                    case "DBProfile":
                        {
                            // Fields missing from the group keep the DBProfile defaults, and
                            // unknown names are skipped.
                            DBProfile profile = new DBProfile();
                            foreach (Named_Field profileField in field.List)
                            {
                                switch (profileField.Name)
                                {
                                    case "Name":
                                        profile.Name = profileField.Field;
                                        break;
                                    case "Type_CSV_XLS":
                                        {
                                            bool typeCsv;
                                            profile.Type_CSV_XLS = bool.TryParse(profileField.Field, out typeCsv) & typeCsv;
                                            break;
                                        }
                                    case "Type_LocalSQLite":
                                        {
                                            bool typeSqlite;
                                            profile.Type_LocalSQLite = bool.TryParse(profileField.Field, out typeSqlite) & typeSqlite;
                                            break;
                                        }
                                    case "Type_MySQL":
                                        {
                                            bool typeMySql;
                                            profile.Type_MySQL = bool.TryParse(profileField.Field, out typeMySql) & typeMySql;
                                            break;
                                        }
                                    case "Server":
                                        profile.Server = profileField.Field;
                                        break;
                                    case "Port":
                                        profile.Port = profileField.Field;
                                        break;
                                    case "Database":
                                        profile.Database = profileField.Field;
                                        break;
                                    case "LocalDatabasePath":
                                        profile.LocalDatabasePath = profileField.Field;
                                        break;
                                    case "Username":
                                        profile.Username = profileField.Field;
                                        break;
                                    case "Password":
                                        profile.Password = profileField.Field;
                                        break;
                                    case "Table":
                                        profile.Table = profileField.Field;
                                        break;
                                    case "ColumnName_ItemNumber":
                                        profile.ColumnName_ItemNumber = profileField.Field;
                                        break;
                                    case "ColumnName_VendorNumber":
                                        profile.ColumnName_VendorNumber = profileField.Field;
                                        break;
                                    case "ColumnName_VendorSKU":
                                        profile.ColumnName_VendorSKU = profileField.Field;
                                        break;
                                    case "ColumnName_Description":
                                        profile.ColumnName_Description = profileField.Field;
                                        break;
                                    case "ColumnName_ListPrice":
                                        profile.ColumnName_ListPrice = profileField.Field;
                                        break;
                                    case "ColumnName_TargetPrice":
                                        profile.ColumnName_TargetPrice = profileField.Field;
                                        break;
                                    case "ColumnName_Quantity":
                                        profile.ColumnName_Quantity = profileField.Field;
                                        break;
                                    case "ColumnName_AddedOn":
                                        profile.ColumnName_AddedOn = profileField.Field;
                                        break;
                                    case "ColumnName_ShowDate":
                                        profile.ColumnName_ShowDate = profileField.Field;
                                        break;
                                }
                            }
                            DBProfiles.Add(profile);
                            break;
                        }
                    // The active profile is looked up by exact name among the profiles added so
                    // far. ActiveDBProfile is appended after the DBProfile entries in
                    // Collect_Config_Fields, so the lookup can find them.
                    case "ActiveDBProfile":
                        foreach (DBProfile profile in DBProfiles)
                        {
                            if (profile.Name == field.Field)
                            {
                                DBActive = profile;
                                break;
                            }
                        }
                        break;
                }
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            SendISBC();
        }

        private void SendISBC()
        {
            // The plain message is the tag isbc followed by the host name and the IPv4 address,
            // separated by spaces. With no IPv4 address it ends in a space.
            string message = "isbc " + LocalMachineHostName + " " + LocalMachineIPAddress;
            string extendedMessage = BuildEmsgTimed();
            SendToNetwork(message, extendedMessage);
        }

        private string BuildEmsgTimed()
        {
            // The extended form carries the same host and ip as named fields in the network group,
            // prefixed with mud1 and a space.
            ArrayList fields = new ArrayList
            {
                new Named_Field("host", LocalMachineHostName),
                new Named_Field("ip", LocalMachineIPAddress)
            };
            string fieldString = NFS.Create_Field_String(fields, "network");
            fieldString = "mud1 " + fieldString;
            return fieldString;
        }

        public void SendToNetwork(string fs, string fse)
        {
            if (UdpClient_Local == null)
            {
                return;
            }
            // Both forms get a leading $ and are encoded as ASCII, so characters outside ASCII are
            // sent as question marks.
            byte[] byted = Encoding.ASCII.GetBytes("$" + fs);
            byte[] bytede = Encoding.ASCII.GetBytes("$" + fse);
            // The broadcast needs broadcasting enabled and a non-zero remote port. Separately,
            // each active endpoint with a non-zero port is sent its own copy.
            if (IP_Broadcast_Enable && Remote_UDP_Port > 0)
            {
                SendBroadcast(byted, bytede);
            }
            foreach (RemoteEndpoint endpoint in IP_Endpoint_List)
            {
                if (endpoint.Active && endpoint.UDP_Port > 0)
                {
                    SendToEndpoint(endpoint, byted, bytede);
                }
            }
        }

        private void SendBroadcast(byte[] byted, byte[] bytede)
        {
            if (UdpClient_Local == null)
            {
                return;
            }
            // With Remote_Dmsg on, the packet is built by Fillc from the extended bytes when
            // Remote_Emsg is also on, otherwise from the plain bytes, and is sent to the limited
            // broadcast address. With Remote_Dmsg off, the plain bytes go out unchanged.
            if (Remote_Dmsg)
            {
                N_B_array.Fillc filler = new N_B_array.Fillc();
                byte[] packet = Remote_Emsg ? filler.fillc(bytede, 1) : filler.fillc(byted, 1);
                IPEndPoint target = new IPEndPoint(IPAddress.Broadcast, Remote_UDP_Port);
                UdpClient_Local.Send(packet, packet.Length, target);
                return;
            }
            IPEndPoint broadcastTarget = new IPEndPoint(IPAddress.Broadcast, Remote_UDP_Port);
            UdpClient_Local.Send(byted, byted.Length, broadcastTarget);
        }

        private void SendToEndpoint(RemoteEndpoint re, byte[] byted, byte[] bytede)
        {
            if (UdpClient_Local == null)
            {
                return;
            }
            N_B_array.Fillc filler = new N_B_array.Fillc();
            // For an endpoint, the extended form is used only when that endpoint has both Dmsg and
            // Emsg set. Every endpoint packet passes through Fillc, unlike the plain broadcast.
            byte[] packet = re.Dmsg && re.Emsg ? filler.fillc(bytede, 1) : filler.fillc(byted, 1);
            IPEndPoint target = new IPEndPoint(re.IP, re.UDP_Port);
            UdpClient_Local.Send(packet, packet.Length, target);
        }

        private void AddVendors()
        {
            // The current selection is read before the list is cleared, so it can be restored
            // after the rebuild.
            int selectedVendorId = GetSelectedVendorId();
            comboBoxVendorID.Items.Clear();
            SortedSet<int> vendorIds = new SortedSet<int>();
            // Vendor 105 is always offered, even when no stored row uses it. Vendor numbers from
            // the database are added when they are positive integers, and the SortedSet removes
            // duplicates and sorts them.
            vendorIds.Add(105);
            foreach (string vendorNumber in GetExistingVendorNumbers())
            {
                int vendorId;
                if (int.TryParse(vendorNumber, out vendorId) && vendorId > 0)
                {
                    vendorIds.Add(vendorId);
                }
            }
            // All Vendors (id 0) comes first, then each vendor id in ascending order.
            List<VendorInfo> vendors = new List<VendorInfo> { new VendorInfo(0, "All Vendors") };
            vendors.AddRange(vendorIds.Select(vendorId => new VendorInfo(vendorId, "Vendor")));
            foreach (VendorInfo vendor in vendors)
            {
                comboBoxVendorID.Items.Add(vendor);
                if (vendor.VendorId == selectedVendorId)
                {
                    comboBoxVendorID.SelectedItem = vendor;
                }
            }
            // When the old selection no longer exists, vendor 105 is chosen, or else the first
            // entry. Once the handler is attached, this selection change reloads the inventory.
            if (comboBoxVendorID.SelectedItem == null && comboBoxVendorID.Items.Count > 0)
            {
                comboBoxVendorID.SelectedItem = comboBoxVendorID.Items.Cast<VendorInfo>().FirstOrDefault(v => v.VendorId == 105) ?? comboBoxVendorID.Items[0];
            }
        }

        private int GetSelectedVendorId()
        {
            // Returns 0 both when nothing is selected and for All Vendors, so callers treat the
            // two alike.
            VendorInfo vendor = comboBoxVendorID.SelectedItem as VendorInfo;
            if (vendor == null)
            {
                return 0;
            }
            return vendor.VendorId;
        }

        private void comboBoxVendorID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the vendor reloads the filtered inventory and recounts the totals. The
            // totals themselves are not filtered by vendor.
            GetInventory();
            LoadTotals();
        }

        private void textBoxItemNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter clears the other editor fields and looks the item number up, and SetAddUpdate
            // runs for every key. KeyPress fires before the typed character reaches Text, so the
            // buttons reflect the text without that character.
            if (e.KeyChar == '\r')
            {
                ResetItemNumberSearchFields();
                GetByItemNumber();
            }
            SetAddUpdate();
        }

        private void textBoxDescPg1_KeyPress(object sender, KeyPressEventArgs e)
        {
            SetAddUpdate();
        }

        private void textBoxVSkuNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter clears the item fields, keeping the SKU, and looks the SKU up under the
            // selected vendor.
            if (e.KeyChar == '\r')
            {
                ResetVendorIDSearchFields();
                GetByVendorSKU();
            }
            SetAddUpdate();
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            SendToRemote();
        }

        private void SendToRemote()
        {
            // Nothing is sent without an item number.
            if (!string.IsNullOrWhiteSpace(textBoxItemNumber.Text))
            {
                // Only the description has its double quotes escaped. Example: a description of 2"
                // bolt is sent as desc="2\" bolt".
                string message = "item=\"" + textBoxItemNumber.Text + "\" list=\"" + textBoxList.Text + "\" targ=\"" + textBoxPrice.Text + "\" desc=\"" + EscapeQuotes(textBoxDescPg1.Text) + "\"";
                string extendedMessage = BuildEmsg();
                SendToNetwork(message, extendedMessage);
            }
        }

        private string BuildEmsg()
        {
            // The extended form holds the same four values as named fields, prefixed with mii1 and
            // a space.
            ArrayList fields = new ArrayList
            {
                new Named_Field("item", textBoxItemNumber.Text),
                new Named_Field("list", textBoxList.Text),
                new Named_Field("targ", textBoxPrice.Text),
                new Named_Field("desc", textBoxDescPg1.Text)
            };
            string fieldString = NFS.Create_Field_String(fields, "network");
            fieldString = "mii1 " + fieldString;
            return fieldString;
        }

        private string EscapeQuotes(string s)
        {
            // Only double quotes are escaped; backslashes are left as they are.
            return s.Replace("\"", "\\\"");
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            Reset();
        }

        public void Reset()
        {
            textBoxVSkuNum.Text = "";
            textBoxItemNumber.Text = "";
            // Both helpers run, so the description, the prices (back to 0.00) and the quantity
            // (back to 1) are reset along with both key fields.
            ResetItemNumberSearchFields();
            ResetVendorIDSearchFields();
            ItemCount = 0;
            SetAddUpdate();
            // Re-enables the SKU box that a list double-click disables.
            textBoxVSkuNum.Enabled = true;
        }

        private void ResetItemNumberSearchFields()
        {
            // Used before an item-number lookup: it clears everything except the item number.
            textBoxVSkuNum.Text = "";
            textBoxDescPg1.Text = "";
            textBoxList.Text = "0.00";
            textBoxPrice.Text = "0.00";
            comboBoxExtQty.SelectedItem = 1;
        }

        private void ResetVendorIDSearchFields()
        {
            // Used before a SKU lookup: it clears everything except the SKU.
            textBoxItemNumber.Text = "";
            textBoxDescPg1.Text = "";
            textBoxList.Text = "0.00";
            textBoxPrice.Text = "0.00";
            comboBoxExtQty.SelectedItem = 1;
        }

        private void SetAddUpdate()
        {
            // The default 0.00 prices count as filled in, so a description alone is enough for Add
            // or Update.
            bool hasDetails = !string.IsNullOrEmpty(textBoxDescPg1.Text) && !string.IsNullOrEmpty(textBoxPrice.Text) && !string.IsNullOrEmpty(textBoxList.Text);
            bool isNewItem = string.IsNullOrEmpty(textBoxItemNumber.Text);
            // Add needs a blank item number, which buttonAdd then generates, and Update needs an
            // existing one. Delete needs the SKU, item number and description, as after a list
            // double-click or a successful lookup.
            buttonAdd.Enabled = hasDetails & isNewItem;
            buttonUpdate.Enabled = hasDetails && !isNewItem;
            bool canDelete = !string.IsNullOrEmpty(textBoxVSkuNum.Text) && !string.IsNullOrEmpty(textBoxItemNumber.Text) && !string.IsNullOrEmpty(textBoxDescPg1.Text);
            buttonDelete.Enabled = canDelete;
        }

        private void textBoxList_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking a box that still shows the 0.00 placeholder clears it for typing. Leaving
            // it blank puts 0.00 back.
            if (textBoxList.Text == "0.00")
            {
                textBoxList.Text = "";
            }
        }

        private void textBoxList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the list price moves focus to the target price.
            if (e.KeyChar == '\r')
            {
                textBoxPrice.Focus();
            }
        }

        private void textBoxPrice_MouseClick(object sender, MouseEventArgs e)
        {
            if (textBoxPrice.Text == "0.00")
            {
                textBoxPrice.Text = "";
            }
        }

        private void textBoxList_Leave(object sender, EventArgs e)
        {
            if (textBoxList.Text == "")
            {
                textBoxList.Text = "0.00";
            }
        }

        private void textBoxPrice_Leave(object sender, EventArgs e)
        {
            if (textBoxPrice.Text == "")
            {
                textBoxPrice.Text = "0.00";
            }
        }

        private void MDIParent1_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the press position relative to the control under the mouse. The title bar's
            // own handlers pass through here.
            lastClick = new Point(e.X, e.Y);
        }

        private void MDIParent1_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the form moves by the pointer's offset from the press
            // point. The title bar moves with the form, so the anchor stays valid. Example:
            // pressed at (100,10) and now at (130,15), the form moves 30 right and 5 down.
            if (e.Button == MouseButtons.Left)
            {
                Left += e.X - lastClick.X;
                Top += e.Y - lastClick.Y;
            }
        }

        private void MoveBar_MouseDown(object sender, MouseEventArgs e)
        {
            MDIParent1_MouseDown(sender, e);
        }

        private void MoveBar_MouseMove(object sender, MouseEventArgs e)
        {
            MDIParent1_MouseMove(sender, e);
        }

        private void ButtonCloseMain_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MoveBar_DoubleClick(object sender, EventArgs e)
        {
            // Double-click toggles the size. A form that fills the working area shrinks to
            // 1280x800, clamped to the screen, and is centred. Any other size fills the working
            // area.
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            if (Bounds == workingArea)
            {
                Size = new Size(Math.Min(1280, workingArea.Width), Math.Min(800, workingArea.Height));
                CenterToScreen();
                return;
            }
            FitToWorkingArea();
        }

        private void ButtonMin_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void FitToWorkingArea()
        {
            Rectangle workingArea = Screen.FromControl(this).WorkingArea;
            // MaximumSize stops the borderless form from growing past the screen.
            // LayoutWorkspacePanels then fits the panels to the new size.
            Bounds = workingArea;
            MaximumSize = workingArea.Size;
            AutoScroll = false;
            LayoutWorkspacePanels();
        }

        private void LayoutWorkspacePanels()
        {
            // Returns while any of these controls is null.
            if (panel6 == null || panel3 == null || statusStrip1 == null)
            {
                return;
            }
            // The workspace spans from the item panel on the left to the summary panel on the
            // right, and from below the tab buttons to 16 pixels above the status strip. Example
            // with the designer's 1920x1080 layout: left 382 + 16 = 398, top max(62, 63) + 8 = 71,
            // right 1703 - 16 = 1687, bottom 1058 - 16 = 1042, giving a 1289 by 971 area.
            int gap = 16;
            int left = panel6.Right + gap;
            int top = Math.Max(ButtonTab1.Bottom, ButtonTab2.Bottom) + 8;
            int right = panel3.Left - gap;
            int bottom = Math.Min((statusStrip1.Top > 0 ? statusStrip1.Top : ClientSize.Height - statusStrip1.Height) - gap, ClientSize.Height - statusStrip1.Height - gap);
            // Width and height never drop below 320 and 220, so on small screens the workspace
            // overlaps its neighbours instead of vanishing.
            int width = Math.Max(320, right - left);
            int height = Math.Max(220, bottom - top);
            Rectangle workspace = new Rectangle(left, top, width, height);
            // Both tab panels share the same bounds, and only one is visible at a time.
            panelDBFull.Bounds = workspace;
            panelRunList.Bounds = workspace;
            // The admin panel sits 16 pixels below the item panel at a fixed height of 174. The
            // document list fills the rest down to the workspace bottom, and is at least 80 pixels
            // tall.
            panelAdmin.Location = new Point(panel6.Left, panel6.Bottom + gap);
            panelAdmin.Size = new Size(panel6.Width, 174);
            LayoutEmbeddedAdminPanel();
            int docsTop = panelAdmin.Bottom + gap;
            int docsHeight = Math.Max(80, bottom - docsTop);
            panel7.Location = new Point(panel6.Left, docsTop);
            panel7.Size = new Size(panel6.Width, docsHeight);
            flowLayoutPanelSummary.Width = Math.Max(80, panel3.ClientSize.Width - 32);
            flowLayoutPanelSummary.Height = Math.Max(80, bottom - flowLayoutPanelSummary.Top);
        }

        private void buttonConfig_Click(object sender, EventArgs e)
        {
            IPSetupForm setupForm = new IPSetupForm
            {
                IP_Broadcast_Enable = IP_Broadcast_Enable,
                Local_UDP_Port_Default = 13132,
                Remote_UDP_Port_Default = 13132,
                Remote_UDP_Port = Remote_UDP_Port,
                Remote_Dmsg = Remote_Dmsg,
                Remote_Emsg = Remote_Emsg,
                IP_Endpoint_List = IP_Endpoint_List,
                Local_UDP_Port = Local_UDP_Port,
                Choose_Enable_Send = false,
                Enable_Send = true,
                Choose_Enable_Receive = false,
                Enable_Receive = false,
                Choose_Remote_Emsg = true
            };
            setupForm.StartPosition = FormStartPosition.CenterScreen;
            setupForm.ShowDialog();
            // Settings change in memory only. They reach the config file on the next
            // UpdateConfiguration or when the form closes.
            if (setupForm.DialogResult == DialogResult.OK)
            {
                IP_Broadcast_Enable = setupForm.IP_Broadcast_Enable;
                Remote_UDP_Port = setupForm.Remote_UDP_Port;
                Remote_Dmsg = setupForm.Remote_Dmsg;
                Remote_Emsg = setupForm.Remote_Emsg;
                IP_Endpoint_List = setupForm.IP_Endpoint_List;
                Local_UDP_Port = setupForm.Local_UDP_Port;
            }
        }

        private void ButtonAdmin_Click(object sender, EventArgs e)
        {
            // Shows the admin panel, refreshes its profile list and the vendor list, and updates
            // the status label.
            panelAdmin.Visible = true;
            panelAdmin.BringToFront();
            LoadAdminProfileList();
            AddVendors();
            SetDBStatusLabel();
        }

        private void InitializeEmbeddedAdminPanel()
        {
            panelAdmin.BackColor = QUARILIXTheme.PanelCharcoal;
            // The database group box, the profile combo and four buttons are created in code, and
            // LayoutEmbeddedAdminPanel positions them.
            groupBoxAdminDatabase = new GroupBox
            {
                Text = "DataBase",
                ForeColor = QUARILIXTheme.TextPrimary,
                BackColor = Color.Transparent
            };
            comboBoxAdminDBProfile = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(64, 64, 64),
                ForeColor = QUARILIXTheme.TextPrimary
            };
            buttonAdminDBEdit = CreateAdminPanelButton("Edit");
            buttonAdminDBNew = CreateAdminPanelButton("New");
            buttonAdminDBDelete = CreateAdminPanelButton("Delete");
            buttonAdminDatabaseApply = CreateAdminPanelButton("Apply");
            buttonAdminDBEdit.Click += ButtonAdminDBEdit_Click;
            buttonAdminDBNew.Click += ButtonAdminDBNew_Click;
            buttonAdminDBDelete.Click += ButtonAdminDBDelete_Click;
            buttonAdminDatabaseApply.Click += ButtonAdminDatabaseApply_Click;
            groupBoxAdminDatabase.Controls.Add(comboBoxAdminDBProfile);
            groupBoxAdminDatabase.Controls.Add(buttonAdminDBEdit);
            groupBoxAdminDatabase.Controls.Add(buttonAdminDBNew);
            groupBoxAdminDatabase.Controls.Add(buttonAdminDBDelete);
            panelAdmin.Controls.Add(groupBoxAdminDatabase);
            panelAdmin.Controls.Add(buttonAdminDatabaseApply);
            LayoutEmbeddedAdminPanel();
            LoadAdminProfileList();
            // The TOOLS column opens the network setup and the admin panel under Import.
            Button buttonConfig = CreateAdminPanelButton("Network");
            // Example: Import sits at y 94 with height 23, so Network goes to y 94 + 23 + 23 = 140
            // and Admin to 140 + 23 + 23 = 186. Both take Import's left edge and size.
            buttonConfig.Bounds = new Rectangle(buttonImport.Left, buttonImport.Bottom + 23, buttonImport.Width, buttonImport.Height);
            buttonConfig.Click += buttonConfig_Click;
            Button buttonAdmin = CreateAdminPanelButton("Admin");
            buttonAdmin.Bounds = new Rectangle(buttonImport.Left, buttonConfig.Bottom + 23, buttonImport.Width, buttonImport.Height);
            buttonAdmin.Click += ButtonAdmin_Click;
            panel1.Controls.Add(buttonConfig);
            panel1.Controls.Add(buttonAdmin);
        }

        private Button CreateAdminPanelButton(string text)
        {
            return new Button
            {
                Text = text,
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(64, 64, 64),
                ForeColor = QUARILIXTheme.TextPrimary,
                UseVisualStyleBackColor = false
            };
        }

        private void LayoutEmbeddedAdminPanel()
        {
            // Skipped until the controls exist and the panel has a width.
            if (groupBoxAdminDatabase == null || panelAdmin.ClientSize.Width <= 0)
            {
                return;
            }
            int margin = 8;
            int buttonWidth = 82;
            int buttonHeight = 24;
            // Example with the 302-pixel admin panel: the group is max(220, 302 - 16) = 286 wide,
            // and Apply is placed at x 302 - 82 - 8 = 212 and y 8 + 86 + 18 = 112.
            int groupWidth = Math.Max(220, panelAdmin.ClientSize.Width - margin * 2);
            groupBoxAdminDatabase.Location = new Point(margin, 8);
            groupBoxAdminDatabase.Size = new Size(groupWidth, 86);
            comboBoxAdminDBProfile.Location = new Point(8, 21);
            comboBoxAdminDBProfile.Size = new Size(Math.Max(120, groupBoxAdminDatabase.ClientSize.Width - buttonWidth - 24), 21);
            int rightButtonX = groupBoxAdminDatabase.ClientSize.Width - buttonWidth - 8;
            buttonAdminDBEdit.Location = new Point(rightButtonX, 19);
            buttonAdminDBEdit.Size = new Size(buttonWidth, buttonHeight);
            buttonAdminDBNew.Location = new Point(8, 53);
            buttonAdminDBNew.Size = new Size(buttonWidth, buttonHeight);
            buttonAdminDBDelete.Location = new Point(rightButtonX, 53);
            buttonAdminDBDelete.Size = new Size(buttonWidth, buttonHeight);
            buttonAdminDatabaseApply.Size = new Size(buttonWidth, buttonHeight);
            buttonAdminDatabaseApply.Location = new Point(panelAdmin.ClientSize.Width - buttonWidth - margin, groupBoxAdminDatabase.Bottom + 18);
        }

        private void LoadAdminProfileList()
        {
            if (comboBoxAdminDBProfile == null)
            {
                return;
            }
            comboBoxAdminDBProfile.Items.Clear();
            foreach (DBProfile profile in DBProfiles)
            {
                // The items are the DBProfile objects themselves, so SelectedItem gives the
                // profile directly.
                comboBoxAdminDBProfile.Items.Add(profile);
            }
            if (DBActive != null && !string.IsNullOrEmpty(DBActive.Name))
            {
                // The active name is applied as the combo text. If that leaves nothing selected,
                // SelectAdminDBProfile falls back to a Name match with case ignored.
                comboBoxAdminDBProfile.Text = DBActive.Name;
            }
            SelectAdminDBProfile();
        }

        private void SelectAdminDBProfile()
        {
            if (comboBoxAdminDBProfile == null || string.IsNullOrEmpty(comboBoxAdminDBProfile.Text))
            {
                return;
            }
            // An existing selection is kept as it is.
            if (comboBoxAdminDBProfile.SelectedIndex >= 0)
            {
                return;
            }
            foreach (DBProfile profile in comboBoxAdminDBProfile.Items)
            {
                if (profile.Name.Equals(comboBoxAdminDBProfile.Text, StringComparison.OrdinalIgnoreCase))
                {
                    comboBoxAdminDBProfile.SelectedItem = profile;
                    return;
                }
            }
        }

        private void ButtonAdminDBNew_Click(object sender, EventArgs e)
        {
            DBProfileView profileView = new DBProfileView(this) { NewProfileFlag = true, InitialName = "" };
            // After OK the list is rebuilt from DBProfiles and the dialog's NewProfile is selected
            // by name.
            if (profileView.ShowDialog(this) == DialogResult.OK)
            {
                LoadAdminProfileList();
                comboBoxAdminDBProfile.Text = profileView.NewProfile.Name;
                SelectAdminDBProfile();
            }
        }

        private void ButtonAdminDBEdit_Click(object sender, EventArgs e)
        {
            SelectAdminDBProfile();
            if (comboBoxAdminDBProfile.SelectedIndex < 0)
            {
                QUARILIXMessageDialog.Show("Select a database profile to edit.", "Database", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                return;
            }
            // The selected profile is passed as OldProfile, and its name seeds the dialog.
            DBProfileView profileView = new DBProfileView(this) { NewProfileFlag = false, OldProfile = comboBoxAdminDBProfile.SelectedItem as DBProfile };
            profileView.InitialName = profileView.OldProfile.Name;
            if (profileView.ShowDialog(this) == DialogResult.OK)
            {
                LoadAdminProfileList();
                comboBoxAdminDBProfile.Text = profileView.NewProfile.Name;
                SelectAdminDBProfile();
            }
        }

        private void ButtonAdminDBDelete_Click(object sender, EventArgs e)
        {
            SelectAdminDBProfile();
            if (comboBoxAdminDBProfile.SelectedIndex < 0)
            {
                return;
            }
            DBProfile profile = comboBoxAdminDBProfile.SelectedItem as DBProfile;
            if (QUARILIXMessageDialog.Show("Delete " + profile?.Name + "?", "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.None, null) == DialogResult.OK)
            {
                // The profile is removed from DBProfiles and from the combo, and the config and
                // JSON are rewritten. DBActive is not changed here, so deleting the active profile
                // leaves it in use until another is applied.
                DBProfiles.Remove(profile);
                comboBoxAdminDBProfile.Items.Remove(profile);
                LoadAdminProfileList();
                UpdateConfiguration();
            }
        }

        private void ButtonAdminDatabaseApply_Click(object sender, EventArgs e)
        {
            SelectAdminDBProfile();
            if (comboBoxAdminDBProfile.SelectedIndex >= 0)
            {
                // The selected profile becomes active, and everything that reads it is reloaded:
                // inventory, show dates and totals. Printing is enabled once a profile has been
                // applied.
                DBActive = comboBoxAdminDBProfile.SelectedItem as DBProfile;
                GetInventory();
                LoadDistinctShowDates();
                LoadTotals();
                buttonLV2Print.Enabled = true;
            }
            else
            {
                // With nothing selected, an empty profile becomes active, and
                // GetDatabaseConnection refuses to connect with it.
                DBActive = new DBProfile();
                QUARILIXMessageDialog.Show("No Database Selected", "", MessageBoxButtons.OK, MessageBoxIcon.None, null);
            }
            // Vendors are rebuilt from the new database, which may change the selection and reload
            // the inventory again. The config is saved last.
            AddVendors();
            SetDBStatusLabel();
            UpdateConfiguration();
        }

        public void SetDBStatusLabel()
        {
            // A null active profile and an unnamed one both show the not-configured text.
            if (DBActive != null)
            {
                labelDBStatus.Text = !string.IsNullOrEmpty(DBActive.Name) ? "Item Database: " + DBActive.Name : "Item Database (not configured)";
                return;
            }
            labelDBStatus.Text = "Item Database (not configured)";
        }

        private void textBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The search text is trimmed and lowered, and a row matches when any of its cells
                // contains it, with case ignored. An empty search matches every row. Each row is
                // counted once, at its first matching cell.
                string searchText = textBoxSearch.Text.Trim().ToLower();
                matchIndices.Clear();
                currentMatchIndex = -1;
                foreach (ListViewItem item in listView1.Items)
                {
                    foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    {
                        if (subItem.Text.ToLower().Contains(searchText))
                        {
                            matchIndices.Add(listView1.Items.IndexOf(item));
                            break;
                        }
                    }
                }
                if (matchIndices.Count == 0)
                {
                    QUARILIXMessageDialog.Show("No matching item found.", "Search Result", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                    labelFound.Text = "Matches Found: 0";
                    return;
                }
                labelFound.Text = string.Format("Matches Found: {0}", matchIndices.Count);
                // The first match is selected and scrolled into view.
                currentMatchIndex = 0;
                UpdateSelectedMatch();
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (matchIndices.Count > 0)
            {
                // Wraps around: with 3 matches, Next from the third goes back to the first.
                currentMatchIndex = (currentMatchIndex + 1) % matchIndices.Count;
                UpdateSelectedMatch();
            }
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (matchIndices.Count > 0)
            {
                // Adding the count before the modulo keeps the index positive. From the first of 3
                // matches, (0 - 1 + 3) % 3 = 2, the last one.
                currentMatchIndex = (currentMatchIndex - 1 + matchIndices.Count) % matchIndices.Count;
                UpdateSelectedMatch();
            }
        }

        private void UpdateSelectedMatch()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.Selected = false;
            }
            // The stored indexes can point past the end if the list was reloaded after the search,
            // such as for a vendor with fewer items, so the row is checked against the list too.
            if (currentMatchIndex >= 0 && currentMatchIndex < matchIndices.Count && matchIndices[currentMatchIndex] < listView1.Items.Count)
            {
                listView1.Items[matchIndices[currentMatchIndex]].Selected = true;
                listView1.EnsureVisible(matchIndices[currentMatchIndex]);
            }
            // The label shows the current match's 1-based position.
            labelFound.Text = string.Format("Matches Found: {0}, Current Match: {1}", matchIndices.Count, currentMatchIndex + 1);
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (!HasActiveImportDatabase())
            {
                return;
            }
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Import files (*.xls;*.xlsx;*.csv;*.txt)|*.xls;*.xlsx;*.csv;*.txt|Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The selected vendor id is offered to the mapping form as text, as the
                    // default vendor number. All Vendors passes 0.
                    VendorInfo vendor = comboBoxVendorID.SelectedItem as VendorInfo;
                    string vendorNumber = vendor != null ? vendor.VendorId.ToString() : "";
                    try
                    {
                        // ImportMappingForm is given the file and the existing vendor numbers and
                        // returns the mapped rows. Errors from opening it land in the catch below.
                        using (ImportMappingForm mappingForm = new ImportMappingForm(openFileDialog.FileName, vendorNumber, GetExistingVendorNumbers()))
                        {
                            if (mappingForm.ShowDialog(this) == DialogResult.OK)
                            {
                                ImportMappedRows(mappingForm.Result);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Unable to open import file:\n\n" + ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                    }
                }
            }
        }

        private List<string> GetExistingVendorNumbers()
        {
            SortedSet<string> vendorNumbers = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            // With no active profile, or no connection, an empty list is returned without touching
            // a database.
            if (DBActive == null || string.IsNullOrWhiteSpace(DBActive.Name))
            {
                return vendorNumbers.ToList();
            }
            using (DbConnection connection = GetDatabaseConnection())
            {
                if (connection == null)
                {
                    return vendorNumbers.ToList();
                }
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    string vendorColumn = QuoteIdentifier(DBActive.ColumnName_VendorNumber);
                    // Reads distinct, non-empty vendor numbers as stored text. They are then
                    // trimmed, and the SortedSet removes duplicates with case ignored.
                    string query = "SELECT DISTINCT " + vendorColumn + " FROM " + QuoteIdentifier(DBActive.Table) + " WHERE " + vendorColumn + " IS NOT NULL AND " + vendorColumn + " <> '' ORDER BY " + vendorColumn;
                    using (DbCommand command = CreateCommand(query, connection))
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string vendorNumber = reader.GetValue(0)?.ToString()?.Trim();
                            if (!string.IsNullOrWhiteSpace(vendorNumber))
                            {
                                vendorNumbers.Add(vendorNumber);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged to the debug output, so callers get whatever was read
                    // before the failure.
                    Debug.WriteLine("Unable to load vendor numbers for import: " + ex.Message);
                }
            }
            return vendorNumbers.ToList();
        }

        private void ImportMappedRows(ImportMappingResult import)
        {
            try
            {
                if (import == null || import.Rows == null || import.Rows.Count == 0)
                {
                    QUARILIXMessageDialog.Show("No import rows were found.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                    return;
                }
                using (DbConnection connection = GetDatabaseConnection())
                {
                    if (connection == null)
                    {
                        return;
                    }
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // The next sequence is read once for the import's vendor number and then
                    // counted up locally for every inserted row.
                    int sequence = GetNextItemSequence(connection, import.VendorNumber);
                    int importedCount = 0;
                    foreach (Dictionary<string, string> row in import.Rows)
                    {
                        // One source row can produce several items when its cells hold
                        // slash-separated lists, as ExpandImportRow splits them.
                        foreach (ExpandedImportRow expandedRow in ExpandImportRow(row, import))
                        {
                            string description = expandedRow.Description;
                            // Rows without a description are skipped before a number is taken, so
                            // they leave no gaps in the sequence.
                            if (string.IsNullOrWhiteSpace(description))
                            {
                                continue;
                            }
                            // Item numbers are the vendor number followed by the sequence padded
                            // to four digits. Example: vendor 105 with a stored maximum of 1050041
                            // gives 1050042, then 1050043. Past 9999 the sequence takes five
                            // digits.
                            string itemNumber = import.VendorNumber + sequence.ToString("D4");
                            sequence++;
                            string vendorSku = expandedRow.VendorSku;
                            string targetPrice = expandedRow.TargetPrice;
                            string listPrice = expandedRow.ListPrice;
                            string quantity = expandedRow.Quantity;
                            string addedOn = expandedRow.AddedOn;
                            string showDate = expandedRow.ShowDate;
                            // Defaults: quantity 1, added on today, and the show date from the
                            // show-date picker. Both dates then go through NormalizeDateText, so
                            // they are stored as M/d/yyyy when they parse.
                            if (string.IsNullOrWhiteSpace(quantity))
                            {
                                quantity = "1";
                            }
                            if (string.IsNullOrWhiteSpace(addedOn))
                            {
                                addedOn = DateTime.Today.ToShortDateString();
                            }
                            if (string.IsNullOrWhiteSpace(showDate))
                            {
                                showDate = dateTimePicker1.Value.ToShortDateString();
                            }
                            addedOn = NormalizeDateText(addedOn);
                            showDate = NormalizeDateText(showDate);
                            // A missing list price takes the target price.
                            if (string.IsNullOrWhiteSpace(listPrice))
                            {
                                listPrice = targetPrice;
                            }
                            string query = "INSERT INTO " + DBActive.Table + " (" + DBActive.ColumnName_ItemNumber + ", " + DBActive.ColumnName_Description + ", " + DBActive.ColumnName_VendorSKU + ", " + DBActive.ColumnName_TargetPrice + ", " + DBActive.ColumnName_ListPrice + ", " + DBActive.ColumnName_VendorNumber + ", " + DBActive.ColumnName_Quantity + ", " + DBActive.ColumnName_AddedOn + ", " + DBActive.ColumnName_ShowDate + ") VALUES (@ItemNumber, @Description, @VendorSKU, @TargetPrice, @ListPrice, @VendorNumber, @Quantity, @AddedOn, @ShowDate)";
                            using (DbCommand command = CreateCommand(query, connection))
                            {
                                AddParameter(command, "@ItemNumber", itemNumber);
                                AddParameter(command, "@Description", description);
                                AddParameter(command, "@VendorSKU", vendorSku);
                                AddParameter(command, "@TargetPrice", targetPrice);
                                AddParameter(command, "@ListPrice", listPrice);
                                AddParameter(command, "@VendorNumber", import.VendorNumber);
                                AddParameter(command, "@Quantity", quantity);
                                AddParameter(command, "@AddedOn", addedOn);
                                AddParameter(command, "@ShowDate", showDate);
                                // Each row is inserted with its own command and no transaction. An
                                // error on any row stops the import in the outer catch, and the
                                // rows already inserted stay.
                                command.ExecuteNonQuery();
                                importedCount++;
                            }
                        }
                    }
                    toolStripStatusLabel1.Text = string.Format("Import successful: {0} rows", importedCount);
                    QUARILIXMessageDialog.Show(string.Format("Imported {0} rows.", importedCount), "Import", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                }
                // The vendor list and inventory are reloaded so a new vendor number appears. The
                // vendor reload can itself trigger a second inventory load.
                AddVendors();
                GetInventory();
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show("Error importing file: " + ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
            }
        }

        private bool HasActiveImportDatabase()
        {
            // Only MySQL and local SQLite profiles can import, the same two types
            // GetDatabaseConnection connects to.
            if (DBActive == null || string.IsNullOrWhiteSpace(DBActive.Name))
            {
                QUARILIXMessageDialog.Show("Select or create an active database profile before importing.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null);
                return false;
            }
            if (!DBActive.Type_MySQL && !DBActive.Type_LocalSQLite)
            {
                QUARILIXMessageDialog.Show("The active database profile must be MySQL or Local SQLite before importing.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, null);
                return false;
            }
            return true;
        }

        private IEnumerable<ExpandedImportRow> ExpandImportRow(Dictionary<string, string> row, ImportMappingResult import)
        {
            List<string> descriptions = SplitImportParts(GetImportValue(row, import.DescriptionHeader), false);
            List<string> targetPrices = SplitImportParts(GetImportValue(row, import.TargetPriceHeader), true);
            List<string> listPrices = SplitImportParts(GetImportValue(row, import.ListPriceHeader), true);
            List<string> vendorSkus = SplitImportParts(GetImportValue(row, import.VendorSkuHeader), true);
            List<string> quantities = SplitImportParts(GetImportValue(row, import.QuantityHeader), true);
            string addedOn = GetImportValue(row, import.AddedOnHeader);
            string showDate = GetImportValue(row, import.ShowDateHeader);
            // The row expands to as many items as its longest list. Example: description Red /
            // Blue with price 5 gives two items, both at 5, while prices 5/7 would give 5 and 7.
            // Both dates are shared by every item from the row.
            int rowCount = new int[] { descriptions.Count, targetPrices.Count, listPrices.Count, vendorSkus.Count, quantities.Count }.Max();
            for (int i = 0; i < rowCount; i++)
            {
                yield return new ExpandedImportRow
                {
                    Description = PickImportPart(descriptions, i),
                    TargetPrice = PickImportPart(targetPrices, i),
                    ListPrice = PickImportPart(listPrices, i),
                    VendorSku = PickImportPart(vendorSkus, i),
                    Quantity = PickImportPart(quantities, i),
                    AddedOn = addedOn,
                    ShowDate = showDate
                };
            }
        }

        private List<string> SplitImportParts(string value, bool allowBareSlash)
        {
            // A blank value becomes a single empty part, so it counts as one part and is repeated
            // for every item.
            if (string.IsNullOrWhiteSpace(value))
            {
                return new List<string> { "" };
            }
            // A spaced " / " always splits. A bare slash splits only when allowBareSlash is set,
            // which is true for prices, SKUs and quantities but false for descriptions, so a
            // description such as 1/2 inch stays whole.
            string[] parts = value.Contains(" / ")
                ? value.Split(new string[] { " / " }, StringSplitOptions.None)
                : allowBareSlash && value.Contains("/") ? value.Split('/') : new string[] { value };
            return parts.Select(part => part.Trim()).ToList();
        }

        private string PickImportPart(List<string> parts, int index)
        {
            // A single part applies to every index. A list with several parts gives an empty
            // string past its end, so a shorter list leaves later items blank for that field.
            // Example: parts A and B give an empty string at index 2.
            if (parts == null || parts.Count == 0)
            {
                return "";
            }
            if (parts.Count == 1)
            {
                return parts[0];
            }
            if (index >= parts.Count)
            {
                return "";
            }
            return parts[index];
        }

        private string GetImportValue(Dictionary<string, string> row, string header)
        {
            // A missing header, an unmapped field or a null cell all yield an empty string. Values
            // are trimmed.
            if (row == null || string.IsNullOrWhiteSpace(header) || !row.ContainsKey(header))
            {
                return "";
            }
            return row[header]?.Trim() ?? "";
        }

        private string NormalizeDateText(string value)
        {
            // Converts stored or imported date text to M/d/yyyy. Blank text and N/A give an empty
            // string.
            if (string.IsNullOrWhiteSpace(value) || value == "N/A")
            {
                return "";
            }
            string text = value.Trim();
            double oaDate;
            // Numbers from 30000 to 60000 are read as spreadsheet serial dates through FromOADate.
            // Example: 45000 becomes 3/15/2023. Other numbers fall through to the text formats.
            if (double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out oaDate) && oaDate >= 30000d && oaDate <= 60000d)
            {
                try
                {
                    return DateTime.FromOADate(oaDate).ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                }
                catch (ArgumentException)
                {
                }
            }
            // The exact formats are tried first in the invariant culture, then a general invariant
            // parse, then the current culture. Example: 2024-03-05 and 03/05/24 both become
            // 3/5/2024. Text that no parse accepts is returned trimmed and otherwise unchanged.
            string[] formats = new string[] { "M/d/yyyy", "MM/dd/yyyy", "M/d/yy", "MM/dd/yy", "yyyy-MM-dd", "yyyy-M-d" };
            DateTime parsed;
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)
                || DateTime.TryParse(text, out parsed))
            {
                return parsed.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            }
            return text;
        }

        private int GetNextItemSequence(DbConnection conn, string vendorNumber)
        {
            int sequence = 0;
            // Finds the largest item number that starts with the vendor number and returns one
            // more than its remaining digits. Example: vendor 105 with a maximum of 1050041 gives
            // 41 + 1 = 42. With no match, or a suffix that is not an integer, the sequence stays 0
            // and the result is 1.
            string query = "SELECT MAX(" + DBActive.ColumnName_ItemNumber + ") FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_ItemNumber + " LIKE @Prefix";
            using (DbCommand command = CreateCommand(query, conn))
            {
                AddParameter(command, "@Prefix", vendorNumber + "%");
                object result = command.ExecuteScalar();
                if (result != DBNull.Value && result != null)
                {
                    string maxItemNumber = result.ToString();
                    if (maxItemNumber.StartsWith(vendorNumber) && maxItemNumber.Length > vendorNumber.Length)
                    {
                        int.TryParse(maxItemNumber.Substring(vendorNumber.Length), out sequence);
                    }
                }
            }
            return sequence + 1;
        }

        private int GetMaxValueFromDatabase(DbConnection conn, string columnName)
        {
            // Returns the column's largest value when it parses as an integer, and 0 otherwise.
            string query = "SELECT MAX(" + columnName + ") FROM " + DBActive.Table;
            using (DbCommand command = CreateCommand(query, conn))
            {
                object result = command.ExecuteScalar();
                int maxValue;
                if (result != DBNull.Value && int.TryParse(result.ToString(), out maxValue))
                {
                    return maxValue;
                }
                return 0;
            }
        }

        private void buttonLV2Print_Click(object sender, EventArgs e)
        {
            // The row count and page number are reset for each print job, and the chosen printer
            // prints in landscape.
            totalItems = listView2.Items.Count;
            currentPage = 1;
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            printDocument.DefaultPageSettings.Landscape = true;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDocument.Print();
            }
        }

        /// <summary>
        /// Draws listView2's rows from printRowIndex down to the page number; the rest go on the
        /// next page (HasMorePages) under the same headings, and after the last page printRowIndex
        /// starts again at 0. currentPage is incremented on each page, and the print button resets
        /// it.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font headerFont = new Font("Arial", 10f, FontStyle.Bold);
            Font bodyFont = new Font("Arial", 9f);
            Font titleFont = new Font("Arial", 12f, FontStyle.Bold);
            float bodyHeight = bodyFont.GetHeight(e.Graphics);
            float headerHeight = headerFont.GetHeight(e.Graphics);
            float x = e.MarginBounds.Left;
            float y = e.MarginBounds.Top;

            string title = "Runlist for: " + comboBoxShowDate.SelectedItem?.ToString();
            // The title is right-aligned by measuring its width. It names the selected show date
            // and is blank after the colon when nothing is selected.
            e.Graphics.DrawString(title, titleFont, Brushes.Black, e.MarginBounds.Right - e.Graphics.MeasureString(title, titleFont).Width, y);
            y += headerHeight + 15f;
            e.Graphics.DrawString(string.Format("Total Items in show: {0}", totalItems), bodyFont, Brushes.Black, x, y);
            y += bodyHeight + 15f;

            x = e.MarginBounds.Left;
            e.Graphics.DrawString("Item Number", headerFont, Brushes.Black, x, y);
            // Column positions: the item number at the margin, the description 95 further, then
            // target price, list price, SKU and quantity spaced 90 apart after the 425-wide
            // description column. Rows use the same offsets.
            x += 95f;
            e.Graphics.DrawString("Description", headerFont, Brushes.Black, x, y);
            x += 425f;
            e.Graphics.DrawString("Target Price", headerFont, Brushes.Black, x, y);
            x += 90f;
            e.Graphics.DrawString("List Price", headerFont, Brushes.Black, x, y);
            x += 90f;
            e.Graphics.DrawString("Vendor SKU", headerFont, Brushes.Black, x, y);
            x += 90f;
            e.Graphics.DrawString("Quantity", headerFont, Brushes.Black, x, y);
            x += 90f;
            y += headerHeight;
            e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left, y, e.MarginBounds.Right, y);
            y += 5f;

            foreach (ListViewItem item in listView2.Items.Cast<ListViewItem>().Skip(printRowIndex))
            {
                // A row is drawn only if it ends at least 20 units above the bottom margin,
                // leaving room for the page number. Otherwise the page ends, and the next page
                // resumes from printRowIndex.
                if (y + bodyHeight > e.MarginBounds.Bottom - 20)
                {
                    e.HasMorePages = true;
                    break;
                }
                printRowIndex++;
                x = e.MarginBounds.Left;
                e.Graphics.DrawString(item.SubItems[0].Text, bodyFont, Brushes.Black, x, y);
                x += 95f;
                string description = item.SubItems[1].Text;
                // Descriptions longer than 65 characters are cut to 65 plus an ellipsis so they
                // fit the 425-unit column.
                if (description.Length > 65)
                {
                    description = description.Substring(0, 65) + "...";
                }
                e.Graphics.DrawString(description, bodyFont, Brushes.Black, x, y);
                x += 425f;
                e.Graphics.DrawString(item.SubItems[2].Text, bodyFont, Brushes.Black, x, y);
                x += 90f;
                e.Graphics.DrawString(item.SubItems[3].Text, bodyFont, Brushes.Black, x, y);
                x += 90f;
                e.Graphics.DrawString(item.SubItems[4].Text, bodyFont, Brushes.Black, x, y);
                x += 90f;
                e.Graphics.DrawString(item.SubItems[5].Text, bodyFont, Brushes.Black, x, y);
                y += bodyHeight;
                e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left, y, e.MarginBounds.Right, y);
            }
            if (!e.HasMorePages)
            {
                printRowIndex = 0;
            }
            e.Graphics.DrawString(string.Format("Page {0}", currentPage++), bodyFont, Brushes.Black, e.MarginBounds.Right - 100, e.MarginBounds.Bottom - 20);
        }

        private void LoadFilesIntoListView(string directoryPath)
        {
            try
            {
                listViewDocs.Items.Clear();
                // Only PDF files directly in the folder are listed.
                string[] files = Directory.GetFiles(directoryPath, "*.pdf");
                // The folder is kept in the hidden label. The double-click handler combines it
                // with the file name to open the file.
                labelCurrentPath.Text = directoryPath;
                foreach (string file in files)
                {
                    ListViewItem item = new ListViewItem(Path.GetFileName(file));
                    item.ImageKey = "pdf";
                    item.SubItems.Add("PDF");
                    item.SubItems.Add(new FileInfo(file).Length.ToString());
                    listViewDocs.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show("Error loading files: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
            }
        }

        private void buttonLoadDocs_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.Description = "Select a folder to load files from:";
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedPath = folderDialog.SelectedPath;
                    LoadFilesIntoListView(selectedPath);
                }
            }
        }

        private void InitializeImageList()
        {
            imageList = new ImageList();
            imageList.ImageSize = new Size(32, 32);
            listViewDocs.SmallImageList = imageList;
            imageList.Images.Add("pdf", Image.FromFile(Path.Combine(Application.StartupPath, "pdf.ico")));
        }

        private void listViewDocs_DoubleClick(object sender, EventArgs e)
        {
            // Opens the selected file through Process.Start, and any failure is shown in a dialog.
            if (listViewDocs.SelectedItems.Count > 0)
            {
                string fileName = listViewDocs.SelectedItems[0].Text;
                string filePath = Path.Combine(labelCurrentPath.Text, fileName);
                try
                {
                    Process.Start(filePath);
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error opening file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
        }

        private void button_SaveDocument_Click(object sender, EventArgs e)
        {
            totalItems = listView2.Items.Count;
            string runListFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Run List Files");
            // The suggested name comes from the selected show date, or from today when none is
            // selected. Example: 3/5/2024 gives 3-5-2024_Runlist.pdf.
            string fileName = (comboBoxShowDate.SelectedItem != null
                ? DateTime.Parse(comboBoxShowDate.SelectedItem.ToString(), CultureInfo.InvariantCulture).ToString("M-d-yyyy")
                : DateTime.Now.ToString("M-d-yyyy")) + "_Runlist.pdf";
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = runListFolder;
                saveFileDialog.FileName = fileName;
                saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // A separate document printed to file through the Windows print-to-PDF
                    // printer, with the same page handler, so printRowIndex and currentPage are
                    // shared with the PRINT button.
                    PrintDocument pdfDocument = new PrintDocument();
                    pdfDocument.DefaultPageSettings.Landscape = true;
                    pdfDocument.PrinterSettings.PrinterName = "Microsoft Print to PDF";
                    pdfDocument.PrintPage += (s, ev) => PrintDocument_PrintPage(s, ev);
                    pdfDocument.PrinterSettings.PrintFileName = saveFileDialog.FileName;
                    pdfDocument.PrinterSettings.PrintToFile = true;
                    try
                    {
                        pdfDocument.Print();
                        QUARILIXMessageDialog.Show("Document saved successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, null);
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Error saving document: " + ex.Message, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                    }
                }
            }
            // The Run List Files folder is reloaded afterwards, even when the file was saved
            // elsewhere or the dialog was cancelled.
            LoadFilesIntoListView(runListFolder);
        }

        public void LoadTotals()
        {
            using (DbConnection connection = GetDatabaseConnection())
            {
                try
                {
                    connection.Open();
                    EnsureLocalSQLiteSchema(connection);
                    // The total counts every row in the table, whichever vendor is selected.
                    string totalQuery = "SELECT COUNT(*) AS TotalItems FROM " + DBActive.Table;
                    using (DbCommand command = CreateCommand(totalQuery, connection))
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            int total = Convert.ToInt32(reader["TotalItems"]);
                            labelTotItems.Text = string.Format("Total Items: {0}", total);
                        }
                    }

                    flowLayoutPanelSummary.Controls.Clear();
                    flowLayoutPanelSummary.FlowDirection = FlowDirection.TopDown;
                    flowLayoutPanelSummary.AutoSize = true;
                    flowLayoutPanelSummary.WrapContents = false;

                    // Counts are merged after normalizing, so one date stored as 2024-03-05 and as
                    // 3/5/2024 adds into one entry. Example: 3 rows and 2 rows give 3/5/2024 | 5
                    // Items. Blank dates are grouped as N/A.
                    Dictionary<string, int> countsByDate = new Dictionary<string, int>();
                    string groupQuery = "SELECT " + DBActive.ColumnName_ShowDate + ", COUNT(*) AS ItemCount FROM " + DBActive.Table + " GROUP BY " + DBActive.ColumnName_ShowDate;
                    using (DbCommand command = CreateCommand(groupQuery, connection))
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string showDate = NormalizeDateText(reader[DBActive.ColumnName_ShowDate]?.ToString());
                            if (string.IsNullOrWhiteSpace(showDate))
                            {
                                showDate = "N/A";
                            }
                            int count = Convert.ToInt32(reader["ItemCount"]);
                            if (!countsByDate.ContainsKey(showDate))
                            {
                                countsByDate[showDate] = 0;
                            }
                            countsByDate[showDate] += count;
                        }
                    }

                    labelTotShows.Text = string.Format("Distinct Show Dates: {0}", countsByDate.Count);
                    // Entries are ordered by date. Keys that do not parse, such as N/A, sort last.
                    foreach (KeyValuePair<string, int> entry in countsByDate.OrderBy(item =>
                    {
                        DateTime date;
                        return DateTime.TryParse(item.Key, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MaxValue;
                    }))
                    {
                        Label summaryLabel = new Label
                        {
                            Text = string.Format("{0} | {1} Items", entry.Key, entry.Value),
                            AutoSize = true,
                            Font = new Font("Arial", 10f, FontStyle.Bold),
                            Margin = new Padding(5)
                        };
                        flowLayoutPanelSummary.Controls.Add(summaryLabel);
                    }
                }
                catch (Exception ex)
                {
                    QUARILIXMessageDialog.Show("Error loading totals: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
                }
            }
        }

        private void ButtonTab1_Click(object sender, EventArgs e)
        {
            BringPanelToFront(panelDBFull);
            UpdateButtonColors(ButtonTab1);
        }

        private void ButtonTab2_Click(object sender, EventArgs e)
        {
            BringPanelToFront(panelRunList);
            UpdateButtonColors(ButtonTab2);
        }

        private void BringPanelToFront(Panel panelToBring)
        {
            // Both tab panels are hidden, then the chosen one is raised, the layout refreshed, and
            // only then shown.
            HideAllPanels();
            panelToBring.BringToFront();
            LayoutWorkspacePanels();
            panelToBring.Visible = true;
        }

        private void HideAllPanels()
        {
            foreach (Panel panel in new Panel[] { panelDBFull, panelRunList })
            {
                panel.Visible = false;
            }
        }

        private void UpdateButtonColors(Button activeButton)
        {
            // The active tab turns blue with black text, and the other turns black with white
            // text.
            foreach (Button button in new Button[] { ButtonTab1, ButtonTab2 })
            {
                if (button == activeButton)
                {
                    button.BackColor = Color.DeepSkyBlue;
                    button.ForeColor = Color.Black;
                }
                else
                {
                    button.BackColor = Color.Black;
                    button.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// The config is rewritten on every close, with the profile list, the active profile and
        /// the network settings.
        /// </summary>
        private void MDIParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            Create_Config();
        }

        private class ExpandedImportRow
        {
            /// <summary>
            /// One item produced from an import row after its slash-separated cells are split.
            /// Every field stays text, as it goes to the database.
            /// </summary>
            public string Description { get; set; }
            public string TargetPrice { get; set; }
            public string ListPrice { get; set; }
            public string VendorSku { get; set; }
            public string Quantity { get; set; }
            public string AddedOn { get; set; }
            public string ShowDate { get; set; }
        }
    }
}
