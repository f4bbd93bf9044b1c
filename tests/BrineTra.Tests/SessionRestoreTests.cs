/*
 * Checks that a session is read back on reopening. Each test creates or writes a session under a
 * random name, reopens its .tvg file through the launcher's private LoadAndLaunchSession, and
 * compares the new window's controls. The window field always holds the latest window, so Open
 * closes it first and Dispose closes it and deletes the session's folder and file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>What SessionData saved under names the window and renderer did not read back.</summary>
    public class SessionRestoreTests : IDisposable
    {
        /// <summary>
        /// The same folder Ui.RemoveSession deletes from: the Personal special folder plus
        /// "Sessions", with one folder per session and the .tvg files under SavedSessions.
        /// </summary>
        private static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
        /// <summary>
        /// "t9r" plus the first six hex digits of a new GUID, e.g. "t9r3fa2c1", so each test
        /// instance has a session folder of its own.
        /// </summary>
        private readonly string name = "t9r" + Guid.NewGuid().ToString("N").Substring(0, 6);
        private MDIParent1 window;

        /// <summary>
        /// Runs after each test; CloseWindow does nothing while window is still null or already
        /// disposed.
        /// </summary>
        public void Dispose() => Ui.RemoveSession(window, name);

        /// <summary>
        /// Reopens a saved session file as the launcher does and returns the new window once its
        /// preview control exists.
        /// </summary>
        private MDIParent1 Open(string file)
        {
            // Closing saves the previous window without asking, so the file read next holds what
            // the test just set.
            Ui.CloseWindow(window);
            var launcher = new SelectLayout();
            launcher.Show();
            Ui.Call(launcher, "LoadAndLaunchSession", file);
            // NextForm is the window the launcher hands on; it is shown here because no
            // application loop runs.
            window = (MDIParent1)launcher.NextForm;
            window.Show();
            // Pump returns silently after 8 seconds, so a window that never gets a preview shows
            // up as a failed assert below.
            Ui.Pump(() => window.ndiBehaviorInstance.PreviewControl != null);
            return window;
        }

        [Fact]
        public void ReopenedSessionKeepsTheItemNumberDescriptionAndListPriceWithPreferencesOpened()
        {
            // Stops WinForms from installing its synchronization context when controls are created
            // on the test thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            MDIParent1 mdi = window = Ui.CreateSession(name);
            // Preferences hosts the profile editor, whose column-name boxes hold "ItemNumber", "Description" and "ListPrice".
            mdi.ButtonPreferences.PerformClick();
            mdi.TextBoxItemNumber.Text = "SESS-1";
            mdi.TextBoxDescription.Text = "Session item";
            mdi.TextBoxListPrice.Text = "$99.00";
            mdi.ButtonTakeItem.PerformClick();

            // Reopens from the path the window reports, so the three boxes must be filled from
            // that file.
            mdi = Open(mdi.GetSessionFilePath());
            Assert.Equal("SESS-1", mdi.TextBoxItemNumber.Text);
            Assert.Equal("Session item", mdi.TextBoxDescription.Text);
            Assert.Equal("$99.00", mdi.TextBoxListPrice.Text);
        }

        [Fact]
        public void ReopenedSessionTakesItsBarsDefaultsAndKeepsTopStackSizeAndBugAssets()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // A session as the launcher writes it, with a bar image put in its Bars folder.
            string bar = Path.Combine(Root, name, "Bars", "Red.png");
            string bugs = Path.Combine(Root, name, "Bugs All");
            Directory.CreateDirectory(Path.GetDirectoryName(bar));
            Directory.CreateDirectory(bugs);
            using (var bmp = new Bitmap(8, 8)) { bmp.Save(bar); bmp.Save(Path.Combine(bugs, "bug.png")); }
            string file = Path.Combine(Root, "SavedSessions", name + ".tvg");
            // A SessionData with its defaults, so the top stack path must come from the Bars
            // folder rather than the file.
            new SessionData().SaveToFile(file);

            MDIParent1 mdi = Open(file);
            Assert.Equal(bar, mdi.preferencesControl.labelTopStackPath.Text);
            // Stored under the key "TSFontSize" and expected back as 48f after the reopen.
            mdi.ndiBehaviorInstance.SetFontSize("TSFontSize", "48");
            // The same folder is loaded into both bug lists, and the first image is selected in
            // each, which sets both bug asset paths.
            foreach (var (box, list) in new[] { (mdi.TextBoxUBPath, mdi.ListViewUBImage), (mdi.TextBoxSBPath, mdi.ListViewSBImage) })
            {
                box.Text = bugs;
                mdi.LoadBugAssetsFromDirectory(bugs, list);
                list.Items[0].Selected = true;
            }
            Assert.Equal(Path.Combine(bugs, "bug.png"), mdi.CurrentLowerLeftBugAssetPath);
            // Writes the font size and bug paths into the session file that the second Open reads.
            mdi.AutosaveSessionData();

            mdi = Open(file);
            Assert.Equal(48f, mdi.ndiBehaviorInstance.TSFontSize);
            Assert.Equal(Path.Combine(bugs, "bug.png"), mdi.CurrentUpperRightBugAssetPath);
            Assert.Equal(Path.Combine(bugs, "bug.png"), mdi.CurrentLowerLeftBugAssetPath);
            // The folder holds one image, so the reloaded list has exactly one item; loading it
            // twice would show two.
            Assert.Single(mdi.ListViewSBImage.Items);
        }
    }
}
