/*
 * Shows the current license state in a borderless modal dialog, takes a name, email and serial
 * key, and lets the user either activate them online or clear the saved activation and return to
 * demo mode. The constructor places every control at fixed pixel positions inside one shell panel,
 * fills the inputs from any saved activation request, and then calls ApplyLicenseToStatus.
 * ApplyLicenseToStatus is the one place that recolors the status labels and switches the buttons
 * between the licensed and demo layouts. Both click handlers change stored data through
 * AppLicenseManager, call Program.ReloadLicense, and pass the reloaded license back into
 * ApplyLicenseToStatus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    public sealed class LicenseForm : Form
    {
        /// <summary>
        /// Left edge shared by every label, text box and the action-button centering; it matches
        /// the shell's right padding.
        /// </summary>
        private const int ContentLeft = 28;
        /// <summary>
        /// 504 is the 560-pixel client width minus 28 pixels on each side, so every full-width row
        /// fills the space between the margins.
        /// </summary>
        private const int ContentWidth = 504;
        private readonly Label labelStatus;
        private readonly Label labelMessage;
        private readonly Label labelDeviceId;
        private readonly TextBox textBoxName;
        private readonly TextBox textBoxEmail;
        private readonly TextBox textBoxSerial;
        private readonly Button buttonDemo;
        private readonly Button buttonChangeLicense;
        private readonly Button buttonActivate;

        public LicenseForm()
        {
            // Falls back to a demo license when Program.License is null, so the status labels
            // below always have a license to show; the handlers use the same fallback after each
            // reload.
            AppLicense license = Program.License ?? AppLicense.Demo();

            // With no border there is no system close box, so a custom close button is added to
            // the shell below.
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(28, 28, 30);
            ForeColor = QUARILIXTheme.TextPrimary;
            ClientSize = new Size(560, 560);
            Text = "QUARILIX NDI License";

            Panel stripe = new Panel
            {
                Dock = DockStyle.Top,
                Height = 4,
                BackColor = QUARILIXTheme.BrandBlue
            };
            Controls.Add(stripe);

            Panel shell = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(28, 28, 30),
                Padding = new Padding(28, 24, ContentLeft, 24)
            };
            Controls.Add(shell);

            // Placed 50 pixels in from the right edge of the 560-pixel client area, at x = 510,
            // inside the shell panel.
            Button closeButton = CreateChromeButton("X", new Point(ClientSize.Width - 50, 12));
            closeButton.Click += delegate { Close(); };
            shell.Controls.Add(closeButton);

            Label title = new Label
            {
                AutoSize = false,
                Font = new Font("Century Gothic", 18F, FontStyle.Bold),
                ForeColor = Color.White,
                Location = new Point(ContentLeft, 4),
                Size = new Size(440, 36),
                Text = "QUARILIX NDI License",
                TextAlign = ContentAlignment.MiddleLeft
            };
            shell.Controls.Add(title);

            labelStatus = new Label
            {
                AutoSize = false,
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Century Gothic", 15F, FontStyle.Bold),
                Location = new Point(ContentLeft, 62),
                Size = new Size(ContentWidth, 58),
                TextAlign = ContentAlignment.MiddleCenter
            };
            shell.Controls.Add(labelStatus);

            labelMessage = new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(ContentLeft, 138),
                Size = new Size(ContentWidth, 58),
                TextAlign = ContentAlignment.TopLeft
            };
            shell.Controls.Add(labelMessage);

            labelDeviceId = new Label
            {
                AutoSize = false,
                Font = new Font("Consolas", 9.75F, FontStyle.Regular),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(ContentLeft, 204),
                Size = new Size(ContentWidth, 22),
                Text = "Device ID: " + AppLicenseManager.GetMachineId(),
                TextAlign = ContentAlignment.MiddleLeft
            };
            shell.Controls.Add(labelDeviceId);

            // Each row takes 66 pixels: a caption at the given top and its text box 24 pixels
            // lower, so the boxes sit at 272, 338 and 404.
            textBoxName = AddInputRow(shell, "Name / Company", 248);
            textBoxEmail = AddInputRow(shell, "Email", 314);
            textBoxSerial = AddInputRow(shell, "Serial / License Key", 380);

            // Centers three 150-pixel buttons with 20-pixel gaps in the content width: the group
            // is 450 + 40 = 490 pixels, so actionLeft = 28 + (504 - 490) / 2 = 35 and the buttons
            // start at 35, 205 and 375.
            int actionTop = 486;
            int actionWidth = 150;
            int actionGap = 20;
            int totalActionWidth = (actionWidth * 3) + (actionGap * 2);
            int actionLeft = ContentLeft + ((ContentWidth - totalActionWidth) / 2);

            buttonDemo = CreateActionButton("Continue Demo", new Point(actionLeft, actionTop), false);
            // In demo mode this continues without activating; in licensed mode ApplyButtonState
            // relabels it "Close". Either way it only closes the dialog.
            buttonDemo.Click += delegate { Close(); };
            shell.Controls.Add(buttonDemo);

            buttonChangeLicense = CreateActionButton("Change License", new Point(actionLeft + actionWidth + actionGap, actionTop), false);
            buttonChangeLicense.Click += ButtonChangeLicense_Click;
            shell.Controls.Add(buttonChangeLicense);

            buttonActivate = CreateActionButton("Activate License", new Point(actionLeft + ((actionWidth + actionGap) * 2), actionTop), true);
            buttonActivate.Click += ButtonActivate_Click;
            shell.Controls.Add(buttonActivate);

            // Inputs are filled before the license is applied, so in licensed mode the saved
            // values are the ones that get locked read-only.
            LoadSavedActivationRequest();
            ApplyLicenseToStatus(license);
        }

        /// <summary>
        /// Opens the dialog modally, owned by owner when one is given, and disposes the form after
        /// it closes; the caller gets the dialog's result.
        /// </summary>
        public static DialogResult ShowLicense(IWin32Window owner = null)
        {
            using (LicenseForm form = new LicenseForm())
            {
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Builds three lines: the license's own message, whether live NDI output is on, and the
        /// module list.
        /// </summary>
        private static string BuildStatusText(AppLicense license)
        {
            string liveState = license.AllowsLiveOutput
                ? "Live NDI output is enabled."
                : "Live NDI output is disabled until activation.";

            return license.Message + Environment.NewLine +
                   liveState + Environment.NewLine +
                   "Modules: " + license.ModulesDisplay;
        }

        /// <summary>
        /// Demo licenses get a blue-on-slate status box and all others a green one. The device ID
        /// is rewritten here too, so it is current after every reload.
        /// </summary>
        private void ApplyLicenseToStatus(AppLicense license)
        {
            labelStatus.BackColor = license.IsDemo ? Color.FromArgb(32, 52, 68) : Color.FromArgb(32, 68, 46);
            labelStatus.ForeColor = license.IsDemo ? QUARILIXTheme.BrandBlue : Color.LightGreen;
            labelStatus.Text = license.DisplayName.ToUpperInvariant();
            labelMessage.Text = BuildStatusText(license);
            labelDeviceId.Text = "Device ID: " + AppLicenseManager.GetMachineId();
            ApplyButtonState(license);
        }

        private void ApplyButtonState(AppLicense license)
        {
            // Returns without changing anything while any of the three buttons is still
            // unassigned.
            if (buttonDemo == null || buttonChangeLicense == null || buttonActivate == null)
            {
                return;
            }

            // A license that allows live output locks the form: activation is disabled, the fields
            // become read-only, and Change License appears as the only way to enter different
            // details. Otherwise the reverse applies and Change License is hidden.
            if (license.AllowsLiveOutput)
            {
                buttonDemo.Text = "Close";
                buttonChangeLicense.Visible = true;
                buttonChangeLicense.Enabled = true;

                buttonActivate.Text = "Activated";
                buttonActivate.Enabled = false;
                buttonActivate.BackColor = Color.FromArgb(32, 68, 46);
                buttonActivate.ForeColor = Color.LightGreen;
                buttonActivate.FlatAppearance.BorderColor = Color.FromArgb(64, 120, 82);

                textBoxName.ReadOnly = true;
                textBoxEmail.ReadOnly = true;
                textBoxSerial.ReadOnly = true;
            }
            else
            {
                buttonDemo.Text = "Continue Demo";
                buttonChangeLicense.Visible = false;
                buttonChangeLicense.Enabled = false;

                buttonActivate.Text = "Activate License";
                buttonActivate.Enabled = true;
                buttonActivate.BackColor = QUARILIXTheme.BrandBlue;
                buttonActivate.ForeColor = Color.Black;
                buttonActivate.FlatAppearance.BorderColor = QUARILIXTheme.BrandBlue;

                textBoxName.ReadOnly = false;
                textBoxEmail.ReadOnly = false;
                textBoxSerial.ReadOnly = false;
            }
        }

        /// <summary>
        /// Fills the inputs from the saved activation request if one loads. Null fields become
        /// empty, and the serial box gets the masked key, which ButtonActivate_Click later
        /// recognizes by its asterisks.
        /// </summary>
        private void LoadSavedActivationRequest()
        {
            ActivationRequest request;
            if (!AppLicenseManager.TryLoadActivationRequest(out request))
            {
                return;
            }

            textBoxName.Text = request.CustomerName ?? string.Empty;
            textBoxEmail.Text = request.Email ?? string.Empty;
            textBoxSerial.Text = request.MaskedSerialKey ?? string.Empty;
        }

        /// <summary>
        /// Adds a bold caption at top and a full-width input 24 pixels below it to parent. Returns
        /// the text box so the caller can keep it in a field.
        /// </summary>
        private TextBox AddInputRow(Control parent, string labelText, int top)
        {
            Label label = new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 9.75F, FontStyle.Bold),
                ForeColor = Color.Silver,
                Location = new Point(ContentLeft, top),
                Size = new Size(ContentWidth, 20),
                Text = labelText
            };
            parent.Controls.Add(label);

            TextBox textBox = new TextBox
            {
                BackColor = Color.FromArgb(38, 38, 42),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.White,
                Location = new Point(ContentLeft, top + 24),
                Size = new Size(ContentWidth, 26)
            };
            parent.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Builds a 150 x 38 button whose width matches the constructor's centering. Primary
        /// buttons use the brand blue with black text and fixed hover and press shades; the others
        /// use the theme's neutral colors.
        /// </summary>
        private Button CreateActionButton(string text, Point location, bool primary)
        {
            return new Button
            {
                BackColor = primary ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBase,
                FlatStyle = FlatStyle.Flat,
                Font = QUARILIXTheme.ButtonFont,
                ForeColor = primary ? Color.Black : QUARILIXTheme.TextPrimary,
                Location = location,
                Size = new Size(150, 38),
                Text = text,
                UseVisualStyleBackColor = false,
                FlatAppearance =
                {
                    BorderSize = 1,
                    BorderColor = primary ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBorder,
                    MouseOverBackColor = primary ? Color.FromArgb(84, 178, 248) : QUARILIXTheme.ButtonHover,
                    MouseDownBackColor = primary ? Color.FromArgb(37, 122, 186) : QUARILIXTheme.ButtonPressed
                }
            };
        }

        /// <summary>
        /// Builds the small borderless, transparent button used as the dialog's close box.
        /// </summary>
        private Button CreateChromeButton(string text, Point location)
        {
            return new Button
            {
                BackColor = Color.Transparent,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 9F, FontStyle.Bold),
                ForeColor = QUARILIXTheme.TextPrimary,
                Location = location,
                Size = new Size(28, 24),
                Text = text,
                UseVisualStyleBackColor = false,
                FlatAppearance =
                {
                    BorderSize = 0,
                    MouseOverBackColor = Color.FromArgb(52, 52, 56),
                    MouseDownBackColor = Color.FromArgb(40, 40, 44)
                }
            };
        }

        /// <summary>
        /// Asks for confirmation first; any answer other than Yes leaves the stored license
        /// untouched.
        /// </summary>
        private void ButtonChangeLicense_Click(object sender, EventArgs e)
        {
            DialogResult result = QUARILIXMessageDialog.Show(
                "This will clear the saved license for this Windows user and return QUARILIX NDI to demo mode." + Environment.NewLine + Environment.NewLine +
                "You can then enter a different customer, email, and serial key.",
                "Change License",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                this);

            if (result != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // Clears the stored activation, reloads the program-wide license, empties the
                // inputs, refreshes the status and then shows where the license files live. Any
                // failure is reported in a dialog and not rethrown.
                AppLicenseManager.ClearLocalActivation();
                Program.ReloadLicense();

                textBoxName.Clear();
                textBoxEmail.Clear();
                textBoxSerial.Clear();

                ApplyLicenseToStatus(Program.License ?? AppLicense.Demo());
                QUARILIXMessageDialog.Show(
                    "Local license information was cleared." + Environment.NewLine + Environment.NewLine +
                    "License folder: " + AppLicenseManager.GetLicenseStorageDirectory(),
                    "Change License",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    this);
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show(
                    "Unable to clear local license information: " + ex.Message,
                    "Change License",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    this);
            }
        }

        /// <summary>
        /// This handler is async void, so no caller receives its exceptions; everything after
        /// validation runs inside the try block below.
        /// </summary>
        private async void ButtonActivate_Click(object sender, EventArgs e)
        {
            string customerName = textBoxName.Text.Trim();
            string email = textBoxEmail.Text.Trim();
            string serial = textBoxSerial.Text.Trim();

            // All three inputs must be non-blank after trimming before anything is saved or sent.
            if (string.IsNullOrWhiteSpace(customerName) ||
                string.IsNullOrWhiteSpace(email) ||
                string.IsNullOrWhiteSpace(serial))
            {
                QUARILIXMessageDialog.Show(
                    "Enter a name/company, email, and serial key before activation.",
                    "License Activation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    this);
                return;
            }

            // An asterisk means the serial box still holds the masked key loaded from the saved
            // request. In that case the saved request is sent as loaded, and the typed name and
            // email are not saved again.
            bool usingSavedMaskedSerial = serial.Contains("*");
            ActivationRequest request = null;

            // A masked key with no saved request to load leaves nothing to send, so the user is
            // asked for the full key instead.
            if (usingSavedMaskedSerial &&
                !AppLicenseManager.TryLoadActivationRequest(out request))
            {
                QUARILIXMessageDialog.Show(
                    "Enter the full serial/license key before activation. The saved masked key is only shown for reference.",
                    "License Activation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    this);
                return;
            }

            try
            {
                // A newly typed serial is saved first and the license reloaded. The request is
                // then read back from storage, so the activation call sends what was stored.
                if (!usingSavedMaskedSerial)
                {
                    AppLicenseManager.SaveActivationRequest(customerName, email, serial);
                    Program.ReloadLicense();
                    ApplyLicenseToStatus(Program.License ?? AppLicense.Demo());
                    AppLicenseManager.TryLoadActivationRequest(out request);
                }

                // Awaited so the UI thread stays responsive while the endpoint supplied by
                // AppLicenseManager is contacted.
                LicenseActivationResult result = await new LicenseActivationClient()
                    .TryActivateAsync(request, AppLicenseManager.GetActivationEndpoint());

                // A result that was not skipped always ends in a message whose icon depends on
                // success. Only success writes the activated license and puts the masked key back
                // in the serial box.
                if (!result.Skipped)
                {
                    if (result.Success)
                    {
                        AppLicenseManager.SaveActivatedLicense(request, result);
                        Program.ReloadLicense();
                        ApplyLicenseToStatus(Program.License ?? AppLicense.Demo());
                        // Left empty when no request was loaded.
                        textBoxSerial.Text = request == null ? string.Empty : request.MaskedSerialKey;
                    }

                    QUARILIXMessageDialog.Show(
                        result.Message,
                        "License Activation",
                        MessageBoxButtons.OK,
                        result.Success ? MessageBoxIcon.Information : MessageBoxIcon.Warning,
                        this);
                    return;
                }

                // Reached when the client reports the attempt as skipped. The user is only
                // informed, and the license shown on the form stays as it is.
                QUARILIXMessageDialog.Show(
                    "Activation request saved locally for this device." + Environment.NewLine + Environment.NewLine +
                    "Online validation is ready, but no licensing.example activation endpoint is configured yet.",
                    "License Activation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    this);
            }
            catch (Exception ex)
            {
                // Any failure from saving, reloading or the activation call lands here and is
                // reported under one message.
                QUARILIXMessageDialog.Show(
                    "Unable to save activation request: " + ex.Message,
                    "License Activation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    this);
            }
        }
    }
}
