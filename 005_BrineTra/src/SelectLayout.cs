/*
 * Runs the launcher window that comes before the main workspace. The window lists the saved .tvg
 * session files under Documents\Sessions\SavedSessions, shows a summary of the selected one and
 * lets the user open its folders, rename it or duplicate it. It can also create a new session with
 * its folder tree, and it shows configuration, help and license panels. The constructor adds the
 * code-built menu button, panels and tool strip after InitializeComponent. A row click sets
 * SelectedSessionFile and SelectedSessionName, which the tool buttons and the Start button then
 * read. Starting a session loads the file, builds MDIParent1 behind a splash window, stores it in
 * NextForm and closes this form.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Runtime.Versioning;

namespace BrineTra
{
    public partial class SelectLayout : Form
    {
        public int MDPWidth;
        public int MDPHeight;
        public FileInfo FI;
        /// <summary>
        /// Absolute location of a JSON version manifest read by TryReadInstallerVersionValue. When
        /// the file is absent or unreadable, every version lookup falls through to its built-in
        /// fallbacks, so the launcher still runs on machines without it.
        /// </summary>
        private const string InstallerVersionManifestPath = @"D:\Owner\CC\QUARILIX Installer\version.json";
        private Panel panelConfigView;
        private Panel panelHelpView;
        private Panel panelLicenseView;
        private Button buttonMenuLicense;
        private Panel panelAdminStatusCard;
        private Label labelAdminStatusTitle;
        private Label labelAdminStatusBody;
        private RichTextBox richTextConfigContent;
        private RichTextBox richTextHelpContent;
        private Panel panelSessionActionStrip;
        private Button buttonSessionOpenFolder;
        private Button buttonSessionOpenLogs;
        private Button buttonSessionRename;
        private Button buttonSessionDuplicate;
        private Button buttonSessionHelp;
        /// <summary>
        /// Re-entrancy guard for MaximizeWithinWorkingArea. Setting Bounds raises SizeChanged,
        /// which would call back into the same method while it is still running.
        /// </summary>
        private bool applyingWorkingAreaBounds;
        /// <summary>
        /// Set once a launch starts. It is cleared again only when the launch fails to produce
        /// NextForm, so after a successful hand-off further clicks or double-clicks are ignored
        /// until the form closes.
        /// </summary>
        private bool sessionLaunchInProgress;

        /// <summary>
        /// Filled only by LaunchSession, after the main workspace has been built from this data.
        /// </summary>
        public SessionData SelectedSessionData { get; private set; }
        /// <summary>
        /// Written by a row click, by SelectSessionByFile and again by LaunchSession. It is the
        /// file name without the .tvg extension, and the session's asset and log folders are named
        /// after it.
        /// </summary>
        public string SelectedSessionName { get; private set; }
        /// <summary>
        /// Full path of the selected .tvg file. EnsureSessionSelected and StartSelectedSession
        /// decide from this whether a session is chosen.
        /// </summary>
        public string SelectedSessionFile { get; private set; }

        /// <summary>
        /// The order matters: designer controls must exist before the code-built menu button,
        /// utility panels, list header and action strip are attached to them. The Shown and
        /// SizeChanged handlers are wired last, so the layout changes made during setup do not
        /// trigger the working-area maximize logic.
        /// </summary>
        public SelectLayout()
        {

            InitializeComponent();
            InitializeBrandImages();
            // All content panels start hidden. The Load handler then reveals the Open Session
            // panel through SetActivePanel.
            panelNewSession.Visible = false;
            panelOpenSession.Visible = false;
            panelAdmin.Visible = false;
            // Config and Help are wired here rather than in the designer, and both go through
            // SetActivePanel like the other menu buttons.
            buttonMenuConfig.Click += new EventHandler(ButtonConfig_Click);
            buttonMenuHelp.Click += new EventHandler(ButtonHelp_Click);
            InitializeLicenseMenuButton();

            // The loading caption stays hidden until StartSelectedSession shows it with the
            // session name.
            if (labelLoad != null) labelLoad.Visible = false;
            labelVersion.Text = BuildVersionLabelText();
            // Must run while panelOpenSession still holds only the designer controls, because it
            // reorders docking by bringing the header and then the list to the front.
            CreateSessionListHeader();
            InitializeLauncherUtilityPanels();
            InitializeSessionActionStrip();
            // Build the form with buttons for each file
            BuildSelectLayoutForm();
            // Shown fires after the window first appears on a monitor, so the bounds are re-fitted
            // to that monitor's working area.
            Shown += SelectLayout_Shown;
            SizeChanged += SelectLayout_SizeChanged;
        }

        /// <summary>
        /// Builds the Configuration, Help and License panels and adds them to Panel2 at the same
        /// spot as the designer panels. SetActivePanel then keeps only one of them visible.
        /// </summary>
        void InitializeLauncherUtilityPanels()
        {
            panelConfigView = CreateUtilityPanel("Configuration");
            panelHelpView = CreateUtilityPanel("Help");
            panelLicenseView = CreateUtilityPanel("License");

            // The panels must be in Panel2 before the Build methods fill them, so the buttons
            // those methods add end up inside the visible tree.
            splitContainer1.Panel2.Controls.Add(panelConfigView);
            splitContainer1.Panel2.Controls.Add(panelHelpView);
            splitContainer1.Panel2.Controls.Add(panelLicenseView);

            BuildConfigurationPanel();
            BuildHelpPanel();
            BuildLicensePanel();

            // Theming runs after each panel is filled, so it can reach every button the Build
            // methods created.
            QUARILIXTheme.ApplyCleanBroadcastButtons(panelConfigView);
            QUARILIXTheme.ApplyCleanBroadcastButtons(panelHelpView);
            QUARILIXTheme.ApplyCleanBroadcastButtons(panelLicenseView);
        }

        /// <summary>
        /// Produces the text of the bottom-left version label. When Program.License is null, it
        /// uses the demo license's display name.
        /// </summary>
        string BuildVersionLabelText()
        {
            var license = Program.License ?? AppLicense.Demo();
            return $"Launcher Version {LauncherVersion} | Program Version {ProgramVersion} | {license.DisplayName}";
        }

        /// <summary>
        /// Makes room in the left menu for a License entry. The buttons are 60 tall and sit 70
        /// apart: Open 283, Create 353, Config 423, License 493, Help 563, Exit 633.
        /// </summary>
        void InitializeLicenseMenuButton()
        {
            // Only hides panelAdmin; no admin menu button is added in this form.
            RemoveDeprecatedAdminNavigation();

            buttonMenuConfig.Location = new Point(buttonMenuConfig.Left, 423);
            buttonMenuHelp.Location = new Point(buttonMenuHelp.Left, 563);
            buttonMenuExit.Location = new Point(buttonMenuExit.Left, 633);

            // Copies the look of the designer menu buttons, so HighlightMenuButton can reset it
            // the same way as the others.
            buttonMenuLicense = new Button()
            {
                BackColor = Color.Transparent,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0),
                ForeColor = Color.White,
                ImageAlign = ContentAlignment.MiddleLeft,
                Location = new Point(60, 493),
                Name = "buttonMenuLicense",
                Size = new Size(330, 60),
                TabIndex = 4,
                Text = "       License",
                TextAlign = ContentAlignment.MiddleLeft,
                UseVisualStyleBackColor = false
            };
            buttonMenuLicense.FlatAppearance.BorderSize = 0;
            // The hover colour uses the theme's brand blue, which HighlightMenuButton also uses
            // for the active entry.
            buttonMenuLicense.FlatAppearance.MouseOverBackColor = QUARILIXTheme.BrandBlue;
            buttonMenuLicense.Click += new EventHandler(ButtonLicense_Click);
            // Being a child of Panel1 means HighlightMenuButton, which walks Panel1's buttons,
            // also resets this one.
            splitContainer1.Panel1.Controls.Add(buttonMenuLicense);
            buttonMenuLicense.BringToFront();
        }

        void RemoveDeprecatedAdminNavigation()
        {
            if (panelAdmin != null)
            {
                panelAdmin.Visible = false;
            }
        }

        /// <summary>
        /// Makes an empty, hidden overlay panel with a bold title label at its top-left corner. Its
        /// location and size match the designer panels (40,60 and 811x804), and it is anchored on
        /// all sides so it grows with the window. The name drops spaces, so "Configuration" becomes
        /// "panelConfiguration".
        /// </summary>
        Panel CreateUtilityPanel(string title)
        {
            var panel = new Panel()
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                BackColor = Color.FromArgb(45, 45, 48),
                Location = new Point(40, 60),
                Name = "panel" + title.Replace(" ", string.Empty),
                Size = new Size(811, 804),
                Visible = false
            };

            var label = new Label()
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0),
                ForeColor = Color.White,
                Location = new Point(0, 0),
                Text = title
            };
            panel.Controls.Add(label);
            return panel;
        }

        void InitializeSessionActionStrip()
        {
            // Returns early if the strip already exists, so calling this twice does not add a
            // second strip.
            if (panelFooter == null || panelSessionDetails == null || panelSessionActionStrip != null)
            {
                return;
            }

            // The strip fills the footer and uses the footer's colour, so it looks like part of
            // the footer while holding all the footer buttons.
            panelSessionActionStrip = new Panel
            {
                BackColor = panelFooter.BackColor,
                Dock = DockStyle.Fill,
                Name = "panelSessionActionStrip",
                Size = panelFooter.ClientSize
            };

            // The left value of 0 is a placeholder; LayoutSessionActionStrip sets each button's
            // position and width.
            buttonSessionOpenFolder = CreateSessionToolButton("Open Folder", 0, ButtonSessionOpenFolder_Click);
            buttonSessionOpenLogs = CreateSessionToolButton("Open Logs", 0, ButtonSessionOpenLogs_Click);
            buttonSessionRename = CreateSessionToolButton("Rename Session", 0, ButtonSessionRename_Click);
            buttonSessionDuplicate = CreateSessionToolButton("Duplicate", 0, ButtonSessionDuplicate_Click);
            buttonSessionHelp = CreateSessionToolButton("Session Help", 0, ButtonSessionHelp_Click);

            panelSessionActionStrip.Controls.Add(buttonSessionOpenFolder);
            panelSessionActionStrip.Controls.Add(buttonSessionOpenLogs);
            panelSessionActionStrip.Controls.Add(buttonSessionRename);
            panelSessionActionStrip.Controls.Add(buttonSessionDuplicate);
            panelSessionActionStrip.Controls.Add(buttonSessionHelp);
            panelFooter.Controls.Add(panelSessionActionStrip);

            // Start is moved out of the footer into the strip. Otherwise the filled strip, added
            // later and drawn above it, would cover it.
            if (buttonStartSession != null)
            {
                panelFooter.Controls.Remove(buttonStartSession);
                panelSessionActionStrip.Controls.Add(buttonStartSession);
                buttonStartSession.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buttonStartSession.Size = new Size(200, 45);
            }

            // labelLoad stays a footer child. Bringing it to the front keeps it drawn above the
            // strip while a launch is in progress.
            if (labelLoad != null)
            {
                labelLoad.BringToFront();
            }

            if (labelDetailCounts != null)
            {
                // Stretches the summary label to the bottom of the details panel with a 16 px
                // margin, and never below 80 px. With the designer's 355 tall panel and a label
                // top of 75: 355 - 75 - 16 = 264.
                labelDetailCounts.Height = Math.Max(80, panelSessionDetails.Height - labelDetailCounts.Top - 16);
            }

            // Re-runs the layout on every resize, so the tool buttons switch between wide and
            // compact widths as the window changes.
            panelSessionActionStrip.SizeChanged += (s, e) => LayoutSessionActionStrip();
            LayoutSessionActionStrip();
            // The tools start disabled; SessionFileButton_Click or SelectSessionByFile enables
            // them once a session is chosen.
            UpdateSessionActionButtons(false);
        }

        /// <summary>
        /// Places Start against the right edge, with a 24 px margin, and the five tool buttons from
        /// the left edge. It picks wide widths only if they all fit before Start.
        /// </summary>
        void LayoutSessionActionStrip()
        {
            if (panelSessionActionStrip == null)
            {
                return;
            }

            int edge = 24;
            const int gap = 8;
            int startButtonWidth = 200;

            if (buttonStartSession != null)
            {
                // Start sits 24 px from the right edge but never left of the 24 px margin. At a
                // strip width of 811: 811 - 200 - 24 = 587.
                int startLeft = Math.Max(edge, panelSessionActionStrip.ClientSize.Width - startButtonWidth - edge);
                buttonStartSession.Location = new Point(startLeft, 18);
                buttonStartSession.Size = new Size(startButtonWidth, 45);
            }

            Button[] toolButtons = {
                buttonSessionOpenFolder,
                buttonSessionOpenLogs,
                buttonSessionRename,
                buttonSessionDuplicate,
                buttonSessionHelp
            };
            // These two arrays are matched to toolButtons by index, so the order and count of all
            // three must stay the same.
            int[] wideWidths = { 124, 124, 148, 124, 124 };
            int[] compactWidths = { 96, 96, 122, 96, 106 };
            // The tools may reach up to 16 px short of Start. With Start at 587 that limit is 571.
            int toolMaxWidth = (buttonStartSession != null)
                ? buttonStartSession.Left - 16
                : panelSessionActionStrip.ClientSize.Width - edge;
            // Wide row width: 124+124+148+124+124 = 644, plus four 8 px gaps = 676.
            int wideTotal = wideWidths.Sum() + (toolButtons.Length - 1) * gap;
            // Wide widths are used only if the 24 px margin plus 676 fits the limit. At width 811
            // the test is 700 <= 571, which fails, so compact widths (96, 96, 122, 96, 106) apply.
            // Wide widths need a strip of at least 940 px.
            int[] toolWidths = edge + wideTotal <= toolMaxWidth ? wideWidths : compactWidths;

            int x = edge;
            for (int i = 0; i < toolButtons.Length; i++)
            {
                Button button = toolButtons[i];
                // A missing button is skipped, and it does not take up a slot in the row.
                if (button == null)
                {
                    continue;
                }

                // The buttons are 36 tall at y = 22. Start is 45 tall at y = 18, so the two rows
                // sit roughly centred on each other in the 80 px footer.
                button.Location = new Point(x, 22);
                button.Size = new Size(toolWidths[i], 36);
                x += toolWidths[i] + gap;
            }
        }

        /// <summary>
        /// Makes one dark flat tool button with a thin border and blue hover and press colours. The
        /// size set here is replaced later by LayoutSessionActionStrip.
        /// </summary>
        Button CreateSessionToolButton(string text, int left, EventHandler clickHandler)
        {
            var button = new Button
            {
                BackColor = Color.FromArgb(55, 55, 58),
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 9.5F, FontStyle.Bold),
                ForeColor = Color.White,
                Location = new Point(left, 18),
                Size = new Size(124, 36),
                Text = text,
                UseVisualStyleBackColor = false
            };
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.BorderColor = Color.FromArgb(78, 78, 82);
            button.FlatAppearance.MouseOverBackColor = Color.FromArgb(48, 159, 242);
            button.FlatAppearance.MouseDownBackColor = Color.FromArgb(37, 122, 186);
            button.Click += clickHandler;
            return button;
        }

        /// <summary>
        /// Enables or disables all five tool buttons together. Disabled buttons are also given
        /// dimmer text and background colours, because flat buttons with custom colours would
        /// otherwise look the same either way.
        /// </summary>
        void UpdateSessionActionButtons(bool enabled)
        {
            foreach (Button button in new[]
            {
                buttonSessionOpenFolder,
                buttonSessionOpenLogs,
                buttonSessionRename,
                buttonSessionDuplicate,
                buttonSessionHelp
            })
            {
                if (button != null)
                {
                    button.Enabled = enabled;
                    button.ForeColor = enabled ? Color.White : Color.FromArgb(135, 135, 135);
                    button.BackColor = enabled ? Color.FromArgb(55, 55, 58) : Color.FromArgb(42, 42, 45);
                }
            }
        }

        /// <summary>
        /// Adds a hidden-until-shown status card to panelAdmin. ShowAdminStatus fills in its title
        /// and body and brings it to the front; its OK button only hides the card again.
        /// </summary>
        void BuildAdminPanel()
        {
            panelAdminStatusCard = new Panel
            {
                BackColor = Color.FromArgb(28, 28, 30),
                BorderStyle = BorderStyle.FixedSingle,
                Location = new Point(0, 340),
                Size = new Size(430, 190),
                Visible = true
            };

            var accent = new Panel { BackColor = QUARILIXTheme.BrandBlue, Dock = DockStyle.Top, Height = 4 };
            labelAdminStatusTitle = new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 12F, FontStyle.Bold),
                ForeColor = Color.White,
                Location = new Point(16, 14),
                Text = "Administration"
            };
            var icon = new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI Symbol", 26F, FontStyle.Bold),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(14, 52),
                Size = new Size(32, 48),
                Text = "i",
                TextAlign = ContentAlignment.MiddleCenter
            };
            labelAdminStatusBody = new Label
            {
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.White,
                Location = new Point(62, 62),
                Size = new Size(338, 68),
                Text = "Administrative tools live here. Manage sessions, inspect session storage, and review how the launcher handles logs."
            };
            var okButton = new Button
            {
                BackColor = QUARILIXTheme.BrandBlue,
                FlatStyle = FlatStyle.Flat,
                ForeColor = Color.Black,
                Location = new Point(298, 132),
                Name = "buttonAdminStatusOk",
                Size = new Size(96, 32),
                Text = "OK",
                UseVisualStyleBackColor = false
            };
            okButton.FlatAppearance.BorderSize = 0;
            // The lambda reads the field when clicked, so it always hides the card that exists at
            // that moment.
            okButton.Click += (s, e) => panelAdminStatusCard.Visible = false;

            panelAdminStatusCard.Controls.Add(accent);
            panelAdminStatusCard.Controls.Add(labelAdminStatusTitle);
            panelAdminStatusCard.Controls.Add(icon);
            panelAdminStatusCard.Controls.Add(labelAdminStatusBody);
            panelAdminStatusCard.Controls.Add(okButton);
            panelAdmin.Controls.Add(panelAdminStatusCard);
        }

        /// <summary>
        /// Fills the Configuration panel with trigger-tool and storage shortcut buttons and a
        /// read-only notes box. All controls are placed at fixed coordinates on a grid with columns
        /// 210 px apart.
        /// </summary>
        void BuildConfigurationPanel()
        {
            var intro = new Label
            {
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.Gainsboro,
                Location = new Point(0, 44),
                Size = new Size(740, 46),
                Text = "Launcher tools and setup shortcuts for getting a machine ready before opening a production session."
            };
            var triggerHeader = CreateUtilitySectionHeader("Trigger Tools", new Point(0, 112));
            var triggerBody = CreateUtilityBodyLabel("Open the QUARILIX Trigger utility for controller setup and quick command reference. The same executable still supports command-line trigger calls.", new Point(0, 146), new Size(720, 48));
            var triggerToolButton = CreateUtilityActionButton("Open Trigger Tool", new Point(0, 210), ButtonOpenTriggerTool_Click);
            var triggerManualButton = CreateUtilityActionButton("Open Trigger Manual", new Point(210, 210), ButtonOpenTriggerManual_Click);
            var triggerFolderButton = CreateUtilityActionButton("Open Trigger Folder", new Point(420, 210), ButtonOpenTriggerFolder_Click);
            var storageHeader = CreateUtilitySectionHeader("Storage", new Point(0, 292));
            var storageBody = CreateUtilityBodyLabel("Open the launcher folders operators usually need when checking session assets, saved .tvg files, or the running application folder.", new Point(0, 326), new Size(720, 48));
            // Each storage button resolves its path when clicked. OpenPath creates the folder if
            // it is missing and then opens it in the shell.
            var sessionsRootButton = CreateUtilityActionButton("Open Sessions Root", new Point(0, 390), (_, __) => OpenPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions"), "Sessions Root"));
            var savedSessionsButton = CreateUtilityActionButton("Open Saved Sessions", new Point(210, 390), (_, __) => OpenPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions"), "Saved Sessions"));
            // BaseDirectory is the folder the launcher runs from, not the current working
            // directory.
            var appFolderButton = CreateUtilityActionButton("Open Application Folder", new Point(420, 390), (_, __) => OpenPath(AppDomain.CurrentDomain.BaseDirectory, "Application Folder"));
            // URL detection is off, so the notes are shown as plain text.
            richTextConfigContent = new RichTextBox()
            {
                BackColor = Color.FromArgb(32, 32, 40),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.Silver,
                Location = new Point(0, 478),
                Name = "richTextConfigContent",
                ReadOnly = true,
                ScrollBars = RichTextBoxScrollBars.Vertical,
                Size = new Size(760, 220),
                Text = BuildConfigurationGuideText(),
                DetectUrls = false
            };

            panelConfigView.Controls.Add(intro);
            panelConfigView.Controls.Add(triggerHeader);
            panelConfigView.Controls.Add(triggerBody);
            panelConfigView.Controls.Add(triggerToolButton);
            panelConfigView.Controls.Add(triggerManualButton);
            panelConfigView.Controls.Add(triggerFolderButton);
            panelConfigView.Controls.Add(storageHeader);
            panelConfigView.Controls.Add(storageBody);
            panelConfigView.Controls.Add(richTextConfigContent);
            panelConfigView.Controls.Add(sessionsRootButton);
            panelConfigView.Controls.Add(savedSessionsButton);
            panelConfigView.Controls.Add(appFolderButton);
        }

        /// <summary>
        /// Fills the Help panel. The text comes from a help file next to the executable, which is
        /// created from built-in text if it is missing or blank.
        /// </summary>
        void BuildHelpPanel()
        {
            var intro = new Label
            {
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.Gainsboro,
                Location = new Point(0, 44),
                Size = new Size(650, 52),
                Text = "A launcher guide for operators and setup. This panel loads a local help file so the workflow can evolve without burying the guidance in code."
            };

            // EnsureLauncherHelpFile runs here while the panel is being built, so the file is read
            // once, in the constructor. Edits made to it later show only after the launcher
            // restarts.
            richTextHelpContent = new RichTextBox()
            {
                BackColor = Color.FromArgb(32, 32, 40),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 11.5F, FontStyle.Regular),
                ForeColor = Color.Silver,
                Location = new Point(0, 110),
                Name = "richTextHelpContent",
                ReadOnly = true,
                ScrollBars = RichTextBoxScrollBars.Vertical,
                Size = new Size(760, 540),
                Text = EnsureLauncherHelpFile(),
                DetectUrls = true
            };

            var opensPanel = CreateUtilityActionButton("Open Sessions Folder", new Point(110, 668), (_, __) =>
            {
                OpenPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions"), "Sessions");
            });

            // The About dialog is owned by this form, so it stays on top of it.
            var aboutButton = CreateUtilityActionButton("About QUARILIX Launcher", new Point(110, 720), (_, __) =>
            {
                QUARILIXMessageDialog.Show("QUARILIX Graphics launcher\n\nThis screen is the session handoff point for building, selecting, and restoring productions.", "About", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            });

            panelHelpView.Controls.Add(intro);
            panelHelpView.Controls.Add(richTextHelpContent);
            panelHelpView.Controls.Add(opensPanel);
            panelHelpView.Controls.Add(aboutButton);
        }

        /// <summary>
        /// Builds the License panel from the current license, using demo mode when Program.License
        /// is null. RefreshLicensePanel calls it again after clearing the panel, so it must create
        /// every control it needs.
        /// </summary>
        void BuildLicensePanel()
        {
            var license = Program.License ?? AppLicense.Demo();

            // The status banner is blue on dark blue for a demo license and light green on dark
            // green otherwise, with the display name in capitals.
            var statusLabel = new Label
            {
                AutoSize = false,
                BackColor = license.IsDemo ? Color.FromArgb(32, 52, 68) : Color.FromArgb(32, 68, 46),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 18F, FontStyle.Bold),
                ForeColor = license.IsDemo ? QUARILIXTheme.BrandBlue : Color.LightGreen,
                Location = new Point(24, 58),
                Name = "labelLicenseStatus",
                Size = new Size(736, 70),
                Text = license.DisplayName.ToUpperInvariant(),
                TextAlign = ContentAlignment.MiddleCenter
            };

            var summaryLabel = new Label
            {
                Font = new Font("Segoe UI", 11F, FontStyle.Regular),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(24, 154),
                Name = "labelLicenseSummary",
                Size = new Size(736, 108),
                Text = BuildLicenseSummaryText(license)
            };

            var detailLabel = new Label
            {
                Font = new Font("Consolas", 10F, FontStyle.Regular),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(24, 286),
                Name = "labelLicenseDetail",
                Size = new Size(736, 224),
                Text = BuildLicenseDetailText(license)
            };

            string primaryActionText = "Open Suite Manager";
            // Only the second button's caption changes with the license; the first always opens
            // the suite manager.
            string secondaryActionText = license.AllowsLiveOutput ? "Continue" : "Continue Demo";

            var activateButton = CreateUtilityActionButton(primaryActionText, new Point(134, 548), ButtonActivateLicense_Click);
            // Passes buttonMenuNew as sender so the Create Session menu entry is highlighted, as
            // if it had been clicked.
            var continueButton = CreateUtilityActionButton(secondaryActionText, new Point(344, 548), (_, __) => ButtonGetNewSession_Click(buttonMenuNew, EventArgs.Empty));

            panelLicenseView.Controls.Add(statusLabel);
            panelLicenseView.Controls.Add(summaryLabel);
            panelLicenseView.Controls.Add(detailLabel);
            panelLicenseView.Controls.Add(activateButton);
            panelLicenseView.Controls.Add(continueButton);
        }

        /// <summary>
        /// Chooses between two fixed messages by whether live output is allowed.
        /// </summary>
        static string BuildLicenseSummaryText(AppLicense license)
        {
            if (license.AllowsLiveOutput)
            {
                return "This installation is allowed to run live output. You can continue into production and use the normal NDI live controls.";
            }

            return "Demo Mode is active. Users can create sessions, open sessions, explore setup, and preview the workflow.\r\n\r\nLive NDI output is disabled until the installation is activated.";
        }

        /// <summary>
        /// Shows the most specific license record available: an activated license first, then a
        /// pending activation request, otherwise the current license source, message, modules and
        /// this machine's id.
        /// </summary>
        static string BuildLicenseDetailText(AppLicense license)
        {
            if (AppLicenseManager.TryLoadActivatedLicense(out var activation))
            {
                // Blank fields print "(not saved)". Activation times are converted from UTC to
                // local time before formatting.
                return $"Activation details\r\n------------------\r\nCustomer:  {SafeLicenseValue(activation.CustomerName)}\r\nEmail:     {SafeLicenseValue(activation.Email)}\r\nKey:       {SafeLicenseValue(activation.MaskedSerialKey)}\r\nDevice:    {SafeLicenseValue(activation.MachineId)}\r\nMode:      {SafeLicenseValue(activation.LicenseMode)}\r\nModules:   {SafeLicenseValue(FormatModules(activation.Modules))}\r\nActivated: {activation.ActivatedUtc.ToLocalTime():yyyy-MM-dd h:mm tt}\r\n\r\nStatus\r\n------\r\n{license.Message}";
            }

            if (AppLicenseManager.TryLoadActivationRequest(out var request))
            {
                return $"Pending activation request\r\n--------------------------\r\nCustomer:  {SafeLicenseValue(request.CustomerName)}\r\nEmail:     {SafeLicenseValue(request.Email)}\r\nKey:       {SafeLicenseValue(request.MaskedSerialKey)}\r\nDevice:    {SafeLicenseValue(request.MachineId)}\r\nRequested: {request.RequestedUtc.ToLocalTime():yyyy-MM-dd h:mm tt}\r\n\r\nStatus\r\n------\r\n{license.Message}";
            }

            return $"Current license source\r\n----------------------\r\n{license.Source}\r\n\r\nCurrent status\r\n--------------\r\n{license.Message}\r\n\r\nModules\r\n-------\r\n{license.ModulesDisplay}\r\n\r\nDevice\r\n------\r\n{AppLicenseManager.GetMachineId()}";
        }

        /// <summary>
        /// A null module list becomes an empty string, which SafeLicenseValue then shows as "(not
        /// saved)". A list such as ["A","B"] becomes "A, B".
        /// </summary>
        static string FormatModules(IEnumerable<string> modules)
        {
            return modules == null ? string.Empty : string.Join(", ", modules);
        }

        /// <summary>
        /// Null, empty and whitespace-only values all show as "(not saved)".
        /// </summary>
        static string SafeLicenseValue(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? "(not saved)" : value;
        }

        /// <summary>
        /// Tries the external suite manager first and falls back to the in-app license dialog when
        /// it is not installed.
        /// </summary>
        void ButtonActivateLicense_Click(object sender, EventArgs e)
        {
            if (!OpenSuiteManager())
            {
                LicenseForm.ShowLicense(this);
            }
            // The panel is rebuilt as soon as this handler continues. After a suite manager
            // launch, that happens as soon as Process.Start returns, not when the manager exits.
            RefreshLicensePanel();
        }

        /// <summary>
        /// Returns true after starting the first of three manager paths under Program Files that
        /// exists, and false when none do. It does not wait for the process.
        /// </summary>
        bool OpenSuiteManager()
        {
            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // The candidates are checked in listed order, and the first existing file wins.
            string managerExe = new[]
                {
                    Path.Combine(programFiles, "QUARILIX", "Suite Manager", "LanraVex.exe"),
                    Path.Combine(programFiles, "QUARILIX", "QUARILIX Suite Manager", "LanraVex.exe"),
                    Path.Combine(programFiles, "QUARILIX", "LanraVex.exe")
                }
                .FirstOrDefault(File.Exists);

            if (string.IsNullOrWhiteSpace(managerExe))
            {
                return false;
            }

            // Shell execute is used, and the working directory is set to the executable's own
            // folder.
            Process.Start(new ProcessStartInfo
            {
                FileName = managerExe,
                WorkingDirectory = Path.GetDirectoryName(managerExe),
                UseShellExecute = true
            });
            return true;
        }

        /// <summary>
        /// Replaces the License panel's controls with freshly built ones, so the status, detail and
        /// button captions reflect any license change.
        /// </summary>
        void RefreshLicensePanel()
        {
            if (panelLicenseView == null)
            {
                return;
            }

            // Clearing removes the old controls first, so BuildLicensePanel does not add a second
            // set on top of them.
            panelLicenseView.Controls.Clear();
            BuildLicensePanel();
            // The rebuilt buttons are new, so theming must be applied to them again.
            QUARILIXTheme.ApplyCleanBroadcastButtons(panelLicenseView);
        }

        /// <summary>
        /// Returns the help text to show. A missing or blank file is written with the built-in
        /// text. Otherwise the file's text is used, so edits on disk are kept.
        /// </summary>
        string EnsureLauncherHelpFile()
        {
            string helpPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUARILIX Launcher Help.txt");
            string content = BuildLauncherHelpText();

            try
            {
                // A whitespace-only file counts as missing and is overwritten with the default
                // text.
                if (!File.Exists(helpPath) || string.IsNullOrWhiteSpace(File.ReadAllText(helpPath)))
                {
                    File.WriteAllText(helpPath, content);
                }
                else
                {
                    content = File.ReadAllText(helpPath);
                }
            }
            catch { }

            // If any file access throws, the error is swallowed and the built-in text is returned
            // instead.
            return content;
        }

        /// <summary>
        /// Built-in default contents written to the launcher help file.
        /// </summary>
        static string BuildLauncherHelpText()
        {
            return @"QUARILIX Launcher Help
==================

Purpose
-------
The launcher is the pre-production handoff screen for creating, selecting, restoring, and organizing QUARILIX sessions before the live graphics surface opens.

What This Screen Is For
-----------------------
- Building a new session shell
- Reopening a saved production quickly
- Managing launcher-level tools and storage
- Giving operators a safe, readable starting point before going live

Main Sections
-------------
Create New Session
- Creates a new session folder structure under Documents\Sessions.
- Creates a matching .tvg session file under Documents\Sessions\SavedSessions.
- Lets you choose the default show format before launch.
- Best used when starting a fresh production package for a show, client, or event.

Open Existing Session
- Lists saved .tvg sessions.
- Shows format and a summary of stored show assets and configuration.
- Start Live Production launches the main production surface using that saved state.
- This is the normal path for day-to-day operation once a session has been built.

Configuration
-------------
Recommended scope for this page:
- Launcher-only defaults
- Session root folder location
- Auto-open last session
- Diagnostics / log folder policy
- Backup / autosave policy for launcher session files

Avoid duplicating in-show Preferences here. Production graphics, bug, NDI, font, and database behavior should remain session-level and live in the main app Preferences window.

Help
----
This file is intentionally local so it can be revised without recompiling the launcher every time operator guidance changes.

Recommended Operator Workflow
-----------------------------
1. Create a new session when starting a new show package.
2. Use Open Existing Session for normal daily operation.
3. Confirm the session name, format, and path before launch.
4. Use the selected-session tools to open folders, logs, rename, or duplicate a session before launch.
5. Start Live Production only when you are ready to move into the main graphics interface.

Session Folder Structure
------------------------
A new session currently creates folders like:
- Bars
- Bugs Lower
- Bugs Upper
- Logos
- Animated Logos\Clock
- Animated Logos\Reg
- QR Code
- Text Files

What Belongs In a Session
-------------------------
- Show-specific assets
- Logos, bars, bugs, crawls, text files, QR resources
- Session look-and-feel
- Session-bound preferences and operator choices

What Should Not Be Session Data
-------------------------------
- Launcher window behavior
- Global paths and diagnostics policy
- Global environment checks or maintenance flags

Suggested Uses for Configuration
--------------------------------
- Select where sessions live by default
- Point the launcher at a preferred starter template
- Decide whether the last session should reopen automatically
- Define where logs, backups, and crash traces should be stored
- Add future machine-level checks such as NDI availability, missing folders, or write-permission warnings

Selected Session Tools
----------------------
- Open the session asset folder
- Open the session log folder
- Rename the session and matching folder structure
- Duplicate a session for testing or branching a show package

Suggested Next Improvements
---------------------------
- Add session archive / restore tools
- Add session health check before launch
- Add launcher-level recent sessions list
- Add configurable base session template
- Add diagnostics viewer for launcher and runtime logs
";
        }

        /// <summary>
        /// Fixed text for the read-only notes box on the Configuration panel.
        /// </summary>
        static string BuildConfigurationGuideText()
        {
            return @"Configuration Notes
===================

This page is for launcher-level utilities and setup paths that help before a session is opened.

Trigger Tool
------------
QUARILIX_Trigger.exe can open as a setup/programming utility when launched normally. It also keeps its command-line trigger behavior for controllers and button panels.

Storage Shortcuts
-----------------
Use these shortcuts to inspect session roots, saved .tvg files, and the current application folder without digging through Windows Explorer.

Keep show-specific graphics, fonts, bugs, NDI output, and database behavior in the main in-show Preferences window.";
        }

        /// <summary>
        /// Returns a fixed-size 720x32 bold title label for a section of a utility panel.
        /// </summary>
        Label CreateUtilitySectionHeader(string text, Point location)
        {
            return new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 14F, FontStyle.Bold),
                ForeColor = Color.White,
                Location = location,
                Size = new Size(720, 32),
                Text = text
            };
        }

        /// <summary>
        /// Returns a fixed-size, non-autosizing body label; text longer than the given size is
        /// clipped.
        /// </summary>
        Label CreateUtilityBodyLabel(string text, Point location, Size size)
        {
            return new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 10F, FontStyle.Regular),
                ForeColor = Color.Silver,
                Location = location,
                Size = size,
                Text = text
            };
        }

        /// <summary>
        /// Makes the standard blue 191x35 action button used on all utility panels and attaches the
        /// given click handler.
        /// </summary>
        Button CreateUtilityActionButton(string text, Point location, EventHandler clickHandler)
        {
            var button = new Button
            {
                BackColor = Color.FromArgb(48, 159, 242),
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0),
                ForeColor = Color.Black,
                Location = location,
                Size = new Size(191, 35),
                Text = text,
                UseVisualStyleBackColor = false
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += clickHandler;
            return button;
        }

        /// <summary>
        /// Opens the trigger executable if any candidate path exists; otherwise it shows an
        /// information message and does nothing else.
        /// </summary>
        void ButtonOpenTriggerTool_Click(object sender, EventArgs e)
        {
            string toolPath = ResolveTriggerToolPath();
            if (string.IsNullOrWhiteSpace(toolPath))
            {
                QUARILIXMessageDialog.Show("QUARILIX_Trigger.exe was not found. Expected it under QUARILIX\\Tools\\Automation when installed.", "Trigger Tool Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                return;
            }

            OpenFile(toolPath, "QUARILIX Trigger Tool");
        }

        /// <summary>
        /// Opens the first manual file found next to the tool or the app. If none exists, it writes
        /// a default manual under application data and opens that.
        /// </summary>
        void ButtonOpenTriggerManual_Click(object sender, EventArgs e)
        {
            string manualPath = ResolveTriggerManualPath();
            if (string.IsNullOrWhiteSpace(manualPath))
            {
                // EnsureTriggerManualFile returns null after reporting an error, and the check
                // below then skips opening anything.
                manualPath = EnsureTriggerManualFile();
            }

            if (!string.IsNullOrWhiteSpace(manualPath))
            {
                OpenFile(manualPath, "QUARILIX Trigger Manual");
            }
        }

        /// <summary>
        /// Opens the folder holding the resolved trigger executable.
        /// </summary>
        void ButtonOpenTriggerFolder_Click(object sender, EventArgs e)
        {
            string toolPath = ResolveTriggerToolPath();
            if (string.IsNullOrWhiteSpace(toolPath))
            {
                QUARILIXMessageDialog.Show("QUARILIX_Trigger.exe was not found, so there is no trigger folder to open yet.", "Trigger Folder Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                return;
            }

            OpenPath(Path.GetDirectoryName(toolPath), "Trigger Folder");
        }

        /// <summary>
        /// Returns the first candidate path that exists, or null when none does.
        /// </summary>
        string ResolveTriggerToolPath()
        {
            return GetTriggerToolCandidates().FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Lists where the trigger executable may live, in priority order. Duplicates are dropped
        /// ignoring case, so the same path given twice is checked once.
        /// </summary>
        IEnumerable<string> GetTriggerToolCandidates()
        {
            string appDir = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory ends with a separator. Without trimming it, GetParent would return the
            // application folder itself instead of its parent. At a drive root the parent is null,
            // and the empty-string fallback is used in the paths below.
            string rootDir = Directory.GetParent(appDir.TrimEnd(Path.DirectorySeparatorChar))?.FullName;
            string programFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            return new[]
                {
                    Path.Combine(rootDir ?? string.Empty, "Tools", "Automation", "QUARILIX_Trigger.exe"),
                    Path.Combine(appDir, "Tools", "Automation", "QUARILIX_Trigger.exe"),
                    Path.Combine(programFilesDir, "QUARILIX", "Tools", "Automation", "QUARILIX_Trigger.exe"),
                    Path.Combine(rootDir ?? string.Empty, "Tools", "QUARILIX_Trigger.exe"),
                    Path.Combine(appDir, "Tools", "QUARILIX_Trigger.exe"),
                    @"D:\Owner\CC\QUARILIX\Cyviren Automation\QUARILIX_Trigger.exe",
                    @"D:\Owner\CC\QUARILIX Installer\staging\Tools\QUARILIX Automation\QUARILIX_Trigger.exe"
                }
                .Where(path => !string.IsNullOrWhiteSpace(path))
                .Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Looks for a manual file, first in the folder of the resolved trigger tool and then in
        /// the app folder, and returns the first one that exists or null.
        /// </summary>
        string ResolveTriggerManualPath()
        {
            string toolPath = ResolveTriggerToolPath();
            string toolDir = string.IsNullOrWhiteSpace(toolPath) ? null : Path.GetDirectoryName(toolPath);
            string appDir = AppDomain.CurrentDomain.BaseDirectory;

            // When no tool was found, toolDir is null, and those entries become bare file names
            // that are resolved against the current directory.
            return new[]
                {
                    Path.Combine(toolDir ?? string.Empty, "QUARILIX_FIFINE_Setup.txt"),
                    Path.Combine(toolDir ?? string.Empty, "QUARILIX Trigger Manual.txt"),
                    Path.Combine(toolDir ?? string.Empty, "QUARILIX_Trigger_Manual.txt"),
                    Path.Combine(appDir, "QUARILIX_FIFINE_Setup.txt"),
                    Path.Combine(appDir, "QUARILIX Trigger Manual.txt"),
                    @"D:\Owner\CC\QUARILIX\Cyviren Automation\QUARILIX_FIFINE_Setup.txt"
                }
                .Where(path => !string.IsNullOrWhiteSpace(path))
                .FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Writes the default trigger manual to a Docs folder under the roaming application-data
        /// folder when the file is missing or blank, and returns its path. Any failure is reported
        /// in a dialog and returns null.
        /// </summary>
        string EnsureTriggerManualFile()
        {
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QUARILIX", "Docs");
                Directory.CreateDirectory(folder);

                string path = Path.Combine(folder, "QUARILIX Trigger Manual.txt");
                // Existing non-blank content is kept, so local edits to the manual survive.
                if (!File.Exists(path) || string.IsNullOrWhiteSpace(File.ReadAllText(path)))
                {
                    File.WriteAllText(path, BuildTriggerManualText());
                }

                return path;
            }
            catch (Exception exception)
            {
                QUARILIXMessageDialog.Show($"Unable to create the trigger manual: {exception.Message}", "QUARILIX Trigger Manual", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                return null;
            }
        }

        /// <summary>
        /// Built-in default contents for the trigger manual file.
        /// </summary>
        static string BuildTriggerManualText()
        {
            return @"QUARILIX Trigger Manual
===================

Purpose
-------
QUARILIX_Trigger.exe is a small utility for controller/button-panel setup and quick QUARILIX command triggering.

Normal Launch
-------------
Opening QUARILIX_Trigger.exe with no command-line arguments starts the setup/programming utility.

Command-Line Use
----------------
QUARILIX_Trigger.exe <command> [port]

Examples
--------
QUARILIX_Trigger.exe f9
QUARILIX_Trigger.exe f10 3056
QUARILIX_Trigger.exe ndi_live_on

Notes
-----
The tool is intended to stay separate from show/session preferences. Use it for machine-level controller setup and quick command testing before or during production.";
        }

        /// <summary>
        /// Opens a file through the shell, so executables run and documents open in their
        /// associated program. A missing file or a launch error is reported in a dialog and is not
        /// thrown.
        /// </summary>
        void OpenFile(string path, string caption)
        {
            try
            {
                // Checking first gives a clear "not found" message instead of the shell's
                // exception text.
                if (!File.Exists(path))
                {
                    QUARILIXMessageDialog.Show($"{path} was not found.", caption, MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                    return;
                }

                Process.Start(new ProcessStartInfo
                {
                    FileName = path,
                    WorkingDirectory = Path.GetDirectoryName(path),
                    UseShellExecute = true
                });
            }
            catch (Exception exception)
            {
                QUARILIXMessageDialog.Show($"Unable to open {caption}: {exception.Message}", caption, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        /// <summary>
        /// Opens a folder in the shell, creating it (and any missing parents) first, so shortcuts
        /// to folders that do not exist yet still work.
        /// </summary>
        void OpenPath(string path, string caption)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                Process.Start(new ProcessStartInfo
                {
                    FileName = path,
                    UseShellExecute = true
                });
            }
            catch (Exception exception)
            {
                QUARILIXMessageDialog.Show($"Unable to open {caption}: {exception.Message}", caption, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        /// <summary>
        /// Shows a titled message on the admin status card. Nothing happens when the card was never
        /// built by BuildAdminPanel.
        /// </summary>
        void ShowAdminStatus(string title, string body)
        {
            if (panelAdminStatusCard == null) return;
            labelAdminStatusTitle.Text = title;
            labelAdminStatusBody.Text = body;
            panelAdminStatusCard.Visible = true;
            panelAdminStatusCard.BringToFront();
        }

        /// <summary>
        /// Fills the logo only when the designer resource left it empty, trying one resource image
        /// and then the banner image.
        /// </summary>
        void InitializeBrandImages()
        {
            if (pictureBoxLogo != null && pictureBoxLogo.Image == null)
            {
                pictureBoxLogo.Image = Properties.Resources.image ?? Properties.Resources.logo_NDI_banner_1;
            }
        }

        /// <summary>
        /// On first load the window is fitted to the monitor's working area and the Open Session
        /// panel is made active. That rebuilds the session list before the rows are repositioned.
        /// </summary>
        void SelectLayout_Load(object sender, EventArgs e)
        {
            MaximizeWithinWorkingArea();
            // Passes buttonMenuOpen as sender because the handler casts its sender to Button to
            // highlight it.
            ButtonGetOpenSession_Click(buttonMenuOpen, EventArgs.Empty);
            RepositionSessionFileButtons();
        }

        void SelectLayout_Shown(object sender, EventArgs e)
        {
            MaximizeWithinWorkingArea(true);
        }

        /// <summary>
        /// Runs only when something has set the window to Maximized. It then turns that into a
        /// normal window filling the working area. Resizes made by this code itself are ignored
        /// through the flag.
        /// </summary>
        void SelectLayout_SizeChanged(object sender, EventArgs e)
        {
            if (applyingWorkingAreaBounds || WindowState != FormWindowState.Maximized)
            {
                return;
            }

            MaximizeWithinWorkingArea();
        }

        /// <summary>
        /// Makes the borderless window exactly cover the working area of the monitor it is on,
        /// which leaves the taskbar visible. The state is set to Normal and explicit bounds are
        /// given, rather than relying on a real maximize.
        /// </summary>
        void MaximizeWithinWorkingArea(bool forceReapply = false)
        {
            // Setting Bounds below raises SizeChanged, which calls back here. The flag makes that
            // nested call return at once.
            if (applyingWorkingAreaBounds)
            {
                return;
            }

            applyingWorkingAreaBounds = true;

            try
            {
                // The working area excludes the taskbar and docked bars, unlike the full screen
                // bounds.
                Rectangle workingArea = Screen.FromControl(this).WorkingArea;
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                MaximizedBounds = workingArea;
                // The state is set back to Normal before Bounds is assigned, so the explicit
                // bounds take effect.
                WindowState = FormWindowState.Normal;
                Bounds = workingArea;
            }
            finally
            {
                // The finally block clears the guard even if a property setter throws, so later
                // resizes are still handled.
                applyingWorkingAreaBounds = false;
            }
        }



        // Public Read-only Properties
        public string LauncherVersion
        {
            // Prefers the manifest's suiteVersion string and otherwise uses the constant below.
            // Because the constant is non-empty, the "Unknown" branch is never reached.
            get
            {
                string manifestVersion = TryReadInstallerVersionValue("suiteVersion");
                if (!string.IsNullOrWhiteSpace(manifestVersion))
                {
                    return manifestVersion;
                }

                const string version = "1.4.33";
                return string.IsNullOrWhiteSpace(version) ? "Unknown" : version;
            }
        }

        public string ProgramVersion
        {
            get
            {
                // The dotted key is a JSON path, so it reads the QUARILIX_NDI property inside the
                // apps object.
                string manifestVersion = TryReadInstallerVersionValue("apps.QUARILIX_NDI");
                if (!string.IsNullOrWhiteSpace(manifestVersion))
                {
                    return manifestVersion;
                }

                string productVersion = Application.ProductVersion;
                if (!string.IsNullOrWhiteSpace(productVersion) && !string.Equals(productVersion, "0.0.0.0", StringComparison.Ordinal))
                {
                    return productVersion;
                }

                // The null-conditional operator guards against a null FileVersionInfo result.
                string fileVersion = FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath)?.FileVersion;
                if (!string.IsNullOrWhiteSpace(fileVersion))
                {
                    return fileVersion;
                }

                // Version can be null, and ?. then yields null, which falls into the "Unknown"
                // branch.
                string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                return string.IsNullOrWhiteSpace(assemblyVersion) || string.Equals(assemblyVersion, "0.0.0.0", StringComparison.Ordinal)
                    ? "Unknown"
                    : assemblyVersion;
            }
        }

        /// <summary>
        /// Reads one string value from the manifest by JSON path, such as "suiteVersion" or
        /// "apps.QUARILIX_NDI". It returns "" for a missing file, an empty path, a missing or
        /// non-string token, or any parse or read error.
        /// </summary>
        static string TryReadInstallerVersionValue(string keyPath)
        {
            try
            {
                if (!File.Exists(InstallerVersionManifestPath) || string.IsNullOrWhiteSpace(keyPath))
                {
                    return "";
                }

                JObject root = JObject.Parse(File.ReadAllText(InstallerVersionManifestPath));
                // SelectToken returns null for a path that does not exist, so a missing key is not
                // an error.
                JToken token = root.SelectToken(keyPath);
                // Only string tokens count. A version stored as a JSON number such as 1.4 gives ""
                // and triggers the caller's fallback.
                return (token != null && token.Type == JTokenType.String) ? token.Value<string>() : "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Paints a top-to-bottom gradient behind the menu. The menu buttons have transparent
        /// backgrounds, so it shows through them.
        /// </summary>
        void SplitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            Color Color1 = Color.FromArgb(30, 30, 60);   // Dark Navy
            Color Color2 = Color.FromArgb(10, 10, 20);   // Almost Black

            // The brush is sized to the panel's current client rectangle, so the gradient spans
            // the full height at any window size.
            using (LinearGradientBrush brush = new LinearGradientBrush(splitContainer1.Panel1.ClientRectangle, Color1, Color2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, splitContainer1.Panel1.ClientRectangle);
            }
        }

        /// <summary>
        /// Stacks the session rows in panelSessionList from just below the title bar, 38 px apart,
        /// and centres each one horizontally.
        /// </summary>
        private void RepositionSessionFileButtons()
        {
            int panelWidth = panelSessionList.Width;
            int panelHeight = panelSessionList.Height;

            // Count session buttons placed directly on the form
            int totalButtons = this.Controls.OfType<SelectLayoutButton>().Count();

            // Get all the session file buttons (SelectLayoutButton) from the panel
            List<SelectLayoutButton> sessionFileButtons = panelSessionList.Controls.OfType<SelectLayoutButton>().ToList();

            // Only the rows in panelSessionList are laid out; the count from the form's own
            // controls above is replaced by this one.
            totalButtons = sessionFileButtons.Count;

            if (totalButtons > 0)
            {
                int buttonHeight = 35;  // Height of each button
                int verticalSpacing = 3;  // Space between buttons

                // The designer title bar is 27 tall, so the first row's top is 27 + 10 = 37, and
                // the following rows sit at 75, 113 and so on.
                int yPosition = MoveBar.Bottom + 10;

                // Loop through the buttons and reposition them
                foreach (var button in sessionFileButtons)
                {
                    // Make the buttons stay in the center of the panel by calculating the horizontal center
                    button.Left = (panelWidth - button.Width) / 2;

                    // Position the button at the calculated top position
                    button.Top = yPosition;

                    // Move the Y position down for the next button
                    yPosition += buttonHeight + verticalSpacing;
                }
            }
        }

        // Dynamically creates the buttons for each session layout file
        private void BuildSelectLayoutForm()
        {
            // Remove only SelectLayoutButton instances (session buttons)
            var controlsToRemove = new List<Control>();
            // Rows are collected into a list first and removed afterwards, because removing
            // controls while enumerating the same collection would invalidate the enumerator.
            // Non-row controls in the panel are left in place.
            foreach (Control control in panelSessionList.Controls)
            {
                if (control is SelectLayoutButton)
                {
                    controlsToRemove.Add(control);
                }
            }

            foreach (var control in controlsToRemove)
            {
                panelSessionList.Controls.Remove(control);
            }
            // Path to the saved sessions directory
            string sessionsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions");

            // Ensure the directory exists
            if (!Directory.Exists(sessionsDirectory))
            {
                // Creating the folder when missing means a first run shows an empty list instead
                // of throwing from GetFiles.
                Directory.CreateDirectory(sessionsDirectory);
            }

            // Get all files with .tvg extension
            string[] sessionFiles = Directory.GetFiles(sessionsDirectory, "*.tvg");

            // Rows are first placed 40 px apart from y = 5. RepositionSessionFileButtons later
            // moves them to its own spacing.
            int topPosition = 5;
            int increment = 40;
            int offset = 0;

            // The loop index is passed along so rows alternate background colours.
            for (int i = 0; i < sessionFiles.Length; i++)
            {
                FileInfo fi = new FileInfo(sessionFiles[i]);
                AddSessionFileButton(fi, topPosition, i);
                topPosition += increment + offset;
            }
        }


        // Adds a button for a session file
        private void AddSessionFileButton(FileInfo fi, int topPosition, int index)
        {
            // Each row is as wide as the list panel, so RepositionSessionFileButtons' centring
            // gives a left of 0.
            var slb = new SelectLayoutButton();
            slb.Top = topPosition;
            slb.Height = 40;
            slb.Width = panelSessionList.Width;
            slb.Left = 0;
            slb.ForeColor = Color.White;

            // Even rows are transparent and odd rows dark grey. DefaultColor keeps that stripe so
            // SessionFileButton_Click can restore it when the row is deselected.
            if (index % 2 == 0)
            {
                slb.BackColor = Color.Transparent;
                slb.DefaultColor = Color.Transparent;
            }
            else
            {
                slb.BackColor = Color.FromArgb(50, 50, 50);
                slb.DefaultColor = Color.FromArgb(50, 50, 50);
            }
            slb.FlatStyle = FlatStyle.Flat;
            slb.FlatAppearance.BorderSize = 0;

            // Display name without extension
            string displayName = Path.GetFileNameWithoutExtension(fi.Name);
            slb.Text = "  " + displayName; // Added padding
            slb.TextAlign = ContentAlignment.MiddleLeft;

            // Try to read session format
            string format = "16:9"; // Default
            // The whole session file is loaded just to read its format. An unreadable file or an
            // empty format leaves the row showing 16:9.
            try
            {
                var session = SessionData.LoadFromFile(fi.FullName);
                if (!string.IsNullOrEmpty(session.SessionFormat)) format = session.SessionFormat;
            }
            catch { }

            // The format appears as a 60 px column docked to the row's right edge, lined up under
            // the FORMAT header from CreateSessionListHeader.
            var lblFormat = new Label();
            lblFormat.Text = format;
            lblFormat.AutoSize = false;
            lblFormat.Size = new Size(60, 40);
            lblFormat.Dock = DockStyle.Right;
            lblFormat.TextAlign = ContentAlignment.MiddleCenter;
            lblFormat.ForeColor = Color.LightGray;
            lblFormat.BackColor = Color.Transparent;
            lblFormat.Font = new Font("Segoe UI", 9F, FontStyle.Regular);

            // Forward clicks to the parent button
            lblFormat.Click += (s, e) => slb.PerformClick();
            // The label covers part of the row and would take mouse input for itself, so it gets
            // the same double-click handlers as the row.
            lblFormat.MouseUp += SessionFileButton_MouseUp;
            lblFormat.DoubleClick += SessionFileButton_DoubleClick;

            // Attach the format label to the button
            slb.Controls.Add(lblFormat);

            // The full path is kept on the row so every click handler can find the file without
            // rebuilding the path from the row text.
            slb.FullFilename = fi.FullName; // Store filename
            slb.Click += SessionFileButton_Click;
            slb.MouseUp += SessionFileButton_MouseUp;
            slb.DoubleClick += SessionFileButton_DoubleClick;
            panelSessionList.Controls.Add(slb); // Add to panelSessionList
        }
        /// <summary>
        /// Set to the main workspace form once LaunchSession succeeds. StartSelectedSession checks
        /// it to tell whether a launch succeeded.
        /// </summary>
        public Form NextForm { get; private set; }

        /// <summary>
        /// Should only activate if user selects a session after clicking StartSession below
        /// </summary>
        /// <param name="sessionData"></param>
        private void LaunchSession(SessionData sessionData, string sessionName)
        {
            // A null session does nothing, so the caller's NextForm check sees no hand-off.
            if (sessionData == null) return;

            // The splash window is placed on the same monitor as the launcher, and the workspace
            // is placed there too.
            var loadingForm = CreateSessionLoadingForm(sessionName);
            var activeScreen = Screen.FromControl(this);
            CenterFormOnScreen(loadingForm, activeScreen);
            // Show and Refresh followed by DoEvents let the splash paint before the slow workspace
            // construction blocks the UI thread.
            loadingForm.Show();
            loadingForm.Refresh();
            Application.DoEvents();
            // The percentages 10, 30, 55 and 75 are fixed steps announced around the real work;
            // they are not measured progress.
            UpdateSessionLoadingForm(loadingForm, "Opening session", 10, $"Reading session file: {sessionName}");
            UpdateSessionLoadingForm(loadingForm, "Creating main workspace", 30, "Loading QUARILIX NDI form and embedded assemblies");

            // Create MDI parent form with the selected session data
            MDIParent1 mdipf = new MDIParent1(sessionData);
            // The workspace goes onto the screen found before the splash was shown, not the
            // primary monitor.
            Program.PositionFormOnScreen(mdipf, activeScreen);
            UpdateSessionLoadingForm(loadingForm, "Applying saved session data", 55, "Restoring saved controls, paths, and graphics state");

            // Set the session name, then apply the session data to the MDIParent1 instance (the
            // restore finds the session's Bars folder by that name)
            mdipf.SetSessionName(sessionName);
            sessionData.ApplyDataToForm(mdipf);
            UpdateSessionLoadingForm(loadingForm, "Preparing interface", 75, "Handing startup to the production workspace");

            // The workspace receives the splash form, so it can finish and close it after this
            // form is gone.
            mdipf.PrepareStartupTransition(loadingForm);
            // NextForm is assigned before Close, so anything reading it after this form closes
            // finds the workspace.
            NextForm = mdipf;

            // Store selected session data for later use
            SelectedSessionData = sessionData;
            SelectedSessionName = sessionName;

            // Close the current SelectLayout form
            this.Close();
        }

        /// <summary>
        /// Centres a form in the working area of the given monitor, or of the primary one when none
        /// is given. The offsets are clamped at 0, so a form larger than the area is pinned to its
        /// top-left corner instead of sliding off-screen.
        /// </summary>
        static void CenterFormOnScreen(Form form, Screen screen)
        {
            // Example: an area 1920x1040 at (0,0) and a 540x286 form give a location of (690,
            // 377).
            Rectangle area = (screen ?? Screen.PrimaryScreen).WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(
                area.Left + Math.Max(0, (area.Width - form.Width) / 2),
                area.Top + Math.Max(0, (area.Height - form.Height) / 2));
        }

        /// <summary>
        /// Pushes a step to the splash form built by CreateSessionLoadingForm. It finds that form's
        /// controls by their Name strings, so those names must match. It does nothing for a null or
        /// disposed form or a blank message.
        /// </summary>
        static void UpdateSessionLoadingForm(Form loadingForm, string message, int? percent = null, string detail = null)
        {
            // A blank message returns early, before the step log, caption or progress bar is
            // touched.
            if (loadingForm == null || loadingForm.IsDisposed || string.IsNullOrWhiteSpace(message)) return;

            // Controls.Find with true searches nested containers, which is needed because these
            // controls sit inside textPanel.
            if (loadingForm.Controls.Find("textBoxLoadingSteps", true).FirstOrDefault() is TextBox steps)
            {
                var displayText = string.IsNullOrWhiteSpace(detail) ? message : detail;
                // The detail text is logged when given, otherwise the message. A line equal to the
                // last logged one is not repeated, so calling with the same text twice adds one
                // line.
                if ((steps.Lines.LastOrDefault() ?? "") != displayText)
                {
                    steps.AppendText((steps.TextLength == 0 ? "" : Environment.NewLine) + displayText);
                    steps.SelectionStart = steps.TextLength;
                    steps.ScrollToCaret();
                }
            }

            if (loadingForm.Controls.Find("labelLoadingCurrent", true).FirstOrDefault() is Label current)
            {
                current.Text = message;
            }

            // The bar is updated only when a percentage is passed; message-only calls leave it
            // where it was.
            if (percent.HasValue && loadingForm.Controls.Find("progressLoading", true).FirstOrDefault() is QUARILIXProgressBar progress)
            {
                progress.Value = percent.Value;
            }

            // DoEvents lets the splash repaint even though the UI thread is busy building the
            // workspace.
            loadingForm.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Builds the borderless, topmost splash window. It shows the logo, the versions, the
        /// license state, the session name, the current step, a growing step log and a progress
        /// bar.
        /// </summary>
        Form CreateSessionLoadingForm(string sessionName)
        {
            // TopMost and ShowInTaskbar=false keep the splash above other windows without adding a
            // taskbar entry.
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                BackColor = Color.FromArgb(24, 24, 32),
                ForeColor = Color.White,
                Size = new Size(540, 286),
                TopMost = true
            };

            // The badge reads LICENSED only when live output is allowed, and DEMO MODE otherwise,
            // including when Program.License is null.
            var license = Program.License ?? AppLicense.Demo();
            var accent = new Panel
            {
                Dock = DockStyle.Top,
                Height = 3,
                BackColor = Color.FromArgb(48, 159, 242)
            };

            var headerPanel = new Panel
            {
                Dock = DockStyle.Top,
                Height = 92,
                BackColor = Color.Transparent
            };

            var logo = new PictureBox
            {
                Image = Properties.Resources.QUARILIX_Logo_T,
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent,
                Location = new Point(86, 15),
                Size = new Size(68, 58)
            };

            var title = new Label
            {
                Location = new Point(168, 14),
                Size = new Size(290, 38),
                Text = "QUARILIX GRAPHICS",
                Font = new Font("Segoe UI", 24F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.White,
                BackColor = Color.Transparent
            };

            var versions = new Label
            {
                Location = new Point(171, 54),
                Size = new Size(270, 34),
                Text = $"Launcher Version: {LauncherVersion}\r\nProgram Version: {ProgramVersion}",
                Font = new Font("Segoe UI Semibold", 8.5F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(48, 159, 242),
                BackColor = Color.Transparent
            };

            headerPanel.Controls.Add(logo);
            headerPanel.Controls.Add(title);
            headerPanel.Controls.Add(versions);

            var licenseBadge = new Label
            {
                Dock = DockStyle.Top,
                Height = 24,
                Text = license.AllowsLiveOutput ? "LICENSED" : "DEMO MODE",
                Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = license.AllowsLiveOutput ? Color.LightGreen : QUARILIXTheme.BrandBlue,
                BackColor = Color.Transparent
            };

            var subtitle = new Label
            {
                Dock = DockStyle.Top,
                Height = 28,
                Text = "Loading session",
                Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(180, 180, 190),
                BackColor = Color.Transparent
            };

            var sessionLabel = new Label
            {
                Dock = DockStyle.Top,
                Height = 32,
                Text = string.IsNullOrWhiteSpace(sessionName) ? "" : sessionName,
                Font = new Font("Segoe UI", 13F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.TopCenter,
                ForeColor = Color.White,
                BackColor = Color.Transparent
            };

            var currentLabel = new Label
            {
                Name = "labelLoadingCurrent",
                Dock = DockStyle.Top,
                Height = 26,
                Text = "Opening session",
                Font = new Font("Segoe UI", 9.5F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(48, 159, 242),
                BackColor = Color.Transparent,
                Padding = new Padding(0, 6, 0, 0)
            };

            // The names textBoxLoadingSteps, labelLoadingCurrent and progressLoading are the keys
            // UpdateSessionLoadingForm searches for.
            var steps = new TextBox
            {
                Name = "textBoxLoadingSteps",
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(24, 24, 32),
                ForeColor = Color.FromArgb(196, 204, 214),
                BorderStyle = BorderStyle.None,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.None,
                TabStop = false,
                Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point),
                Text = "Reading session file"
            };

            // The bar starts at 10, which is the same value the first UpdateSessionLoadingForm
            // call sets.
            var progress = new QUARILIXProgressBar
            {
                Name = "progressLoading",
                Dock = DockStyle.Bottom,
                Height = 18,
                Value = 10
            };

            var textPanel = new Panel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(22, 16, 22, 18),
                BackColor = Color.Transparent
            };
            // WinForms docks in reverse z-order, so the last control added takes the top edge
            // first. The result from top to bottom is header, badge, subtitle, session name and
            // current step, with the step log filling the rest.
            textPanel.Controls.Add(steps);
            textPanel.Controls.Add(currentLabel);
            textPanel.Controls.Add(sessionLabel);
            textPanel.Controls.Add(subtitle);
            textPanel.Controls.Add(licenseBadge);
            textPanel.Controls.Add(headerPanel);

            // By the same rule, the accent strip added last takes the very top, the progress bar
            // takes the bottom and textPanel fills between them.
            form.Controls.Add(textPanel);
            form.Controls.Add(progress);
            form.Controls.Add(accent);

            return form;
        }

        // Event handler for session file button click
        private void SessionFileButton_Click(object sender, EventArgs e)
        {
            // The sender is always a row, either from a real click or from the format label's
            // PerformClick forwarding.
            var slb = (SelectLayoutButton)sender;
            var fi = new FileInfo(slb.FullFilename);

            // Reset all buttons (whiteout all other selections)
            foreach (var control in panelSessionList.Controls)
            {
                // Every row is first reset to its stripe colour, white text and a regular format
                // label, so at most one row looks selected.
                if (control is SelectLayoutButton btn) // Check if the control is a Button
                {
                    btn.BackColor = btn.DefaultColor;
                    btn.ForeColor = Color.White;
                    btn.FlatAppearance.MouseOverBackColor = Color.FromArgb(37, 122, 186);
                    foreach (var child in btn.Controls)
                    {
                        if (child is Label lbl)
                        {
                            lbl.ForeColor = Color.LightGray;
                            lbl.Font = new Font("Segoe UI", 9F, FontStyle.Regular);
                        }
                    }
                }
            }

            // Highlight the selected button
            slb.BackColor = QUARILIXTheme.BrandBlue;
            // The selected row gets black text on brand blue. Its hover colour is also set to
            // brand blue so the highlight does not change under the mouse.
            slb.ForeColor = Color.Black; // Text color for selected
            slb.FlatAppearance.MouseOverBackColor = QUARILIXTheme.BrandBlue;
            foreach (var child in slb.Controls)
            {
                if (child is Label lbl)
                {
                    lbl.ForeColor = Color.Black;
                    lbl.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
                }
            }

            // Store selected filename and session name for display or later use
            SelectedSessionFile = fi.FullName;
            // The name is the file name without .tvg. The session's asset folder and log folder
            // are both named after it.
            SelectedSessionName = Path.GetFileNameWithoutExtension(fi.Name);
            // The tool buttons are enabled only once a session is chosen; they start disabled.
            UpdateSessionActionButtons(true);

            // Update Session Details Panel
            UpdateSessionDetails(fi.FullName);
        }

        /// <summary>
        /// Fills the details panel from the .tvg file plus file counts from the session's asset
        /// folder under Documents\Sessions. Any exception puts an error message into the summary
        /// label instead.
        /// </summary>
        private void UpdateSessionDetails(string sessionFilePath)
        {
            try
            {
                // Clean session name for the Header (Label should be the Folder Name)
                string fileName = Path.GetFileNameWithoutExtension(sessionFilePath);
                // The asset folder is matched to the session by name, not by any path stored in
                // the file.
                string sessionDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions"), fileName);

                // Header: Folder Name (e.g. "Test Session Data")
                labelDetailName.Text = $"{fileName} Data";

                // Location: Folder Path
                labelDetailLocation.Text = $"Location: {sessionDir}";

                // Load File
                var session = SessionData.LoadFromFile(sessionFilePath);

                // Extract Data
                string format = session.SessionFormat ?? "Unknown";
                // The null-conditional operator covers sessions saved without font settings, which
                // show "Default".
                string fontFamily = session.FontSettings?.SelectedFontFamily ?? "Default";

                // Clock Location
                int clockVal = session.ClockLocation;
                // A clock location of 1 maps to "Item #" and 2 to "Top Stack". Any other value,
                // including 0 or an unexpected number, shows "Logo".
                string clockLoc = clockVal == 1 ? "Item #" : (clockVal == 2 ? "Top Stack" : "Logo");

                // Counts (from Lists and Files)
                int crawlCount = (session.UIControlValues?.ListBoxValues != null && session.UIControlValues.ListBoxValues.ContainsKey("ListBoxCrawl"))
                    ? session.UIControlValues.ListBoxValues["ListBoxCrawl"].Count : 0;

                // A missing dictionary or key counts as 0 items, not as an error.
                int msgCount = (session.UIControlValues?.ListBoxValues != null && session.UIControlValues.ListBoxValues.ContainsKey("listBoxMessages"))
                    ? session.UIControlValues.ListBoxValues["listBoxMessages"].Count : 0;

                // Logos
                string mainLogo = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("MainLogoPath", out var val1))
                    ? Path.GetFileName(val1) : "None";

                string clockLogo = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("ClockLogoPath", out var val2))
                    ? Path.GetFileName(val2) : "None";

                // File Counts from Disk
                int countLower = CountFiles(sessionDir, "Bugs Lower");
                // Only files directly inside each subfolder are counted, and a missing subfolder
                // counts as 0.
                int countUpper = CountFiles(sessionDir, "Bugs Upper");
                int countLogos = CountFiles(sessionDir, "Logos");
                int countBars = CountFiles(sessionDir, "Bars");
                // Values that are not found show "None"; paths are reduced to their file names to
                // keep the lines short.
                string ndiProd = (session.UIControlValues?.LabelValues != null && session.UIControlValues.LabelValues.TryGetValue("labelComputerName", out var nProd)) ? nProd : "None";
                string ndiMisc = (session.UIControlValues?.LabelValues != null && session.UIControlValues.LabelValues.TryGetValue("labelMiscHost", out var nMisc)) ? nMisc : "None";
                string ndiHC = (session.UIControlValues?.LabelValues != null && session.UIControlValues.LabelValues.TryGetValue("labelHCHost", out var nHC)) ? nHC : "None";
                

                string url = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("TxtUrlMDI", out var u)) ? u : "None";
                string phone = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("textBoxPhoneNumber", out var p)) ? p : "None";
                string qrStatic = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("textBoxQRStatic", out var qr)) ? qr : "None";
                string featUrl = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("textBoxFeatured", out var f)) ? f : "None";

                string animBug = (session.UIControlValues?.TextBoxValues != null && session.UIControlValues.TextBoxValues.TryGetValue("textBoxBAAnimPath", out var a)) ? Path.GetFileName(a) : "None";

                // Colors
                string bgColor = (session.UIControlValues?.LabelValues != null && session.UIControlValues.LabelValues.TryGetValue("labelDescBkgrndPath", out var bg)) ? Path.GetFileName(bg) : "Default";

                // Build Display String
                // Columns: Col1 (Fixed width for alignment)

                labelDetailCounts.Font = new Font("Consolas", 10F, FontStyle.Regular);

                // The -35 pads the left column to 35 characters. With the monospaced font set just
                // above, the right column lines up: "FORMAT: 16:9" is 12 characters, gets 23
                // spaces of padding plus one separator, and "LOWER BUGS" starts at column 37.
                string line1 = $"{$"FORMAT: {format}",-35} {$"LOWER BUGS: {countLower}"}";
                string line2 = $"{$"FONT: {fontFamily}",-35} {$"UPPER BUGS: {countUpper}"}";
                string line3 = $"{$"CLOCK LOC: {clockLoc}",-35} {$"LOGOS: {countLogos}"}";
                string line4 = $"{$"CRAWL ITEMS: {crawlCount}",-35} {$"BARS: {countBars}"}";
                string line5 = $"{$"MESSAGES: {msgCount}",-35} {$"BG: {bgColor}"}";
                // Lines are joined with bare "\n", which the label shows as separate lines.
                string info = line1 + "\n" + line2 + "\n" + line3 + "\n" + line4 + "\n" + line5 +
                              "\n----------------------------------------------------------------------" +
                              $"\nNDI PROGRAM: {ndiProd}" +
                              $"\nNDI AUX: {ndiMisc}" + "  |  HC: " + $"{ndiHC}" +
                              $"\nURL: {url}" +
                              "\n----------------------------------------------------------------------" +
                              $"\nPHONE: {phone}" + "  |  QR: " + $"{qrStatic}" +
                              $"\nFEATURED: {featUrl}" +
                              $"\nANIM BUG: {animBug}" +
                              $"\nLOGOS: Main: {mainLogo}" + "  |  Clock: " + $"{clockLogo}";

                labelDetailCounts.Text = info;
            }
            catch (Exception ex)
            {
                // The name and location lines set before the failure stay visible; only the
                // summary shows the error.
                labelDetailCounts.Text = "Error reading session summary: " + ex.Message;
            }
        }

        /// <summary>
        /// Counts only the files directly in baseDir\subDirName and returns 0 if that folder does
        /// not exist.
        /// </summary>
        private int CountFiles(string baseDir, string subDirName)
        {
            string dir = Path.Combine(baseDir, subDirName);
            if (Directory.Exists(dir))
            {
                return Directory.GetFiles(dir).Length;
            }
            return 0;
        }
        /// <summary>
        /// Opens the asset folder for the selected session. This handler does not create a missing
        /// folder, so the user is told instead.
        /// </summary>
        private void ButtonSessionOpenFolder_Click(object sender, EventArgs e)
        {
            // Every tool handler checks first that a session is selected and that its file still
            // exists on disk.
            if (!EnsureSessionSelected()) return;

            string sessionDir = GetSessionDirectory(SelectedSessionName);
            if (Directory.Exists(sessionDir))
            {
                OpenPath(sessionDir, "Session Folder");
            }
            else
            {
                QUARILIXMessageDialog.Show($"The session folder could not be found:\r\n\r\n{sessionDir}", "Session Folder Missing", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
        }

        /// <summary>
        /// The logs folder is created if needed, so Open Logs always opens something for a valid
        /// session.
        /// </summary>
        private void ButtonSessionOpenLogs_Click(object sender, EventArgs e)
        {
            if (!EnsureSessionSelected()) return;

            string logsDir = GetSessionLogsDirectory(SelectedSessionName);
            try
            {
                Directory.CreateDirectory(logsDir);
                OpenPath(logsDir, "Session Logs");
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show($"Could not open the session logs folder:\r\n\r\n{ex.Message}", "Session Logs", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        /// <summary>
        /// Renames the .tvg file, the matching asset folder and the matching log folder. It then
        /// rewrites paths stored in the file and reselects the renamed row.
        /// </summary>
        private void ButtonSessionRename_Click(object sender, EventArgs e)
        {
            if (!EnsureSessionSelected()) return;

            // The prompt returns an empty string on Cancel, and the check below treats that as "no
            // change".
            string proposedName = ShowSessionNamePrompt("Rename Session", "New session name:", SelectedSessionName);
            // This comparison ignores case, so a new name that differs from the current one only
            // in letter case counts as unchanged and nothing is renamed.
            if (string.IsNullOrWhiteSpace(proposedName) ||
                string.Equals(proposedName, SelectedSessionName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // After validation the trimmed name is used for every new path.
            proposedName = NormalizeSessionName(proposedName, out string validationMessage);
            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                QUARILIXMessageDialog.Show(validationMessage, "Invalid Session Name", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            try
            {
                string oldSessionFile = SelectedSessionFile;
                string oldSessionName = SelectedSessionName;
                string oldSessionDir = GetSessionDirectory(oldSessionName);
                string oldLogsDir = GetSessionLogsDirectory(oldSessionName);
                string newSessionFile = Path.Combine(GetSavedSessionsDirectory(), proposedName + ".tvg");
                string newSessionDir = GetSessionDirectory(proposedName);
                string newLogsDir = GetSessionLogsDirectory(proposedName);

                // All three targets are checked before anything moves, so a name clash leaves the
                // existing session untouched.
                if (File.Exists(newSessionFile) || Directory.Exists(newSessionDir) || Directory.Exists(newLogsDir))
                {
                    QUARILIXMessageDialog.Show("A session with that name already exists.", "Rename Session", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                    return;
                }

                // The file moves first. If the folder move below fails, the file is moved back
                // before the exception is rethrown to the outer handler.
                File.Move(oldSessionFile, newSessionFile);

                if (Directory.Exists(oldSessionDir))
                {
                    try
                    {
                        Directory.Move(oldSessionDir, newSessionDir);
                    }
                    catch
                    {
                        // The folder stayed in place, so the file is moved back to keep both names
                        // matching.
                        File.Move(newSessionFile, oldSessionFile);
                        throw;
                    }
                    // Runs only after the folder has moved. Stored paths that pointed into the old
                    // folder are changed to point into the new one, inside the renamed file.
                    RewriteSessionFilePaths(newSessionFile, oldSessionDir, newSessionDir);
                }

                // The logs folder is optional and is moved only if it exists.
                if (Directory.Exists(oldLogsDir))
                {
                    Directory.Move(oldLogsDir, newLogsDir);
                }

                // The list is rebuilt from disk and then the renamed file's row is selected, which
                // refreshes the details and tool state.
                BuildSelectLayoutForm();
                SelectSessionByFile(newSessionFile);
                QUARILIXMessageDialog.Show($"Session renamed to {proposedName}.", "Rename Session", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show($"Could not rename the session:\r\n\r\n{ex.Message}", "Rename Session", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        /// <summary>
        /// Copies the selected session under a new name: the .tvg file, the asset folder and the
        /// logs folder. Paths in the copy are then repointed at its own folder, and the original is
        /// left unchanged.
        /// </summary>
        private void ButtonSessionDuplicate_Click(object sender, EventArgs e)
        {
            if (!EnsureSessionSelected()) return;

            // The suggested default is a free "<name> Copy" or "<name> Copy N".
            string suggestedName = GetAvailableSessionCopyName(SelectedSessionName);
            string proposedName = ShowSessionNamePrompt("Duplicate Session", "New session name:", suggestedName);
            if (string.IsNullOrWhiteSpace(proposedName))
            {
                return;
            }

            proposedName = NormalizeSessionName(proposedName, out string validationMessage);
            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                QUARILIXMessageDialog.Show(validationMessage, "Invalid Session Name", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            try
            {
                string oldSessionFile = SelectedSessionFile;
                string oldSessionDir = GetSessionDirectory(SelectedSessionName);
                string oldLogsDir = GetSessionLogsDirectory(SelectedSessionName);
                string newSessionFile = Path.Combine(GetSavedSessionsDirectory(), proposedName + ".tvg");
                string newSessionDir = GetSessionDirectory(proposedName);
                string newLogsDir = GetSessionLogsDirectory(proposedName);

                if (File.Exists(newSessionFile) || Directory.Exists(newSessionDir) || Directory.Exists(newLogsDir))
                {
                    QUARILIXMessageDialog.Show("A session with that name already exists.", "Duplicate Session", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                    return;
                }

                // File.Copy without overwrite would throw if the target appeared after the check
                // above; that exception ends up in the handler's error dialog.
                File.Copy(oldSessionFile, newSessionFile);

                if (Directory.Exists(oldSessionDir))
                {
                    CopyDirectory(oldSessionDir, newSessionDir);
                    // Only the copied file is rewritten. The original .tvg keeps pointing at its
                    // own folder.
                    RewriteSessionFilePaths(newSessionFile, oldSessionDir, newSessionDir);
                }

                if (Directory.Exists(oldLogsDir))
                {
                    CopyDirectory(oldLogsDir, newLogsDir);
                }

                // The list is rebuilt and the new copy is selected, so the user lands on the
                // duplicate.
                BuildSelectLayoutForm();
                SelectSessionByFile(newSessionFile);
                QUARILIXMessageDialog.Show($"Session duplicated as {proposedName}.", "Duplicate Session", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show($"Could not duplicate the session:\r\n\r\n{ex.Message}", "Duplicate Session", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
        }

        /// <summary>
        /// Shows a fixed explanation of the session tools. Like the other tools, it first requires
        /// a valid selection.
        /// </summary>
        private void ButtonSessionHelp_Click(object sender, EventArgs e)
        {
            if (!EnsureSessionSelected()) return;

            QUARILIXMessageDialog.Show(
                "Session tools apply to the currently selected session.\r\n\r\n" +
                "Open Folder opens the asset folder used by this session.\r\n\r\n" +
                "Open Logs opens the session log folder at Documents\\Sessions\\SavedSessions\\logs\\<session name>.\r\n\r\n" +
                "Rename Session renames the saved .tvg file, moves the matching asset folder, and updates saved paths that point into that folder.\r\n\r\n" +
                "Duplicate creates a new saved session and copies the matching asset folder so you can branch a show without changing the original.",
                "Session Help",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information,
                this);
        }

        /// <summary>
        /// A session counts as selected only while its path is set and the file still exists.
        /// Otherwise the user is asked to pick one.
        /// </summary>
        private bool EnsureSessionSelected()
        {
            if (!string.IsNullOrWhiteSpace(SelectedSessionFile) && File.Exists(SelectedSessionFile))
            {
                return true;
            }

            QUARILIXMessageDialog.Show("Please select a session first.", "No Session Selected", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            return false;
        }

        /// <summary>
        /// Root of all session asset folders: Documents\Sessions.
        /// </summary>
        private static string GetBaseSessionsDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
        }

        private static string GetSavedSessionsDirectory()
        {
            return Path.Combine(GetBaseSessionsDirectory(), "SavedSessions");
        }

        /// <summary>
        /// Log folders live under SavedSessions\logs. The session list only picks up *.tvg files,
        /// so this folder never shows as a session.
        /// </summary>
        private static string GetSessionLogsRootDirectory()
        {
            return Path.Combine(GetSavedSessionsDirectory(), "logs");
        }

        /// <summary>
        /// A null name yields the logs root itself.
        /// </summary>
        private static string GetSessionLogsDirectory(string sessionName)
        {
            return Path.Combine(GetSessionLogsRootDirectory(), sessionName ?? string.Empty);
        }

        /// <summary>
        /// A null name yields the sessions root itself.
        /// </summary>
        private static string GetSessionDirectory(string sessionName)
        {
            return Path.Combine(GetBaseSessionsDirectory(), sessionName ?? string.Empty);
        }

        /// <summary>
        /// Trims the name and checks it. The trimmed name is always returned, and an empty
        /// validationMessage means it is valid; callers must check the message before using the
        /// name.
        /// </summary>
        private string NormalizeSessionName(string sessionName, out string validationMessage)
        {
            validationMessage = "";
            string trimmed = (sessionName ?? string.Empty).Trim();
            if (trimmed.Length == 0)
            {
                validationMessage = "Please enter a session name.";
                return trimmed;
            }

            // Characters not allowed in a file name are rejected, because the name becomes both a
            // file name and a folder name.
            char[] invalidChars = Path.GetInvalidFileNameChars();
            if (trimmed.IndexOfAny(invalidChars) >= 0)
            {
                // The message lists only the printable invalid characters; control characters are
                // left out of the text.
                validationMessage = "Session names cannot contain these characters:\r\n\r\n" +
                    new string(invalidChars.Where(c => !char.IsControl(c)).ToArray());
                return trimmed;
            }

            // Trimming has already removed trailing spaces, so in practice only a trailing period
            // reaches this message.
            if (trimmed.EndsWith(".", StringComparison.Ordinal) || trimmed.EndsWith(" ", StringComparison.Ordinal))
            {
                validationMessage = "Session names cannot end with a period or a space.";
                return trimmed;
            }

            return trimmed;
        }

        /// <summary>
        /// Finds a copy name not used by any .tvg file, asset folder or logs folder. For "Show" it
        /// tries "Show Copy", then "Show Copy 2", "Show Copy 3" and so on. A blank name starts from
        /// "Session Copy".
        /// </summary>
        private string GetAvailableSessionCopyName(string sessionName)
        {
            string baseName = string.IsNullOrWhiteSpace(sessionName) ? "Session Copy" : sessionName + " Copy";
            string candidate = baseName;
            int suffix = 2;

            // All three locations must be free. A stray folder alone is enough to move on to the
            // next number.
            while (File.Exists(Path.Combine(GetSavedSessionsDirectory(), candidate + ".tvg")) ||
                   Directory.Exists(GetSessionDirectory(candidate)) ||
                   Directory.Exists(GetSessionLogsDirectory(candidate)))
            {
                candidate = baseName + " " + suffix;
                suffix++;
            }

            return candidate;
        }

        /// <summary>
        /// Selects the row for the given file, matched ignoring case, through the normal click
        /// path. If no row matches, it sets the selection and details directly.
        /// </summary>
        private void SelectSessionByFile(string sessionFile)
        {
            // PerformClick runs SessionFileButton_Click, so highlighting, the tool state and the
            // details all update together.
            foreach (var control in panelSessionList.Controls.OfType<SelectLayoutButton>())
            {
                if (string.Equals(control.FullFilename, sessionFile, StringComparison.OrdinalIgnoreCase))
                {
                    control.PerformClick();
                    return;
                }
            }

            // Fallback with no matching row: the tools are enabled only if the file exists.
            SelectedSessionFile = sessionFile;
            SelectedSessionName = Path.GetFileNameWithoutExtension(sessionFile);
            UpdateSessionActionButtons(File.Exists(sessionFile));
            UpdateSessionDetails(sessionFile);
        }

        /// <summary>
        /// Recursively copies every file and subfolder into the destination, creating folders as
        /// needed.
        /// </summary>
        private static void CopyDirectory(string sourceDirectory, string destinationDirectory)
        {
            Directory.CreateDirectory(destinationDirectory);

            foreach (string sourceFile in Directory.GetFiles(sourceDirectory))
            {
                string destinationFile = Path.Combine(destinationDirectory, Path.GetFileName(sourceFile));
                // Overwrite is false, so a file already at the destination throws instead of being
                // replaced.
                File.Copy(sourceFile, destinationFile, false);
            }

            foreach (string childDirectory in Directory.GetDirectories(sourceDirectory))
            {
                string destinationChildDirectory = Path.Combine(destinationDirectory, Path.GetFileName(childDirectory));
                CopyDirectory(childDirectory, destinationChildDirectory);
            }
        }

        /// <summary>
        /// Loads the session file and replaces every occurrence of oldDirectory inside its string
        /// values with newDirectory, then saves it back. A missing file or a blank directory
        /// argument returns without changes.
        /// </summary>
        private static void RewriteSessionFilePaths(string sessionFile, string oldDirectory, string newDirectory)
        {
            if (!File.Exists(sessionFile) || string.IsNullOrWhiteSpace(oldDirectory) || string.IsNullOrWhiteSpace(newDirectory))
            {
                return;
            }

            var sessionData = SessionData.LoadFromFile(sessionFile);
            // Reference equality is used so each object is walked once, even if it overrides
            // Equals. Object graphs that refer back to themselves are not walked forever.
            ReplaceStringValues(sessionData, oldDirectory, newDirectory, new HashSet<object>(ReferenceEqualityComparer.Instance));
            sessionData.SaveToFile(sessionFile);
        }

        /// <summary>
        /// Walks an object graph through dictionaries, lists and public readable properties, and
        /// rewrites every string value found. Strings held in fields, not properties, are not
        /// visited.
        /// </summary>
        private static void ReplaceStringValues(object target, string oldValue, string newValue, HashSet<object> visited)
        {
            // An object already in the visited set is skipped, which stops cycles and repeated
            // work on shared objects.
            if (target == null || visited.Contains(target))
            {
                return;
            }

            var type = target.GetType();
            // Strings and value-like types have nothing inside to walk. String values are replaced
            // by their container, not here.
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime))
            {
                return;
            }

            // The object is marked visited before its children are walked, so a child pointing
            // back to it stops at the check above.
            visited.Add(target);

            // Only dictionary values are rewritten; keys stay as they are. Non-string values are
            // walked recursively.
            if (target is System.Collections.IDictionary dictionary)
            {
                // The keys are copied to a list first, because assigning a value while enumerating
                // the live key collection would invalidate the enumerator.
                foreach (var key in dictionary.Keys.Cast<object>().ToList())
                {
                    var value = dictionary[key];
                    if (value is string stringValue)
                    {
                        dictionary[key] = ReplaceOrdinalIgnoreCase(stringValue, oldValue, newValue);
                    }
                    else
                    {
                        ReplaceStringValues(value, oldValue, newValue, visited);
                    }
                }

                return;
            }

            // Lists, and arrays, which also implement IList, are rewritten in place by index.
            if (target is System.Collections.IList list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is string stringValue)
                    {
                        list[i] = ReplaceOrdinalIgnoreCase(stringValue, oldValue, newValue);
                    }
                    else
                    {
                        ReplaceStringValues(list[i], oldValue, newValue, visited);
                    }
                }

                return;
            }

            // Indexers are skipped because they need arguments, and read-only string properties
            // are left unchanged.
            foreach (var prop in type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                if (!prop.CanRead || prop.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var propValue = prop.GetValue(target, null);
                if (propValue is string stringValue)
                {
                    // A read-only string property is skipped; the method has no way to write to
                    // it.
                    if (prop.CanWrite)
                    {
                        prop.SetValue(target, ReplaceOrdinalIgnoreCase(stringValue, oldValue, newValue), null);
                    }
                }
                else
                {
                    ReplaceStringValues(propValue, oldValue, newValue, visited);
                }
            }
        }

        /// <summary>
        /// Replaces every case-insensitive occurrence of oldValue with newValue. Null or empty
        /// inputs are returned unchanged. Example: "C:\S\Old\Logos\a.png" with oldValue "c:\s\old"
        /// and newValue "C:\S\New" gives "C:\S\New\Logos\a.png".
        /// </summary>
        private static string ReplaceOrdinalIgnoreCase(string value, string oldValue, string newValue)
        {
            // An empty oldValue would match at every position, so it returns early.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(oldValue))
            {
                return value;
            }

            // If there is no match, the original string instance is returned with no copy.
            int index = value.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return value;
            }

            string result = value;
            while (index >= 0)
            {
                result = result.Substring(0, index) + newValue + result.Substring(index + oldValue.Length);
                // The search resumes after the inserted text. This keeps it from finding oldValue
                // inside newValue again and looping forever, for example when "Show" is renamed to
                // "Show 2".
                index = result.IndexOf(oldValue, index + newValue.Length, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        /// <summary>
        /// Shows a small modal dialog with one text box and returns the entered text on OK, or an
        /// empty string on Cancel or close. The using blocks dispose the dialog and its controls
        /// afterwards.
        /// </summary>
        private static string ShowSessionNamePrompt(string title, string prompt, string initialValue)
        {
            using (Form promptForm = new Form())
            using (Label label = new Label())
            using (TextBox textBox = new TextBox())
            using (Button okButton = new Button())
            using (Button cancelButton = new Button())
            {
                promptForm.Text = title;
                promptForm.StartPosition = FormStartPosition.CenterParent;
                promptForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                promptForm.MinimizeBox = false;
                promptForm.MaximizeBox = false;
                promptForm.ClientSize = new Size(430, 150);
                promptForm.BackColor = Color.FromArgb(28, 28, 30);
                promptForm.ForeColor = Color.White;

                label.Text = prompt;
                label.Location = new Point(18, 18);
                label.Size = new Size(390, 24);
                label.ForeColor = Color.White;
                label.Font = new Font("Segoe UI", 10F, FontStyle.Bold);

                textBox.Location = new Point(20, 50);
                textBox.Size = new Size(390, 24);
                textBox.Text = initialValue ?? string.Empty;
                textBox.BackColor = Color.FromArgb(40, 40, 40);
                textBox.ForeColor = Color.White;
                textBox.BorderStyle = BorderStyle.FixedSingle;
                // The initial text is pre-selected, so typing replaces it entirely.
                textBox.SelectAll();

                okButton.Text = "OK";
                okButton.DialogResult = DialogResult.OK;
                okButton.Location = new Point(224, 96);
                okButton.Size = new Size(88, 32);
                okButton.BackColor = QUARILIXTheme.BrandBlue;
                okButton.ForeColor = Color.Black;
                okButton.FlatStyle = FlatStyle.Flat;
                okButton.FlatAppearance.BorderSize = 0;

                cancelButton.Text = "Cancel";
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Location = new Point(322, 96);
                cancelButton.Size = new Size(88, 32);
                cancelButton.BackColor = Color.FromArgb(55, 55, 58);
                cancelButton.ForeColor = Color.White;
                cancelButton.FlatStyle = FlatStyle.Flat;
                cancelButton.FlatAppearance.BorderColor = Color.FromArgb(78, 78, 82);

                promptForm.Controls.Add(label);
                promptForm.Controls.Add(textBox);
                promptForm.Controls.Add(okButton);
                promptForm.Controls.Add(cancelButton);
                // Enter triggers OK and Esc triggers Cancel. Each button's DialogResult closes the
                // modal dialog with that result.
                promptForm.AcceptButton = okButton;
                promptForm.CancelButton = cancelButton;

                // The text box is read before the using blocks dispose it.
                return promptForm.ShowDialog() == DialogResult.OK ? textBox.Text : string.Empty;
            }
        }

        /// <summary>
        /// Starts whatever session is currently selected in the list.
        /// </summary>
        private void ButtonStartSession_Click(object sender, EventArgs e)
        {
            StartSelectedSession();
        }

        /// <summary>
        /// Launches the selected session unless a launch is already running. If no session file is
        /// chosen, it tells the user instead.
        /// </summary>
        private void StartSelectedSession()
        {
            // Start Session with the selected session if available
            if (!string.IsNullOrEmpty(SelectedSessionFile))
            {
                // A double-click can reach this more than once, through both MouseUp and
                // DoubleClick. The flag keeps it to one launch.
                if (sessionLaunchInProgress)
                {
                    return;
                }

                // The caption is shown and the form repainted before the blocking load, so the
                // user sees which session is loading.
                sessionLaunchInProgress = true;
                labelLoad.Visible = true;
                labelLoad.Text = "Loading " + SelectedSessionName + "...";
                this.Refresh();
                LoadAndLaunchSession(SelectedSessionFile);
                // A null NextForm means loading failed or produced no session. The flag and
                // caption are reset so the user can try again.
                if (NextForm == null)
                {
                    sessionLaunchInProgress = false;
                    labelLoad.Visible = false;
                }
            }
            else
            {
                QUARILIXMessageDialog.Show("Please select a session first.", "No Session Selected", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
        }

        /// <summary>
        /// Treats a left-button release with a click count of 2 or more as a double-click on a row
        /// or its format label, and starts that session.
        /// </summary>
        private void SessionFileButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks >= 2)
            {
                StartSessionFromSessionRow(sender);
            }
        }

        /// <summary>
        /// The DoubleClick route for the same action, in case the control raises it.
        /// </summary>
        private void SessionFileButton_DoubleClick(object sender, EventArgs e)
        {
            StartSessionFromSessionRow(sender);
        }

        /// <summary>
        /// Makes sure the double-clicked row is the selected one, then starts the selected session.
        /// </summary>
        private void StartSessionFromSessionRow(object sender)
        {
            // The sender is either a row or its format label, whose parent is the row.
            var button = sender as SelectLayoutButton
                ?? (sender as Control)?.Parent as SelectLayoutButton;

            // The row is selected first only if it is not already the current selection, so
            // repeated clicks do not redo the highlight and details.
            if (button != null && !string.Equals(SelectedSessionFile, button.FullFilename, StringComparison.OrdinalIgnoreCase))
            {
                SessionFileButton_Click(button, EventArgs.Empty);
            }

            StartSelectedSession();
        }

        /// <summary>
        /// Loads the file and launches it, using the file name without extension as the session
        /// name. A load failure has already been reported and stops here.
        /// </summary>
        private void LoadAndLaunchSession(string filePath)
        {
            SessionData sessionData = LoadSession(filePath);
            if (sessionData != null)
            {
                LaunchSession(sessionData, Path.GetFileNameWithoutExtension(filePath));
            }
        }

        /// <summary>
        /// Returns the parsed session, or null after showing the load error.
        /// </summary>
        private SessionData LoadSession(string filePath)
        {
            try
            {
                return SessionData.LoadFromFile(filePath);
            }
            catch (Exception ex)
            {
                QUARILIXMessageDialog.Show($"Error loading session: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                return null;
            }
        }

        // Create new Session(Sessions/SavedSessions)
        private void ButtonCreateNew_Click(object sender, EventArgs e)
        {
            // Creates the session asset folder tree and a .tvg file for the new session, then
            // launches it at once without going through the session list.
            string sessionsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions");
            string savedSessionsDirectory = Path.Combine(sessionsDirectory, "SavedSessions");

            // Both roots are created up front, so the later folder and file writes have a place to
            // go.
            Directory.CreateDirectory(sessionsDirectory);
            Directory.CreateDirectory(savedSessionsDirectory);

            // The raw text box value is checked for blank here and then passed through
            // NormalizeSessionName.
            string sessionName = textBoxSessionName.Text;

            if (string.IsNullOrWhiteSpace(sessionName))
            {
                QUARILIXMessageDialog.Show("Please enter a session name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            // From here on the trimmed name is used for both the folder and the .tvg file.
            sessionName = NormalizeSessionName(sessionName, out string validationMessage);
            if (!string.IsNullOrWhiteSpace(validationMessage))
            {
                QUARILIXMessageDialog.Show(validationMessage, "Invalid Session Name", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            string sessionDirectory = Path.Combine(sessionsDirectory, $"{sessionName}");

            // Only the asset folder is checked for an existing session, not the .tvg file.
            if (Directory.Exists(sessionDirectory))
            {
                QUARILIXMessageDialog.Show("A session with this name already exists.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            // The five plain subfolders are created next, then Animated Logos with its Clock and
            // Regular subfolders.
            Directory.CreateDirectory(sessionDirectory);

            // Create subfolders within the session directory
            string[] subDirectories = { "Bars", "Bugs All", "Logos", "QR Code", "Text Files" };
            string animatedLogosDirectory = Path.Combine(sessionDirectory, "Animated Logos");

            foreach (string subDirectory in subDirectories)
            {
                Directory.CreateDirectory(Path.Combine(sessionDirectory, subDirectory));
            }

            // Create nested subdirectories within "Animated Logos"
            Directory.CreateDirectory(animatedLogosDirectory);
            Directory.CreateDirectory(Path.Combine(animatedLogosDirectory, "Clock"));
            Directory.CreateDirectory(Path.Combine(animatedLogosDirectory, "Regular"));

            // Create a new session data instance
            SessionData newSessionData = CreateNewSessionData();

            // Save .tvg file in SavedSessions
            string sessionFilePath = Path.Combine(savedSessionsDirectory, sessionName + ".tvg");

            // The new file holds only the chosen format; everything else is left at the defaults
            // SessionData gives a new instance.
            SaveSessionData(sessionFilePath, newSessionData);

            // Load the new session and launch the program
            LoadAndLaunchSession(sessionFilePath);
        }

        /// <summary>
        /// Writes the session as JSON with Json.NET's default settings, replacing any file already
        /// at that path.
        /// </summary>
        private void SaveSessionData(string filePath, SessionData sessionData)
        {
            // Serialize session data and save as .tvg file
            string json = JsonConvert.SerializeObject(sessionData);
            File.WriteAllText(filePath, json);
        }

        /// <summary>
        /// Picks the format from the radio buttons, checking 4:3 first and then 9:16; otherwise
        /// 16:9, which the designer checks by default.
        /// </summary>
        private SessionData CreateNewSessionData()
        {
            // Create and return a new session data template in the format chosen on the panel
            return new SessionData { SessionFormat = radioFormat4x3.Checked ? "4:3" : radioFormat9x16.Checked ? "9:16" : "16:9" };
        }


        /// <summary>
        /// Shows the Create Session panel and highlights the sender. The sender must be a Button,
        /// because it is cast directly.
        /// </summary>
        private void ButtonGetNewSession_Click(object sender, EventArgs e)
        {
            SetActivePanel(panelNewSession);
            HighlightMenuButton((Button)sender);
        }

        /// <summary>
        /// Shows the Open Session panel. The session list is rebuilt from disk every time, so files
        /// added or removed elsewhere appear.
        /// </summary>
        private void ButtonGetOpenSession_Click(object sender, EventArgs e)
        {
            // Rebuilding clears the old rows but does not reset SelectedSessionFile, so the
            // previous selection's state stays until a row is clicked.
            BuildSelectLayoutForm(); // Refresh the layout list
            SetActivePanel(panelOpenSession);
            HighlightMenuButton((Button)sender);
        }

        /// <summary>
        /// Shows the admin panel and highlights the sender, using the same pattern as the other
        /// menu handlers.
        /// </summary>
        private void ButtonAdmin_Click(object sender, EventArgs e)
        {
            SetActivePanel(panelAdmin);
            HighlightMenuButton((Button)sender);
        }

        /// <summary>
        /// Shows the Configuration panel built in InitializeLauncherUtilityPanels.
        /// </summary>
        private void ButtonConfig_Click(object sender, EventArgs e)
        {
            SetActivePanel(panelConfigView);
            HighlightMenuButton((Button)sender);
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            SetActivePanel(panelHelpView);
            HighlightMenuButton((Button)sender);
        }

        /// <summary>
        /// Shows the License panel as it was last built or refreshed.
        /// </summary>
        private void ButtonLicense_Click(object sender, EventArgs e)
        {
            SetActivePanel(panelLicenseView);
            HighlightMenuButton((Button)sender);
        }

        /// <summary>
        /// Ends the whole application, not just this form.
        /// </summary>
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opens the SavedSessions folder in the shell if it exists; unlike OpenPath, it does not
        /// create the folder.
        /// </summary>
        private void ButtonManageSessions_Click(object sender, EventArgs e)
        {
            string sessionsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions");
            if (Directory.Exists(sessionsDirectory))
            {
                // Open the directory in File Explorer
                Process.Start(new ProcessStartInfo()
                {
                    FileName = sessionsDirectory,
                    UseShellExecute = true
                });
            }
            else
            {
                QUARILIXMessageDialog.Show("The Sessions directory does not exist.", "Directory Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
        }

        /// <summary>
        /// Looks for *.log files directly in the application folder. If any are found, it opens the
        /// folder and reports that on the admin card; otherwise it only shows an information
        /// message.
        /// </summary>
        private void ButtonReadLogs_Click(object sender, EventArgs e)
        {
            string applicationFolder = AppDomain.CurrentDomain.BaseDirectory;
            string[] logs = Array.Empty<string>();

            try
            {
                // A folder listing error is swallowed and treated as no logs found.
                logs = Directory.GetFiles(applicationFolder, "*.log", SearchOption.TopDirectoryOnly);
            }
            catch
            {
            }

            if (logs.Length > 0)
            {
                OpenPath(applicationFolder, "Application Folder");
                ShowAdminStatus("Logs Found", "Opened the application folder. Log files are present there, alongside the executable.");
            }
            else
            {
                ShowAdminStatus("Information", "No standalone launcher log files were found in the application folder.\r\n\r\nRuntime logging is currently handled by the Dashboard-style production interface.");
            }
        }
        /// <summary>
        /// Shows only the given panel and hides every other content panel. Passing a panel not in
        /// this list, or null, hides them all.
        /// </summary>
        private void SetActivePanel(Panel panelToShow)
        {
            panelNewSession.Visible = (panelNewSession == panelToShow);
            panelOpenSession.Visible = (panelOpenSession == panelToShow);
            panelAdmin.Visible = (panelAdmin == panelToShow);
            // The code-built panels are null-checked because they are created after
            // InitializeComponent.
            if (panelConfigView != null) panelConfigView.Visible = (panelConfigView == panelToShow);
            if (panelHelpView != null) panelHelpView.Visible = (panelHelpView == panelToShow);
            if (panelLicenseView != null) panelLicenseView.Visible = (panelLicenseView == panelToShow);
        }

        /// <summary>
        /// Resets every Button directly in the menu panel to white regular text on a transparent
        /// background, then marks the active one with brand blue and bold black text.
        /// </summary>
        private void HighlightMenuButton(Button activeButton)
        {
            // Reset all button colors
            foreach (Control control in splitContainer1.Panel1.Controls)
            {
                // This includes the code-built License button, since it was added to the same
                // panel.
                if (control is Button btn && btn != activeButton)
                {
                    btn.BackColor = Color.Transparent;
                    btn.ForeColor = Color.White; // Reset text color
                    btn.Font = new Font("Segoe UI", 12F, FontStyle.Regular); // Reset font
                }
            }

            // Highlight the active button
            if (activeButton != null)
            {
                // A null activeButton leaves every menu entry unhighlighted.
                activeButton.BackColor = QUARILIXTheme.BrandBlue;
                activeButton.ForeColor = Color.Black;
                activeButton.Font = new Font("Segoe UI", 12F, FontStyle.Bold); // Bold font for the active button
            }
        }



        /// <summary>
        /// Adds a SESSION NAME / FORMAT column header above the session list. Its 60 px FORMAT
        /// column lines up with each row's format label.
        /// </summary>
        private void CreateSessionListHeader()
        {
            // Header Panel
            Panel headerPanel = new Panel();
            // The name is set so code can find the header later; it is not added to
            // panelSessionList, so BuildSelectLayoutForm never removes it.
            headerPanel.Name = "panelSessionListHeader";
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Height = 35;
            headerPanel.BackColor = Color.FromArgb(45, 45, 45);

            // Session Name Label
            Label lblName = new Label();
            lblName.Text = "SESSION NAME";
            lblName.AutoSize = true;
            lblName.ForeColor = Color.Gray;
            lblName.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblName.Location = new Point(10, 8);
            headerPanel.Controls.Add(lblName);

            // Format Label
            Label lblFormat = new Label();
            lblFormat.Text = "FORMAT";
            lblFormat.AutoSize = false;
            lblFormat.Size = new Size(60, 35);
            lblFormat.Dock = DockStyle.Right;
            lblFormat.TextAlign = ContentAlignment.MiddleCenter;
            lblFormat.ForeColor = Color.Gray;
            lblFormat.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            headerPanel.Controls.Add(lblFormat);

            // Bottom Border
            Panel border = new Panel();
            border.Dock = DockStyle.Bottom;
            border.Height = 1;
            border.BackColor = Color.FromArgb(60, 60, 60);
            headerPanel.Controls.Add(border);

            // Add Header to panelOpenSession (above list)
            panelOpenSession.Controls.Add(headerPanel);
            // WinForms docks in reverse z-order. Bringing the header and then the list to the
            // front makes the Top-docked header dock below the title bar, and leaves the
            // Fill-docked list the space remaining between the top and bottom panels.
            headerPanel.BringToFront(); // Ensure on top of other docked panels if any issues

            // Re-dock panelSessionList to Fill remaining space
            panelSessionList.BringToFront();
        }
    }
}
