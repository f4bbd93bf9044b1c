/*
 * Tests the trigger programmer window and the command-line entry point against HttpPeer, a
 * loopback listener that records each request path and answers it. The form's private controls and
 * handlers are reached by name through reflection with Field and Invoke, and Main is found by name
 * in the assembly that holds ProgrammerForm. Renaming any of those private members therefore
 * breaks these tests at run time, not at compile time. Parallelization is disabled, so no two
 * tests bind fixed ports or touch the clipboard at the same moment.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUARILIX.Trigger.Tests
{
    /// <summary>An HTTP peer on 127.0.0.1 that answers every GET with 200 and "done /path".</summary>
    sealed class HttpPeer : IDisposable
    {
        readonly TcpListener _listener;
        /// <summary>
        /// The test thread calls Take, which blocks until the server thread has recorded a request.
        /// </summary>
        public readonly BlockingCollection<string> Paths = new BlockingCollection<string>();

        public HttpPeer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            // A background thread does not keep the test process alive once the tests finish.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            // Stop in Dispose makes the blocked AcceptTcpClient throw, and the catches below end
            // the loop quietly.
            try
            {
                while (true)
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        // Only the request line is read, one request per connection; for "GET
                        // /play HTTP/1.1" the split gives path "/play", and an empty line gives
                        // "".
                        string line = new StreamReader(stream).ReadLine() ?? "";
                        string path = line.Split(' ').ElementAtOrDefault(1) ?? "";
                        Paths.Add(path);
                        byte[] body = Encoding.ASCII.GetBytes("done " + path);
                        // Content-Length is the byte count of the body, so "done /play" sends 10.
                        // The using block closes the connection after the write, matching
                        // Connection: close.
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        public void Dispose() => _listener.Stop();
    }

    public class TriggerTests
    {
        /// <summary>
        /// Reads a non-public instance field by name and casts it to T.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Finds an instance or static non-public method and calls it on o.
        /// </summary>
        static object Invoke(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static).Invoke(o, args);

        /// <summary>
        /// The string array is wrapped in an object array so that it reaches Main as its one
        /// parameter, and the boxed int exit code is returned.
        /// </summary>
        static int Main(params string[] args) =>
            (int)typeof(ProgrammerForm).Assembly.GetType("QUARILIX.Trigger.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });

        [Fact]
        public void Programmer_window_shows_profiles_actions_url_and_launch_line()
        {
            using (var form = new ProgrammerForm())
            {
                form.Show();
                var combo = Field<ComboBox>(form, "_profileCombo");
                Assert.Equal(new[] { "QUARILIX Playout", "QUARILIX NDI" }, combo.Items.Cast<object>().Select(p => p.ToString()).ToArray());
                var actions = Field<ListView>(form, "_actionList");
                Assert.Equal(21, actions.Items.Count);
                Assert.Equal("http://127.0.0.1:3683/play", Field<TextBox>(form, "_urlBox").Text);
                // The launch line ends with a quoted path followed by the action name and the
                // port.
                Assert.EndsWith("\" play 3683", Field<TextBox>(form, "_launchBox").Text);

                // Selecting the second profile also moves the port to 3684 and reloads the list
                // with 31 actions.
                combo.SelectedIndex = 1;
                Assert.Equal(3684, (int)Field<NumericUpDown>(form, "_portBox").Value);
                Assert.Equal(31, actions.Items.Count);
                Field<TextBox>(form, "_hostBox").Text = "";
                Assert.StartsWith("http://127.0.0.1:3684/", Field<TextBox>(form, "_urlBox").Text);
            }
        }

        [Fact]
        public void Test_action_sends_the_command_and_reports_reply_or_failure()
        {
            using (var form = new ProgrammerForm())
            {
                form.Show();
                // The port is set before the peer exists, so the URL already points at 3690 when
                // the action is tested.
                Field<NumericUpDown>(form, "_portBox").Value = 3690;
                var status = Field<Label>(form, "_statusLabel");
                using (var peer = new HttpPeer(3690))
                {
                    Invoke(form, "TestSelectedAction");
                    Assert.Equal("/play", peer.Paths.Take());
                    Assert.Equal("Sent http://127.0.0.1:3690/play. Response: done /play", status.Text);
                }
                // The peer has been disposed by now, so the same request fails and the status
                // reports it.
                Invoke(form, "TestSelectedAction");
                Assert.StartsWith("Could not reach http://127.0.0.1:3690/play.", status.Text);
            }
        }

        [Fact]
        public void Copy_url_and_copy_launch_command_fill_the_clipboard()
        {
            using (var form = new ProgrammerForm())
            {
                form.Show();
                Invoke(form, "CopySelectedUrl");
                Assert.Equal("http://127.0.0.1:3683/play", Clipboard.GetText());
                Invoke(form, "CopyLaunchCommand");
                Assert.Equal(Field<TextBox>(form, "_launchBox").Text, Clipboard.GetText());
                Assert.Equal("Copied launch app command.", Field<Label>(form, "_statusLabel").Text);
            }
        }

        [Fact]
        public void Setup_guide_lists_url_and_launch_line_of_every_action()
        {
            using (var form = new ProgrammerForm())
            {
                form.Show();
                // The guide reflects the port in the box, here 3056, in each URL and launch line.
                Field<NumericUpDown>(form, "_portBox").Value = 3056;
                object profile = Field<ComboBox>(form, "_profileCombo").SelectedItem;
                string guide = (string)Invoke(form, "BuildGuide", profile);
                Assert.Contains("Application: QUARILIX Playout", guide);
                Assert.Contains("  URL: http://127.0.0.1:3056/stop", guide);
                Assert.Contains("\" stop 3056", guide);
                // The assertion shows the space in "QUARILIX Playout" becoming an underscore.
                Assert.Equal("QUARILIX_FIFINE_QUARILIX_Playout_Setup.txt",
                    "QUARILIX_FIFINE_" + (string)Invoke(form, "SanitizeFileName", "QUARILIX Playout") + "_Setup.txt");
            }
        }

        [Fact]
        public void Command_line_sends_to_this_machine_with_fallback_and_exit_code()
        {
            using (var peer = new HttpPeer(3683))
            {
                Assert.Equal(0, Main("play", "3683"));
                Assert.Equal("/play", peer.Paths.Take());
                // No port: 3056, which falls back to the older port 3683.
                Assert.Equal(0, Main("f10"));
                Assert.Equal("/f10", peer.Paths.Take());
            }
            // With no peer listening, both the explicit port and the fallback path return exit
            // code 1.
            Assert.Equal(1, Main("play", "3683"));
            Assert.Equal(1, Main("f10"));
        }
    }
}
