/*
 * Entry point that first installs handlers that append any unhandled exception to a fatal log,
 * then sets up DPI and visual styles and starts a background license refresh. It shows a session
 * picker on the screen under the cursor and, only if the user confirms, runs the main form with
 * the chosen session and that screen's working area. SessionInfo is the session record the picker
 * and main form exchange, stored as JSON.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DorviRen
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.ThreadException += (s, e) => LogFatal("UI thread exception", e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => LogFatal("Unhandled exception", e.ExceptionObject as Exception);
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogFatal("Unobserved task exception", e.Exception);
                // Marking the exception as observed keeps the runtime from treating it as
                // unhandled after it has been logged.
                e.SetObserved();
            };
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Warm the license display in the background.
            SuiteLicense.RefreshInBackground();

            using (var sessionForm = new SessionSelectForm(Screen.FromPoint(Cursor.Position).WorkingArea))
            {
                if (sessionForm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Any exception thrown while running the main form is logged and then
                        // shown to the user, so the process exits without an unhandled crash.
                        Application.Run(new Form1(sessionForm.SelectedSession, sessionForm.LaunchWorkingArea));
                    }
                    catch (Exception ex)
                    {
                        LogFatal("Playout launch failed after session selection", ex);
                        MessageBox.Show("QUARILIX Playout could not open the selected session." + Environment.NewLine + Environment.NewLine + ex.Message,
                            "QUARILIX Playout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a timestamped entry with the area and the full exception text. Every failure
        /// inside is swallowed, because this runs inside crash handlers where a second exception
        /// would escape.
        /// </summary>
        private static void LogFatal(string area, Exception ex)
        {
            try
            {
                string path = AppPaths.LogFile("fatal_errors.log");
                // A null exception, as when the unhandled object is not an Exception, is logged as
                // "Unknown exception".
                string details = ex == null ? "Unknown exception" : ex.ToString();
                System.IO.File.AppendAllText(path, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {area}{Environment.NewLine}{details}{Environment.NewLine}{Environment.NewLine}");
            }
            catch { }
        }
    }

    public class SessionInfo
    {
        public string Name { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Json.NET leaves this initializer value in place when the saved file has no Format
        /// property.
        /// </summary>
        public string Format { get; set; } = "16:9"; // Default standard
        public DateTime LastAccessed { get; set; }

        /// <summary>
        /// Returns null both for a missing file and for unreadable or invalid JSON, so callers must
        /// handle null.
        /// </summary>
        public static SessionInfo LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            try { return Newtonsoft.Json.JsonConvert.DeserializeObject<SessionInfo>(File.ReadAllText(path)); }
            catch { return null; }
        }

        /// <summary>
        /// Writes the whole record to its own Path. Any write error, including a null Path, is
        /// ignored, so a failed save leaves the file unchanged.
        /// </summary>
        public void Save()
        {
            try
            {
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
                File.WriteAllText(Path, json);
            }
            catch { }
        }
    }
}
