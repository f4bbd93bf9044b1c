/*
 * Runs the host companion form on the test thread, drives its private controls through reflection,
 * and checks the NDI frames it sends, the UDP datagrams it sends and receives, and the session
 * files it saves. Window raises the controls' protected On* handlers directly and pumps the
 * message loop, because timers, dialogs and UDP updates only advance while events are processed.
 * NdiReceiver connects to the form's NDI sender and copies video frames into Frame, whose pixel
 * checks stand in for looking at the output. Each test deletes the session files first, so it
 * starts from defaults unless it writes legacy files itself.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WelteVan;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUARILIX.HostCompanion.Tests
{
    /// <summary>The window, driven through the events its controls raise for clicks and keys.</summary>
    sealed class Window : IDisposable
    {
        /// <summary>
        /// Each Window owns one shown form. Dispose closes it, and that close is when the session
        /// is written, as the reopen test relies on.
        /// </summary>
        public readonly HostCompanionForm Form;

        public Window()
        {
            Form = new HostCompanionForm();
            Form.Show();
            // Pumping here lets the form finish loading before the test touches it.
            Pump(200);
        }

        /// <summary>
        /// Reads a private instance field by name. A name with no matching field makes GetField
        /// return null, and the call then throws.
        /// </summary>
        public T Get<T>(string name) =>
            (T)typeof(HostCompanionForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        /// <summary>
        /// Invokes a protected On* method by reflection, so the control raises its event and the
        /// form's handlers run just as they would for real input.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        public void Click(string button) => Raise(Get<Control>(button), "OnClick", EventArgs.Empty);

        public void Enter(string textBox, string text)
        {
            TextBox box = Get<TextBox>(textBox);
            box.Text = text;
            // A KeyPress of carriage return is how the form receives Enter in a text box.
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        public void Key(Keys keys) => Raise(Form, "OnKeyDown", new KeyEventArgs(keys));

        public void Mouse(string control, string method, int x, int y) =>
            Raise(Get<Control>(control), method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        /// <summary>Opens the shared context menu on a list, as Mono's right click does, and clicks one of its items.</summary>
        public void Menu(string list, string item)
        {
            ContextMenuStrip menu = Get<ContextMenuStrip>("contextMenuStripListBox");
            // The menu is shared by several lists. Setting its source control tells the item
            // handlers which list the menu was opened on.
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { Get<Control>(list) });
            menu.Show(Get<Control>(list), new Point(5, 5));
            Get<ToolStripMenuItem>(item).PerformClick();
            menu.Close();
        }

        /// <summary>Answers the next modal dialog titled <paramref name="title"/> once it is open.</summary>
        public static void Answer(string title, Action<Form> answer)
        {
            // Must be called before the action that opens the dialog, because a modal dialog
            // blocks that action. The dialog's own message loop then fires this timer and applies
            // the answer.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Checks every 100 ms for a visible form with the given title. Only the first
                // match stops the timer, so each call answers a single dialog.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// A depth-first search of the control tree. It returns the first control of type T that
        /// matches, or null when no control does.
        /// </summary>
        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control =>
            parent.Controls.Cast<Control>()
                .Select(c => c as T != null && match((T)c) ? (T)c : Find(c, match))
                .FirstOrDefault(c => c != null);

        /// <summary>Types <paramref name="text"/> into DarkInputBox and presses OK.</summary>
        public static void AnswerInput(string title, string text) => Answer(title, dialog =>
        {
            Find<TextBox>(dialog, t => true).Text = text;
            Find<Button>(dialog, b => b.Text == "OK").PerformClick();
        });

        /// <summary>Picks <paramref name="path"/> in the open-file dialog.</summary>
        public static void AnswerFile(string title, string path) => Answer(title, dialog =>
        {
            // Mono's dialog: the file-name box is the plain ComboBox level with the Open button.
            Button open = Find<Button>(dialog, b => b.Text.Replace("&", "") == "Open");
            // The title is compared with "&" removed because of mnemonic ampersands in the button
            // text.
            Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.Top == open.Top).Text = path;
            open.PerformClick();
        });

        /// <summary>
        /// Keeps processing queued events and timer ticks for the given time, sleeping 10 ms
        /// between rounds.
        /// </summary>
        public static void Pump(int ms)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Checks the condition once more at the end, so a condition that turned true on the last
        /// pump still counts. The default time limit is 5 s.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int ms = 5000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < until) Pump(20);
            return done();
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Pump(50);
        }
    }

    /// <summary>A receiver of the NDI stand-in, made through 009's own NDIlib.</summary>
    sealed class NdiReceiver : IDisposable
    {
        IntPtr recv;

        public NdiReceiver(string senderName)
        {
            NDIlib.initialize();
            // Local sources are included because the sender runs in this same process.
            var findCreate = new NDIlib.find_create_t { show_local_sources = true };
            IntPtr finder = NDIlib.find_create_v2(ref findCreate);
            DateTime until = DateTime.Now.AddSeconds(5);
            // Polls for up to 5 s. It connects to the first source whose name ends in the sender
            // name in parentheses, then breaks out of the loop.
            while (recv == IntPtr.Zero && DateTime.Now < until)
            {
                NDIlib.find_wait_for_sources(finder, 100);
                uint count = 0;
                IntPtr sources = NDIlib.find_get_current_sources(finder, ref count);
                for (int i = 0; i < count; i++)
                {
                    // The source list is an unmanaged array, so each entry is read at its index
                    // times the struct size.
                    var source = Marshal.PtrToStructure<NDIlib.source_t>(sources + i * Marshal.SizeOf<NDIlib.source_t>());
                    if (!Marshal.PtrToStringAnsi(source.p_ndi_name).EndsWith("(" + senderName + ")")) continue;
                    var create = new NDIlib.recv_create_v3_t
                    {
                        source_to_connect_to = source,
                        color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA,
                        bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_highest
                    };
                    recv = NDIlib.recv_create_v3(ref create);
                    break;
                }
            }
            NDIlib.find_destroy(finder);
            // Fails the test if no matching source appeared within 5 s.
            Assert.NotEqual(IntPtr.Zero, recv);
        }

        /// <summary>The next new frame, or null when none comes within the time-out.</summary>
        public Frame Capture(int timeoutMs = 3000)
        {
            var video = new NDIlib.video_frame_v2_t();
            var audio = new NDIlib.audio_frame_v2_t();
            var metadata = new NDIlib.metadata_frame_t();
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            // Each capture waits up to 100 ms, and the do-while runs at least once. Frames that
            // are not video are skipped until the time limit ends.
            do
            {
                if (NDIlib.recv_capture_v2(recv, ref video, ref audio, ref metadata, 100) == NDIlib.frame_type_e.frame_type_video)
                {
                    var frame = new Frame(video.xres, video.yres, video.line_stride_in_bytes);
                    // Copies stride times height bytes, padding included, and frees the native
                    // frame before returning.
                    Marshal.Copy(video.p_data, frame.Bytes, 0, frame.Bytes.Length);
                    NDIlib.recv_free_video_v2(recv, ref video);
                    return frame;
                }
            } while (DateTime.Now < until);
            return null;
        }

        /// <summary>A frame rendered after the changes made so far.</summary>
        public Frame Latest()
        {
            // The 150 ms pause gives the form time to render the changes. Capture(0) then discards
            // one queued frame, which may predate them, before the frame that is returned.
            Thread.Sleep(150);
            Capture(0);
            return Capture();
        }

        public void Dispose() => NDIlib.recv_destroy(recv);
    }

    sealed class Frame
    {
        public readonly int Width, Height, Stride;
        public readonly byte[] Bytes;

        public Frame(int width, int height, int stride)
        {
            Width = width; Height = height; Stride = stride;
            Bytes = new byte[stride * height];
        }

        public Color At(int x, int y)
        {
            // Pixels are stored in B, G, R, A order. For example, with a stride of 7680, pixel (2,
            // 892) starts at byte 892 * 7680 + 8, which holds blue, and its alpha is at offset +
            // 3.
            int i = y * Stride + x * 4;
            return Color.FromArgb(Bytes[i + 3], Bytes[i + 2], Bytes[i + 1], Bytes[i]);
        }

        /// <summary>
        /// Compares the packed ARGB values, so alpha must match as well as the colour.
        /// </summary>
        public bool Is(int x, int y, Color c) => At(x, y).ToArgb() == c.ToArgb();

        public bool Clear(int x, int y) => At(x, y).A == 0;

        /// <summary>Width of the opaque run that starts at (x, y).</summary>
        public int Run(int x, int y)
        {
            int n = 0;
            while (x + n < Width && At(x + n, y).A == 255) n++;
            return n;
        }
    }

    public class HostCompanionTests : IDisposable
    {
        const string NdiName = "QUARILIX HOST COMPANION";
        const int ClockPort = 23134, PlayoutPort = 23102, ItemViewPort = 23101;
        // The host clock block sits at the top right (xres - 260, 0); the message bar at the
        // message position, (0, 890) by default.
        const int BlockX = 1660;

        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public HostCompanionTests()
        {
            // Removes both session formats the form reads at start-up, so each test opens with
            // defaults. File.Delete does not throw when the file is missing.
            File.Delete(Path.Combine(Dir, "host_companion_session.json"));
            File.Delete(Path.Combine(Dir, "host_companion_config.txt"));
        }

        public void Dispose() { }

        static Window OpenWindow()
        {
            var w = new Window();
            // Moves all three UDP roles onto fixed loopback ports known to the tests. Each port is
            // applied through its button.
            w.Get<TextBox>("textBoxClockUdpPort").Text = ClockPort.ToString();
            w.Click("btnApplyClockUdp");
            w.Get<TextBox>("textBoxPlayoutUdpPort").Text = PlayoutPort.ToString();
            w.Click("btnApplyPlayoutUdp");
            w.Get<TextBox>("textBoxItemViewUDP").Text = ItemViewPort.ToString();
            w.Click("btnApplyItemViewOut");
            return w;
        }

        static string Receive(UdpClient peer)
        {
            IPEndPoint from = null;
            // Blocks until a datagram arrives, or throws once the socket's ReceiveTimeout has
            // passed.
            return Encoding.UTF8.GetString(peer.Receive(ref from));
        }

        static string Drain(UdpClient peer)
        {
            // Reads every datagram already queued and returns the last one, or null if none was
            // waiting.
            string last = null;
            while (peer.Available > 0) last = Receive(peer);
            return last;
        }

        /// <summary>Opens the window with the NDI feed on and a receiver connected to it.</summary>
        static NdiReceiver StartFeed(Window w)
        {
            // Turns the feed on before connecting, since the receiver waits for the sender to
            // appear in discovery.
            w.Click("btnToggleNDI");
            return new NdiReceiver(NdiName);
        }

        [Fact]
        public void NDI_feed_sends_frames_with_clock_and_message_while_on_and_none_after_off()
        {
            using (Window w = OpenWindow())
            {
                // Picking preset index 1 starts the host clock at 5:00, so the clock block is
                // drawn.
                w.Get<ListBox>("ListMsgBox").SelectedIndex = 1;
                using (NdiReceiver rx = StartFeed(w))
                {
                    Frame frame = rx.Latest();
                    Assert.Equal((1920, 1080), (frame.Width, frame.Height));
                    Assert.True(frame.Is(BlockX + 2, 2, Color.White));      // the host clock, 5:00
                    Assert.True(frame.Is(2, 892, Color.White));             // the message bar
                    // Two pixels left of the block is transparent, which shows where the block's
                    // left edge is.
                    Assert.True(frame.Clear(BlockX - 2, 2));

                    w.Click("btnToggleNDI");
                    Assert.Equal("START NDI FEED", w.Get<Button>("btnToggleNDI").Text);
                    // Once the feed is off, no video frame arrives within 1 s.
                    Assert.Null(rx.Capture(1000));
                }
            }
        }

        [Fact]
        public void Host_message_follows_pick_typing_toggle_remove_and_clear()
        {
            using (Window w = OpenWindow())
            using (NdiReceiver rx = StartFeed(w))
            {
                // Bar widths measured along row 892 stand in for the message text. A shorter text
                // such as "HI" gives a narrower opaque run than "COMMERCIAL BREAK".
                int welcome = rx.Latest().Run(0, 892);
                w.Get<ListBox>("ListMsgBoxHM").SelectedIndex = 3;           // COMMERCIAL BREAK
                int commercial = rx.Latest().Run(0, 892);
                w.Enter("textBoxSendToHost", "HI");
                Assert.Equal("HI", w.Get<ListBox>("ListMsgBoxHM").SelectedItem);
                // Pressing Enter both selects the typed message and empties the input box.
                Assert.Equal("", w.Get<TextBox>("textBoxSendToHost").Text);
                int hi = rx.Latest().Run(0, 892);
                Assert.True(welcome > 0 && commercial > 0 && hi > 0);
                Assert.True(hi < commercial && commercial != welcome);

                w.Click("btnToggleActiveHM");
                Assert.True(rx.Latest().Clear(2, 892));
                w.Click("btnToggleActiveHM");
                Assert.Equal(hi, rx.Latest().Run(0, 892));

                w.Click("btnRemoveHM");
                // Removing the selected message leaves nothing selected, and the bar disappears
                // from the frame.
                Assert.Equal(-1, w.Get<ListBox>("ListMsgBoxHM").SelectedIndex);
                Assert.True(rx.Latest().Clear(2, 892));

                w.Get<TextBox>("textBoxSendToHost").Text = "NOT SENT";
                w.Click("btnClearInput");
                Assert.Equal("", w.Get<TextBox>("textBoxSendToHost").Text);
            }
        }

        [Fact]
        public void Message_bar_moves_by_drag_and_by_the_X_Y_fields_and_takes_a_background_image()
        {
            using (Window w = OpenWindow())
            using (NdiReceiver rx = StartFeed(w))
            {
                // Dragging by (+100, −50), from (10, 10) to (110, −40), moves the bar from its
                // default (0, 890) to (100, 840).
                w.Mouse("btnPos", "OnMouseDown", 10, 10);
                w.Mouse("btnPos", "OnMouseMove", 110, -40);
                w.Mouse("btnPos", "OnMouseUp", 110, -40);
                Assert.Equal(("100", "840"), (w.Get<TextBox>("TextBoxHCX").Text, w.Get<TextBox>("TextBoxHCY").Text));
                Frame frame = rx.Latest();
                Assert.True(frame.Is(102, 842, Color.White) && frame.Clear(98, 842) && frame.Clear(102, 838));

                // An X of 2000 is limited to 1700, while Y 500 is accepted as it is. The bar's
                // pixels then start at (1700, 500).
                w.Enter("TextBoxHCX", "2000");
                w.Enter("TextBoxHCY", "500");
                Assert.Equal(("1700", "500"), (w.Get<TextBox>("TextBoxHCX").Text, w.Get<TextBox>("TextBoxHCY").Text));
                frame = rx.Latest();
                Assert.True(frame.Is(1702, 502, Color.White) && frame.Clear(1698, 502));

                string image = Path.Combine(Path.GetTempPath(), "hc_banner.png");
                using (var bmp = new Bitmap(40, 20))
                {
                    using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Lime);
                    bmp.Save(image, ImageFormat.Png);
                }
                // Registered before the click, because the click opens the modal file dialog.
                Window.AnswerFile("Select Background Image for Host Message", image);
                w.Click("picHostMsgBG");
                Assert.NotNull(w.Get<PictureBox>("picHostMsgBG").Image);
                // Pixel (1710, 504) lies inside the bar, so it shows the lime image. After the
                // reset it shows white again.
                Assert.True(rx.Latest().Is(1710, 504, Color.Lime));

                w.Click("btnResetBG");
                Assert.Null(w.Get<PictureBox>("picHostMsgBG").Image);
                Assert.True(rx.Latest().Is(1710, 504, Color.White));
            }
        }

        [Fact]
        public void Countdown_starts_by_preset_and_CtrlF5_colours_its_bands_resets_and_is_killed()
        {
            using (Window w = OpenWindow())
            using (NdiReceiver rx = StartFeed(w))
            {
                ComboBox minutes = w.Get<ComboBox>("ComboBoxM"), seconds = w.Get<ComboBox>("ComboBoxS");
                w.Get<ListBox>("ListMsgBox").SelectedIndex = 1;            // preset click: 5:00
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.White));

                minutes.Text = "0";
                seconds.Text = "45";
                // Ctrl+F5 starts the countdown from the minute and second boxes. With 0:45 the
                // block is yellow, with 0:17 orange, and after about 2.3 s, near 0:15, red.
                w.Key(Keys.Control | Keys.F5);
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Yellow));

                seconds.Text = "17";
                w.Key(Keys.Control | Keys.F5);
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Orange));
                Window.Pump(2300);                                          // 15 left
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Red));

                seconds.Text = "1";
                w.Get<CheckBox>("checkBoxHCReset").Checked = true;
                // With reset checked, the countdown reaches zero, goes back to 0:01 and stays
                // there without restarting, so the block stays red.
                w.Key(Keys.Control | Keys.F5);
                Window.Pump(2500);                                          // 0, then reset to 0:01
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Red));
                Window.Pump(1500);                                          // stays: not restarted
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Red));

                w.Get<CheckBox>("checkBoxHCReset").Checked = false;
                // With reset unchecked, the block is no longer drawn once the countdown reaches
                // zero.
                w.Key(Keys.Control | Keys.F5);
                Window.Pump(2500);
                Assert.True(rx.Latest().Clear(BlockX + 2, 2));              // hidden at zero

                w.Get<ListBox>("ListMsgBox").SelectedIndex = 0;
                Assert.True(rx.Latest().Is(BlockX + 2, 2, Color.Red));      // the preset starts 0:01
                w.Click("btnKillClock");
                Assert.True(rx.Latest().Clear(BlockX + 2, 2));
                // Killing the clock hides the block and also clears the preset selection.
                Assert.Equal(-1, w.Get<ListBox>("ListMsgBox").SelectedIndex);
            }
        }

        [Fact]
        public void Incoming_WelteVan_clock_and_playout_countdown_show_in_status_and_frame_and_stray_text_adds_no_row()
        {
            using (Window w = OpenWindow())
            using (NdiReceiver rx = StartFeed(w))
            using (var sender = new UdpClient())
            {
                Assert.True(rx.Latest().Clear(BlockX + 2, 2));
                // Text with no clock in it, to each port first: it adds no row.
                byte[] stray = Encoding.ASCII.GetBytes("hello garbage");
                sender.Send(stray, stray.Length, new IPEndPoint(IPAddress.Loopback, ClockPort));
                sender.Send(stray, stray.Length, new IPEndPoint(IPAddress.Loopback, PlayoutPort));
                // As 005 sends it: "$" + type + " " + named fields, Fillc applied after the "$".
                var fields = new ArrayList { new Named_Field("live", "ON AIR"), new Named_Field("tm", "1:23") };
                byte[] clock = Encoding.ASCII.GetBytes("$ivt1 " + new Named_Field_String().Create_Field_String(fields, "network"));
                // The clock datagram is built with the same field-string helpers and the Fillc
                // step, so the form parses it through its normal receive path.
                clock = new N_B_array.Fillc().fillc(clock, 1);
                sender.Send(clock, clock.Length, new IPEndPoint(IPAddress.Loopback, ClockPort));
                // As 004 sends it: "ivp1 " + an empty ivp1 field, the title and the countdown.
                fields = new ArrayList { new Named_Field("ivp1", ""), new Named_Field("tl", "NEWS"), new Named_Field("tm", "0:42") };
                byte[] playout = Encoding.UTF8.GetBytes("ivp1 " + new Named_Field_String().Create_Field_String(fields, "network"));
                sender.Send(playout, playout.Length, new IPEndPoint(IPAddress.Loopback, PlayoutPort));

                Assert.True(Window.PumpUntil(() => w.Get<Label>("labelClockUdpStatus").Text.EndsWith("ON AIR 1:23")));
                Assert.True(Window.PumpUntil(() => w.Get<Label>("labelPlayoutUdpStatus").Text.EndsWith("NEWS 0:42")));
                Frame frame = rx.Latest();
                // The incoming clocks draw rows with alpha 220, 44 pixels apart: one at y 2 and
                // one at y 46. Nothing at y 90 shows that no row came from the stray text.
                Assert.Equal(220, frame.At(BlockX + 2, 2).A);               // a row per clock
                Assert.Equal(220, frame.At(BlockX + 2, 46).A);
                Assert.True(frame.Clear(BlockX + 2, 90));
            }
        }

        [Fact]
        public void ItemView_output_sends_hct1_datagrams_to_the_configured_port()
        {
            // The peer is bound before the window opens, so it also catches the datagram the
            // window sends at start-up with "SHOW CLOCK" and 0:00.
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, ItemViewPort)))
            using (Window w = OpenWindow())
            {
                peer.Client.ReceiveTimeout = 3000;
                Assert.Equal("hct1 hostclock=\"SHOW CLOCK\";tm=\"0:00\";", Receive(peer));

                w.Get<ListBox>("ListMsgBox").SelectedIndex = 1;
                Assert.Equal("hct1 hostclock=\"SEGMENT CLOCK\";tm=\"5:00\";", Receive(peer));
                // The next tick arrives about a second after the 5:00 datagram, counting down to
                // 4:59.
                Assert.True(Window.PumpUntil(() => peer.Available > 0, 3000));
                Assert.Equal("hct1 hostclock=\"SEGMENT CLOCK\";tm=\"4:59\";", Receive(peer));

                w.Click("btnKillClock");
                // Killing the clock sends empty hostclock and tm fields, and the status label
                // reports the target and "cleared".
                Assert.Equal("hct1 hostclock=\"\";tm=\"\";", Receive(peer));
                Assert.Contains("127.0.0.1:" + ItemViewPort + " | cleared", w.Get<Label>("label5").Text);
            }
        }

        [Fact]
        public void Lists_are_edited_from_the_context_menu_and_imported_from_a_text_file()
        {
            using (Window w = OpenWindow())
            {
                ListBox messages = w.Get<ListBox>("ListMsgBoxHM");
                // Padded input is trimmed before it is added. The list grows from 4 to 5 items,
                // and the new item is selected at index 4.
                Window.AnswerInput("Add Item", "  BACK IN FIVE  ");
                w.Menu("ListMsgBoxHM", "addMessageToolStripMenuItem");
                Assert.Equal("BACK IN FIVE", messages.SelectedItem);
                Assert.Equal(5, messages.Items.Count);

                Window.AnswerInput("Edit Item", "BACK IN TEN");
                w.Menu("ListMsgBoxHM", "editSelectedToolStripMenuItem");
                Assert.Equal("BACK IN TEN", messages.Items[4]);

                w.Menu("ListMsgBoxHM", "deleteSelectedToolStripMenuItem");
                Assert.DoesNotContain("BACK IN TEN", messages.Items.Cast<string>());
                Assert.Equal(4, messages.Items.Count);

                string file = Path.Combine(Path.GetTempPath(), "hc_clocks.txt");
                // On import, blank lines are dropped and the others are trimmed. The imported
                // lines replace the list, and the first one is selected.
                File.WriteAllLines(file, new[] { "  OPENING  ", "", "CLOSING" });
                Window.AnswerFile("Load Host Clock Labels", file);
                w.Click("buttonAddHC");
                ListBox clocks = w.Get<ListBox>("ListMsgBox");
                Assert.Equal(new[] { "OPENING", "CLOSING" }, clocks.Items.Cast<string>());
                Assert.Equal("OPENING", clocks.SelectedItem);
            }
        }

        [Fact]
        public void Session_is_restored_after_the_window_is_reopened()
        {
            using (Window w = OpenWindow())
            {
                w.Enter("TextBoxHCX", "300");
                w.Enter("textBoxSendToHost", "STAY TUNED");
                w.Get<ComboBox>("ComboBoxM").Text = "2";
                w.Get<ListBox>("ListMsgBox").SelectedIndex = 2;
                // Leaving the using block disposes the window, which saves these values, and the
                // second window reads them back.
                w.Get<CheckBox>("checkBoxNetworkClocks").Checked = false;
            }
            using (var w = new Window())
            {
                Assert.Equal("300", w.Get<TextBox>("TextBoxHCX").Text);
                Assert.Equal("STAY TUNED", w.Get<ListBox>("ListMsgBoxHM").SelectedItem);
                // Index 2 of the default clock presets is "INTERVIEW LIMIT".
                Assert.Equal("INTERVIEW LIMIT", w.Get<ListBox>("ListMsgBox").SelectedItem);
                Assert.Equal("2", w.Get<ComboBox>("ComboBoxM").Text);
                Assert.False(w.Get<CheckBox>("checkBoxNetworkClocks").Checked);
                Assert.Equal(ClockPort.ToString(), w.Get<TextBox>("textBoxClockUdpPort").Text);
                Assert.Equal(ItemViewPort.ToString(), w.Get<TextBox>("textBoxItemViewUDP").Text);
            }
        }

        [Fact]
        public void Legacy_text_sessions_keyed_and_positional_are_loaded_and_rewritten_as_json()
        {
            string legacy = Path.Combine(Dir, "host_companion_config.txt"), json = Path.Combine(Dir, "host_companion_session.json");
            // The keyed format uses NAME=value pairs plus HM: and HC: prefixed lines for the
            // message and clock lists. After loading, a JSON session is written.
            File.WriteAllLines(legacy, new[] { "HCX=120", "NetworkClocksEnabled=False", "HM:FIRST", "HM:SECOND", "HC:ONLY CLOCK" });
            using (var w = new Window())
            {
                Assert.Equal("120", w.Get<TextBox>("TextBoxHCX").Text);
                Assert.False(w.Get<CheckBox>("checkBoxNetworkClocks").Checked);
                Assert.Equal(new[] { "FIRST", "SECOND" }, w.Get<ListBox>("ListMsgBoxHM").Items.Cast<string>());
                Assert.Equal("ONLY CLOCK", w.Get<ListBox>("ListMsgBox").SelectedItem);
                Assert.True(File.Exists(json));
            }

            // The JSON written by the first load is deleted, so the second window again loads the
            // legacy text file, this time in the positional format.
            File.Delete(json);
            // X, Y, banner path, clocks on, clock port, playout on, playout port, ItemView on, then
            // a bare number as the ItemView port.
            File.WriteAllLines(legacy, new[] { "150", "600", "", "1", "23134", "0", "23102", "1", "23101", "HM:ONE" });
            using (var w = new Window())
            {
                Assert.Equal(("150", "600"), (w.Get<TextBox>("TextBoxHCX").Text, w.Get<TextBox>("TextBoxHCY").Text));
                // A "0" in the playout position unchecks the playout countdown. The ItemView
                // address stays on the loopback default, and the bare number sets its port.
                Assert.False(w.Get<CheckBox>("checkBoxPlayoutCountdown").Checked);
                Assert.Equal(("127.0.0.1", "23101"), (w.Get<TextBox>("textBoxItemViewIp").Text, w.Get<TextBox>("textBoxItemViewUDP").Text));
                Assert.Equal("ONE", w.Get<ListBox>("ListMsgBoxHM").SelectedItem);
                Assert.True(File.Exists(json));
            }
        }
    }
}
