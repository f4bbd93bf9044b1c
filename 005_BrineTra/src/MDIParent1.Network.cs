/*
 * Holds the main window's non-visual plumbing: the crawl list sent to the NDI renderer, database
 * profiles and single-item lookup, configuration load and save, UDP senders and listeners, and a
 * TCP command server. StartNetworkServices needs LoadConfiguration to have run first, because the
 * four UDP_Params objects whose ports it binds are created only there. LoadConfiguration ends by
 * refreshing the profiles and applying the active connection, and LookupItem works only after
 * that. Crawl, logo and configuration changes reach the renderer through ndiBehaviorInstance
 * followed by MarkGraphicsDataDirty. Background threads touch the window only through Invoke or
 * BeginInvoke, and the UDP listener state is static, so every window instance of this class shares
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using WelteVan;

namespace BrineTra
{
    /// <summary>
    /// Crawl, database profiles and item lookup, configuration, UDP (ItemView sends and the four
    /// remote-entry listeners) and the automation command server.
    /// </summary>
    public partial class MDIParent1
    {
        #region Crawl

        /// <summary>
        /// Set by the start button and cleared only when UpdateNDICrawlLogic finds the crawl list
        /// empty. While it is false the renderer is sent an empty list, even when items are queued.
        /// </summary>
        private bool crawlRunning;

        /// <summary>'---' means a text separator; kept in labelCRSepPath, which the renderer reads.</summary>
        public string CrawlSeparatorFileName
        {
            get { return labelCRSepPath.Text; }
            // A null value is stored as an empty string, so the renderer never reads a null label
            // text.
            set { labelCRSepPath.Text = value ?? ""; }
        }

        /// <summary>
        /// Returns the crawl entries in list order with blank ones dropped, so a list that holds
        /// only whitespace counts as empty and stops the crawl.
        /// </summary>
        private List<string> CrawlListItems()
        {
            // The dialog calls back while it is still being constructed (its separator sync).
            if (crawlDialog == null)
                return new List<string>();
            // Cast<object> is needed because the ListBox item collection is not generic.
            return crawlDialog.ListBoxCrawl.Items.Cast<object>().Select(o => o.ToString()).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
        }

        public void ButtonCrawlStart_Click(object sender, EventArgs e)
        {
            // The flag is raised before the push, or UpdateNDICrawlLogic would send an empty list.
            // If the crawl list is empty, the push clears the flag again at once.
            crawlRunning = true;
            UpdateNDICrawlLogic();
            LogMessage("Crawl started");
        }

        /// <summary>Copies the selected messages into the crawl list (a running crawl picks them up).</summary>
        public void ButtonSendToCrawl_Click(object sender, EventArgs e)
        {
            // The Contains check compares with Equals, so a text already in the crawl list is not
            // added a second time.
            foreach (object message in crawlDialog.listBoxMessages.SelectedItems)
            {
                if (!crawlDialog.ListBoxCrawl.Items.Contains(message))
                    crawlDialog.ListBoxCrawl.Items.Add(message);
            }
            // If no crawl is running, this push only sends the renderer an empty list.
            UpdateNDICrawlLogic();
        }

        /// <summary>Loads a text file of crawl entries, one per line, into the message list.</summary>
        public void ButtonCFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Title = "Crawl text file", Filter = "Text Files|*.txt|All Files|*.*" })
            {
                // Cancelling leaves the current message list untouched, because the clear happens
                // only after a file is chosen.
                if (dialog.ShowDialog(crawlDialog) != DialogResult.OK)
                    return;
                crawlDialog.listBoxMessages.Items.Clear();
                // Blank lines are dropped and every kept line is trimmed, so a file with three
                // non-blank lines gives three messages.
                foreach (string line in File.ReadAllLines(dialog.FileName).Where(l => !string.IsNullOrWhiteSpace(l)))
                    crawlDialog.listBoxMessages.Items.Add(line.Trim());
            }
        }

        /// <summary>
        /// Pushes the crawl list to the renderer while the crawl runs; an emptied list (KILL) stops
        /// it.
        /// </summary>
        public void UpdateNDICrawlLogic()
        {
            List<string> items = CrawlListItems();
            // An empty list is the stop signal. The flag stays off afterwards, so items sent later
            // are not shown until the start button is pressed again.
            if (items.Count == 0)
                crawlRunning = false;
            // While the crawl is stopped, the renderer gets an empty list rather than the queued
            // items.
            ndiBehaviorInstance.SetCrawlItems(crawlRunning ? items : new List<string>());
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        #endregion

        #region Database profiles and item lookup

        /// <summary>
        /// A non-generic list of DBProfile objects. Readers filter it with OfType&lt;DBProfile&gt;,
        /// so any other element type is skipped when saving or when the active profile is chosen.
        /// </summary>
        public ArrayList DBProfiles = new ArrayList();
        /// <summary>
        /// Holds an unnamed profile until LoadConfiguration selects one by name.
        /// ApplyActiveDatabaseConnection treats a profile with no name as no database.
        /// </summary>
        public DBProfile DBActive = new DBProfile();
        /// <summary>
        /// Null means there is no lookup source, and LookupItem then returns false at once. Only
        /// ApplyActiveDatabaseConnection sets it.
        /// </summary>
        private string dbConnectionString;
        /// <summary>
        /// The number of the item last found by LookupItem. A failed lookup leaves it unchanged.
        /// </summary>
        private string lookupItemNumber;

        public static string GetSharedDatabaseFolder()
        {
            // Lives under the per-user roaming application data folder, so each Windows user has a
            // separate copy.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "Shared", "Database");
        }

        /// <summary>A bare file name lives in the shared folder; a rooted path is kept.</summary>
        public static string GetSQLiteDatabasePath(string p)
        {
            // A blank argument falls back to the default file name. For example, 'stock.db'
            // becomes the shared folder plus 'stock.db', while 'C:\data\stock.db' is returned as
            // it is.
            string path = string.IsNullOrWhiteSpace(p) ? "quarilix_local.db" : p.Trim();
            return Path.IsPathRooted(path) ? path : Path.Combine(GetSharedDatabaseFolder(), path);
        }

        private static string ProfilesFilePath()
        {
            return Path.Combine(GetSharedDatabaseFolder(), "db_profiles.json");
        }

        /// <summary>
        /// Reloads the shared db_profiles.json (the file 001 keeps) and adds a profile for every
        /// SQLite file in the shared folder that none points at.
        /// </summary>
        public void RefreshSharedDatabaseProfiles()
        {
            // Starts empty, so a missing or unreadable file still leaves a usable list.
            var loaded = new List<DBProfile>();
            try
            {
                if (File.Exists(ProfilesFilePath()))
                    loaded = JsonConvert.DeserializeObject<List<DBProfile>>(File.ReadAllText(ProfilesFilePath())) ?? loaded;
            }
            catch (JsonException ex)
            {
                // Only malformed JSON is caught here. Reading errors from the file system
                // propagate to the caller.
                LogMessage("DB profiles not read: " + ex.Message);
            }
            // Profiles made in this session but not yet saved are kept.
            foreach (DBProfile profile in DBProfiles)
            {
                // Profiles are matched by Name, ordinal and case-sensitive, so a profile from the
                // file wins over an in-memory one with the same name.
                if (!loaded.Any(p => p.Name == profile.Name))
                    loaded.Add(profile);
            }
            string folder = GetSharedDatabaseFolder();
            if (Directory.Exists(folder))
            {
                // The extension tests are case-sensitive, so a file named 'DATA.DB' is not picked
                // up.
                foreach (string file in Directory.GetFiles(folder).Where(f => f.EndsWith(".db") || f.EndsWith(".sqlite") || f.EndsWith(".sqlite3")))
                {
                    // A file counts as covered when some SQLite profile resolves to it, with full
                    // paths compared case-insensitively. Each profile resolves LocalDatabasePath,
                    // or Database when that is blank, the same way ApplyActiveDatabaseConnection
                    // does, so a bare file name in a profile matches the file in the shared
                    // folder.
                    if (loaded.Any(p => p.Type_LocalSQLite && string.Equals(GetSQLiteDatabasePath(string.IsNullOrWhiteSpace(p.LocalDatabasePath) ? p.Database : p.LocalDatabasePath), file, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    // Added profiles use fixed table and column names. For example, a file
                    // 'stock.db' gets the name 'Local - stock', and two files that differ only in
                    // extension get the same name.
                    loaded.Add(new DBProfile
                    {
                        Name = "Local - " + Path.GetFileNameWithoutExtension(file),
                        Type_LocalSQLite = true,
                        Database = file,
                        LocalDatabasePath = file,
                        Table = "quarilix_data",
                        ColumnName_ItemNumber = "ItemNumber",
                        ColumnName_VendorNumber = "VendorNumber",
                        ColumnName_VendorSKU = "VendorSKU",
                        ColumnName_Description = "Description",
                        ColumnName_ListPrice = "ListPrice",
                        ColumnName_TargetPrice = "TargetPrice",
                    });
                }
            }
            // The list is refilled in place rather than replaced, so anything holding the
            // DBProfiles reference sees the new contents.
            DBProfiles.Clear();
            DBProfiles.AddRange(loaded);
            // DBActive is pointed at the reloaded object with the same name, so later edits go to
            // the instance in DBProfiles. With no match, the old object is kept even though it is
            // no longer in the list.
            DBProfile active = loaded.FirstOrDefault(p => p.Name == DBActive?.Name);
            if (active != null)
                DBActive = active;
        }

        private void SaveDBProfiles()
        {
            try
            {
                Directory.CreateDirectory(GetSharedDatabaseFolder());
                // Only DBProfile elements are written, as indented JSON. The folder is created
                // first because it may not exist yet.
                File.WriteAllText(ProfilesFilePath(), JsonConvert.SerializeObject(DBProfiles.OfType<DBProfile>().ToList(), Formatting.Indented));
            }
            catch (Exception ex)
            {
                // A failed save is only logged, and the in-memory profiles stay as they are.
                LogMessage("DB profiles not saved: " + ex.Message);
            }
        }

        /// <summary>Makes DBActive the source of item lookups (MySQL or local SQLite).</summary>
        public void ApplyActiveDatabaseConnection()
        {
            // Cleared first, so a profile that cannot be turned into a connection leaves no string
            // from the previous profile.
            dbConnectionString = null;
            if (DBActive == null || string.IsNullOrEmpty(DBActive.Name))
            {
                SetDBStatusLabel();
                return;
            }
            if (DBActive.Type_LocalSQLite)
            {
                string path = GetSQLiteDatabasePath(string.IsNullOrWhiteSpace(DBActive.LocalDatabasePath) ? DBActive.Database : DBActive.LocalDatabasePath);
                // Uses the System.Data.SQLite connection-string form with the resolved absolute or
                // shared-folder path.
                dbConnectionString = "Data Source=" + path + ";Version=3;";
            }
            else if (DBActive.Type_MySQL && uint.TryParse(DBActive.Port, out uint port))
            {
                // Reached only when the MySQL profile's Port parses as an unsigned 32-bit number.
                // Otherwise, or when neither type flag is set, the string stays null and the
                // status label shows '(no connection)'.
                dbConnectionString = new MySqlConnectionStringBuilder
                {
                    Server = DBActive.Server,
                    Port = port,
                    UserID = DBActive.Username,
                    Password = DBActive.Password,
                    Database = DBActive.Database,
                    AllowZeroDateTime = true,
                }.ToString();
            }
            SetDBStatusLabel();
        }

        public void SetDBStatusLabel()
        {
            // Examples: profile 'Stock' with a connection string shows 'DB: Stock', without one
            // 'DB: Stock (no connection)', and no profile shows 'DB: none'. A profile actually
            // named 'none' never shows the suffix.
            string name = DBActive == null || string.IsNullOrEmpty(DBActive.Name) ? "none" : DBActive.Name;
            labelDBStatus.Text = "DB: " + name + (dbConnectionString == null && name != "none" ? " (no connection)" : "");
        }

        private DbConnection OpenItemConnection()
        {
            // The provider follows the active profile's type. Open can throw, and LookupItem
            // catches that.
            DbConnection connection = DBActive.Type_LocalSQLite ? (DbConnection)new SQLiteConnection(dbConnectionString) : new MySqlConnection(dbConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Fills the entry boxes from the active profile's table (first row whose item-number
        /// column equals the number). Returns false when there is no profile, no row or an error.
        /// </summary>
        public bool LookupItem(string itemNumber)
        {
            // A blank item number or a missing connection string returns false without logging
            // anything.
            if (dbConnectionString == null || string.IsNullOrWhiteSpace(itemNumber))
                return false;
            try
            {
                using (DbConnection connection = OpenItemConnection())
                using (DbCommand command = connection.CreateCommand())
                {
                    // Table and column names are taken from the profile as text; only the item
                    // number goes in as a parameter, trimmed.
                    command.CommandText = "SELECT * FROM " + DBActive.Table + " WHERE " + DBActive.ColumnName_ItemNumber + " = @ItemNumber";
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@ItemNumber";
                    parameter.Value = itemNumber.Trim();
                    command.Parameters.Add(parameter);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        // Only the first row is used, and any further matches are ignored.
                        if (!reader.Read())
                        {
                            LogMessage("Item " + itemNumber + " not found in " + DBActive.Name);
                            return false;
                        }
                        // A column name missing from the result gives an empty string through
                        // ReadColumn, so a wrong name in the profile blanks the box instead of
                        // failing the lookup.
                        TextBoxDescription.Text = ReadColumn(reader, DBActive.ColumnName_Description);
                        TextBoxPrice.Text = ReadColumn(reader, DBActive.ColumnName_TargetPrice);
                        TextBoxListPrice.Text = ReadColumn(reader, DBActive.ColumnName_ListPrice);
                        IVal_Main.VSKU = ReadColumn(reader, DBActive.ColumnName_VendorSKU);
                        // Stores the item number as passed in, untrimmed, even though the query
                        // used the trimmed value.
                        lookupItemNumber = itemNumber;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Connection, SQL and reading errors all end here and are reported as a failed
                // lookup.
                LogMessage("Item lookup failed: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Scans every field and takes the first name that matches, ignoring case. A null value
        /// gives an empty string, and other values are formatted with the invariant culture, so
        /// 12.5 reads '12.5' under any locale.
        /// </summary>
        private static string ReadColumn(DbDataReader reader, string column)
        {
            if (string.IsNullOrEmpty(column))
                return "";
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
                    return reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
            }
            return "";
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Set in LoadConfiguration, and stays null if construction throws. UpdateConfiguration
        /// then skips writing the file.
        /// </summary>
        private Config_File configFile;

        /// <summary>
        /// Reads the machine configuration (WelteVan config file) and the shared DB profiles.
        /// </summary>
        private void LoadConfiguration()
        {
            // Defaults are set first, so a field missing from the file, or a file that cannot be
            // read, still leaves working ports.
            udp_Params_Item_View = new UDP_Params(true, Constants_IPSetup.Local_UDP_Port_Item_View_Default, Constants_IPSetup.Remote_UDP_Port_Item_View_Default);
            udp_Params_Item_Input = new UDP_Params(true, Constants_IPSetup.Local_UDP_Port_Item_Input_Default, Constants_IPSetup.Remote_UDP_Port_Item_Input_Default);
            udp_Params_Item_Request = new UDP_Params(true, Constants_IPSetup.Local_UDP_Port_Item_Request_Default, Constants_IPSetup.Remote_UDP_Port_Item_Request_Default);
            udp_Params_Bid = new UDP_Params(true, Constants_IPSetup.Local_UDP_Port_Bidding_Default, Constants_IPSetup.Remote_UDP_Port_Bidding_Default);
            Enable_Item_View = Constants_IPSetup.Enable_Item_View_Default;
            // Held until the profiles are loaded, because the named profile can only be found
            // after that.
            string activeName = null;
            try
            {
                configFile = new Config_File(Constants.Product_Group, Constants.Product_Family, Constants.Product_Name);
                // WriteConfiguration is passed in as the writer, and the lambda receives the
                // stored fields. Names not in the switch are ignored.
                configFile.Init_Config_File(WriteConfiguration, fields =>
                {
                    foreach (Named_Field field in fields)
                    {
                        switch (field.Name)
                        {
                            case Constants.name_LL1_Text: Text_LL1 = field.Field; break;
                            case Constants.name_LL2_Text: Text_LL2 = field.Field; break;
                            case Constants.name_LR_Logo: NetworkLogo_FullFilename_Site = field.Field; break;
                            // A setting is true only for the exact text 'True', the form
                            // bool.ToString produces in WriteConfiguration; 'true' or any other
                            // text reads as false.
                            case Constants.name_Save_Layout_Without_Asking: SaveLayoutWithoutAsking = field.Field == "True"; break;
                            case Constants.name_PXMode_Test: PXModeTest = field.Field == "True"; break;
                            case Constants.name_Database_Active: activeName = field.Field; break;
                            case "Enable_Item_View": Enable_Item_View = field.Field == "True"; break;
                            // Port keeps the current default when the text is not a whole number
                            // from 0 to 65535.
                            case Constants_IPSetup.NM_Local_UDP_Port_Item_View: udp_Params_Item_View.Local_UDP_Port = Port(field.Field, udp_Params_Item_View.Local_UDP_Port); break;
                            case Constants_IPSetup.NM_Remote_UDP_Port_Item_View: udp_Params_Item_View.Remote_UDP_Port = Port(field.Field, udp_Params_Item_View.Remote_UDP_Port); break;
                            case Constants_IPSetup.NM_IP_Broadcast_Enable_Item_View: udp_Params_Item_View.IP_Broadcast_Enable = field.Field == "True"; break;
                            case Constants_IPSetup.NM_Local_UDP_Port_Item_Input: udp_Params_Item_Input.Local_UDP_Port = Port(field.Field, udp_Params_Item_Input.Local_UDP_Port); break;
                            case Constants_IPSetup.NM_Remote_UDP_Port_Item_Input: udp_Params_Item_Input.Remote_UDP_Port = Port(field.Field, udp_Params_Item_Input.Remote_UDP_Port); break;
                            case Constants_IPSetup.NM_Local_UDP_Port_Item_Request: udp_Params_Item_Request.Local_UDP_Port = Port(field.Field, udp_Params_Item_Request.Local_UDP_Port); break;
                            case Constants_IPSetup.NM_Remote_UDP_Port_Item_Request: udp_Params_Item_Request.Remote_UDP_Port = Port(field.Field, udp_Params_Item_Request.Remote_UDP_Port); break;
                            case Constants_IPSetup.NM_Local_UDP_Port_Bidding: udp_Params_Bid.Local_UDP_Port = Port(field.Field, udp_Params_Bid.Local_UDP_Port); break;
                            // Each field with this name becomes one endpoint built from its nested
                            // list, so repeated entries give several endpoints in file order.
                            case Constants_IPSetup.NM_IP_Remote_Entry_Item_View:
                                var endpoint = new RemoteEndpoint();
                                foreach (Named_Field entry in field.List)
                                {
                                    switch (entry.Name)
                                    {
                                        case Constants_Remote_Endpoint.NM_RE_Active: endpoint.Active = entry.Field == "True"; break;
                                        // An address that cannot be parsed becomes IPAddress.Any,
                                        // and a bad port becomes 0.
                                        case Constants_Remote_Endpoint.NM_RE_IP_Address: endpoint.IP = IPAddress.TryParse(entry.Field, out IPAddress ip) ? ip : IPAddress.Any; break;
                                        case Constants_Remote_Endpoint.NM_RE_UDP_Port: endpoint.UDP_Port = Port(entry.Field, 0); break;
                                        case Constants_Remote_Endpoint.NM_RE_Dmsg: endpoint.Dmsg = entry.Field == "True"; break;
                                        case Constants_Remote_Endpoint.NM_RE_Emsg: endpoint.Emsg = entry.Field == "True"; break;
                                        case Constants_Remote_Endpoint.NM_RE_UserName: endpoint.UserName = entry.Field; break;
                                        case Constants_Remote_Endpoint.NM_RE_HostName: endpoint.MachineName = entry.Field; break;
                                    }
                                }
                                udp_Params_Item_View.IP_Endpoint_List.Add(endpoint);
                                break;
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Errors go to the console rather than LogMessage, and fields read before the
                // error stay applied.
                Console.WriteLine("Configuration not read: " + ex.Message);
            }
            // The stored lower-left texts are put on air at start-up.
            Text_LL1_Active = Text_LL1;
            Text_LL2_Active = Text_LL2;
            if (!string.IsNullOrEmpty(NetworkLogo_FullFilename_Site))
                UpdateNetworkLogo_Site(NetworkLogo_FullFilename_Site);
            // Profiles must be loaded before the saved active name can be matched against them.
            RefreshSharedDatabaseProfiles();
            // A saved name that matches no profile keeps the current DBActive.
            DBActive = DBProfiles.OfType<DBProfile>().FirstOrDefault(p => p.Name == activeName) ?? DBActive;
            ApplyActiveDatabaseConnection();
        }

        private void WriteConfiguration()
        {
            // The reader in LoadConfiguration matches fields by name, so the order here only
            // affects the layout of the file.
            var fields = new ArrayList
            {
                new Named_Field(Constants_Config_File.NM_Product_Group, Constants.Product_Group),
                new Named_Field(Constants_Config_File.NM_Product_Family, Constants.Product_Family),
                new Named_Field(Constants_Config_File.NM_Product_Name, Constants.Product_Name),
                new Named_Field(Constants_Config_File.NM_Product_Version, Constants.Product_Version),
                new Named_Field(Constants.name_LL1_Text, Text_LL1 ?? ""),
                new Named_Field(Constants.name_LL2_Text, Text_LL2 ?? ""),
                new Named_Field(Constants.name_LR_Logo, NetworkLogo_FullFilename_Site ?? ""),
                new Named_Field(Constants.name_Save_Layout_Without_Asking, SaveLayoutWithoutAsking.ToString()),
                new Named_Field(Constants.name_PXMode_Test, PXModeTest.ToString()),
                new Named_Field(Constants.name_Database_Active, DBActive?.Name ?? ""),
                new Named_Field("Enable_Item_View", Enable_Item_View.ToString()),
                new Named_Field(Constants_IPSetup.NM_Local_UDP_Port_Item_View, udp_Params_Item_View.Local_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_Remote_UDP_Port_Item_View, udp_Params_Item_View.Remote_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_IP_Broadcast_Enable_Item_View, udp_Params_Item_View.IP_Broadcast_Enable.ToString()),
                new Named_Field(Constants_IPSetup.NM_Local_UDP_Port_Item_Input, udp_Params_Item_Input.Local_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_Remote_UDP_Port_Item_Input, udp_Params_Item_Input.Remote_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_Local_UDP_Port_Item_Request, udp_Params_Item_Request.Local_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_Remote_UDP_Port_Item_Request, udp_Params_Item_Request.Remote_UDP_Port.ToString()),
                new Named_Field(Constants_IPSetup.NM_Local_UDP_Port_Bidding, udp_Params_Bid.Local_UDP_Port.ToString()),
            };
            // The Item View endpoints, each with the field names 001 writes for its own.
            foreach (RemoteEndpoint endpoint in udp_Params_Item_View.IP_Endpoint_List.OfType<RemoteEndpoint>())
            {
                // Each endpoint is written as one field holding a nested list, the shape the
                // reader walks through field.List.
                fields.Add(new Named_Field(Constants_IPSetup.NM_IP_Remote_Entry_Item_View, new ArrayList
                {
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_Active, endpoint.Active.ToString()),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_IP_Address, endpoint.IP.ToString()),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_UDP_Port, endpoint.UDP_Port.ToString()),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_Dmsg, endpoint.Dmsg.ToString()),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_Emsg, endpoint.Emsg.ToString()),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_UserName, endpoint.UserName ?? ""),
                    new Named_Field(Constants_Remote_Endpoint.NM_RE_HostName, endpoint.MachineName ?? ""),
                }));
            }
            configFile.Write_Config(fields);
        }

        /// <summary>A port read from the configuration; text that is not one keeps the current port.</summary>
        private static ushort Port(string text, ushort current)
        {
            // For example, '5000' gives 5000, while '70000', '-1' or an empty string keep the
            // current port.
            return ushort.TryParse(text, out ushort port) ? port : current;
        }

        /// <summary>
        /// Persists the machine settings (config file) and the DB profiles; the admin lower-left
        /// texts go on air.
        /// </summary>
        public void UpdateConfiguration()
        {
            // Admin edits to the lower-left texts reach the on-air copies only here and at load.
            Text_LL1_Active = Text_LL1;
            Text_LL2_Active = Text_LL2;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
            // Without a config file only the DB profiles are saved.
            if (configFile != null)
                WriteConfiguration();
            SaveDBProfiles();
        }

        /// <summary>The lower-right network logo (the F8 bug).</summary>
        public void UpdateNetworkLogo_Site(string s)
        {
            NetworkLogo_FullFilename_Site = s ?? "";
            // The same path goes to the form's current asset and to the renderer, with null stored
            // as empty.
            CurrentLowerRightBugAssetPath = NetworkLogo_FullFilename_Site;
            ndiBehaviorInstance.LowerRightBugPath = NetworkLogo_FullFilename_Site;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// labelComputerName holds "computer (source)": the preview background is reconnected to
        /// it. The misc and HC sources have no receiver in this program.
        /// </summary>
        public void RestoreNDISource(string k, string v)
        {
            if (k != "labelComputerName" || string.IsNullOrWhiteSpace(v))
                return;
            // Splits at the first ' ('. For example, 'PC1 (Cam A)' has length 11 and open 3, so
            // the computer is 'PC1' and the source is the substring from 5 of length 11-3-3=5,
            // 'Cam A'. A value without the brackets, or one that starts with ' (', does nothing.
            int open = v.IndexOf(" (", StringComparison.Ordinal);
            if (open > 0 && v.EndsWith(")"))
                previewControl.SetBackgroundSource(v.Substring(0, open), v.Substring(open + 2, v.Length - open - 3));
        }

        /// <summary>
        /// Its current Sources list fills the menu each time the button is clicked.
        /// </summary>
        private NewTek.NDI.Finder backgroundFinder;

        /// <summary>
        /// Lists the sources the NDI finder sees, and None, for the program background under the
        /// preview; the choice is written to labelComputerName as RestoreNDISource reads it.
        /// </summary>
        private void ButtonBackgroundSource_Click(object sender, EventArgs e)
        {
            contextMenuBackgroundSource.Items.Clear();
            // The None item always comes first and clears the background.
            contextMenuBackgroundSource.Items.Add("None", null, (s, a) => PickBackgroundSource(""));
            foreach (NewTek.NDI.Source source in backgroundFinder.Sources)
                contextMenuBackgroundSource.Items.Add(source.Name, null, (s, a) => PickBackgroundSource(source.Name));
            // The menu opens just below the button's left edge.
            contextMenuBackgroundSource.Show(ButtonBackgroundSource, 0, ButtonBackgroundSource.Height);
        }

        private void PickBackgroundSource(string name)
        {
            // The name is passed on as it is; RestoreNDISource reconnects only when it has the
            // 'computer (source)' form.
            labelComputerName.Text = name;
            if (name.Length == 0)
                previewControl.ClearBackgroundSource();
            else
                RestoreNDISource("labelComputerName", name);
        }

        #endregion

        #region UDP

        /// <summary>
        /// Created with defaults in LoadConfiguration and then overwritten from the file.
        /// </summary>
        public UDP_Params udp_Params_Item_View;
        public UDP_Params udp_Params_Item_Input;
        public UDP_Params udp_Params_Item_Request;
        public UDP_Params udp_Params_Bid;
        public bool Enable_Item_View;
        public bool MC_Main_Show;
        /// <summary>
        /// The parser ShowRemoteEntry uses to split datagram text into named fields.
        /// </summary>
        public Named_Field_String NFS = new Named_Field_String();
        /// <summary>
        /// Rebuilt on every StartNetworkServices call, on the Item View local port.
        /// </summary>
        public UDP_Send_Receive udp_Send_Receive_Item_View;
        /// <summary>
        /// Per-window references to the static shared clients. A reference is null when its port
        /// could not be bound.
        /// </summary>
        public UdpClient udpClient_II;
        public UdpClient udpClient_IW;
        public UdpClient udpClient_Bid;
        public UdpClient udpClient_Chat;

        // The listener's receive loops never end, so the four clients, the listener and the labels
        // it writes live for the whole process; each window mirrors the labels while it is open.
        private static RemoteEntryListener remoteEntryListener;
        /// <summary>
        /// Bound once, on the first window's ports. Later windows reuse them even if their own
        /// configuration names other ports.
        /// </summary>
        private static UdpClient sharedII, sharedIW, sharedBid, sharedChat;
        /// <summary>
        /// Hidden labels the listener writes received text into. ListenLabel_TextChanged copies
        /// each change to every subscribed window.
        /// </summary>
        private static readonly Label listenII = new Label(), listenIW = new Label(), listenBid = new Label(), listenChat = new Label();

        private void StartNetworkServices()
        {
            var clients = new UDPClientList();
            clients.AddPort(udp_Params_Item_View);
            udp_Send_Receive_Item_View = new UDP_Send_Receive(clients, udp_Params_Item_View.Local_UDP_Port);
            // Binding happens only on the first call in the process; later calls reuse the static
            // clients.
            if (remoteEntryListener == null)
            {
                sharedII = BindListenClient(udp_Params_Item_Input.Local_UDP_Port);
                // Item watch and chat use fixed default ports rather than configured ones.
                sharedIW = BindListenClient(Constants_IPSetup.Local_UDP_Port_Item_Watch_Default);
                sharedBid = BindListenClient(udp_Params_Bid.Local_UDP_Port);
                sharedChat = BindListenClient(Constants_IPSetup.Local_UDP_Port_Chat_Default);
            }
            udpClient_II = sharedII;
            udpClient_IW = sharedIW;
            udpClient_Bid = sharedBid;
            udpClient_Chat = sharedChat;
            if (remoteEntryListener == null)
            {
                remoteEntryListener = new RemoteEntryListener(this, listenII, listenIW, listenBid, listenChat);
                // A receive loop starts only for a port that bound; a null client leaves that
                // channel silent.
                if (udpClient_II != null) remoteEntryListener.Start_Listen();
                if (udpClient_IW != null) remoteEntryListener.Start_Listen_IW();
                if (udpClient_Bid != null) remoteEntryListener.Start_Listen_Bid();
                if (udpClient_Chat != null) remoteEntryListener.Start_Listen_Chat();
            }
            // Every window subscribes here. StopNetworkServices must remove these handlers, or the
            // static labels keep a closed window alive.
            listenII.TextChanged += ListenLabel_TextChanged;
            listenIW.TextChanged += ListenLabel_TextChanged;
            listenBid.TextChanged += ListenLabel_TextChanged;
            listenChat.TextChanged += ListenLabel_TextChanged;
        }

        private UdpClient BindListenClient(int port)
        {
            try
            {
                // Binds the given port on every local IPv4 address. A port already in use throws
                // the SocketException handled below.
                return new UdpClient(port);
            }
            catch (SocketException ex)
            {
                LogMessage("UDP port " + port + " not available: " + ex.Message);
                return null;
            }
        }

        private void ListenLabel_TextChanged(object sender, EventArgs e)
        {
            // Updates go through BeginInvoke, so this window's own labels are touched only on its
            // UI thread.
            string text = ((Label)sender).Text;
            // Any sender other than the first three is treated as chat.
            Label target = sender == listenII ? labelRemoteII : sender == listenIW ? labelRemoteIW : sender == listenBid ? labelRemoteBid : labelRemoteChat;
            string caption = sender == listenII ? "Item input: " : sender == listenIW ? "Item watch: " : sender == listenBid ? "Bid: " : "Chat: ";
            // Skipped once the handle is gone, which covers a window that closes while a datagram
            // arrives.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((Action)(() => target.Text = caption + text));
            // Only item-input text is parsed, and only while the remote-entry dialog exists and is
            // not disposed.
            if (sender == listenII && remoteEntryDialog != null && !remoteEntryDialog.IsDisposed && IsHandleCreated)
                BeginInvoke((Action)(() => ShowRemoteEntry(text)));
        }

        /// <summary>
        /// An item-input datagram, "$item=.. list=.. targ=.. desc=.." or "$mii1 " and the same
        /// fields (001 sends both), fills the remote-entry dialog and shows it connected.
        /// </summary>
        private void ShowRemoteEntry(string text)
        {
            // For example, '$mii1 item=42 list=9' loses its leading '$'; character 4 is a space
            // and the first '=' is at 9, so the prefix is cut, leaving 'item=42 list=9'.
            // '$item=42' has '=' at index 4 and is kept whole.
            string body = text.TrimStart('$');
            if (body.Length > 5 && body[4] == ' ' && body.IndexOf('=') > 4)
                body = body.Substring(5);
            var fields = NFS.Process_Field_String(body).OfType<Named_Field>().ToList();
            // Finds a field by exact name with the last occurrence winning; a missing field gives
            // an empty string.
            Func<string, string> field = name => fields.LastOrDefault(f => f.Name == name)?.Field ?? "";
            // Item data is set only when parsing found some fields, but REProcessHB below runs for
            // every datagram.
            if (fields.Count > 0)
                remoteEntryDialog.SetItemData(field("item"), field("vsku"), field("list"), field("targ"), field("desc"));
            remoteEntryDialog.REProcessHB();
        }

        /// <summary>A general host message (hmh1) to ItemView and the host displays.</summary>
        private void ButtonSendHostMessage_Click(object sender, EventArgs e)
        {
            remoteView.SendHostMessageToRemote(Constants_Network_Message.NM_HMH1, TextBoxHostMessage.Text);
        }

        /// <summary>The item's art size, width and height as typed (ivz1).</summary>
        private void ButtonSendArtSize_Click(object sender, EventArgs e)
        {
            remoteView.SendArtSizeToRemote(TextBoxArtWidth.Text, TextBoxArtHeight.Text);
        }

        private void StopNetworkServices()
        {
            // Detaches only this window from the shared labels. The sockets and the listener stay
            // open for the rest of the process.
            listenII.TextChanged -= ListenLabel_TextChanged;
            listenIW.TextChanged -= ListenLabel_TextChanged;
            listenBid.TextChanged -= ListenLabel_TextChanged;
            listenChat.TextChanged -= ListenLabel_TextChanged;
        }

        #endregion

        #region Command server (port 3684, the protocol of 004's MacroServer)

        public const int CommandPort = 3684;
        /// <summary>
        /// Null whenever the server is stopped or failed to start; the accept loop compares against
        /// it to know when to quit.
        /// </summary>
        private TcpListener commandListener;

        private void StartCommandServer()
        {
            try
            {
                commandListener = new TcpListener(IPAddress.Any, CommandPort);
                commandListener.Start();
                LogMessage("Command server listening on port " + CommandPort);
                // Accepting runs on the thread pool, so the UI thread never waits for connections.
                Task.Run(() => CommandAcceptLoop(commandListener));
            }
            catch (SocketException ex)
            {
                commandListener = null;
                LogMessage("Command server could not start on port " + CommandPort + ": " + ex.Message);
            }
        }

        private void StopCommandServer()
        {
            TcpListener listener = commandListener;
            // Cleared before Stop, so the accept loop's pending accept fails and the loop sees the
            // mismatch and exits without logging.
            commandListener = null;
            listener?.Stop();
        }

        private async Task CommandAcceptLoop(TcpListener listener)
        {
            // Taking the listener as a parameter lets an old loop end even after a new server
            // starts, because it no longer matches the field.
            while (commandListener == listener)
            {
                try
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    // Each client runs on its own task, and the accept loop does not wait for it.
                    _ = Task.Run(() => HandleCommandClient(client));
                }
                catch (Exception ex)
                {
                    // An error while this listener is still current is logged, and the loop tries
                    // again at once.
                    if (commandListener == listener)
                        Console.WriteLine("Command server accept error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// One request per connection: a plain line, or an HTTP "GET /command". The reply goes out
        /// before the action, which runs on the UI thread; "status" runs nothing.
        /// </summary>
        private async Task HandleCommandClient(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (var reader = new StreamReader(stream))
            using (var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" })
            {
                try
                {
                    // Only the first line is read; any HTTP headers after it are left unread
                    // before the stream closes.
                    string line = await reader.ReadLineAsync();
                    if (string.IsNullOrEmpty(line))
                        return;
                    string command = line.Trim();
                    bool isHttp = command.StartsWith("GET /");
                    if (isHttp)
                    {
                        // For example, 'GET /f9 HTTP/1.1' has its space at index 7, so the command
                        // is the substring from 5 of length 2, 'f9'. Without a trailing space, the
                        // rest of the line is taken.
                        int end = command.IndexOf(' ', 5);
                        command = command.Substring(5, (end < 0 ? command.Length : end) - 5);
                    }
                    // Lower-cased, so 'F9' and 'f9' resolve the same way.
                    command = command.ToLowerInvariant();

                    Action action = ResolveCommand(command);
                    // 'status' is answered through Invoke, so this task waits for the UI thread.
                    // Other known commands answer 'OK' before they run.
                    string result = command == "status" ? (string)Invoke((Func<string>)GetAutomationStatus)
                        : action != null ? "OK" : "Unknown command: " + command;
                    if (isHttp)
                    {
                        await writer.WriteLineAsync("HTTP/1.1 200 OK");
                        await writer.WriteLineAsync("Content-Type: text/plain");
                        await writer.WriteLineAsync("Content-Length: " + result.Length);
                        await writer.WriteLineAsync("Connection: close");
                        await writer.WriteLineAsync();
                        await writer.WriteAsync(result);
                    }
                    else
                    {
                        // Plain clients get just the result followed by CRLF.
                        await writer.WriteLineAsync(result);
                    }
                    // The action is queued to the UI thread after the reply is written, so the
                    // client gets 'OK' whatever the action later does.
                    if (action != null && command != "status")
                    {
                        BeginInvoke(action);
                        LogMessage("Command: " + command);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Command client error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Each command does what its key or button does here; null for an unknown command.
        /// </summary>
        private Action ResolveCommand(string command)
        {
            // Four names are aliases that fall through to the function-key path below as f9 to
            // f12; the other cases return directly.
            switch (command)
            {
                // 'status' maps to a no-op so that it counts as known. HandleCommandClient never
                // runs it.
                case "status": return () => { };
                case "esc": return () => ButtonESC_Click(this, EventArgs.Empty);
                case "main_item": command = "f9"; break;
                case "add_item": command = "f10"; break;
                case "bottom_message": command = "f11"; break;
                case "top_item": command = "f12"; break;
                case "ndi_live_on": return () => checkBoxNDI.Checked = true;
                case "ndi_live_off": return () => checkBoxNDI.Checked = false;
                case "ndi_live_toggle": return () => checkBoxNDI.Checked = !checkBoxNDI.Checked;
                case "stop_clocks": return StopClock;
            }
            bool ctrl = command.StartsWith("ctrl_f");
            // A command with neither prefix gives a null number, which TryParse rejects, so the
            // method returns null.
            string number = ctrl ? command.Substring(6) : command.StartsWith("f") ? command.Substring(1) : null;
            // Accepts only f1 to f12 and ctrl_f1 to ctrl_f12. The round-trip check rejects forms
            // such as 'f09' or 'f+9' that int.TryParse would accept. For example, 'ctrl_f3' gives
            // number '3' and the name 'ButtonCF3'.
            if (int.TryParse(number, out int n) && n >= 1 && n <= 12 && number == n.ToString())
            {
                string name = (ctrl ? "ButtonCF" : "Buttonf") + n;
                return () => ToggleKey(name);
            }
            return null;
        }

        #endregion
    }
}
