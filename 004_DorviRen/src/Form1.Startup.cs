/*
 * Builds the main playout window for one session. The constructor first derives every session path
 * (playlists file, cache and reports folders) from the session file's directory, creating the
 * folders when absent, and loads the comms settings. Designer setup and a fixed sequence of UI
 * initialisers follow, then the Tools menu entries, context menus, timers and search-box handlers
 * are wired. Dialogs opened from the Tools menu share the one comms-config instance and can start,
 * stop or restart the macro servers. Companion executables are found by probing candidate paths in
 * order, and the license flag read at the start drives both the status label and a demo-mode log
 * line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Needs session.Path to include a directory part, because _sessionDir comes from it and
        /// every later path (playlists, cache, reports, session log) is built under it.
        /// </summary>
        public Form1(SessionInfo session, Rectangle? launchWorkingArea = null)
        {
            // Read before any UI is built so that ConfigureLicenseStatus and the demo-mode log
            // line further down both see the flag.
            _isPlayoutLicensed = SuiteLicense.IsPlayoutLicensed();
            _launchWorkingArea = launchWorkingArea;
            CurrentSession = session;
            _sessionDir = Path.GetDirectoryName(session.Path);
            _savePath = Path.Combine(_sessionDir, "Playlists.json");
            _cachePath = Path.Combine(_sessionDir, "Cache");
            // Directory.CreateDirectory also succeeds on an existing folder, so this check only
            // skips a redundant call.
            if (!Directory.Exists(_cachePath))
            {
                Directory.CreateDirectory(_cachePath);
            }
            // Loaded before the menus are built because the macro and UDP dialogs below receive
            // this same instance, and the UDP log line reads its endpoint fields after that dialog
            // closes.
            _commsConfig = CommsConfig.Load();
            // Created up front because the log-viewer and folder menu items below build paths into
            // this folder.
            string reportsDir = Path.Combine(_sessionDir, "Reports");
            if (!Directory.Exists(reportsDir))
            {
                Directory.CreateDirectory(reportsDir);
            }

            // Designer controls must exist before any of the following calls touch panel1, the
            // menus, the audio meters or the search box.
            InitializeComponent();
            ApplyExecutableIcon();
            ConfigureBrandedWindowFrame();
            ConfigureLicenseStatus();
            // Manual start position keeps Windows from choosing where the form appears, so
            // placement is left to code.
            StartPosition = FormStartPosition.Manual;
            FormClosing += Form1_FormClosing;
            Shown += Form1_Shown;
            EnsureCustomControls();
            ApplyBranding();
            LoadShortcuts();
            // With KeyPreview on, the form's KeyDown handler sees keys before the focused control
            // does.
            KeyPreview = true;
            KeyDown += Form1_KeyDown;
            InitializeLoadingScreen();
            InitializeNotificationSystem();
            EnsureItemViewCommsInitialized();
            UpdatePlayModeUI();
            // 50 ms gives 20 ticks per second; the timer's interval is set here but it is not
            // started.
            uiTimer.Interval = 50;
            // Brought to front so the meters draw above any controls that overlap them.
            audioMeterNDIL.BringToFront();
            audioMeterNDIR.BringToFront();

            var macroItem = new ToolStripMenuItem("Macro Automation Dashboard...");
            macroItem.ForeColor = Color.White;
            macroItem.BackColor = Color.FromArgb(45, 45, 45);
            macroItem.Click += (s, e) =>
            {
                // A fresh dialog is built per click and disposed on close. Its start, stop and
                // restart events act immediately while it is open, and closing with OK plus
                // SettingsChanged triggers one further restart.
                using (var form = new MacroSettingsForm(_commsConfig))
                {
                    form.OnStartRequested += () =>
                    {
                        StartMacroServer();
                        StartStreamlabsServer();
                        AddLog("MACRO ENGINE: STARTING...", Color.LimeGreen);
                    };
                    form.OnStopRequested += () =>
                    {
                        // The null-conditional calls skip Stop when a server field was never
                        // assigned.
                        _macroServer?.Stop();
                        _streamlabsServer?.Stop();
                        AddLog("MACRO ENGINE: STOPPED", Color.Red);
                    };
                    form.OnRestartRequested += () => RestartMacroServers();
                    if (form.ShowDialog() == DialogResult.OK && form.SettingsChanged)
                    {
                        RestartMacroServers();
                    }
                }
            };
            toolsMenu.DropDownItems.Add(macroItem);

            var automationItem = new ToolStripMenuItem("QUARILIX Automation Programmer...");
            automationItem.ForeColor = Color.White;
            automationItem.BackColor = Color.FromArgb(45, 45, 45);
            automationItem.Click += (s, e) => OpenQuarilixAutomationProgrammer();
            toolsMenu.DropDownItems.Add(automationItem);

            var suiteItem = new ToolStripMenuItem("Open Suite Manager...");
            suiteItem.ForeColor = Color.White;
            suiteItem.BackColor = Color.FromArgb(45, 45, 45);
            suiteItem.Click += (s, e) => OpenSuiteManager();
            toolsMenu.DropDownItems.Add(suiteItem);

            var udpItem = new ToolStripMenuItem("Broadcast UDP / Ports Setup...");
            udpItem.ForeColor = Color.White;
            udpItem.BackColor = Color.FromArgb(45, 45, 45);
            udpItem.Click += (s, e) =>
            {
                // On OK with changes this only logs the new endpoints; unlike the macro dialog it
                // restarts nothing.
                using (var form = new GfxSettingsForm(_commsConfig))
                {
                    if (form.ShowDialog() == DialogResult.OK && form.SettingsChanged)
                    {
                        AddLog($"COUNTDOWN UDP UPDATED: ItemView {_commsConfig.ItemViewIp}:{_commsConfig.ItemViewPort} | Host Companion {_commsConfig.HostCompanionIp}:{_commsConfig.HostCompanionPort}", Color.FromArgb(48, 159, 242));
                    }
                }
            };
            toolsMenu.DropDownItems.Add(udpItem);

            // Main content starts hidden.
            ToggleMainAppVisibility(false);
            picNewPlaylist.Click += btnNewPlaylist_Click;

            // The menu is attached to the navigation panel rather than to individual tabs, so
            // rename, delete and interleave act on whichever playlist is active.
            tabContextMenu = new ContextMenuStrip();
            var renameItem = new ToolStripMenuItem("Rename Playlist");
            renameItem.Click += (s, e) => RenameActivePlaylist();
            tabContextMenu.Items.Add(renameItem);
            var deleteItem = new ToolStripMenuItem("Delete Playlist");
            deleteItem.Click += (s, e) => DeleteActivePlaylist();
            tabContextMenu.Items.Add(deleteItem);
            tabContextMenu.Items.Add(new ToolStripSeparator());
            var interleaveItem = new ToolStripMenuItem("Interleave with Playlist...");
            interleaveItem.Click += (s, e) => InterleaveActivePlaylist();
            tabContextMenu.Items.Add(interleaveItem);
            tabContextMenu.Items.Add(new ToolStripSeparator());
            var dualThumbItem = new ToolStripMenuItem("Show Dual Thumbnails");
            dualThumbItem.CheckOnClick = true;
            dualThumbItem.Checked = false;
            // Only the active grid's Image2 column is toggled; other grids keep their current
            // column visibility.
            dualThumbItem.CheckedChanged += (s, e) =>
            {
                if (ActiveGrid != null && ActiveGrid.Columns.Contains("Image2"))
                {
                    ActiveGrid.Columns["Image2"].Visible = dualThumbItem.Checked;
                }
            };
            tabContextMenu.Items.Add(dualThumbItem);
            pnlPlaylistNav.ContextMenuStrip = tabContextMenu;

            // Flips between the two up-next thumbnails every 4 seconds; it is created here but not
            // started.
            _upNextCycleTimer = new System.Windows.Forms.Timer();
            _upNextCycleTimer.Interval = 4000;
            _upNextCycleTimer.Tick += (s, e) =>
            {
                _showSecondUpNextThumb = !_showSecondUpNextThumb;
                UpdateUpNextDisplay();
            };

            // 1,800,000 ms is 30 minutes. No field keeps this timer; it is started here and logs a
            // heartbeat on each tick.
            var heartbeatTimer = new System.Windows.Forms.Timer { Interval = 1800000 };
            heartbeatTimer.Tick += (s, e) => AddLog("SYSTEM HEARTBEAT - Playout Engine Active");
            heartbeatTimer.Start();

            AddLog("QUARILIX Playout System Started - Session: " + (CurrentSession?.Name ?? "Default"));
            if (!_isPlayoutLicensed)
            {
                AddLog("DEMO MODE: NDI live output is disabled. Use Suite Manager to activate QUARILIX Playout.", Color.FromArgb(48, 159, 242));
            }

            // Created here so it can be inserted into the grid menu below alongside the refresh
            // item.
            previewToolStripMenuItem = new ToolStripMenuItem("Preview Entry");
            previewToolStripMenuItem.Click += PreviewEntry_Click;

            var refreshThumbsItem = new ToolStripMenuItem("Refresh Thumbnails");
            refreshThumbsItem.Click += async (s, e) =>
            {
                DataGridView grid = ActiveGrid;
                if (grid == null) return;

                // Selected rows come back in selection order, so items are re-sorted by row index
                // and refresh runs top to bottom. For example, selecting row 5 and then row 2
                // processes row 2 first. Each lookup scans all rows, so the cost grows with row
                // count times selection size.
                List<PlaylistItem> selectedItems = grid.SelectedRows.Cast<DataGridViewRow>()
                    .Select(r => r.DataBoundItem as PlaylistItem)
                    .Where(i => i != null)
                    .OrderBy(i => grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == i).Index)
                    .ToList();
                // With no bound items selected, no progress dialog is shown.
                if (selectedItems.Count == 0) return;

                using (var f = new Form())
                {
                    f.Text = "BATCH UPDATING PREVIEWS";
                    f.Size = new Size(400, 150);
                    f.StartPosition = FormStartPosition.CenterParent;
                    f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    f.BackColor = Color.FromArgb(45, 45, 45);
                    f.ForeColor = Color.White;
                    f.TopMost = true;

                    var cts = new CancellationTokenSource();
                    // Any close, including the user closing the dialog, cancels the token. The
                    // loop then stops before the next item, and the in-flight GenerateThumbnail
                    // receives cancellation.
                    f.FormClosing += (fs, fe) => cts.Cancel();

                    var lbl = new Label
                    {
                        Text = $"Preparing to refresh {selectedItems.Count} items...",
                        Dock = DockStyle.Fill,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font("Segoe UI", 10f)
                    };
                    var pb = new ProgressBar
                    {
                        Style = ProgressBarStyle.Continuous,
                        Dock = DockStyle.Bottom,
                        Height = 25,
                        Maximum = selectedItems.Count,
                        Value = 0
                    };
                    f.Controls.Add(lbl);
                    f.Controls.Add(pb);

                    // Work begins on Shown, so it runs inside ShowDialog's modal loop. The awaits
                    // resume on the UI thread, which lets the label and progress bar be updated
                    // directly.
                    f.Shown += async (fs, fe) =>
                    {
                        try
                        {
                            int processed = 0;
                            foreach (var item in selectedItems)
                            {
                                if (cts.Token.IsCancellationRequested) break;
                                // Counting happens before the await, so the bar shows the item
                                // being worked on. With 3 items it reads 1, 2 and 3 as each one
                                // starts, and reaches Maximum at the start of the last.
                                processed++;
                                lbl.Text = $"Refreshing {processed} of {selectedItems.Count}:\n{item.Title}";
                                pb.Value = processed;
                                await GenerateThumbnail(item, grid, true, cts.Token);
                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            // The Visible check avoids a second Close when the user already closed
                            // the dialog, which is also what ended the loop.
                            if (f.Visible) f.Close();
                        }
                    };
                    // Blocks this click handler until the loop finishes or the dialog is closed.
                    f.ShowDialog();
                }
            };

            // Inserting at indexes 0, 1 and 2 puts refresh, preview and a separator ahead of the
            // designer's own items.
            gridContextMenu.Items.Insert(0, refreshThumbsItem);
            gridContextMenu.Items.Insert(1, previewToolStripMenuItem);
            gridContextMenu.Items.Insert(2, new ToolStripSeparator());
            gridContextMenu.BackColor = Color.FromArgb(45, 45, 45);
            gridContextMenu.ForeColor = Color.White;
            // Styling runs after the insertions so the added items are covered as well; only the
            // remove item gets the red text.
            foreach (ToolStripItem item in gridContextMenu.Items)
            {
                item.BackColor = Color.FromArgb(45, 45, 45);
                item.ForeColor = item == removeToolStripMenuItem ? Color.FromArgb(255, 100, 100) : Color.White;
            }

            tabContextMenu.BackColor = Color.FromArgb(45, 45, 45);
            tabContextMenu.ForeColor = Color.White;
            foreach (ToolStripItem item in tabContextMenu.Items)
            {
                item.BackColor = Color.FromArgb(45, 45, 45);
                // Red is chosen by matching the item text, so changing the "Delete Playlist"
                // caption above would drop the colouring.
                item.ForeColor = item.Text == "Delete Playlist" ? Color.FromArgb(255, 100, 100) : Color.White;
            }

            logContextMenu.BackColor = Color.FromArgb(45, 45, 45);
            logContextMenu.ForeColor = Color.White;
            var viewLogItem = new ToolStripMenuItem("View Full Activity Log", null, (s, e) =>
            {
                // The file name depends on _sessionLogId. If that file does not exist yet, a
                // message is shown and nothing is launched.
                string logPath = Path.Combine(_sessionDir, "Reports", "Session_Log_" + _sessionLogId + ".txt");
                if (File.Exists(logPath))
                {
                    Process.Start("notepad.exe", logPath);
                    return;
                }
                MessageBox.Show("No log file found for this session.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
            var reportsFolderItem = new ToolStripMenuItem("Open Reports Folder", null, (s, e) =>
            {
                string folder = Path.Combine(_sessionDir, "Reports");
                // When the folder is missing, nothing is opened and nothing is shown.
                if (Directory.Exists(folder))
                {
                    Process.Start("explorer.exe", folder);
                }
            });
            var historyFolderItem = new ToolStripMenuItem("Open History Folder (CSV)", null, (s, e) =>
            {
                string folder = Path.Combine(_sessionDir, "Reports");
                if (Directory.Exists(folder))
                {
                    Process.Start("explorer.exe", folder);
                }
            });
            // Appended after the designer's items, with a separator first; the styling loop that
            // follows covers both.
            logContextMenu.Items.Add(new ToolStripSeparator());
            logContextMenu.Items.Add(viewLogItem);
            logContextMenu.Items.Add(historyFolderItem);
            logContextMenu.Items.Add(reportsFolderItem);
            foreach (ToolStripItem item in logContextMenu.Items)
            {
                item.BackColor = Color.FromArgb(45, 45, 45);
                item.ForeColor = Color.White;
            }

            txtSearch.Enter += (s, e) =>
            {
                // Emulates a placeholder by comparing text: only the exact placeholder string is
                // cleared on focus, and its styling is switched to normal input.
                if (txtSearch.Text == "Search Playlists...")
                {
                    txtSearch.Text = "";
                    txtSearch.ForeColor = Color.White;
                    txtSearch.Font = new Font("Segoe UI", 9f, FontStyle.Regular);
                }
            };
            txtSearch.Leave += (s, e) =>
            {
                // Empty or whitespace-only text is replaced with the placeholder again on leave.
                if (string.IsNullOrWhiteSpace(txtSearch.Text))
                {
                    txtSearch.Text = "Search Playlists...";
                    txtSearch.ForeColor = Color.Gray;
                    txtSearch.Font = new Font("Segoe UI", 9f, FontStyle.Italic);
                }
            };
            txtSearch.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // SuppressKeyPress stops the Enter key from reaching the text box, so no
                    // character or beep is produced, and the search runs instead.
                    e.SuppressKeyPress = true;
                    PerformSearch(txtSearch.Text);
                }
            };
        }

        /// <summary>
        /// If icon extraction throws, the form keeps its default icon.
        /// </summary>
        private void ApplyExecutableIcon()
        {
            try
            {
                Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch { }
        }

        /// <summary>
        /// Builds the top-right version and license label in panel1; its colour and its
        /// LICENSED/DEMO text both follow the flag read in the constructor.
        /// </summary>
        private void ConfigureLicenseStatus()
        {
            _licenseStatusLabel = new Label
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                AutoSize = false,
                BackColor = Color.Transparent,
                ForeColor = _isPlayoutLicensed ? Color.FromArgb(130, 255, 150) : Color.FromArgb(48, 159, 242),
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                Text = GetDisplayVersion() + " | " + (_isPlayoutLicensed ? "LICENSED" : "DEMO"),
                TextAlign = ContentAlignment.MiddleRight,
                Size = new Size(230, 24)
            };
            panel1.Controls.Add(_licenseStatusLabel);
            LayoutLicenseStatusLabel();
            // Re-positions the label whenever panel1 resizes, since the position depends on the
            // panel width.
            panel1.Resize += (s, e) => LayoutLicenseStatusLabel();
            _licenseStatusLabel.BringToFront();
        }

        /// <summary>
        /// Places the label left of the title-bar buttons, using 34 for any button not yet created,
        /// plus an 18 margin. For example, a 1200-wide panel with no buttons gives 34*3+18=120, so
        /// Left = max(320, 1200-120-230) = 850. A 500-wide panel computes 150, which is clamped up
        /// to 320.
        /// </summary>
        private void LayoutLicenseStatusLabel()
        {
            if (_licenseStatusLabel == null || panel1 == null) return;

            int titleButtonsWidth = (_titleMinButton?.Width ?? 34) + (_titleMaxButton?.Width ?? 34) + (_titleCloseButton?.Width ?? 34) + 18;
            _licenseStatusLabel.Left = Math.Max(320, panel1.ClientSize.Width - titleButtonsWidth - _licenseStatusLabel.Width);
            _licenseStatusLabel.Top = 3;
        }

        /// <summary>
        /// Drops any '+' suffix from the product version: "1.2.3+build" becomes "VERSION 1.2.3",
        /// and text with no '+' is kept whole.
        /// </summary>
        private string GetDisplayVersion()
        {
            string version = Application.ProductVersion;
            int plusIndex = version.IndexOf('+');
            if (plusIndex >= 0)
            {
                version = version.Substring(0, plusIndex);
            }
            return "VERSION " + version;
        }

        /// <summary>
        /// Probes three fixed Program Files locations in order and launches the first one that
        /// exists through the shell. If none exists, an information message is shown.
        /// </summary>
        private void OpenSuiteManager()
        {
            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string[] candidates =
            {
                Path.Combine(programFiles, "QUARILIX", "Suite Manager", "LanraVex.exe"),
                Path.Combine(programFiles, "QUARILIX", "QUARILIX Suite Manager", "LanraVex.exe"),
                Path.Combine(programFiles, "QUARILIX", "LanraVex.exe")
            };
            foreach (string candidate in candidates)
            {
                if (File.Exists(candidate))
                {
                    Process.Start(new ProcessStartInfo(candidate) { UseShellExecute = true });
                    return;
                }
            }
            MessageBox.Show("QUARILIX Suite Manager was not found. Re-run the QUARILIX installer and include Suite Manager.", "QUARILIX Playout", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Follows the same probe-in-order pattern, but each candidate is resolved to a full path
        /// and the launched process gets the executable's own folder as its working directory.
        /// </summary>
        private void OpenQuarilixAutomationProgrammer()
        {
            string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string[] candidates =
            {
                Path.Combine(programFiles, "QUARILIX", "Tools", "QUARILIX Automation", "QUARILIX_Trigger.exe"),
                Path.Combine(Application.StartupPath, "Tools", "QUARILIX Automation", "QUARILIX_Trigger.exe"),
                Path.Combine(Application.StartupPath, "..", "Tools", "QUARILIX Automation", "QUARILIX_Trigger.exe"),
                "D:\\Owner\\CC\\QUARILIX\\Cyviren Automation\\QUARILIX_Trigger.exe"
            };
            foreach (string candidate in candidates)
            {
                // GetFullPath resolves the ".." candidate; for example, a startup path of
                // C:\App\bin becomes C:\App\Tools\... before the existence check.
                string fullPath = Path.GetFullPath(candidate);
                if (File.Exists(fullPath))
                {
                    Process.Start(new ProcessStartInfo(fullPath) { UseShellExecute = true, WorkingDirectory = Path.GetDirectoryName(fullPath) });
                    return;
                }
            }
            MessageBox.Show("QUARILIX Automation Programmer was not found. Re-run the QUARILIX installer or build QUARILIX_Trigger.exe in D:\\Owner\\CC\\QUARILIX\\Cyviren Automation.", "QUARILIX Playout", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
