using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing.Printing;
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
        readonly string saved = Config + ".before-tests";
        readonly bool hadDir = Directory.Exists(ConfigDir);
        readonly string icon = Path.Combine(Application.StartupPath, "pdf.ico");
        readonly bool hadIcon;

        public Machine()
        {
            if (File.Exists(Config)) File.Move(Config, saved);
            hadIcon = File.Exists(icon);
            if (!hadIcon) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdf.ico"), icon);
        }

        public void Dispose()
        {
            File.Delete(Config);
            if (File.Exists(saved)) File.Move(saved, Config);
            if (!hadDir && Directory.Exists(ConfigDir) && !Directory.EnumerateFileSystemEntries(ConfigDir).Any()) Directory.Delete(ConfigDir);
            if (Directory.Exists(Home)) Directory.Delete(Home, true);
            if (!hadIcon) File.Delete(icon);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<Machine> { }

    /// <summary>The program's window, driven through its controls' events; modal dialogs are answered by a timer.</summary>
    sealed class App : IDisposable
    {
        public static readonly string Shared = Path.Combine(Machine.Home, ".config", "QUARILIX", "Shared", "Database");
        public static readonly List<string> Messages = new List<string>();
        static readonly List<Func<Form, bool>> handlers = new List<Func<Form, bool>>();
        static Timer watcher;
        public readonly MDIParent Form;

        public App()
        {
            if (watcher == null)
            {
                watcher = new Timer { Interval = 50 };
                watcher.Tick += (s, e) => Watch();
                watcher.Start();
            }
            Messages.Clear();
            Form = new MDIParent();
            Form.Show();
            Pump(300);
        }

        public static DBProfile Profile(string kind) => kind == "sqlite"
            ? new DBProfile { Name = "Local Test", Type_LocalSQLite = true, Database = Path.Combine(Shared, "items.db"), LocalDatabasePath = Path.Combine(Shared, "items.db"), Table = "quarilix_data" }
            : new DBProfile { Name = "MariaDB Test", Type_MySQL = true, Server = "127.0.0.1", Port = "3306", Database = "quarilix", Username = "quarilix", Password = "quarilix", Table = "quarilix_data" };

        /// <summary>A machine with these profiles in db_profiles.json, no config file and an empty item table.</summary>
        public static void Prepare(string kind, params DBProfile[] profiles)
        {
            File.Delete(Machine.Config);
            Directory.CreateDirectory(Shared);
            foreach (string f in Directory.GetFiles(Shared)) File.Delete(f);
            foreach (DBProfile p in profiles)
            {
                foreach (PropertyInfo column in typeof(DBProfile).GetProperties().Where(c => c.Name.StartsWith("ColumnName_")))
                    column.SetValue(p, column.Name.Substring("ColumnName_".Length));
            }
            File.WriteAllText(Path.Combine(Shared, "db_profiles.json"), JsonSerializer.Serialize(profiles.ToList()));
            if (kind == "mysql") Sql(kind, "DELETE FROM quarilix_data");
        }

        public static DbConnection Connect(string kind)
        {
            DbConnection c = kind == "sqlite"
                ? (DbConnection)new SQLiteConnection("Data Source=" + Path.Combine(Shared, "items.db") + ";Version=3;")
                : new MySqlConnection("Server=127.0.0.1;Port=3306;User ID=quarilix;Password=quarilix;Database=quarilix");
            c.Open();
            return c;
        }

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
                foreach (string[] row in rows)
                {
                    using (DbCommand command = c.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO quarilix_data VALUES (" + string.Join(",", row.Select((v, i) => "@p" + i)) + ")";
                        for (int i = 0; i < row.Length; i++)
                        {
                            DbParameter p = command.CreateParameter();
                            p.ParameterName = "@p" + i;
                            p.Value = row[i];
                            command.Parameters.Add(p);
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public T Get<T>(string name) =>
            (T)typeof(MDIParent).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);

        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        public static void Click(Control control) => Raise(control, "OnClick", EventArgs.Empty);

        public void Click(string name) => Click(Get<Control>(name));

        public void Enter(string textBox, string text)
        {
            TextBox box = Get<TextBox>(textBox);
            box.Text = text;
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        public void Vendor(int id)
        {
            ComboBox combo = Get<ComboBox>("comboBoxVendorID");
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

        public static Control Find(Control parent, Func<Control, bool> match) =>
            parent.Controls.Cast<Control>().Select(c => match(c) ? c : Find(c, match)).FirstOrDefault(c => c != null);

        /// <summary>The next open form that <paramref name="handle"/> accepts is handed to it once.</summary>
        public static void OnDialog(Func<Form, bool> handle) => handlers.Add(handle);

        static void Watch()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                if (f.GetType().Name == "QUARILIXMessageDialog")
                {
                    Messages.Add(string.Join(" | ", Labels(f)));
                    f.DialogResult = DialogResult.OK;
                    continue;
                }
                Func<Form, bool> handler = handlers.FirstOrDefault(h => h(f));
                if (handler != null) handlers.Remove(handler);
            }
        }

        static IEnumerable<string> Labels(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => (x is Label ? new[] { x.Text } : new string[0]).Concat(Labels(x)));

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Pump(100);
        }
    }

    [Collection("app")]
    public class DrabeTecTests
    {
        /// <summary>Fills the profile editor with <paramref name="p"/>'s connection and presses its buttons.</summary>
        static Func<Form, bool> Editor(DBProfile p, string name, params string[] buttons) => f =>
        {
            if (!(f is DBProfileView)) return false;
            App.Field<TextBox>(f, "TextBoxName").Text = name;
            (p.Type_MySQL ? App.Field<RadioButton>(f, "RadioButtonMySQL") : App.Field<RadioButton>(f, "RadioButtonLocalSQLite")).Checked = true;
            App.Field<TextBox>(f, "TextBoxServer").Text = p.Server ?? "";
            App.Field<TextBox>(f, "TextBoxPort").Text = p.Port ?? "";
            App.Field<TextBox>(f, "TextBoxDatabase").Text = p.Database;
            App.Field<TextBox>(f, "TextBoxUsername").Text = p.Username ?? "";
            App.Field<TextBox>(f, "TextBoxPassword").Text = p.Password ?? "";
            App.Field<TextBox>(f, "TextBoxTableName").Text = p.Table;
            f.BeginInvoke((Action)(() => { foreach (string b in buttons) App.Click(App.Field<Button>(f, b)); }));
            return true;
        };

        [Theory]
        [InlineData("sqlite")]
        [InlineData("mysql")]
        public void Profiles_New_Test_Edit_Apply_Delete(string kind)
        {
            App.Prepare(kind);
            using (var app = new App())
            {
                DBProfile p = App.Profile(kind);
                App.OnDialog(Editor(p, "First", "ButtonTestConnection", "ButtonSave"));
                app.Click("buttonAdminDBNew");
                Assert.True(App.Messages.Any(m => m.Contains(kind == "sqlite" ? "Local SQLite database is available." : "Connection Successful")), string.Join("\n", App.Messages));
                Assert.Equal(new[] { "First" }, app.Form.DBProfiles.Select(x => x.Name));

                App.OnDialog(Editor(p, "Renamed", "ButtonSave"));
                app.Click("buttonAdminDBEdit");
                Assert.Equal(new[] { "Renamed" }, app.Form.DBProfiles.Select(x => x.Name));

                app.Apply("Renamed");
                Assert.Equal("Item Database: Renamed", app.Get<ToolStripStatusLabel>("labelDBStatus").Text);

                app.Click("buttonAdminDBDelete");
                Assert.Contains("Delete Renamed?", App.Messages.Last());
                Assert.Empty(app.Form.DBProfiles.Where(x => x.Name == "Renamed"));
            }
        }

        [Fact]
        public void TestConnection_WrongServer_SaysConnectionFailed()
        {
            App.Prepare("mysql");
            using (var app = new App())
            {
                DBProfile p = App.Profile("mysql");
                p.Port = "3307";
                App.OnDialog(Editor(p, "Wrong", "ButtonTestConnection", "ButtonCancel"));
                app.Click("buttonAdminDBNew");
                Assert.Contains(App.Messages, m => m.Contains("Connection Failed: Unable to connect to the database."));
                Assert.Empty(app.Form.DBProfiles);
            }
        }
    }
}
