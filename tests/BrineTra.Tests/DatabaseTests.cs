using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Opens the connection itself and disposes it after the one non-query, so each call must
        /// be given a new, unopened connection that it then owns.
        /// </summary>
        private static void Execute(DbConnection c, string sql)
        {
            c.Open();
            using (DbCommand command = c.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            c.Dispose();
        }

        /// <summary>A new profile in the Database page's editor: connection test (its message), then Save.</summary>
        private static string NewProfile(PreferencesControl p, string name, string type, string database, string password)
        {
            Click(p, "ButtonDBNew");
            Find<RadioButton>(p, type).Checked = true;
            Find<TextBox>(p, "TextBoxName").Text = name;
            Find<TextBox>(p, "TextBoxDatabase").Text = database;
            // A null password means a file database. Server, credentials and column mapping are
            // filled only for a server profile.
            if (password != null)
            {
                Find<TextBox>(p, "TextBoxServer").Text = "127.0.0.1";
                Find<TextBox>(p, "TextBoxPort").Text = "3306";
                Find<TextBox>(p, "TextBoxUsername").Text = "quarilix";
                Find<TextBox>(p, "TextBoxPassword").Text = password;
                // Each entry is a box suffix and a value split at the colon, so
                // "TableName:quarilix_data" fills TextBoxTableName with quarilix_data.
                foreach (string column in new[] { "TableName:quarilix_data", "ItemNumber:ItemNumber", "Description:Description", "ListPrice:ListPrice", "TargetPrice:TargetPrice", "VendorSKU:VendorSKU" })
                    Find<TextBox>(p, "TextBox" + column.Split(':')[0]).Text = column.Split(':')[1];
            }
            // Single() fails the test unless the connection test shows exactly one message dialog.
            string message = Answering(() => Click(p, "ButtonTestConnection")).Single();
            Click(p, "ButtonSave");
            return message;
        }

        [Fact]
        public void ProfilesMadeInPreferencesLookUpItemsInSqliteAndMariaDb()
        {
            string file = Path.Combine(Path.GetTempPath(), "t5items.db");
            // Deleted first so CREATE TABLE runs on an empty file; File.Delete does nothing when
            // the file is missing.
            File.Delete(file);
            Execute(new SQLiteConnection("Data Source=" + file + ";Version=3;"), "CREATE TABLE quarilix_data (ItemNumber TEXT PRIMARY KEY, Description TEXT, VendorSKU TEXT, TargetPrice TEXT, ListPrice TEXT, VendorNumber TEXT, Quantity TEXT, AddedOn TEXT, ShowDate TEXT);"
                + "INSERT INTO quarilix_data (ItemNumber, Description, VendorSKU, TargetPrice, ListPrice) VALUES ('1001', 'Blue vase', 'BV-1', '19.99', '30.00');");
            // REPLACE stops repeated runs from failing on the existing primary key 2002.
            Execute(new MySqlConnection("Server=127.0.0.1;Port=3306;User ID=quarilix;Password=quarilix;Database=quarilix"),
                "REPLACE INTO quarilix_data (ItemNumber, Description, VendorSKU, TargetPrice, ListPrice) VALUES ('2002', 'Green jug', 'GJ-2', '9.50', '12.00')");
            // "t5 sqlite" is nine characters, so Substring(9) keeps the space and the four hex
            // digits. For example, "t5 sqlite ab12" gives "t5 mariadb ab12".
            string sqlite = "t5 sqlite " + System.Guid.NewGuid().ToString("N").Substring(0, 4), maria = "t5 mariadb" + sqlite.Substring(9);
            using (var w = new LaunchedWindow())
            {
                MDIParent1 m = w.Mdi;
                PreferencesControl p = w.Preferences("btnDatabase");
                try
                {
                    Assert.Contains("opened successfully", NewProfile(p, sqlite, "RadioButtonLocalSQLite", file, null));
                    Assert.Equal(sqlite, m.DBActive.Name);
                    m.TextBoxItemNumber.Text = "1001";
                    Click(m, "ButtonLookup");
                    // Stored text prices come back with a dollar sign: '19.99' shows as $19.99 and
                    // '30.00' as $30.00.
                    Assert.Equal(new[] { "Blue vase", "$19.99", "$30.00", "BV-1" }, new[] { m.TextBoxDescription.Text, m.IVal_Main.Price, m.IVal_Main.ListPrice, m.IVal_Main.VSKU });

                    Assert.Contains("Connection Successful", NewProfile(p, maria, "RadioButtonMySQL", "quarilix", "quarilix"));
                    Assert.Equal("quarilix", m.DBActive.Password);
                    m.TextBoxItemNumber.Text = "2002";
                    Click(m, "ButtonLookup");
                    Assert.Equal(new[] { "Green jug", "$9.50", "GJ-2" }, new[] { m.TextBoxDescription.Text, m.IVal_Main.Price, m.IVal_Main.VSKU });
                    Assert.Equal("DB: " + maria, m.labelDBStatus.Text);
                    // Saving the MariaDB profile makes it active, yet the SQLite profile stays in
                    // the list.
                    Assert.Contains(m.DBProfiles.OfType<DBProfile>(), d => d.Name == sqlite && d.Type_LocalSQLite);
                    // The password is changed in the editor only, with no Save after it, before
                    // the connection test runs again.
                    Find<TextBox>(p, "TextBoxPassword").Text = "wrong";
                    Assert.Contains("Connection Failed", Answering(() => Click(p, "ButtonTestConnection")).Single());
                }
                finally
                {
                    // ToList takes the matches out of the enumeration first, so they can be
                    // removed from DBProfiles inside the loop.
                    foreach (DBProfile profile in m.DBProfiles.OfType<DBProfile>().Where(d => d.Name.StartsWith("t5 ")).ToList())
                        m.DBProfiles.Remove(profile);
                    m.DBActive = new DBProfile();
                    m.UpdateConfiguration();
                }
            }
        }
    }
}
