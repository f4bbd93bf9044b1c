using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BrineTra.Tests
{
    /// <summary>What the tests of the launcher, licence and dialogs share: pumping, private members, modal dialogs.</summary>
    internal static class Ui
    {
        public static void Pump(Func<bool> done, int timeoutMs = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static T Field<T>(object target, string name) => (T)Field(target, name);

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static Button Button(Control parent, string text)
        {
            return Descendants(parent).OfType<Button>().First(b => b.Text.Trim().Replace("&", "") == text);
        }

        public static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        /// <summary>
        /// Runs action and answers the modal dialogs it opens, one answer each, in order: a dialog
        /// with a text box gets the answer typed and OK (Open) pressed; any other gets the button of
        /// that text pressed. Returns each dialog's texts, joined.
        /// </summary>
        public static List<string> Answering(Action action, params string[] answers)
        {
            var said = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                if (dialog == null || said.Count >= answers.Length) return;
                handled.Add(dialog);
                string answer = answers[said.Count];
                said.Add(string.Join("\n", Descendants(dialog).Where(c => c is Label || c is TextBoxBase).Select(c => c.Text)));
                Control box = Descendants(dialog).FirstOrDefault(c => (c is TextBox || c is ComboBox) && c.Visible && c.Enabled);
                if (box != null && !Descendants(dialog).OfType<Button>().Any(b => b.Text.Replace("&", "") == answer))
                {
                    box.Text = answer;
                    Descendants(dialog).OfType<Button>().First(b => new[] { "OK", "Open" }.Contains(b.Text.Replace("&", ""))).PerformClick();
                }
                else
                {
                    Button(dialog, answer).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
                Pump(() => said.Count >= answers.Length && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible), 15000);
            }
            finally
            {
                timer.Dispose();
            }
            Assert(said.Count == answers.Length, "dialogs answered: " + string.Join(" | ", said));
            return said;
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new Xunit.Sdk.XunitException(message);
        }
    }
}
