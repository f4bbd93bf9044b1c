/*
 * Wires menu items, a timer and the playlist search box on the main form to their actions, mostly
 * by handing off to form members or opening dialogs over the shared `_commsConfig`. The macro
 * settings dialog drives the macro and Streamlabs servers through callbacks while it is still
 * open. The batch preview refresh runs thumbnail generation item by item inside a modal progress
 * window that cancels the work when closed. The search box swaps a grey italic placeholder in and
 * out on focus changes. Nested types give the shapes used for saved playlists and keyboard
 * shortcut settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExcelDataReader;
using LibVLCSharp.Shared;
using Newtonsoft.Json;
using DorviRen.forms;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Extensions are written lowercase with a leading dot and cover both video and still image
        /// formats.
        /// </summary>
        private static readonly string[] _watchMediaExtensions = new string[] { ".mp4", ".mkv", ".mov", ".avi", ".mpg", ".mpeg", ".wmv", ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
        /// <summary>
        /// Initial and maximum counts are both 2, so at most two callers can hold this at the same
        /// time.
        /// </summary>
        private static readonly SemaphoreSlim _thumbLock = new SemaphoreSlim(2, 2);

        private void OnMacroSettingsClick(object? s, EventArgs e) {
            // The three callbacks are subscribed before ShowDialog, so start, stop and restart act
            // on the servers while the dialog is still open.
            using (var frm = new MacroSettingsForm(_commsConfig))
            {
                frm.OnStartRequested += () => 
                {
                    StartMacroServer();
                    StartStreamlabsServer();
                    AddLog("MACRO ENGINE: STARTING...", Color.LimeGreen);
                };

                frm.OnStopRequested += () => 
                {
                    _macroServer?.Stop();
                    _streamlabsServer?.Stop();
                    AddLog("MACRO ENGINE: STOPPED", Color.Red);
                };

                frm.OnRestartRequested += () =>
                {
                    RestartMacroServers();
                };

                // A restart happens after closing only when the user confirmed with OK and the
                // form reports a change; Cancel or an unchanged OK leaves the servers as they are.
                if (frm.ShowDialog() == DialogResult.OK && frm.SettingsChanged)
                {
                    RestartMacroServers();
                }
            }
        }

        private void OnAutomationProgrammerClick(object? s, EventArgs e) {
            OpenQuarilixAutomationProgrammer();
        }

        private void OnSuiteManagerClick(object? s, EventArgs e) {
            OpenSuiteManager();
        }

        private void OnGfxSettingsClick(object? s, EventArgs e) {
            using (var frm = new GfxSettingsForm(_commsConfig))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The addresses in the log are read back from `_commsConfig` after the dialog
                    // closes, so they show the values that are now in effect.
                    if (frm.SettingsChanged)
                        AddLog($"COUNTDOWN UDP UPDATED: ItemView {_commsConfig.ItemViewIp}:{_commsConfig.ItemViewPort} | Host Companion {_commsConfig.HostCompanionIp}:{_commsConfig.HostCompanionPort}", Color.FromArgb(48, 159, 242));
                }
            }
        }

        private void OnRenamePlaylistClick(object? s, EventArgs e) {
            RenameActivePlaylist();
        }

        private void OnDeletePlaylistClick(object? s, EventArgs e) {
            DeleteActivePlaylist();
        }

        private void OnInterleavePlaylistClick(object? s, EventArgs e) {
            InterleaveActivePlaylist();
        }

        private void OnToggleSecondUpNextThumbClick(object? s, EventArgs e) {
            // The display is redrawn at once so the flipped setting shows without waiting for
            // another update.
            _showSecondUpNextThumb = !_showSecondUpNextThumb;
            UpdateUpNextDisplay();
        }

        private void OnHeartbeatTick(object? s, EventArgs e) {
            AddLog("SYSTEM HEARTBEAT - Playout Engine Active");
        }

        private async void OnBatchRefreshPreviewsClick(object? s, EventArgs e) {
            var grid = ActiveGrid;
            if (grid == null) return;
            
            // Items are sorted by their row index, found for each item by scanning all rows. This
            // runs them in grid order rather than in the order the rows were selected: selecting
            // rows 5, then 2, then 9 refreshes 2, 5, 9. Rows whose bound item is not a
            // `PlaylistItem` are dropped.
            var selectedItems = grid.SelectedRows.Cast<DataGridViewRow>()
                                     .Select(r => r.DataBoundItem as PlaylistItem)
                                     .Where(i => i != null)
                                     .OrderBy(i => grid.Rows[grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == i).Index].Index)
                                     .ToList();

            // With nothing usable selected, no progress window opens.
            if (selectedItems.Count == 0) return;

            using (var progressForm = new Form())
            {
                progressForm.Text = "BATCH UPDATING PREVIEWS";
                progressForm.Size = new Size(400, 150);
                progressForm.StartPosition = FormStartPosition.CenterParent;
                progressForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                progressForm.BackColor = Color.FromArgb(45, 45, 45);
                progressForm.ForeColor = Color.White;
                progressForm.TopMost = true;

                var cts = new CancellationTokenSource();
                // Closing the window by any route cancels the token, which the loop checks before
                // each item and also passes into `GenerateThumbnail`.
                progressForm.FormClosing += (fs, fe) => cts.Cancel();

                var lbl = new Label { Text = $"Preparing to refresh {selectedItems.Count} items...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 10F) };
                // Maximum equals the item count, so the bar reaches full when the last item
                // begins.
                var pb = new ProgressBar { Style = ProgressBarStyle.Continuous, Dock = DockStyle.Bottom, Height = 25, Maximum = selectedItems.Count, Value = 0 };
                
                progressForm.Controls.Add(lbl);
                progressForm.Controls.Add(pb);

                // Work starts in Shown so it runs only once the modal window is visible, and
                // ShowDialog keeps the outer method waiting until the window closes.
                progressForm.Shown += async (fs, fe) =>
                {
                    try
                    {
                        int processed = 0;
                        foreach (var item in selectedItems)
                        {
                            if (cts.Token.IsCancellationRequested) break;
                            processed++;
                            lbl.Text = $"Refreshing {processed} of {selectedItems.Count}:\n{item.Title}";
                            // The bar and label are set before the await, so they name the item
                            // currently being refreshed, not the last finished one.
                            pb.Value = processed;

                            await GenerateThumbnail(item, grid, true, cts.Token);
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // Closing from here ends the ShowDialog call once every item is done or
                        // the loop stopped; the Visible check skips this when the user already
                        // closed the window.
                        if (progressForm.Visible) progressForm.Close();
                    }
                };

                progressForm.ShowDialog();
            }
        }

        private void OnOpenSessionLogClick(object? s, EventArgs e) {
            // For a `_sessionLogId` of `42` this gives `<_sessionDir>\Reports\Session_Log_42.txt`.
            string logFile = Path.Combine(_sessionDir, "Reports", "Session_Log_" + _sessionLogId + ".txt");

            if (File.Exists(logFile))
            {
                System.Diagnostics.Process.Start("notepad.exe", logFile);
            }
            else
            {
                MessageBox.Show("No log file found for this session.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void OnOpenLogFolderClick(object? s, EventArgs e) {
            string logDir = Path.Combine(_sessionDir, "Reports");
            // When the folder is missing nothing happens and no message is shown, unlike the
            // session log handler.
            if (Directory.Exists(logDir))
            {
                System.Diagnostics.Process.Start("explorer.exe", logDir);
            }
        }

        private void OnOpenReportsFolderClick(object? s, EventArgs e) {
            string reportDir = Path.Combine(_sessionDir, "Reports");
            if (Directory.Exists(reportDir)) System.Diagnostics.Process.Start("explorer.exe", reportDir);
        }

        private void TxtSearch_Enter(object? s, EventArgs e) {
            // The text is cleared only when it exactly matches the placeholder, so real search
            // text is kept when focus returns.
            if (txtSearch.Text == "Search Playlists...")
            {
                txtSearch.Text = "";
                txtSearch.ForeColor = Color.White;
                txtSearch.Font = new Font("Segoe UI", 9F, FontStyle.Regular);
            }
        }

        private void TxtSearch_Leave(object? s, EventArgs e) {
            // Empty or whitespace-only text is replaced by the placeholder in grey italics, which
            // Enter later recognises by its exact text.
            if (string.IsNullOrWhiteSpace(txtSearch.Text))
            {
                txtSearch.Text = "Search Playlists...";
                txtSearch.ForeColor = Color.Gray;
                txtSearch.Font = new Font("Segoe UI", 9F, FontStyle.Italic);
            }
        }

        private void TxtSearch_KeyDown(object? s, KeyEventArgs e) {
            // The key code is compared against `APPCOMMAND_MEDIA_STOP` cast to `Keys`; on a match
            // the key press is suppressed and the current text goes to `PerformSearch`.
            if (e.KeyCode == (Keys)APPCOMMAND_MEDIA_STOP)
            {
                e.SuppressKeyPress = true;
                PerformSearch(txtSearch.Text);
            }
        }

        #region JSON Models
        /// <summary>
        /// Holds a playlist name and its items for JSON saving.
        /// </summary>
        public class PlaylistSaveData { public string Name { get; set; } public List<PlaylistItemSaveData> Items { get; set; } }
        /// <summary>
        /// Keeps the file path together with its in point, out point and total duration as numbers,
        /// and the title and duration text for display.
        /// </summary>
        public class PlaylistItemSaveData { public string FilePath { get; set; } public long InPoint { get; set; } public long OutPoint { get; set; } public long TotalDuration { get; set; } public string Title { get; set; } public string Duration { get; set; } }
        #endregion

        #region Sidebar and Management Logic

        #region JSON Models
        public class ShortcutConfig
        {
            public bool Global { get; set; }
            /// <summary>
            /// Starts as an empty dictionary, so a freshly built config can take entries without a
            /// null check; each key maps to a single string.
            /// </summary>
            public Dictionary<Keys, string> Shortcuts { get; set; } = new Dictionary<Keys, string>();
        }
        #endregion
        #endregion
    }
}
