/*
 * Integration tests drive the inventory program's MDIParent window against a local SQLite file and
 * a MySQL server on this machine, most theories once for each kind. Machine, shared by the "app"
 * collection, sets the program's config file aside and supplies pdf.ico for the run, then restores
 * both. Prepare rewrites the shared database folder and profiles, and Seed loads the table. App
 * opens the window, whose fields and protected event methods are reached by reflection. A Windows
 * Forms timer started by the first App answers every other visible form: message dialogs are
 * recorded in Messages and closed with OK, and other forms are offered to handlers queued with
 * OnDialog. Parallel runs are disabled because all tests share the config file, the database and
 * these statics.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using WelteVan;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrabeTec.Tests
{
    /// <summary>
    /// The run's machine state: HOME is /tmp/drabetec-tests (DrabeTec.runsettings); the config file
    /// under /usr/share/QUARILIX is set aside before and put back after; the window loads pdf.ico
    /// from Application.StartupPath, here the test host's folder, so it is put there meanwhile.
    /// </summary>
    public sealed class Machine : IDisposable
    {
        public const string Home = "/tmp/drabetec-tests";
        public const string ConfigDir = "/usr/share/QUARILIX";
        public static readonly string Config = Path.Combine(ConfigDir, "quarilix_quarilix dbmanagement.ks_cfg");
        /// <summary>
        /// Where an existing config waits during the run.
        /// </summary>
        readonly string saved = Config + ".before-tests";
        /// <summary>
        /// Field initializers run before the constructor body, so this records whether the folder
        /// existed before any test could create it.
        /// </summary>
        readonly bool hadDir = Directory.Exists(ConfigDir);
        readonly string icon = Path.Combine(Application.StartupPath, "pdf.ico");
        readonly bool hadIcon;

        public Machine()
        {
            // Tests start with no config; one already there is moved aside rather than deleted.
            if (File.Exists(Config)) File.Move(Config, saved);
            hadIcon = File.Exists(icon);
            // Copied from the test output folder only when absent; hadIcon makes Dispose delete
            // only a copy made here.
            if (!hadIcon) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdf.ico"), icon);
        }

        public void Dispose()
        {
            File.Delete(Config);
            if (File.Exists(saved)) File.Move(saved, Config);
            try { if (!hadDir) Directory.Delete(ConfigDir); } catch (IOException) { } // left while others' files are in it
            // Removes everything the tests wrote under HOME, databases and import files included.
            if (Directory.Exists(Home)) Directory.Delete(Home, true);
            if (!hadIcon) File.Delete(icon);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<Machine> { }

    /// <summary>The program's window, driven through its controls' events; modal dialogs are answered by a timer.</summary>
    sealed class App : IDisposable
    {
        /// <summary>
        /// Folder of the SQLite database and db_profiles.json; Prepare empties it for each test.
        /// </summary>
        public static readonly string Shared = Path.Combine(Machine.Home, ".config", "QUARILIX", "Shared", "Database");
        /// <summary>
        /// One entry per message dialog, its label texts joined by " | "; each new App clears it.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Static, so handlers queued for one App stay queued until some form accepts them.
        /// </summary>
        static readonly List<Func<Form, bool>> handlers = new List<Func<Form, bool>>();
        /// <summary>
        /// A Windows Forms timer ticks only while a message loop runs, including a modal dialog's
        /// loop, so dialogs opened inside a simulated click are answered before the click returns.
        /// </summary>
        static Timer watcher;
        public readonly MDIParent Form;

        public App()
        {
            // Created once per process; later Apps reuse the running timer.
            if (watcher == null)
            {
                watcher = new Timer { Interval = 50 };
                watcher.Tick += (s, e) => Watch();
                watcher.Start();
            }
            Messages.Clear();
            Form = new MDIParent();
            // Items and presence go to a port no one listens on, not the suite's 13132 where other
            // parts' tests listen meanwhile; a port read from the config stays.
            if (Form.Remote_UDP_Port == 13132)
                using (var unused = new UdpClient(0)) Form.Remote_UDP_Port = (ushort)((IPEndPoint)unused.Client.LocalEndPoint).Port;
            Form.Show();
            // Lets the window finish loading before a test touches it.
            Pump(300);
        }

        /// <summary>
        /// Both kinds use the quarilix_data table; the SQLite profile points Database and
        /// LocalDatabasePath at items.db in Shared, the MySQL one at the drabetec database on port
        /// 3306 of this machine.
        /// </summary>
        public static DBProfile Profile(string kind) => kind == "sqlite"
            ? new DBProfile { Name = "Local Test", Type_LocalSQLite = true, Database = Path.Combine(Shared, "items.db"), LocalDatabasePath = Path.Combine(Shared, "items.db"), Table = "quarilix_data" }
            : new DBProfile { Name = "MariaDB Test", Type_MySQL = true, Server = "127.0.0.1", Port = "3306", Database = "drabetec", Username = "quarilix", Password = "quarilix", Table = "quarilix_data" };

        /// <summary>A machine with these profiles in db_profiles.json, no config file and an empty item table.</summary>
        public static void Prepare(string kind, params DBProfile[] profiles)
        {
            File.Delete(Machine.Config);
            Directory.CreateDirectory(Shared);
            // Deleting items.db here is what empties the SQLite table; MySQL keeps its rows on the
            // server, hence the DELETE below.
            foreach (string f in Directory.GetFiles(Shared)) File.Delete(f);
            foreach (DBProfile p in profiles)
            {
                // Each ColumnName_ property gets the rest of its own name, e.g. ColumnName_Foo is
                // set to "Foo".
                foreach (PropertyInfo column in typeof(DBProfile).GetProperties().Where(c => c.Name.StartsWith("ColumnName_")))
                    column.SetValue(p, column.Name.Substring("ColumnName_".Length));
            }
            // With no profiles this writes an empty list.
            File.WriteAllText(Path.Combine(Shared, "db_profiles.json"), JsonSerializer.Serialize(profiles.ToList()));
            // Relies on the table already existing on the server.
            if (kind == "mysql") Sql(kind, "DELETE FROM quarilix_data");
        }

        public static DbConnection Connect(string kind)
        {
            DbConnection c = kind == "sqlite"
                ? (DbConnection)new SQLiteConnection("Data Source=" + Path.Combine(Shared, "items.db") + ";Version=3;")
                : new MySqlConnection("Server=127.0.0.1;Port=3306;User ID=quarilix;Password=quarilix;Database=drabetec");
            // Opened before returning; the caller owns and disposes it.
            c.Open();
            return c;
        }

        /// <summary>
        /// Runs any statement through a reader and returns each row's values as strings; statements
        /// without results give an empty list, and DBNull values become "" through ToString.
        /// </summary>
        public static List<string[]> Sql(string kind, string sql)
        {
            var rows = new List<string[]>();
            using (DbConnection c = Connect(kind))
            using (DbCommand command = c.CreateCommand())
            {
                command.CommandText = sql;
                using (DbDataReader r = command.ExecuteReader())
                    while (r.Read()) rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => r.GetValue(i)?.ToString()).ToArray());
            }
            return rows;
        }

        /// <summary>Rows of ItemNumber, Description, VendorSKU, TargetPrice, ListPrice, VendorNumber, Quantity, AddedOn, ShowDate.</summary>
        public static void Seed(string kind, params string[][] rows)
        {
            using (DbConnection c = Connect(kind))
            {
                using (DbCommand create = c.CreateCommand())
                {
                    // The table script is found five folders above the test output folder and runs
                    // on every call, before the rows are inserted.
                    create.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../001_DrabeTec/quarilix_data.sql"));
                    create.ExecuteNonQuery();
                }
                foreach (string[] row in rows)
                {
                    using (DbCommand command = c.CreateCommand())
                    {
                        // One placeholder per value: a nine-value row gives "VALUES
                        // (@p0,@p1,...,@p8)", filled in the table's column order.
                        command.CommandText = "INSERT INTO quarilix_data VALUES (" + string.Join(",", row.Select((v, i) => "@p" + i)) + ")";
                        for (int i = 0; i < row.Length; i++)
                        {
                            DbParameter p = command.CreateParameter();
                            p.ParameterName = "@p" + i;
                            // Every value, numbers and dates included, is bound as a string.
                            p.Value = row[i];
                            command.Parameters.Add(p);
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Reaches the window's fields whatever their access; a wrong name leaves GetField null and
        /// ends in a NullReferenceException.
        /// </summary>
        public T Get<T>(string name) =>
            (T)typeof(MDIParent).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Calls a Control's protected On... method, so the control's handlers run synchronously,
        /// as for user input.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        public static void Click(Control control) => Raise(control, "OnClick", EventArgs.Empty);

        public void Click(string name) => Click(Get<Control>(name));

        public void Enter(string textBox, string text)
        {
            TextBox box = Get<TextBox>(textBox);
            box.Text = text;
            // An Enter key press after the text triggers the box's lookup as a user pressing Enter
            // would.
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        public void Vendor(int id)
        {
            ComboBox combo = Get<ComboBox>("comboBoxVendorID");
            // First throws if no listed vendor has that id; setting SelectedItem runs the combo
            // box's change handlers.
            combo.SelectedItem = combo.Items.Cast<VendorInfo>().First(v => v.VendorId == id);
        }

        /// <summary>Selects a profile in the admin panel and applies it.</summary>
        public void Apply(string profile)
        {
            ComboBox combo = Get<ComboBox>("comboBoxAdminDBProfile");
            combo.SelectedItem = combo.Items.Cast<DBProfile>().First(p => p.Name == profile);
            Click("buttonAdminDatabaseApply");
        }

        public string[] Column(string listView, int column) =>
            Get<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();

        /// <summary>
        /// Depth first: each child is checked before its own children, and the next sibling only
        /// after them; null if nothing matches.
        /// </summary>
        public static Control Find(Control parent, Func<Control, bool> match) =>
            parent.Controls.Cast<Control>().Select(c => match(c) ? c : Find(c, match)).FirstOrDefault(c => c != null);

        /// <summary>The next open form that <paramref name="handle"/> accepts is handed to it once.</summary>
        public static void OnDialog(Func<Form, bool> handle) => handlers.Add(handle);

        static void Watch()
        {
            // The list is copied first because answering a dialog can close forms while the loop
            // runs.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is MDIParent)).ToList())
            {
                if (f.GetType().Name == "QUARILIXMessageDialog")
                {
                    Messages.Add(string.Join(" | ", Labels(f)));
                    // Setting DialogResult on a modal form closes it and returns OK to the code
                    // that opened it.
                    f.DialogResult = DialogResult.OK;
                    continue;
                }
                // Handlers are tried in the order queued, and the first to return true is removed;
                // a form none accepts stays open and is offered again on the next tick.
                Func<Form, bool> handler = handlers.FirstOrDefault(h => h(f));
                if (handler != null) handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Collects label texts in pre-order through the whole control tree.
        /// </summary>
        static IEnumerable<string> Labels(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => (x is Label ? new[] { x.Text } : new string[0]).Concat(Labels(x)));

        public static void Pump(int ms)
        {
            // Runs the message loop in 10 ms steps until the time is up, so timers, posted calls
            // and window messages are handled meanwhile.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // Closing runs the window's closing code, which writes the config the config test
            // reads back.
            Form.Close();
            Form.Dispose();
            // Lets the close finish before the next App opens.
            Pump(100);
        }
    }

    [Collection("app")]
    public class DrabeTecTests
    {
        /// <summary>Fills the profile editor with <paramref name="p"/>'s connection and presses its buttons.</summary>
        static Func<Form, bool> Editor(DBProfile p, string name, params string[] buttons) => f =>
        {
            // Other forms get false and stay available to the other queued handlers.
            if (!(f is DBProfileView)) return false;
            App.Field<TextBox>(f, "TextBoxName").Text = name;
            (p.Type_MySQL ? App.Field<RadioButton>(f, "RadioButtonMySQL") : App.Field<RadioButton>(f, "RadioButtonLocalSQLite")).Checked = true;
            App.Field<TextBox>(f, "TextBoxServer").Text = p.Server ?? "";
            App.Field<TextBox>(f, "TextBoxPort").Text = p.Port ?? "";
            App.Field<TextBox>(f, "TextBoxDatabase").Text = p.Database;
            App.Field<TextBox>(f, "TextBoxUsername").Text = p.Username ?? "";
            App.Field<TextBox>(f, "TextBoxPassword").Text = p.Password ?? "";
            App.Field<TextBox>(f, "TextBoxTableName").Text = p.Table;
            // The clicks are posted, so they run from the dialog's message loop after Watch has
            // returned, in the order given.
            f.BeginInvoke((Action)(() => { foreach (string b in buttons) App.Click(App.Field<Button>(f, b)); }));
            return true;
        };

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Profiles_New_Test_Edit_Apply_Delete(string kind)
        {
            // Starts with no profiles at all.
            App.Prepare(kind);
            using (var app = new App())
            {
                DBProfile p = App.Profile(kind);
                // Queued before the click that opens the editor; the editor tests the connection,
                // whose message Watch records, then saves.
                App.OnDialog(Editor(p, "First", "ButtonTestConnection", "ButtonSave"));
                app.Click("buttonAdminDBNew");
                // The expected message differs by kind; on failure every recorded message is
                // shown.
                Assert.True(App.Messages.Any(m => m.Contains(kind == "sqlite" ? "Local SQLite database is available." : "Connection Successful")), string.Join("\n", App.Messages));
                Assert.Equal(new[] { "First" }, app.Form.DBProfiles.Select(x => x.Name));

                // The editor opens again for the existing profile, and only Save is pressed, under
                // the new name.
                App.OnDialog(Editor(p, "Renamed", "ButtonSave"));
                app.Click("buttonAdminDBEdit");
                Assert.Equal(new[] { "Renamed" }, app.Form.DBProfiles.Select(x => x.Name));

                app.Apply("Renamed");
                Assert.Equal("Item Database: Renamed", app.Get<ToolStripStatusLabel>("labelDBStatus").Text);

                // The confirmation is answered OK by Watch, so the profile is deleted.
                app.Click("buttonAdminDBDelete");
                Assert.Contains("Delete Renamed?", App.Messages.Last());
                Assert.Empty(app.Form.DBProfiles.Where(x => x.Name == "Renamed"));
            }
        }

        /// <summary>
        /// Only item number, description, SKU, vendor and show date vary; prices 10 and 20,
        /// quantity 1 and the added-on value are fixed.
        /// </summary>
        static string[] Row(string item, string desc, string sku, string vendor, string showDate) =>
            new[] { item, desc, sku, "10", "20", vendor, "1", "2026-01-02", showDate };

        /// <summary>Starts the program with the kind's profile applied, after seeding the table.</summary>
        static App Started(string kind, params string[][] rows)
        {
            App.Prepare(kind, App.Profile(kind));
            // SQLite is always seeded because Prepare deleted its file and the table must be made
            // again; MySQL's table still exists and is only filled when there are rows.
            if (rows.Length > 0 || kind == "sqlite") App.Seed(kind, rows);
            var app = new App();
            // Applied by name, which loads the seeded table into the window.
            app.Apply(App.Profile(kind).Name);
            return app;
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Inventory_VendorFilter_LookupByItemAndBySkuAndVendor(string kind)
        {
            using (var app = Started(kind, Row("1050001", "Red Vase", "A1", "105", "2026-02-03"), Row("3030001", "Blue Bowl", "B7", "303", "2026-02-03"), Row("3030002", "Green Cup", "A1", "303", "2026-02-03")))
            {
                // Sorted because the list's order is not part of what is checked.
                Assert.Equal(new[] { "1050001", "3030001", "3030002" }, app.Column("listView1", 0).OrderBy(x => x));
                app.Vendor(303);
                Assert.Equal(new[] { "3030001", "3030002" }, app.Column("listView1", 0).OrderBy(x => x));

                app.Enter("textBoxItemNumber", "1050001");
                Assert.Equal("Red Vase", app.Get<TextBox>("textBoxDescPg1").Text);

                // SKU A1 belongs to both 1050001 and 3030002; with vendor 303 selected, the lookup
                // finds the one under that vendor.
                app.Enter("textBoxVSkuNum", "A1");
                Assert.Equal("3030002", app.Get<TextBox>("textBoxItemNumber").Text);
                Assert.Equal("Green Cup", app.Get<TextBox>("textBoxDescPg1").Text);
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Item_Add_Update_Delete(string kind)
        {
            using (var app = Started(kind))
            {
                app.Vendor(105);
                // dateTimePicker2 supplies AddedOn and dateTimePicker1 ShowDate, as the row
                // checked below shows.
                app.Get<DateTimePicker>("dateTimePicker2").Value = new DateTime(2026, 3, 1);
                app.Get<DateTimePicker>("dateTimePicker1").Value = new DateTime(2026, 3, 4);
                app.Get<TextBox>("textBoxDescPg1").Text = "Lamp";
                app.Get<TextBox>("textBoxPrice").Text = "12";
                app.Get<TextBox>("textBoxList").Text = "15";
                app.Click("buttonAdd");
                // Item number and SKU were not typed; the row shows the values the program gave
                // them.
                Assert.Equal(new[] { "1000", "Lamp", "100", "12", "15", "105", "1", "2026-03-01", "2026-03-04" }, App.Sql(kind, "SELECT * FROM quarilix_data").Single());

                app.Enter("textBoxItemNumber", "1000");
                app.Get<TextBox>("textBoxDescPg1").Text = "Desk Lamp";
                app.Click("buttonUpdate");
                Assert.Equal("Desk Lamp", App.Sql(kind, "SELECT Description FROM quarilix_data WHERE ItemNumber = '1000'").Single()[0]);

                // Picked from "All Vendors" and updated, the item keeps its vendor.
                app.Vendor(0);
                app.Get<ListView>("listView1").Items[0].Selected = true;
                // Double-clicking the selected row loads the item into the form.
                App.Raise(app.Get<ListView>("listView1"), "OnDoubleClick", EventArgs.Empty);
                app.Click("buttonUpdate");
                Assert.Equal("105", App.Sql(kind, "SELECT VendorNumber FROM quarilix_data WHERE ItemNumber = '1000'").Single()[0]);

                app.Enter("textBoxItemNumber", "1000");
                app.Click("buttonDelete");
                // Last picks the newest confirmation even if other messages follow it.
                Assert.Contains("Delete item 1000?", App.Messages.Last(m => m.Contains("Confirm Delete")));
                Assert.Empty(App.Sql(kind, "SELECT * FROM quarilix_data"));
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Search_Next_Previous(string kind)
        {
            using (var app = Started(kind, Row("1050001", "Red Vase", "A1", "105", "2026-02-03"), Row("1050002", "Bowl", "A2", "105", "2026-02-03"), Row("1050003", "Tall Vase", "A3", "105", "2026-02-03"), Row("3030001", "Cup", "B1", "303", "2026-02-03")))
            {
                ListView list = app.Get<ListView>("listView1");
                Func<string> selected = () => list.SelectedItems.Cast<ListViewItem>().Single().SubItems[1].Text;
                // The search matches "Red Vase" and "Tall Vase" although the case differs.
                app.Enter("textBoxSearch", "VASE");
                Assert.Equal("Matches Found: 2, Current Match: 1", app.Get<Label>("labelFound").Text);
                string first = selected();
                app.Click("buttonNext");
                Assert.Equal("Matches Found: 2, Current Match: 2", app.Get<Label>("labelFound").Text);
                Assert.NotEqual(first, selected());
                // Next past the last match wraps to the first one.
                app.Click("buttonNext");
                Assert.Equal(first, selected());
                // Previous from the first match wraps to the last.
                app.Click("buttonPrevious");
                Assert.Equal("Matches Found: 2, Current Match: 2", app.Get<Label>("labelFound").Text);

                // A vendor with fewer items leaves the match past the list's end.
                app.Vendor(303);
                app.Click("buttonNext");
                app.Click("buttonNext");
                // Only Cup is listed under vendor 303, yet the label still reports the second
                // match.
                Assert.Equal("Matches Found: 2, Current Match: 2", app.Get<Label>("labelFound").Text);
            }
        }

        /// <summary>Answers the open-file dialog with <paramref name="file"/> and the mapping dialog with Import.</summary>
        static void Import(App app, string file)
        {
            App.OnDialog(f =>
            {
                // The open-file dialog is recognised by its title.
                if (f.Text != "Open") return false;
                // The path is typed into the first combo box whose text is empty; Open is then
                // clicked from the dialog's own loop.
                f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = file;
                f.BeginInvoke((Action)(() => App.Click(App.Find(f, c => c is Button && c.Text == "Open"))));
                return true;
            });
            // Both handlers are queued before the click, since the two dialogs open one after the
            // other during it.
            App.OnDialog(f =>
            {
                if (!(f is ImportMappingForm)) return false;
                f.BeginInvoke((Action)(() => App.Click(App.Find(f, c => c is Button && c.Text.ToUpper() == "IMPORT"))));
                return true;
            });
            app.Click("buttonImport");
        }

        /// <summary>
        /// Writes a minimal workbook: the workbook part, its relationships and one sheet named
        /// Items, each cell an inline string, so no shared-strings part is needed. Cell references
        /// are column letter plus row number; the third value of the first row is C1.
        /// </summary>
        static void Xlsx(string path, params string[][] rows)
        {
            File.Delete(path);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Action<string, string> add = (name, xml) => { using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(xml); };
                const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                add("xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Items\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                add("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + main + "\"><sheetData>" + string.Concat(rows.Select((r, i) => "<row>" + string.Concat(r.Select((v, c) => "<c r=\"" + (char)('A' + c) + (i + 1) + "\" t=\"inlineStr\"><is><t>" + v + "</t></is></c>")) + "</row>")) + "</sheetData></worksheet>");
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Import_Csv_Txt_Xlsx_SplitRows_NumberedItems(string kind)
        {
            using (var app = Started(kind))
            {
                app.Vendor(105);
                string dir = Path.Combine(Machine.Home, "import");
                Directory.CreateDirectory(dir);
                // The CSV row holds two items separated by "/": description, price, list price and
                // SKU split pairwise, while quantity 2 and the show date apply to both.
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Product,Price,List,SKU,Qty,Show Date\n\"Vase / Bowl\",5/6,8/9,S1/S2,2,3/4/2026\n");
                // Tab separated with no List column; the result shows the list price then equals
                // the price.
                File.WriteAllText(Path.Combine(dir, "b.txt"), "Product\tPrice\tSKU\tShow Date\nCup\t3\tS3\t3/4/2026\n");
                Xlsx(Path.Combine(dir, "c.xlsx"), new[] { "Product", "Price", "SKU", "Show Date" }, new[] { "Plate", "7", "S4", "3/5/2026" });
                Import(app, Path.Combine(dir, "a.csv"));
                Import(app, Path.Combine(dir, "b.txt"));
                Import(app, Path.Combine(dir, "c.xlsx"));
                // The last label of each import message, one per file: two rows, then one, then
                // one.
                Assert.Equal(new[] { "Imported 2 rows.", "Imported 1 rows.", "Imported 1 rows." }, App.Messages.Where(m => m.Contains("Imported")).Select(m => m.Split('|').Last().Trim()));
                // Imported items are numbered 1050001 upward under vendor 105 in import order, and
                // quantity is 1 where the file gave none.
                Assert.Equal(new[]
                {
                    "1050001 Vase S1 5 8 105 2 3/4/2026",
                    "1050002 Bowl S2 6 9 105 2 3/4/2026",
                    "1050003 Cup S3 3 3 105 1 3/4/2026",
                    "1050004 Plate S4 7 7 105 1 3/5/2026",
                }, App.Sql(kind, "SELECT ItemNumber, Description, VendorSKU, TargetPrice, ListPrice, VendorNumber, Quantity, ShowDate FROM quarilix_data ORDER BY ItemNumber").Select(r => string.Join(" ", r)));
                Assert.Equal(4, app.Get<ListView>("listView1").Items.Count);
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void ShowDates_RunListForADate_Totals(string kind)
        {
            using (var app = Started(kind, Row("1050001", "Red Vase", "A1", "105", "2026-02-03"), Row("1050002", "Bowl", "A2", "105", "2/3/2026"), Row("1050003", "Cup", "A3", "105", "2026-05-06")))
            {
                ComboBox dates = app.Get<ComboBox>("comboBoxShowDate");
                // The first two items hold the same show date written in two notations; the list
                // holds each distinct date once, month first.
                Assert.Equal(new[] { "2/3/2026", "5/6/2026" }, dates.Items.Cast<string>().OrderBy(x => x));
                dates.SelectedItem = "2/3/2026";
                Assert.Equal(new[] { "1050001", "1050002" }, app.Column("listView2", 0).OrderBy(x => x));
                // Totals cover all three items and both distinct dates, not only the selected
                // date.
                Assert.Equal("Total Items: 3", app.Get<Label>("labelTotItems").Text);
                Assert.Equal("Distinct Show Dates: 2", app.Get<Label>("labelTotShows").Text);
                Assert.Equal(new[] { "2/3/2026 | 2 Items", "5/6/2026 | 1 Items" }, app.Get<FlowLayoutPanel>("flowLayoutPanelSummary").Controls.Cast<Control>().Select(c => c.Text).OrderBy(x => x));

                // In a day-first culture the M/d/yyyy dates are still read as such.
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // en-GB reads day first, so a parse that followed the culture would swap month and
                // day.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                try
                {
                    app.Click("ButtonTab2");
                    dates.SelectedItem = "5/6/2026";
                    ListView runList = app.Get<ListView>("listView2");
                    Assert.Equal(new[] { "1050003" }, app.Column("listView2", 0));
                    runList.Items[0].Selected = true;
                    App.Raise(runList, "OnDoubleClick", EventArgs.Empty);
                    DateTimePicker showDate = app.Get<DateTimePicker>("dateTimePicker1");
                    // The double-clicked item's show date is read month first despite the culture.
                    Assert.Equal(new DateTime(2026, 5, 6), showDate.Value.Date);
                    showDate.Value = new DateTime(2026, 5, 14);
                    app.Click("buttonUpdate");
                    // Written back in year-month-day form.
                    Assert.Equal("2026-05-14", App.Sql(kind, "SELECT ShowDate FROM quarilix_data WHERE ItemNumber = '1050003'").Single()[0]);
                }
                finally
                {
                    // Restored in finally so later tests run in the original culture.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void PrintRunList(string kind)
        {
            using (var app = Started(kind, Row("1050001", "Red Vase", "A1", "105", "2026-02-03"), Row("1050002", "Bowl", "A2", "105", "2026-02-03")))
            {
                app.Get<ComboBox>("comboBoxShowDate").SelectedItem = "2/3/2026";
                bool dialog = false;
                // The Print dialog is answered OK; the flag shows it was opened.
                App.OnDialog(f => { if (f.Text != "Print") return false; dialog = true; f.BeginInvoke((Action)(() => App.Click(App.Find(f, c => c is Button && c.Text == "OK")))); return true; });
                // A printer error arrives wrapped in TargetInvocationException because Raise calls
                // OnClick by reflection.
                try { app.Click("buttonLV2Print"); }
                catch (TargetInvocationException e) when (e.InnerException is InvalidPrinterException) { } // no printer installed here
                Assert.True(dialog);
                PrintDocument document = app.Get<PrintDocument>("printDocument");

                // A page the document prints, drawn on a bitmap: its rules (one under the header and one under each item) and whether more pages follow.
                Func<Tuple<int, bool>> print = () =>
                {
                    // A 1100x850 page with 100-pixel margins leaves a 900x650 area to print in.
                    using (var page = new System.Drawing.Bitmap(1100, 850))
                    using (var g = System.Drawing.Graphics.FromImage(page))
                    {
                        g.Clear(System.Drawing.Color.White);
                        var margins = new System.Drawing.Rectangle(100, 100, 900, 650);
                        var args = new PrintPageEventArgs(g, margins, new System.Drawing.Rectangle(0, 0, 1100, 850), null);
                        // Calls the protected OnPrintPage, which raises the document's PrintPage
                        // handler on this page.
                        typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { args });
                        // A rule is a pixel row of the margin area whose every pixel is dark (red
                        // below 128); a line of text never darkens a full row.
                        int rules = Enumerable.Range(margins.Top, margins.Height).Count(y => Enumerable.Range(margins.Left, margins.Width).All(x => page.GetPixel(x, y).R < 128));
                        return Tuple.Create(rules, args.HasMorePages);
                    }
                };
                // Header rule plus one per item: 1 + 2 = 3, all on one page.
                Assert.Equal(Tuple.Create(3, false), print());

                // Rows past the page's foot go on a second page under the same header.
                App.Seed(kind, Enumerable.Range(10, 58).Select(i => Row("10500" + i, "Lamp", "L" + i, "105", "2026-02-03")).ToArray());
                // Reloads the list so the new rows are printed.
                app.Click("buttonRefreshDCB");
                // The second call prints the next page, so the document keeps its place between
                // calls.
                Tuple<int, bool> first = print(), second = print();
                Assert.True(first.Item2);
                Assert.False(second.Item2);
                // 60 item rules plus one header rule on each of the two pages.
                Assert.Equal(60 + 2, first.Item1 + second.Item1);
            }
        }

        [Fact]
        public void RunListDocs_ListsThePdfsOfRunListFiles()
        {
            // The program starts with no profiles; only the documents folder under HOME matters
            // here.
            App.Prepare("sqlite");
            string folder = Path.Combine(Machine.Home, "Run List Files");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "2-3-2026_Runlist.pdf"), "%PDF-1.4\n");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "x");
            using (var app = new App())
            {
                // Only the .pdf file is listed; notes.txt is left out.
                Assert.Equal(new[] { "2-3-2026_Runlist.pdf" }, app.Column("listViewDocs", 0));
                Assert.Equal("PDF", app.Column("listViewDocs", 1).Single());
                Assert.Equal(folder, app.Get<Label>("labelCurrentPath").Text);
            }
        }

        static UdpClient Listener(IPAddress address, out int port)
        {
            var client = new UdpClient();
            // Set before Bind so another socket may share the address.
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            // Port 0 lets the system choose; the chosen port is read back for the program's
            // settings.
            client.Client.Bind(new IPEndPoint(address, 0));
            port = ((IPEndPoint)client.Client.LocalEndPoint).Port;
            // After 3 seconds without data, Receive throws instead of blocking the test.
            client.Client.ReceiveTimeout = 3000;
            return client;
        }

        static string Receive(UdpClient client, string starting)
        {
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                // Each datagram goes through fillc before ASCII decoding; datagrams with other
                // prefixes are skipped until the wanted one arrives or the timeout ends the wait.
                string text = Encoding.ASCII.GetString(new N_B_array.Fillc().fillc(client.Receive(ref from), 1));
                if (text.StartsWith(starting)) return text;
            }
        }

        [Fact]
        public void NetworkSetup_SendItem_Presence()
        {
            App.Prepare("sqlite");
            int broadcastPort, endpointPort;
            // Broadcasts are caught on every interface; the endpoint listener is on loopback only.
            using (UdpClient broadcast = Listener(IPAddress.Any, out broadcastPort))
            using (UdpClient endpoint = Listener(IPAddress.Loopback, out endpointPort))
            using (var app = new App())
            {
                App.OnDialog(f =>
                {
                    if (!(f is IPSetupForm)) return false;
                    App.Field<TextBox>(f, "textBoxUDP_Port_Remote").Text = broadcastPort.ToString();
                    // Adds one endpoint row pointing at the loopback listener's port.
                    App.Field<System.Data.DataTable>(f, "DTREI").Rows.Add(true, "127.0.0.1", endpointPort.ToString(), false, false, "");
                    // Setting DialogResult closes the setup form with OK, so the window applies
                    // the values.
                    f.DialogResult = DialogResult.OK;
                    return true;
                });
                // The Network button is found by its text within panel1.
                App.Click(App.Find(app.Get<Panel>("panel1"), c => c.Text == "Network"));
                Assert.Equal(broadcastPort, app.Form.Remote_UDP_Port);
                RemoteEndpoint re = app.Form.IP_Endpoint_List.Cast<RemoteEndpoint>().Single();
                Assert.Equal("127.0.0.1:" + endpointPort, re.IP + ":" + re.UDP_Port);

                app.Get<TextBox>("textBoxItemNumber").Text = "1050001";
                app.Get<TextBox>("textBoxList").Text = "20";
                app.Get<TextBox>("textBoxPrice").Text = "10";
                app.Get<TextBox>("textBoxDescPg1").Text = "Red \"Vase\"";
                app.Click("button2");
                // Sent to the broadcast port, with inner quotes doubled.
                Assert.Equal("$mii1 item=1050001;list=20;targ=10;desc=\"Red \"\"Vase\"\"\";", Receive(broadcast, "$mii1").TrimEnd());
                // The same item sent to the endpoint uses another form, with inner quotes escaped
                // by backslashes.
                Assert.Equal("$item=\"1050001\" list=\"20\" targ=\"10\" desc=\"Red \\\"Vase\\\"\"", Receive(endpoint, "$item"));

                // Waits for the periodic presence message, which carries this host's name.
                App.Pump(1200);
                string host = Dns.GetHostName();
                Assert.StartsWith("$mud1 host=" + host + ";ip=", Receive(broadcast, "$mud1"));
            }
        }

        [Fact]
        public void AdminButton_ShowsThePanelAndTheActiveDatabase()
        {
            App.Prepare("sqlite", App.Profile("sqlite"));
            using (var app = new App())
            {
                Panel admin = app.Get<Panel>("panelAdmin");
                // Hidden first, so its being visible proves the click showed it.
                admin.Visible = false;
                app.Form.DBActive = app.Form.DBProfiles.Single();
                App.Click(App.Find(app.Get<Panel>("panel1"), c => c.Text == "Admin"));
                Assert.True(admin.Visible);
                Assert.Equal("Item Database: Local Test", app.Get<ToolStripStatusLabel>("labelDBStatus").Text);
                Assert.Equal("Local Test", app.Get<ComboBox>("comboBoxAdminDBProfile").Text);
            }
        }

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Config_WrittenOnClose_ReadOnNextStart(string kind)
        {
            string name = App.Profile(kind).Name;
            using (var app = Started(kind, Row("3030001", "Blue Bowl", "B7", "303", "2026-02-03")))
            {
                // Changed while the window is open; Dispose then closes the window, and closing
                // writes the config.
                app.Form.Remote_UDP_Port = 14001;
                app.Form.IP_Broadcast_Enable = false;
                app.Form.IP_Endpoint_List.Add(new RemoteEndpoint(IPAddress.Loopback, 14002, true, false));
            }
            string config = File.ReadAllText(Machine.Config);
            Assert.Contains("ActiveDBProfile = \"" + name + "\"", config);
            Assert.Contains("Remote_UDP_Port = 14001", config);

            // A new App reads the config; its port is not 13132, so the constructor keeps the
            // value read.
            using (var app = new App())
            {
                Assert.Equal(name, app.Form.DBActive.Name);
                Assert.Equal(new[] { name }, app.Form.DBProfiles.Select(p => p.Name));
                Assert.Equal(name, app.Get<ComboBox>("comboBoxAdminDBProfile").Text);
                Assert.Contains(app.Get<ComboBox>("comboBoxVendorID").Items.Cast<VendorInfo>(), v => v.VendorId == 303);
                Assert.Equal(14001, app.Form.Remote_UDP_Port);
                Assert.False(app.Form.IP_Broadcast_Enable);
                RemoteEndpoint re = app.Form.IP_Endpoint_List.Cast<RemoteEndpoint>().Single();
                Assert.Equal("127.0.0.1:14002 True False", re.IP + ":" + re.UDP_Port + " " + re.Dmsg + " " + re.Emsg);
            }
        }

        [Fact]
        public void TestConnection_WrongServer_SaysConnectionFailed()
        {
            App.Prepare("mysql");
            using (var app = new App())
            {
                DBProfile p = App.Profile("mysql");
                // The same profile but on port 3307, where the test expects no server.
                p.Port = "3307";
                // The editor tests the connection and then cancels, so nothing is saved.
                App.OnDialog(Editor(p, "Wrong", "ButtonTestConnection", "ButtonCancel"));
                app.Click("buttonAdminDBNew");
                Assert.Contains(App.Messages, m => m.Contains("Connection Failed: Unable to connect to the database."));
                Assert.Empty(app.Form.DBProfiles);
            }
        }
    }
}
