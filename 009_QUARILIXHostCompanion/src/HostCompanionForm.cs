/*
 * Runs a borderless WinForms control window whose list selections, countdown and position settings
 * are written straight into one NDIHostClocks instance, while the current clock label and
 * remaining time are also sent as UDP text to a configurable IPv4 endpoint. A one-second timer
 * drives the countdown, a half-second timer polls receiver status text, and a ten-millisecond
 * timer animates the network panel width. Control values are the only source of saved state: most
 * edits write them to a JSON file beside the executable, and startup reads that file, or an older
 * text file, then re-applies the three UDP settings so the restored text takes effect.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WelteVan;

namespace QUARILIX.HostCompanion
{
    /// <summary>
    /// Keeps no separate model: the controls hold the operator's choices, and the handlers below
    /// copy them into hostClocks and into the session file whenever they change.
    /// </summary>
    public class HostCompanionForm : Form
    {
        /// <summary>
        /// Receives every on-air value set in this form: messages, positions, clock values, colours
        /// and the banner image. It is created in the constructor right after InitializeComponent,
        /// and its frame sending is stopped in OnFormClosing.
        /// </summary>
        private readonly NDIHostClocks hostClocks;
        /// <summary>
        /// True between StartSendingFrames and StopSendingFrames in btnToggleNDI_Click; the UDP
        /// apply methods only ask hostClocks to restart a receiver while this is set.
        /// </summary>
        private bool isNdiActive = false; 
        
        private Timer countdownTimer;
        private Timer networkClockStatusTimer;
        private Timer networkPanelSlideTimer;
        /// <summary>
        /// Seconds left on the host clock. It is set from the minute and second combo boxes,
        /// decremented once per countdownTimer tick, and also formatted for the outgoing UDP text.
        /// </summary>
        private int remainingSeconds = 0;
        /// <summary>
        /// State the window has actually settled in; it only changes when a slide finishes or a
        /// non-animated switch is made.
        /// </summary>
        private bool networkPanelExpanded = true;
        /// <summary>
        /// State the slide is heading towards. The toggle button's label and colour follow this
        /// value, so they flip as soon as the button is clicked.
        /// </summary>
        private bool networkPanelTargetExpanded = true;
        private const int DefaultClockUdpPort = 13134;
        private const int DefaultPlayoutUdpPort = 21102;
        private const int DefaultItemViewUdpPort = 21101;
        private const string DefaultItemViewIp = "127.0.0.1";
        private const string ItemViewDirectionText = "Outgoing to ItemView";
        /// <summary>
        /// The collapsed width equals panel1's left edge (499), so shrinking to it cuts the network
        /// panel off; the expanded width matches the designer ClientSize of 808.
        /// </summary>
        private const int NetworkPanelCollapsedWidth = 499;
        private const int NetworkPanelExpandedWidth = 808;
        /// <summary>
        /// Pixels per slide tick. The 309-pixel difference between the two widths takes ten ticks:
        /// nine full steps of 32 and a final step clamped to the target.
        /// </summary>
        private const int NetworkPanelSlideStep = 32;
        private IPEndPoint itemViewEndpoint;
        private readonly Named_Field_String itemViewFields = new Named_Field_String();
        /// <summary>
        /// Last UDP text handed to the socket, used to skip sending an identical payload; cleared
        /// whenever the endpoint is reconfigured so the next send always goes out.
        /// </summary>
        private string lastItemViewHostClockPayload = "";
        /// <summary>
        /// Read only as a fallback at startup. Every save writes only the JSON file, and a
        /// successful legacy load is converted to JSON straight away.
        /// </summary>
        private const string LegacySessionStateFileName = "host_companion_config.txt";
        private const string SessionStateJsonFileName = "host_companion_session.json";

        /// <summary>
        /// Title-bar drag state; the start point is in the coordinates of the control that was
        /// pressed.
        /// </summary>
        private bool isFormDragging = false;
        private Point formDragStartPoint = Point.Empty;

        /// <summary>
        /// Drag state for btnPos, which moves the message position rather than the window.
        /// startPoint is updated on every move so each move adds only its own delta.
        /// </summary>
        private bool isDragging = false;
        private Point startPoint = Point.Empty;
        /// <summary>
        /// Path of the banner image last loaded successfully, or empty; saved with the session so
        /// the image can be reloaded at startup.
        /// </summary>
        private string customBGPath = "";

        // UI Controls
        private System.ComponentModel.IContainer components = null;
        private Panel panelTitleBar;
        private Label labelTitle;
        private Button btnToggleNetworkPanel;
        private Button btnClose;
        private Panel panelPHM;
        private Label labelHMHeader;
        private ListBox ListMsgBoxHM;
        private Button btnAddHM;
        private Button btnRemoveHM;
        private Button btnToggleActiveHM;
        private Label labelHMSub;
        private Label labelHMDesc;
        private TextBox textBoxSendToHost;
        private Button btnClearInput;
        private Button btnPos;
        private Label labelX;
        private TextBox TextBoxHCX;
        private Label labelY;
        private TextBox TextBoxHCY;
        private Panel panelHM;
        private Label labelHCHeader;
        private ListBox ListMsgBox;
        private Label labelM;
        private ComboBox ComboBoxM;
        private Label labelS;
        private ComboBox ComboBoxS;
        private CheckBox checkBoxHCReset;
        private CheckBox checkBoxNetworkClocks;
        private Label labelClockUdp;
        private TextBox textBoxClockUdpPort;
        private Button btnApplyClockUdp;
        private Label labelClockUdpStatus;
        private Label labelPlayoutCountdown;
        private CheckBox checkBoxPlayoutCountdown;
        private TextBox textBoxPlayoutUdpPort;
        private Button btnApplyPlayoutUdp;
        private Label labelPlayoutUdpStatus;
        private Button btnToggleNDI;
        private Button btnKillClock;
        private Label labelBGBar;
        private PictureBox picHostMsgBG;
        private Button btnResetBG;
        private ContextMenuStrip contextMenuStripListBox;
        private ToolStripMenuItem addMessageToolStripMenuItem;
        private ToolStripMenuItem editSelectedToolStripMenuItem;
        private ToolStripMenuItem deleteSelectedToolStripMenuItem;
        private Button buttonAddHC;
        private Label labelINNDI;
        private Label labelPlayoutUDP;
        private Panel panel1;
        private Label label5;
        private Label labelOutItemView;
        private CheckBox checkBoxOutItemView;
        private Label labelItemViewIp;
        private TextBox textBoxItemViewIp;
        private TextBox textBoxItemViewUDP;
        private Button btnApplyItemViewOut;
        private Label labelItemViewUDP;
        private PictureBox pictureBox1;

        /// <summary>
        /// Builds the controls first, since every later step reads or writes them. It then sets
        /// defaults, timers and the collapsed layout, and loads the saved session last so its
        /// values override the defaults.
        /// </summary>
        public HostCompanionForm()
        {
            InitializeComponent();
            ApplyExecutableIcon();
            hostClocks = new NDIHostClocks();

            // Overrides the designer text of 20 so the text boxes match the initial message
            // position given to hostClocks below.
            TextBoxHCX.Text = "0";
            TextBoxHCY.Text = "890";

            // Sync initial state
            hostClocks.GetBlockX = NDIHostClocks.xres - 260;
            hostClocks.GetBlockY = 0;
            hostClocks.GetMsgX = 0;
            hostClocks.GetMsgY = 890;
            // Receivers are configured with the default ports and the designer's checked state;
            // LoadSessionState later re-applies the saved values.
            textBoxClockUdpPort.Text = DefaultClockUdpPort.ToString();
            hostClocks.ConfigureNetworkClockReceiver(checkBoxNetworkClocks.Checked, DefaultClockUdpPort);
            hostClocks.ConfigurePlayoutCountdownReceiver(checkBoxPlayoutCountdown.Checked, DefaultPlayoutUdpPort);
            textBoxItemViewIp.Text = DefaultItemViewIp;
            textBoxItemViewUDP.Text = DefaultItemViewUdpPort.ToString();
            // Calls ConfigureItemViewSender directly rather than ApplyItemViewUdpSettings, which
            // would also save and overwrite the session file with defaults before that file has
            // been read.
            ConfigureItemViewSender(showErrors: false);

            // Pre-populate lists
            PopulateDefaultLists();
            // Lists are filled before the combo boxes. If selecting the first clock preset raises
            // ListMsgBox_SelectedIndexChanged here, StartCountdown reads empty combo text,
            // computes zero seconds and returns without touching countdownTimer, which does not
            // exist yet.
            PopulateDropdowns();

            // Not started here; StartCountdown starts it once a non-zero time is set.
            countdownTimer = new Timer { Interval = 1000 };
            countdownTimer.Tick += CountdownTimer_Tick;

            // Runs for the form's whole life, refreshing the receiver and sender status labels
            // twice a second.
            networkClockStatusTimer = new Timer { Interval = 500 };
            networkClockStatusTimer.Tick += NetworkClockStatusTimer_Tick;
            networkClockStatusTimer.Start();

            // Started only by SetNetworkPanelExpanded with animate true; each tick moves the width
            // one step.
            networkPanelSlideTimer = new Timer { Interval = 10 };
            networkPanelSlideTimer.Tick += NetworkPanelSlideTimer_Tick;
            
            // Set starting size
            SetNetworkPanelExpanded(false, animate: false);
            // Lets the form see Ctrl+F5 before the focused child control does.
            KeyPreview = true;
            this.KeyDown += HostCompanionForm_KeyDown;

            LoadSessionState();
        }

        /// <summary>
        /// Replaces the designer icon with the icon associated with the running executable; any
        /// failure leaves the existing icon in place.
        /// </summary>
        private void ApplyExecutableIcon()
        {
            try
            {
                Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch
            {
                // Keep the designer/default icon if the executable icon cannot be loaded.
            }
        }

        /// <summary>
        /// Items are the decimal strings 0 to 59, so each item's index equals its value and
        /// StartCountdown can parse the combo text back to a number. The combo boxes are editable,
        /// so typed text outside the list is parsed too: 90 minutes gives 5400 seconds.
        /// </summary>
        private void PopulateDropdowns()
        {
            for (int i = 0; i < 60; i++)
            {
                ComboBoxM.Items.Add(i.ToString());
                ComboBoxS.Items.Add(i.ToString());
            }
            ComboBoxM.SelectedIndex = 5; // 5 Minutes
            ComboBoxS.SelectedIndex = 0; // 0 Seconds
        }
        /// <summary>
        /// The same eight strings are the fallbacks in ApplySessionState, used when the saved lists
        /// are empty, so the two places should stay in step.
        /// </summary>
        private void PopulateDefaultLists()
        {
            // Host messages
            ListMsgBoxHM.Items.Add("WELCOME TO THE SHOW!");
            ListMsgBoxHM.Items.Add("WE WILL BE RIGHT BACK");
            ListMsgBoxHM.Items.Add("THANKS FOR WATCHING!");
            ListMsgBoxHM.Items.Add("COMMERCIAL BREAK");

            // Clock presets
            ListMsgBox.Items.Add("SHOW CLOCK");
            ListMsgBox.Items.Add("SEGMENT CLOCK");
            ListMsgBox.Items.Add("INTERVIEW LIMIT");
            ListMsgBox.Items.Add("COUNTDOWN TO AIR");

            // Set Default Selections at startup
            if (ListMsgBoxHM.Items.Count > 0) ListMsgBoxHM.SelectedIndex = 0;
            // Selecting the first items goes through the SelectedIndexChanged handlers when those
            // events are raised, which set the bottom message and try to start a countdown.
            if (ListMsgBox.Items.Count > 0) ListMsgBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Both panelTitleBar and labelTitle are wired to these three handlers, so the press point
        /// is relative to whichever of them was clicked.
        /// </summary>
        private void PanelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isFormDragging = true;
                formDragStartPoint = e.Location;
            }
        }

        private void PanelTitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (isFormDragging)
            {
                // The control moves with the window, so the offset from the press point is exactly
                // how far to move. Example: pressed at (100, 10) with the cursor now at (105, 12),
                // the window moves by (5, 2) and the cursor is back at (100, 10) relative to the
                // control.
                Point p = new Point(e.X - formDragStartPoint.X, e.Y - formDragStartPoint.Y);
                Location = new Point(Location.X + p.X, Location.Y + p.Y);
            }
        }

        private void PanelTitleBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isFormDragging = false;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing runs OnFormClosing, which stops frame sending and saves the session.
            Close();
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.ForeColor = Color.White;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.ForeColor = Color.LightGray;
        }

        /// <summary>
        /// The form has no system border, so this draws a one-pixel frame. Width - 1 and Height - 1
        /// keep the right and bottom lines inside the drawable area.
        /// </summary>
        private void HostCompanionForm_Paint(object sender, PaintEventArgs e)
        {
            // Draw a thin border around the borderless form
            using (Pen borderPen = new Pen(Color.FromArgb(99, 140, 252), 1))
            {
                e.Graphics.DrawRectangle(borderPen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }

        private void btnToggleNetworkPanel_Click(object sender, EventArgs e)
        {
            SetNetworkPanelExpanded(!networkPanelExpanded, animate: true);
        }

        /// <summary>
        /// With animate false, the size, flags and panel visibility are set at once. With animate
        /// true, only the target is recorded and the slide timer does the rest, so toggling again
        /// mid-slide simply reverses from the current width. panel1 is made visible first so it
        /// shows while the window widens; its final visibility is set when the slide ends.
        /// </summary>
        private void SetNetworkPanelExpanded(bool expanded, bool animate)
        {
            networkPanelTargetExpanded = expanded;
            panel1.Visible = true;

            if (!animate)
            {
                ClientSize = new Size(
                    expanded ? NetworkPanelExpandedWidth : NetworkPanelCollapsedWidth,
                    ClientSize.Height);
                networkPanelExpanded = expanded;
                panel1.Visible = expanded;
                UpdateNetworkPanelLayout();
                return;
            }

            // Stopping before starting resets the timer if a slide is already running, so the next
            // tick comes a full interval later.
            networkPanelSlideTimer.Stop();
            networkPanelSlideTimer.Start();
        }

        /// <summary>
        /// Each tick moves the width 32 pixels towards the target and snaps onto it when the next
        /// step would reach or pass it. Example collapsing from 808: nine ticks give 520, and the
        /// tenth computes 488, which is at or below 499. The width becomes 499, the timer stops and
        /// panel1 is hidden.
        /// </summary>
        private void NetworkPanelSlideTimer_Tick(object sender, EventArgs e)
        {
            int targetWidth = networkPanelTargetExpanded
                ? NetworkPanelExpandedWidth
                : NetworkPanelCollapsedWidth;
            int direction = Math.Sign(targetWidth - ClientSize.Width);
            int nextWidth = ClientSize.Width + (direction * NetworkPanelSlideStep);

            // A direction of 0 means the width already equals the target, for instance when the
            // same state is requested twice.
            if (direction == 0 ||
                (direction > 0 && nextWidth >= targetWidth) ||
                (direction < 0 && nextWidth <= targetWidth))
            {
                nextWidth = targetWidth;
                networkPanelSlideTimer.Stop();
                networkPanelExpanded = networkPanelTargetExpanded;
                panel1.Visible = networkPanelExpanded;
            }

            ClientSize = new Size(nextWidth, ClientSize.Height);
            UpdateNetworkPanelLayout();
        }

        /// <summary>
        /// Re-positions the title-bar controls for the current width. Example collapsed at 499:
        /// btnClose.Left is 499 - 24 - 5 = 470 and the toggle sits at 470 - 52 - 6 = 412. At 808
        /// these give 779 and 721, the designer positions.
        /// </summary>
        private void UpdateNetworkPanelLayout()
        {
            panelTitleBar.Width = ClientSize.Width;
            btnClose.Left = ClientSize.Width - btnClose.Width - 5;
            btnToggleNetworkPanel.Left = btnClose.Left - btnToggleNetworkPanel.Width - 6;
            btnToggleNetworkPanel.Text = networkPanelTargetExpanded ? "NET <" : "NET >";
            btnToggleNetworkPanel.BackColor = networkPanelTargetExpanded
                ? Color.FromArgb(48, 159, 242)
                : Color.FromArgb(45, 45, 45);
            btnToggleNetworkPanel.ForeColor = networkPanelTargetExpanded ? Color.Black : Color.White;
            // Repaints so HostCompanionForm_Paint redraws the border at the new width.
            Invalidate();
        }

        /// <summary>
        /// One-second step of the countdown. The tick that reaches 0 still shows and sends 0:00;
        /// only the following tick, seeing 0, stops the timer, hides the clock block and sends an
        /// empty label and time. Example from 3: the ticks show 2, 1 and 0, and the fourth tick
        /// hides the block.
        /// </summary>
        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            if (remainingSeconds > 0)
            {
                remainingSeconds--;
                hostClocks.ClockTickHC = remainingSeconds;
                ApplyCountdownColors();
                SendHostClockToItemView();
            }
            else
            {
                countdownTimer.Stop();
                hostClocks.ClockTickHC = 0;
                
                // Automatically hide the UI block completely when timer limit hits 0 
                hostClocks.showClockDetailsHC = false;
                hostClocks.ToggleClockDetailsHC(0);
                SendHostClockToItemView(clear: true);

                // Auto-Reset behavior: If ON, re-initialize the countdown block for the next cycle
                if (checkBoxHCReset.Checked)
                {
                    // ResetCountdown reloads the combo time and shows the block again but leaves
                    // the timer stopped, so the next cycle begins only when StartCountdown runs
                    // from a preset click or Ctrl+F5.
                    ResetCountdown();
                }
            }
        }

        /// <summary>
        /// Colour bands by remaining time: 15 s or less gives a red background with white text; 16
        /// to 30 gives orange, 31 to 60 yellow, and above 60 white, each with black text. Example:
        /// 30 is orange and 31 is yellow.
        /// </summary>
        private void ApplyCountdownColors()
        {
            if (remainingSeconds <= 15)
            {
                hostClocks.Background_colorHC = Color.Red;
                hostClocks.Text_colorHC = Color.White;
            }
            else if (remainingSeconds <= 30)
            {
                hostClocks.Background_colorHC = Color.Orange;
                hostClocks.Text_colorHC = Color.Black;
            }
            else if (remainingSeconds <= 60)
            {
                hostClocks.Background_colorHC = Color.Yellow;
                hostClocks.Text_colorHC = Color.Black;
            }
            else
            {
                hostClocks.Background_colorHC = Color.White;
                hostClocks.Text_colorHC = Color.Black;
            }
        }

        /// <summary>
        /// Unparseable combo text counts as 0; for example, 5 minutes and 30 seconds give 330. A
        /// total of 0 changes nothing, so a countdown already running keeps going. Otherwise the
        /// block is shown, coloured and sent over UDP, and the timer is started.
        /// </summary>
        private void StartCountdown()
        {
            int minutes = int.TryParse(ComboBoxM.Text, out int m) ? m : 0;
            int seconds = int.TryParse(ComboBoxS.Text, out int s) ? s : 0;

            remainingSeconds = (minutes * 60) + seconds;

            if (remainingSeconds > 0)
            {
                hostClocks.ClockTickHC = remainingSeconds;
                hostClocks.showClockDetailsHC = true;
                hostClocks.ToggleClockDetailsHC(1);
                ApplyCountdownColors();
                SendHostClockToItemView();
                countdownTimer.Start();
            }
        }

        /// <summary>
        /// Unlike StartCountdown, this stops the timer and shows the block even when the combo time
        /// totals 0.
        /// </summary>
        private void ResetCountdown()
        {
            countdownTimer.Stop();
            int minutes = int.TryParse(ComboBoxM.Text, out int m) ? m : 0;
            int seconds = int.TryParse(ComboBoxS.Text, out int s) ? s : 0;

            remainingSeconds = (minutes * 60) + seconds;
            hostClocks.ClockTickHC = remainingSeconds;
            hostClocks.showClockDetailsHC = true;
            hostClocks.ToggleClockDetailsHC(1);
            ApplyCountdownColors();
            SendHostClockToItemView();
        }

        /// <summary>
        /// Before frames start, the clock receiver and ItemView sender are re-applied from the
        /// current text, and each of these calls also saves the session. isNdiActive is still false
        /// during those calls, so they configure without requesting a receiver restart. Playout
        /// settings are not re-applied here.
        /// </summary>
        private void btnToggleNDI_Click(object sender, EventArgs e)
        {
            if (!isNdiActive)
            {
                ApplyClockUdpSettings(showErrors: false);
                ApplyItemViewUdpSettings(showErrors: false);
                hostClocks.StartSendingFrames();
                btnToggleNDI.Text = "STOP NDI FEED";
                btnToggleNDI.BackColor = Color.FromArgb(48, 159, 242);
                btnToggleNDI.ForeColor = Color.Black;
                isNdiActive = true;
            }
            else
            {
                hostClocks.StopSendingFrames();
                btnToggleNDI.Text = "START NDI FEED";
                btnToggleNDI.BackColor = Color.FromArgb(45, 45, 45);
                btnToggleNDI.ForeColor = Color.White;
                isNdiActive = false;
            }
        }

        /// <summary>
        /// A selected message goes live at once with bmDetails turned on; no selection, as set by
        /// btnRemoveHM, clears the message. The button colours mirror bmDetails the same way
        /// btnToggleActiveHM_Click does.
        /// </summary>
        private void ListMsgBoxHM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListMsgBoxHM.SelectedItem != null)
            {
                string selectedText = ListMsgBoxHM.SelectedItem.ToString();
                hostClocks.GetBottomMessage = selectedText;
                hostClocks.bmDetails = true;
                btnToggleActiveHM.BackColor = Color.FromArgb(48, 159, 242);
                btnToggleActiveHM.ForeColor = Color.Black;
            }
            else
            {
                hostClocks.GetBottomMessage = "";
                hostClocks.bmDetails = false;
                btnToggleActiveHM.BackColor = Color.FromArgb(45, 45, 45);
                btnToggleActiveHM.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Selecting a clock preset sets its label and starts the countdown immediately. A cleared
        /// selection does nothing, so btnKillClock_Click can set index -1 without restarting the
        /// clock.
        /// </summary>
        private void ListMsgBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListMsgBox.SelectedItem != null)
            {
                string selectedText = ListMsgBox.SelectedItem.ToString();
                hostClocks.GetHostMessageHC = selectedText; // Set the label description text
                
                // Immediately fire off the timer countdown sequence upon clicking the preset
                StartCountdown();
            }
        }

        /// <summary>
        /// Both load buttons replace the whole list with the lines of a chosen text file.
        /// </summary>
        private void btnAddHM_Click(object sender, EventArgs e)
        {
            LoadTextFileIntoListBox(ListMsgBoxHM, "Load Host Messages");
        }

        private void buttonAddHC_Click(object sender, EventArgs e)
        {
            LoadTextFileIntoListBox(ListMsgBox, "Load Host Clock Labels");
        }

        /// <summary>
        /// Setting -1 raises the list handler only when something was selected; clearing the
        /// message explicitly here also covers the case where nothing was.
        /// </summary>
        private void btnRemoveHM_Click(object sender, EventArgs e)
        {
            ListMsgBoxHM.SelectedIndex = -1;
            hostClocks.GetBottomMessage = "";
        }

        /// <summary>
        /// The timer is stopped first so no tick can run against the cleared values, and the UDP
        /// receiver gets an empty label and time. Clearing the list selection last means the same
        /// preset can be clicked again to restart.
        /// </summary>
        private void btnKillClock_Click(object sender, EventArgs e)
        {
            countdownTimer.Stop();
            remainingSeconds = 0;
            hostClocks.ClockTickHC = 0;
            hostClocks.showClockDetailsHC = false;
            hostClocks.ToggleClockDetailsHC(0);
            SendHostClockToItemView(clear: true);
            ListMsgBox.SelectedIndex = -1; // Clears the selection
        }

        /// <summary>
        /// Ticking the box applies quietly; the APPLY button does the same but reports an invalid
        /// port.
        /// </summary>
        private void checkBoxNetworkClocks_CheckedChanged(object sender, EventArgs e)
        {
            ApplyClockUdpSettings(showErrors: false);
        }

        private void btnApplyClockUdp_Click(object sender, EventArgs e)
        {
            ApplyClockUdpSettings(showErrors: true);
        }

        /// <summary>
        /// Any text that is not a whole number from 1 to 65535 is replaced by 13134 and written
        /// back into the box, so 'abc' and 70000 both end up as 13134. The receiver is reconfigured
        /// every time but restarted only while frames are being sent. The status label is refreshed
        /// at once instead of waiting for the next status tick.
        /// </summary>
        private void ApplyClockUdpSettings(bool showErrors)
        {
            if (!int.TryParse(textBoxClockUdpPort.Text, out int listenPort) || listenPort <= 0 || listenPort > 65535)
            {
                if (showErrors)
                {
                    MessageBox.Show("Enter a valid UDP port from 1 to 65535.", "Clock UDP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                listenPort = DefaultClockUdpPort;
                textBoxClockUdpPort.Text = listenPort.ToString();
            }

            hostClocks.ConfigureNetworkClockReceiver(checkBoxNetworkClocks.Checked, listenPort);
            if (isNdiActive)
            {
                hostClocks.RestartNetworkClockReceiver();
            }
            SaveSessionState();
            labelClockUdpStatus.Text = hostClocks.GetNetworkClockStatus();
        }

        private void checkBoxPlayoutCountdown_CheckedChanged(object sender, EventArgs e)
        {
            ApplyPlayoutUdpSettings(showErrors: false);
        }

        private void btnApplyPlayoutUdp_Click(object sender, EventArgs e)
        {
            ApplyPlayoutUdpSettings(showErrors: true);
        }

        /// <summary>
        /// Same rules as ApplyClockUdpSettings, for the playout receiver, with 21102 as the
        /// fallback port.
        /// </summary>
        private void ApplyPlayoutUdpSettings(bool showErrors)
        {
            if (!int.TryParse(textBoxPlayoutUdpPort.Text, out int listenPort) || listenPort <= 0 || listenPort > 65535)
            {
                if (showErrors)
                {
                    MessageBox.Show("Enter a valid UDP port from 1 to 65535.", "Playout UDP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                listenPort = DefaultPlayoutUdpPort;
                textBoxPlayoutUdpPort.Text = listenPort.ToString();
            }

            hostClocks.ConfigurePlayoutCountdownReceiver(checkBoxPlayoutCountdown.Checked, listenPort);
            if (isNdiActive)
            {
                hostClocks.RestartPlayoutCountdownReceiver();
            }
            SaveSessionState();
            labelPlayoutUdpStatus.Text = hostClocks.GetPlayoutCountdownStatus();
        }

        /// <summary>
        /// Unticking sends an empty label and time to the current endpoint before reconfiguring.
        /// SendHostClockToItemView lets a clear through while sending is disabled, and forceSend
        /// bypasses the duplicate check so the clear goes out even if the last payload was already
        /// empty.
        /// </summary>
        private void checkBoxItemViewUdp_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxOutItemView.Checked)
            {
                SendHostClockToItemView(clear: true, forceSend: true);
            }

            ApplyItemViewUdpSettings(showErrors: false);
        }

        private void btnApplyItemViewUdp_Click(object sender, EventArgs e)
        {
            ApplyItemViewUdpSettings(showErrors: true);
        }

        /// <summary>
        /// Reconfigures the endpoint and then saves, whereas the constructor calls
        /// ConfigureItemViewSender alone.
        /// </summary>
        private void ApplyItemViewUdpSettings(bool showErrors)
        {
            ConfigureItemViewSender(showErrors);
            SaveSessionState();
        }

        private void ConfigureItemViewSender(bool showErrors)
        {
            string host = string.IsNullOrWhiteSpace(textBoxItemViewIp.Text)
                ? DefaultItemViewIp
                : textBoxItemViewIp.Text.Trim();

            if (!int.TryParse(textBoxItemViewUDP.Text, out int port) || port <= 0 || port > 65535)
            {
                if (showErrors)
                {
                    MessageBox.Show("Enter a valid UDP port from 1 to 65535.", "Item View UDP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                port = DefaultItemViewUdpPort;
                textBoxItemViewUDP.Text = port.ToString();
            }

            try
            {
                if (!TryParseStrictIPv4(host, out IPAddress address))
                {
                    throw new FormatException("Enter a full IPv4 address like 192.168.1.44.");
                }

                itemViewEndpoint = new IPEndPoint(address, port);
                // Cleared so the send below is not skipped as a duplicate, giving the new endpoint
                // the current state.
                lastItemViewHostClockPayload = "";
                // Writes back the parsed address, so the box shows the address exactly as it is
                // used.
                textBoxItemViewIp.Text = address.ToString();
                label5.Text = checkBoxOutItemView.Checked
                    ? $"{ItemViewDirectionText} {address}:{port}"
                    : "Outgoing to ItemView disabled";

                if (checkBoxOutItemView.Checked)
                {
                    SendHostClockToItemView();
                }
            }
            catch (Exception ex)
            {
                label5.Text = "ItemView UDP error: " + ex.Message;
                if (showErrors)
                {
                    MessageBox.Show("Unable to configure ItemView UDP: " + ex.Message, "Item View UDP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Sends the clock label and formatted remaining time as one UTF-8 datagram; itemViewFields
        /// builds the body from two named fields, and the body is prefixed with 'hct1 '. Nothing is
        /// sent without an endpoint, or while sending is disabled unless clear is set. clear sends
        /// empty values, and forceSend ignores the duplicate check.
        /// </summary>
        private void SendHostClockToItemView(bool clear = false, bool forceSend = false)
        {
            if (itemViewEndpoint == null ||
                (!checkBoxOutItemView.Checked && !clear))
            {
                return;
            }

            string label = clear ? "" : hostClocks.GetHostMessageHC ?? "";
            string timer = clear ? "" : FormatCountdownForItemView(remainingSeconds);
            ArrayList namedFields = new ArrayList
            {
                new Named_Field("hostclock", label),
                new Named_Field("tm", timer)
            };

            string body = itemViewFields.Create_Field_String(namedFields, "network");
            string payload = "hct1 " + body;
            // Skips a payload identical to the last one. During a countdown the time text changes
            // each second, so each tick normally sends.
            if (!forceSend && string.Equals(payload, lastItemViewHostClockPayload, StringComparison.Ordinal))
            {
                return;
            }

            lastItemViewHostClockPayload = payload;
            byte[] bytes = Encoding.UTF8.GetBytes(payload);

            try
            {
                // A fresh UdpClient is used per datagram and disposed straight after sending. Only
                // SocketException is handled, by showing it in label5.
                using (var udpClient = new UdpClient())
                {
                    udpClient.Send(bytes, bytes.Length, itemViewEndpoint);
                }
            }
            catch (SocketException ex)
            {
                if (label5 != null)
                {
                    label5.Text = $"{ItemViewDirectionText} {itemViewEndpoint.Address}:{itemViewEndpoint.Port} | send failed: {ex.Message}";
                }
                return;
            }

            if (label5 != null)
            {
                // Results contain ' | ', which stops NetworkClockStatusTimer_Tick from overwriting
                // them with the plain endpoint text.
                label5.Text = clear
                    ? $"{ItemViewDirectionText} {itemViewEndpoint.Address}:{itemViewEndpoint.Port} | cleared"
                    : $"{ItemViewDirectionText} {itemViewEndpoint.Address}:{itemViewEndpoint.Port} | {label} {timer}";
            }
        }

        /// <summary>
        /// Clamps negatives to 0 and uses h:mm:ss from one hour up, m:ss below. Examples: 330 gives
        /// 5:30, 3725 gives 1:02:05, and -4 gives 0:00.
        /// </summary>
        private string FormatCountdownForItemView(int seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            return time.TotalHours >= 1
                ? time.ToString(@"h\:mm\:ss")
                : time.ToString(@"m\:ss");
        }

        /// <summary>
        /// Twice a second, copies the receiver status strings from hostClocks. label5 is only reset
        /// to the endpoint line when it holds no send result, marked by ' | ', so the last send or
        /// clear message stays visible.
        /// </summary>
        private void NetworkClockStatusTimer_Tick(object sender, EventArgs e)
        {
            labelClockUdpStatus.Text = hostClocks.GetNetworkClockStatus();
            if (labelPlayoutUdpStatus != null)
            {
                labelPlayoutUdpStatus.Text = hostClocks.GetPlayoutCountdownStatus();
            }
            if (label5 != null &&
                itemViewEndpoint != null &&
                !label5.Text.Contains(" | "))
            {
                label5.Text = checkBoxOutItemView.Checked
                    ? $"{ItemViewDirectionText} {itemViewEndpoint.Address}:{itemViewEndpoint.Port}"
                    : "Outgoing to ItemView disabled";
            }
        }

        /// <summary>
        /// Turns the bottom message on or off without changing its text or the list selection.
        /// </summary>
        private void btnToggleActiveHM_Click(object sender, EventArgs e)
        {
            hostClocks.bmDetails = !hostClocks.bmDetails;
            btnToggleActiveHM.BackColor = hostClocks.bmDetails ? Color.FromArgb(48, 159, 242) : Color.FromArgb(45, 45, 45);
            btnToggleActiveHM.ForeColor = hostClocks.bmDetails ? Color.Black : Color.White;
        }

        private void btnClearInput_Click(object sender, EventArgs e)
        {
            textBoxSendToHost.Clear();
        }

        /// <summary>
        /// Enter adds the typed text; setting Handled stops the key being passed on to the text
        /// box.
        /// </summary>
        private void textBoxSendToHost_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                AddTypedHostMessage();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Starts a drag that moves the message position, not the window.
        /// </summary>
        private void btnPos_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDragging = true;
                startPoint = e.Location;
            }
        }

        /// <summary>
        /// Adds the mouse movement since the last move to the values in the text boxes, clamping X
        /// to 0–1700 and Y to 0–890, and pushes them to hostClocks live. Non-numeric text counts as
        /// 0. Example: X at 1695 dragged right by 10 pixels becomes 1700.
        /// </summary>
        private void btnPos_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                int dx = e.X - startPoint.X;
                int dy = e.Y - startPoint.Y;
                startPoint = e.Location;

                int currentX = int.TryParse(TextBoxHCX.Text, out int x) ? x : 0;
                int currentY = int.TryParse(TextBoxHCY.Text, out int y) ? y : 0;

                int newX = Math.Max(0, Math.Min(1700, currentX + dx));
                int newY = Math.Max(0, Math.Min(890, currentY + dy));

                TextBoxHCX.Text = newX.ToString();
                TextBoxHCY.Text = newY.ToString();
                
                hostClocks.GetMsgX = newX;
                hostClocks.GetMsgY = newY;
            }
        }

        /// <summary>
        /// The session is saved once when the drag ends, not on every move.
        /// </summary>
        private void btnPos_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDragging = false;
                SaveSessionState();
            }
        }

        /// <summary>
        /// Enter applies the typed X clamped to 0–1700, so 2000 becomes 1700. Non-numeric text is
        /// left in the box and hostClocks keeps its value; Enter is consumed either way.
        /// </summary>
        private void TextBoxHCX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (int.TryParse(TextBoxHCX.Text, out int newX))
                {
                    newX = Math.Max(0, Math.Min(1700, newX));
                    TextBoxHCX.Text = newX.ToString();
                    hostClocks.GetMsgX = newX;
                    SaveSessionState();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as the X box, with Y clamped to 0–890.
        /// </summary>
        private void TextBoxHCY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (int.TryParse(TextBoxHCY.Text, out int newY))
                {
                    newY = Math.Max(0, Math.Min(890, newY));
                    TextBoxHCY.Text = newY.ToString();
                    hostClocks.GetMsgY = newY;
                    SaveSessionState();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Wrapper used by the edit handlers; OnFormClosing and LoadSessionState call
        /// SaveSessionStateJson directly inside their own try blocks.
        /// </summary>
        private void SaveSessionState()
        {
            try
            {
                SaveSessionStateJson();
            }
            catch
            {
                // Silently ignore write errors to keep operations smooth
            }
        }

        private void addMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Identify exactly which listbox triggered the context menu
            ListBox sourceListBox = contextMenuStripListBox.SourceControl as ListBox;

            // Both list boxes share contextMenuStripListBox, so SourceControl tells which one was
            // right-clicked. Blank input and text already in the list are ignored. Selecting the
            // new item runs that list's selection handler, so a new clock preset starts a
            // countdown and a new host message goes live.
            if (sourceListBox != null)
            {
                string newItem = DarkInputBox.Show("Add Item", "Enter new message text:", "");
                
                if (!string.IsNullOrWhiteSpace(newItem))
                {
                    string trimmedItem = newItem.Trim();
                    if (!sourceListBox.Items.Contains(trimmedItem))
                    {
                        sourceListBox.Items.Add(trimmedItem);
                        sourceListBox.SelectedItem = trimmedItem; // Auto-select added item
                        SaveSessionState();
                    }
                }
            }
        }

        private void editSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Identify exactly which listbox triggered the context menu
            ListBox sourceListBox = contextMenuStripListBox.SourceControl as ListBox;

            if (sourceListBox != null && sourceListBox.SelectedItem != null)
            {
                // Capture current value to prepopulate dialog
                string currentItemText = sourceListBox.SelectedItem.ToString();
                string editedItem = DarkInputBox.Show("Edit Item", "Modify message text:", currentItemText);
                
                // Only a changed, non-blank value is applied; text that differs only in
                // surrounding spaces counts as unchanged. The edited text is then copied straight
                // to the matching on-air value.
                if (!string.IsNullOrWhiteSpace(editedItem) && editedItem.Trim() != currentItemText)
                {
                    string trimmedEdit = editedItem.Trim();
                    int selectedIndex = sourceListBox.SelectedIndex;
                    
                    // Replace item inline and re-apply selection
                    sourceListBox.Items[selectedIndex] = trimmedEdit;
                    sourceListBox.SelectedIndex = selectedIndex;
                    
                    // Update the active message text for the edited list
                    if (sourceListBox == ListMsgBoxHM)
                    {
                        hostClocks.GetBottomMessage = trimmedEdit;
                    }
                    else if (sourceListBox == ListMsgBox)
                    {
                        hostClocks.GetHostMessageHC = trimmedEdit;
                    }
                    SaveSessionState();
                }
            }
        }

        private void deleteSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Identify exactly which listbox triggered the context menu
            ListBox sourceListBox = contextMenuStripListBox.SourceControl as ListBox;

            // Removes the selected item and blanks the on-air text only when it equals the text
            // just removed, so deleting an entry that is not on air leaves the live message alone.
            if (sourceListBox != null && sourceListBox.SelectedItem != null)
            {
                string removedString = sourceListBox.SelectedItem.ToString();
                sourceListBox.Items.Remove(sourceListBox.SelectedItem);
                
                // Clear channel graphics immediately if the deleted preset was actively broadcast
                if (sourceListBox == ListMsgBoxHM && hostClocks.GetBottomMessage == removedString)
                {
                    hostClocks.GetBottomMessage = "";
                }
                else if (sourceListBox == ListMsgBox && hostClocks.GetHostMessageHC == removedString)
                {
                    hostClocks.GetHostMessageHC = "";
                }
                SaveSessionState();
            }
        }

        /// <summary>
        /// Ctrl+F5 restarts the countdown from the current combo values and label, wherever focus
        /// is.
        /// </summary>
        private void HostCompanionForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F5)
            {
                StartCountdown();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Tries the JSON file first. If it is missing or cannot be read, falls back to the legacy
        /// text file: it is parsed as Key=Value lines when any exist and as positional lines
        /// otherwise, and is then rewritten as JSON. Either way, the three UDP settings are
        /// re-applied last so the restored text is validated and used; each of these calls also
        /// saves the session. Errors are written to the console only.
        /// </summary>
        private void LoadSessionState()
        {
            try
            {
                string jsonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SessionStateJsonFileName);
                if (File.Exists(jsonPath) && TryLoadSessionStateJson(jsonPath))
                {
                    ApplyClockUdpSettings(showErrors: false);
                    ApplyPlayoutUdpSettings(showErrors: false);
                    ApplyItemViewUdpSettings(showErrors: false);
                    return;
                }

                string legacyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LegacySessionStateFileName);
                if (File.Exists(legacyPath))
                {
                    string[] lines = File.ReadAllLines(legacyPath);
                    if (TryLoadKeyedSessionState(lines))
                    {
                        SaveSessionStateJson();
                    }
                    else
                    {
                        LoadLegacySessionState(lines);
                        SaveSessionStateJson();
                    }
                    ApplyClockUdpSettings(showErrors: false);
                    ApplyPlayoutUdpSettings(showErrors: false);
                    ApplyItemViewUdpSettings(showErrors: false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading session state: " + ex.Message);
            }
        }

        /// <summary>
        /// Frames are stopped before the final save. A failure is swallowed so base.OnFormClosing
        /// still runs and the form closes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                hostClocks.StopSendingFrames();
                SaveSessionStateJson();
            }
            catch
            {
                // Keep normal shutdown smooth even if saving fails.
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Image.FromFile keeps its file open until the image is disposed. The old image is
        /// therefore detached from both the picture box and hostClocks before Dispose, so neither
        /// holds a disposed image. The new image is shared by both, and its path is saved.
        /// </summary>
        private void picHostMsgBG_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Select Background Image for Host Message";
                ofd.Filter = "Image Files|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Dispose old image safely to release file lock
                        if (picHostMsgBG.Image != null)
                        {
                            Image oldImage = picHostMsgBG.Image;
                            picHostMsgBG.Image = null;
                            hostClocks.CustomBannerImage = null;
                            oldImage.Dispose();
                        }

                        Image newImage = Image.FromFile(ofd.FileName);
                        customBGPath = ofd.FileName;
                        picHostMsgBG.Image = newImage;
                        hostClocks.CustomBannerImage = newImage;
                        SaveSessionState();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Failed to load image: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Same detach-then-dispose order; clearing customBGPath means the next save stores no
        /// banner.
        /// </summary>
        private void btnResetBG_Click(object sender, EventArgs e)
        {
            try
            {
                if (picHostMsgBG.Image != null)
                {
                    Image oldImage = picHostMsgBG.Image;
                    picHostMsgBG.Image = null;
                    hostClocks.CustomBannerImage = null;
                    oldImage.Dispose();
                }
                customBGPath = "";
                SaveSessionState();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error resetting background image: " + ex.Message);
            }
        }

        /// <summary>
        /// Trims the typed text, adds it unless already present, and selects it either way, so the
        /// selection handler puts it on air. The input box is then emptied and the session saved.
        /// </summary>
        private void AddTypedHostMessage()
        {
            if (!string.IsNullOrWhiteSpace(textBoxSendToHost.Text))
            {
                string newItem = textBoxSendToHost.Text.Trim();
                if (!ListMsgBoxHM.Items.Contains(newItem))
                {
                    ListMsgBoxHM.Items.Add(newItem);
                }
                ListMsgBoxHM.SelectedItem = newItem;
                textBoxSendToHost.Clear();
                SaveSessionState();
            }
        }

        /// <summary>
        /// Replaces the list with the trimmed, non-blank lines of the chosen file, in file order;
        /// duplicates are kept here. Selecting the first item runs the list's selection handler, so
        /// loading clock labels starts a countdown with the first one.
        /// </summary>
        private void LoadTextFileIntoListBox(ListBox targetListBox, string title)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = title;
                openFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string[] linesFromFile = File.ReadAllLines(openFileDialog.FileName);
                    targetListBox.Items.Clear();

                    foreach (string line in linesFromFile)
                    {
                        string trimmedLine = line?.Trim();
                        if (!string.IsNullOrWhiteSpace(trimmedLine))
                        {
                            targetListBox.Items.Add(trimmedLine);
                        }
                    }

                    if (targetListBox.Items.Count > 0)
                    {
                        targetListBox.SelectedIndex = 0;
                    }

                    SaveSessionState();
                }
            }
        }

        /// <summary>
        /// Serializes BuildSessionState to the JSON file in the application base directory;
        /// File.Create overwrites any existing file. Exceptions are left to the caller.
        /// </summary>
        private void SaveSessionStateJson()
        {
            string jsonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SessionStateJsonFileName);
            SessionState state = BuildSessionState();

            using (FileStream stream = File.Create(jsonPath))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(SessionState));
                serializer.WriteObject(stream, state);
            }
        }

        /// <summary>
        /// Stores the raw control text rather than parsed numbers, so invalid ports or positions
        /// are saved as typed and validated again on load. Both the selected text and the selected
        /// index are kept, and restore prefers the text. Blank list items are left out.
        /// </summary>
        private SessionState BuildSessionState()
        {
            return new SessionState
            {
                Hcx = TextBoxHCX.Text,
                Hcy = TextBoxHCY.Text,
                CustomBgPath = customBGPath ?? "",
                NetworkClocksEnabled = checkBoxNetworkClocks.Checked,
                ClockUdpPort = textBoxClockUdpPort.Text,
                PlayoutCountdownEnabled = checkBoxPlayoutCountdown.Checked,
                PlayoutUdpPort = textBoxPlayoutUdpPort.Text,
                ItemViewEnabled = checkBoxOutItemView.Checked,
                ItemViewIp = textBoxItemViewIp.Text,
                ItemViewPort = textBoxItemViewUDP.Text,
                CountdownMinutes = ComboBoxM.Text,
                CountdownSeconds = ComboBoxS.Text,
                ResetAfterZero = checkBoxHCReset.Checked,
                PendingHostMessage = textBoxSendToHost.Text,
                SelectedHostMessage = ListMsgBoxHM.SelectedItem?.ToString(),
                SelectedHostClock = ListMsgBox.SelectedItem?.ToString(),
                SelectedHostMessageIndex = ListMsgBoxHM.SelectedIndex,
                SelectedHostClockIndex = ListMsgBox.SelectedIndex,
                HostMessages = ListMsgBoxHM.Items
                    .Cast<object>()
                    .Select(item => item?.ToString())
                    .Where(item => !string.IsNullOrWhiteSpace(item))
                    .ToList(),
                HostClocks = ListMsgBox.Items
                    .Cast<object>()
                    .Select(item => item?.ToString())
                    .Where(item => !string.IsNullOrWhiteSpace(item))
                    .ToList()
            };
        }

        /// <summary>
        /// Produces the Key=Value format that TryLoadKeyedSessionState reads: settings first, then
        /// one HM: line per host message and one HC: line per clock label. Booleans are written as
        /// True or False, which ParseBooleanLike accepts.
        /// </summary>
        private string[] BuildSessionStateLines()
        {
            List<string> lines = new List<string>
            {
                "HCX=" + TextBoxHCX.Text,
                "HCY=" + TextBoxHCY.Text,
                "CustomBGPath=" + customBGPath,
                "NetworkClocksEnabled=" + checkBoxNetworkClocks.Checked,
                "ClockUdpPort=" + textBoxClockUdpPort.Text,
                "PlayoutCountdownEnabled=" + checkBoxPlayoutCountdown.Checked,
                "PlayoutUdpPort=" + textBoxPlayoutUdpPort.Text,
                "ItemViewEnabled=" + checkBoxOutItemView.Checked,
                "ItemViewIp=" + textBoxItemViewIp.Text,
                "ItemViewPort=" + textBoxItemViewUDP.Text,
                "CountdownMinutes=" + ComboBoxM.Text,
                "CountdownSeconds=" + ComboBoxS.Text,
                "ResetAfterZero=" + checkBoxHCReset.Checked,
                "PendingHostMessage=" + textBoxSendToHost.Text,
                "SelectedHostMessageIndex=" + ListMsgBoxHM.SelectedIndex,
                "SelectedHostClockIndex=" + ListMsgBox.SelectedIndex
            };

            foreach (object item in ListMsgBoxHM.Items)
            {
                lines.Add("HM:" + (item != null ? item.ToString() : null));
            }

            foreach (object item in ListMsgBox.Items)
            {
                lines.Add("HC:" + (item != null ? item.ToString() : null));
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Any exception, such as malformed JSON or an unreadable file, returns false, so
        /// LoadSessionState moves on to the legacy file. A result that is not a SessionState also
        /// returns false.
        /// </summary>
        private bool TryLoadSessionStateJson(string path)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(SessionState));
                    if (!(serializer.ReadObject(stream) is SessionState state))
                    {
                        return false;
                    }

                    ApplySessionState(state);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restores every control from the state, replacing blank strings with the constructor
        /// defaults. Setting a checkbox raises its CheckedChanged handler when the value changes,
        /// which applies and saves that setting before the rest is restored. LoadSessionState
        /// re-applies all three UDP settings afterwards, with everything in place.
        /// </summary>
        private void ApplySessionState(SessionState state)
        {
            if (state == null)
            {
                return;
            }

            // A blank X keeps the current value. Text that does not parse is still shown, but
            // hostClocks keeps its position; values are not clamped here.
            if (!string.IsNullOrWhiteSpace(state.Hcx))
            {
                TextBoxHCX.Text = state.Hcx;
                if (int.TryParse(state.Hcx, out int newX))
                {
                    hostClocks.GetMsgX = newX;
                }
            }

            if (!string.IsNullOrWhiteSpace(state.Hcy))
            {
                TextBoxHCY.Text = state.Hcy;
                if (int.TryParse(state.Hcy, out int newY))
                {
                    hostClocks.GetMsgY = newY;
                }
            }

            RestoreBackgroundImage(state.CustomBgPath);

            checkBoxNetworkClocks.Checked = state.NetworkClocksEnabled;
            // Blank text falls back to 13134. Other invalid text is kept here and replaced later,
            // when ApplyClockUdpSettings runs.
            textBoxClockUdpPort.Text = !string.IsNullOrWhiteSpace(state.ClockUdpPort)
                ? state.ClockUdpPort
                : DefaultClockUdpPort.ToString();

            checkBoxPlayoutCountdown.Checked = state.PlayoutCountdownEnabled;
            textBoxPlayoutUdpPort.Text = !string.IsNullOrWhiteSpace(state.PlayoutUdpPort)
                ? state.PlayoutUdpPort
                : DefaultPlayoutUdpPort.ToString();

            checkBoxOutItemView.Checked = state.ItemViewEnabled;
            textBoxItemViewIp.Text = !string.IsNullOrWhiteSpace(state.ItemViewIp)
                ? state.ItemViewIp
                : DefaultItemViewIp;
            textBoxItemViewUDP.Text = !string.IsNullOrWhiteSpace(state.ItemViewPort)
                ? state.ItemViewPort
                : DefaultItemViewUdpPort.ToString();

            // The fallbacks 5 and 0 match the PopulateDropdowns defaults.
            SetComboBoxValue(ComboBoxM, string.IsNullOrWhiteSpace(state.CountdownMinutes) ? "5" : state.CountdownMinutes);
            SetComboBoxValue(ComboBoxS, string.IsNullOrWhiteSpace(state.CountdownSeconds) ? "0" : state.CountdownSeconds);
            checkBoxHCReset.Checked = state.ResetAfterZero;
            textBoxSendToHost.Text = state.PendingHostMessage ?? "";

            // Restored lists are trimmed and deduplicated; an empty or missing list falls back to
            // the built-in entries.
            RestoreListBoxItems(ListMsgBoxHM, state.HostMessages, "WELCOME TO THE SHOW!", "WE WILL BE RIGHT BACK", "THANKS FOR WATCHING!", "COMMERCIAL BREAK");
            RestoreListBoxItems(ListMsgBox, state.HostClocks, "SHOW CLOCK", "SEGMENT CLOCK", "INTERVIEW LIMIT", "COUNTDOWN TO AIR");

            // Selections are restored after the items so the saved text and index refer to the
            // restored lists.
            RestoreSelectedItemOrIndex(ListMsgBoxHM, state.SelectedHostMessage, state.SelectedHostMessageIndex);
            RestoreSelectedItemOrIndex(ListMsgBox, state.SelectedHostClock, state.SelectedHostClockIndex);
        }

        /// <summary>
        /// Collects Key=Value lines into a case-insensitive dictionary, with the last occurrence
        /// winning; keys are trimmed and values kept as written. HM:/HC: lines, blank lines, and
        /// lines without an = after the first character are skipped. If no line qualifies, the file
        /// is treated as positional and false is returned. Example: 'ClockUdpPort=13134' stores key
        /// ClockUdpPort with value 13134.
        /// </summary>
        private bool TryLoadKeyedSessionState(string[] lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool foundKeyedValue = false;

            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line) || line.StartsWith("HM:", StringComparison.Ordinal) || line.StartsWith("HC:", StringComparison.Ordinal))
                {
                    continue;
                }

                int separatorIndex = line.IndexOf('=');
                if (separatorIndex <= 0)
                {
                    continue;
                }

                foundKeyedValue = true;
                string key = line.Substring(0, separatorIndex).Trim();
                string value = line.Substring(separatorIndex + 1);
                values[key] = value;
            }

            if (!foundKeyedValue)
            {
                return false;
            }

            // The text box always receives the value; the callback passes it to hostClocks only
            // when it parses as an integer.
            ApplyKeyedValue(values, "HCX", TextBoxHCX, value =>
            {
                if (int.TryParse(value, out int newX))
                {
                    hostClocks.GetMsgX = newX;
                }
            });

            ApplyKeyedValue(values, "HCY", TextBoxHCY, value =>
            {
                if (int.TryParse(value, out int newY))
                {
                    hostClocks.GetMsgY = newY;
                }
            });

            if (values.TryGetValue("CustomBGPath", out string bgPath))
            {
                RestoreBackgroundImage(bgPath);
            }

            ApplyKeyedBool(values, "NetworkClocksEnabled", checkBoxNetworkClocks);
            // Ports and the IP are copied as text only; LoadSessionState validates them afterwards
            // through the Apply methods.
            ApplyKeyedValue(values, "ClockUdpPort", textBoxClockUdpPort, null);
            ApplyKeyedBool(values, "PlayoutCountdownEnabled", checkBoxPlayoutCountdown);
            ApplyKeyedValue(values, "PlayoutUdpPort", textBoxPlayoutUdpPort, null);
            ApplyKeyedBool(values, "ItemViewEnabled", checkBoxOutItemView);
            ApplyKeyedValue(values, "ItemViewIp", textBoxItemViewIp, null);
            ApplyKeyedValue(values, "ItemViewPort", textBoxItemViewUDP, null);
            // The combo Text is set first; SetComboBoxValue then selects the matching list item if
            // one exists.
            ApplyKeyedValue(values, "CountdownMinutes", ComboBoxM, value => SetComboBoxValue(ComboBoxM, value));
            ApplyKeyedValue(values, "CountdownSeconds", ComboBoxS, value => SetComboBoxValue(ComboBoxS, value));
            ApplyKeyedBool(values, "ResetAfterZero", checkBoxHCReset);
            ApplyKeyedValue(values, "PendingHostMessage", textBoxSendToHost, null);

            // LoadSavedListItems selects each list's first item; the saved indices then replace
            // that selection when in range.
            LoadSavedListItems(lines);
            RestoreSelectedIndex(values, "SelectedHostMessageIndex", ListMsgBoxHM);
            RestoreSelectedIndex(values, "SelectedHostClockIndex", ListMsgBox);
            return true;
        }

        /// <summary>
        /// Reads the positional format: lines[0] is X, lines[1] Y, lines[2] the banner path,
        /// lines[3] the network clock flag, lines[4] the clock port, lines[5] the playout flag,
        /// lines[6] the playout port, lines[7] the ItemView flag, lines[8] the ItemView IP and
        /// lines[9] its port. Each field is applied only if the file is long enough, so shorter
        /// files keep current values. Ports outside 1–65535 are ignored.
        /// </summary>
        private void LoadLegacySessionState(string[] lines)
        {
            if (lines.Length >= 2)
            {
                TextBoxHCX.Text = lines[0];
                TextBoxHCY.Text = lines[1];
                if (int.TryParse(lines[0], out int newX))
                {
                    hostClocks.GetMsgX = newX;
                }
                if (int.TryParse(lines[1], out int newY))
                {
                    hostClocks.GetMsgY = newY;
                }
            }

            if (lines.Length >= 3)
            {
                RestoreBackgroundImage(lines[2]);
            }

            if (lines.Length >= 4)
            {
                checkBoxNetworkClocks.Checked = ParseBooleanLike(lines[3]);
            }

            if (lines.Length >= 5 && int.TryParse(lines[4], out int listenPort) && listenPort > 0 && listenPort <= 65535)
            {
                textBoxClockUdpPort.Text = listenPort.ToString();
            }

            if (lines.Length >= 6)
            {
                checkBoxPlayoutCountdown.Checked = ParseBooleanLike(lines[5]);
            }

            if (lines.Length >= 7 && int.TryParse(lines[6], out int playoutPort) && playoutPort > 0 && playoutPort <= 65535)
            {
                textBoxPlayoutUdpPort.Text = playoutPort.ToString();
            }

            if (lines.Length >= 8)
            {
                checkBoxOutItemView.Checked = ParseBooleanLike(lines[7]);
            }

            if (lines.Length >= 9)
            {
                string savedItemViewHost = lines[8].Trim();
                if (TryParseStrictIPv4(savedItemViewHost, out IPAddress itemViewAddress))
                {
                    textBoxItemViewIp.Text = itemViewAddress.ToString();
                    if (lines.Length >= 10 &&
                        int.TryParse(lines[9], out int itemViewPort) &&
                        itemViewPort > 0 &&
                        itemViewPort <= 65535)
                    {
                        textBoxItemViewUDP.Text = itemViewPort.ToString();
                    }
                }
                else if (int.TryParse(savedItemViewHost, out int legacyItemViewPort) &&
                         legacyItemViewPort > 0 &&
                         legacyItemViewPort <= 65535)
                {
                    textBoxItemViewIp.Text = DefaultItemViewIp;
                    textBoxItemViewUDP.Text = legacyItemViewPort.ToString();
                }
            }

            // The host message and clock lists still come from any HM: and HC: lines anywhere in
            // the file.
            LoadSavedListItems(lines);
        }

        /// <summary>
        /// A missing key leaves the control untouched; otherwise Text is set before the optional
        /// callback runs.
        /// </summary>
        private void ApplyKeyedValue(Dictionary<string, string> values, string key, Control control, Action<string> onLoaded)
        {
            if (!values.TryGetValue(key, out string value))
            {
                return;
            }

            control.Text = value;
            if (onLoaded != null)
            {
                onLoaded(value);
            }
        }

        private void ApplyKeyedBool(Dictionary<string, string> values, string key, CheckBox checkBox)
        {
            if (values.TryGetValue(key, out string value))
            {
                checkBox.Checked = ParseBooleanLike(value);
            }
        }

        /// <summary>
        /// '1', or 'true' in any letter case, gives true; '0', 'yes', blank and anything else give
        /// false.
        /// </summary>
        private bool ParseBooleanLike(string value)
        {
            return value == "1" || (bool.TryParse(value, out bool parsed) && parsed);
        }

        /// <summary>
        /// Out-of-range or non-numeric indices are ignored, keeping whatever selection the list
        /// already has.
        /// </summary>
        private void RestoreSelectedIndex(Dictionary<string, string> values, string key, ListBox listBox)
        {
            if (values.TryGetValue(key, out string value) &&
                int.TryParse(value, out int savedIndex) &&
                savedIndex >= 0 &&
                savedIndex < listBox.Items.Count)
            {
                listBox.SelectedIndex = savedIndex;
            }
        }

        /// <summary>
        /// Prefers the saved text, matched with FindStringExact, which ignores case, so a selection
        /// survives reordering. Otherwise it uses the saved index if in range, and otherwise the
        /// first item. Example: 'SHOW CLOCK' saved at index 3 but now first in the list selects
        /// index 0. An empty list keeps no selection.
        /// </summary>
        private void RestoreSelectedItemOrIndex(ListBox listBox, string selectedValue, int selectedIndex)
        {
            if (!string.IsNullOrWhiteSpace(selectedValue))
            {
                int valueIndex = listBox.FindStringExact(selectedValue);
                if (valueIndex >= 0)
                {
                    listBox.SelectedIndex = valueIndex;
                    return;
                }
            }

            if (selectedIndex >= 0 && selectedIndex < listBox.Items.Count)
            {
                listBox.SelectedIndex = selectedIndex;
            }
            else if (listBox.Items.Count > 0)
            {
                listBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Trims items, drops blanks and removes duplicates by ordinal comparison, keeping first
        /// occurrences in order. A null list, or one left empty, uses the fallback entries.
        /// Example: 'A', ' A ', '' and 'B' restore as A and B.
        /// </summary>
        private void RestoreListBoxItems(ListBox listBox, IEnumerable<string> items, params string[] fallbackItems)
        {
            listBox.Items.Clear();

            List<string> cleanItems = items != null
                ? items.Where(item => !string.IsNullOrWhiteSpace(item))
                    .Select(item => item.Trim())
                    .Distinct(StringComparer.Ordinal)
                    .ToList()
                : null;

            if (cleanItems != null && cleanItems.Count > 0)
            {
                foreach (string item in cleanItems)
                {
                    listBox.Items.Add(item);
                }
            }
            else
            {
                foreach (string item in fallbackItems)
                {
                    listBox.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Selects the matching item when there is one; otherwise puts the text in the editable
        /// box, so a saved 75 still reaches StartCountdown as 75 minutes.
        /// </summary>
        private void SetComboBoxValue(ComboBox comboBox, string value)
        {
            int index = comboBox.FindStringExact(value);
            if (index >= 0)
            {
                comboBox.SelectedIndex = index;
            }
            else
            {
                comboBox.Text = value;
            }
        }

        /// <summary>
        /// A blank or missing path leaves everything unchanged, including customBGPath, which is
        /// empty at startup, so a banner whose file is gone is not written on the next save. A
        /// successful load shares the image between the picture box and hostClocks.
        /// </summary>
        private void RestoreBackgroundImage(string bgPath)
        {
            if (string.IsNullOrWhiteSpace(bgPath) || !File.Exists(bgPath))
            {
                return;
            }

            try
            {
                Image image = Image.FromFile(bgPath);
                customBGPath = bgPath;
                picHostMsgBG.Image = image;
                hostClocks.CustomBannerImage = image;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error restoring background image: " + ex.Message);
            }
        }

        /// <summary>
        /// The first HM: or HC: line clears that list once, so built-in entries are replaced only
        /// when the file has entries of that kind. Each non-empty list then has its first item
        /// selected.
        /// </summary>
        private void LoadSavedListItems(string[] lines)
        {
            bool foundHostMessages = false;
            bool foundHostClocks = false;

            foreach (string line in lines)
            {
                if (line.StartsWith("HM:", StringComparison.Ordinal))
                {
                    if (!foundHostMessages)
                    {
                        ListMsgBoxHM.Items.Clear();
                        foundHostMessages = true;
                    }

                    // The text after the prefix is trimmed and blanks are skipped: 'HM:  BREAK '
                    // adds BREAK, while 'HM:' alone adds nothing but has still emptied the list.
                    string item = line.Substring(3).Trim();
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        ListMsgBoxHM.Items.Add(item);
                    }
                }
                else if (line.StartsWith("HC:", StringComparison.Ordinal))
                {
                    if (!foundHostClocks)
                    {
                        ListMsgBox.Items.Clear();
                        foundHostClocks = true;
                    }

                    string item = line.Substring(3).Trim();
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        ListMsgBox.Items.Add(item);
                    }
                }
            }

            if (ListMsgBoxHM.Items.Count > 0)
            {
                ListMsgBoxHM.SelectedIndex = 0;
            }

            if (ListMsgBox.Items.Count > 0)
            {
                ListMsgBox.SelectedIndex = 0;
            }
        }

        private bool TryParseStrictIPv4(string text, out IPAddress address)
        {
            address = null;
            string[] octets = text.Split('.');
            if (octets.Length != 4)
            {
                return false;
            }

            if (octets.Any(octet => !byte.TryParse(octet, out _)))
            {
                return false;
            }

            return IPAddress.TryParse(text, out address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
        }

        /// <summary>
        /// Disposes the designer container, which owns contextMenuStripListBox, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shape of the JSON session file. The DataMember names are the keys on disk, so changing a
        /// Name makes older files lose that value, while renaming a property is harmless.
        /// Positions, ports and combo values are strings so the raw control text round-trips.
        /// </summary>
        [DataContract]
        private sealed class SessionState
        {
            [DataMember(Name = "hcx")]
            public string Hcx { get; set; }

            [DataMember(Name = "hcy")]
            public string Hcy { get; set; }

            [DataMember(Name = "customBgPath")]
            public string CustomBgPath { get; set; }

            [DataMember(Name = "networkClocksEnabled")]
            public bool NetworkClocksEnabled { get; set; }

            [DataMember(Name = "clockUdpPort")]
            public string ClockUdpPort { get; set; }

            [DataMember(Name = "playoutCountdownEnabled")]
            public bool PlayoutCountdownEnabled { get; set; }

            [DataMember(Name = "playoutUdpPort")]
            public string PlayoutUdpPort { get; set; }

            [DataMember(Name = "itemViewEnabled")]
            public bool ItemViewEnabled { get; set; }

            [DataMember(Name = "itemViewIp")]
            public string ItemViewIp { get; set; }

            [DataMember(Name = "itemViewPort")]
            public string ItemViewPort { get; set; }

            [DataMember(Name = "countdownMinutes")]
            public string CountdownMinutes { get; set; }

            [DataMember(Name = "countdownSeconds")]
            public string CountdownSeconds { get; set; }

            [DataMember(Name = "resetAfterZero")]
            public bool ResetAfterZero { get; set; }

            [DataMember(Name = "pendingHostMessage")]
            public string PendingHostMessage { get; set; }

            [DataMember(Name = "selectedHostMessage")]
            public string SelectedHostMessage { get; set; }

            [DataMember(Name = "selectedHostClock")]
            public string SelectedHostClock { get; set; }

            /// <summary>
            /// DataContractJsonSerializer does not run constructors or initializers when reading,
            /// so a file without these keys yields 0 rather than -1, and missing lists come back
            /// null. RestoreSelectedItemOrIndex and RestoreListBoxItems both handle those values.
            /// </summary>
            [DataMember(Name = "selectedHostMessageIndex")]
            public int SelectedHostMessageIndex { get; set; } = -1;

            [DataMember(Name = "selectedHostClockIndex")]
            public int SelectedHostClockIndex { get; set; } = -1;

            [DataMember(Name = "hostMessages")]
            public List<string> HostMessages { get; set; } = new List<string>();

            [DataMember(Name = "hostClocks")]
            public List<string> HostClocks { get; set; } = new List<string>();
        }

        /// <summary>
        /// Designer layout and event wiring. Several values here are replaced at runtime: the X and
        /// Y boxes' 20 become 0 and 890, the 808 width is collapsed to 499, and the three network
        /// checkboxes start ticked until a saved session says otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostCompanionForm));
            this.panelTitleBar = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.btnToggleNetworkPanel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelPHM = new System.Windows.Forms.Panel();
            this.labelHMHeader = new System.Windows.Forms.Label();
            this.ListMsgBoxHM = new System.Windows.Forms.ListBox();
            this.contextMenuStripListBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddHM = new System.Windows.Forms.Button();
            this.btnRemoveHM = new System.Windows.Forms.Button();
            this.btnToggleActiveHM = new System.Windows.Forms.Button();
            this.labelHMSub = new System.Windows.Forms.Label();
            this.labelHMDesc = new System.Windows.Forms.Label();
            this.textBoxSendToHost = new System.Windows.Forms.TextBox();
            this.btnClearInput = new System.Windows.Forms.Button();
            this.btnPos = new System.Windows.Forms.Button();
            this.labelX = new System.Windows.Forms.Label();
            this.TextBoxHCX = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.TextBoxHCY = new System.Windows.Forms.TextBox();
            this.labelBGBar = new System.Windows.Forms.Label();
            this.picHostMsgBG = new System.Windows.Forms.PictureBox();
            this.btnResetBG = new System.Windows.Forms.Button();
            this.panelHM = new System.Windows.Forms.Panel();
            this.labelHCHeader = new System.Windows.Forms.Label();
            this.btnKillClock = new System.Windows.Forms.Button();
            this.buttonAddHC = new System.Windows.Forms.Button();
            this.ListMsgBox = new System.Windows.Forms.ListBox();
            this.labelM = new System.Windows.Forms.Label();
            this.ComboBoxM = new System.Windows.Forms.ComboBox();
            this.labelS = new System.Windows.Forms.Label();
            this.ComboBoxS = new System.Windows.Forms.ComboBox();
            this.checkBoxHCReset = new System.Windows.Forms.CheckBox();
            this.checkBoxNetworkClocks = new System.Windows.Forms.CheckBox();
            this.labelClockUdp = new System.Windows.Forms.Label();
            this.textBoxClockUdpPort = new System.Windows.Forms.TextBox();
            this.btnApplyClockUdp = new System.Windows.Forms.Button();
            this.labelClockUdpStatus = new System.Windows.Forms.Label();
            this.labelPlayoutCountdown = new System.Windows.Forms.Label();
            this.checkBoxPlayoutCountdown = new System.Windows.Forms.CheckBox();
            this.textBoxPlayoutUdpPort = new System.Windows.Forms.TextBox();
            this.btnApplyPlayoutUdp = new System.Windows.Forms.Button();
            this.labelPlayoutUdpStatus = new System.Windows.Forms.Label();
            this.btnToggleNDI = new System.Windows.Forms.Button();
            this.labelINNDI = new System.Windows.Forms.Label();
            this.labelPlayoutUDP = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.labelOutItemView = new System.Windows.Forms.Label();
            this.checkBoxOutItemView = new System.Windows.Forms.CheckBox();
            this.labelItemViewIp = new System.Windows.Forms.Label();
            this.textBoxItemViewIp = new System.Windows.Forms.TextBox();
            this.textBoxItemViewUDP = new System.Windows.Forms.TextBox();
            this.btnApplyItemViewOut = new System.Windows.Forms.Button();
            this.labelItemViewUDP = new System.Windows.Forms.Label();
            this.panelTitleBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelPHM.SuspendLayout();
            this.contextMenuStripListBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHostMsgBG)).BeginInit();
            this.panelHM.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.panelTitleBar.Controls.Add(this.pictureBox1);
            this.panelTitleBar.Controls.Add(this.labelTitle);
            this.panelTitleBar.Controls.Add(this.btnToggleNetworkPanel);
            this.panelTitleBar.Controls.Add(this.btnClose);
            this.panelTitleBar.Location = new System.Drawing.Point(0, 0);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.Size = new System.Drawing.Size(808, 32);
            this.panelTitleBar.TabIndex = 3;
            this.panelTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseDown);
            this.panelTitleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseMove);
            this.panelTitleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(26, 29);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.labelTitle.Location = new System.Drawing.Point(42, 8);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(145, 15);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "QUARILIX HOST COMPANION";
            this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseDown);
            this.labelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseMove);
            this.labelTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PanelTitleBar_MouseUp);
            // 
            // btnToggleNetworkPanel
            // 
            this.btnToggleNetworkPanel.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnToggleNetworkPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleNetworkPanel.Font = new System.Drawing.Font("Segoe UI", 7.5F, System.Drawing.FontStyle.Bold);
            this.btnToggleNetworkPanel.ForeColor = System.Drawing.Color.White;
            this.btnToggleNetworkPanel.Location = new System.Drawing.Point(721, 4);
            this.btnToggleNetworkPanel.Name = "btnToggleNetworkPanel";
            this.btnToggleNetworkPanel.Size = new System.Drawing.Size(52, 24);
            this.btnToggleNetworkPanel.TabIndex = 24;
            this.btnToggleNetworkPanel.Text = "NET <";
            this.btnToggleNetworkPanel.UseVisualStyleBackColor = false;
            this.btnToggleNetworkPanel.Click += new System.EventHandler(this.btnToggleNetworkPanel_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(60, 0, 0);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(180, 40, 40);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnClose.ForeColor = System.Drawing.Color.LightGray;
            this.btnClose.Location = new System.Drawing.Point(779, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(24, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseEnter += new System.EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            // 
            // panelPHM
            // 
            this.panelPHM.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.panelPHM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPHM.Controls.Add(this.labelHMHeader);
            this.panelPHM.Controls.Add(this.ListMsgBoxHM);
            this.panelPHM.Controls.Add(this.btnAddHM);
            this.panelPHM.Controls.Add(this.btnRemoveHM);
            this.panelPHM.Controls.Add(this.btnToggleActiveHM);
            this.panelPHM.Controls.Add(this.labelHMSub);
            this.panelPHM.Controls.Add(this.labelHMDesc);
            this.panelPHM.Controls.Add(this.textBoxSendToHost);
            this.panelPHM.Controls.Add(this.btnClearInput);
            this.panelPHM.Controls.Add(this.btnPos);
            this.panelPHM.Controls.Add(this.labelX);
            this.panelPHM.Controls.Add(this.TextBoxHCX);
            this.panelPHM.Controls.Add(this.labelY);
            this.panelPHM.Controls.Add(this.TextBoxHCY);
            this.panelPHM.Controls.Add(this.labelBGBar);
            this.panelPHM.Controls.Add(this.picHostMsgBG);
            this.panelPHM.Controls.Add(this.btnResetBG);
            this.panelPHM.Location = new System.Drawing.Point(12, 44);
            this.panelPHM.Name = "panelPHM";
            this.panelPHM.Size = new System.Drawing.Size(250, 459);
            this.panelPHM.TabIndex = 0;
            // 
            // labelHMHeader
            // 
            this.labelHMHeader.AutoSize = true;
            this.labelHMHeader.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.labelHMHeader.ForeColor = System.Drawing.Color.White;
            this.labelHMHeader.Location = new System.Drawing.Point(8, 8);
            this.labelHMHeader.Name = "labelHMHeader";
            this.labelHMHeader.Size = new System.Drawing.Size(132, 19);
            this.labelHMHeader.TabIndex = 0;
            this.labelHMHeader.Text = "HOST MESSAGING";
            // 
            // ListMsgBoxHM
            // 
            this.ListMsgBoxHM.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ListMsgBoxHM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ListMsgBoxHM.ContextMenuStrip = this.contextMenuStripListBox;
            this.ListMsgBoxHM.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.ListMsgBoxHM.ForeColor = System.Drawing.Color.White;
            this.ListMsgBoxHM.FormattingEnabled = true;
            this.ListMsgBoxHM.ItemHeight = 17;
            this.ListMsgBoxHM.Location = new System.Drawing.Point(10, 35);
            this.ListMsgBoxHM.Name = "ListMsgBoxHM";
            this.ListMsgBoxHM.Size = new System.Drawing.Size(228, 274);
            this.ListMsgBoxHM.TabIndex = 1;
            this.ListMsgBoxHM.SelectedIndexChanged += new System.EventHandler(this.ListMsgBoxHM_SelectedIndexChanged);
            // 
            // contextMenuStripListBox
            //
            this.contextMenuStripListBox.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.contextMenuStripListBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuStripListBox.ForeColor = System.Drawing.Color.White;
            this.contextMenuStripListBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMessageToolStripMenuItem,
            this.editSelectedToolStripMenuItem,
            this.deleteSelectedToolStripMenuItem});
            this.contextMenuStripListBox.Name = "contextMenuStripListBox";
            this.contextMenuStripListBox.ShowImageMargin = false;
            this.contextMenuStripListBox.Size = new System.Drawing.Size(130, 70);
            // 
            // addMessageToolStripMenuItem
            // 
            this.addMessageToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.addMessageToolStripMenuItem.Name = "addMessageToolStripMenuItem";
            this.addMessageToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.addMessageToolStripMenuItem.Text = "Add Item";
            this.addMessageToolStripMenuItem.Click += new System.EventHandler(this.addMessageToolStripMenuItem_Click);
            // 
            // editSelectedToolStripMenuItem
            // 
            this.editSelectedToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.editSelectedToolStripMenuItem.Name = "editSelectedToolStripMenuItem";
            this.editSelectedToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.editSelectedToolStripMenuItem.Text = "Edit Selected";
            this.editSelectedToolStripMenuItem.Click += new System.EventHandler(this.editSelectedToolStripMenuItem_Click);
            // 
            // deleteSelectedToolStripMenuItem
            // 
            this.deleteSelectedToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.deleteSelectedToolStripMenuItem.Name = "deleteSelectedToolStripMenuItem";
            this.deleteSelectedToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.deleteSelectedToolStripMenuItem.Text = "Delete Selected";
            this.deleteSelectedToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedToolStripMenuItem_Click);
            // 
            // btnAddHM
            // 
            this.btnAddHM.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnAddHM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddHM.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnAddHM.ForeColor = System.Drawing.Color.White;
            this.btnAddHM.Location = new System.Drawing.Point(155, 6);
            this.btnAddHM.Name = "btnAddHM";
            this.btnAddHM.Size = new System.Drawing.Size(24, 24);
            this.btnAddHM.TabIndex = 2;
            this.btnAddHM.Text = "+";
            this.btnAddHM.UseVisualStyleBackColor = false;
            this.btnAddHM.Click += new System.EventHandler(this.btnAddHM_Click);
            // 
            // btnRemoveHM
            // 
            this.btnRemoveHM.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnRemoveHM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemoveHM.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnRemoveHM.ForeColor = System.Drawing.Color.White;
            this.btnRemoveHM.Location = new System.Drawing.Point(183, 6);
            this.btnRemoveHM.Name = "btnRemoveHM";
            this.btnRemoveHM.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveHM.TabIndex = 3;
            this.btnRemoveHM.Text = "x";
            this.btnRemoveHM.UseVisualStyleBackColor = false;
            this.btnRemoveHM.Click += new System.EventHandler(this.btnRemoveHM_Click);
            // 
            // btnToggleActiveHM
            // 
            this.btnToggleActiveHM.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnToggleActiveHM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleActiveHM.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnToggleActiveHM.ForeColor = System.Drawing.Color.White;
            this.btnToggleActiveHM.Location = new System.Drawing.Point(211, 6);
            this.btnToggleActiveHM.Name = "btnToggleActiveHM";
            this.btnToggleActiveHM.Size = new System.Drawing.Size(24, 24);
            this.btnToggleActiveHM.TabIndex = 4;
            this.btnToggleActiveHM.Text = "o";
            this.btnToggleActiveHM.UseVisualStyleBackColor = false;
            this.btnToggleActiveHM.Click += new System.EventHandler(this.btnToggleActiveHM_Click);
            // 
            // labelHMSub
            // 
            this.labelHMSub.AutoSize = true;
            this.labelHMSub.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelHMSub.ForeColor = System.Drawing.Color.LightGray;
            this.labelHMSub.Location = new System.Drawing.Point(10, 315);
            this.labelHMSub.Name = "labelHMSub";
            this.labelHMSub.Size = new System.Drawing.Size(96, 15);
            this.labelHMSub.TabIndex = 5;
            this.labelHMSub.Text = "HOST MESSAGE";
            // 
            // labelHMDesc
            // 
            this.labelHMDesc.AutoSize = true;
            this.labelHMDesc.Font = new System.Drawing.Font("Segoe UI", 7.5F);
            this.labelHMDesc.ForeColor = System.Drawing.Color.Gray;
            this.labelHMDesc.Location = new System.Drawing.Point(10, 330);
            this.labelHMDesc.Name = "labelHMDesc";
            this.labelHMDesc.Size = new System.Drawing.Size(120, 12);
            this.labelHMDesc.TabIndex = 6;
            this.labelHMDesc.Text = "Add Only / Add and Send";
            // 
            // textBoxSendToHost
            // 
            this.textBoxSendToHost.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxSendToHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSendToHost.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.textBoxSendToHost.ForeColor = System.Drawing.Color.White;
            this.textBoxSendToHost.Location = new System.Drawing.Point(10, 347);
            this.textBoxSendToHost.Name = "textBoxSendToHost";
            this.textBoxSendToHost.Size = new System.Drawing.Size(198, 24);
            this.textBoxSendToHost.TabIndex = 7;
            this.textBoxSendToHost.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSendToHost_KeyPress);
            // 
            // btnClearInput
            // 
            this.btnClearInput.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnClearInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearInput.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnClearInput.ForeColor = System.Drawing.Color.White;
            this.btnClearInput.Location = new System.Drawing.Point(214, 347);
            this.btnClearInput.Name = "btnClearInput";
            this.btnClearInput.Size = new System.Drawing.Size(24, 24);
            this.btnClearInput.TabIndex = 8;
            this.btnClearInput.Text = "x";
            this.btnClearInput.UseVisualStyleBackColor = false;
            this.btnClearInput.Click += new System.EventHandler(this.btnClearInput_Click);
            // 
            // btnPos
            // 
            this.btnPos.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnPos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPos.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.btnPos.ForeColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.btnPos.Location = new System.Drawing.Point(10, 379);
            this.btnPos.Name = "btnPos";
            this.btnPos.Size = new System.Drawing.Size(70, 24);
            this.btnPos.TabIndex = 9;
            this.btnPos.Text = "POS  📍";
            this.btnPos.UseVisualStyleBackColor = false;
            this.btnPos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPos_MouseDown);
            this.btnPos.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnPos_MouseMove);
            this.btnPos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPos_MouseUp);
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelX.ForeColor = System.Drawing.Color.White;
            this.labelX.Location = new System.Drawing.Point(90, 383);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(14, 15);
            this.labelX.TabIndex = 10;
            this.labelX.Text = "X";
            // 
            // TextBoxHCX
            // 
            this.TextBoxHCX.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxHCX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxHCX.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.TextBoxHCX.ForeColor = System.Drawing.Color.White;
            this.TextBoxHCX.Location = new System.Drawing.Point(106, 379);
            this.TextBoxHCX.Name = "TextBoxHCX";
            this.TextBoxHCX.Size = new System.Drawing.Size(50, 24);
            this.TextBoxHCX.TabIndex = 11;
            this.TextBoxHCX.Text = "20";
            this.TextBoxHCX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxHCX_KeyPress);
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelY.ForeColor = System.Drawing.Color.White;
            this.labelY.Location = new System.Drawing.Point(168, 383);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(14, 15);
            this.labelY.TabIndex = 12;
            this.labelY.Text = "Y";
            // 
            // TextBoxHCY
            // 
            this.TextBoxHCY.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.TextBoxHCY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxHCY.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.TextBoxHCY.ForeColor = System.Drawing.Color.White;
            this.TextBoxHCY.Location = new System.Drawing.Point(184, 379);
            this.TextBoxHCY.Name = "TextBoxHCY";
            this.TextBoxHCY.Size = new System.Drawing.Size(54, 24);
            this.TextBoxHCY.TabIndex = 13;
            this.TextBoxHCY.Text = "20";
            this.TextBoxHCY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxHCY_KeyPress);
            // 
            // labelBGBar
            // 
            this.labelBGBar.AutoSize = true;
            this.labelBGBar.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelBGBar.ForeColor = System.Drawing.Color.White;
            this.labelBGBar.Location = new System.Drawing.Point(10, 427);
            this.labelBGBar.Name = "labelBGBar";
            this.labelBGBar.Size = new System.Drawing.Size(47, 13);
            this.labelBGBar.TabIndex = 14;
            this.labelBGBar.Text = "BG BAR";
            // 
            // picHostMsgBG
            // 
            this.picHostMsgBG.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.picHostMsgBG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picHostMsgBG.Location = new System.Drawing.Point(65, 421);
            this.picHostMsgBG.Name = "picHostMsgBG";
            this.picHostMsgBG.Size = new System.Drawing.Size(143, 24);
            this.picHostMsgBG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHostMsgBG.TabIndex = 15;
            this.picHostMsgBG.TabStop = false;
            this.picHostMsgBG.Click += new System.EventHandler(this.picHostMsgBG_Click);
            // 
            // btnResetBG
            // 
            this.btnResetBG.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnResetBG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetBG.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.btnResetBG.ForeColor = System.Drawing.Color.White;
            this.btnResetBG.Location = new System.Drawing.Point(214, 421);
            this.btnResetBG.Name = "btnResetBG";
            this.btnResetBG.Size = new System.Drawing.Size(24, 24);
            this.btnResetBG.TabIndex = 16;
            this.btnResetBG.Text = "x";
            this.btnResetBG.UseVisualStyleBackColor = false;
            this.btnResetBG.Click += new System.EventHandler(this.btnResetBG_Click);
            // 
            // panelHM
            // 
            this.panelHM.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.panelHM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHM.Controls.Add(this.labelHCHeader);
            this.panelHM.Controls.Add(this.btnKillClock);
            this.panelHM.Controls.Add(this.buttonAddHC);
            this.panelHM.Controls.Add(this.ListMsgBox);
            this.panelHM.Controls.Add(this.labelM);
            this.panelHM.Controls.Add(this.ComboBoxM);
            this.panelHM.Controls.Add(this.labelS);
            this.panelHM.Controls.Add(this.ComboBoxS);
            this.panelHM.Controls.Add(this.checkBoxHCReset);
            this.panelHM.Location = new System.Drawing.Point(274, 44);
            this.panelHM.Name = "panelHM";
            this.panelHM.Size = new System.Drawing.Size(210, 388);
            this.panelHM.TabIndex = 1;
            // 
            // labelHCHeader
            // 
            this.labelHCHeader.AutoSize = true;
            this.labelHCHeader.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.labelHCHeader.ForeColor = System.Drawing.Color.White;
            this.labelHCHeader.Location = new System.Drawing.Point(8, 8);
            this.labelHCHeader.Name = "labelHCHeader";
            this.labelHCHeader.Size = new System.Drawing.Size(96, 19);
            this.labelHCHeader.TabIndex = 0;
            this.labelHCHeader.Text = "HOST CLOCK";
            // 
            // btnKillClock
            // 
            this.btnKillClock.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnKillClock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnKillClock.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnKillClock.ForeColor = System.Drawing.Color.White;
            this.btnKillClock.Location = new System.Drawing.Point(175, 6);
            this.btnKillClock.Name = "btnKillClock";
            this.btnKillClock.Size = new System.Drawing.Size(24, 24);
            this.btnKillClock.TabIndex = 8;
            this.btnKillClock.Text = "x";
            this.btnKillClock.UseVisualStyleBackColor = false;
            this.btnKillClock.Click += new System.EventHandler(this.btnKillClock_Click);
            // 
            // buttonAddHC
            // 
            this.buttonAddHC.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.buttonAddHC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddHC.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.buttonAddHC.ForeColor = System.Drawing.Color.White;
            this.buttonAddHC.Location = new System.Drawing.Point(145, 6);
            this.buttonAddHC.Name = "buttonAddHC";
            this.buttonAddHC.Size = new System.Drawing.Size(24, 24);
            this.buttonAddHC.TabIndex = 2;
            this.buttonAddHC.Text = "+";
            this.buttonAddHC.UseVisualStyleBackColor = false;
            this.buttonAddHC.Click += new System.EventHandler(this.buttonAddHC_Click);
            // 
            // ListMsgBox
            // 
            this.ListMsgBox.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ListMsgBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ListMsgBox.ContextMenuStrip = this.contextMenuStripListBox;
            this.ListMsgBox.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.ListMsgBox.ForeColor = System.Drawing.Color.White;
            this.ListMsgBox.FormattingEnabled = true;
            this.ListMsgBox.ItemHeight = 17;
            this.ListMsgBox.Location = new System.Drawing.Point(12, 35);
            this.ListMsgBox.Name = "ListMsgBox";
            this.ListMsgBox.Size = new System.Drawing.Size(186, 308);
            this.ListMsgBox.TabIndex = 2;
            this.ListMsgBox.SelectedIndexChanged += new System.EventHandler(this.ListMsgBox_SelectedIndexChanged);
            // 
            // labelM
            // 
            this.labelM.AutoSize = true;
            this.labelM.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelM.ForeColor = System.Drawing.Color.White;
            this.labelM.Location = new System.Drawing.Point(7, 356);
            this.labelM.Name = "labelM";
            this.labelM.Size = new System.Drawing.Size(18, 15);
            this.labelM.TabIndex = 3;
            this.labelM.Text = "M";
            // 
            // ComboBoxM
            // 
            this.ComboBoxM.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ComboBoxM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxM.ForeColor = System.Drawing.Color.White;
            this.ComboBoxM.FormattingEnabled = true;
            this.ComboBoxM.Location = new System.Drawing.Point(27, 353);
            this.ComboBoxM.Name = "ComboBoxM";
            this.ComboBoxM.Size = new System.Drawing.Size(48, 21);
            this.ComboBoxM.TabIndex = 4;
            // 
            // labelS
            // 
            this.labelS.AutoSize = true;
            this.labelS.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelS.ForeColor = System.Drawing.Color.White;
            this.labelS.Location = new System.Drawing.Point(84, 356);
            this.labelS.Name = "labelS";
            this.labelS.Size = new System.Drawing.Size(13, 15);
            this.labelS.TabIndex = 5;
            this.labelS.Text = "S";
            // 
            // ComboBoxS
            // 
            this.ComboBoxS.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ComboBoxS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxS.ForeColor = System.Drawing.Color.White;
            this.ComboBoxS.FormattingEnabled = true;
            this.ComboBoxS.Location = new System.Drawing.Point(99, 353);
            this.ComboBoxS.Name = "ComboBoxS";
            this.ComboBoxS.Size = new System.Drawing.Size(48, 21);
            this.ComboBoxS.TabIndex = 6;
            // 
            // checkBoxHCReset
            // 
            this.checkBoxHCReset.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxHCReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxHCReset.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxHCReset.ForeColor = System.Drawing.Color.White;
            this.checkBoxHCReset.Location = new System.Drawing.Point(153, 353);
            this.checkBoxHCReset.Margin = new System.Windows.Forms.Padding(1);
            this.checkBoxHCReset.Name = "checkBoxHCReset";
            this.checkBoxHCReset.Size = new System.Drawing.Size(46, 23);
            this.checkBoxHCReset.TabIndex = 7;
            this.checkBoxHCReset.Text = "Reset";
            this.checkBoxHCReset.UseVisualStyleBackColor = true;
            // 
            // checkBoxNetworkClocks
            // 
            this.checkBoxNetworkClocks.AutoSize = true;
            this.checkBoxNetworkClocks.Checked = true;
            this.checkBoxNetworkClocks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNetworkClocks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxNetworkClocks.ForeColor = System.Drawing.Color.White;
            this.checkBoxNetworkClocks.Location = new System.Drawing.Point(98, 21);
            this.checkBoxNetworkClocks.Name = "checkBoxNetworkClocks";
            this.checkBoxNetworkClocks.Size = new System.Drawing.Size(12, 11);
            this.checkBoxNetworkClocks.TabIndex = 9;
            this.checkBoxNetworkClocks.UseVisualStyleBackColor = true;
            this.checkBoxNetworkClocks.CheckedChanged += new System.EventHandler(this.checkBoxNetworkClocks_CheckedChanged);
            // 
            // labelClockUdp
            // 
            this.labelClockUdp.AutoSize = true;
            this.labelClockUdp.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelClockUdp.ForeColor = System.Drawing.Color.White;
            this.labelClockUdp.Location = new System.Drawing.Point(110, 19);
            this.labelClockUdp.Name = "labelClockUdp";
            this.labelClockUdp.Size = new System.Drawing.Size(30, 13);
            this.labelClockUdp.TabIndex = 10;
            this.labelClockUdp.Text = "UDP";
            // 
            // textBoxClockUdpPort
            // 
            this.textBoxClockUdpPort.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxClockUdpPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxClockUdpPort.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBoxClockUdpPort.ForeColor = System.Drawing.Color.White;
            this.textBoxClockUdpPort.Location = new System.Drawing.Point(143, 15);
            this.textBoxClockUdpPort.Name = "textBoxClockUdpPort";
            this.textBoxClockUdpPort.Size = new System.Drawing.Size(58, 22);
            this.textBoxClockUdpPort.TabIndex = 11;
            this.textBoxClockUdpPort.Text = "13134";
            // 
            // btnApplyClockUdp
            // 
            this.btnApplyClockUdp.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnApplyClockUdp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyClockUdp.Font = new System.Drawing.Font("Segoe UI", 7.5F, System.Drawing.FontStyle.Bold);
            this.btnApplyClockUdp.ForeColor = System.Drawing.Color.White;
            this.btnApplyClockUdp.Location = new System.Drawing.Point(207, 14);
            this.btnApplyClockUdp.Name = "btnApplyClockUdp";
            this.btnApplyClockUdp.Size = new System.Drawing.Size(76, 24);
            this.btnApplyClockUdp.TabIndex = 12;
            this.btnApplyClockUdp.Text = "APPLY";
            this.btnApplyClockUdp.UseVisualStyleBackColor = false;
            this.btnApplyClockUdp.Click += new System.EventHandler(this.btnApplyClockUdp_Click);
            // 
            // labelClockUdpStatus
            // 
            this.labelClockUdpStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelClockUdpStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelClockUdpStatus.Font = new System.Drawing.Font("Consolas", 7F);
            this.labelClockUdpStatus.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.labelClockUdpStatus.Location = new System.Drawing.Point(11, 44);
            this.labelClockUdpStatus.Name = "labelClockUdpStatus";
            this.labelClockUdpStatus.Size = new System.Drawing.Size(272, 63);
            this.labelClockUdpStatus.TabIndex = 17;
            this.labelClockUdpStatus.Text = "QUARILIX NDI clock UDP idle";
            // 
            // labelPlayoutCountdown
            // 
            this.labelPlayoutCountdown.AutoSize = true;
            this.labelPlayoutCountdown.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelPlayoutCountdown.ForeColor = System.Drawing.Color.White;
            this.labelPlayoutCountdown.Location = new System.Drawing.Point(9, 133);
            this.labelPlayoutCountdown.Name = "labelPlayoutCountdown";
            this.labelPlayoutCountdown.Size = new System.Drawing.Size(71, 13);
            this.labelPlayoutCountdown.TabIndex = 18;
            this.labelPlayoutCountdown.Text = "IN PLAYOUT";
            // 
            // checkBoxPlayoutCountdown
            // 
            this.checkBoxPlayoutCountdown.AutoSize = true;
            this.checkBoxPlayoutCountdown.Checked = true;
            this.checkBoxPlayoutCountdown.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPlayoutCountdown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxPlayoutCountdown.ForeColor = System.Drawing.Color.White;
            this.checkBoxPlayoutCountdown.Location = new System.Drawing.Point(98, 135);
            this.checkBoxPlayoutCountdown.Name = "checkBoxPlayoutCountdown";
            this.checkBoxPlayoutCountdown.Size = new System.Drawing.Size(12, 11);
            this.checkBoxPlayoutCountdown.TabIndex = 19;
            this.checkBoxPlayoutCountdown.UseVisualStyleBackColor = true;
            this.checkBoxPlayoutCountdown.CheckedChanged += new System.EventHandler(this.checkBoxPlayoutCountdown_CheckedChanged);
            // 
            // textBoxPlayoutUdpPort
            // 
            this.textBoxPlayoutUdpPort.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxPlayoutUdpPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPlayoutUdpPort.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBoxPlayoutUdpPort.ForeColor = System.Drawing.Color.White;
            this.textBoxPlayoutUdpPort.Location = new System.Drawing.Point(143, 129);
            this.textBoxPlayoutUdpPort.Name = "textBoxPlayoutUdpPort";
            this.textBoxPlayoutUdpPort.Size = new System.Drawing.Size(58, 22);
            this.textBoxPlayoutUdpPort.TabIndex = 20;
            this.textBoxPlayoutUdpPort.Text = "21102";
            // 
            // btnApplyPlayoutUdp
            // 
            this.btnApplyPlayoutUdp.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnApplyPlayoutUdp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyPlayoutUdp.Font = new System.Drawing.Font("Segoe UI", 7.5F, System.Drawing.FontStyle.Bold);
            this.btnApplyPlayoutUdp.ForeColor = System.Drawing.Color.White;
            this.btnApplyPlayoutUdp.Location = new System.Drawing.Point(207, 128);
            this.btnApplyPlayoutUdp.Name = "btnApplyPlayoutUdp";
            this.btnApplyPlayoutUdp.Size = new System.Drawing.Size(76, 24);
            this.btnApplyPlayoutUdp.TabIndex = 21;
            this.btnApplyPlayoutUdp.Text = "APPLY";
            this.btnApplyPlayoutUdp.UseVisualStyleBackColor = false;
            this.btnApplyPlayoutUdp.Click += new System.EventHandler(this.btnApplyPlayoutUdp_Click);
            // 
            // labelPlayoutUdpStatus
            // 
            this.labelPlayoutUdpStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPlayoutUdpStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelPlayoutUdpStatus.Font = new System.Drawing.Font("Consolas", 7F);
            this.labelPlayoutUdpStatus.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.labelPlayoutUdpStatus.Location = new System.Drawing.Point(11, 159);
            this.labelPlayoutUdpStatus.Name = "labelPlayoutUdpStatus";
            this.labelPlayoutUdpStatus.Size = new System.Drawing.Size(272, 63);
            this.labelPlayoutUdpStatus.TabIndex = 22;
            this.labelPlayoutUdpStatus.Text = "Playout UDP idle";
            // 
            // btnToggleNDI
            // 
            this.btnToggleNDI.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnToggleNDI.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleNDI.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnToggleNDI.ForeColor = System.Drawing.Color.White;
            this.btnToggleNDI.Location = new System.Drawing.Point(274, 444);
            this.btnToggleNDI.Name = "btnToggleNDI";
            this.btnToggleNDI.Size = new System.Drawing.Size(210, 59);
            this.btnToggleNDI.TabIndex = 2;
            this.btnToggleNDI.Text = "START NDI FEED";
            this.btnToggleNDI.UseVisualStyleBackColor = false;
            this.btnToggleNDI.Click += new System.EventHandler(this.btnToggleNDI_Click);
            // 
            // labelINNDI
            // 
            this.labelINNDI.AutoSize = true;
            this.labelINNDI.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelINNDI.ForeColor = System.Drawing.Color.White;
            this.labelINNDI.Location = new System.Drawing.Point(9, 20);
            this.labelINNDI.Name = "labelINNDI";
            this.labelINNDI.Size = new System.Drawing.Size(69, 13);
            this.labelINNDI.TabIndex = 14;
            this.labelINNDI.Text = "IN QUARILIX NDI";
            // 
            // labelPlayoutUDP
            // 
            this.labelPlayoutUDP.AutoSize = true;
            this.labelPlayoutUDP.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelPlayoutUDP.ForeColor = System.Drawing.Color.White;
            this.labelPlayoutUDP.Location = new System.Drawing.Point(109, 133);
            this.labelPlayoutUDP.Name = "labelPlayoutUDP";
            this.labelPlayoutUDP.Size = new System.Drawing.Size(30, 13);
            this.labelPlayoutUDP.TabIndex = 10;
            this.labelPlayoutUDP.Text = "UDP";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.labelINNDI);
            this.panel1.Controls.Add(this.labelClockUdpStatus);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.labelPlayoutUdpStatus);
            this.panel1.Controls.Add(this.labelOutItemView);
            this.panel1.Controls.Add(this.checkBoxOutItemView);
            this.panel1.Controls.Add(this.labelItemViewIp);
            this.panel1.Controls.Add(this.textBoxItemViewIp);
            this.panel1.Controls.Add(this.labelPlayoutCountdown);
            this.panel1.Controls.Add(this.textBoxItemViewUDP);
            this.panel1.Controls.Add(this.checkBoxPlayoutCountdown);
            this.panel1.Controls.Add(this.textBoxPlayoutUdpPort);
            this.panel1.Controls.Add(this.btnApplyItemViewOut);
            this.panel1.Controls.Add(this.btnApplyClockUdp);
            this.panel1.Controls.Add(this.btnApplyPlayoutUdp);
            this.panel1.Controls.Add(this.textBoxClockUdpPort);
            this.panel1.Controls.Add(this.labelItemViewUDP);
            this.panel1.Controls.Add(this.checkBoxNetworkClocks);
            this.panel1.Controls.Add(this.labelPlayoutUDP);
            this.panel1.Controls.Add(this.labelClockUdp);
            this.panel1.Location = new System.Drawing.Point(499, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(297, 459);
            this.panel1.TabIndex = 23;
            // 
            // label5
            // 
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Font = new System.Drawing.Font("Consolas", 7F);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.label5.Location = new System.Drawing.Point(12, 325);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(272, 63);
            this.label5.TabIndex = 22;
            this.label5.Text = "Outgoing ItemView UDP idle";
            // 
            // labelOutItemView
            // 
            this.labelOutItemView.AutoSize = true;
            this.labelOutItemView.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelOutItemView.ForeColor = System.Drawing.Color.White;
            this.labelOutItemView.Location = new System.Drawing.Point(8, 248);
            this.labelOutItemView.Name = "labelOutItemView";
            this.labelOutItemView.Size = new System.Drawing.Size(88, 13);
            this.labelOutItemView.TabIndex = 18;
            this.labelOutItemView.Text = "OUT ITEM VIEW";
            // 
            // checkBoxOutItemView
            // 
            this.checkBoxOutItemView.AutoSize = true;
            this.checkBoxOutItemView.Checked = true;
            this.checkBoxOutItemView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOutItemView.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxOutItemView.ForeColor = System.Drawing.Color.White;
            this.checkBoxOutItemView.Location = new System.Drawing.Point(99, 249);
            this.checkBoxOutItemView.Name = "checkBoxOutItemView";
            this.checkBoxOutItemView.Size = new System.Drawing.Size(12, 11);
            this.checkBoxOutItemView.TabIndex = 19;
            this.checkBoxOutItemView.UseVisualStyleBackColor = true;
            this.checkBoxOutItemView.CheckedChanged += new System.EventHandler(this.checkBoxItemViewUdp_CheckedChanged);
            // 
            // labelItemViewIp
            // 
            this.labelItemViewIp.AutoSize = true;
            this.labelItemViewIp.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelItemViewIp.ForeColor = System.Drawing.Color.White;
            this.labelItemViewIp.Location = new System.Drawing.Point(8, 273);
            this.labelItemViewIp.Name = "labelItemViewIp";
            this.labelItemViewIp.Size = new System.Drawing.Size(17, 13);
            this.labelItemViewIp.TabIndex = 24;
            this.labelItemViewIp.Text = "IP";
            // 
            // textBoxItemViewIp
            // 
            this.textBoxItemViewIp.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxItemViewIp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxItemViewIp.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBoxItemViewIp.ForeColor = System.Drawing.Color.White;
            this.textBoxItemViewIp.Location = new System.Drawing.Point(66, 269);
            this.textBoxItemViewIp.Name = "textBoxItemViewIp";
            this.textBoxItemViewIp.Size = new System.Drawing.Size(136, 22);
            this.textBoxItemViewIp.TabIndex = 25;
            this.textBoxItemViewIp.Text = "127.0.0.1";
            // 
            // textBoxItemViewUDP
            // 
            this.textBoxItemViewUDP.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.textBoxItemViewUDP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxItemViewUDP.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.textBoxItemViewUDP.ForeColor = System.Drawing.Color.White;
            this.textBoxItemViewUDP.Location = new System.Drawing.Point(66, 295);
            this.textBoxItemViewUDP.Name = "textBoxItemViewUDP";
            this.textBoxItemViewUDP.Size = new System.Drawing.Size(58, 22);
            this.textBoxItemViewUDP.TabIndex = 20;
            this.textBoxItemViewUDP.Text = "21101";
            // 
            // btnApplyItemViewOut
            // 
            this.btnApplyItemViewOut.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.btnApplyItemViewOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyItemViewOut.Font = new System.Drawing.Font("Segoe UI", 7.5F, System.Drawing.FontStyle.Bold);
            this.btnApplyItemViewOut.ForeColor = System.Drawing.Color.White;
            this.btnApplyItemViewOut.Location = new System.Drawing.Point(208, 294);
            this.btnApplyItemViewOut.Name = "btnApplyItemViewOut";
            this.btnApplyItemViewOut.Size = new System.Drawing.Size(76, 24);
            this.btnApplyItemViewOut.TabIndex = 21;
            this.btnApplyItemViewOut.Text = "APPLY";
            this.btnApplyItemViewOut.UseVisualStyleBackColor = false;
            this.btnApplyItemViewOut.Click += new System.EventHandler(this.btnApplyItemViewUdp_Click);
            // 
            // labelItemViewUDP
            // 
            this.labelItemViewUDP.AutoSize = true;
            this.labelItemViewUDP.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.labelItemViewUDP.ForeColor = System.Drawing.Color.White;
            this.labelItemViewUDP.Location = new System.Drawing.Point(8, 299);
            this.labelItemViewUDP.Name = "labelItemViewUDP";
            this.labelItemViewUDP.Size = new System.Drawing.Size(30, 13);
            this.labelItemViewUDP.TabIndex = 10;
            this.labelItemViewUDP.Text = "UDP";
            // 
            // HostCompanionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.ClientSize = new System.Drawing.Size(808, 515);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelTitleBar);
            this.Controls.Add(this.btnToggleNDI);
            this.Controls.Add(this.panelHM);
            this.Controls.Add(this.panelPHM);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "HostCompanionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QUARILIX Host Companion";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HostCompanionForm_Paint);
            this.panelTitleBar.ResumeLayout(false);
            this.panelTitleBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelPHM.ResumeLayout(false);
            this.panelPHM.PerformLayout();
            this.contextMenuStripListBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHostMsgBG)).EndInit();
            this.panelHM.ResumeLayout(false);
            this.panelHM.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
