/*
 * Shows a settings dialog that edits a CommsConfig. The constructor builds the controls, wires
 * Save and Cancel, lays the inputs out in three columns, and only then loads the config values
 * into them. Save normalizes the command texts, writes every field back into _config, calls its
 * Save method, sets SettingsChanged and closes with DialogResult OK. Cancel closes without
 * touching the config. The START, STOP and RESTART buttons only raise events for the owner to
 * handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorviRen
{
    public class MacroSettingsForm : Form
    {
        /// <summary>
        /// Read in the constructor and written back only by BtnSave_Click; Cancel leaves it as it
        /// was.
        /// </summary>
        private CommsConfig _config;

        /// <summary>
        /// Becomes true only after _config.Save returns; it stays false on Cancel, when the window
        /// is closed directly, or if Save throws.
        /// </summary>
        public bool SettingsChanged { get; private set; } = false;

        /// <summary>
        /// Raised by the engine buttons built in SetupCustomUI. The form does nothing else on these
        /// clicks and never touches the config for them; with no subscriber a click has no effect.
        /// </summary>
        public event Action? OnStartRequested;
        public event Action? OnStopRequested;
        public event Action? OnRestartRequested;

        public MacroSettingsForm(CommsConfig config)
        {
            _config = config;
            // Must run first, because every control field is null until it creates them, and the
            // handlers and layout below use them.
            InitializeComponent();
            btnSave.Click += BtnSave_Click;
            btnCancel.Click += BtnCancel_Click;

            // Has to run before the values are assigned. AddLabelInput raises the port spinners'
            // Maximum from the NumericUpDown default of 100 to 65535, so assigning a port such as
            // 8080 earlier would throw ArgumentOutOfRangeException. It also sets Minimum to 1, so
            // a stored port of 0 or above 65535 still throws here.
            SetupCustomUI();

            // Populate current values
            numMacroPort.Value = _config.MacroPort;
            numStreamlabsPort.Value = _config.StreamlabsPort;

            // Command strings are shown as stored; they are only normalized on save.
            txtCmdPlay.Text = _config.CmdPlay;
            txtCmdPause.Text = _config.CmdPause;
            txtCmdStop.Text = _config.CmdStop;
            txtCmdNext.Text = _config.CmdNext;
            txtCmdPrev.Text = _config.CmdPrev;
            txtCmdLoopFile.Text = _config.CmdLoopFile;
            txtCmdLoopList.Text = _config.CmdLoopList;
            txtCmdLoopAll.Text = _config.CmdLoopAll;
            txtCmdLoopToggle.Text = _config.CmdLoopToggle;
            txtCmdAddNext.Text = _config.CmdAddNext;
            txtCmdDuplicate.Text = _config.CmdDuplicate;
            txtCmdRemove.Text = _config.CmdRemove;
            txtCmdMuteNdi.Text = _config.CmdMuteNdi;
            txtCmdUnmuteNdi.Text = _config.CmdUnmuteNdi;
            txtCmdMuteMonitor.Text = _config.CmdMuteMonitor;
            txtCmdUnmuteMonitor.Text = _config.CmdUnmuteMonitor;
            txtCmdSetIn.Text = _config.CmdSetIn;
            txtCmdSetOut.Text = _config.CmdSetOut;
            txtCmdToggleAudio.Text = _config.CmdToggleAudio;

            txtItemViewIp.Text = _config.ItemViewIp;
            // This spinner does not go through AddLabelInput, so its range is widened here and its
            // Minimum stays at 0. The clamp stops out-of-range stored values from throwing: 70000
            // shows as 65535 and -5 shows as 0.
            numItemViewPort.Maximum = 65535;
            numItemViewPort.Value = Math.Clamp(_config.ItemViewPort, 0, 65535);
        }

        /// <summary>
        /// Shared palette, so every control added by SetupCustomUI and its helpers gets the same
        /// dark theme.
        /// </summary>
        private static readonly Color QuarilixBlue = Color.FromArgb(48, 159, 242);
        private static readonly Color QuarilixDark = Color.FromArgb(18, 18, 18);
        private static readonly Color QuarilixPanel = Color.FromArgb(33, 33, 35);
        private static readonly Color QuarilixInput = Color.FromArgb(43, 43, 45);
        private static readonly Color QuarilixBorder = Color.FromArgb(84, 84, 88);
        private static readonly Color QuarilixText = Color.White;
        private static readonly Color QuarilixMuted = Color.FromArgb(185, 190, 200);

        /// <summary>
        /// Replaces the designer's size, colors and title, then places the inputs on pnlScroll in
        /// three columns 344 pixels apart. Each column starts at y = 86, below the brand bar, and
        /// moves down through AddHeader and AddLabelInput via the shared ref currY.
        /// </summary>
        private void SetupCustomUI()
        {
            // Macro operations dashboard sizing (3-column grid layout, 1080x650)
            this.Size = new Size(1080, 650);
            // Tying the minimum to the start size keeps the three 306-pixel columns from being
            // clipped; the third column spans x = 704 to 1010.
            this.MinimumSize = new Size(1080, 650);
            this.BackColor = QuarilixDark;
            this.ForeColor = QuarilixText;
            this.Font = new Font("Segoe UI", 9f);
            this.Text = "QUARILIX PLAYOUT - MACRO AUTOMATION DASHBOARD";

            pnlScroll.BackColor = QuarilixDark;
            pnlScroll.Padding = new Padding(14, 12, 14, 12);
            pnlButtons.BackColor = QuarilixDark;
            // Overrides the designer height of 60. These values win because this method runs after
            // InitializeComponent.
            pnlButtons.Height = 78;

            // Restyles the two buttons the designer created. StyleActionButton derives their hover
            // and pressed colors from the back color.
            StyleActionButton(btnSave, QuarilixBlue, Color.Black, QuarilixBlue);
            StyleActionButton(btnCancel, Color.FromArgb(42, 42, 44), QuarilixMuted, QuarilixBorder);

            // Brand Header area
            Panel brandBar = new Panel();
            brandBar.Left = 0;
            brandBar.Top = 0;
            // 1016 covers the third column's right edge at 1010; the right anchor then stretches
            // the bar with the panel.
            brandBar.Width = 1016;
            brandBar.Height = 58;
            brandBar.BackColor = Color.FromArgb(20, 20, 22);
            brandBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Draws a 3-pixel accent line along the bottom edge. It reads the bar's current size
            // on every paint, so the line follows resizing.
            brandBar.Paint += (sender, e) =>
            {
                using var brush = new SolidBrush(QuarilixBlue);
                e.Graphics.FillRectangle(brush, 0, brandBar.Height - 3, brandBar.Width, 3);
            };
            pnlScroll.Controls.Add(brandBar);

            Label lblTitle = new Label();
            lblTitle.Text = "QUARILIX Playout Automation";
            lblTitle.Left = 18;
            lblTitle.Top = 11;
            lblTitle.Width = 420;
            lblTitle.Height = 26;
            lblTitle.ForeColor = QuarilixText;
            lblTitle.Font = new Font("Segoe UI Semibold", 16f, FontStyle.Bold);
            brandBar.Controls.Add(lblTitle);

            Label lblSubtitle = new Label();
            lblSubtitle.Text = "FIFINE, Elgato, and Stream Deck trigger configuration";
            lblSubtitle.Left = 20;
            lblSubtitle.Top = 36;
            lblSubtitle.Width = 520;
            lblSubtitle.Height = 18;
            lblSubtitle.ForeColor = QuarilixMuted;
            lblSubtitle.Font = new Font("Segoe UI", 8.5f);
            brandBar.Controls.Add(lblSubtitle);

            // Column 1 (x = 16)
            int col1X = 16;
            // Column 1 trace: the header at 86 moves y to 120, the two port rows end at 190, the
            // gap gives 210, the next header gives 244, and the five command rows end at 419.
            int currY = 86;
            AddHeader("NETWORK PORTS", col1X, ref currY);
            AddLabelInput("Macro Port:", numMacroPort, col1X, ref currY);
            AddLabelInput("Streamlabs Port:", numStreamlabsPort, col1X, ref currY);

            // An extra 20 pixels separate groups within one column.
            currY += 20;
            AddHeader("TRANSPORT CONTROL", col1X, ref currY);
            AddLabelInput("Play:", txtCmdPlay, col1X, ref currY);
            AddLabelInput("Pause:", txtCmdPause, col1X, ref currY);
            AddLabelInput("Stop:", txtCmdStop, col1X, ref currY);
            AddLabelInput("Next:", txtCmdNext, col1X, ref currY);
            AddLabelInput("Previous:", txtCmdPrev, col1X, ref currY);

            // Column 2 (x = 360)
            int col2X = 360;
            // Each column restarts at the same top so that the three columns line up.
            currY = 86;
            AddHeader("LOOP MODES", col2X, ref currY);
            AddLabelInput("Loop Single:", txtCmdLoopFile, col2X, ref currY);
            AddLabelInput("Loop List:", txtCmdLoopList, col2X, ref currY);
            AddLabelInput("Loop All:", txtCmdLoopAll, col2X, ref currY);
            AddLabelInput("Toggle Loop:", txtCmdLoopToggle, col2X, ref currY);

            currY += 20;
            AddHeader("PLAYLIST ACTIONS", col2X, ref currY);
            AddLabelInput("Add to Next:", txtCmdAddNext, col2X, ref currY);
            AddLabelInput("Duplicate:", txtCmdDuplicate, col2X, ref currY);
            AddLabelInput("Remove:", txtCmdRemove, col2X, ref currY);

            // Column 3 (x = 704)
            int col3X = 704;
            currY = 86;
            AddHeader("AUDIO CONTROL", col3X, ref currY);
            AddLabelInput("Mute NDI:", txtCmdMuteNdi, col3X, ref currY);
            AddLabelInput("Unmute NDI:", txtCmdUnmuteNdi, col3X, ref currY);
            AddLabelInput("Mute Monitor:", txtCmdMuteMonitor, col3X, ref currY);
            AddLabelInput("Unmute Monitor:", txtCmdUnmuteMonitor, col3X, ref currY);
            AddLabelInput("Toggle All Audio:", txtCmdToggleAudio, col3X, ref currY);

            currY += 20;
            AddHeader("CLIPPING & MARKERS", col3X, ref currY);
            AddLabelInput("Set In:", txtCmdSetIn, col3X, ref currY);
            AddLabelInput("Set Out:", txtCmdSetOut, col3X, ref currY);

            // Column 3 is at 419 after its two groups. This 30-pixel gap puts the engine header at
            // 449 and the buttons at 483, with their bottoms at 519. AutoScroll on pnlScroll lets
            // the user reach anything below the visible area.
            currY += 30;
            AddHeader("MACRO ENGINE CONTROL", col3X, ref currY);
            // The buttons are 86, 86 and 104 pixels wide at offsets 10, 106 and 202, leaving
            // 10-pixel gaps. They are added straight to pnlScroll rather than through
            // AddLabelInput.
            Button btnStartEngine = new Button { Text = "START", Top = currY, Left = col3X + 10, Width = 86, Height = 36 };
            StyleActionButton(btnStartEngine, Color.FromArgb(30, 58, 38), Color.FromArgb(120, 255, 150), Color.FromArgb(65, 190, 90));
            btnStartEngine.Click += (s, e) => OnStartRequested?.Invoke();

            Button btnStopEngine = new Button { Text = "STOP", Top = currY, Left = col3X + 106, Width = 86, Height = 36 };
            StyleActionButton(btnStopEngine, Color.FromArgb(60, 31, 33), Color.FromArgb(255, 92, 92), Color.FromArgb(215, 58, 66));
            btnStopEngine.Click += (s, e) => OnStopRequested?.Invoke();

            Button btnRestartEngine = new Button { Text = "RESTART", Top = currY, Left = col3X + 202, Width = 104, Height = 36 };
            StyleActionButton(btnRestartEngine, Color.FromArgb(66, 50, 20), Color.FromArgb(255, 191, 73), Color.FromArgb(225, 159, 20));
            btnRestartEngine.Click += (s, e) => OnRestartRequested?.Invoke();

            pnlScroll.Controls.Add(btnStartEngine);
            pnlScroll.Controls.Add(btnStopEngine);
            pnlScroll.Controls.Add(btnRestartEngine);
        }

        /// <summary>
        /// Places a group title at (x, y) and moves y down by 34, which is 8 pixels more than the
        /// label height, so the first row below has some space.
        /// </summary>
        private void AddHeader(string text, int x, ref int y)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.Top = y;
            lbl.Left = x;
            lbl.Width = 306;
            lbl.Height = 26;
            lbl.ForeColor = QuarilixBlue;
            lbl.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            pnlScroll.Controls.Add(lbl);
            y += 34;
        }

        /// <summary>
        /// Lays out one row: a 110-pixel label at x + 10 and the input at x + 125, 172 pixels wide.
        /// The input ends at x + 297, inside the 306-pixel header width. Moves y down by 35 for
        /// each row.
        /// </summary>
        private void AddLabelInput(string label, Control input, int x, ref int y)
        {
            Label lbl = new Label();
            lbl.Text = label;
            // The 3-pixel offset centers the 20-pixel label against the 24-pixel input.
            lbl.Top = y + 3;
            lbl.Left = x + 10;
            lbl.Width = 110;
            lbl.Height = 20;
            lbl.ForeColor = QuarilixMuted;

            input.Top = y;
            input.Left = x + 125;
            input.Width = 172;
            input.Height = 24;
            input.BackColor = QuarilixInput;
            input.ForeColor = QuarilixText;
            input.Font = new Font("Segoe UI", 9f);
            // Every NumericUpDown passed here gets the range 1 to 65535. The constructor relies on
            // this before it assigns the port values.
            if (input is NumericUpDown numeric)
            {
                numeric.Minimum = 1;
                numeric.Maximum = 65535;
                numeric.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (input is TextBox textBox)
            {
                textBox.BorderStyle = BorderStyle.FixedSingle;
            }

            pnlScroll.Controls.Add(lbl);
            pnlScroll.Controls.Add(input);
            y += 35;
        }

        /// <summary>
        /// Used for Save, Cancel and the engine buttons. Hover is 8 percent lighter and pressed is
        /// 8 percent darker than the back color. UseVisualStyleBackColor must be false or the back
        /// color is not painted.
        /// </summary>
        private static void StyleActionButton(Button button, Color backColor, Color foreColor, Color borderColor)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = backColor;
            button.ForeColor = foreColor;
            button.Font = new Font("Segoe UI Semibold", 9f, FontStyle.Bold);
            button.FlatAppearance.BorderColor = borderColor;
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.MouseOverBackColor = ControlPaint.Light(backColor, 0.08f);
            button.FlatAppearance.MouseDownBackColor = ControlPaint.Dark(backColor, 0.08f);
            button.UseVisualStyleBackColor = false;
        }

        /// <summary>
        /// Copies every field into _config, then saves and closes. Command text is trimmed and
        /// lowercased with the current culture, so "  Play " is stored as "play", and a blank field
        /// is stored as an empty string. The IP text is stored exactly as typed. If Save throws,
        /// the form stays open and SettingsChanged stays false.
        /// </summary>
        private void BtnSave_Click(object? sender, EventArgs e)
        {
            // Casting the decimal Value to int is within range because the spinners allow at most
            // 65535.
            _config.MacroPort = (int)numMacroPort.Value;
            _config.StreamlabsPort = (int)numStreamlabsPort.Value;
            
            _config.CmdPlay = txtCmdPlay.Text.Trim().ToLower();
            _config.CmdPause = txtCmdPause.Text.Trim().ToLower();
            _config.CmdStop = txtCmdStop.Text.Trim().ToLower();
            _config.CmdNext = txtCmdNext.Text.Trim().ToLower();
            _config.CmdPrev = txtCmdPrev.Text.Trim().ToLower();
            _config.CmdLoopFile = txtCmdLoopFile.Text.Trim().ToLower();
            _config.CmdLoopList = txtCmdLoopList.Text.Trim().ToLower();
            _config.CmdLoopAll = txtCmdLoopAll.Text.Trim().ToLower();
            _config.CmdLoopToggle = txtCmdLoopToggle.Text.Trim().ToLower();
            _config.CmdAddNext = txtCmdAddNext.Text.Trim().ToLower();
            _config.CmdDuplicate = txtCmdDuplicate.Text.Trim().ToLower();
            _config.CmdRemove = txtCmdRemove.Text.Trim().ToLower();
            _config.CmdMuteNdi = txtCmdMuteNdi.Text.Trim().ToLower();
            _config.CmdUnmuteNdi = txtCmdUnmuteNdi.Text.Trim().ToLower();
            _config.CmdMuteMonitor = txtCmdMuteMonitor.Text.Trim().ToLower();
            _config.CmdUnmuteMonitor = txtCmdUnmuteMonitor.Text.Trim().ToLower();
            _config.CmdSetIn = txtCmdSetIn.Text.Trim().ToLower();
            _config.CmdSetOut = txtCmdSetOut.Text.Trim().ToLower();
            _config.CmdToggleAudio = txtCmdToggleAudio.Text.Trim().ToLower();

            // Persist ItemView connection settings
            _config.ItemViewIp = txtItemViewIp.Text;
            _config.ItemViewPort = (int)numItemViewPort.Value;

            // Saving before DialogResult is set means a caller that sees OK can rely on the config
            // already being persisted.
            _config.Save();
            SettingsChanged = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object? sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it is null here and only
            // base.Dispose, which disposes the form's child controls, does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates every control field and sets designer defaults; SetupCustomUI later replaces
        /// most of these sizes, colors and positions. BeginInit and EndInit bracket the spinners so
        /// their property changes are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            this.numMacroPort = new System.Windows.Forms.NumericUpDown();
            this.numStreamlabsPort = new System.Windows.Forms.NumericUpDown();
            this.txtItemViewIp = new System.Windows.Forms.TextBox();
            this.numItemViewPort = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.txtCmdPlay = new System.Windows.Forms.TextBox();
            this.txtCmdPause = new System.Windows.Forms.TextBox();
            this.txtCmdStop = new System.Windows.Forms.TextBox();
            this.txtCmdNext = new System.Windows.Forms.TextBox();
            this.txtCmdPrev = new System.Windows.Forms.TextBox();
            this.txtCmdLoopFile = new System.Windows.Forms.TextBox();
            this.txtCmdLoopList = new System.Windows.Forms.TextBox();
            this.txtCmdLoopAll = new System.Windows.Forms.TextBox();
            this.txtCmdLoopToggle = new System.Windows.Forms.TextBox();
            this.txtCmdAddNext = new System.Windows.Forms.TextBox();
            this.txtCmdDuplicate = new System.Windows.Forms.TextBox();
            this.txtCmdRemove = new System.Windows.Forms.TextBox();
            this.txtCmdMuteNdi = new System.Windows.Forms.TextBox();
            this.txtCmdUnmuteNdi = new System.Windows.Forms.TextBox();
            this.txtCmdMuteMonitor = new System.Windows.Forms.TextBox();
            this.txtCmdUnmuteMonitor = new System.Windows.Forms.TextBox();
            this.txtCmdSetIn = new System.Windows.Forms.TextBox();
            this.txtCmdSetOut = new System.Windows.Forms.TextBox();
            this.txtCmdToggleAudio = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numMacroPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStreamlabsPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numItemViewPort)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();

            // Layout pnlScroll (fills everything)
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlScroll.Location = new System.Drawing.Point(10, 10);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(320, 510);
            this.pnlScroll.TabIndex = 0;

            // Layout pnlButtons (docks bottom)
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(10, 520);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlButtons.Size = new System.Drawing.Size(320, 60);
            this.pnlButtons.TabIndex = 1;

            // btnSave
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(48, 159, 242);
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.btnSave.ForeColor = System.Drawing.Color.Black;
            this.btnSave.Location = new System.Drawing.Point(180, 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(140, 50);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "SAVE CHANGES";
            this.btnSave.UseVisualStyleBackColor = false;

            // btnCancel
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.Gray;
            this.btnCancel.Location = new System.Drawing.Point(0, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 50);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;

            // MacroSettingsForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.ClientSize = new System.Drawing.Size(340, 590);
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MacroSettingsForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Communication Settings";

            ((System.ComponentModel.ISupportInitialize)(this.numMacroPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStreamlabsPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numItemViewPort)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer? components = null;
        private System.Windows.Forms.NumericUpDown numMacroPort;
        private System.Windows.Forms.NumericUpDown numStreamlabsPort;
        private System.Windows.Forms.TextBox txtItemViewIp;
        private System.Windows.Forms.NumericUpDown numItemViewPort;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlScroll;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.TextBox txtCmdPlay;
        private System.Windows.Forms.TextBox txtCmdPause;
        private System.Windows.Forms.TextBox txtCmdStop;
        private System.Windows.Forms.TextBox txtCmdNext;
        private System.Windows.Forms.TextBox txtCmdPrev;
        private System.Windows.Forms.TextBox txtCmdLoopFile;
        private System.Windows.Forms.TextBox txtCmdLoopList;
        private System.Windows.Forms.TextBox txtCmdLoopAll;
        private System.Windows.Forms.TextBox txtCmdLoopToggle;
        private System.Windows.Forms.TextBox txtCmdAddNext;
        private System.Windows.Forms.TextBox txtCmdDuplicate;
        private System.Windows.Forms.TextBox txtCmdRemove;
        private System.Windows.Forms.TextBox txtCmdMuteNdi;
        private System.Windows.Forms.TextBox txtCmdUnmuteNdi;
        private System.Windows.Forms.TextBox txtCmdMuteMonitor;
        private System.Windows.Forms.TextBox txtCmdUnmuteMonitor;
        private System.Windows.Forms.TextBox txtCmdSetIn;
        private System.Windows.Forms.TextBox txtCmdSetOut;
        private System.Windows.Forms.TextBox txtCmdToggleAudio;

        #endregion
    }
}
