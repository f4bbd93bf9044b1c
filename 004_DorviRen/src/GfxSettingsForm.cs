using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorviRen
{
    /// <summary>
    /// Edits the passed CommsConfig in place; Cancel leaves it untouched.
    /// </summary>
    public class GfxSettingsForm : Form
    {
        private readonly CommsConfig _config;
        
        // --- ItemView & Host Companion IP / Port ---
        private TextBox txtItemViewIp = new TextBox();
        private NumericUpDown numItemViewPort = new NumericUpDown();
        private CheckBox chkHostCompanion = new CheckBox();
        private TextBox txtHostCompanionIp = new TextBox();
        private NumericUpDown numHostCompanionPort = new NumericUpDown();
        private Button btnSave = new Button();
        private Button btnCancel = new Button();

        public bool SettingsChanged { get; private set; }

        public GfxSettingsForm(CommsConfig config)
        {
            _config = config;
            InitializeComponent();
            // SetupUI must run before the values are loaded, since it sets the port range and the
            // CheckedChanged handler the loads below depend on.
            SetupUI();
            
            // Load Values
            txtItemViewIp.Text = _config.ItemViewIp;
            // ClampPort runs before the assignment because SetupUI has already fixed this control
            // to 1..65535; assigning an out-of-range saved port directly would throw, so 0 or
            // 70000 falls back to 21102.
            numItemViewPort.Value = ClampPort(_config.ItemViewPort, 21102);
            chkHostCompanion.Checked = _config.HostCompanionCountdownEnabled;
            txtHostCompanionIp.Text = _config.HostCompanionIp;
            numHostCompanionPort.Value = ClampPort(_config.HostCompanionPort, 21103);
            
            // Called explicitly because the handler only fires on a change; a config that leaves
            // the box unchecked would otherwise leave the host companion fields enabled.
            UpdateHostCompanionEnabledState();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "BROADCAST UDP / PORTS";
            this.Size = new Size(500, 430);
            this.BackColor = Color.FromArgb(25, 25, 25);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.ResumeLayout(false);
        }

        private void SetupUI()
        {
            int y = 25;
            
            // Header
            var lblHead = new Label { Text = "COUNTDOWN UDP DESTINATIONS", Top = y, Left = 20, Width = 430, Height = 30, ForeColor = Color.FromArgb(48, 159, 242), Font = new Font("Segoe UI", 11, FontStyle.Bold), BackColor = Color.Transparent };
            this.Controls.Add(lblHead);
            y += 45;

            // ItemView Section
            AddSectionLabel("ITEMVIEW", y);
            y += 32;
            
            AddEndpointRow("IP:", txtItemViewIp, y);
            y += 40;
            AddEndpointRow("Port:", numItemViewPort, y);
            y += 54;

            // Host Companion Section
            chkHostCompanion.Text = "HOST COMPANION COUNTDOWN";
            chkHostCompanion.Top = y;
            chkHostCompanion.Left = 20;
            chkHostCompanion.Width = 260;
            chkHostCompanion.Height = 24;
            chkHostCompanion.ForeColor = Color.FromArgb(48, 159, 242);
            chkHostCompanion.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            chkHostCompanion.BackColor = Color.Transparent;
            chkHostCompanion.CheckedChanged += (s, e) => UpdateHostCompanionEnabledState();
            this.Controls.Add(chkHostCompanion);
            y += 38;

            AddEndpointRow("IP:", txtHostCompanionIp, y);
            y += 40;
            AddEndpointRow("Port:", numHostCompanionPort, y);
            
            // Footer Buttons
            var pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 75, BackColor = Color.FromArgb(35, 35, 35), Padding = new Padding(15) };
            btnSave.Text = "SAVE SETTINGS";
            btnSave.Dock = DockStyle.Right;
            btnSave.Width = 150;
            btnSave.FlatStyle = FlatStyle.Flat;
            btnSave.BackColor = Color.FromArgb(48, 159, 242);
            btnSave.ForeColor = Color.Black;
            btnSave.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            btnSave.Click += BtnSave_Click;
            btnCancel.Text = "CANCEL";
            btnCancel.Dock = DockStyle.Left;
            btnCancel.Width = 100;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.Gray;
            btnCancel.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };
            // Docking uses reverse add order, so these two sit at opposite edges of the panel's
            // padded area.
            pnlBottom.Controls.Add(btnSave);
            pnlBottom.Controls.Add(btnCancel);
            // Added after the positioned controls; with Dock Bottom it takes the last 75 pixels,
            // below the rows ending near y 290.
            this.Controls.Add(pnlBottom);
        }

        private void AddSectionLabel(string text, int y)
        {
            var lblSect = new Label { Text = text, Top = y, Left = 20, Width = 430, Height = 24, ForeColor = Color.White, Font = new Font("Segoe UI", 10, FontStyle.Bold), BackColor = Color.Transparent };
            this.Controls.Add(lblSect);
        }

        private void AddEndpointRow(string labelText, Control input, int y)
        {
            var lblLabel = new Label { Text = labelText, Top = y + 3, Left = 30, Width = 100, ForeColor = Color.FromArgb(180, 180, 180), BackColor = Color.Transparent };
            input.Top = y;
            input.Left = 140;
            input.Width = 300;
            input.BackColor = Color.FromArgb(45, 45, 45);
            input.ForeColor = Color.White;
            
            if (input is TextBox txt) txt.BorderStyle = BorderStyle.FixedSingle;
            // Minimum is raised from 0 to 1 so a saved port can never be 0.
            if (input is NumericUpDown num) { num.Minimum = 1; num.Maximum = 65535; num.BorderStyle = BorderStyle.FixedSingle; }

            this.Controls.Add(lblLabel);
            this.Controls.Add(input);
        }

        private void UpdateHostCompanionEnabledState()
        {
            txtHostCompanionIp.Enabled = chkHostCompanion.Checked;
            numHostCompanionPort.Enabled = chkHostCompanion.Checked;
        }

        /// <summary>
        /// Returns port when it is within 1..65535, otherwise fallback, matching the NumericUpDown
        /// bounds set in AddEndpointRow. Example: ClampPort(0, 21103) gives 21103, ClampPort(8080,
        /// 21103) gives 8080.
        /// </summary>
        private decimal ClampPort(int port, int fallback)
        {
            return port > 0 && port <= 65535 ? port : fallback;
        }

        /// <summary>
        /// Save runs before SettingsChanged and DialogResult are set, so an exception from Save
        /// leaves the dialog open and unflagged.
        /// </summary>
        private void BtnSave_Click(object? sender, EventArgs e)
        {
            _config.ItemViewIp = txtItemViewIp.Text.Trim();
            _config.ItemViewPort = (int)numItemViewPort.Value;
            _config.HostCompanionCountdownEnabled = chkHostCompanion.Checked;
            // The host companion address and port are saved even when the switch is off, so
            // re-enabling restores them.
            _config.HostCompanionIp = txtHostCompanionIp.Text.Trim();
            _config.HostCompanionPort = (int)numHostCompanionPort.Value;
            _config.Save();
            SettingsChanged = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
