/*
 * Loads crawl messages from a temporary text file into the crawl dialog, sends two of them to the
 * crawl list, starts the crawl and loads a red separator image. It then checks that the NDI
 * behaviour's items and its cached strip follow. Items reach the behaviour only when Start is
 * clicked, and KILL empties both the dialog's crawl list and the behaviour's items. Each test
 * makes its own session under a random name and removes it in Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    public class CrawlDialogTests : IDisposable
    {
        private readonly string name = "t9c" + Guid.NewGuid().ToString("N").Substring(0, 6);
        private MDIParent1 window;

        public void Dispose() => Ui.RemoveSession(window, name);

        [Fact]
        public void TextFileMessagesGoToTheCrawlWhichRunsWithItsSeparatorImage()
        {
            // Stops the creation of the first control from installing a WinForms synchronization
            // context on the test thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            MDIParent1 mdi = window = Ui.CreateSession(name);
            string text = Path.Combine(Path.GetTempPath(), name + ".txt");
            string separator = Path.Combine(Path.GetTempPath(), name + ".png");
            // The blank line and the leading spaces are dropped on load, so the list holds exactly
            // the two trimmed lines.
            File.WriteAllText(text, "Free shipping today\n\n  Call 555 0100\n");
            using (var bmp = new Bitmap(35, 35))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
                bmp.Save(separator);
            }

            mdi.ButtonCrawl.PerformClick();
            CrawlDialog dialog = mdi.crawlDialog;
            Assert.True(dialog.Visible);
            Ui.Answering(() => Ui.Call(dialog.pictureBox23, "OnClick", EventArgs.Empty), text);
            Assert.Equal(new[] { "Free shipping today", "Call 555 0100" }, dialog.listBoxMessages.Items.Cast<string>());
            dialog.listBoxMessages.SetSelected(0, true);
            dialog.listBoxMessages.SetSelected(1, true);
            dialog.ButtonSendToCrawl.PerformClick();
            Assert.Equal(new[] { "Free shipping today", "Call 555 0100" }, dialog.ListBoxCrawl.Items.Cast<string>());
            // Null counts as empty here. Sending to the crawl list alone must not fill the
            // behaviour's items before Start.
            Assert.Empty(mdi.ndiBehaviorInstance.CrawlItems ?? new System.Collections.Generic.List<string>());

            dialog.buttonCrawlStart.PerformClick();
            Assert.Equal(new[] { "Free shipping today", "Call 555 0100" }, mdi.ndiBehaviorInstance.CrawlItems);
            Ui.Answering(() => Ui.Button(dialog, "Load").PerformClick(), separator);
            Assert.Equal(separator, mdi.labelCRSepPath.Text);
            Ui.Pump(() => Ui.Field(mdi.ndiBehaviorInstance, "_cachedStripPreview") != null);
            lock (Ui.Field(mdi.ndiBehaviorInstance, "_crawlLock"))
            {
                Bitmap strip = Ui.Field<Bitmap>(mdi.ndiBehaviorInstance, "_cachedStripPreview");
                // The source image is 35×35, which is 1225 pixels. Requiring more than 100
                // strongly red pixels (alpha and red over 200, green under 50) asks only that a
                // good part of the separator appear in the strip.
                Assert.True(Ui.Count(strip, new Rectangle(0, 0, strip.Width, strip.Height), c => c.A > 200 && c.R > 200 && c.G < 50) > 100, "red separator in the crawl");
            }

            dialog.button1.PerformClick(); // KILL
            Assert.Empty(dialog.ListBoxCrawl.Items);
            Assert.Empty(mdi.ndiBehaviorInstance.CrawlItems);
        }
    }
}
