using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using WelteVan;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        private readonly Named_Field_String _gfxFields = new Named_Field_String();

        private void EnsureItemViewCommsInitialized()
        {
            if (_gfxUdpClient == null) _gfxUdpClient = new UdpClient();
        }

        /// <summary>
        /// Sends the playout countdown and clip title as one "ivp1" datagram to ItemView, and to Host
        /// Companion when its countdown is enabled: the type, then the network named-field format
        /// that ItemView parses, whose first field names the message (ivp1, empty), then tl (title)
        /// and tm (countdown). A send failure is logged and never stops playout.
        /// </summary>
        private void SendGfxUpdate(string countdown, string title)
        {
            try
            {
                EnsureItemViewCommsInitialized();
                var fields = new ArrayList { new Named_Field("ivp1", ""), new Named_Field("tl", title ?? ""), new Named_Field("tm", countdown ?? "") };
                byte[] bytes = Encoding.UTF8.GetBytes("ivp1 " + _gfxFields.Create_Field_String(fields, "network"));
                _gfxUdpClient.Send(bytes, bytes.Length, _commsConfig.ItemViewIp, _commsConfig.ItemViewPort);
                if (_commsConfig.HostCompanionCountdownEnabled)
                    _gfxUdpClient.Send(bytes, bytes.Length, _commsConfig.HostCompanionIp, _commsConfig.HostCompanionPort);
            }
            catch (Exception ex)
            {
                LogOperationalError("GFX update send failed", ex);
            }
        }

        /// <summary>
        /// The reference NDI output "QUARILIX_RefOutput", under the same licence gate as the main
        /// output: unlicensed, nothing is created. Its buffer starts black and is sent once.
        /// </summary>
        private unsafe void InitializeRefOutput()
        {
            if (!_isPlayoutLicensed) return;
            _ndiRefOutput = new NdiRefOutput("QUARILIX_RefOutput");
            if (!_ndiRefOutput.IsAvailable) return;
            lock (_lock)
            {
                if (_refVideoBuffer == IntPtr.Zero) _refVideoBuffer = Marshal.AllocHGlobal(_width * _height * 2);
                uint* p = (uint*)_refVideoBuffer;
                int count = (_width * _height * 2) / 4;
                for (int i = 0; i < count; i++) p[i] = 0x10801080;
                _ndiRefOutput.SendFrame(_width, _height, _refVideoBuffer, _width * 2, NewTek.NDIlib.FourCC_type_e.FourCC_type_UYVY);
            }
        }

        private string OutputFormatText()
        {
            double fps = (double)_fpsN / _fpsD;
            return $"{_width}x{_height} {fps:0.##}{(_isInterlaced ? "i" : "")}";
        }

        private void UpdateOutputFormatDisplay()
        {
            labelNDIResolution.Text = $"NDI Output: {_width}x{_height}";
            lblResolution.Text = OutputFormatText();
            lblOutFormat.Text = OutputFormatText();
            lblOutSource.Text = _isPlayoutLicensed ? "NDI: QUARILIX_Playout" : "NDI: DEMO";
        }

        private static readonly (string Name, int Width, int Height)[] OutputResolutions =
        {
            ("1920x1080", 1920, 1080), ("1280x720", 1280, 720), ("3840x2160", 3840, 2160), ("720x576", 720, 576), ("720x486", 720, 486)
        };

        private static readonly (string Name, int N, int D)[] OutputFrameRates =
        {
            ("23.98", 24000, 1001), ("24", 24, 1), ("25", 25, 1), ("29.97", 30000, 1001), ("30", 30, 1), ("50", 50, 1), ("59.94", 60000, 1001), ("60", 60, 1)
        };

        /// <summary>
        /// Output setup: resolution, frame rate and scan of the program output. A new resolution
        /// stops the players first (the decoder writes into the frame buffer), frees the frame
        /// buffers (allocated again at the new size on the next frame) and sets the player's video
        /// format, which takes effect from the next clip played.
        /// </summary>
        private void OutputSetupMenuItem_Click(object sender, EventArgs e)
        {
            using (Form dialog = new Form { Text = "Output Setup", Width = 360, Height = 250, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false, BackColor = _backColor, ForeColor = _textColor })
            {
                var lblRes = new Label { Text = "Resolution:", Left = 20, Top = 24, Width = 100 };
                var cmbRes = new ComboBox { Name = "cmbRes", Left = 130, Top = 20, Width = 190, DropDownStyle = ComboBoxStyle.DropDownList };
                foreach (var r in OutputResolutions) cmbRes.Items.Add(r.Name);
                cmbRes.SelectedIndex = Math.Max(0, Array.FindIndex(OutputResolutions, r => r.Width == _width && r.Height == _height));
                var lblFps = new Label { Text = "Frame rate:", Left = 20, Top = 64, Width = 100 };
                var cmbFps = new ComboBox { Name = "cmbFps", Left = 130, Top = 60, Width = 190, DropDownStyle = ComboBoxStyle.DropDownList };
                foreach (var f in OutputFrameRates) cmbFps.Items.Add(f.Name);
                cmbFps.SelectedIndex = Math.Max(0, Array.FindIndex(OutputFrameRates, f => f.N == _fpsN && f.D == _fpsD));
                var chkInterlaced = new CheckBox { Name = "chkInterlaced", Text = "Interlaced", Left = 130, Top = 98, Width = 190, Checked = _isInterlaced };
                var btnOk = new Button { Name = "btnOk", Text = "APPLY", Left = 130, Top = 150, Width = 90, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.Black, DialogResult = DialogResult.OK };
                var btnCancel = new Button { Text = "CANCEL", Left = 230, Top = 150, Width = 90, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = _buttonColor, ForeColor = Color.White, DialogResult = DialogResult.Cancel };
                dialog.Controls.AddRange(new Control[] { lblRes, cmbRes, lblFps, cmbFps, chkInterlaced, btnOk, btnCancel });
                dialog.AcceptButton = btnOk;
                dialog.CancelButton = btnCancel;
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                var res = OutputResolutions[cmbRes.SelectedIndex];
                var rate = OutputFrameRates[cmbFps.SelectedIndex];
                ApplyOutputFormat(res.Width, res.Height, rate.N, rate.D, chkInterlaced.Checked);
            }
        }

        private void ApplyOutputFormat(int width, int height, int fpsN, int fpsD, bool interlaced)
        {
            bool resize = width != _width || height != _height;
            if (resize)
            {
                _mediaPlayer?.Stop();
                _monitorPlayer?.Stop();
            }
            lock (_lock)
            {
                if (resize)
                {
                    if (_videoBuffer != IntPtr.Zero) { Marshal.FreeHGlobal(_videoBuffer); _videoBuffer = IntPtr.Zero; }
                    if (_refVideoBuffer != IntPtr.Zero) { Marshal.FreeHGlobal(_refVideoBuffer); _refVideoBuffer = IntPtr.Zero; }
                    _width = width;
                    _height = height;
                    if (_previewBitmap != null)
                    {
                        _previewBitmap = new Bitmap(_width, _height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                        picPreview.Image = _previewBitmap;
                    }
                    _mediaPlayer?.SetVideoFormat("UYVY", (uint)_width, (uint)_height, (uint)_width * 2);
                }
                _fpsN = fpsN;
                _fpsD = fpsD;
                _isInterlaced = interlaced;
            }
            UpdateOutputFormatDisplay();
            AddLog("OUTPUT FORMAT: " + OutputFormatText(), _accentColor);
        }

        /// <summary>
        /// Finds the query in the titles and file names of every playlist and selects the first
        /// match. With no match in the playlists, media files whose names match are looked for in
        /// the folders of the playlists' items and the watch folders, and the ones chosen in the
        /// results dialog are added to the active playlist.
        /// </summary>
        private void PerformSearch(string query)
        {
            query = (query ?? "").Trim();
            if (query.Length == 0) return;

            foreach (var manager in _playlistManagers)
            {
                var item = manager.Items.FirstOrDefault(i => (i.Title ?? "").IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0 || (i.FileName ?? "").IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
                if (item == null) continue;
                SwitchToPlaylist(manager);
                var grid = ActiveGrid;
                int index = manager.Items.IndexOf(item);
                if (grid != null && index >= 0 && index < grid.Rows.Count)
                {
                    grid.ClearSelection();
                    grid.Rows[index].Selected = true;
                    grid.CurrentCell = grid.Rows[index].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                }
                AddLog($"SEARCH: '{query}' FOUND IN {manager.Name}: {item.Title}", _accentColor);
                return;
            }

            string[] extensions = { ".mp4", ".mkv", ".mov", ".avi", ".mpg", ".mpeg", ".wmv", ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
            var folders = _playlistManagers.SelectMany(m => m.Items).Select(i => Path.GetDirectoryName(i.FilePath))
                .Concat(_watchFolders.Select(w => w.Path))
                .Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d)).Distinct(StringComparer.OrdinalIgnoreCase);
            var results = folders.SelectMany(d => Directory.GetFiles(d))
                .Where(f => extensions.Contains(Path.GetExtension(f).ToLower()) && Path.GetFileName(f).IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                .Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(f => f).ToList();
            if (results.Count == 0)
            {
                ShowNotification("NO MATCHES FOR: " + query, Color.Orange);
                return;
            }

            var selected = ShowSearchSelectionDialog(results);
            if (selected == null || ActiveManager == null) return;
            foreach (var file in selected)
            {
                var added = ActiveManager.AddFile(file);
                if (added != null) _ = GenerateThumbnail(added, ActiveGrid);
            }
            SavePlaylists(); UpdatePlaylistTimes();
        }

        private static string FormatTime(long totalSeconds)
        {
            return TimeSpan.FromSeconds(Math.Max(0, totalSeconds)).ToString(@"hh\:mm\:ss");
        }

        private static string FormatCountdown(long remainingSeconds)
        {
            return TimeSpan.FromSeconds(Math.Max(0, remainingSeconds)).ToString(@"hh\:mm\:ss");
        }

        private static byte[] ReadAllBytes(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
