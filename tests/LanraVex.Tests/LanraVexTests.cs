/*
 * Drives the suite manager's main form headlessly against a temporary install tree and a per-test
 * licence data folder, then checks the component list, launching, version and update display, and
 * the licence actions. A class fixture starts a local licence server once for the whole class, and
 * the tests expect every activation and sync sent to it to be refused. Each test builds its
 * directories in the constructor, points XDG_DATA_HOME at them, and restores and deletes
 * everything in Dispose. The licence paths are read only after that redirect, so they resolve
 * inside the temporary tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LicenseServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanraVex.Tests
{
    /// <summary>
    /// xUnit builds this once for the test class and disposes it after the last test, so one server
    /// on port 18781 serves every test.
    /// </summary>
    public sealed class LicenseFixture : IDisposable
    {
        public LicenseFixture()
        {
            // With AutoInstall off, creating a form does not install a WinForms synchronization
            // context on the test thread, so the async tests' awaits resume without needing a
            // message loop.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Server = new RefusingLicenseServer(18781);
            Server.Start();
        }

        public RefusingLicenseServer Server { get; }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// Each test gets its own XDG data folder (LocalApplicationData, where the licence files live)
    /// and a temporary install root with the Suite Manager folder in it.
    /// </summary>
    public class LanraVexTests : IClassFixture<LicenseFixture>, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh folder named with a
        /// GUID.
        /// </summary>
        private readonly string _temp = Path.Combine(Path.GetTempPath(), "lanravex-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overwrites it, so Dispose can put back the caller's
        /// value, including null.
        /// </summary>
        private readonly string _oldXdg = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public LanraVexTests()
        {
            Directory.CreateDirectory(Path.Combine(_temp, "data"));
            Directory.CreateDirectory(SuiteManagerDir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_temp, "data"));
        }

        private string InstallRoot => Path.Combine(_temp, "root");

        private string SuiteManagerDir => Path.Combine(InstallRoot, "Suite Manager");

        /// <summary>
        /// This is a property rather than a field because SharedLicenseDirectory is only correct
        /// after the constructor has redirected XDG_DATA_HOME.
        /// </summary>
        private string StatePath => Path.Combine(SuiteLicenseManager.SharedLicenseDirectory, "license-state.json");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldXdg);
            // The recursive delete takes the data folder, the install root and any copied binaries
            // with it.
            Directory.Delete(_temp, true);
        }

        /// <summary>
        /// Creates the parent folders the relative path needs. With no source it writes a small
        /// text file, which is enough wherever only the file's presence counts. Tests that need a
        /// real version number pass an assembly to copy instead.
        /// </summary>
        private string InstallFile(string relativePath, string sourceFile = null)
        {
            var path = Path.Combine(InstallRoot, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (sourceFile is null)
            {
                File.WriteAllText(path, "stand-in component");
            }
            else
            {
                File.Copy(sourceFile, path);
            }

            return path;
        }

        private void WriteState(string machineId, string mode)
        {
            Directory.CreateDirectory(SuiteLicenseManager.SharedLicenseDirectory);
            // The state names two modules and a fixed serial hash, and the tests vary only the
            // machine ID and the mode. The form then reads this file as a stored licence.
            File.WriteAllText(StatePath,
                "{\"CustomerName\":\"Test\",\"MachineId\":\"" + machineId + "\",\"SerialKeyHash\":\"ABCDEF\",\"LicenseMode\":\"" + mode +
                "\",\"LicenseToken\":\"token\",\"Modules\":[\"QUARILIX_SRT\",\"QUARILIX_PLAYOUT\"]}");
        }

        /// <summary>
        /// Controls.Find with true searches nested containers too, and Single throws if the name
        /// matches zero controls or more than one.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Item texts are trimmed before comparing, so padding in the list does not stop a match,
        /// and a missing or duplicated name throws.
        /// </summary>
        private static ListViewItem Row(Form form, string name) =>
            Find<ListView>(form, "componentList").Items.Cast<ListViewItem>().Single(item => item.Text.Trim() == name);

        [Fact]
        public void MainFormListsComponentsInstalledOrNot()
        {
            InstallFile("QUARILIX NDI/BrineTra.exe");
            using var form = new MainForm(SuiteManagerDir, "");
            form.Show();

            var list = Find<ListView>(form, "componentList");
            // Eight rows appear even though only one component is on disk. Sub-item 2 holds the
            // install state and sub-item 5 the licence state.
            Assert.Equal(8, list.Items.Count);
            Assert.Equal("Installed", Row(form, "QUARILIX NDI").SubItems[2].Text);
            Assert.Equal("Not installed", Row(form, "QUARILIX SRT").SubItems[2].Text);
            Assert.Equal("Not licensed", Row(form, "QUARILIX SRT").SubItems[5].Text);
        }

        [Fact]
        public void LaunchStartsInstalledComponentWithItsOwnDlls()
        {
            // Host Companion installed as the catalogue names it, with the DLLs it loads (WelteVan, VelleRia) beside it.
            var dir = Path.Combine(InstallRoot, "Host Companion");
            Directory.CreateDirectory(dir);
            // Copies the whole test output folder, so every assembly the component loads sits
            // beside it.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }

            using var form = new MainForm(SuiteManagerDir, "");
            form.Show();
            Row(form, "Host Message Companion").Selected = true;

            // LaunchSelected returns null on failure. The status label text is then passed as the
            // assertion message to show why.
            using var process = form.LaunchSelected();

            Assert.True(process != null, Find<Label>(form, "statusLabel").Text);
            try
            {
                // Running, with WelteVan.exe loaded from its own folder (Mono maps each assembly it loads).
                var loaded = false;
                // Polls at most 300 times at 100 ms each, about 30 s, and stops early once the
                // assembly is mapped or the process has exited.
                for (var i = 0; i < 300 && !loaded && !process.HasExited; i++)
                {
                    Thread.Sleep(100);
                    try
                    {
                        loaded = File.ReadAllText($"/proc/{process.Id}/maps").Contains(Path.Combine(dir, "WelteVan.exe"));
                    }
                    catch (IOException)
                    {
                        // The process ended meanwhile; the loop's HasExited says so.
                    }
                }

                Assert.True(loaded, process.HasExited ? $"exited with {process.ExitCode}" : "WelteVan.exe not loaded");
            }
            finally
            {
                // The process is killed even when an assertion failed, so no child outlives the
                // test or holds files in the folder Dispose deletes.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
        }

        [Fact]
        public void LocalManifestVersionsShownAndUpdateFlagFollowsThem()
        {
            // Installed copies carry this build's version 1.0.0; the manifest offers 1.2.0 and 1.0.0.
            var built = typeof(MainForm).Assembly.Location;
            // Both copies are this test assembly, so each reports version 1.0.0 as the installed
            // version.
            InstallFile("QUARILIX Playout/DorviRen.exe", built);
            InstallFile("QUARILIX SRT/JalteTec.exe", built);
            // The doubled backslashes in the C# string become a single escaped backslash in JSON,
            // so the IDs read as apps\playout and apps\srt.
            File.WriteAllText(Path.Combine(SuiteManagerDir, "suite-manifest.json"),
                "{\"suiteVersion\":\"2.1.0\",\"components\":[{\"id\":\"apps\\\\playout\",\"version\":\"1.2.0\"},{\"id\":\"apps\\\\srt\",\"version\":\"1.0.0\"}]}");

            using var form = new MainForm(SuiteManagerDir, "");

            Assert.StartsWith("Suite 2.1.0", Find<Label>(form, "suiteLabel").Text);
            // Sub-item 3 is the offered version and sub-item 4 the update flag. For example, 1.0.0
            // installed against 1.2.0 offered shows "Update", while 1.0.0 against 1.0.0 leaves the
            // flag empty.
            Assert.Equal("1.2.0", Row(form, "QUARILIX Playout").SubItems[3].Text);
            Assert.Equal("Update", Row(form, "QUARILIX Playout").SubItems[4].Text);
            Assert.Equal("1.0.0", Row(form, "QUARILIX SRT").SubItems[3].Text);
            Assert.Equal("", Row(form, "QUARILIX SRT").SubItems[4].Text);
        }

        [Fact]
        public async Task UpdateCheckReadsFeedServedOnLoopback()
        {
            const string feed = "{\"suiteVersion\":\"3.0.0\",\"releaseDate\":\"2026-11-01\",\"downloadUrl\":\"http://127.0.0.1/get\",\"notesUrl\":\"http://127.0.0.1/notes\",\"components\":{\"QUARILIX_SRT\":\"3.0.1\"}}";
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18782/");
            listener.Start();
            // Serves exactly one request and then stops, so the form must fetch the feed only once
            // during the check.
            var serve = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var body = Encoding.UTF8.GetBytes(feed);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            using var form = new MainForm(SuiteManagerDir, "http://127.0.0.1:18782/feed.json");

            await form.CheckForUpdatesAsync();
            // Awaiting the server task as well surfaces any exception raised while it answered.
            await serve;

            var text = Find<Label>(form, "updateLabel").Text;
            Assert.Contains("suite 3.0.0, released 2026-11-01", text);
            Assert.Contains("Download: http://127.0.0.1/get", text);
            Assert.Contains("Notes: http://127.0.0.1/notes", text);
            Assert.True(Find<Button>(form, "downloadButton").Enabled);
            // The feed's component version replaces the offered version in the row's version
            // column.
            Assert.Equal("3.0.1", Row(form, "QUARILIX SRT").SubItems[3].Text);
        }

        [Fact]
        public async Task UpdateCheckUnavailableWithoutUrl()
        {
            using var form = new MainForm(SuiteManagerDir, "");

            await form.CheckForUpdatesAsync();

            Assert.StartsWith("Update check unavailable", Find<Label>(form, "updateLabel").Text);
            Assert.False(Find<Button>(form, "downloadButton").Enabled);
        }

        [Fact]
        public void LicenceSummaryShowsNoLicenceAndDeviceId()
        {
            using var form = new MainForm(SuiteManagerDir, "");

            Assert.StartsWith("No licence is activated", Find<Label>(form, "licenseLabel").Text);
            Assert.Equal(SuiteLicenseManager.GetMachineId(), Find<TextBox>(form, "deviceIdBox").Text);
            // Besides matching the manager's machine ID, the device ID is expected to be 24
            // characters long.
            Assert.Equal(24, Find<TextBox>(form, "deviceIdBox").Text.Length);
        }

        [Fact]
        public async Task ActivationShowsServerRefusalAndLeavesNoLicence()
        {
            using var form = new MainForm(SuiteManagerDir, "");
            Find<TextBox>(form, "nameBox").Text = "Studio";
            Find<TextBox>(form, "emailBox").Text = "studio@example.org";
            Find<TextBox>(form, "serialBox").Text = "QX-1234-5678";

            await form.ActivateAsync();

            // The serial is masked to its last four characters, with eight asterisks before them.
            // For "QX-1234-5678", twelve characters, that gives ********5678.
            Assert.Equal("Activation refused: serial key ********5678 is not recognised.", Find<Label>(form, "licenseMessageLabel").Text);
            // A refusal writes no licence state, yet the activation request is still saved to
            // disk.
            Assert.False(File.Exists(StatePath));
            Assert.True(File.Exists(Path.Combine(SuiteLicenseManager.SharedLicenseDirectory, "activation-request.json")));
            Assert.StartsWith("No licence is activated", Find<Label>(form, "licenseLabel").Text);
            Assert.False(SuiteLicense.IsModuleLicensed(LicenseModule.QuarilixSrt));
        }

        [Fact]
        public async Task SyncShowsRefusalAndKeepsStateUnchanged()
        {
            WriteState(SuiteLicenseManager.GetMachineId(), "Expired");
            var before = File.ReadAllText(StatePath);
            using var form = new MainForm(SuiteManagerDir, "");

            await form.SyncAsync();

            Assert.Equal($"Licence not valid: no active licence for device {SuiteLicenseManager.GetMachineId()}.", Find<Label>(form, "licenseMessageLabel").Text);
            // The state file is compared as raw text, so any rewrite of it after a refusal fails
            // the test, even one that keeps the same values.
            Assert.Equal(before, File.ReadAllText(StatePath));
        }

        [Fact]
        public void ClearRemovesLocalFiles()
        {
            SuiteLicenseManager.SaveActivationRequest("Studio", "studio@example.org", "QX-1234-5678");
            WriteState(SuiteLicenseManager.GetMachineId(), "Expired");
            // Puts a copy in the legacy folder as well, so the test can check that clearing
            // empties both locations.
            File.Copy(StatePath, Path.Combine(SuiteLicenseManager.LegacyNdiLicenseDirectory, "license-state.json"));
            using var form = new MainForm(SuiteManagerDir, "");

            form.ClearLicense();

            Assert.Empty(Directory.GetFiles(SuiteLicenseManager.SharedLicenseDirectory));
            Assert.Empty(Directory.GetFiles(SuiteLicenseManager.LegacyNdiLicenseDirectory));
            Assert.StartsWith("No licence is activated", Find<Label>(form, "licenseLabel").Text);
        }

        /// <summary>
        /// The three cases are: no state file at all; a "Licensed" state bound to another machine
        /// ID; and a state for this machine whose mode is "Invalid". Each one must leave both
        /// checks false.
        /// </summary>
        [Theory]
        [InlineData(null, null)]
        [InlineData("0123456789ABCDEF01234567", "Licensed")]
        [InlineData("", "Invalid")]
        public void SuiteLicenseAnswersNotLicensed(string machineId, string mode)
        {
            if (mode is not null)
            {
                // An empty machineId stands for this machine's own ID, so only the mode can make
                // the licence fail.
                WriteState(machineId == "" ? SuiteLicenseManager.GetMachineId() : machineId, mode);
            }

            Assert.False(SuiteLicense.IsModuleLicensed(LicenseModule.QuarilixSrt));
            Assert.False(SuiteLicense.IsPlayoutLicensed());
        }
    }
}
