/*
 * Tests for the WelteVan UDP messaging library and its WinForms front end. They cover a UDP listen
 * and send round trip, scrambled unicast datagrams, building and parsing named-field strings, and
 * config file read and write. They also check that the setup dialogs return their edited values.
 * The form tests drive private controls and click handlers through the reflection helpers Member
 * and Call. PumpUntil keeps the message loop running while a test waits for asynchronous results.
 * Test parallelization is turned off for the assembly, so tests that share the fixed port 13140
 * and open forms run one at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using N_B_array;
using WelteVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelteVan.Tests
{
    public class WelteVanTests
    {
        /// <summary>
        /// Reads an instance field, public or not, by its exact name and casts it to T. If no field
        /// has that name, GetField returns null and the GetValue call throws.
        /// </summary>
        internal static T Member<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Invokes a non-public instance handler with the object itself as sender and
        /// EventArgs.Empty, the way a button click would. The handler must take exactly (object,
        /// EventArgs).
        /// </summary>
        internal static void Call(object o, string name) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });

        /// <summary>
        /// Polls done every 20 ms and calls DoEvents between checks, so work posted to the UI
        /// thread, such as received text reaching a TextBox, can run. With the default 5000 ms that
        /// is roughly 250 polls. The final done() call lets a condition that came true at the
        /// deadline still pass.
        /// </summary>
        internal static bool PumpUntil(Func<bool> done, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            return done();
        }

        [Fact]
        public void TestForm_StartListen_and_SendMessage_round_trip_over_udp_until_CancelListen()
        {
            using (var form = new TestForm())
            {
                form.Show();
                // Listening starts before the send, so the datagram from the same form has a
                // receiver.
                Call(form, "buttonStartListen_Click");
                Member<TextBox>(form, "textBoxTestMessage").Text = "Name1=\"hello world\";";
                Call(form, "buttonSendMessage_Click");

                TextBox received = Member<TextBox>(form, "textBoxReceiveTest");
                Assert.True(PumpUntil(() => received.Text == "hello world"), "received: " + received.Text);
                // Starting to listen also fills the remote port box with 13140.
                Assert.Equal("13140", Member<TextBox>(form, "textBoxRmtPort").Text);

                // After CancelListen the listener is stopped: a message sent to the port is not shown.
                Member<UDP_Send_Receive>(form, "usr").CancelListen(new UDP_Params(true, 13140, 13140));
                Member<TextBox>(form, "textBoxTestMessage").Text = "Name1=\"after cancel\";";
                Call(form, "buttonSendMessage_Click");
                // Uses a shorter 2000 ms wait because this condition is expected never to come
                // true. A false result means the text stayed unchanged.
                Assert.False(PumpUntil(() => received.Text == "after cancel", 2000), "received: " + received.Text);
            }
        }

        [Fact]
        public void Send_Message_unicast_reaches_an_active_endpoint_scrambled_and_skips_inactive_ones()
        {
            // Binding to port 0 lets the OS pick a free port, so this test does not clash with the
            // fixed port 13140.
            using (var listener = new System.Net.Sockets.UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                ushort port = (ushort)((IPEndPoint)listener.Client.LocalEndPoint).Port;
                var endpoints = new ArrayList { new RemoteEndpoint(IPAddress.Loopback, port) };
                // The second endpoint is marked inactive before the list is handed to UDP_Params.
                var inactive = new RemoteEndpoint(IPAddress.Loopback, (ushort)(port + 1)) { Active = false };
                endpoints.Add(inactive);
                var up = new UDP_Params(false, 0, endpoints);
                // Sends the name "ivm1" with field string "item=A1;" from a client created with
                // port 0.
                new UDP_Send_Receive(new UDPClientList(), 0).Send_Message("ivm1", "item=A1;", up);

                listener.Client.ReceiveTimeout = 3000;
                IPEndPoint from = null;
                byte[] wire = listener.Receive(ref from);
                // The leading '$' is sent in clear, while the rest of the datagram is scrambled.
                Assert.Equal((byte)'$', wire[0]);
                Assert.NotEqual("$ivm1 item=A1;", Encoding.ASCII.GetString(wire));
                // Applying fillc from offset 1 restores the plain text "$ivm1 item=A1;". That is
                // '$', the name, a space, then the field string.
                Assert.Equal("$ivm1 item=A1;", Encoding.ASCII.GetString(new Fillc().fillc(wire, 1)));
                listener.Client.ReceiveTimeout = 300;
                // Once the receive timeout is short, Receive throws SocketException, because no
                // second datagram arrives for the inactive endpoint.
                Assert.Throws<System.Net.Sockets.SocketException>(() => listener.Receive(ref from));
            }
        }

        [Fact]
        public void Named_fields_build_and_parse_in_each_mode_with_quotes_and_nested_lists()
        {
            var nfs = new Named_Field_String();
            var inner = new ArrayList { new Named_Field("tm", "4:30"), new Named_Field("q", "say \"hi\"") };
            var list = new ArrayList { new Named_Field("item", "A123"), new Named_Field("blk", "7", inner) };

            // In network mode every field ends with ';' on one line. Values holding ':' or quotes
            // are quoted, with inner quotes doubled. A nested list is written as its name, a
            // space, its id, then '=' and braces, as in blk 7={...}.
            Assert.Equal("item=A123;blk 7={tm=\"4:30\";q=\"say \"\"hi\"\"\";};", nfs.Create_Field_String(list, "network"));
            // Normal mode writes the same content but ends each field with a newline instead of
            // ';'.
            Assert.Equal("item=A123\nblk 7={tm=\"4:30\"\nq=\"say \"\"hi\"\"\"\n}\n", nfs.Create_Field_String(list, "normal"));

            // The exact format-mode text is not asserted; the test only requires that every mode
            // parses back to the same structure.
            foreach (string mode in new[] { "normal", "format", "network" })
            {
                ArrayList parsed = new Named_Field_String().Process_Field_String(nfs.Create_Field_String(list, mode));
                Assert.Equal(2, parsed.Count);
                Assert.Equal("A123", ((Named_Field)parsed[0]).Field);
                var blk = (Named_Field)parsed[1];
                Assert.Equal("7", blk.Id);
                Assert.Equal("4:30", ((Named_Field)blk.List[0]).Field);
                Assert.Equal("say \"hi\"", ((Named_Field)blk.List[1]).Field);
            }
        }

        [Fact]
        public void An_empty_list_ends_at_its_brace_and_the_next_field_follows()
        {
            var list = new ArrayList { new Named_Field("blk", new ArrayList()), new Named_Field("item", "A123") };
            foreach (string mode in new[] { "normal", "format", "network" })
            {
                var nfs = new Named_Field_String();
                ArrayList parsed = nfs.Process_Field_String(new Named_Field_String().Create_Field_String(list, mode));
                // The empty list must close at its own '}' so that "item" is parsed as a second
                // top-level field and not swallowed into blk.
                Assert.Equal(new[] { "blk", "item" }, parsed.Cast<Named_Field>().Select(f => f.Name));
                Assert.Equal("A123", ((Named_Field)parsed[1]).Field);
                // A new parser is used for each mode, so Error_Detected reflects only this parse.
                Assert.False(nfs.Error_Detected);
            }
        }

        [Fact]
        public void Unquoted_value_stops_at_a_non_field_character()
        {
            ArrayList parsed = new Named_Field_String().Process_Field_String("tm=0:12;");
            // Parsing stops at ':' in an unquoted value, so "0:12" yields just "0". This is why
            // the builder quotes values such as "4:30".
            Assert.Equal("0", ((Named_Field)parsed[0]).Field);
        }

        /// <summary>
        /// Points the config at a file inside the given directory, so the test never writes to the
        /// default location.
        /// </summary>
        private static Config_File TempConfig(string dir)
        {
            var cf = new Config_File("grp", "fam", "name");
            cf.ConfigFile = new FileInfo(Path.Combine(dir, "grp_name.ks_cfg"));
            return cf;
        }

        [Fact]
        public void Config_file_is_written_and_read_back_and_a_wrong_header_is_refused()
        {
            // A GUID-based folder name keeps each run separate from earlier runs.
            string dir = Path.Combine(Path.GetTempPath(), "wv" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The first four fields form the header and match the constructor's "grp", "fam",
            // "name". Only port and title are data.
            var header = new ArrayList
            {
                new Named_Field("Product_Group", "grp"), new Named_Field("Product_Family", "fam"),
                new Named_Field("Product_Name", "name"), new Named_Field("Product_Version", "1.0"),
                new Named_Field("port", "21102"), new Named_Field("title", "Main Stage")
            };
            Config_File cf = TempConfig(dir);
            cf.Write_Config(header);
            Assert.False(cf.Config_File_Error);

            ArrayList read = null;
            cf.Read_Config(al => read = al);
            Assert.False(cf.Config_File_Error);
            // Read_Config gives the callback only the data fields that follow the header.
            Assert.Equal(new[] { "port", "title" }, new[] { ((Named_Field)read[0]).Name, ((Named_Field)read[1]).Name });
            Assert.Equal("Main Stage", ((Named_Field)read[1]).Field);

            ((Named_Field)header[2]).Field = "other";
            cf.Write_Config(header);
            read = null;
            cf.Read_Config(al => read = al);
            // The header mismatch sets Config_File_Error, and the callback is never invoked, so
            // read stays null.
            Assert.True(cf.Config_File_Error);
            Assert.Null(read);
        }

        [Fact]
        public void TestForm_Process_Config_reads_a_config_file_without_header_check()
        {
            // TestForm's Process Config reads with Check_Error off, so every field reaches the callback.
            string path = Path.GetTempFileName();
            // The file has no header at all and uses spaces around '='. With Check_Error off, both
            // lines still come through as fields.
            File.WriteAllText(path, "alpha = 1\nbeta = \"two words\"\n");
            var cf = new Config_File("aaa", "bbb", "ccc") { ConfigFile = new FileInfo(path), Check_Error = false };
            ArrayList read = null;
            cf.Read_Config(al => read = al);
            Assert.Equal(2, read.Count);
            Assert.Equal("two words", ((Named_Field)read[1]).Field);
        }

        [Fact]
        public void UDPSetupForm_returns_the_edited_values_on_OK_and_keeps_them_on_Cancel()
        {
            var up = new UDP_Params(true, 13140, 13141);
            // udp_Params is assigned before Show, so the form loads its controls from these
            // values.
            using (var form = new UDPSetupForm { udp_Params = up })
            {
                form.Show();
                Member<CheckBox>(form, "checkBoxBroadcast").Checked = false;
                Member<TextBox>(form, "textBoxUDP_Port_Local").Text = "21102";
                Member<TextBox>(form, "textBoxUDP_Port_Remote").Text = "21107";
                var table = (System.Data.DataTable)Member<DataGridView>(form, "dataGridViewRemote").DataSource;
                // The row values are, in order, active flag, address, port, and two empty columns.
                table.Rows.Add(true, "127.0.0.1", "21110", "", "");
                // Moving through the unchanged address keeps the row's own port.
                var grid = Member<DataGridView>(form, "dataGridViewRemote");
                grid.CurrentCell = grid.Rows[0].Cells["RE_IP_Address"];
                grid.BeginEdit(false);
                grid.CurrentCell = grid.Rows[0].Cells["RE_UDP_Port"];
                // DialogResult is set to OK before Close, so closing copies the edited values back
                // into the same up object that the asserts below read.
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
            Assert.False(up.IP_Broadcast_Enable);
            Assert.Equal(21102, up.Local_UDP_Port);
            Assert.Equal(21107, up.Remote_UDP_Port);
            var re = (RemoteEndpoint)Assert.Single(up.IP_Endpoint_List);
            Assert.Equal(IPAddress.Loopback, re.IP);
            Assert.Equal(21110, re.UDP_Port);

            using (var form = new UDPSetupForm { udp_Params = up })
            {
                form.Show();
                Member<TextBox>(form, "textBoxUDP_Port_Local").Text = "1";
                // On Cancel the edited "1" is discarded, and up keeps the earlier 21102.
                Call(form, "buttonCancel_Click");
            }
            Assert.Equal(21102, up.Local_UDP_Port);
        }

        [Fact]
        public void IPSetupForm_returns_the_edited_values_on_OK()
        {
            var endpoints = new System.Collections.ArrayList { new RemoteEndpoint(IPAddress.Loopback, 13150) };
            using (var form = new IPSetupForm { Local_UDP_Port = 13132, Remote_UDP_Port = 13134, IP_Endpoint_List = endpoints })
            {
                form.Show();
                Member<CheckBox>(form, "checkBoxBroadcast").Checked = false;
                Member<TextBox>(form, "textBoxUDP_Port_Local").Text = "13140";
                Member<TextBox>(form, "textBoxUDP_Port_Remote").Text = "13141";
                Member<CheckBox>(form, "checkBoxDmsg_Remote").Checked = false;
                // Moving through the endpoint's unchanged address keeps its own port.
                var grid = Member<DataGridView>(form, "dataGridViewRemote");
                grid.CurrentCell = grid.Rows[0].Cells["RE_IP_Address"];
                grid.BeginEdit(false);
                grid.CurrentCell = grid.Rows[0].Cells["RE_UDP_Port"];
                form.DialogResult = DialogResult.OK;
                form.Close();
                // These properties are read after Close but inside the using block, before the
                // form is disposed.
                Assert.False(form.IP_Broadcast_Enable);
                Assert.Equal(13140, form.Local_UDP_Port);
                Assert.Equal(13141, form.Remote_UDP_Port);
                Assert.False(form.Remote_Dmsg);
                Assert.Equal(13150, ((RemoteEndpoint)Assert.Single(form.IP_Endpoint_List)).UDP_Port);
            }
        }
    }
}
