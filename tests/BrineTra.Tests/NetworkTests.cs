/*
 * Tests the window's UDP paths on loopback. Settings are made on the Network page and stored with
 * SAVE ALL. Window actions are then checked by what arrives on UdpClients bound to the test ports,
 * or by labels and dialog fields after datagrams are sent in. Datagrams starting with '$' are
 * tagged and passed through N_B_array.Fillc before being read as ASCII; all others are read as
 * UTF-8. The LaunchedWindow helpers (Find, Click, Pump, Answering, WithDialogs) are imported
 * statically.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static BrineTra.Tests.LaunchedWindow;

namespace BrineTra.Tests
{
    public class NetworkTests
    {
        /// <summary>Adds an Item View endpoint on 127.0.0.1 through the Network page's endpoint dialog.</summary>
        private static void AddEndpoint(PreferencesControl p, string port, bool active)
        {
            // Opens the endpoint dialog through WithDialogs and fills it by control order: the
            // first TextBox gets the address and the second the port. It then sets the dialog's
            // only CheckBox and presses OK. Single throws if the dialog has more than one
            // checkbox.
            WithDialogs<Form>(() => Click(p, "buttonAddItemViewEndpoint"), d =>
            {
                TextBox[] boxes = d.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "127.0.0.1";
                boxes[1].Text = port;
                d.Controls.OfType<CheckBox>().Single().Checked = active;
                d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>The datagrams waiting on a client, the tagged ones ("$type ...") decoded.</summary>
        private static List<string> Received(UdpClient client)
        {
            var texts = new List<string>();
            // Waits 1.5 s for datagrams to arrive, then drains only what is already queued.
            // Anything arriving later is missed, and the list is empty if nothing came.
            Pump(() => false, 1500);
            while (client.Available > 0)
            {
                IPEndPoint from = null;
                byte[] data = client.Receive(ref from);
                // Tagged datagrams are run through fillc with 1 and read as ASCII. Untagged ones
                // are read as UTF-8.
                texts.Add(data[0] == '$' ? Encoding.ASCII.GetString(new N_B_array.Fillc().fillc(data, 1)) : Encoding.UTF8.GetString(data));
            }
            return texts;
        }

        [Fact]
        public void ItemClockArtSizeAndHostMessagesReachTheDisplaysOnLoopback()
        {
            // The two loopback sockets act as displays: 13150 for the active endpoint and 13151
            // for the inactive one.
            using (var w = new LaunchedWindow())
            using (var display = new UdpClient(new IPEndPoint(IPAddress.Loopback, 13150)))
            using (var unused = new UdpClient(new IPEndPoint(IPAddress.Loopback, 13151)))
            {
                PreferencesControl p = w.Preferences("btnNetwork");
                // Item View is set to local port 13153 and remote port 13152, with broadcast off.
                Find<TextBox>(p, "textBoxLocalUDPItemView").Text = "13153";
                Find<TextBox>(p, "textBoxRemoteUDPItemView").Text = "13152";
                Find<CheckBox>(p, "checkBoxItemViewBroadcast").Checked = false;
                Find<CheckBox>(p, "checkBoxEnableItemView2").Checked = true;
                AddEndpoint(p, "13150", true);
                AddEndpoint(p, "13151", false);
                // Answering handles the message box that SAVE ALL raises.
                Answering(() => Click(p, "btnSaveAll"));

                MDIParent1 m = w.Mdi;
                m.TextBoxItemNumber.Text = "4004";
                m.TextBoxPrice.Text = "12";
                m.ButtonTakeItem.PerformClick();
                // A 2-minute clock shows up in the datagrams as clock1=2:00.
                m.TextBoxClockMinutes.Text = "2";
                m.ButtonClockStart.PerformClick();
                m.TextBoxArtWidth.Text = "40";
                m.TextBoxArtHeight.Text = "60";
                m.ButtonSendArtSize.PerformClick();
                m.TextBoxHostMessage.Text = "Stand by";
                m.ButtonSendHostMessage.PerformClick();

                // Quotes are stripped so the field checks match whether or not a value was quoted.
                List<string> got = Received(display).Select(g => g.Replace("\"", "")).ToList();
                // Each goes tagged (ItemView's channel) and raw (host displays).
                foreach (string text in new[] { "item=4004", "prce=$12.00", "live=1", "clock1=2:00", "asx=40", "asy=60", "hostmsg=Stand by" })
                {
                    // Each field must arrive in an untagged datagram as well as a tagged one.
                    Assert.Contains(got, g => g.Contains(text) && !g.StartsWith("$"));
                    Assert.Contains(got, g => g.Contains(text) && g.StartsWith("$"));
                }
                // Each message kind has its own tag: $ivm1 for the item, $ivz1 for the art size
                // and $hmh1 for the host message.
                Assert.Contains(got, g => g.StartsWith("$ivm1 ") && g.Contains("item=4004"));
                Assert.Contains(got, g => g.StartsWith("$ivz1 ") && g.Contains("asx=40"));
                Assert.Contains(got, g => g.StartsWith("$hmh1 ") && g.Contains("hostmsg=Stand by"));
                // The endpoint added with "Use endpoint" unchecked stays inactive.
                Assert.Empty(Received(unused));
                // Item View is switched off and the configuration stored, because stored network
                // settings carry into later windows, as the next test shows.
                m.Enable_Item_View = false;
                m.UpdateConfiguration();
            }
        }

        [Fact]
        public void ItemViewEndpointAndBiddingPortOutliveTheWindow()
        {
            using (var w = new LaunchedWindow())
            {
                PreferencesControl p = w.Preferences("btnNetwork");
                AddEndpoint(p, "13156", true);
                Answering(() => Click(p, "btnSaveAll"));
                // Sets the local bidding port to 14138 in the Admin dialog, applies it and closes
                // the dialog.
                WithDialogs<Admin>(() => Click(w.Mdi, "ButtonAdmin"), a =>
                {
                    Find<TextBox>(a, "TextBoxLocalUDPBidding").Text = "14138";
                    Click(a, "ButtonApplyRemote");
                    a.Close();
                });

                // The next window reads them from the configuration.
                using (var next = new LaunchedWindow())
                {
                    // The second window must read the bidding port from the stored configuration.
                    Assert.Equal(14138, next.Mdi.udp_Params_Bid.Local_UDP_Port);
                    // Excludes the grid's new-row placeholder. Single then requires exactly one
                    // stored endpoint.
                    DataGridViewRow row = Find<DataGridView>(next.Preferences("btnNetwork"), "dataGridItemViewEndpoints").Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow);
                    Assert.Equal(new object[] { true, "127.0.0.1", "13156" }, new[] { row.Cells["Active"].Value, row.Cells["IPAddress"].Value, row.Cells["UDPPort"].Value });
                }
            }
        }

        [Fact]
        public void ATypedItemGoesToItemViewWithoutTheSkuOfTheLastLookup()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t5sku.db");
            // The SQLite file is rebuilt on every run, so the lookup sees exactly one row.
            System.IO.File.Delete(file);
            using (var c = new System.Data.SQLite.SQLiteConnection("Data Source=" + file + ";Version=3;"))
            using (var command = c.CreateCommand())
            {
                c.Open();
                // The single row is M-4, with vendor SKU MSKU-4, target price 40.00 and list price
                // 55.00.
                command.CommandText = "CREATE TABLE quarilix_data (ItemNumber TEXT, Description TEXT, VendorSKU TEXT, TargetPrice TEXT, ListPrice TEXT);"
                    + "INSERT INTO quarilix_data VALUES ('M-4', 'Brass lamp', 'MSKU-4', '40.00', '55.00');";
                command.ExecuteNonQuery();
            }
            using (var w = new LaunchedWindow())
            using (var display = new UdpClient(new IPEndPoint(IPAddress.Loopback, 13155)))
            {
                PreferencesControl p = w.Preferences("btnNetwork");
                Find<CheckBox>(p, "checkBoxEnableItemView2").Checked = true;
                AddEndpoint(p, "13155", true);
                Answering(() => Click(p, "btnSaveAll"));
                MDIParent1 m = w.Mdi;
                // Points the window at the temporary SQLite file and maps each column to a field.
                m.DBActive = new DBProfile { Name = "t5 sku", Type_LocalSQLite = true, Database = file, LocalDatabasePath = file, Table = "quarilix_data", ColumnName_ItemNumber = "ItemNumber", ColumnName_Description = "Description", ColumnName_VendorSKU = "VendorSKU", ColumnName_TargetPrice = "TargetPrice", ColumnName_ListPrice = "ListPrice" };
                m.ApplyActiveDatabaseConnection();

                m.TextBoxItemNumber.Text = "M-4";
                // The lookup fills in M-4 and its vendor SKU, which goes out as vsku=MSKU-4.
                m.ButtonLookup.PerformClick();
                m.TextBoxItemNumber.Text = "IV-777";
                m.TextBoxDescription.Text = "Typed by hand";
                m.ButtonTakeItem.PerformClick();

                List<string> got = Received(display).Select(g => g.Replace("\"", "")).ToList();
                Assert.Contains(got, g => g.Contains("item=M-4") && g.Contains("vsku=MSKU-4"));
                // The last datagram for the typed item must not carry the SKU left over from the
                // lookup.
                string typed = got.Last(g => g.Contains("item=IV-777"));
                Assert.DoesNotContain("MSKU-4", typed);
            }
        }

        [Fact]
        public void RemoteEntryListenersShowTheirFirstDatagramAndTheDialogTheItem()
        {
            using (var w = new LaunchedWindow())
            using (var sender = new UdpClient())
            {
                MDIParent1 m = w.Mdi;
                // Starts the remote entry listeners and opens the remote entry dialog.
                Click(m, "ButtonRemoteEntry");
                // Each listener port writes the text of its first datagram to the label it is
                // paired with.
                var ports = new Dictionary<int, Label> { { 13132, m.labelRemoteII }, { 13135, m.labelRemoteIW }, { 13137, m.labelRemoteBid }, { 13139, m.labelRemoteChat } };
                foreach (var pair in ports)
                {
                    byte[] data = Encoding.ASCII.GetBytes("first on " + pair.Key);
                    sender.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, pair.Key));
                }
                // Waits until every label ends with its own text. The assertions below also
                // require the ": " before it.
                Pump(() => ports.All(p => p.Value.Text.EndsWith("first on " + p.Key)));
                foreach (var pair in ports)
                    Assert.EndsWith(": first on " + pair.Key, pair.Value.Text);

                // 001's item-input message, as it sends it: "$mii1 " and the fields, encoded.
                byte[] item = new N_B_array.Fillc().fillc(Encoding.ASCII.GetBytes("$mii1 item=5005;list=30.00;targ=19.99;desc=\"Jade bowl\";"), 1);
                sender.Send(item, item.Length, new IPEndPoint(IPAddress.Loopback, 13132));
                // Single throws unless exactly one remote entry dialog is open.
                RemoteEntryDialog d = Application.OpenForms.OfType<RemoteEntryDialog>().Single();
                Pump(() => d.TextBoxREItemNumber.Text == "5005");
                // Receiving the item message switches the dialog's status label to Connected.
                Assert.Equal("Connected", d.labelREWaiting.Text);
                Assert.Equal(new[] { "5005", "30.00", "19.99", "Jade bowl" }, new[] { d.TextBoxREItemNumber.Text, d.TextBoxREList.Text, d.TextBoxREPrice.Text, d.TextBoxREDescription.Text });

                // With Send Price checked, the target price 19.99, not the list price 30.00,
                // becomes the main price $19.99.
                d.CheckBoxRESendPrice.Checked = true;
                d.ButtonRESendToMain.PerformClick();
                Assert.Equal("5005", m.IVal_Main.Item);
                Assert.Equal("Jade bowl", m.IVal_Main.Description);
                Assert.Equal("$19.99", m.IVal_Main.Price);
            }
        }
    }
}
