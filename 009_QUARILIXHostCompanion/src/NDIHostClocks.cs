/*
 * Runs an NDI sender at 30000/1001 frames per second that draws host clock graphics onto a
 * transparent canvas. StartSendingFrames creates the native sender and a background loop thread,
 * then starts both ClockReceiver inputs. StopSendingFrames undoes these steps in reverse order. On
 * each tick the loop renders through RenderFrame into one staging bitmap and hands its pixels to
 * NDI. RenderFrame reads the layout and text members set by callers, plus copies of the clocks the
 * UDP inputs have parsed. The receivers' dictionaries and the banner image are therefore shared
 * between the caller, the listener callbacks and the send thread, and each is guarded by its own
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Threading;
using VelleRia.Models;
using VelleRia.Networking;
using VelleRia.Services;

namespace QUARILIX.HostCompanion
{
    /// <summary>
    /// Renders the host clock block, the clocks received over UDP and the host message bar onto a
    /// transparent 1920x1080 canvas and sends it as a BGRA NDI source while started. Frames are
    /// rendered only while a receiver is connected. The two UDP receivers run only while frames are
    /// sent; while idle, Configure only stores their settings.
    /// </summary>
    public class NDIHostClocks
    {
        // Our video resolution and rate
        public static readonly int xres = 1920;
        public static readonly int yres = 1080;
        /// <summary>
        /// 30000/1001 is about 29.97 frames per second. SendFrames paces itself with this ratio,
        /// and the same values are stamped on every frame.
        /// </summary>
        public static readonly int frame_rate_N = 30000;
        public static readonly int frame_rate_D = 1001;
        private const string NdiSourceName = "QUARILIX HOST COMPANION";

        /// <summary>
        /// Sizes in canvas pixels. The host block is 260x120, and each received clock takes a
        /// 44-pixel row below it.
        /// </summary>
        private const int BlockWidth = 260;
        private const int BlockHeight = 120;
        private const int ClockRowHeight = 44;
        private const int MessageBarMinHeight = 60;

        /// <summary>
        /// Serialises drawing against changes of the banner image, so an image detached by the
        /// form is no longer drawn once the setter returns.
        /// </summary>
        private readonly object graphicsLock = new object();
        /// <summary>
        /// Serialises StartSendingFrames and StopSendingFrames, so a start and a stop never
        /// interleave.
        /// </summary>
        private readonly object sendLoopLock = new object();

        private Thread sendThread;
        /// <summary>
        /// Written by start and stop on the caller's thread and read by the loop thread on every
        /// iteration. volatile makes the loop see the stop request.
        /// </summary>
        private volatile bool shouldSendFrames;
        /// <summary>
        /// Stays IntPtr.Zero while stopped, or when the NDI runtime could not be initialised. No
        /// send thread is started in that case.
        /// </summary>
        private IntPtr nativeSendInstance = IntPtr.Zero;
        private Bitmap stagingBmp;
        private Graphics stagingGraphics;

        private Image customBannerImage;
        private readonly ClockReceiver networkClockReceiver = new ClockReceiver("QUARILIX NDI clock UDP");
        private readonly ClockReceiver playoutCountdownReceiver = new ClockReceiver("Playout UDP");

        /// <summary>
        /// Top-left corners in canvas pixels. Block gives the host clock block and the clock rows
        /// under it; Msg gives the bottom message bar.
        /// </summary>
        public int GetBlockX { get; set; }
        public int GetBlockY { get; set; }
        public int GetMsgX { get; set; }
        public int GetMsgY { get; set; }

        /// <summary>
        /// Read as whole seconds and formatted by ConvertToTime each time the host block is drawn.
        /// </summary>
        public int ClockTickHC { get; set; }
        /// <summary>
        /// Read by the send thread on every frame, so a change shows on the next rendered frame.
        /// </summary>
        public bool showClockDetailsHC = false;
        public Color Background_colorHC { get; set; } = Color.White;
        public Color Text_colorHC { get; set; } = Color.Black;
        public string GetHostMessageHC { get; set; }

        public string GetBottomMessage { get; set; }
        public bool bmDetails = false;

        public Image CustomBannerImage
        {
            get { return customBannerImage; }
            set { lock (graphicsLock) { customBannerImage = value; } }
        }

        /// <summary>
        /// Any value other than 0 or 1 leaves the current setting unchanged.
        /// </summary>
        public void ToggleClockDetailsHC(int state) //off = 0, on = 1
        {
            if (state == 0)
            {
                showClockDetailsHC = false;
            }
            else if (state == 1)
            {
                showClockDetailsHC = true;
            }
        }

        /// <summary>
        /// Only stores the settings. They take effect on the next restart of this receiver.
        /// </summary>
        public void ConfigureNetworkClockReceiver(bool enabled, int port)
        {
            networkClockReceiver.Configure(enabled, port);
        }

        public void RestartNetworkClockReceiver()
        {
            // Passes the current sending state. When stopped, this only drops the clocks and
            // resets the status to idle or disabled.
            networkClockReceiver.Restart(shouldSendFrames);
        }

        public string GetNetworkClockStatus()
        {
            return networkClockReceiver.Status;
        }

        public void ConfigurePlayoutCountdownReceiver(bool enabled, int port)
        {
            playoutCountdownReceiver.Configure(enabled, port);
        }

        public void RestartPlayoutCountdownReceiver()
        {
            playoutCountdownReceiver.Restart(shouldSendFrames);
        }

        public string GetPlayoutCountdownStatus()
        {
            return playoutCountdownReceiver.Status;
        }

        public string ConvertToTime(long tickCount)
        {
            // tickCount is whole seconds: 125 gives "2:05".
            long inputInSeconds = Math.Max(0, tickCount);
            // Negative input clamps to "0:00", and minutes do not wrap at 60, so 3725 gives
            // "62:05".
            return (inputInSeconds / 60).ToString("0") + ":" + (inputInSeconds % 60).ToString("00");
        }

        public void RenderFrame(Graphics graphics)
        {
            lock (graphicsLock)
            {
                graphics.Clear(Color.Transparent);
                // Clock rows stack downward from the block's Y. With GetBlockY 50 and the host
                // clock shown, the first row starts at 170 and the second at 214.
                int rowY = GetBlockY;
                if (showClockDetailsHC)
                {
                    DrawHostClock(graphics);
                    rowY += BlockHeight;
                }
                // Network clocks come first, then playout clocks. Each GetClocks call returns a
                // copy, so drawing holds neither receiver's lock.
                List<ClockData> clocks = new List<ClockData>();
                clocks.AddRange(networkClockReceiver.GetClocks());
                clocks.AddRange(playoutCountdownReceiver.GetClocks());
                foreach (ClockData clock in clocks)
                {
                    DrawReceivedClock(graphics, clock, rowY);
                    rowY += ClockRowHeight;
                }
                // Drawn last, so the bar covers clock rows wherever the two overlap.
                if (bmDetails && !string.IsNullOrEmpty(GetBottomMessage)) DrawBottomMessage(graphics);
            }
        }

        private void DrawHostClock(Graphics graphics)
        {
            Rectangle block = new Rectangle(GetBlockX, GetBlockY, BlockWidth, BlockHeight);
            StringFormat centered = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using (SolidBrush background = new SolidBrush(Background_colorHC))
            using (SolidBrush text = new SolidBrush(Text_colorHC))
            using (Font captionFont = new Font("Segoe UI", 16, FontStyle.Bold, GraphicsUnit.Pixel))
            using (Font timeFont = new Font("Segoe UI", 60, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.FillRectangle(background, block);
                // The caption takes a 28-pixel strip starting 4 pixels below the top. The time
                // fills the remaining 88 pixels from 32 down.
                graphics.DrawString(GetHostMessageHC ?? "", captionFont, text, new RectangleF(block.X, block.Y + 4, block.Width, 28), centered);
                graphics.DrawString(ConvertToTime(ClockTickHC), timeFont, text, new RectangleF(block.X, block.Y + 32, block.Width, block.Height - 32), centered);
            }
        }

        /// <summary>
        /// One row under the host clock block per received clock: its label (the playout title
        /// when there is one) on the left, its time on the right.
        /// </summary>
        private void DrawReceivedClock(Graphics graphics, ClockData clock, int y)
        {
            // The row is 40 pixels high inside its 44-pixel step, which leaves a 4-pixel gap
            // between rows.
            Rectangle row = new Rectangle(GetBlockX, y, BlockWidth, ClockRowHeight - 4);
            string label = !string.IsNullOrEmpty(clock.Title) ? clock.Title : clock.Message;
            using (SolidBrush background = new SolidBrush(Color.FromArgb(220, 20, 20, 20)))
            using (Font font = new Font("Segoe UI", 20, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.FillRectangle(background, row);
                StringFormat near = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                StringFormat far = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
                // The label box runs from X+8 and is 160 pixels wide, ending 92 pixels before the
                // row's right edge. A long title is cut with an ellipsis on one line instead of
                // running into the right-aligned time.
                graphics.DrawString(label ?? "", font, Brushes.White, new RectangleF(row.X + 8, row.Y, row.Width - 100, row.Height), near);
                graphics.DrawString(clock.Time ?? "", font, Brushes.White, new RectangleF(row.X, row.Y, row.Width - 8, row.Height), far);
            }
        }

        /// <summary>
        /// The bar starts at GetMsgX/GetMsgY and fits the text on one line; what passes the right
        /// edge is cut off. The banner image, when set, is stretched over the bar; otherwise the
        /// bar is white.
        /// </summary>
        private void DrawBottomMessage(Graphics graphics)
        {
            using (Font font = new Font("Segoe UI", 40, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                SizeF size = graphics.MeasureString(GetBottomMessage, font);
                // Adds 20 pixels of padding on each side. The height is at least 60, so text
                // measuring 300x54 gives a 340x70 bar.
                int width = (int)Math.Ceiling(size.Width) + 40;
                int height = Math.Max(MessageBarMinHeight, (int)Math.Ceiling(size.Height) + 16);
                Rectangle bar = new Rectangle(GetMsgX, GetMsgY, width, height);

                // Only reached through RenderFrame, so graphicsLock is held and the banner setter
                // cannot swap the image mid-draw.
                if (customBannerImage != null)
                {
                    graphics.DrawImage(customBannerImage, bar);
                }
                else
                {
                    graphics.FillRectangle(Brushes.White, bar);
                }
                StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
                graphics.DrawString(GetBottomMessage, font, Brushes.Black, bar, format);
            }
        }

        /// <summary>
        /// Creates the bitmap and its Graphics once, on the send thread, at the first frame that
        /// has a receiver. They are then reused for every later frame and for later starts.
        /// </summary>
        private void EnsureBuffers()
        {
            if (stagingBmp == null)
            {
                // In memory, Format32bppArgb stores its bytes as B, G, R, A, which is the layout
                // the BGRA FourCC below declares.
                stagingBmp = new Bitmap(xres, yres, PixelFormat.Format32bppArgb);
                stagingGraphics = Graphics.FromImage(stagingBmp);
                stagingGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                stagingGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            }
        }

        private void SendVideoFrameBGRA(Bitmap bmp)
        {
            // LockBits exposes the pixel buffer as Scan0 and Stride, which the frame points at
            // directly without a copy. The finally block unlocks the bitmap even if the send
            // throws.
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var frame = new NDIlib.video_frame_v2_t
                {
                    xres = bmp.Width,
                    yres = bmp.Height,
                    FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                    frame_rate_N = frame_rate_N,
                    frame_rate_D = frame_rate_D,
                    picture_aspect_ratio = (float)bmp.Width / bmp.Height,
                    frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                    timecode = NDIlib.send_timecode_synthesize,
                    p_data = bd.Scan0,
                    line_stride_in_bytes = bd.Stride
                };
                // The aspect ratio is 1920/1080, about 1.78. NDI synthesises the timecode.
                NDIlib.send_send_video_v2(nativeSendInstance, ref frame);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
        }

        private void SendFrames()
        {
            // For example, with a Stopwatch frequency of 10,000,000 this gives about 333,667 ticks
            // per frame, or roughly 33.4 ms.
            double ticksPerFrame = Stopwatch.Frequency * (double)frame_rate_D / frame_rate_N;
            long nextFrameTick = Stopwatch.GetTimestamp();

            while (shouldSendFrames)
            {
                try
                {
                    // With no receivers connected, rendering is skipped, but the loop keeps its
                    // timing.
                    if (NDIlib.send_get_no_connections(nativeSendInstance, 0) > 0)
                    {
                        EnsureBuffers();
                        RenderFrame(stagingGraphics);
                        SendVideoFrameBGRA(stagingBmp);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and the loop continues, so a failing frame does not stop
                    // the sender or its timing.
                    Console.WriteLine($"[HostClocks] Error: {ex.Message}");
                }

                // Targets advance by a fixed step from the start time instead of from now. If
                // rendering falls behind, the remaining time is negative, and frames run back to
                // back without sleeping until the schedule catches up.
                nextFrameTick += (long)ticksPerFrame;
                long remainingTicks = nextFrameTick - Stopwatch.GetTimestamp();
                if (remainingTicks > 0)
                {
                    // Converts ticks to whole milliseconds, truncating. For example, 200,000 ticks
                    // at 10,000,000 per second sleeps 20 ms.
                    Thread.Sleep((int)(remainingTicks * 1000 / Stopwatch.Frequency));
                }
            }
        }

        /// <summary>
        /// Creates the NDI sender, starts the send loop and the enabled receivers. A second call
        /// while started does nothing.
        /// </summary>
        public void StartSendingFrames()
        {
            lock (sendLoopLock)
            {
                if (shouldSendFrames)
                    return;

                // When initialisation fails, the sending flag is still set and the receivers still
                // start, but no send thread runs.
                if (NDIlib.initialize())
                {
                    var createDesc = new NDIlib.send_create_t
                    {
                        p_ndi_name = NDIlib.StringToNative(NdiSourceName),
                        clock_video = false,
                        clock_audio = false
                    };
                    // With clock_video false, the send call does not pace frames. SendFrames does
                    // its own timing with Stopwatch.
                    nativeSendInstance = NDIlib.send_create_v3(ref createDesc);
                    NDIlib.FreeNativeString(createDesc.p_ndi_name);
                }
                else
                {
                    Console.WriteLine("[HostClocks] NDI runtime could not be initialised; no video is sent.");
                }

                // Set before the thread starts, so the loop's first check of the flag passes.
                shouldSendFrames = true;
                if (nativeSendInstance != IntPtr.Zero)
                {
                    sendThread = new Thread(SendFrames) { IsBackground = true, Name = "HostClocks NDI" };
                    sendThread.Start();
                }
                // Each receiver listens only if it was configured as enabled. Otherwise it reports
                // idle or disabled.
                networkClockReceiver.Restart(true);
                playoutCountdownReceiver.Restart(true);
            }
        }

        /// <summary>
        /// Stops the receivers, waits for the send loop to end and destroys the sender. Safe to
        /// call when not started.
        /// </summary>
        public void StopSendingFrames()
        {
            lock (sendLoopLock)
            {
                if (!shouldSendFrames)
                    return;

                // Clearing the flag first lets the loop leave after its current iteration. The
                // Join then waits for that iteration, including its sleep, to finish before the
                // sender is destroyed beneath it.
                shouldSendFrames = false;
                networkClockReceiver.Restart(false);
                playoutCountdownReceiver.Restart(false);
                if (sendThread != null)
                {
                    sendThread.Join();
                    sendThread = null;
                }
                if (nativeSendInstance != IntPtr.Zero)
                {
                    // The NDI runtime is released only together with a sender that was created.
                    NDIlib.send_destroy(nativeSendInstance);
                    nativeSendInstance = IntPtr.Zero;
                    NDIlib.destroy();
                }
            }
        }

        /// <summary>
        /// One UDP clock input: its settings, its listener while running, the clocks it last
        /// received by type, and the status text the form polls.
        /// </summary>
        private class ClockReceiver
        {
            /// <summary>
            /// Prefix for every status text this input reports.
            /// </summary>
            private readonly string name;
            private readonly MessageParser parser = new MessageParser();
            /// <summary>
            /// Holds one clock per ClockType. The dictionary is also the lock object for the
            /// listener field and Status, so Restart, GetClocks and the message handler never
            /// interleave.
            /// </summary>
            private readonly Dictionary<string, ClockData> clocks = new Dictionary<string, ClockData>();
            private RemoteEntryListener listener;
            /// <summary>
            /// Applied only when Restart next runs.
            /// </summary>
            private bool enabled;
            private int port;

            public string Status { get; private set; }

            public ClockReceiver(string name)
            {
                this.name = name;
                Status = name + " idle";
            }

            public void Configure(bool enabled, int port)
            {
                this.enabled = enabled;
                this.port = port;
            }

            /// <summary>
            /// Stops the listener and drops its clocks; when running and enabled, listens again on
            /// the configured port.
            /// </summary>
            public void Restart(bool running)
            {
                // Holding the lock here means a handler already running for the old listener
                // either finishes before the clear or is rejected by its sender check afterwards.
                lock (clocks)
                {
                    if (listener != null)
                    {
                        listener.MessageReceived -= Listener_MessageReceived;
                        listener.Stop();
                        listener = null;
                    }
                    clocks.Clear();

                    // Enabled but not running reports idle. Not enabled reports disabled, whatever
                    // the running state.
                    if (!running || !enabled)
                    {
                        Status = enabled ? name + " idle" : name + " disabled";
                        return;
                    }

                    try
                    {
                        // If creating or starting the listener throws, the input is left with no
                        // listener and no clocks, and Status carries the exception message.
                        listener = new RemoteEntryListener(port);
                        listener.MessageReceived += Listener_MessageReceived;
                        listener.Start();
                        Status = name + " listening on " + port;
                    }
                    catch (Exception ex)
                    {
                        listener = null;
                        Status = name + " error: " + ex.Message;
                    }
                }
            }

            public List<ClockData> GetClocks()
            {
                lock (clocks)
                {
                    // Returns a copy, so the caller can iterate it while messages keep arriving.
                    return new List<ClockData>(clocks.Values);
                }
            }

            /// <summary>
            /// A clear drops every clock of this input; any other clock replaces the one of its
            /// type. An entry with no clock type (text the parser does not know) is ignored.
            /// </summary>
            private void Listener_MessageReceived(object sender, string message)
            {
                // Parsing happens outside the lock. Leading and trailing NUL, CR and LF characters
                // are trimmed first.
                List<ClockData> received = parser.ParseClockData(message.Trim('\0', '\r', '\n'));
                lock (clocks)
                {
                    // Drops messages from a listener that Restart has already detached or
                    // replaced.
                    if (sender != listener) return;
                    foreach (ClockData clock in received)
                    {
                        // The entries of one message are applied in order, so clocks that follow a
                        // clear in the same message are kept.
                        if (clock.IsClear)
                        {
                            clocks.Clear();
                            Status = name + " " + port + ": cleared";
                        }
                        else if (!string.IsNullOrEmpty(clock.ClockType))
                        {
                            // A later clock of the same type replaces the earlier one. The status
                            // shows the most recent clock received.
                            clocks[clock.ClockType] = clock;
                            string label = !string.IsNullOrEmpty(clock.Title) ? clock.Title : clock.Message;
                            Status = name + " " + port + ": " + label + " " + clock.Time;
                        }
                    }
                }
            }
        }
    }
}
