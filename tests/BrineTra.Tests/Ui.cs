/*
 * Helpers shared by the window tests. Pump runs the message loop until a condition holds or time
 * runs out, Field and Call reach private members by reflection, and Answering drives modal dialogs
 * from a timer while the action blocks. CreateSession, CloseWindow and RemoveSession open and
 * dispose of a session as the launcher does, ReceiveFrame captures one NDI video frame, and Count
 * samples a bitmap's pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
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
        /// <summary>
        /// Checks done, then dispatches pending messages and sleeps 20 ms; with the default 8000 ms
        /// that is about 400 rounds. A timeout is not an error, so callers check the condition
        /// themselves.
        /// </summary>
        public static void Pump(Func<bool> done, int timeoutMs = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Looks up the name among instance fields, public or not, of the object's runtime type; if
        /// nothing is found, GetField gives null and GetValue then throws NullReferenceException.
        /// </summary>
        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static T Field<T>(object target, string name) => (T)Field(target, name);

        /// <summary>
        /// Arguments go as one array to Invoke; if the name is overloaded, GetMethod throws
        /// AmbiguousMatchException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Compares text after trimming and removing '&amp;' mnemonic markers, so "&amp;Yes"
        /// matches "Yes"; First throws when no button matches.
        /// </summary>
        public static Button Button(Control parent, string text)
        {
            return Descendants(parent).OfType<Button>().First(b => b.Text.Trim().Replace("&", "") == text);
        }

        /// <summary>
        /// Depth first: each control is yielded before its own children.
        /// </summary>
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
            // said records what each answered dialog showed, and its count is also the index of
            // the next answer.
            var said = new List<string>();
            var handled = new HashSet<Form>();
            // A WinForms timer ticks through the message loop on the UI thread, so it keeps
            // running while the action sits inside a modal dialog's own loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                // Waits for a modal form not yet seen; dialogs that open after the last answer has
                // been used are left open.
                if (dialog == null || said.Count >= answers.Length) return;
                // Marked before it is answered, so a dialog that is still closing is not answered
                // twice on the next tick.
                handled.Add(dialog);
                string answer = answers[said.Count];
                said.Add(string.Join("\n", Descendants(dialog).Where(c => c is Label || c is TextBoxBase).Select(c => c.Text)));
                Control box = Descendants(dialog).FirstOrDefault(c => (c is TextBox || c is ComboBox cb && cb.DropDownStyle == ComboBoxStyle.DropDown) && c.Visible && c.Enabled);
                // A text box is filled only when no button carries the answer's text, so answering
                // "Cancel" to a prompt with a text box still presses Cancel.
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
                // Allows up to 15 s for every answer to be used and for no modal form to remain
                // visible.
                Pump(() => said.Count >= answers.Length && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible), 15000);
            }
            finally
            {
                timer.Dispose();
            }
            // On failure the message lists what each answered dialog said, joined with " | ".
            Assert(said.Count == answers.Length, "dialogs answered: " + string.Join(" | ", said));
            return said;
        }

        /// <summary>Connects a receiver of the NDI stand-in to a sender of this host and returns its next frame.</summary>
        public static Bitmap ReceiveFrame(string senderName)
        {
            // Builds the NDI source name: the host name in upper case, then the sender name in
            // parentheses, e.g. "HOST (Preview)".
            string source = System.Net.Dns.GetHostName().ToUpperInvariant() + " (" + senderName + ")";
            // BGRX_BGRA is requested so the frame's bytes fit the 32bpp ARGB bitmap built below.
            var settings = new NDIlib.recv_create_v3_t
            {
                source_to_connect_to = new NDIlib.source_t { p_ndi_name = NDIlib.StringToNative(source) },
                color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA,
            };
            IntPtr recv = NDIlib.recv_create_v3(ref settings);
            try
            {
                var video = new NDIlib.video_frame_v2_t();
                var audio = new NDIlib.audio_frame_v2_t();
                var metadata = new NDIlib.metadata_frame_t();
                bool got = false;
                // Each capture waits up to 50 ms; audio, metadata and empty results are skipped
                // until a video frame arrives or 10 s pass.
                Pump(() => got = NDIlib.recv_capture_v2(recv, ref video, ref audio, ref metadata, 50) == NDIlib.frame_type_e.frame_type_video, 10000);
                Assert(got, "no frame from " + source);
                // This bitmap wraps the receiver's buffer, so a copy is taken before the frame is
                // freed.
                using (var bmp = new Bitmap(video.xres, video.yres, video.line_stride_in_bytes, PixelFormat.Format32bppArgb, video.p_data))
                {
                    Bitmap copy = new Bitmap(bmp);
                    NDIlib.recv_free_video_v2(recv, ref video);
                    return copy;
                }
            }
            finally
            {
                // The receiver is destroyed even when the assert above throws.
                NDIlib.recv_destroy(recv);
            }
        }

        /// <summary>Creates a session in a new launcher and shows the window it hands on, as QuarilixContext does.</summary>
        public static MDIParent1 CreateSession(string name, string format = "16:9")
        {
            var launcher = new SelectLayout();
            launcher.Show();
            Field<TextBox>(launcher, "textBoxSessionName").Text = name;
            // "9:16" and "4:3" pick their radio buttons; any other value, the default included,
            // checks 16:9.
            Field<RadioButton>(launcher, format == "9:16" ? "radioFormat9x16" : format == "4:3" ? "radioFormat4x3" : "radioFormat16x9").Checked = true;
            Call(launcher, "ButtonCreateNew_Click", launcher, EventArgs.Empty);
            var mdi = (MDIParent1)launcher.NextForm;
            mdi.Show();
            // Also waits for the preview's private overlay bitmap, which shows the window has
            // started drawing.
            Pump(() => mdi.ndiBehaviorInstance.PreviewControl != null && Field(mdi.previewControl, "internalOverlayBmp") != null);
            return mdi;
        }

        /// <summary>Closes the window (saving without asking) and removes the session's files.</summary>
        public static void RemoveSession(MDIParent1 mdi, string name)
        {
            CloseWindow(mdi);
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
            if (Directory.Exists(Path.Combine(root, name))) Directory.Delete(Path.Combine(root, name), true);
            File.Delete(Path.Combine(root, "SavedSessions", name + ".tvg"));
        }

        public static void CloseWindow(MDIParent1 mdi)
        {
            if (mdi == null || mdi.IsDisposed) return;
            // Set before Close so the window saves its layout instead of asking.
            mdi.SaveLayoutWithoutAsking = true;
            mdi.Close();
        }

        /// <summary>Counts the sampled pixels of an area that match.</summary>
        public static int Count(Bitmap bmp, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            // Samples every second pixel in both directions, so a 10x10 area gives 25 samples.
            for (int y = area.Top; y < area.Bottom; y += 2)
                for (int x = area.Left; x < area.Right; x += 2)
                    if (match(bmp.GetPixel(x, y))) count++;
            return count;
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new Xunit.Sdk.XunitException(message);
        }
    }
}
