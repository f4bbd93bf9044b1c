/*
 * Tests that open dialogs from the form's Tools menu, change their private controls, save, and
 * check the effect through loopback sockets and the macro servers. Each test puts back in a
 * finally block what it changed, so later tests in the collection find the fixture's Item View
 * port, host companion output and play word as before.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class SettingsTests
    {
        private readonly PlayoutFixture _f;

        public SettingsTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Clicks the Tools menu entry with the given text through BeginInvoke, so a dialog it
        /// opens doesn't block this thread. It then waits up to 10 s for an open form of type T.
        /// </summary>
        private T OpenFromToolsMenu<T>(string text) where T : Form
        {
            _f.Form.BeginInvoke(new Action(() => _f.Get<ToolStripMenuItem>("toolsMenu").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick()));
            return PlayoutFixture.WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(), 10000);
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public void UdpPortsDialogRedirectsTheCountdownAndCanTurnOffHostCompanion()
        {
            int newPort;
            // Binding port 0 lets the OS pick a free port. The port is released when the probe is
            // disposed and then given to Item View.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) newPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var dialog = OpenFromToolsMenu<GfxSettingsForm>("Broadcast UDP / Ports Setup...");
            dialog.Invoke(new Action(() =>
            {
                Field<NumericUpDown>(dialog, "numItemViewPort").Value = newPort;
                Field<CheckBox>(dialog, "chkHostCompanion").Checked = false;
                Field<Button>(dialog, "btnSave").PerformClick();
            }));
            try
            {
                using (var itemView = new UdpClient(new IPEndPoint(IPAddress.Loopback, newPort)))
                using (var host = new UdpClient(new IPEndPoint(IPAddress.Loopback, _f.HostCompanionPort)))
                {
                    itemView.Client.ReceiveTimeout = 10000;
                    // A short timeout, since no datagram is expected on this socket.
                    host.Client.ReceiveTimeout = 1500;
                    // Stop clears the graphics: a zero countdown and an empty title.
                    _f.Call("btnStop_Click", null, EventArgs.Empty);
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    Assert.Equal("ivp1 ivp1=\"\";tl=\"\";tm=\"00:00:00\";", Encoding.UTF8.GetString(itemView.Receive(ref from)));
                    // Receive timing out throws SocketException, which shows the host companion
                    // output stayed off.
                    Assert.Throws<SocketException>(() => host.Receive(ref from));
                }
            }
            finally
            {
                // Restores the original values on the config object directly and saves it, without
                // reopening the dialog.
                _f.Ui(() =>
                {
                    var config = _f.Get<CommsConfig>("_commsConfig");
                    config.ItemViewPort = _f.ItemViewPort;
                    config.HostCompanionCountdownEnabled = true;
                    config.Save();
                });
            }
        }

        private void SetPlayWord(string word)
        {
            var dashboard = OpenFromToolsMenu<MacroSettingsForm>("Macro Automation Dashboard...");
            dashboard.Invoke(new Action(() =>
            {
                Field<TextBox>(dashboard, "txtCmdPlay").Text = word;
                Field<Button>(dashboard, "btnSave").PerformClick();
            }));
            // Waits until both macro servers report the new word for Play.
            PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<MacroServer>("_macroServer").CmdPlay == word && _f.Get<MacroServer>("_streamlabsServer").CmdPlay == word) ? "restarted" : null, 10000);
        }

        [Fact]
        public void DashboardCommandWordIsObeyedAfterTheServersRestart()
        {
            SetPlayWord("roll");
            try
            {
                // After the change, the old word is refused on the first macro port and the new
                // one is accepted on the second, so both servers took it.
                Assert.StartsWith("Unknown command", _f.Macro(_f.MacroPort, "play").Trim());
                Assert.Equal("OK", _f.Macro(_f.StreamlabsPort, "roll").Trim());
                PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").IsPlaying) ? "playing" : null, 15000);
                Assert.Equal("OK", _f.Macro(_f.MacroPort, "stop").Trim());
                PlayoutFixture.WaitFor(() => _f.Ui(() => _f.Get<LibVLCSharp.Shared.MediaPlayer>("_mediaPlayer").State) == LibVLCSharp.Shared.VLCState.Stopped ? "stopped" : null, 10000);
            }
            finally { SetPlayWord("play"); }
        }
    }
}
