/*
 * Runs the licence form and the start-up licence refresh against a local refusing server. The
 * constructor sets XDG_DATA_HOME and starts the server before ReloadLicense, so the program's
 * static licence is loaded from the empty folder. Dispose stops the server, restores the variable
 * and reloads again, so later tests see the licence state from the original folder. Each test ends
 * by checking that the licence still grants no live output.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LicenseServer;
using Newtonsoft.Json;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>
    /// The licence form and the refresh at start against the licence-server stand-in, which the
    /// test config points at (127.0.0.1:18785) and which refuses everything. Licence files go to a
    /// private XDG_DATA_HOME.
    /// </summary>
    public class LicenceTests : IDisposable
    {
        private readonly string dataHome = Path.Combine(Path.GetTempPath(), "t9lic" + Guid.NewGuid().ToString("N").Substring(0, 6));
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly RefusingLicenseServer server = new RefusingLicenseServer(18785);
        /// <summary>
        /// The program type is found by its full name. Its ReloadLicense, License and
        /// StartLicenseRefresh members are reached by reflection, and StartLicenseRefresh is
        /// non-public and static.
        /// </summary>
        private static readonly Type ProgramType = typeof(MDIParent1).Assembly.GetType("BrineTra.Program");

        public LicenceTests()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            server.Start();
            ProgramType.GetMethod("ReloadLicense").Invoke(null, null);
        }

        public void Dispose()
        {
            server.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            if (Directory.Exists(dataHome)) Directory.Delete(dataHome, true);
            ProgramType.GetMethod("ReloadLicense").Invoke(null, null);
        }

        /// <summary>
        /// Read afresh on each access, so it reflects any reload or refresh done since.
        /// </summary>
        private static AppLicense License => (AppLicense)ProgramType.GetProperty("License").GetValue(null);

        [Fact]
        public void ActivationIsRefusedChangeLicenceClearsItAndDemoContinues()
        {
            // Saved so that the finally block can put back the thread's own context after
            // FormContext replaces it.
            SynchronizationContext oldContext = SynchronizationContext.Current;
            try
            {
                using (var form = new LicenseForm())
                {
                    form.Show();
                    // The form's awaits come back to the form's (this test's) thread, as in the program.
                    SynchronizationContext.SetSynchronizationContext(new FormContext(form));
                    Ui.Field<TextBox>(form, "textBoxName").Text = "Studio Nine";
                    Ui.Field<TextBox>(form, "textBoxEmail").Text = "ops@studio.test";
                    Ui.Field<TextBox>(form, "textBoxSerial").Text = "ABCD-1234-5678";
                    string said = Ui.Answering(() => Ui.Field<Button>(form, "buttonActivate").PerformClick(), "OK")[0];

                    // The 14-character serial is masked down to its last four: ten asterisks, then
                    // 5678.
                    Assert.Contains("Activation refused: serial key **********5678 is not recognised.", said);
                    Assert.False(License.AllowsLiveOutput);
                    Assert.Equal("DEMO MODE", Ui.Field<Label>(form, "labelStatus").Text);
                    // The activation request stays saved even though activation was refused.
                    Assert.True(AppLicenseManager.TryLoadActivationRequest(out ActivationRequest request));
                    Assert.Equal("Studio Nine", request.CustomerName);

                    // Change License shows only once licensed; its handler clears the saved request.
                    Ui.Answering(() => Ui.Call(form, "ButtonChangeLicense_Click", form, EventArgs.Empty), "Yes", "OK");
                    Assert.False(AppLicenseManager.TryLoadActivationRequest(out request));
                    Assert.Equal("", Ui.Field<TextBox>(form, "textBoxSerial").Text);

                    Ui.Field<Button>(form, "buttonDemo").PerformClick();
                    // Continuing in demo mode hides the form; the using block disposes it.
                    Assert.False(form.Visible);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        [Fact]
        public void RefreshAtStartMarksARefusedActivationInvalid()
        {
            // A local activation the server once answered as expired: it grants nothing.
            string folder = Path.Combine(dataHome, "QUARILIX", "Suite");
            Directory.CreateDirectory(folder);
            // Written with this machine's id and an expired mode, so the refresh must turn this
            // state into an invalid one.
            File.WriteAllText(Path.Combine(folder, "license-state.json"), JsonConvert.SerializeObject(new ActivatedLicense
            {
                MachineId = AppLicenseManager.GetMachineId(), LicenseMode = "Expired", LicenseToken = "token-from-an-earlier-sync",
            }));
            // Only starts the refresh; the loop below waits for its result.
            ProgramType.GetMethod("StartLicenseRefresh", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            ActivatedLicense state = null;
            // Pumps for up to 15 seconds until the file no longer loads as an activated licence.
            Ui.Pump(() => !AppLicenseManager.TryLoadActivatedLicense(out state), 15000);
            // Read raw from disk, because the rewritten state no longer loads through
            // TryLoadActivatedLicense.
            state = JsonConvert.DeserializeObject<ActivatedLicense>(File.ReadAllText(Path.Combine(folder, "license-state.json")));
            Assert.Equal("Invalid", state.LicenseMode);
            Assert.Equal("", state.LicenseToken);
            Assert.StartsWith("Licence not valid: no active licence for device", state.LastSyncMessage);
            Assert.False(License.AllowsLiveOutput);
        }
    }

    /// <summary>Posts continuations to the thread that owns the control (Mono's WinForms context posts to the thread that first used it).</summary>
    sealed class FormContext : SynchronizationContext
    {
        private readonly Control owner;
        public FormContext(Control owner) { this.owner = owner; }
        /// <summary>
        /// BeginInvoke queues the callback on the owner's message loop and returns at once. Send is
        /// left to the base class, which runs the callback on the calling thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => owner.BeginInvoke(d, state);
    }
}
