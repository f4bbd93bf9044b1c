/*
 * Plays one playlist item's media file in a borderless dialog and lets the user mark in and out
 * points, in milliseconds, which the caller reads from SelectedInPoint and SelectedOutPoint once
 * the dialog closes with OK. The constructor builds the controls, creates the player, loads and
 * starts the file, and wires every button and mouse handler. When the form loads, a 50 ms timer
 * starts and keeps the progress bar, clock labels and in/out markers in step with playback. On
 * closing, the timer stops and the player is disposed and set to null, which is why later
 * callbacks check _mediaPlayer for null.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LibVLCSharp.Shared;
using LibVLCSharp.WinForms;

namespace DorviRen
{
    public class PreviewForm : Form
    {
        private LibVLC _libVLC;
        private MediaPlayer _mediaPlayer;
        private PlaylistItem _item;
        private System.Windows.Forms.Timer _uiTimer;
        /// <summary>
        /// True while the left button is held on the progress bar, so the timer stops overwriting
        /// the bar's value during a drag.
        /// </summary>
        private bool _isDragging = false;

        private System.ComponentModel.IContainer components = null;
        private VideoView videoView;
        private Label lblTitle;
        private Label lblElapsed;
        private Label lblRemaining;
        private StyledProgressBar progressBar;
        private TrackBar trackVol;
        private Label lblVol;
        private Button btnPlay;
        private Button btnPause;
        private Button btnStop;
        private Button btnSetIn;
        private Button btnSetOut;
        private Button btnReset;
        private Button btnSave;
        private Button btnCancel;

        [DllImport("user32.dll")] public static extern bool ReleaseCapture();
        [DllImport("user32.dll")] public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Both points start from the item's saved values and change only through the Set In, Set
        /// Out and Reset buttons.
        /// </summary>
        public long SelectedInPoint { get; private set; }
        public long SelectedOutPoint { get; private set; }

        public PreviewForm(LibVLC vlc, PlaylistItem item)
        {
            // The player and the video view are attached to this instance, and FormClosing
            // disposes it.
            _libVLC = new LibVLC("--no-osd", "--no-video-title-show", "--intf", "dummy");
            _item = item;
            this.SelectedInPoint = item.InPoint;
            this.SelectedOutPoint = item.OutPoint;

            InitializeComponent();
            _mediaPlayer = new MediaPlayer(_libVLC);
            this.videoView.MediaPlayer = _mediaPlayer;
            
            SetupStyling();
            
            // Created here but started only in Load, so ticks cannot touch controls before the
            // form is shown.
            _uiTimer = new System.Windows.Forms.Timer { Interval = 50 };
            _uiTimer.Tick += uiTimer_Tick;

            LoadMedia();

            this.Load += (s, e) => {
                AddBrandedHeader();
                _uiTimer.Start();
            };

            this.FormClosing += (s, e) => {
                _uiTimer.Stop();
                _mediaPlayer.Stop();
                _mediaPlayer.Dispose();
                _mediaPlayer = null;
                _libVLC.Dispose();
            };

            btnPlay.Click += (s, e) => _mediaPlayer.Play();
            btnPause.Click += (s, e) => _mediaPlayer.Pause();
            btnStop.Click += (s, e) => _mediaPlayer.Stop();
            
            btnSetIn.Click += (s, e) => { SelectedInPoint = _mediaPlayer.Time; UpdateProgressBarMarkers(); };
            btnSetOut.Click += (s, e) => { SelectedOutPoint = _mediaPlayer.Time; UpdateProgressBarMarkers(); };
            // Reset makes the selection cover the whole media, for example 0 to 120000 for a
            // two-minute file.
            btnReset.Click += (s, e) => { this.SelectedInPoint = 0; this.SelectedOutPoint = _mediaPlayer.Length; UpdateProgressBarMarkers(); };
            
            btnSave.Click += (s, e) => { this.DialogResult = DialogResult.OK; this.Close(); };
            btnCancel.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };

            trackVol.ValueChanged += (s, e) => { if (_mediaPlayer != null) _mediaPlayer.Volume = trackVol.Value; };
            // Applies the slider's starting value of 80 before any ValueChanged event fires.
            _mediaPlayer.Volume = trackVol.Value;

            // Interactive Scrubbing Handlers
            progressBar.MouseDown += (s, e) => {
                _isDragging = true;
                Scrub(e.X);
            };
            progressBar.MouseMove += (s, e) => {
                if (_isDragging) Scrub(e.X);
            };
            progressBar.MouseUp += (s, e) => _isDragging = false;
        }

        private void SetupStyling()
        {
            this.lblTitle.Text = "EDITING: " + _item.Title;
            StyleTransportButton(btnPlay);
            StyleTransportButton(btnPause);
            StyleTransportButton(btnStop);
            UpdateProgressBarMarkers();
        }

        private void StyleTransportButton(System.Windows.Forms.Button btn)
        {
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            btn.ForeColor = System.Drawing.Color.White;
            btn.Font = new System.Drawing.Font("Segoe UI", 12, FontStyle.Bold);
            btn.Cursor = Cursors.Hand;
        }

        private void AddBrandedHeader()
        {
            var headerPanel = new System.Windows.Forms.Panel 
            { 
                Dock = DockStyle.Top, 
                Height = 3, 
                BackColor = System.Drawing.Color.FromArgb(48, 159, 242) 
            };
            this.Controls.Add(headerPanel);
            headerPanel.BringToFront();
        }

        private void LoadMedia()
        {
            // A missing file leaves the player without media, so Length stays non-positive and the
            // timer, markers and scrubbing all do nothing.
            if (File.Exists(_item.FilePath))
            {
                var media = new Media(_libVLC, _item.FilePath, FromType.FromPath);
                _mediaPlayer.Media = media;
                _mediaPlayer.Mute = false;
                _mediaPlayer.Volume = trackVol.Value;
                _mediaPlayer.Play();
                
                // After 500 ms the mute and volume settings are applied again on the UI thread,
                // skipped if the form is gone or the player was released.
                System.Threading.Tasks.Task.Delay(500).ContinueWith(t => {
                    if (this.IsDisposed || !this.IsHandleCreated) return;
                    this.Invoke(new Action(() => {
                        if (_mediaPlayer != null) {
                            _mediaPlayer.Mute = false;
                            _mediaPlayer.Volume = trackVol.Value;
                        }
                    }));
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                
                // A saved in point of 0 needs no seek, because playback already starts at the
                // beginning.
                if (this.SelectedInPoint > 0)
                {
                    System.Threading.Tasks.Task.Delay(500).ContinueWith(t => {
                        if (this.IsDisposed || !this.IsHandleCreated) return;
                        this.Invoke(new Action(() => {
                            if (_mediaPlayer != null) _mediaPlayer.Time = this.SelectedInPoint;
                        }));
                    }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// Maps a pixel offset on the progress bar to a playback time. For example, with width 760
        /// and length 120000, x = 380 gives 0.5 and seeks to 60000, and x = -10 clamps to 0.
        /// </summary>
        private void Scrub(int x)
        {
            if (_mediaPlayer == null || _mediaPlayer.Length <= 0) return;
            double pct = (double)x / progressBar.Width;
            pct = Math.Max(0, Math.Min(1, pct));
            _mediaPlayer.Time = (long)(_mediaPlayer.Length * pct);
        }

        private void uiTimer_Tick(object sender, EventArgs e)
        {
            if (_mediaPlayer != null && _mediaPlayer.Length > 0)
            {
                if (!_isDragging)
                {
                    // The bar runs from 0 to 100 percent, so time 30000 of length 120000 gives 25.
                    progressBar.Value = (int)((double)_mediaPlayer.Time / _mediaPlayer.Length * 100);
                }
                
                long time = Math.Max(0, _mediaPlayer.Time);
                long length = Math.Max(0, _mediaPlayer.Length);
                // Clamped at zero so the label never shows a negative countdown. For example,
                // 120000 minus 30000 leaves 90000, shown as 00:01:30.
                long remaining = Math.Max(0, length - time);

                lblElapsed.Text = TimeSpan.FromMilliseconds(time).ToString(@"hh\:mm\:ss");
                lblRemaining.Text = TimeSpan.FromMilliseconds(remaining).ToString(@"hh\:mm\:ss");
                UpdateProgressBarMarkers();
            }
        }

        /// <summary>
        /// Markers are fractions of the media length, so an in point of 30000 in a 120000 file
        /// draws at 0.25. Until the length is known, the markers are left unchanged.
        /// </summary>
        private void UpdateProgressBarMarkers()
        {
            if (_mediaPlayer != null && _mediaPlayer.Length > 0)
            {
                progressBar.InPointPct = (float)((double)SelectedInPoint / _mediaPlayer.Length);
                progressBar.OutPointPct = (float)((double)SelectedOutPoint / _mediaPlayer.Length);
                progressBar.Invalidate();
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) 
        {
            base.OnMouseDown(e);
            // A left click in the top 50 pixels of the form's own surface releases mouse capture
            // and posts a caption hit, so Windows drags the borderless window as if its title bar
            // were held.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Y < 50)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.videoView = new VideoView();
            this.lblTitle = new Label();
            this.lblElapsed = new Label();
            this.lblRemaining = new Label();
            this.progressBar = new StyledProgressBar();
            this.trackVol = new TrackBar();
            this.lblVol = new Label();
            this.btnPlay = new Button();
            this.btnPause = new Button();
            this.btnStop = new Button();
            this.btnSetIn = new Button();
            this.btnSetOut = new Button();
            this.btnReset = new Button();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)this.videoView).BeginInit();
            this.SuspendLayout();

            this.videoView.BackColor = Color.Black;
            this.videoView.Location = new Point(20, 60);
            this.videoView.Name = "videoView";
            this.videoView.Size = new Size(760, 428);
            this.videoView.TabIndex = 0;

            this.lblTitle.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(500, 30);
            this.lblTitle.Text = "PREVIEW: CLIP NAME";

            this.progressBar.Location = new Point(20, 495);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(760, 30);
            this.progressBar.TabIndex = 1;
            this.progressBar.Value = 0;

            this.trackVol.Location = new Point(580, 545);
            this.trackVol.Name = "trackVol";
            this.trackVol.Size = new Size(200, 45);
            this.trackVol.TabIndex = 10;
            this.trackVol.Maximum = 100;
            this.trackVol.Value = 80;

            this.lblVol.AutoSize = true;
            this.lblVol.ForeColor = Color.White;
            this.lblVol.Location = new Point(540, 550);
            this.lblVol.Text = "VOL:";
            this.lblVol.Font = new Font("Segoe UI", 9F, FontStyle.Bold);

            this.lblElapsed.Font = new Font("Consolas", 14F, FontStyle.Bold);
            this.lblElapsed.ForeColor = Color.White;
            this.lblElapsed.Location = new Point(20, 535);
            this.lblElapsed.Size = new Size(120, 30);
            this.lblElapsed.Text = "00:00:00";

            this.lblRemaining.Font = new Font("Consolas", 14F, FontStyle.Bold);
            this.lblRemaining.ForeColor = Color.White;
            this.lblRemaining.Location = new Point(660, 535);
            this.lblRemaining.Size = new Size(120, 30);
            this.lblRemaining.Text = "00:00:00";
            this.lblRemaining.TextAlign = ContentAlignment.TopRight;

            int transportTop = 535;
            this.btnPlay.Location = new Point(310, transportTop);
            this.btnPlay.Size = new Size(40, 40);
            this.btnPlay.Text = "▶";

            this.btnPause.Location = new Point(355, transportTop);
            this.btnPause.Size = new Size(40, 40);
            this.btnPause.Text = "⏸";

            this.btnStop.Location = new Point(400, transportTop);
            this.btnStop.Size = new Size(40, 40);
            this.btnStop.Text = "⏹";

            this.btnSetIn.Location = new Point(20, 590);
            this.btnSetIn.Size = new Size(80, 35);
            this.btnSetIn.Text = "SET IN";
            this.btnSetIn.BackColor = Color.FromArgb(0, 120, 215);
            this.btnSetIn.ForeColor = Color.White;
            this.btnSetIn.FlatStyle = FlatStyle.Flat;

            this.btnSetOut.Location = new Point(110, 590);
            this.btnSetOut.Size = new Size(80, 35);
            this.btnSetOut.Text = "SET OUT";
            this.btnSetOut.BackColor = Color.FromArgb(200, 0, 0);
            this.btnSetOut.ForeColor = Color.White;
            this.btnSetOut.FlatStyle = FlatStyle.Flat;

            this.btnReset.Location = new Point(200, 590);
            this.btnReset.Size = new Size(80, 35);
            this.btnReset.Text = "RESET";
            this.btnReset.BackColor = Color.FromArgb(45, 45, 45);
            this.btnReset.ForeColor = Color.White;
            this.btnReset.FlatStyle = FlatStyle.Flat;

            this.btnSave.Location = new Point(580, 590);
            this.btnSave.Size = new Size(100, 35);
            this.btnSave.Text = "APPLY";
            this.btnSave.BackColor = Color.FromArgb(48, 159, 242);
            this.btnSave.ForeColor = Color.Black;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Font = new Font("Segoe UI", 9F, FontStyle.Bold);

            this.btnCancel.Location = new Point(690, 590);
            this.btnCancel.Size = new Size(90, 35);
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.BackColor = Color.FromArgb(45, 45, 45);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.FlatStyle = FlatStyle.Flat;

            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(25, 25, 25);
            this.ClientSize = new Size(800, 650);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSetOut);
            this.Controls.Add(this.btnSetIn);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.lblRemaining);
            this.Controls.Add(this.lblElapsed);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.trackVol);
            this.Controls.Add(this.lblVol);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.videoView);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PreviewForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Clip Preview & Editor";
            ((System.ComponentModel.ISupportInitialize)this.videoView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
