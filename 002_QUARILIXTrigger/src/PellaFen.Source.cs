/*
 * Builds a Windows Forms tool that turns a fixed catalogue of application profiles and their
 * actions into trigger strings for macro keys. The constructor builds the catalogue, lays out the
 * controls, then loads the profiles. Choosing a profile fills the action list, and choosing an
 * action or editing host or port recomputes the details, web request URL and launch command. Test
 * sends the selected command through TriggerClient and reports the result in the status line, and
 * Export Guide writes every action of the current profile to a text file. No state is kept outside
 * the controls, so host, port and selection are read again on every use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace QUARILIX.Trigger
{
    /// <summary>
    /// Main window. Every handler reads its inputs straight from the controls, so the host box,
    /// port box and list selection are the only source of truth for URLs, launch commands and the
    /// exported guide.
    /// </summary>
    internal sealed class ProgrammerForm : Form
    {
        /// <summary>
        /// Built once in the constructor and never reassigned. Array order sets the combo order,
        /// and the first entry is the profile selected at startup.
        /// </summary>
        readonly QuarilixAppProfile[] _profiles;
        /// <summary>
        /// Holds the profile objects themselves rather than strings, so SelectedProfile can cast
        /// the selected item straight back to a profile.
        /// </summary>
        readonly ComboBox _profileCombo = new ComboBox();
        readonly TextBox _hostBox = new TextBox();
        /// <summary>
        /// BuildLayout limits this to 1–65535. Each profile change overwrites it with that
        /// profile's default port, so a manual port edit lasts only until the next profile switch.
        /// </summary>
        readonly NumericUpDown _portBox = new NumericUpDown();
        /// <summary>
        /// Each row's Tag carries its action object, and SelectedAction reads the action from there
        /// rather than from the row text.
        /// </summary>
        readonly ListView _actionList = new ListView();
        readonly TextBox _detailsBox = new TextBox();
        /// <summary>
        /// Read-only output, rewritten by UpdateSelectedActionDetails and cleared when no action is
        /// selected. CopySelectedUrl copies this text as shown instead of rebuilding it.
        /// </summary>
        readonly TextBox _urlBox = new TextBox();
        /// <summary>
        /// Same lifecycle as the URL box; CopyLaunchCommand copies its text verbatim.
        /// </summary>
        readonly TextBox _launchBox = new TextBox();
        readonly Button _testButton = new Button();
        readonly Button _copyUrlButton = new Button();
        readonly Button _copyLaunchButton = new Button();
        readonly Button _exportButton = new Button();
        readonly Label _statusLabel = new Label();

        /// <summary>
        /// The order of steps matters. LoadProfiles selects the first profile, which raises the
        /// combo's change event and runs ProfileChanged, so the profiles and every control and
        /// handler must already exist at that point.
        /// </summary>
        public ProgrammerForm()
        {
            // Must come before LoadProfiles, which iterates this array.
            _profiles = CreateProfiles();

            Text = "QUARILIX FIFINE Programmer";
            StartPosition = FormStartPosition.CenterScreen;
            MinimumSize = new Size(940, 620);
            Size = new Size(1040, 700);
            Font = new Font("Segoe UI", 9F);
            // The static palette fields are initialised before this constructor runs, so they are
            // safe to use here and in BuildLayout.
            BackColor = QuarilixDark;
            ForeColor = QuarilixText;

            BuildLayout();
            LoadProfiles();
        }

        /// <summary>
        /// Lays out four stacked rows: a 96-pixel header with absolutely positioned inputs, a
        /// stretching middle row split 48/52 between the action list and the detail panel, a
        /// 120-pixel help footer, and a 36-pixel status line. Change handlers are attached as each
        /// control is created, so any value set later in code raises them.
        /// </summary>
        void BuildLayout()
        {
            var root = new TableLayoutPanel();
            root.Dock = DockStyle.Fill;
            root.ColumnCount = 1;
            root.RowCount = 4;
            root.BackColor = QuarilixDark;
            root.Padding = new Padding(18);
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 96F));
            root.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 120F));
            root.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            Controls.Add(root);

            var header = new Panel();
            header.Dock = DockStyle.Fill;
            header.BackColor = QuarilixDark;
            root.Controls.Add(header, 0, 0);

            var title = new Label();
            title.Text = "QUARILIX Automation Programmer";
            title.Font = new Font("Segoe UI Semibold", 18F, FontStyle.Bold);
            title.AutoSize = true;
            title.Location = new Point(0, 4);
            title.ForeColor = QuarilixText;
            header.Controls.Add(title);

            var subtitle = new Label();
            subtitle.Text = "Build controller-ready FIFINE, Elgato, and Stream Deck commands for QUARILIX applications.";
            subtitle.AutoSize = true;
            subtitle.ForeColor = QuarilixMuted;
            subtitle.Location = new Point(2, 42);
            header.Controls.Add(subtitle);

            var profTestLabel = MakeLabel("Application", 0, 70);
            header.Controls.Add(profTestLabel);

            _profileCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _profileCombo.Location = new Point(82, 66);
            _profileCombo.Width = 230;
            StyleField(_profileCombo);
            // Fires when LoadProfiles sets the first index, and again on every user choice.
            _profileCombo.SelectedIndexChanged += delegate { ProfileChanged(); };
            header.Controls.Add(_profileCombo);

            var hostLabel = MakeLabel("Host", 330, 70);
            header.Controls.Add(hostLabel);

            _hostBox.Text = "127.0.0.1";
            _hostBox.Location = new Point(372, 66);
            _hostBox.Width = 150;
            StyleField(_hostBox);
            _hostBox.TextChanged += delegate { UpdateSelectedActionDetails(); };
            header.Controls.Add(_hostBox);

            var portLabel = MakeLabel("Port", 540, 70);
            header.Controls.Add(portLabel);

            _portBox.Minimum = 1;
            _portBox.Maximum = 65535;
            // This value is overwritten as soon as the first profile loads with that profile's
            // default port, which is also 3683 for the first profile in the catalogue.
            _portBox.Value = 3683;
            _portBox.Location = new Point(580, 66);
            _portBox.Width = 80;
            StyleField(_portBox);
            _portBox.ValueChanged += delegate { UpdateSelectedActionDetails(); };
            header.Controls.Add(_portBox);

            var table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.RowCount = 1;
            table.BackColor = QuarilixDark;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52F));
            root.Controls.Add(table, 0, 1);

            _actionList.Dock = DockStyle.Fill;
            _actionList.FullRowSelect = true;
            // Keeps the selected row highlighted while focus moves to the buttons. MultiSelect
            // false guarantees at most one selected item, which SelectedAction relies on.
            _actionList.HideSelection = false;
            _actionList.MultiSelect = false;
            _actionList.View = View.Details;
            // The column order must match the order in which ProfileChanged adds sub-items: name,
            // then command, then category.
            _actionList.Columns.Add("Action", 160);
            _actionList.Columns.Add("Command", 130);
            _actionList.Columns.Add("Category", 120);
            _actionList.BackColor = QuarilixPanel;
            _actionList.ForeColor = QuarilixText;
            _actionList.BorderStyle = BorderStyle.FixedSingle;
            _actionList.SelectedIndexChanged += delegate { UpdateSelectedActionDetails(); };
            table.Controls.Add(_actionList, 0, 0);

            var right = new Panel();
            right.Dock = DockStyle.Fill;
            right.Padding = new Padding(12, 0, 0, 0);
            right.BackColor = QuarilixDark;
            table.Controls.Add(right, 1, 0);

            // The labels and boxes below are placed at fixed y positions that assume this
            // 120-pixel height. Making it taller would overlap them unless they are moved too.
            _detailsBox.Dock = DockStyle.Top;
            _detailsBox.Height = 120;
            _detailsBox.Multiline = true;
            _detailsBox.ReadOnly = true;
            _detailsBox.ScrollBars = ScrollBars.Vertical;
            StyleField(_detailsBox);
            right.Controls.Add(_detailsBox);

            var urlLabel = MakeLabel("Web request URL", 0, 140);
            right.Controls.Add(urlLabel);

            _urlBox.Location = new Point(0, 164);
            _urlBox.Width = 500;
            // The box is anchored left and right, so it widens with the panel beyond its initial
            // 500 pixels.
            _urlBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _urlBox.ReadOnly = true;
            StyleField(_urlBox);
            right.Controls.Add(_urlBox);

            var launchLabel = MakeLabel("Launch app command", 0, 204);
            right.Controls.Add(launchLabel);

            _launchBox.Location = new Point(0, 228);
            _launchBox.Width = 500;
            _launchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _launchBox.ReadOnly = true;
            StyleField(_launchBox);
            right.Controls.Add(_launchBox);

            var buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 92;
            buttons.FlowDirection = FlowDirection.LeftToRight;
            buttons.Padding = new Padding(0, 16, 0, 0);
            buttons.BackColor = QuarilixDark;
            right.Controls.Add(buttons);

            // Each button's click calls a parameterless method that reads the current selection
            // itself, so no state is captured when the button is wired.
            ConfigureButton(_testButton, "Test", 96, delegate { TestSelectedAction(); });
            ConfigureButton(_copyUrlButton, "Copy URL", 116, delegate { CopySelectedUrl(); });
            ConfigureButton(_copyLaunchButton, "Copy Launch", 130, delegate { CopyLaunchCommand(); });
            ConfigureButton(_exportButton, "Export Guide", 130, delegate { ExportGuide(); });
            buttons.Controls.Add(_testButton);
            buttons.Controls.Add(_copyUrlButton);
            buttons.Controls.Add(_copyLaunchButton);
            buttons.Controls.Add(_exportButton);

            var footer = new TextBox();
            footer.Dock = DockStyle.Fill;
            footer.Multiline = true;
            footer.ReadOnly = true;
            footer.Text = "FIFINE Smile setup: use Web Request/API Request with the URL, or use Launch App and paste the launch command. The commands shown here match the Playout Macro Automation Dashboard defaults. For Playout on another computer, change Host to the Playout PC IP address shown in the QUARILIX dashboard.";
            footer.BackColor = QuarilixPanel;
            footer.ForeColor = QuarilixMuted;
            footer.BorderStyle = BorderStyle.FixedSingle;
            root.Controls.Add(footer, 0, 2);

            _statusLabel.Dock = DockStyle.Fill;
            _statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            _statusLabel.ForeColor = QuarilixBlue;
            root.Controls.Add(_statusLabel, 0, 3);
        }

        /// <summary>
        /// Creates an auto-sized muted label at an absolute position inside the header or detail
        /// panel.
        /// </summary>
        static Label MakeLabel(string text, int x, int y)
        {
            return new Label
            {
                Text = text,
                AutoSize = true,
                Location = new Point(x, y),
                ForeColor = QuarilixMuted
            };
        }

        /// <summary>
        /// Highlight colours are chosen by comparing the caption with "Test". Renaming that
        /// button's caption would drop its blue styling even though the handler stays attached.
        /// </summary>
        static void ConfigureButton(Button button, string text, int width, Action click)
        {
            button.Text = text;
            button.Width = width;
            button.Height = 34;
            button.Margin = new Padding(0, 0, 8, 8);
            button.FlatStyle = FlatStyle.Flat;
            // Other buttons get a fixed grey fill that is not one of the palette fields.
            button.BackColor = text == "Test" ? QuarilixBlue : Color.FromArgb(42, 42, 44);
            button.ForeColor = text == "Test" ? Color.Black : QuarilixText;
            button.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            button.FlatAppearance.BorderColor = text == "Test" ? QuarilixBlue : QuarilixBorder;
            button.FlatAppearance.BorderSize = 1;
            button.UseVisualStyleBackColor = false;
            button.Click += delegate { click(); };
        }

        /// <summary>
        /// Applies the input colours and font to any control. Control itself has no BorderStyle, so
        /// the border is set separately for TextBox and NumericUpDown, and other types such as the
        /// ComboBox get only colours and font.
        /// </summary>
        static void StyleField(Control control)
        {
            control.BackColor = QuarilixInput;
            control.ForeColor = QuarilixText;
            control.Font = new Font("Segoe UI", 9F);

            TextBox textBox = control as TextBox;
            if (textBox != null)
                textBox.BorderStyle = BorderStyle.FixedSingle;

            NumericUpDown numericBox = control as NumericUpDown;
            if (numericBox != null)
                numericBox.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Clears the combo before refilling it, so calling this twice does not duplicate entries.
        /// Setting SelectedIndex to 0 triggers ProfileChanged. With an empty profile array nothing
        /// is selected and the action list stays empty.
        /// </summary>
        void LoadProfiles()
        {
            _profileCombo.Items.Clear();
            foreach (QuarilixAppProfile profile in _profiles)
                _profileCombo.Items.Add(profile);
            if (_profileCombo.Items.Count > 0)
                _profileCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the action list for the chosen profile. Setting the port raises ValueChanged,
        /// and selecting the first row raises the list's change event, each of which refreshes the
        /// details. The final explicit refresh also covers a profile with no actions, where no
        /// selection event fires and the boxes must be cleared.
        /// </summary>
        void ProfileChanged()
        {
            QuarilixAppProfile profile = SelectedProfile;
            if (profile == null)
                return;

            // A default port outside the box's 1–65535 range would make NumericUpDown throw here.
            _portBox.Value = profile.DefaultPort;
            _actionList.Items.Clear();
            foreach (QuarilixAction action in profile.Actions)
            {
                var item = new ListViewItem(action.Name);
                item.SubItems.Add(action.Command);
                item.SubItems.Add(action.Category);
                item.Tag = action;
                _actionList.Items.Add(item);
            }

            if (_actionList.Items.Count > 0)
            {
                // Selecting row 0 by default means Test and the copy buttons work immediately
                // after a profile switch. Select moves keyboard focus to the list.
                _actionList.Items[0].Selected = true;
                _actionList.Select();
            }

            // The status line shows the profile description until the next test, copy or export
            // replaces it.
            _statusLabel.Text = profile.Description;
            UpdateSelectedActionDetails();
        }

        QuarilixAppProfile SelectedProfile
        {
            // The `as` cast yields null when nothing is selected, and each caller returns early in
            // that case.
            get { return _profileCombo.SelectedItem as QuarilixAppProfile; }
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it returns the only selected row's Tag,
        /// which ProfileChanged set to the action.
        /// </summary>
        QuarilixAction SelectedAction
        {
            get
            {
                if (_actionList.SelectedItems.Count == 0)
                    return null;
                return _actionList.SelectedItems[0].Tag as QuarilixAction;
            }
        }

        void UpdateSelectedActionDetails()
        {
            QuarilixAction action = SelectedAction;
            if (action == null)
            {
                _detailsBox.Text = "";
                _urlBox.Text = "";
                _launchBox.Text = "";
                return;
            }

            // This blank-host fallback is repeated in TestSelectedAction and BuildGuide, so all
            // three must agree for the test, the copied URL and the exported guide to target the
            // same host.
            string host = string.IsNullOrWhiteSpace(_hostBox.Text) ? "127.0.0.1" : _hostBox.Text.Trim();
            int port = (int)_portBox.Value;
            // The launch command points at this program's own executable path, so it passes the
            // command and port back to this same program as arguments.
            string exe = Application.ExecutablePath;

            _detailsBox.Text = string.Format("{0}\r\n\r\nCommand: {1}\r\nCategory: {2}\r\nNotes: {3}",
                action.Name, action.Command, action.Category, action.Notes);
            _urlBox.Text = TriggerClient.BuildUrl(host, port, action.Command);
            _launchBox.Text = string.Format("\"{0}\" {1} {2}", exe, action.Command, port);
        }

        /// <summary>
        /// Sends the selected command using the current host and port, not the copied text, so a
        /// test always uses what the boxes hold now. With no action selected it does nothing and
        /// leaves the status line as it was.
        /// </summary>
        void TestSelectedAction()
        {
            QuarilixAction action = SelectedAction;
            if (action == null)
                return;

            string host = string.IsNullOrWhiteSpace(_hostBox.Text) ? "127.0.0.1" : _hostBox.Text.Trim();
            TriggerResult result = TriggerClient.Send(action.Command, host, (int)_portBox.Value, false);
            // An empty response on success is shown as "OK". A failure shows the attempted URL
            // with the error text from the result.
            if (result.Success)
                _statusLabel.Text = string.Format("Sent {0}. Response: {1}", result.Url, string.IsNullOrEmpty(result.Response) ? "OK" : result.Response);
            else
                _statusLabel.Text = string.Format("Could not reach {0}. {1}", result.Url, result.Error);
        }

        void CopySelectedUrl()
        {
            // Copying is skipped when the box is empty, which happens exactly when no action is
            // selected. This avoids writing an empty string to the clipboard.
            if (!string.IsNullOrEmpty(_urlBox.Text))
            {
                Clipboard.SetText(_urlBox.Text);
                _statusLabel.Text = "Copied web request URL.";
            }
        }

        void CopyLaunchCommand()
        {
            if (!string.IsNullOrEmpty(_launchBox.Text))
            {
                Clipboard.SetText(_launchBox.Text);
                _statusLabel.Text = "Copied launch app command.";
            }
        }

        /// <summary>
        /// With no profile selected it returns before opening a dialog. Cancelling the dialog
        /// leaves the status line unchanged. The guide is built from the current host and port
        /// boxes, so an edited port appears in the file instead of the profile default.
        /// </summary>
        void ExportGuide()
        {
            QuarilixAppProfile profile = SelectedProfile;
            if (profile == null)
                return;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Export FIFINE setup guide";
            dialog.Filter = "Text file (*.txt)|*.txt";
            // Invalid characters and spaces in the profile name become underscores. For example,
            // "QUARILIX Playout" gives QUARILIX_FIFINE_QUARILIX_Playout_Setup.txt.
            dialog.FileName = "QUARILIX_FIFINE_" + SanitizeFileName(profile.Name) + "_Setup.txt";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            // Overwrites any existing file at the chosen path, using UTF-8.
            File.WriteAllText(dialog.FileName, BuildGuide(profile), Encoding.UTF8);
            _statusLabel.Text = "Exported setup guide: " + dialog.FileName;
        }

        /// <summary>
        /// Writes two passes over the same actions. The first lists each action's URL, command and
        /// notes for the web request option. The second lists the launch line for the Launch App
        /// option, in the same format as the launch box. For action Play on port 3683, the second
        /// pass writes "  Launch:" followed by the quoted executable path and "play 3683".
        /// </summary>
        string BuildGuide(QuarilixAppProfile profile)
        {
            string host = string.IsNullOrWhiteSpace(_hostBox.Text) ? "127.0.0.1" : _hostBox.Text.Trim();
            int port = (int)_portBox.Value;
            string exe = Application.ExecutablePath;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("QUARILIX FIFINE PROGRAMMING GUIDE");
            sb.AppendLine("=============================");
            sb.AppendLine();
            sb.AppendLine("Application: " + profile.Name);
            sb.AppendLine("Host: " + host);
            sb.AppendLine("Port: " + port);
            sb.AppendLine();
            sb.AppendLine("FIFINE Smile option A: Web Request/API Request");
            sb.AppendLine("Paste the URL for each key.");
            sb.AppendLine();
            foreach (QuarilixAction action in profile.Actions)
            {
                sb.AppendLine(action.Name);
                sb.AppendLine("  URL: " + TriggerClient.BuildUrl(host, port, action.Command));
                sb.AppendLine("  Command: " + action.Command);
                sb.AppendLine("  Notes: " + action.Notes);
                sb.AppendLine();
            }
            sb.AppendLine("FIFINE Smile option B: Launch App");
            sb.AppendLine("Use the executable path and arguments below when a web-request plugin is not available.");
            sb.AppendLine();
            foreach (QuarilixAction action in profile.Actions)
            {
                sb.AppendLine(action.Name);
                sb.AppendLine("  Launch: \"" + exe + "\" " + action.Command + " " + port);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces each character the file system rejects, then each space, with an underscore.
        /// For example, "QUARILIX NDI" becomes "QUARILIX_NDI". A name made only of such characters
        /// keeps its length, and an empty name yields an empty string.
        /// </summary>
        static string SanitizeFileName(string value)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            foreach (char c in invalid)
                value = value.Replace(c, '_');
            return value.Replace(' ', '_');
        }

        /// <summary>
        /// Shared palette for the dark theme. QuarilixBlue marks the Test button and the status
        /// text.
        /// </summary>
        static readonly Color QuarilixBlue = Color.FromArgb(48, 159, 242);
        /// <summary>
        /// Dark backs the form, layout panels and header. Panel backs the action list and footer,
        /// Input backs the fields styled by StyleField, and Border outlines every button except
        /// Test.
        /// </summary>
        static readonly Color QuarilixDark = Color.FromArgb(18, 18, 18);
        static readonly Color QuarilixPanel = Color.FromArgb(33, 33, 35);
        static readonly Color QuarilixInput = Color.FromArgb(43, 43, 45);
        static readonly Color QuarilixBorder = Color.FromArgb(84, 84, 88);
        static readonly Color QuarilixText = Color.White;
        /// <summary>
        /// Muted is used for every label made by MakeLabel, the subtitle and the footer text.
        /// </summary>
        static readonly Color QuarilixMuted = Color.FromArgb(185, 190, 200);

        /// <summary>
        /// Returns the fixed catalogue shown in the combo, with default ports 3683 and 3684. Only
        /// each action's command string reaches the URL, the launch command and TriggerClient; the
        /// name, category and notes are for display and the guide. Action order here sets the list
        /// order, and the first action is selected after each profile switch. Both profiles end
        /// with a status action.
        /// </summary>
        static QuarilixAppProfile[] CreateProfiles()
        {
            return new QuarilixAppProfile[]
            {
                new QuarilixAppProfile("QUARILIX Playout", 3683,
                    "HTTP/TCP macro control for QUARILIX Playout.",
                    new QuarilixAction("Play", "play", "Transport", "Starts or resumes the current playlist item."),
                    new QuarilixAction("Pause", "pause", "Transport", "Pauses the current playlist item."),
                    new QuarilixAction("Stop", "stop", "Transport", "Stops playback and clears transport."),
                    new QuarilixAction("Next", "next", "Transport", "Jumps to the next scheduled item."),
                    new QuarilixAction("Previous", "prev", "Transport", "Jumps to the previous item."),
                    new QuarilixAction("Loop File", "loop_file", "Playback", "Sets loop mode to the current file."),
                    new QuarilixAction("Loop List", "loop_list", "Playback", "Sets loop mode to the active list."),
                    new QuarilixAction("Loop All", "loop_all", "Playback", "Sets loop mode to all items."),
                    new QuarilixAction("Toggle Loop", "toggle_loop", "Playback", "Cycles or toggles the active loop mode."),
                    new QuarilixAction("Shuffle", "shuffle", "Playback", "Toggles shuffle behavior."),
                    new QuarilixAction("Add Next", "add_next", "Playlist", "Adds the selected media as the next item."),
                    new QuarilixAction("Duplicate", "duplicate", "Playlist", "Duplicates the selected playlist item."),
                    new QuarilixAction("Remove", "remove", "Playlist", "Removes the selected playlist item."),
                    new QuarilixAction("Set In", "set_in", "Marks", "Marks the in point."),
                    new QuarilixAction("Set Out", "set_out", "Marks", "Marks the out point."),
                    new QuarilixAction("Mute NDI", "mute_ndi", "Audio", "Mutes NDI/program audio."),
                    new QuarilixAction("Unmute NDI", "unmute_ndi", "Audio", "Unmutes NDI/program audio."),
                    new QuarilixAction("Mute Local Monitor", "mute_monitor", "Audio", "Mutes the local monitor output."),
                    new QuarilixAction("Unmute Local Monitor", "unmute_monitor", "Audio", "Unmutes the local monitor output."),
                    new QuarilixAction("Toggle Audio", "toggle_audio", "Audio", "Toggles the all-audio mute state."),
                    new QuarilixAction("Status", "status", "Status", "Returns the current Playout status without triggering an action.")
                ),
                new QuarilixAppProfile("QUARILIX NDI", 3684,
                    "HTTP function-key control for QUARILIX NDI graphics.",
                    new QuarilixAction("ESC / Reset", "esc", "Function Keys", "Runs the same reset action as the ESC button."),
                    new QuarilixAction("F1", "f1", "Function Keys", "Triggers QUARILIX NDI F1."),
                    new QuarilixAction("F2", "f2", "Function Keys", "Triggers QUARILIX NDI F2."),
                    new QuarilixAction("F3", "f3", "Function Keys", "Triggers QUARILIX NDI F3."),
                    new QuarilixAction("F4", "f4", "Function Keys", "Triggers QUARILIX NDI F4."),
                    new QuarilixAction("F5", "f5", "Function Keys", "Triggers QUARILIX NDI F5."),
                    new QuarilixAction("F6", "f6", "Function Keys", "Triggers QUARILIX NDI F6."),
                    new QuarilixAction("F7", "f7", "Function Keys", "Triggers QUARILIX NDI F7."),
                    new QuarilixAction("F8", "f8", "Function Keys", "Triggers QUARILIX NDI F8."),
                    new QuarilixAction("F9 / Main", "f9", "Function Keys", "Triggers QUARILIX NDI F9 / main item."),
                    new QuarilixAction("F10 / Add Item", "f10", "Function Keys", "Triggers QUARILIX NDI F10."),
                    new QuarilixAction("F11 / Bottom Message", "f11", "Function Keys", "Triggers QUARILIX NDI F11."),
                    new QuarilixAction("F12 / Top Item", "f12", "Function Keys", "Triggers QUARILIX NDI F12."),
                    new QuarilixAction("NDI Live On", "ndi_live_on", "NDI Output", "Turns QUARILIX NDI live output on."),
                    new QuarilixAction("NDI Live Off", "ndi_live_off", "NDI Output", "Turns QUARILIX NDI live output off."),
                    new QuarilixAction("NDI Live Toggle", "ndi_live_toggle", "NDI Output", "Toggles QUARILIX NDI live output."),
                    new QuarilixAction("Main Item", "main_item", "Named F Keys", "Alias for QUARILIX NDI F9."),
                    new QuarilixAction("Add Item", "add_item", "Named F Keys", "Alias for QUARILIX NDI F10."),
                    new QuarilixAction("Bottom Message", "bottom_message", "Named F Keys", "Alias for QUARILIX NDI F11."),
                    new QuarilixAction("Top Item", "top_item", "Named F Keys", "Alias for QUARILIX NDI F12."),
                    new QuarilixAction("Stop Clocks", "stop_clocks", "Clock Control", "Stops the main QUARILIX NDI clock."),
                    new QuarilixAction("CTRL+F4", "ctrl_f4", "Function Keys", "Triggers QUARILIX NDI CTRL+F4."),
                    new QuarilixAction("CTRL+F5", "ctrl_f5", "Function Keys", "Triggers QUARILIX NDI CTRL+F5."),
                    new QuarilixAction("CTRL+F6", "ctrl_f6", "Function Keys", "Triggers QUARILIX NDI CTRL+F6."),
                    new QuarilixAction("CTRL+F7", "ctrl_f7", "Function Keys", "Triggers QUARILIX NDI CTRL+F7."),
                    new QuarilixAction("CTRL+F8", "ctrl_f8", "Function Keys", "Triggers QUARILIX NDI CTRL+F8."),
                    new QuarilixAction("CTRL+F9", "ctrl_f9", "Function Keys", "Triggers QUARILIX NDI CTRL+F9."),
                    new QuarilixAction("CTRL+F10", "ctrl_f10", "Function Keys", "Triggers QUARILIX NDI CTRL+F10."),
                    new QuarilixAction("CTRL+F11", "ctrl_f11", "Function Keys", "Triggers QUARILIX NDI CTRL+F11."),
                    new QuarilixAction("CTRL+F12", "ctrl_f12", "Function Keys", "Triggers QUARILIX NDI CTRL+F12."),
                    new QuarilixAction("Status", "status", "Status", "Returns the current QUARILIX NDI automation status.")
                )
            };
        }
    }
}
