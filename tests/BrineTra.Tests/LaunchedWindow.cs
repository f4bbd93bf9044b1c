using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BrineTra.Tests
{
    /// <summary>
    /// A new session created in the launcher and its main window, shown as QuarilixContext shows
    /// it; behind the licence gate. Dispose closes the window, deletes the session and puts the
    /// machine configuration back as it was.
    /// </summary>
    public sealed class LaunchedWindow : IDisposable
    {
        public readonly MDIParent1 Mdi;
        private readonly string name = "t5w" + Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly string config = new WelteVan.Config_File(Constants.Product_Group, Constants.Product_Family, Constants.Product_Name).ConfigFile_FullName;
        private readonly string configText;

        public LaunchedWindow()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Assert.False(AppLicenseManager.Load().AllowsLiveOutput);
            configText = File.Exists(config) ? File.ReadAllText(config) : null;
            var launcher = new SelectLayout();
            launcher.Show();
            Find<TextBox>(launcher, "textBoxSessionName").Text = name;
            launcher.GetType().GetMethod("ButtonCreateNew_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(launcher, new object[] { launcher, EventArgs.Empty });
            Mdi = (MDIParent1)launcher.NextForm;
            Mdi.Show();
            Pump(() => false, 300);
        }

        public void Dispose()
        {
            Mdi.SaveLayoutWithoutAsking = true;
            Mdi.Close();
            if (configText == null) File.Delete(config); else File.WriteAllText(config, configText);
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
            Directory.Delete(Path.Combine(root, name), true);
            File.Delete(Path.Combine(root, "SavedSessions", name + ".tvg"));
        }

        public static void Pump(Func<bool> done, int timeoutMs = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks a button, first bringing forward the tab pages it sits on.</summary>
        public static void Click(Control root, string name)
        {
            Button button = Find<Button>(root, name);
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        /// <summary>Opens Preferences from the main window on the page of its sidebar button.</summary>
        public PreferencesControl Preferences(string pageButton)
        {
            Click(Mdi, "ButtonPreferences");
            Click(Mdi.preferencesControl, pageButton);
            return Mdi.preferencesControl;
        }

        /// <summary>
        /// Runs open; every modal form of type T it shows (open returns once they are closed) is
        /// handed to use, which must close it. Returns the texts of the labels of each form handled.
        /// </summary>
        public static List<string> WithDialogs<T>(Action open, Action<T> use) where T : Form
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.Modal && f.Visible && !handled.Contains(f)).ToList())
                    {
                        handled.Add(form);
                        seen.Add(string.Join(" ", Labels(form)));
                        use(form);
                    }
                };
                timer.Start();
                open();
            }
            return seen;
        }

        private static IEnumerable<string> Labels(Control c)
        {
            return Descendants(c).OfType<Label>().Select(l => l.Text);
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Answers every QUARILIXMessageDialog that open shows with Yes or OK; returns their texts.</summary>
        public static List<string> Answering(Action open)
        {
            return WithDialogs<QUARILIXMessageDialog>(open, d => d.DialogResult = Descendants(d).Any(b => b is Button && b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK);
        }
    }
}
