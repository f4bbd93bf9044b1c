/*
 * Drives the main window end to end. Each test creates a session through the launcher and shows
 * the window the launcher hands on. Pump then runs the message loop until the preview overlay
 * exists. Each test then works the window's controls and checks one of four things: the window's
 * state, its preview bitmap, frames pulled from its senders by a native receiver, or replies from
 * its TCP command server. Session names carry a random suffix and are recorded, so Dispose can
 * delete their folders and saved files after the window closes without a save prompt. The helpers
 * reach private members by reflection, so renaming a private field or handler breaks these tests
 * at run time, not at compile time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>
    /// The main window as the launcher opens it. Every test starts behind the licence gate: no
    /// activation or config grants live output here.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Names of the sessions this test instance created. Dispose deletes each one's folder and
        /// its saved .tvg under Personal\Sessions.
        /// </summary>
        private readonly List<string> sessions = new List<string>();
        /// <summary>
        /// The window currently open, or null. CloseWindow sets it back to null, so Dispose never
        /// closes the same window twice.
        /// </summary>
        private MDIParent1 window;

        public MainWindowTests()
        {
            // Stops WinForms from installing its own synchronization context when the first
            // control is created on the test thread. The tests drive the message loop themselves
            // through Pump.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Precondition for every test: the licence must not allow live output, because the
            // demo-slate assertions depend on the unlicensed state.
            Assert.False(AppLicenseManager.Load().AllowsLiveOutput);
        }

        public void Dispose()
        {
            // Closing comes first because it can write the session's layout, and the loop below
            // removes those files.
            CloseWindow();
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
            foreach (string name in sessions)
            {
                if (Directory.Exists(Path.Combine(root, name))) Directory.Delete(Path.Combine(root, name), true);
                File.Delete(Path.Combine(root, "SavedSessions", name + ".tvg"));
            }
        }

        /// <summary>
        /// Runs the message loop in 20 ms steps until done returns true or the timeout passes. It
        /// never throws on timeout, so callers assert after it. Pump(() =&gt; false, 500) is simply
        /// a 500 ms wait that keeps processing messages. done is evaluated before every step, so a
        /// predicate with side effects, like the one in ReceiveFrame, runs many times.
        /// </summary>
        private static void Pump(Func<bool> done, int timeoutMs = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Invokes a private instance method by name. An unknown name makes GetMethod return null
        /// and fails with NullReferenceException. Exceptions thrown inside the method arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Reads a private instance field of the object's runtime type. Private fields declared on
        /// a base class are not found this way.
        /// </summary>
        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Does what QuarilixContext does with the window the launcher hands on.</summary>
        private MDIParent1 ShowNext(SelectLayout launcher)
        {
            // The launcher sets NextForm once a session is created or loaded. The cast throws if
            // that form is not an MDIParent1.
            window = (MDIParent1)launcher.NextForm;
            window.Show();
            // Waits, for up to the default 8 s, until the behavior has a preview control and the
            // preview has built its overlay bitmap. PreviewCopy and the pixel checks need that
            // bitmap to exist.
            Pump(() => window.ndiBehaviorInstance.PreviewControl != null && Field(window.previewControl, "internalOverlayBmp") != null);
            return window;
        }

        private MDIParent1 CreateSession(string name)
        {
            // The name is recorded before creation, so Dispose still cleans up if creating the
            // session throws.
            sessions.Add(name);
            var launcher = new SelectLayout();
            launcher.Show();
            ((TextBox)Field(launcher, "textBoxSessionName")).Text = name;
            // Invokes the Create New click handler directly, with the launcher as sender.
            Call(launcher, "ButtonCreateNew_Click", launcher, EventArgs.Empty);
            return ShowNext(launcher);
        }

        private void CloseWindow()
        {
            if (window == null || window.IsDisposed) return;
            // Saving without asking keeps a save prompt from blocking the test thread.
            window.SaveLayoutWithoutAsking = true;
            window.Close();
            window = null;
        }

        /// <summary>
        /// Counts near-white pixels (R, G and B all above 200), sampling every second pixel in each
        /// direction. A 700x350 area samples 350 × 175 = 61,250 pixels. GetPixel throws if the area
        /// reaches past the bitmap.
        /// </summary>
        private static int BrightPixels(Bitmap bmp, Rectangle area)
        {
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y += 2)
                for (int x = area.Left; x < area.Right; x += 2)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R > 200 && c.G > 200 && c.B > 200) count++;
                }
            return count;
        }

        private Bitmap PreviewCopy()
        {
            // Copies the overlay while holding the preview's ovLock, so it is not redrawn
            // mid-copy. The test can then read pixels from the copy outside the lock.
            lock (Field(window.previewControl, "ovLock"))
                return new Bitmap((Bitmap)Field(window.previewControl, "internalOverlayBmp"));
        }

        [Fact]
        public void SessionCreatedInLauncherOpensTheWindow()
        {
            // Six hex characters of a new GUID keep session names distinct between runs.
            string name = "t5open" + Guid.NewGuid().ToString("N").Substring(0, 6);
            MDIParent1 mdi = CreateSession(name);

            Assert.True(mdi.Visible);
            Assert.Equal(name, mdi.LabelSessionName.Text);
            // The loading window (the only form with a progressLoading control) is closed.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Controls.Find("progressLoading", true).Length > 0);
            // A non-null overlay shows the preview has rendered into its bitmap.
            Assert.NotNull(Field(mdi.previewControl, "internalOverlayBmp"));
        }

        /// <summary>
        /// P/Invoke entry points into the native receiver library. They are used only by
        /// ReceiveFrame.
        /// </summary>
        [DllImport("libndi_standin.so")] private static extern IntPtr NDIlib_recv_create_v3(ref NDIlib.recv_create_v3_t settings);
        [DllImport("libndi_standin.so")] private static extern void NDIlib_recv_destroy(IntPtr recv);
        [DllImport("libndi_standin.so")] private static extern NDIlib.frame_type_e NDIlib_recv_capture_v2(IntPtr recv, ref NDIlib.video_frame_v2_t video, IntPtr audio, IntPtr metadata, uint timeoutMs);
        [DllImport("libndi_standin.so")] private static extern void NDIlib_recv_free_video_v2(IntPtr recv, ref NDIlib.video_frame_v2_t video);

        /// <summary>Connects a stand-in receiver to a sender and returns its next frame as a bitmap.</summary>
        private Bitmap ReceiveFrame(string senderName)
        {
            // The source name is the upper-cased host name plus the sender name in parentheses.
            // For example, host "studio" and sender QUARILIX_NDI_4x3 give "STUDIO
            // (QUARILIX_NDI_4x3)".
            string source = System.Net.Dns.GetHostName().ToUpperInvariant() + " (" + senderName + ")";
            // The BGRX/BGRA colour format matches the byte layout of Format32bppArgb, which wraps
            // the frame below.
            var settings = new NDIlib.recv_create_v3_t
            {
                source_to_connect_to = new NDIlib.source_t { p_ndi_name = Marshal.StringToHGlobalAnsi(source) },
                color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA,
                bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_highest,
            };
            IntPtr recv = NDIlib_recv_create_v3(ref settings);
            Assert.NotEqual(IntPtr.Zero, recv);
            try
            {
                var video = new NDIlib.video_frame_v2_t();
                bool got = false;
                // Each predicate call tries a capture with a 50 ms timeout, and got keeps the
                // latest result. The loop ends on the first video frame or after 10 s.
                Pump(() => got = NDIlib_recv_capture_v2(recv, ref video, IntPtr.Zero, IntPtr.Zero, 50) == NDIlib.frame_type_e.frame_type_video, 10000);
                Assert.True(got, "no frame from " + source);
                // This bitmap points straight at the native frame buffer and uses the frame's line
                // stride as its stride.
                var bmp = new Bitmap(video.xres, video.yres, video.line_stride_in_bytes, System.Drawing.Imaging.PixelFormat.Format32bppArgb, video.p_data);
                // The copy is taken before the frame is freed, because bmp still reads from the
                // native buffer.
                Bitmap copy = new Bitmap(bmp);
                NDIlib_recv_free_video_v2(recv, ref video);
                return copy;
            }
            finally
            {
                // The receiver is destroyed even when the frame assertion fails.
                NDIlib_recv_destroy(recv);
            }
        }

        [Fact]
        public void TypedItemReachesPreviewAndSendersSendTheDemoSlate()
        {
            MDIParent1 mdi = CreateSession("t5item" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // The top-left 700x350 region is where the item stack is checked for in both the
            // preview and the sent frames.
            Rectangle stackArea = new Rectangle(0, 0, 700, 350);
            // A half-second wait lets the preview render once, so the empty check is not made
            // against an unpainted bitmap.
            Pump(() => false, 500);
            Assert.Equal(0, BrightPixels(PreviewCopy(), stackArea));

            mdi.TextBoxItemNumber.Text = "1001";
            mdi.TextBoxDescription.Text = "Blue ceramic vase";
            mdi.TextBoxPrice.Text = "19.99";
            mdi.ButtonTakeItem.PerformClick();
            // Per the button map in the hotkey test, f1 toggles showItemDetails and f9 toggles
            // showProgramDetails.
            mdi.ToggleKey("Buttonf1");
            mdi.ToggleKey("Buttonf9");
            Assert.Equal("1001", mdi.IVal_Main.Item);
            // Entering 19.99 yields the formatted price $19.99.
            Assert.Equal("$19.99", mdi.IVal_Main.Price);
            // Waits for the preview to draw the item stack before asserting it.
            Pump(() => BrightPixels(PreviewCopy(), stackArea) > 0);
            Assert.True(BrightPixels(PreviewCopy(), stackArea) > 0);

            // Unlicensed, a connected receiver gets the demo slate: nothing of the item stack.
            foreach (string sender in new[] { "QUARILIX_NDI_16x9", "QUARILIX_NDI_4x3" })
            {
                using (Bitmap frame = ReceiveFrame(sender))
                {
                    Assert.Equal(0, BrightPixels(frame, stackArea));
                    // Checks the slate text region at (400,600), 1120x200, so the received frames
                    // must be at least 1520x800.
                    Assert.True(BrightPixels(frame, new Rectangle(400, 600, 1120, 200)) > 0, "slate text");
                }
            }
        }

        [Fact]
        public void EachHotkeyButtonSwitchesItsElement()
        {
            MDIParent1 mdi = CreateSession("t5keys" + Guid.NewGuid().ToString("N").Substring(0, 6));
            NDIBehavior n = mdi.ndiBehaviorInstance;
            // Reads private bool fields of the behavior for the toggles that have no public
            // property.
            Func<string, bool> priv = f => (bool)Field(n, f);
            string image = Path.Combine(Path.GetTempPath(), "t5rot.png");
            using (var bmp = new Bitmap(8, 8)) bmp.Save(image);
            // Loads one image into the L3 rotation, and the next line adds a crawl line. This
            // gives the toggles that depend on them content before the loop.
            mdi.RestoreL3RotationSession("", new List<string> { image }, 1000, "Fade", false, "", new List<string>(), false);
            mdi.crawlDialog.ListBoxCrawl.Items.Add("Free shipping today");

            // Maps each hotkey button's name to a probe of the state that button switches.
            var element = new Dictionary<string, Func<bool>>
            {
                { "Buttonf1", () => n.showItemDetails }, { "Buttonf2", () => priv("showItemDetailsAlt") },
                { "Buttonf3", () => n.increment1Details }, { "Buttonf4", () => n.increment2Details },
                { "Buttonf5", () => priv("showTopCrawl") }, { "Buttonf6", () => priv("showTopCrawlFC") },
                { "Buttonf7", () => n.showUB }, { "Buttonf8", () => n.showLB },
                { "Buttonf9", () => n.showProgramDetails }, { "Buttonf10", () => priv("showSPDetails") },
                { "Buttonf11", () => n.bmDetails }, { "Buttonf12", () => n.topItem },
                { "ButtonCF1", () => n.ClockTick > 0 }, { "ButtonCF2", () => n.showClockDetails },
                { "ButtonCF3", () => n.IsQRCodeChecked }, { "ButtonCF4", () => n.ShowDiscountBanner },
                { "ButtonCF5", () => n.CrawlItems != null && n.CrawlItems.Count > 0 }, { "ButtonCF6", () => mdi.HasInlineSpecialPrice },
                { "ButtonCF7", () => n.showSA }, { "ButtonCF8", () => n.showBA },
                { "ButtonCF9", () => n.SingleL3Combined }, { "ButtonCF10", () => n.SingleL3RotationEnabled },
                { "ButtonCF11", () => mdi.HostWeb_Active }, { "ButtonCF12", () => (bool)Field(mdi.previewControl, "showBackground") },
            };
            // Each button is pressed twice, checking on and then off, so every element is off
            // again before the next button is tried.
            foreach (var pair in element)
            {
                // Single throws unless exactly one control anywhere in the window has that name.
                var button = (Button)mdi.Controls.Find(pair.Key, true).Single();
                button.PerformClick();
                Assert.True(pair.Value(), pair.Key + " on");
                button.PerformClick();
                Assert.False(pair.Value(), pair.Key + " off");
            }
        }

        /// <summary>
        /// Sends text over a fresh TCP connection to the command port on a worker thread, and reads
        /// until the server closes the connection. Meanwhile this thread keeps pumping messages for
        /// up to 30 s. A socket failure comes back from reply.Result as an AggregateException.
        /// </summary>
        private string Request(string text)
        {
            Task<string> reply = Task.Run(() =>
            {
                using (var client = new TcpClient("127.0.0.1", MDIParent1.CommandPort))
                {
                    byte[] data = Encoding.ASCII.GetBytes(text);
                    client.GetStream().Write(data, 0, data.Length);
                    return new StreamReader(client.GetStream()).ReadToEnd();
                }
            });
            Pump(() => reply.IsCompleted, 30000);
            Assert.True(reply.IsCompleted, "no reply to " + text.Trim());
            return reply.Result;
        }

        [Fact]
        public void CommandServerAnswersStatusKnownAndUnknownCommands()
        {
            string name = "t5cmd" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Windows other tests left open on other threads would still hold port 3684.
            foreach (MDIParent1 other in Application.OpenForms.OfType<MDIParent1>().ToList())
                typeof(MDIParent1).GetMethod("StopCommandServer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(other, null);
            // The session is created only after every open window's command server has been
            // stopped.
            MDIParent1 mdi = CreateSession(name);
            mdi.TextBoxItemNumber.Text = "2002";
            // Sets the item from the entry box without pressing Take.
            mdi.ApplyItemFromEntry();

            // A status reply is "LIVE|", the current item, "|" and the session name, ending in
            // CRLF.
            Assert.Equal("LIVE|2002|" + name + "\r\n", Request("status\n"));

            // The server also accepts an HTTP GET, answering with a 200 response whose body is OK.
            string http = Request("GET /top_item HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
            Assert.StartsWith("HTTP/1.1 200 OK\r\n", http);
            Assert.EndsWith("\r\n\r\nOK", http);
            // The command reaches the window asynchronously, so the test pumps until topItem turns
            // on.
            Pump(() => mdi.ndiBehaviorInstance.topItem);
            Assert.True(mdi.ndiBehaviorInstance.topItem);

            Assert.Equal("Unknown command: launch_rockets\r\n", Request("launch_rockets\n"));
            // ndi_live_off replies OK and then unchecks the NDI checkbox, which turns off 16:9
            // output.
            Assert.Equal("OK\r\n", Request("ndi_live_off\n"));
            Pump(() => !mdi.checkBoxNDI.Checked);
            Assert.False(mdi.ndiBehaviorInstance.Output16x9Enabled);
        }

        [Fact]
        public void SavedSessionReopensWithTheWindowState()
        {
            string name = "t5save" + Guid.NewGuid().ToString("N").Substring(0, 6);
            MDIParent1 mdi = CreateSession(name);
            mdi.TextBoxItemNumber.Text = "3003";
            mdi.TextBoxDescription.Text = "Silver teapot";
            mdi.SetHotkeyButtonText("Buttonf9", "MAIN");
            mdi.checkBoxFormat.Checked = true;
            mdi.preferencesControl.textBoxQRStatic.Text = "http://127.0.0.1/shop";
            mdi.RadioButtonClockTopStack.Checked = true;
            mdi.textBoxL3.Text = "Call now";
            // Writes the session's saved file, which the launcher loads below.
            mdi.AutosaveSessionData();
            // The window is closed before reopening, so the reopened window reads everything from
            // the file.
            CloseWindow();

            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions", name + ".tvg");
            var launcher = new SelectLayout();
            launcher.Show();
            // Loads the saved .tvg through the launcher's private loader, which sets NextForm.
            Call(launcher, "LoadAndLaunchSession", file);
            MDIParent1 reopened = ShowNext(launcher);

            Assert.Equal("3003", reopened.TextBoxItemNumber.Text);
            Assert.Equal("3003", reopened.IVal_Main.Item);
            Assert.Equal("Silver teapot", reopened.TextBoxDescription.Text);
            Assert.Equal("MAIN", reopened.GetHotkeyButtonText("Buttonf9"));
            // The checked format box saved above reopens as 4:3 with a safe-area preview.
            Assert.Equal("4:3", reopened.CurrentPreviewFormatText);
            Assert.True(reopened.ndiBehaviorInstance.PreviewUseSafeArea);
            Assert.Equal("http://127.0.0.1/shop", reopened.ndiBehaviorInstance.QRUrlStatic);
            Assert.Equal(ClockLocation.TopStack, reopened.ndiBehaviorInstance.CurrentClockLocation);
            Assert.Equal("Call now", reopened.LowerThirdCurrentText);
        }
    }
}
