/*
 * Adds or edits one remote endpoint through a small modal dialog that is nested in
 * PreferencesControl. The constructor places its controls at fixed coordinates and fills them from
 * an existing endpoint, or with defaults for a new one. Pressing OK validates the input and builds
 * a fresh RemoteEndpoint in Endpoint, then sets DialogResult to OK so that the caller can read the
 * result after the dialog closes. The class also keeps a static HttpClient with a 10-second
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using EasyCallBase;
using Microsoft.Win32;
using WelteVan;
using QUARILIXCountSheetSync;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        /// <summary>
        /// Being static, a single client is created once and shared by every PreferencesControl
        /// instance.
        /// </summary>
        private static readonly HttpClient ExchangeRateHttpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(10)
        };
        private class EndpointEditForm : Form
        {
            /// <summary>
            /// Stays null until Accept succeeds; a new object is built there, so the endpoint
            /// passed in is never modified and Cancel leaves it as it was.
            /// </summary>
            public RemoteEndpoint Endpoint { get; private set; }

            private readonly CheckBox checkBoxActive = new CheckBox();
            private readonly TextBox textBoxIP = new TextBox();
            private readonly TextBox textBoxPort = new TextBox();
            private readonly TextBox textBoxUser = new TextBox();
            private readonly TextBox textBoxHost = new TextBox();

            public EndpointEditForm(RemoteEndpoint endpoint, ushort defaultPort)
            {
                this.Text = endpoint == null ? "Add Endpoint" : "Edit Endpoint";
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = new Size(360, 220);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;

                AddLabel("IP Address", 18, 22);
                textBoxIP.SetBounds(110, 18, 220, 24);
                AddLabel("UDP Port", 18, 58);
                textBoxPort.SetBounds(110, 54, 90, 24);
                AddLabel("User", 18, 94);
                textBoxUser.SetBounds(110, 90, 220, 24);
                AddLabel("Host", 18, 130);
                textBoxHost.SetBounds(110, 126, 220, 24);
                checkBoxActive.Text = "Use endpoint";
                checkBoxActive.SetBounds(110, 154, 140, 24);

                Button buttonOk = new Button { Text = "OK", Location = new Point(174, 184), Size = new Size(75, 26) };
                Button buttonCancel = new Button { Text = "Cancel", Location = new Point(255, 184), Size = new Size(75, 26) };
                buttonOk.Click += (sender, e) => Accept(defaultPort);
                // Setting DialogResult on a form shown modally closes it.
                buttonCancel.Click += (sender, e) => DialogResult = DialogResult.Cancel;
                this.Controls.AddRange(new Control[] { textBoxIP, textBoxPort, textBoxUser, textBoxHost, checkBoxActive, buttonOk, buttonCancel });

                // A new entry starts active, with the default port and empty text fields.
                checkBoxActive.Checked = endpoint?.Active ?? true;
                textBoxIP.Text = endpoint?.IP?.ToString() ?? string.Empty;
                textBoxPort.Text = (endpoint?.UDP_Port ?? defaultPort).ToString();
                textBoxUser.Text = endpoint?.UserName ?? string.Empty;
                textBoxHost.Text = endpoint?.MachineName ?? string.Empty;
            }

            private void AddLabel(string text, int x, int y)
            {
                this.Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(x, y + 4) });
            }

            private void Accept(ushort defaultPort)
            {
                // IPAddress.TryParse accepts IPv4 and IPv6 text; on failure the dialog stays open
                // and Endpoint is left unchanged.
                if (!System.Net.IPAddress.TryParse(textBoxIP.Text.Trim(), out IPAddress address))
                {
                    QUARILIXMessageDialog.Show("Enter a valid IP address.", "Endpoint", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                    return;
                }
                // A blank port, "0", or "70000" (too large for a ushort) all fall back to
                // defaultPort instead of being rejected.
                if (!ushort.TryParse(textBoxPort.Text.Trim(), out ushort port) || port == 0)
                {
                    port = defaultPort;
                }
                Endpoint = new RemoteEndpoint(address, port)
                {
                    Active = checkBoxActive.Checked,
                    UserName = textBoxUser.Text.Trim(),
                    MachineName = textBoxHost.Text.Trim()
                };
                // Closes the dialog only after Endpoint has been assigned.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
