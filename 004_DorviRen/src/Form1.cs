/*
 * Builds and runs the playout window's startup: a borderless custom title bar, a centered loading
 * panel, and the staged engine start that swaps that panel for the main controls. Form1_Shown
 * starts InitializeEngineAsync on a worker thread. Each stage reports progress and sends UI work
 * back with Invoke. FinalizeSystems then starts timers and sets status labels. InitializeVlcCore
 * creates the master player, which feeds video and audio callbacks, and a muted monitor player.
 * UpdateLocalVolume keeps the master at full volume for output and drives the monitor from the
 * meter gains. The _isInitializing flag stays set until one second after the main UI appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppTimer = System.Windows.Forms.Timer;
using DrawingColor = System.Drawing.Color;
using DrawingFont = System.Drawing.Font;
using DrawingFontStyle = System.Drawing.FontStyle;
using DrawingPoint = System.Drawing.Point;
using DrawingRectangle = System.Drawing.Rectangle;
using DrawingSize = System.Drawing.Size;
using LibVLC = LibVLCSharp.Shared.LibVLC;
using MediaPlayer = LibVLCSharp.Shared.MediaPlayer;
using NativeMethods = DorviRen.NativeMethods;

namespace DorviRen
{
    public partial class Form1 : Form
    {
        private void ConfigureBrandedWindowFrame()
        {
            // Removing the system frame means the panel below becomes the only title bar.
            // Dragging, minimise, maximise and close must therefore all be provided here.
            FormBorderStyle = FormBorderStyle.None;

            _titleBar = panel1;
            _titleBar.BackColor = DrawingColor.FromArgb(20, 20, 20);
            _titleBar.Dock = DockStyle.Top;
            _titleBar.Height = 31;

            // The label sits at x 120, clear of the 24 px icon at x 8 and the menu strip that
            // starts at x 36.
            _titleBarLabel = new Label
            {
                AutoSize = false,
                Font = new DrawingFont("Segoe UI", 9F, DrawingFontStyle.Bold),
                ForeColor = DrawingColor.FromArgb(48, 159, 242),
                Location = new DrawingPoint(120, 7),
                Size = new DrawingSize(180, 18),
                Text = "QUARILIX PLAYOUT"
            };

            _titleMinButton = CreateTitleButton("_");
            _titleMaxButton = CreateTitleButton("□");
            _titleCloseButton = CreateTitleButton("X");
            // The glyph passed to CreateTitleButton is replaced here, so the maximise button shows
            // "[]".
            _titleMaxButton.Text = "[]";

            _titleMinButton.Click += (s, e) => WindowState = FormWindowState.Minimized;
            _titleMaxButton.Click += (s, e) => ToggleBrandedMaximize();
            _titleCloseButton.Click += (s, e) => Close();
            // Setting this after CreateTitleButton overrides its grey hover colour, so only the
            // close button turns red under the mouse.
            _titleCloseButton.FlatAppearance.MouseOverBackColor = DrawingColor.FromArgb(180, 40, 40);

            if (pictureBox2 != null)
            {
                pictureBox2.Location = new DrawingPoint(8, 3);
                pictureBox2.Size = new DrawingSize(24, 24);
                pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            }

            // The main menu is moved into the title bar so the menu and the caption share the
            // single 31 px strip.
            mainMenuStrip.Parent = _titleBar;
            mainMenuStrip.Location = new DrawingPoint(36, 3);
            mainMenuStrip.Height = 24;

            _titleBar.Controls.Add(_titleBarLabel);
            _titleBar.Controls.Add(_titleMinButton);
            _titleBar.Controls.Add(_titleMaxButton);
            _titleBar.Controls.Add(_titleCloseButton);

            // The title buttons are raised above the menu strip, which now shares their parent and
            // could otherwise cover them at narrow widths.
            _titleBar.BringToFront();
            _titleMinButton.BringToFront();
            _titleMaxButton.BringToFront();
            _titleCloseButton.BringToFront();

            _titleBar.MouseDown += TitleBar_MouseDown;
            _titleBarLabel.MouseDown += TitleBar_MouseDown;
            if (pictureBox2 != null) pictureBox2.MouseDown += TitleBar_MouseDown;

            // Both the form resize and the title bar size change trigger a relayout, so the
            // buttons follow the right edge after maximise, restore or docking changes.
            Resize += (s, e) => LayoutBrandedTitleButtons();
            _titleBar.SizeChanged += (s, e) => LayoutBrandedTitleButtons();

            LayoutBrandedTitleButtons();
        }

        /// <summary>
        /// Every title button gets the same flat, borderless 34x26 style and is anchored top-right.
        /// Callers change only the text and event handlers.
        /// </summary>
        private Button CreateTitleButton(string text)
        {
            return new Button
            {
                BackColor = DrawingColor.Transparent,
                FlatStyle = FlatStyle.Flat,
                Font = new DrawingFont("Segoe UI", 8F, DrawingFontStyle.Bold),
                ForeColor = DrawingColor.LightGray,
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Size = new DrawingSize(34, 26),
                Text = text,
                UseVisualStyleBackColor = false,
                FlatAppearance =
                {
                    BorderSize = 0,
                    MouseOverBackColor = DrawingColor.FromArgb(55, 55, 55)
                }
            };
        }

        /// <summary>
        /// The buttons are placed right to left in 36 px steps, leaving a 2 px gap between 34 px
        /// buttons. For a 1280 px bar, close sits at 1244, maximise at 1208 and minimise at 1172.
        /// Math.Max stops close from going negative on a tiny bar. The early return covers calls
        /// from Resize before ConfigureBrandedWindowFrame has created the controls.
        /// </summary>
        private void LayoutBrandedTitleButtons()
        {
            if (_titleBar == null || _titleCloseButton == null) return;

            int right = Math.Max(0, _titleBar.ClientSize.Width - 36);
            _titleCloseButton.Location = new DrawingPoint(right, 2);
            _titleMaxButton.Location = new DrawingPoint(right - 36, 2);
            _titleMinButton.Location = new DrawingPoint(right - 72, 2);
            LayoutLicenseStatusLabel();
            _titleMinButton.BringToFront();
            _titleMaxButton.BringToFront();
            _titleCloseButton.BringToFront();
        }

        private void ToggleBrandedMaximize()
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>
        /// Only the left button starts a move. Releasing the mouse capture and then sending a
        /// non-client button-down lets Windows run its own drag loop, as it would on a standard
        /// caption.
        /// </summary>
        private void TitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            ReleaseCapture();
            SendMessage(Handle, WM_NCLBUTTONDOWN, 2, 0);
        }

        /// <summary>
        /// Transport icons are loaded only after the window is shown, not while the form is being
        /// constructed.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            LoadTransportIcons();
        }

        private void InitializeNotificationSystem()
        {
            // The timer hides the notification label after 3 seconds and stops itself, so each
            // message shows once and does not repeat.
            tmrNotification = new AppTimer { Interval = 3000 };

            tmrNotification.Tick += (s, e) =>
            {
                if (lblMacroNotification != null) lblMacroNotification.Visible = false;
                tmrNotification.Stop();
            };
        }

        /// <summary>
        /// Callers may be on any thread, so the label update is posted with BeginInvoke. The method
        /// returns quietly if the form is gone or has no handle yet, because BeginInvoke would
        /// throw.
        /// </summary>
        private void ShowMacroNotification(string message)
        {
            if (IsDisposed || !IsHandleCreated) return;

            BeginInvoke(new System.Action(() =>
            {
                if (lblMacroNotification != null)
                {
                    lblMacroNotification.Text = message.ToUpper();

                    lblMacroNotification.AutoSize = true;
                    lblMacroNotification.Font = new DrawingFont("Segoe UI", 14, DrawingFontStyle.Bold);
                    lblMacroNotification.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lblMacroNotification.BackColor = DrawingColor.FromArgb(48, 159, 242);
                    lblMacroNotification.ForeColor = DrawingColor.White;
                    lblMacroNotification.Padding = new Padding(15, 8, 15, 8);
                    lblMacroNotification.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

                    // The banner is placed 15 px above the macro status label when that label
                    // exists. Otherwise it falls back to a fixed spot 150 px above the form's
                    // bottom edge.
                    if (lblMacroStatus != null)
                    {
                        lblMacroNotification.Left = lblMacroStatus.Left;
                        lblMacroNotification.Top = lblMacroStatus.Top - lblMacroNotification.Height - 15;
                    }
                    else
                    {
                        lblMacroNotification.Left = 22;
                        lblMacroNotification.Top = this.ClientSize.Height - 150;
                    }

                    lblMacroNotification.Visible = true;
                    lblMacroNotification.BringToFront();
                }

                // Stopping before starting restarts the countdown, so a new message arriving
                // during another one still gets the full 3 seconds.
                tmrNotification.Stop();
                tmrNotification.Start();
            }));
        }

        /// <summary>
        /// The 500x420 panel is built off-layout and added to the form first. Its children are then
        /// positioned by arithmetic, each one from the bottom of the control above it.
        /// </summary>
        private void InitializeLoadingScreen()
        {
            pnlLoading = new Panel
            {
                Size = new DrawingSize(500, 420),
                BackColor = DrawingColor.FromArgb(30, 30, 30),
                BorderStyle = BorderStyle.FixedSingle,
                Visible = true
            };

            lblProgramName = new Label
            {
                Text = "QUARILIX PLAYOUT SERVER",
                ForeColor = DrawingColor.White,
                Font = new DrawingFont("Segoe UI", 16, DrawingFontStyle.Bold),
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Height = 40
            };

            picLoadingLogo = new PictureBox
            {
                Size = new DrawingSize(220, 220),
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = System.Drawing.Color.Transparent
            };
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                // Candidates are tried in order and the first file that exists wins. The
                // parent-directory entries let the same build find the logo from nested output
                // folders during development.
                string[] candidates = new[]
                {
                    Path.Combine(baseDir, "Resources", "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "..", "Resources", "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "..", "..", "Resources", "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "..", "..", "..", "Resources", "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "..", "..", "..", "..", "Resources", "QUARILIX-Playout.png"),
                    Path.Combine(baseDir, "QUARILIXLogo.png")
                };
                foreach (string candidate in candidates)
                {
                    if (File.Exists(candidate))
                    {
                        picLoadingLogo.Image = System.Drawing.Image.FromFile(candidate);
                        break;
                    }
                }
            }
            catch { /* Logo is cosmetic; never block startup on image loading. */ }

            pbLoading = new ProgressBar
            {
                Width = 420,
                Height = 12,
                Style = ProgressBarStyle.Continuous,
                ForeColor = DrawingColor.FromArgb(48, 159, 242),
                BackColor = DrawingColor.FromArgb(40, 40, 40)
            };
            NativeMethods.SetWindowTheme(pbLoading.Handle, "", "");

            lblLoadingStatus = new Label
            {
                Text = "PREPARING ENGINE...",
                ForeColor = DrawingColor.White,
                Font = new DrawingFont("Segoe UI", 10, DrawingFontStyle.Bold),
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Height = 30
            };

            lblLoadingFile = new Label
            {
                Text = "",
                ForeColor = DrawingColor.DarkGray,
                Font = new DrawingFont("Segoe UI", 8.5f, DrawingFontStyle.Italic),
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Height = 25
            };

            lblStageVLC = CreateStageIcon("VLC");
            lblStageNDI = CreateStageIcon("NDI");
            lblStageMacro = CreateStageIcon("MACRO");
            lblStageHotkeys = CreateStageIcon("HOTKEYS");
            lblStageFiles = CreateStageIcon("FILES");

            pnlLoading.Controls.Add(lblProgramName);
            pnlLoading.Controls.Add(picLoadingLogo);
            pnlLoading.Controls.Add(lblStageVLC);
            pnlLoading.Controls.Add(lblStageNDI);
            pnlLoading.Controls.Add(lblStageMacro);
            pnlLoading.Controls.Add(lblStageHotkeys);
            pnlLoading.Controls.Add(lblStageFiles);
            pnlLoading.Controls.Add(pbLoading);
            pnlLoading.Controls.Add(lblLoadingStatus);
            pnlLoading.Controls.Add(lblLoadingFile);

            this.Controls.Add(pnlLoading);
            pnlLoading.BringToFront();

            // This handler stays attached after the panel is disposed, which is why
            // CenterLoadingModule checks IsDisposed.
            this.Resize += (s, e) => CenterLoadingModule();
            CenterLoadingModule();

            lblProgramName.Left = 0;
            lblProgramName.Width = pnlLoading.Width;
            lblProgramName.Top = 25;

            // With the 500 px panel, the 220 px logo lands at x 140. Its top is 75, below the
            // title's bottom at 65, so it ends at 295. The progress bar therefore sits at y 340, x
            // 40.
            picLoadingLogo.Left = (pnlLoading.Width - picLoadingLogo.Width) / 2;
            picLoadingLogo.Top = lblProgramName.Bottom + 10;

            pbLoading.Left = (pnlLoading.Width - pbLoading.Width) / 2;
            pbLoading.Top = picLoadingLogo.Bottom + 45;

            // 3. Place Icon Stage Row Just Above the Progress bar
            int iconsY = pbLoading.Top - 30;
            int iconSpacing = 70;
            int totalIconsWidth = iconSpacing * 5;
            int iconsStartX = (pnlLoading.Width - totalIconsWidth) / 2;

            lblStageVLC.Location = new DrawingPoint(iconsStartX, iconsY);
            lblStageNDI.Location = new DrawingPoint(iconsStartX + iconSpacing, iconsY);
            lblStageMacro.Location = new DrawingPoint(iconsStartX + (iconSpacing * 2), iconsY);
            lblStageHotkeys.Location = new DrawingPoint(iconsStartX + (iconSpacing * 3), iconsY);
            lblStageFiles.Location = new DrawingPoint(iconsStartX + (iconSpacing * 4), iconsY);

            // 4. Place files text
            lblLoadingStatus.Left = 0;
            lblLoadingStatus.Width = pnlLoading.Width;
            // The status text falls at y 362, just under the 12 px progress bar. The file line
            // follows directly at y 392 with no gap.
            lblLoadingStatus.Top = pbLoading.Bottom + 10;

            lblLoadingFile.Left = 0;
            lblLoadingFile.Width = pnlLoading.Width;
            lblLoadingFile.Top = lblLoadingStatus.Bottom + 0;
        }

        /// <summary>
        /// The master player is never muted. Only its volume changes: 0 while previewing, 100
        /// otherwise, so the output audio keeps flowing. Setting Volume before clearing Mute avoids
        /// a burst at the old level when preview starts.
        /// </summary>
        private void UpdateLocalVolume()
        {
            if (_mediaPlayer == null || _monitorPlayer == null) return;

            if (_isPreviewing)
            {
                _mediaPlayer.Volume = 0; // Mute main player audio instantly
            }

            _mediaPlayer.Mute = false; // Keep NDI audio flowing

            if (!_isPreviewing)
            {
                _mediaPlayer.Volume = 100;  // Restore 100% Output out to NDI Audio
            }

            // RULE 2: Manage our dedicated background LOCAL HEADPHONE LISTENING PLAYER
            if (_isPreviewing)
            {
                _monitorPlayer.Mute = true;
                _monitorPlayer.Volume = 0;
            }
            else
            {
                bool shouldPlay = (_isMonitoringMain || _isMonitoringNDI) && !_isMutedMain;

                // Find max coordinate level across checked outputs
                float maxVu = 0.0f;
                if (_isMonitoringMain) maxVu = Math.Max(maxVu, Math.Max(_gainL, _gainR));
                if (_isMonitoringNDI && !_ndiMuted) maxVu = Math.Max(maxVu, Math.Max(_gainNDIL, _gainNDIR));

                // The peak is scaled by 80 and capped at 100. A peak of 0.9 gives 72; a peak of
                // 1.5 gives 120, which is clamped to 100.
                int calculatedVolume = shouldPlay ? (int)(maxVu * 80) : 0;
                if (calculatedVolume > 100) calculatedVolume = 100;

                _monitorPlayer.Mute = !shouldPlay;
                _monitorPlayer.Volume = calculatedVolume;
            }
        }

        private void UpdateNDIVolume()
        {
            // UpdateLocalVolume handles all routing.
            UpdateLocalVolume();
        }

        /// <summary>
        /// Integer halving centres the panel. If the client area is smaller than the panel, the
        /// offsets go negative and the panel is clipped evenly on both sides.
        /// </summary>
        private void CenterLoadingModule()
        {
            if (pnlLoading != null && !pnlLoading.IsDisposed)
            {
                pnlLoading.Left = (this.ClientSize.Width - pnlLoading.Width) / 2;
                pnlLoading.Top = (this.ClientSize.Height - pnlLoading.Height) / 2;
            }
        }

        /// <summary>
        /// This runs on a thread-pool thread started by Form1_Shown. Work that touches controls,
        /// such as the core setup, shortcut binding and playlist loading, is sent to the UI thread
        /// with Invoke. The short delays keep each loading stage visible.
        /// </summary>
        private async Task InitializeEngineAsync()
        {
            UpdateLoading(5, "INITIALIZING SYSTEM ASSETS...", "");
            await Task.Delay(300);

            UpdateLoading(20, "INITIALIZING VLC VIDEO ENGINE...", "Loading LibVLC modules...");
            this.Invoke(new System.Action(InitializeCore));
            await Task.Delay(400);

            // Without a playout licence, no output sender is created. _ndiManager stays null, and
            // FinalizeSystems shows the demo status instead.
            if (_isPlayoutLicensed)
            {
                UpdateLoading(40, "INITIALIZING NDI BROADCAST ENGINE...", "Creating NDI sender instance...");
                _ndiManager = new NdiManager("QUARILIX_Playout");
            }
            else
            {
                UpdateLoading(40, "DEMO MODE - NDI OUTPUT DISABLED.", "Activate QUARILIX Playout in Suite Manager for live output.");
                _ndiManager = null;
            }
            await Task.Delay(400);

            UpdateLoading(60, "INITIALIZING MACRO ENGINE...", "Binding automation listeners...");
            // Two macro servers are created on separate configured ports and given the same
            // command keywords, so both accept the same automation commands.
            _macroServer = new MacroServer(_commsConfig.MacroPort);
            _streamlabsServer = new MacroServer(_commsConfig.StreamlabsPort);
            ApplyCommandKeywords(_macroServer);
            ApplyCommandKeywords(_streamlabsServer);
            StartMacroServer();
            StartStreamlabsServer();
            await Task.Delay(400);

            UpdateLoading(80, "LOADING HOTKEYS & SHORTCUTS...", "Binding global hardware keys...");
            LoadShortcuts();
            this.Invoke(new System.Action(ApplyGlobalShortcuts));
            await Task.Delay(400);

            UpdateLoading(90, "MOUNTING PLAYLIST DIRECTORIES...", "Indexing media files...");
            // Invoke runs LoadPlaylists on the UI thread and returns its Task. Awaiting that Task
            // here holds startup until playlist indexing finishes, not just until it starts.
            await (Task)this.Invoke(new Func<Task>(LoadPlaylists));
            await Task.Delay(300);

            UpdateLoading(100, "SYSTEM ONLINE.", "");
            await Task.Delay(600);

            this.Invoke(new System.Action(() =>
            {
                // The loading panel is hidden, detached and disposed before the main controls are
                // shown, so it cannot cover them later.
                pnlLoading.Visible = false;
                this.Controls.Remove(pnlLoading);
                pnlLoading.Dispose();
                ToggleMainAppVisibility(true);

                FinalizeSystems();

                // _isInitializing is cleared one second after the main UI appears, back on the UI
                // thread. The first playlist row is selected only when the grid has rows and
                // nothing is current yet.
                Task.Delay(1000).ContinueWith(t =>
                {
                    this.BeginInvoke(new System.Action(() =>
                    {
                        _isInitializing = false;
                        if (ActiveGrid != null && ActiveGrid.Rows.Count > 0 && ActiveGrid.CurrentRow == null)
                            ActiveGrid.Rows[0].Selected = true;
                        AddLog("SYSTEM READY", DrawingColor.FromArgb(0, 255, 100));
                    }));
                });
            }));
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // The flag means startup runs once, even if the Shown handler fires again.
            if (_startupInitializationStarted) return;
            _startupInitializationStarted = true;
            _ = Task.Run(async () =>
            {
                try
                {
                    await InitializeEngineAsync();
                }
                catch (Exception ex)
                {
                    LogOperationalError("Startup initialization failed", ex);
                    SafeBeginInvoke(new System.Action(() =>
                    {
                        ToggleMainAppVisibility(true);
                        MessageBox.Show($"QUARILIX Playout could not finish startup.{Environment.NewLine}{Environment.NewLine}{ex.Message}",
                            "QUARILIX Playout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            });
        }

        /// <summary>
        /// The visibility change is posted when called from another thread with a live handle.
        /// Otherwise it runs in place. Nothing happens once the form is disposing.
        /// </summary>
        private void ToggleMainAppVisibility(bool visible)
        {
            System.Action apply = () =>
            {
                playoutCueToolStrip.Visible = visible;
                footerToolStrip.Visible = visible;
                tabCtrl.Visible = visible;
            };
            if (IsDisposed || Disposing) return;
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(apply);
            else
                apply();
        }

        /// <summary>
        /// With a handle, the action is always posted. Without a handle, it runs inline only on the
        /// UI thread. A cross-thread call made before the handle exists is dropped.
        /// </summary>
        private void SafeBeginInvoke(System.Action action)
        {
            if (action == null || IsDisposed || Disposing) return;
            if (IsHandleCreated) BeginInvoke(action);
            else if (!InvokeRequired) action();
        }

        // VLC CORE INITIALIZATION
        private void InitializeVlcCore()
        {
            // The flag is set before the try block, so a failed initialization is not attempted
            // again on later calls.
            if (_isCoreInitialized) return;
            _isCoreInitialized = true;

            try
            {
                // The vmem and amem outputs send decoded video and audio to the callbacks set
                // below instead of a native window or sound device. The dummy interface and the
                // OSD and title options keep VLC from drawing its own overlays.
                _libVLC = new LibVLC(new[] {
                        "--no-osd",
                        "--no-video-title-show",
                        "--vout=vmem",                       // Video callbacks (YUV 4:2:2)
                        "--aout=amem",                       // Audio callback output for meters
                        "--intf", "dummy"
                    });

                _mediaPlayer = new MediaPlayer(_libVLC);
                // Every transport state change refreshes the tally. LibVLCSharp raises these
                // events on its own thread, which is why the error handler posts to the UI with
                // BeginInvoke.
                _mediaPlayer.Playing += (s, e) => RefreshTransportTally();
                _mediaPlayer.Paused += (s, e) => RefreshTransportTally();
                _mediaPlayer.Stopped += (s, e) => RefreshTransportTally();
                _mediaPlayer.EndReached += (s, e) => RefreshTransportTally();
                _mediaPlayer.EncounteredError += (s, e) =>
                {
                    LogOperationalMessage("VLC encountered an error on the master player.");
                    RefreshTransportTally();
                    // BeginInvoke is wrapped in try because the error can arrive while the form is
                    // closing, when posting would throw.
                    try { BeginInvoke(new System.Action(() => AddLog("ERROR: VLC MASTER PLAYER ENCOUNTERED AN ERROR", DrawingColor.Red))); } catch { }
                };
                _mediaPlayer.Volume = 100;
                _mediaPlayer.Mute = false;

                // The monitor player shares the same LibVLC instance and starts silent.
                // UpdateLocalVolume later decides whether it is heard.
                _monitorPlayer = new MediaPlayer(_libVLC);
                _monitorPlayer.Volume = 0;
                _monitorPlayer.Mute = true;

                // The preview bitmap is sized to the output resolution once. Resolution changes
                // made later would need a new bitmap.
                _previewBitmap = new System.Drawing.Bitmap(_width, _height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                picPreview.Image = _previewBitmap;

                // Wire the hardware-video callbacks to the decoded preview image.
                _mediaPlayer.SetVideoCallbacks(LockVideo, null, DisplayVideo);

                // Match the output format: UYVY at the output resolution.
                _mediaPlayer.SetVideoFormat("UYVY", (uint)_width, (uint)_height, (uint)_width * 2);

                // Request S16N stereo explicitly.
                _mediaPlayer.SetAudioFormat("S16N", 48000, 2);

                // Only the play callback is registered, so decoded 48 kHz stereo 16-bit samples
                // reach OnAudioPlay for metering and output.
                _mediaPlayer.SetAudioCallbacks(OnAudioPlay, null, null, null, null);

                // These run after both players exist, because UpdateLocalVolume returns early
                // while either one is null.
                UpdateNDIVolume();
                RefreshMuteUI();
                InitializeCustomToolTip();
                InitializePlaylistIcons();

                string logoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QUARILIXLogo.png");
                // The title-bar logo is optional. When the file is missing, _logoImage keeps its
                // previous value.
                if (File.Exists(logoPath)) _logoImage = System.Drawing.Image.FromFile(logoPath);

                lblResolution.Click += (s, e) => OutputSetupMenuItem_Click(null, null);
                lblResolution.Cursor = Cursors.Hand;

                RefreshTransportTally();
                UpdateOutputFormatDisplay();
            }
            catch (Exception ex)
            {
                LogOperationalError("VLC initialization failed", ex);
                BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show("Video Engine Error: " + ex.Message, "Hardware Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        /// <summary>
        /// This runs on the UI thread after the loading panel is gone. It relies on _mediaPlayer
        /// from core initialization, and a failure is shown as a warning rather than stopping the
        /// app.
        /// </summary>
        private void FinalizeSystems()
        {
            try
            {
                StartMacroServer();
                // Theme and watch folders once the playlists they feed are loaded.
                ApplyTheme();

                // This second EndReached handler advances the playlist. It leaves the VLC event
                // thread with Task.Run, waits 150 ms, and then runs PlayNext on the UI thread
                // through Invoke.
                _mediaPlayer.EndReached += (s, e) =>
                {
                    LogOperationalMessage("Master player reached end of media; scheduling PlayNext.");
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await Task.Delay(150);
                            Invoke(new System.Action(PlayNext));
                        }
                        catch (Exception ex)
                        {
                            LogOperationalError("EndReached PlayNext failed", ex);
                        }
                    });
                };

                // The output label has three outcomes: demo when unlicensed, error or OK depending
                // on sender availability, and unchanged when licensed but no manager exists.
                if (!_isPlayoutLicensed)
                {
                    lblOut.Text = "NDI: DEMO";
                    lblOut.ForeColor = DrawingColor.FromArgb(48, 159, 242);
                }
                else if (_ndiManager != null)
                {
                    if (!_ndiManager.IsAvailable) { lblOut.Text = "NDI: ERROR"; lblOut.ForeColor = DrawingColor.OrangeRed; }
                    else { lblOut.Text = "NDI: OK"; lblOut.ForeColor = DrawingColor.LimeGreen; }
                }
                lblCurFile.Text = "READY";

                InitializeRefOutput();
                // The UI timer starts last, once the reference output and labels are ready.
                uiTimer.Start();
            }
            catch (Exception ex)
            {
                BeginInvoke(new System.Action(() =>
                {
                    MessageBox.Show("System Finalization Error: " + ex.Message, "Network Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }));
            }
        }

        /// <summary>
        /// Stage labels start in dark grey on the dark panel. They are 80 px wide with centred
        /// text, so each name sits on the 70 px grid set by InitializeLoadingScreen.
        /// </summary>
        private Label CreateStageIcon(string text)
        {
            Label lbl = new Label
            {
                Text = text,
                ForeColor = DrawingColor.FromArgb(60, 60, 60),
                Font = new DrawingFont("Segoe UI", 8.0f, DrawingFontStyle.Bold),
                AutoSize = false,
                Width = 80,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            };
            return lbl;
        }
    }
}
