/*
 * Tests of the Item View receiver: each test writes the receiver's config file with ports of its
 * own, creates and shows a Form1, and sends UDP datagrams to loopback. It then pumps the message
 * loop until labels, colours and panels show the result. Private fields and methods are reached by
 * reflection. The assembly attribute turns off parallel runs, since every test writes the same
 * config file, and each test's Dispose puts the machine's own config back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using N_B_array;
using CompositePreviewControl = BrineTra.CompositePreviewControl;
using WelteVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ItemView.Tests
{
    public class ItemViewTests : IDisposable
    {
        // Item View's config file, as Config_File names it (CommonApplicationData\ItemView).
        static readonly string ConfigPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ItemView", "itemview_item view receiver.ks_cfg");

        // The machine's own config, put back (or the test's file removed) when each test ends.
        readonly byte[] savedConfig = File.Exists(ConfigPath) ? File.ReadAllBytes(ConfigPath) : null;

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards. The saved bytes are
        /// written back then, or, when there was no file before, the one the test made is deleted.
        /// </summary>
        public void Dispose()
        {
            if (savedConfig != null) File.WriteAllBytes(ConfigPath, savedConfig);
            else File.Delete(ConfigPath);
        }

        /// <summary>
        /// Reads an instance field, public or not, by name. A missing field makes GetField return
        /// null, and the call then throws.
        /// </summary>
        static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        static void Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        /// <summary>
        /// Polls on this thread, calling Application.DoEvents between 20 ms sleeps so the form
        /// handles its pending messages and timer ticks. The last check, after the deadline, lets a
        /// condition met at the very end still pass; the default is 4 s.
        /// </summary>
        static bool PumpUntil(Func<bool> done, int ms = 4000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
            return done();
        }

        // Each Form1 keeps its ports bound for the life of the process, so every test starts Item
        // View on ports of its own, through the config file as a user would set them.
        static Form1 Start(ushort main, ushort playout, ushort hostCompanion)
        {
            // The config folder is created first in case it doesn't exist. The file then holds the
            // three ports that Form1 picks up.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, "Product_Group = ItemView\nProduct_Family = ItemView\nProduct_Name = \"Item View Receiver\"\nProduct_Version = 1.0.0\n" +
                $"Local_UDP_Port = {main}\nPlayout_UDP_Port = {playout}\nHostCompanion_UDP_Port = {hostCompanion}\n");
            var form = new Form1();
            form.Show();
            return form;
        }

        // As WelteVan's Send_Message builds it: "$type body", scrambled after the '$'.
        static void SendMain(ushort port, string type, params string[] pairs)
        {
            // pairs is read as name, value, name, value, so ("item", "A123", "desc", "Ruby ring")
            // gives two Named_Fields. An odd count throws IndexOutOfRangeException at pairs[i +
            // 1].
            var list = new ArrayList();
            for (int i = 0; i < pairs.Length; i += 2) list.Add(new Named_Field(pairs[i], pairs[i + 1]));
            string body = new Named_Field_String().Create_Field_String(list, "network");
            // Encoding.ASCII turns any non-ASCII character in a value into '?' before fillc sees
            // it.
            SendRaw(port, new Fillc().fillc(Encoding.ASCII.GetBytes("$" + type + " " + body), 1));
        }

        static void SendRaw(ushort port, byte[] data)
        {
            using (var client = new UdpClient())
                client.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
        }

        static string Text(Form1 f, string label) => Get<Control>(f, label).Text;

        [Fact]
        public void Config_file_is_written_on_first_start_and_read_on_the_next()
        {
            // The config is deleted so that the first Form1 has to write its defaults. That form
            // is only constructed, never shown, and the file already exists when it is read.
            if (File.Exists(ConfigPath)) File.Delete(ConfigPath);
            using (var first = new Form1())
            {
                string written = File.ReadAllText(ConfigPath);
                Assert.Contains("Local_UDP_Port = 13134", written);
                Assert.Contains("Playout_UDP_Port = 21102", written);
                Assert.Contains("HostCompanion_UDP_Port = 21107", written);
            }
            using (var next = Start(13201, 21201, 21207))
            {
                Assert.Equal(13201, next.udp_Params.Local_UDP_Port);
                Assert.Equal(21201, next.UDP_Playout_Port);
                Assert.Equal(21207, next.UDP_HostCompanion_Port);
            }
        }

        [Fact]
        public void Item_message_on_the_main_port_shows_the_item()
        {
            using (var form = Start(13211, 21211, 21217))
            {
                // With spa false, the VSKU label is green and the special price label is hidden.
                SendMain(13211, "ivm1", "item", "A123", "vsku", "V9", "desc", "Ruby ring", "hdpr", "Our Price", "prce", "12.50",
                    "hdsp", "Today", "sppr", "9.99", "spa", "false");
                Assert.True(PumpUntil(() => Text(form, "labelItemNumber_Main") == "A123"));
                Assert.Equal("Ruby ring", Text(form, "labelDescription_Main"));
                Assert.Equal("Our Price", Text(form, "labelHeader_Main"));
                Assert.Equal("V9", Text(form, "labelVSKU"));
                Assert.Equal(Color.Green, Get<Label>(form, "labelVSKU").ForeColor);
                Assert.False(Get<Label>(form, "labelSpecialPrice_Main").Visible);

                // spa true flips those: the VSKU text gains ' N.I.S', turns yellow, and the
                // special price label shows.
                SendMain(13211, "ivm1", "vsku", "V10", "desc", "Opal", "sppr", "9.99", "spa", "true");
                Assert.True(PumpUntil(() => Text(form, "labelVSKU") == "V10 N.I.S"));
                Assert.Equal(Color.Yellow, Get<Label>(form, "labelVSKU").ForeColor);
                Assert.True(Get<Label>(form, "labelSpecialPrice_Main").Visible);
            }
        }

        [Fact]
        public void Item_message_on_a_dedicated_port_keeps_its_first_field()
        {
            using (var form = Start(13221, 21221, 21227))
            {
                // Sent plain, with neither '$' nor fillc, to the port Start set as the playout
                // port. The item number still comes from the message's first field.
                SendRaw(21221, Encoding.ASCII.GetBytes("ivm1 item=B7;desc=\"Pearl\";"));
                Assert.True(PumpUntil(() => Text(form, "labelDescription_Main") == "Pearl"));
                Assert.Equal("B7", Text(form, "labelItemNumber_Main"));
            }
        }

        [Fact]
        public void Clocks_from_each_sender_show_with_colour_bands_clear_and_watchdog()
        {
            using (var form = Start(13231, 21231, 21237))
            {
                SendMain(13231, "ivc1", "clock1", "Show", "tm", "0:04:30");
                // The hour is dropped from the shown time: '0:04:30' appears as '4:30', and
                // '0:00:12' below as '0:12'.
                Assert.True(PumpUntil(() => Text(form, "labelSCTime") == "4:30"));
                Assert.Equal("Show", Text(form, "labelSCText"));
                Assert.Equal(Color.White, Get<Label>(form, "labelSCTime").ForeColor);
                Assert.True(Get<Panel>(form, "panelSC").Visible);

                // An ivt1 message uses the same show-clock labels, in gold instead of white.
                SendMain(13231, "ivt1", "live", "Host", "tm", "0:00:12");
                Assert.True(PumpUntil(() => Text(form, "labelSCTime") == "0:12"));
                Assert.Equal(Color.Gold, Get<Label>(form, "labelSCTime").ForeColor);

                // Playout (004) on its own port, scrambled as WelteVan sends; host companion (009) plain UTF-8.
                SendRaw(21231, new Fillc().fillc(Encoding.ASCII.GetBytes("$ivp1 ivp1=\"Clip\";tm=\"0:00:04\";tl=\"Opening\";"), 1));
                Assert.True(PumpUntil(() => Text(form, "LabelPOTime") == "0:04"));
                Assert.Equal(Color.Red, Get<Label>(form, "LabelPOTime").ForeColor);
                Assert.Equal("Opening", Text(form, "labelPOTitle"));
                // Host companion text and time go to their own labels, with '0:01:00' shown as
                // '1:00'.
                SendRaw(21237, Encoding.UTF8.GetBytes("hct1 hostclock=\"ON AIR\";tm=\"0:01:00\";"));
                Assert.True(PumpUntil(() => Text(form, "labelHCText") == "ON AIR"));
                Assert.Equal("1:00", Text(form, "labelHCTime"));

                // The show clock stops updating: the watchdog hides it after 3 s.
                Assert.True(PumpUntil(() => !Get<Panel>(form, "panelSC").Visible, 5000));
                // The playout panel is still shown after the show clock goes; it stays until the
                // clr message below.
                Assert.True(Get<Panel>(form, "panelPO").Visible);

                // A clr field in an ivc1 message on the main port hides the playout panel and
                // blanks its time.
                SendMain(13231, "ivc1", "clr", "1");
                Assert.True(PumpUntil(() => !Get<Panel>(form, "panelPO").Visible));
                Assert.Equal("", Text(form, "LabelPOTime"));
            }
        }

        [Fact]
        public void Art_size_message_adds_the_dimensions_line()
        {
            using (var form = Start(13241, 21241, 21247))
            {
                SendMain(13241, "ivm1", "item", "C1", "desc", "Vase");
                Assert.True(PumpUntil(() => Text(form, "labelItemNumber_Main") == "C1"));
                SendMain(13241, "ivz1", "asx", "40", "asy", "25");
                // The assertion's message is the label's current text, shown if the dimensions
                // line never arrives.
                Assert.True(PumpUntil(() => Text(form, "labelDescription_Main").Contains("Dimensions: 40 W x 25 H")), Text(form, "labelDescription_Main"));
                Assert.StartsWith("Vase", Text(form, "labelDescription_Main"));
                // The next item has no description: the label stays blank, without the last one's.
                SendMain(13241, "ivm1", "item", "C2");
                Assert.True(PumpUntil(() => Text(form, "labelItemNumber_Main") == "C2"));
                Assert.Equal("", Text(form, "labelDescription_Main"));
            }
        }

        [Fact]
        public void Port_settings_take_effect_and_are_kept()
        {
            using (var form = Start(13251, 21251, 21257))
            {
                // buttonConfig1_Click is called on this thread, so a WinForms timer on the same
                // thread answers the Setup dialog from inside that call. It checks every 200 ms
                // and stops on the first tick that finds the dialog, so the values are set only
                // once.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var setup = Application.OpenForms.OfType<Setup>().FirstOrDefault();
                    if (setup == null) return;
                    timer.Stop();
                    Get<NumericUpDown>(setup, "numericUpDownPlayoutPort").Value = 21252;
                    Get<NumericUpDown>(setup, "numericUpDownHostCompanionPort").Value = 21258;
                    Get<Button>(setup, "buttonOK").PerformClick();
                };
                timer.Start();
                Call(form, "buttonConfig1_Click", form, EventArgs.Empty);

                // After OK, the config file holds the new ports, and a datagram sent to 21252
                // reaches the form.
                Assert.Contains("Playout_UDP_Port = 21252", File.ReadAllText(ConfigPath));
                Assert.Contains("HostCompanion_UDP_Port = 21258", File.ReadAllText(ConfigPath));
                SendRaw(21252, Encoding.ASCII.GetBytes("ivp1 ivp1=\"Moved\";tm=\"0:01:00\";"));
                Assert.True(PumpUntil(() => Text(form, "LabelPOText") == "Moved"));
            }
        }

        [Fact]
        public void Double_click_on_the_title_bar_maximises_and_restores_as_ButtonMax_does()
        {
            using (var form = Start(13271, 21271, 21277))
            {
                // Bounds after Start are taken as the maximised size. ButtonMax must change them,
                // and the restored bounds are kept for comparison.
                Rectangle max = form.Bounds;
                Get<Button>(form, "ButtonMax").PerformClick();
                Rectangle restored = form.Bounds;
                Assert.NotEqual(max, restored);
                Control bar = Get<Control>(form, "MoveBar");
                // OnDoubleClick is protected, so it is raised on MoveBar by reflection. The first
                // double-click returns the form to the maximised bounds and the second to the
                // restored ones.
                Call(bar, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(max, form.Bounds);
                Call(bar, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(restored, form.Bounds);
            }
        }

        [Fact]
        public void Ndi_picker_lists_the_senders_shows_the_chosen_one_and_none_clears_it()
        {
            // An NDI sender named ItemViewCam and a small 64 by 36 progressive frame give the
            // picker a source to list.
            using (var sender = new NewTek.NDI.Sender("ItemViewCam", true, false, null, null))
            using (var frame = new NewTek.NDI.VideoFrame(64, 36, 16f / 9f, 30000, 1001, NewTek.NDIlib.frame_format_type_e.frame_format_type_progressive))
            using (var form = Start(13261, 21261, 21267))
            {
                sender.Send(frame);
                Call(form, "button1_Click", form, EventArgs.Empty);
                var tree = Get<TreeView>(form, "treeViewNDISources");
                // Sources are grouped under computer nodes, and the test takes the computer whose
                // children include ItemViewCam.
                TreeNode computer = tree.Nodes.Cast<TreeNode>().First(n => n.Nodes.Cast<TreeNode>().Any(c => c.Text == "ItemViewCam"));
                TreeNode source = computer.Nodes.Cast<TreeNode>().First(c => c.Text == "ItemViewCam");

                Call(form, "MWGear_Click", form, EventArgs.Empty);
                tree.SelectedNode = source;
                // Selecting the source shows 'computer / source' in the label at once.
                Assert.Equal(computer.Text + " / ItemViewCam", Text(form, "labelComputerName"));
                var preview = Get<CompositePreviewControl>(form, "compositePreview1");
                // Frames keep being sent while polling, until the preview's lastBackgroundBmp is
                // set or 5 s pass.
                Assert.True(PumpUntil(() => { sender.Send(frame); return Get<Bitmap>(preview, "lastBackgroundBmp") != null; }, 5000));

                // The node keyed NONE clears both the label text and the preview bitmap.
                tree.SelectedNode = tree.Nodes["NONE"];
                Assert.Equal("NONE", Text(form, "labelComputerName"));
                Assert.Null(Get<Bitmap>(preview, "lastBackgroundBmp"));
            }
        }
    }
}
