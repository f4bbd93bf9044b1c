/*
 * Exercises the session launcher, using a fresh SelectLayout each time. It covers creating,
 * listing, renaming, duplicating and opening a session, and the configuration, help and licence
 * panels. A created or started session comes back as the launcher's NextForm, which Launched shows
 * before waiting for its preview. The constructor insists that the licence allows no live output.
 * Dispose deletes the folders, logs and .tvg files of the session name and of its "b" and "c"
 * copies, which the rename and duplicate steps produce.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>The launcher (SelectLayout) as Program.Main shows it, behind the licence gate.</summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// Sessions live under the user's Personal folder, with saved .tvg files and logs under its
        /// SavedSessions subfolder.
        /// </summary>
        private static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
        private readonly string name = "t9l" + Guid.NewGuid().ToString("N").Substring(0, 6);

        public LauncherTests()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Assert.False(AppLicenseManager.Load().AllowsLiveOutput);
        }

        public void Dispose()
        {
            foreach (string n in new[] { name, name + "b", name + "c" })
            {
                foreach (string dir in new[] { Path.Combine(Root, n), Path.Combine(Root, "SavedSessions", "logs", n) })
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                File.Delete(Path.Combine(Root, "SavedSessions", n + ".tvg"));
            }
        }

        private static MDIParent1 Launched(SelectLayout launcher)
        {
            var mdi = (MDIParent1)launcher.NextForm;
            mdi.Show();
            // Waits until the NDI behaviour's PreviewControl exists, so later steps work on a
            // started window.
            Ui.Pump(() => mdi.ndiBehaviorInstance.PreviewControl != null);
            return mdi;
        }

        private static void Close(MDIParent1 mdi)
        {
            mdi.SaveLayoutWithoutAsking = true;
            mdi.Close();
        }

        [Fact]
        public void SessionsAreCreatedListedRenamedDuplicatedAndOpened()
        {
            var launcher = new SelectLayout();
            launcher.Show();
            Ui.Field<TextBox>(launcher, "textBoxSessionName").Text = name;
            Ui.Call(launcher, "ButtonCreateNew_Click", launcher, EventArgs.Empty);
            MDIParent1 mdi = Launched(launcher);
            string logo = Path.Combine(Root, name, "Logos", "logo.png");
            // The Logos folder must exist once the session is created. A blank 4×4 bitmap is
            // enough to give a real file to follow through rename and duplicate.
            using (var bmp = new Bitmap(4, 4)) bmp.Save(logo);
            // Both the main window's and the preferences' path boxes are set, then autosaved.
            mdi.MainLogoPath.Text = mdi.preferencesControl.MainLogoPath.Text = logo;
            mdi.AutosaveSessionData();
            Close(mdi);

            launcher = new SelectLayout();
            launcher.Show();
            // rows is a deferred query over the panel's controls at the time it is read.
            // Evaluating it again at the later check therefore sees the list as it stands after
            // rename and duplicate.
            var rows = Ui.Field<Panel>(launcher, "panelSessionList").Controls.OfType<SelectLayoutButton>();
            rows.Single(r => r.Text.Trim() == name).PerformClick();
            Assert.Equal(name + " Data", Ui.Field<Label>(launcher, "labelDetailName").Text);

            // Mono 6.8 cannot shell-open a folder ("Cannot find the specified file"): the launcher says so.
            Assert.Contains("Unable to open Session Folder", Ui.Answering(() => Ui.Button(launcher, "Open Folder").PerformClick(), "OK")[0]);
            Assert.Contains("Unable to open Session Logs", Ui.Answering(() => Ui.Button(launcher, "Open Logs").PerformClick(), "OK")[0]);
            // The logs folder exists even though opening it failed.
            Assert.True(Directory.Exists(Path.Combine(Root, "SavedSessions", "logs", name)));
            Assert.Contains("Session tools apply to the currently selected session.", Ui.Answering(() => Ui.Button(launcher, "Session Help").PerformClick(), "OK")[0]);

            Ui.Answering(() => Ui.Button(launcher, "Rename Session").PerformClick(), name + "b", "OK");
            Ui.Answering(() => Ui.Button(launcher, "Duplicate").PerformClick(), name + "c", "OK");
            // After the rename the original session folder is gone.
            Assert.False(Directory.Exists(Path.Combine(Root, name)));
            Assert.Equal(new[] { name + "b", name + "c" }, rows.Select(r => r.Text.Trim()).Where(t => t.StartsWith(name)).OrderBy(t => t));
            foreach (string n in new[] { name + "b", name + "c" })
            {
                // Each saved session's logo path points into its own folder, and the file is
                // there. For example, the "c" copy points at Sessions/<name>c/Logos/logo.png, not
                // at the old folder.
                var saved = SessionData.LoadFromFile(Path.Combine(Root, "SavedSessions", n + ".tvg"));
                Assert.Equal(Path.Combine(Root, n, "Logos", "logo.png"), saved.UIControlValues.TextBoxValues["MainLogoPath"]);
                Assert.True(File.Exists(saved.UIControlValues.TextBoxValues["MainLogoPath"]));
            }

            // The duplicate is selected; Start Live Production opens it.
            Ui.Button(launcher, "Start Live Production").PerformClick();
            mdi = Launched(launcher);
            Assert.Equal(name + "c", mdi.LabelSessionName.Text);
            Assert.Equal(Path.Combine(Root, name + "c", "Logos", "logo.png"), mdi.MainLogoPath.Text);
            Close(mdi);
        }

        [Fact]
        public void ConfigurationHelpLicencePanelsAndVersionLabel()
        {
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
            // Deleted first so that the help page has to write the file again, as checked below.
            File.Delete(Path.Combine(appDir, "QUARILIX Launcher Help.txt"));
            var launcher = new SelectLayout();
            launcher.Show();
            // The program version is the entry assembly's: the test host's here.
            Assert.Matches(@"^Launcher Version 1\.4\.33 \| Program Version [0-9.]+ \| Demo Mode$", Ui.Field<Label>(launcher, "labelVersion").Text);

            Ui.Field<Button>(launcher, "buttonMenuConfig").PerformClick();
            var config = Ui.Field<Panel>(launcher, "panelConfigView");
            Assert.True(config.Visible);
            // Neither the trigger tool nor its folder exists beside the test host, so both buttons
            // only report that.
            Assert.Contains("QUARILIX_Trigger.exe was not found", Ui.Answering(() => Ui.Button(config, "Open Trigger Tool").PerformClick(), "OK")[0]);
            Assert.Contains("no trigger folder to open", Ui.Answering(() => Ui.Button(config, "Open Trigger Folder").PerformClick(), "OK")[0]);
            // With no manual beside the tool, one is written to the roaming folder and opened (which Mono cannot).
            string manual = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "Docs", "QUARILIX Trigger Manual.txt");
            // Removed so that the manual has to be written afresh.
            File.Delete(manual);
            Assert.Contains("Unable to open QUARILIX Trigger Manual", Ui.Answering(() => Ui.Button(config, "Open Trigger Manual").PerformClick(), "OK")[0]);
            Assert.Contains("QUARILIX_Trigger.exe <command> [port]", File.ReadAllText(manual));
            Assert.Contains("Unable to open Saved Sessions", Ui.Answering(() => Ui.Button(config, "Open Saved Sessions").PerformClick(), "OK")[0]);

            Ui.Field<Button>(launcher, "buttonMenuHelp").PerformClick();
            Assert.StartsWith("QUARILIX Launcher Help", Ui.Field<RichTextBox>(launcher, "richTextHelpContent").Text);
            Assert.StartsWith("QUARILIX Launcher Help", File.ReadAllText(Path.Combine(appDir, "QUARILIX Launcher Help.txt")));
            Assert.Contains("session handoff point", Ui.Answering(() => Ui.Button(Ui.Field<Panel>(launcher, "panelHelpView"), "About QUARILIX Launcher").PerformClick(), "OK")[0]);

            Ui.Field<Button>(launcher, "buttonMenuLicense").PerformClick();
            var licence = Ui.Field<Panel>(launcher, "panelLicenseView");
            // Searched without recursion, so these labels must sit directly on the licence panel.
            Assert.Equal("DEMO MODE", licence.Controls.Find("labelLicenseStatus", false).Single().Text);
            Assert.Contains("Live NDI output is disabled", licence.Controls.Find("labelLicenseSummary", false).Single().Text);
            // No Suite Manager is installed: the licence form opens instead.
            Assert.Contains("QUARILIX NDI License", Ui.Answering(() => Ui.Button(licence, "Open Suite Manager").PerformClick(), "Continue Demo")[0]);
            // Continue Demo returns the launcher to its new-session panel.
            Ui.Button(licence, "Continue Demo").PerformClick();
            Assert.True(Ui.Field<Panel>(launcher, "panelNewSession").Visible);
            launcher.Close();
        }
    }
}
