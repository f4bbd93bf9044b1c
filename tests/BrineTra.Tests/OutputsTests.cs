/*
 * Tests drive a playout session's main window and check what it sends. Each test creates a session
 * through the Ui helpers under this instance's random name and works its controls. It then counts
 * matching pixels in the preview's overlay bitmap, in a frame received from a named NDI sender, or
 * in a snapshot of the preview control. Sources lists the names an NDI finder discovers, of the
 * form HOST (SENDER), to show outputs starting or stopping. The window field holds the last
 * session opened so Dispose can remove it, and the constructor requires an unlicensed machine, on
 * which each output carries the demo slate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>The window's NDI outputs, preview and live text, unlicensed, with receivers of the NDI stand-in.</summary>
    public class OutputsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own session name: "t9o"
        /// followed by the first six hex digits of a fresh GUID.
        /// </summary>
        private readonly string name = "t9o" + Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Set whenever a test opens or reopens a window, so Dispose removes the last one opened.
        /// </summary>
        private MDIParent1 window;

        public OutputsTests()
        {
            // Stops controls created on the test thread from replacing the thread's current
            // synchronization context with the Windows Forms one.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Every expectation below assumes the unlicensed case; a licensed machine fails here
            // before any window opens.
            Assert.False(AppLicenseManager.Load().AllowsLiveOutput);
        }

        public void Dispose() => Ui.RemoveSession(window, name);

        /// <summary>
        /// Near-white: every colour channel above 200.
        /// </summary>
        private static readonly Func<Color, bool> Bright = c => c.R > 200 && c.G > 200 && c.B > 200;

        private static List<string> Sources()
        {
            // The finder is disposed on return, so each call discovers the current sources afresh.
            using (var finder = new NewTek.NDI.Finder(true))
            {
                // The condition is always false, which leaves the finder the full time limit to
                // discover senders before its list is read.
                Ui.Pump(() => false, 300);
                return finder.Sources.Select(s => s.Name).ToList();
            }
        }

        [Fact]
        public void VerticalSessionPreviewsGraphicsWhileTheThreeOutputsSendTheSlateAndCrawlOutputsStayOff()
        {
            MDIParent1 mdi = window = Ui.CreateSession(name, "9:16");
            Assert.Equal("9:16", mdi.CurrentPreviewFormatText);
            // Reads the overlay bitmap by reflection while holding the control's ovLock and counts
            // its near-white pixels over the whole bitmap.
            Func<int> previewBright = () => { lock (Ui.Field(mdi.previewControl, "ovLock")) { var b = Ui.Field<Bitmap>(mdi.previewControl, "internalOverlayBmp"); return Ui.Count(b, new Rectangle(0, 0, b.Width, b.Height), Bright); } };
            mdi.crawlDialog.ListBoxCrawl.Items.Add("Free shipping today");
            // A crawl is started so that the check at the end proves the crawl outputs stay off
            // even while one runs.
            mdi.crawlDialog.buttonCrawlStart.PerformClick();
            // The vertical layout's web and phone blocks are in the preview.
            Ui.Pump(() => previewBright() > 5000);
            // Asserted again after the wait, so a wait that ended on its time limit fails here
            // with a message.
            Assert.True(previewBright() > 5000, "graphics in the preview");

            // Unlicensed, each output sends the demo slate, whose title is in the accent blue.
            foreach (string sender in new[] { "QUARILIX_NDI_16x9", "QUARILIX_NDI_4x3", "QUARILIX_NDI_9x16" })
                using (Bitmap frame = Ui.ReceiveFrame(sender))
                    Assert.True(Ui.Count(frame, new Rectangle(0, 0, frame.Width, frame.Height), c => c.ToArgb() == Color.FromArgb(55, 166, 232).ToArgb()) > 100, sender);
            // Source names carry the host in upper case, so the expected name is built the same
            // way.
            string host = System.Net.Dns.GetHostName().ToUpperInvariant();
            List<string> sources = Sources();
            Assert.Contains(host + " (QUARILIX_NDI_9x16)", sources);
            // No discovered source may contain the crawl senders' prefix.
            Assert.DoesNotContain(sources, s => s.Contains("QUARILIX_Crawl_"));
        }

        [Fact]
        public void VerticalPreviewDrawsEachItemTakenWithNoReceiverConnected()
        {
            MDIParent1 mdi = window = Ui.CreateSession(name, "9:16");
            mdi.ToggleKey("Buttonf9");
            // The item and price panels of the 1080x1920 layout, letterboxed into the preview at 0.5625.
            Func<string> panels = () =>
            {
                // The 540x42 strip is copied under ovLock and written out as comma-separated ARGB
                // values, so a change to any single pixel gives a different string.
                lock (Ui.Field(mdi.previewControl, "ovLock"))
                    using (Bitmap part = Ui.Field<Bitmap>(mdi.previewControl, "internalOverlayBmp").Clone(new Rectangle(689, 900, 540, 42), System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                        return string.Join(",", Enumerable.Range(0, part.Width * part.Height).Select(i => part.GetPixel(i % part.Width, i / part.Width).ToArgb()));
            };
            // Waits a second so the first drawing of the layout is over before the baseline is
            // taken.
            Ui.Pump(() => false, 1000);
            string shown = panels();
            foreach (string item in new[] { "3001", "3002" })
            {
                mdi.TextBoxItemNumber.Text = item;
                // The price is the item number without its first two digits: 3001 gives "01", 3002
                // gives "02".
                mdi.TextBoxPrice.Text = item.Substring(2);
                mdi.ButtonTakeItem.PerformClick();
                string before = shown;
                // The assignment inside the condition keeps the latest snapshot, so each item is
                // compared with the drawing left by the previous one.
                Ui.Pump(() => (shown = panels()) != before);
                Assert.True(shown != before, "the preview draws item " + item);
            }
        }

        [Fact]
        public void LiveTextSendsTheChosenMessagesInItsFontColourAndPositionWhileItsWindowIsOpen()
        {
            MDIParent1 mdi = window = Ui.CreateSession(name);
            // The window's stored messages, selection and colour are set before the form opens,
            // and the form shows them.
            mdi.ArtistBumpTopMessages = new List<string> { "Tonight: Blue Vase", "Next: Silver Teapot" };
            mdi.ArtistBumpBottomMessages = new List<string> { "Call 555 0100" };
            mdi.ArtistBumpSelectedTopMessage = "Tonight: Blue Vase";
            mdi.ArtistBumpFontColor = "#FF0000";
            mdi.ButtonArtistBump.PerformClick();
            // Single also proves the button opened exactly one such form.
            var form = Application.OpenForms.OfType<ArtistBumpForm>().Single();
            // Restoring the saved top selection keeps the bottom messages.
            Assert.Equal(new object[] { "Call 555 0100" }, Ui.Field<ListBox>(form, "ListBoxLiveText2").Items.Cast<object>());
            // Picks the second top message and the only bottom one; the last font in the list is
            // chosen next.
            Ui.Field<ListBox>(form, "ListBoxLiveText").SelectedIndex = 1;
            Ui.Field<ListBox>(form, "ListBoxLiveText2").SelectedIndex = 0;
            var fonts = Ui.Field<ComboBox>(form, "comboBoxHCFont");
            fonts.SelectedIndex = fonts.Items.Count - 1;
            Ui.Field<TextBox>(form, "TextBoxABX").Text = "600";
            Ui.Field<TextBox>(form, "TextBoxABY").Text = "700";
            // Calls the form's handler directly with an Enter key press in the Y box; the asserts
            // after it show this starts the live text with the chosen settings.
            Ui.Call(form, "TextBoxABY_KeyPress", form, new KeyPressEventArgs('\r'));
            Assert.True(MDIParent1.artistBump.IsRunning);
            Assert.Equal(fonts.SelectedItem.ToString(), MDIParent1.artistBump.GetBottomMessageFont);

            using (Bitmap frame = Ui.ReceiveFrame("QUARILIX LIVE TEXT"))
            {
                Func<Color, bool> red = c => c.A > 200 && c.R > 180 && c.G < 90 && c.B < 90;
                // The 700x150 box starting at the chosen position must hold over 50 red pixels.
                Assert.True(Ui.Count(frame, new Rectangle(600, 700, 700, 150), red) > 50, "red text at 600,700");
                // Nothing, not even a partly transparent pixel, may be drawn in the 1920-wide band
                // above the chosen Y.
                Assert.Equal(0, Ui.Count(frame, new Rectangle(0, 0, 1920, 700), c => c.A > 0));
            }

            form.Close();
            // Closing the form must stop the sender; the wait ends once the finder no longer lists
            // it.
            Ui.Pump(() => !Sources().Any(s => s.EndsWith("(QUARILIX LIVE TEXT)")));
            Assert.False(MDIParent1.artistBump.IsRunning);
            Assert.DoesNotContain(Sources(), s => s.EndsWith("(QUARILIX LIVE TEXT)"));
            // On close the form's choices are written back to the window: the second top message,
            // the bottom message and the position typed.
            Assert.Equal("Next: Silver Teapot", mdi.ArtistBumpSelectedTopMessage);
            Assert.Equal("Call 555 0100", mdi.ArtistBumpSelectedBottomMessage);
            Assert.Equal(new[] { 600, 700 }, new[] { mdi.ArtistBumpPositionX, mdi.ArtistBumpPositionY });

            // A last word too wide for the line goes on a line of its own.
            Font font = MDIParent1.artistBump.font35;
            Assert.Equal("a b" + Environment.NewLine + "cccccccccc", MDIParent1.artistBump.FormatDescription("a b cccccccccc", font, 150));
        }

        private static bool GreenUnderPreview(MDIParent1 mdi)
        {
            using (var shot = new Bitmap(mdi.previewControl.Width, mdi.previewControl.Height))
            {
                mdi.previewControl.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                // Counts strongly green pixels in a snapshot of the whole control and needs more
                // than a sixteenth of them, e.g. over 14,400 for a 640x360 control.
                return Ui.Count(shot, new Rectangle(0, 0, shot.Width, shot.Height), c => c.G > 150 && c.R < 60 && c.B < 60) > shot.Width * shot.Height / 16;
            }
        }

        /// <summary>Picks an entry of the window's NDI PROGRAM menu.</summary>
        private static void PickBackground(MDIParent1 mdi, string entry)
        {
            mdi.ButtonBackgroundSource.PerformClick();
            // Single throws unless exactly one menu entry has that text.
            mdi.contextMenuBackgroundSource.Items.Cast<ToolStripItem>().Single(i => i.Text == entry).PerformClick();
        }

        [Fact]
        public void PreviewComposesTheNdiBackgroundSourcePickedInTheWindowAndKeptWithTheSession()
        {
            // A source on the NDI stand-in: one green 320x180 BGRA frame.
            var create = new NDIlib.send_create_t { p_ndi_name = NDIlib.StringToNative("T9 BACKGROUND") };
            // The sender exists before the session opens, so its source can be listed in the
            // window's menu.
            IntPtr sender = NDIlib.send_create_v3(ref create);
            // 320 x 180 pixels x 4 bytes = 230,400 bytes, matching the row stride of 320 x 4 bytes
            // given below.
            IntPtr pixels = Marshal.AllocHGlobal(320 * 180 * 4);
            try
            {
                // One int per pixel: 57,600 copies of the same value fill the whole buffer.
                Marshal.Copy(Enumerable.Repeat(unchecked((int)0xFF00C000), 320 * 180).ToArray(), 0, pixels, 320 * 180);
                var video = new NDIlib.video_frame_v2_t
                {
                    xres = 320, yres = 180, FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA, frame_rate_N = 30000, frame_rate_D = 1001,
                    picture_aspect_ratio = 16f / 9f, frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                    p_data = pixels, line_stride_in_bytes = 320 * 4,
                };
                // Only this one frame is sent.
                NDIlib.send_send_video_v2(sender, ref video);
                // The name the finder lists: upper-case host, then the sender's name in brackets.
                string source = System.Net.Dns.GetHostName().ToUpperInvariant() + " (T9 BACKGROUND)";

                MDIParent1 mdi = window = Ui.CreateSession(name);
                PickBackground(mdi, source);
                Ui.Pump(() => GreenUnderPreview(mdi));
                Assert.True(GreenUnderPreview(mdi), "picked source under the preview");
                // The label shows the picked source's full name.
                Assert.Equal(source, mdi.labelComputerName.Text);

                // Saved with the session: reopened from the launcher, the preview reconnects; None takes it away.
                Ui.CloseWindow(mdi);
                var launcher = new SelectLayout();
                launcher.Show();
                // The private loader is called by reflection with the path the first window saved
                // its session to; the window it builds is left in NextForm.
                Ui.Call(launcher, "LoadAndLaunchSession", mdi.GetSessionFilePath());
                // Reassigned so Dispose removes the reopened window rather than the closed one.
                mdi = window = (MDIParent1)launcher.NextForm;
                mdi.Show();
                Ui.Pump(() => GreenUnderPreview(mdi));
                Assert.True(GreenUnderPreview(mdi), "source back after reopening");
                PickBackground(mdi, "None");
                Ui.Pump(() => !GreenUnderPreview(mdi));
                Assert.False(GreenUnderPreview(mdi), "no background after None");
                // Choosing None also empties the label.
                Assert.Equal("", mdi.labelComputerName.Text);
            }
            finally
            {
                // Runs even when an assert fails, and the sender is destroyed before the frame
                // memory it was given is freed.
                NDIlib.send_destroy(sender);
                Marshal.FreeHGlobal(pixels);
            }
        }
    }
}
