/*
 * Dialogs and helpers for the main form. It builds a modal picker over search results, paints
 * round thumbnail badges that turn grey for inactive players, and shows a single reusable
 * inspector window with clip details. It also rebuilds both macro servers from the shared comms
 * configuration. RestartMacroServers stops the old servers, creates new ones, copies the command
 * keywords into them through ApplyCommandKeywords, and only then starts them.
 */
using LibVLCSharp.Shared;
using LibVLCSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using ExcelDataReader;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the dialog modally and returns the chosen entries. Closing the window or pressing
        /// CANCEL returns null. ADD SELECTED with nothing checked returns an empty list, so callers
        /// can tell "cancelled" apart from "none chosen".
        /// </summary>
        private List<string> ShowSearchSelectionDialog(List<string> results) {
            var selected = new List<string>();
            Form dialog = new Form { 
                Text = "Search Results - Select Files", 
                Width = 700, 
                Height = 500, 
                StartPosition = FormStartPosition.CenterParent, 
                BackColor = Color.FromArgb(30, 30, 30), 
                ForeColor = Color.White, 
                FormBorderStyle = FormBorderStyle.FixedToolWindow 
            };

            Label lbl = new Label { Text = $"Found {results.Count} matches. Select files to import:", Dock = DockStyle.Top, Height = 30, Padding = new Padding(10, 5, 0, 0), Font = new Font("Segoe UI", 10, FontStyle.Bold) };
            CheckedListBox clb = new CheckedListBox { Dock = DockStyle.Fill, BackColor = Color.FromArgb(40, 40, 40), ForeColor = Color.White, BorderStyle = BorderStyle.None, CheckOnClick = true, Font = new Font("Consolas", 9), Margin = new Padding(10) };
            foreach (string r in results) clb.Items.Add(r);

            Button btnAdd = new Button { Text = "ADD SELECTED", Dock = DockStyle.Left, Width = 150, FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.Black, Font = new Font("Segoe UI", 9, FontStyle.Bold) };
            Button btnAll = new Button { Text = "ADD ALL", Dock = DockStyle.Left, Width = 150, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(60, 60, 60), ForeColor = Color.White, Font = new Font("Segoe UI", 9, FontStyle.Bold) };
            Button btnCancel = new Button { Text = "CANCEL", Dock = DockStyle.Right, Width = 100, FlatStyle = FlatStyle.Flat, ForeColor = Color.Gray };

            Panel pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 50, Padding = new Padding(10), BackColor = Color.FromArgb(35, 35, 35) };
            // Left-docked controls are laid out in reverse order of adding. The buttons therefore
            // read ADD SELECTED, a 10 px gap, then ADD ALL from the left, with CANCEL docked at
            // the right.
            pnlBottom.Controls.Add(btnAll); pnlBottom.Controls.Add(new Panel { Dock = DockStyle.Left, Width = 10 }); pnlBottom.Controls.Add(btnAdd); pnlBottom.Controls.Add(btnCancel);

            Panel pnlTitle = new Panel { Dock = DockStyle.Top, Height = 50, BackColor = Color.FromArgb(20, 20, 20) };
            Panel accent = new Panel { Dock = DockStyle.Bottom, Height = 3, BackColor = _accentColor };
            pnlTitle.Controls.Add(accent);
            string logoPath = @"D:\Owner\CC\QUARILIX\QUARILIX NDI Assets\QUARILIX-Logo-T_GalnoNor.png";
            if (File.Exists(logoPath)) pnlTitle.Controls.Add(new PictureBox { Image = Image.FromFile(logoPath), SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(120, 40), Location = new Point(10, 5) });
            Label title = new Label { Text = "SEARCH RESULTS", ForeColor = _accentColor, Font = new Font("Segoe UI", 10, FontStyle.Bold), Location = new Point(File.Exists(logoPath) ? 140 : 15, 15), AutoSize = true };
            pnlTitle.Controls.Add(title);

            // The fill list is added first and the title panel last. Docking then places the title
            // at the very top, the bottom bar next, the label under the title, and gives the list
            // whatever space remains.
            dialog.Controls.Add(clb); dialog.Controls.Add(lbl); dialog.Controls.Add(pnlBottom); dialog.Controls.Add(pnlTitle);
            // The dialog ends up 440 high, replacing the 500 given when it was created.
            clb.Location = new Point(0, 55); lbl.Location = new Point(10, 310); pnlBottom.Location = new Point(0, 340); dialog.Height = 440;

            // Setting DialogResult on a modal form closes it, so each handler fills the list and
            // then ends ShowDialog.
            btnAdd.Click += (s, e) => { foreach (var item in clb.CheckedItems) selected.Add(item.ToString()); dialog.DialogResult = DialogResult.OK; };
            btnAll.Click += (s, e) => { foreach (var item in clb.Items) selected.Add(item.ToString()); dialog.DialogResult = DialogResult.OK; };
            btnCancel.Click += (s, e) => { dialog.DialogResult = DialogResult.Cancel; };

            if (dialog.ShowDialog() == DialogResult.OK) return selected;
            return (null as List<string>)!;
        }

        /// <summary>
        /// Fills a colored ellipse behind the thumbnail, then draws the thumbnail, in grayscale on inactive players.
        /// </summary>
        private void DrawThemedBackground(Graphics g, PictureBox pic, Color color, bool isActive) {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The ellipse is inset by 2 px and shrunk by 5 px so its edge stays inside the box.
            // For example, a 40×40 box gets a 35×35 circle starting at (2,2).
            using (var brush = new SolidBrush(color)) g.FillEllipse(brush, 2, 2, pic.Width - 5, pic.Height - 5); 
            if (pic.Image != null) {
                if (isActive) { g.DrawImage(pic.Image, 0, 0, pic.Width, pic.Height); } 
                else { 
                    // Each output channel gets 0.3 of red, 0.59 of green and 0.11 of blue, so all
                    // three carry the same value. Alpha passes through unchanged, which keeps
                    // transparent edges transparent.
                    float[][] colorMatrixElements = { 
                        new float[] {0.3f, 0.3f, 0.3f, 0, 0}, 
                        new float[] {0.59f, 0.59f, 0.59f, 0, 0}, 
                        new float[] {0.11f, 0.11f, 0.11f, 0, 0}, 
                        new float[] {0,     0,     0,     1, 0}, 
                        new float[] {0,     0,     0,     0, 1} 
                    }; 
                    using (var attributes = new ImageAttributes()) { 
                        attributes.SetColorMatrix(new ColorMatrix(colorMatrixElements)); 
                        g.DrawImage(pic.Image, new Rectangle(0, 0, pic.Width, pic.Height), 0, 0, pic.Image.Width, pic.Image.Height, GraphicsUnit.Pixel, attributes); 
                    } 
                } 
            }
        }

        /// <summary>
        /// Nothing happens for a null item or one without the requested thumbnail, so an existing
        /// inspector keeps showing its previous clip.
        /// </summary>
        private void ShowImageInfo(PlaylistItem item, bool isSecondary) {
            if (item == null) return;
            Image? thumb = isSecondary ? item.Thumbnail2 : item.Thumbnail;
            if (thumb == null) return;

            string fileSizeStr = "Unknown";
            try { 
                long bytes = new FileInfo(item.FilePath).Length; 
                // Only files over 1 GiB are shown in GB. For example, 1,610,612,736 bytes gives
                // 1.50 GB, while exactly 1,073,741,824 bytes gives 1024.00 MB. Any failure reading
                // the file leaves "Unknown".
                if (bytes > 1024 * 1024 * 1024) fileSizeStr = $"{(double)bytes / 1024 / 1024 / 1024:F2} GB";
                else fileSizeStr = $"{(double)bytes / 1024 / 1024:F2} MB";
            } catch { }

            // One inspector window is shared by all calls. It is rebuilt only after the user has
            // closed it and it has been disposed; otherwise the same window and controls are
            // reused.
            if (_inspectorForm == null || _inspectorForm.IsDisposed) {
                _inspectorForm = new Form { 
                    Text = "CLIP INSPECTOR", 
                    Size = new Size(900, 700), 
                    StartPosition = FormStartPosition.CenterParent, 
                    BackColor = Color.FromArgb(30, 30, 30), 
                    ForeColor = Color.White, 
                    FormBorderStyle = FormBorderStyle.SizableToolWindow, 
                    TopMost = true 
                };
                _inspectorPic = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
                Panel pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 140, BackColor = Color.FromArgb(40, 40, 40), Padding = new Padding(20) };
                _inspectorLbl = new Label { Dock = DockStyle.Fill, Font = new Font("Segoe UI", 11, FontStyle.Regular), TextAlign = ContentAlignment.TopLeft };
                pnlBottom.Controls.Add(_inspectorLbl);
                _inspectorForm.Controls.Add(_inspectorPic); _inspectorForm.Controls.Add(pnlBottom);
                _inspectorForm.Show(this);
            }

            var screen = Screen.FromControl(this);
            // The window is recentred on the screen holding the main form on every call, including
            // reuse. This overrides any position the user dragged it to.
            _inspectorForm.Location = new Point(screen.Bounds.X + (screen.Bounds.Width - _inspectorForm.Width) / 2, screen.Bounds.Y + (screen.Bounds.Height - _inspectorForm.Height) / 2);
            _inspectorForm.Text = "INSPECTING: " + item.Title;
            _inspectorPic.Image = thumb;
            _inspectorLbl.Text = $"TITLE: {item.Title}\n" +
                                 $"DURATION: {item.Duration}\n" +
                                 $"FILE SIZE: {fileSizeStr}\n" +
                                 $"PATH: {item.FilePath}";
            _inspectorForm.BringToFront();
        }

        private void RestartMacroServers() {
            try {
                // The old servers are stopped before the new ones are created, since the new ones
                // take their ports from the same config.
                _macroServer?.Stop();
                _streamlabsServer?.Stop();

                // The shared collection is emptied while holding a lock on itself, so other code
                // locking on it never sees it part-way through the change.
                lock (_macroHandlersAttached) {
                    _macroHandlersAttached.Clear();
                }

                _macroServer = new MacroServer(_commsConfig.MacroPort);
                _streamlabsServer = new MacroServer(_commsConfig.StreamlabsPort);
                // Keywords are copied before starting, so the new servers begin running with the
                // current configuration.
                ApplyCommandKeywords(_macroServer);
                ApplyCommandKeywords(_streamlabsServer);
                StartMacroServer();
                StartStreamlabsServer();
                // The status shows ACTIVE only if both servers report running. If either fails, it
                // shows orange and points to the log.
                bool running = _macroServer.IsRunning && _streamlabsServer.IsRunning;
                AddLog($"MACRO SERVERS RESTARTED: Ports {_commsConfig.MacroPort} & {_commsConfig.StreamlabsPort}", running ? Color.LimeGreen : Color.OrangeRed);
                if (lblMacroStatus != null) {
                    lblMacroStatus.Text = running ? "MACRO SERVER: ACTIVE" : "MACRO SERVER: CHECK LOG";
                    lblMacroStatus.ForeColor = running ? Color.LimeGreen : Color.OrangeRed;
                }
            } catch (Exception ex) {
                AddLog("ERROR RESTARTING SERVERS: " + ex.Message, Color.Red);
                LogOperationalError("Restarting macro servers failed", ex);
            }
        }

        /// <summary>
        /// Copies all twenty command keywords from the comms config onto one server and silently
        /// does nothing for a null server.
        /// </summary>
        private void ApplyCommandKeywords(MacroServer server) {
            if (server == null) return;
            server.CmdPlay = _commsConfig.CmdPlay;
            server.CmdPause = _commsConfig.CmdPause;
            server.CmdStop = _commsConfig.CmdStop;
            server.CmdNext = _commsConfig.CmdNext;
            server.CmdPrev = _commsConfig.CmdPrev;
            server.CmdLoopFile = _commsConfig.CmdLoopFile;
            server.CmdLoopList = _commsConfig.CmdLoopList;
            server.CmdLoopAll = _commsConfig.CmdLoopAll;
            server.CmdLoopToggle = _commsConfig.CmdLoopToggle;
            server.CmdShuffle = _commsConfig.CmdShuffle;
            server.CmdAddNext = _commsConfig.CmdAddNext;
            server.CmdDuplicate = _commsConfig.CmdDuplicate;
            server.CmdRemove = _commsConfig.CmdRemove;
            server.CmdMuteNdi = _commsConfig.CmdMuteNdi;
            server.CmdUnmuteNdi = _commsConfig.CmdUnmuteNdi;
            server.CmdMuteMonitor = _commsConfig.CmdMuteMonitor;
            server.CmdUnmuteMonitor = _commsConfig.CmdUnmuteMonitor;
            server.CmdToggleAudio = _commsConfig.CmdToggleAudio;
            server.CmdSetIn = _commsConfig.CmdSetIn;
            server.CmdSetOut = _commsConfig.CmdSetOut;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The designer's component container is released only on an explicit Dispose, not from
        /// finalization, and the base form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }
    }
}
