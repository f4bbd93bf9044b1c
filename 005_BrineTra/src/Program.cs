/*
 * Starts the application: it loads the license and an embedded assembly, shows a full-working-area
 * SelectLayout on the monitor under the cursor, and runs the message loop inside QuarilixContext.
 * About 1.5 seconds after startup a background task refreshes an activated license against the
 * status endpoint and reloads License. QuarilixContext keeps the loop alive when the layout picker
 * hands off to another form, or when the MDI parent asks for a restart.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BrineTra
{
    static class Program
    {
        /// <summary>
        /// Replaced as a whole by ReloadLicense, which the refresh task may call from a thread pool
        /// thread.
        /// </summary>
        public static AppLicense License { get; private set; }

        public static void ReloadLicense()
        {
            License = AppLicenseManager.Load();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ReloadLicense();
            EmbeddedAssembly.Load("BrineTra.WelteVan.dll", "WelteVan.dll");
            // The resolve handler must be attached before anything touches WelteVan types, so
            // they load from the embedded copy.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            Application.EnableVisualStyles();
            // This has to run before the first window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            var main_form = new SelectLayout
            {
                WindowState = FormWindowState.Normal,
                FormBorderStyle = FormBorderStyle.None,
            };
            PositionFormOnScreen(main_form, Screen.FromPoint(Cursor.Position));
            main_form.Show();
            StartLicenseRefresh();
            Application.Run(new QuarilixContext(main_form));
        }

        /// <summary>
        /// Fire-and-forget: async void plus the empty catch keeps a failed refresh from reaching
        /// the process. After ConfigureAwait(false) the rest runs off the UI thread.
        /// </summary>
        private static async void StartLicenseRefresh()
        {
            try
            {
                await Task.Delay(1500).ConfigureAwait(false);
                if (!AppLicenseManager.TryLoadActivatedLicense(out ActivatedLicense activation))
                {
                    // With no activated license stored, nothing is refreshed.
                    return;
                }

                string endpoint = AppLicenseManager.GetLicenseStatusEndpoint();
                var client = new LicenseActivationClient();
                LicenseActivationResult result = await client.TryRefreshAsync(activation, endpoint).ConfigureAwait(false);
                if (result.Success)
                {
                    AppLicenseManager.SaveSyncedLicense(activation, result);
                    ReloadLicense();
                }
                else if (result.ServerRejected)
                {
                    AppLicenseManager.MarkLocalActivationInvalid(activation, result.Message);
                    ReloadLicense();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the working area of the given screen, which is the monitor minus taskbars; a null
        /// screen means the primary one.
        /// </summary>
        internal static void PositionFormOnScreen(Form form, Screen screen)
        {
            if (form == null)
            {
                return;
            }

            Screen target = screen ?? Screen.PrimaryScreen;
            System.Drawing.Rectangle destination = target.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = destination.Location;
            form.Size = destination.Size;
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return EmbeddedAssembly.Get(args.Name);
        }
    }

    public class QuarilixContext : ApplicationContext
    {
        public QuarilixContext(Form mainForm) : base(mainForm)
        {
        }

        /// <summary>
        /// Returning without calling the base keeps the message loop running, because the base ends
        /// it when the main form closes. Swapping MainForm lets the new form's closing be handled
        /// here in turn.
        /// </summary>
        protected override void OnMainFormClosed(object sender, EventArgs eventArgs)
        {
            if (sender is SelectLayout selectLayout && selectLayout.NextForm != null)
            {
                MainForm = selectLayout.NextForm;
                MainForm.Show();
                return;
            }

            if (sender is MDIParent1 mdiParent && mdiParent.RestartRequested)
            {
                var restart = new SelectLayout
                {
                    WindowState = FormWindowState.Normal,
                    FormBorderStyle = FormBorderStyle.None,
                };
                Screen screen = Screen.FromPoint(Cursor.Position);
                if (sender is Form senderForm)
                {
                    // A restart reopens the picker on the monitor of the closed form, not the one
                    // under the cursor.
                    screen = Screen.FromControl(senderForm);
                }

                Program.PositionFormOnScreen(restart, screen);
                MainForm = restart;
                MainForm.Show();
                return;
            }

            base.OnMainFormClosed(sender, eventArgs);
        }
    }
}
