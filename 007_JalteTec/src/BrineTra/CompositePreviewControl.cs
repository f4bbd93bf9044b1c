/*
 * Shows a live NDI video feed as a background with a caller-supplied overlay bitmap drawn on top,
 * both stretched to the control's size. The constructor initializes the NDI library, creates a
 * source finder and starts a 33 ms UI timer. SetBackgroundSource finds the named source, opens a
 * receiver and starts one pool-thread loop. That loop polls the receiver, copies video frames into
 * lastBackgroundBmp under bgLock and raises needsRepaint. UpdateOverlay copies the caller's bitmap
 * into internalOverlayBmp under ovLock, and the timer turns needsRepaint into an Invalidate so
 * OnPaint draws the latest of each. The NDIlib class holds the P/Invoke layouts and entry points
 * for the native NDI runtime and a kernel32 memory copy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using NewTek.NDI;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace BrineTra
{
    /// <summary>
    /// Preview control that composites an NDI background source with an overlay bitmap.
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    [DesignerCategory("Code")]
    public class CompositePreviewControl : UserControl
    {
        // NDI components
        private Finder ndiFinder;
        /// <summary>
        /// Native receiver handle; IntPtr.Zero means no receiver. It is created in
        /// StartBackgroundReceiver and released by StopBackgroundReceiver or Dispose.
        /// </summary>
        private IntPtr backgroundReceiverHandle = IntPtr.Zero;

        // Bitmaps for rendering
        private Bitmap? lastBackgroundBmp;
        /// <summary>
        /// Owned copy of the caller's overlay, so the caller may reuse or dispose its bitmap once
        /// UpdateOverlay returns. It is reallocated whenever size or pixel format changes.
        /// </summary>
        private Bitmap? internalOverlayBmp; // Internal copy
        /// <summary>
        /// Guards lastBackgroundBmp between the capture task, which writes it, and OnPaint on the
        /// UI thread, which draws it.
        /// </summary>
        private readonly object bgLock = new();
        private readonly object ovLock = new(); // Lock for internal overlay
        /// <summary>
        /// The capture loop holds this lock for each capture, so StopBackgroundReceiver waits for
        /// an in-progress capture before destroying the handle.
        /// </summary>
        private readonly object recvLock = new(); // Guards use and destruction of the receiver handle

        // State
        private bool isRunning = false;
        /// <summary>
        /// Gates drawing of the background in OnPaint. SetBackgroundSource, a successful receiver
        /// start and ToggleBackgroundVisibility set it; ClearBackgroundSource resets it.
        /// </summary>
        private bool showBackground = false;
        /// <summary>
        /// Created by the first StartRenderingLoop call and cancelled in Dispose.
        /// </summary>
        private CancellationTokenSource? cancellationTokenSource;
        /// <summary>
        /// Written from the capture task and from UpdateOverlay's caller thread, and read by the UI
        /// timer. Several updates between two ticks collapse into a single Invalidate.
        /// </summary>
        private volatile bool needsRepaint = false;
        /// <summary>
        /// Holds the last string sent through VideoMetadataChanged so repeats are suppressed. It is
        /// reset per source, so a new source publishes even when its format is identical.
        /// </summary>
        private string lastVideoMetadata = "";

        // Timer
        private System.Windows.Forms.Timer? repaintTimer;

        // Background settings
        private string? backgroundSourceName = null;
        /// <summary>
        /// Counts polls that returned neither video nor error before the first video frame. It
        /// throttles the waiting message to every 90th poll, roughly every 3 s at the loop's 33 ms
        /// delay.
        /// </summary>
        private int emptyFrameCount = 0;
        private bool firstVideoFrameLogged = false;
        /// <summary>
        /// Bandwidth passed to recv_create_v3 for the next receiver; SetBackgroundSource stores it.
        /// </summary>
        private NDIlib.recv_bandwidth_e currentBandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_lowest;

        public event EventHandler? BackgroundSourceChanged;
        /// <summary>
        /// Raised from LogStatus, which also runs on the capture task's thread, so handlers that
        /// touch UI must marshal to the UI thread.
        /// </summary>
        public event EventHandler<string>? StatusMessage;
        /// <summary>
        /// Raised from the capture thread with a "WxH|rate|NDI|Embedded" string, and only when that
        /// string changes.
        /// </summary>
        public event EventHandler<string>? VideoMetadataChanged;

        public CompositePreviewControl()
        {
            InitializeComponent();

            // Enable high-performance rendering styles
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the double-buffered user-paint styles so the black Clear and the two
            // DrawImage calls in OnPaint are presented together.
            this.UpdateStyles();

            // In the designer the NDI library is never initialized, leaving the finder and repaint
            // timer unset.
            if (!IsInDesigner())
            {
                // Simplified initialization - synchronously initialize NDI library
                InitializeControl();
            }
        }

        /// <summary>
        /// Sets the default 960x540 size with a black background, which shows until the first frame
        /// is drawn.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "CompositePreviewControl";
            this.Size = new Size(960, 540);
            this.BackColor = Color.Black;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Any exception, such as the native DLL failing to load, is only logged. In that case
        /// ndiFinder and repaintTimer stay unset and no repaint ticks occur.
        /// </summary>
        private void InitializeControl()
        {
            try
            {
                // Synchronously initialize NDI library
                NDIlib.initialize();

                // Create finders for source detection
                ndiFinder = new Finder(showLocalSources: true);

                Console.WriteLine("[CompositePreview] Initialized (Direct Overlay Mode)");

                // Start repaint timer
                repaintTimer = new System.Windows.Forms.Timer();
                // 1000 / 33 ≈ 30 ticks per second, the upper bound on repaint rate.
                repaintTimer.Interval = 33; // ~30fps
                repaintTimer.Tick += RepaintTimer_Tick;
                repaintTimer.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[CompositePreview] Error in InitializeControl: {ex.Message}");
            }
        }

        /// <summary>
        /// A Windows Forms timer, so this runs on the UI thread.
        /// </summary>
        private void RepaintTimer_Tick(object? sender, EventArgs e)
        {
            if (needsRepaint)
            {
                // The flag is cleared before Invalidate, so an update arriving during the paint
                // sets it again and is drawn on the next tick.
                needsRepaint = false;
                Invalidate();
            }
        }

        // Public method for external overlay composition
        public void UpdateOverlay(Bitmap sourceBmp)
        {
            // Lock both bitmaps and copy the memory block.
            if (sourceBmp == null) return;

            // If OnPaint holds ovLock for more than 5 ms, this frame is dropped instead of
            // blocking the caller, and needsRepaint is left unchanged.
            if (Monitor.TryEnter(ovLock, 5)) // Small wait; skipping a frame is not critical
            {
                try
                {
                    int width = sourceBmp.Width;
                    int height = sourceBmp.Height;
                    PixelFormat fmt = sourceBmp.PixelFormat;

                    // Re-allocate internal buffer if needed
                    if (internalOverlayBmp == null || internalOverlayBmp.Width != width || internalOverlayBmp.Height != height || internalOverlayBmp.PixelFormat != fmt)
                    {
                        // The old buffer is disposed before being replaced, e.g. when the overlay
                        // size changes from 1280x720 to 1920x1080.
                        internalOverlayBmp?.Dispose();
                        internalOverlayBmp = new Bitmap(width, height, fmt);
                    }

                    // Direct Memory Copy
                    BitmapData srcData = null, dstData = null;
                    try
                    {
                        // Both bitmaps are locked with the source's pixel format, so their rows
                        // have the same byte layout and can be copied raw.
                        srcData = sourceBmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, fmt);
                        dstData = internalOverlayBmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, fmt);

                        // Total size for the single-block copy. For example, 1920x1080 at 32 bpp
                        // gives stride 7680, and 7680 × 1080 = 8,294,400 bytes.
                        int bytes = Math.Abs(srcData.Stride) * height;

                        // Quick Memcopy if strides match
                        if (srcData.Stride == dstData.Stride)
                        {
                            // Equal strides mean identical row layout, so one contiguous copy
                            // covers the whole image.
                            NDIlib.CopyMemory(dstData.Scan0, srcData.Scan0, (uint)bytes);
                        }
                        else
                        {
                            // Strides differ (unlikely), copy row by row
                            int bytesPerRow = Math.Min(Math.Abs(srcData.Stride), Math.Abs(dstData.Stride));
                            // Copies each row separately, using the smaller stride as the row
                            // length so neither buffer is overrun.
                            for (int y = 0; y < height; y++)
                            {
                                // Each row's address is Scan0 + y × Stride, computed separately
                                // for source and destination.
                                IntPtr srcRow = IntPtr.Add(srcData.Scan0, y * srcData.Stride);
                                IntPtr dstRow = IntPtr.Add(dstData.Scan0, y * dstData.Stride);
                                NDIlib.CopyMemory(dstRow, srcRow, (uint)bytesPerRow);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Copy errors are only logged; the finally block still unlocks whatever
                        // was locked.
                        Console.WriteLine($"[CompositePreview] UpdateOverlay Error: {ex.Message}");
                    }
                    finally
                    {
                        // Only bits that were actually locked are unlocked; a failed LockBits
                        // leaves its BitmapData null.
                        if (srcData != null) sourceBmp.UnlockBits(srcData);
                        if (dstData != null) internalOverlayBmp.UnlockBits(dstData);
                    }
                }
                finally
                {
                    // ovLock is released before the repaint flag is raised, so OnPaint is never
                    // kept waiting by this method.
                    Monitor.Exit(ovLock);
                }

                // Reached only when the lock was acquired.
                needsRepaint = true;
            }
        }

        /// <summary>
        /// Clears to black, draws the background, then draws the overlay over it with SourceOver.
        /// Transparent overlay pixels therefore show the video. Both images are stretched to the
        /// control's Width and Height without keeping aspect ratio.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;

            // Speed opts
            graphics.CompositingMode = CompositingMode.SourceOver;
            // Low interpolation and high-speed pixel offset trade scaling quality for paint speed.
            graphics.InterpolationMode = InterpolationMode.Low; // Fast
            graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed; // Fast

            graphics.Clear(Color.Black);

            // 1. Background
            lock (bgLock)
            {
                // The background is drawn only when it is enabled, a source is set and at least
                // one frame has arrived.
                if (showBackground && !string.IsNullOrEmpty(backgroundSourceName) && lastBackgroundBmp != null)
                {
                    // bgLock is held for the whole draw, so the capture thread cannot resize or
                    // dispose the bitmap mid-draw and will wait.
                    graphics.DrawImage(lastBackgroundBmp, 0, 0, Width, Height);
                }
            }

            // 2. Overlay (Internal)
            lock (ovLock)
            {
                if (internalOverlayBmp != null)
                {
                    // ovLock is held while drawing, which is why UpdateOverlay's 5 ms TryEnter can
                    // time out during a paint.
                    graphics.DrawImage(internalOverlayBmp, 0, 0, Width, Height);
                }
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and can block for up to about 2.2 s while the
        /// finder is searched. For example, computerName "HOST" and sourceName "Cam 1" give the
        /// lookup key "HOST (Cam 1)".
        /// </summary>
        public void SetBackgroundSource(string computerName, string sourceName, NDIlib.recv_bandwidth_e bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_lowest)
        {
            // Stored before the try block, so the new bandwidth applies even if starting the
            // receiver fails.
            currentBandwidth = bandwidth;
            try
            {
                backgroundSourceName = $"{computerName} ({sourceName})";
                emptyFrameCount = 0;
                firstVideoFrameLogged = false;
                lastVideoMetadata = "";
                // Set before the receiver starts. The previous source's last bitmap is not cleared
                // here, so it stays visible until a new frame replaces it.
                showBackground = true;
                LogStatus($"[CompositePreview] Setting background source: {backgroundSourceName}");
                // The old handle is released first. The capture loop keeps running, because
                // isRunning stays true, and picks up the new handle.
                StopBackgroundReceiver();
                StartBackgroundReceiver(); // Start always
                BackgroundSourceChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                LogStatus($"[CompositePreview] Error setting background: {ex.Message}");
            }
        }

        /// <summary>
        /// Clearing the name first makes CaptureBackgroundFrame return early. The receiver is then
        /// destroyed and the bitmap disposed under bgLock. The capture loop keeps running idle.
        /// </summary>
        public void ClearBackgroundSource()
        {
            backgroundSourceName = null;
            StopBackgroundReceiver();
            showBackground = false;

            lock (bgLock)
            {
                lastBackgroundBmp?.Dispose();
                lastBackgroundBmp = null;
            }

            BackgroundSourceChanged?.Invoke(this, EventArgs.Empty);
            needsRepaint = true;
        }

        protected bool IsInDesigner()
        {
            // DesignMode is not yet reliable inside a constructor, so LicenseManager.UsageMode
            // also covers design-time construction.
            return this.DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        /// <summary>
        /// Changes only the drawing flag; the receiver keeps capturing while the background is
        /// hidden.
        /// </summary>
        public void ToggleBackgroundVisibility(bool show)
        {
            showBackground = show;
            needsRepaint = true; // FORCE UPDATE EVEN IF STATIC
        }

        /// <summary>
        /// Does nothing when no source name is set. The BGRX_BGRA color format requests 32-bit
        /// BGRA/BGRX frames, which UpdateBitmapFromNDIFrame copies straight into a Format32bppArgb
        /// bitmap. allow_video_fields false asks for whole progressive frames.
        /// </summary>
        private void StartBackgroundReceiver()
        {
            if (string.IsNullOrEmpty(backgroundSourceName)) return;
            try
            {
                Source? source = FindBackgroundSource(backgroundSourceName);
                if (source != null)
                {
                    // The UTF-8 name only needs to live until recv_create_v3 returns, then it is
                    // freed.
                    IntPtr namePtr = NDIlib.StringToNative(source.Name);
                    NDIlib.source_t src = new NDIlib.source_t { p_ndi_name = namePtr, p_url_address = IntPtr.Zero };
                    NDIlib.recv_create_v3_t settings = new NDIlib.recv_create_v3_t
                    {
                        source_to_connect_to = src,
                        color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA,
                        bandwidth = this.currentBandwidth,
                        allow_video_fields = false
                    };

                    backgroundReceiverHandle = NDIlib.recv_create_v3(ref settings);
                    NDIlib.FreeNativeString(namePtr);

                    // When creation returns IntPtr.Zero, nothing is logged and the loop is not
                    // started.
                    if (backgroundReceiverHandle != IntPtr.Zero)
                    {
                        LogStatus($"[CompositePreview] Background receiver started: {source.Name}");
                        // Always show background and start updating
                        showBackground = true;
                        // A no-op if the loop is already running from an earlier source.
                        StartRenderingLoop();
                    }
                }
                else
                {
                    LogStatus($"[CompositePreview] Background source not found in finder: {backgroundSourceName}");
                }
            }
            catch (Exception ex)
            {
                LogStatus($"[CompositePreview] Error starting background receiver: {ex.Message}");
            }
        }

        /// <summary>
        /// Scans the finder's current sources every 100 ms until a name matches or 2200 ms pass. It
        /// returns the first match, or null on timeout, and blocks the calling thread for that
        /// time.
        /// </summary>
        private Source? FindBackgroundSource(string sourceName)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(2200);
            while (DateTime.UtcNow < deadline)
            {
                foreach (var source in ndiFinder.Sources)
                {
                    // Names are compared after trimming and ignoring case, e.g. " host (cam 1) "
                    // matches "HOST (Cam 1)".
                    if (SourceNamesMatch(source.Name, sourceName))
                    {
                        return source;
                    }
                }

                Thread.Sleep(100);
            }

            return null;
        }

        private static bool SourceNamesMatch(string? sourceName, string? requestedSourceName)
        {
            return string.Equals(
                NormalizeSourceName(sourceName),
                NormalizeSourceName(requestedSourceName),
                StringComparison.OrdinalIgnoreCase);
        }

        private static string NormalizeSourceName(string? sourceName)
        {
            // Null becomes an empty string, so comparisons never see null.
            return (sourceName ?? string.Empty).Trim();
        }

        private void StopBackgroundReceiver()
        {
            // Waits for any in-progress capture, which holds recvLock, before destroying the
            // handle.
            lock (recvLock)
            {
                if (backgroundReceiverHandle != IntPtr.Zero)
                {
                    NDIlib.recv_destroy(backgroundReceiverHandle);
                    backgroundReceiverHandle = IntPtr.Zero;
                }
            }
        }

        private void StartRenderingLoop()
        {
            // isRunning is reset only in Dispose, so at most one capture loop runs during the
            // control's lifetime.
            if (isRunning) return;
            isRunning = true;
            cancellationTokenSource = new CancellationTokenSource();
            // Start background loop for frame processing
            Task.Run(() => BackgroundLoop(cancellationTokenSource.Token), cancellationTokenSource.Token);
        }

        /// <summary>
        /// Each pass captures once with a zero timeout, then waits 33 ms, giving roughly 30 polls
        /// per second. The loop ends when isRunning is cleared or the token is cancelled.
        /// </summary>
        private async Task BackgroundLoop(CancellationToken token)
        {
            int targetDelay = 33; // ~30 FPS
            while (isRunning && !token.IsCancellationRequested)
            {
                try
                {
                    // recvLock covers only the capture and not the delay, so
                    // StopBackgroundReceiver can run between polls.
                    lock (recvLock) { CaptureBackgroundFrame(); }
                    // Cancellation makes Task.Delay throw OperationCanceledException, which breaks
                    // the loop.
                    await Task.Delay(targetDelay, token);
                }
                catch (OperationCanceledException) { break; }
                catch (Exception ex)
                {
                    // Any other exception is logged and the loop continues polling.
                    Console.WriteLine($"[CompositePreview] Background loop error: {ex.Message}");
                }
            }
        }

        private void CaptureBackgroundFrame()
        {
            // Capture background if active
            if (this.backgroundReceiverHandle == IntPtr.Zero || string.IsNullOrEmpty(backgroundSourceName)) return;

            // Zeroed frame structs are passed by reference for the library to fill in.
            NDIlib.video_frame_v2_t video_frame = new NDIlib.video_frame_v2_t();
            NDIlib.audio_frame_v2_t audio_frame = new NDIlib.audio_frame_v2_t();
            NDIlib.metadata_frame_t metadata_frame = new NDIlib.metadata_frame_t();

            try
            {
                // A zero timeout returns at once, with frame_type_none when nothing is queued.
                NDIlib.frame_type_e frameType = NDIlib.recv_capture_v2(this.backgroundReceiverHandle, ref video_frame, ref audio_frame, ref metadata_frame, 0);

                if (frameType == NDIlib.frame_type_e.frame_type_video)
                {
                    // Only lock if necessary (minimizing lock time)
                    lock (bgLock)
                    {
                        // The bitmap is passed by ref so a resized frame can replace the field
                        // while bgLock is held.
                        UpdateBitmapFromNDIFrame(ref video_frame, ref lastBackgroundBmp);
                    }

                    if (!firstVideoFrameLogged)
                    {
                        firstVideoFrameLogged = true;
                        // Logged once per source, because SetBackgroundSource resets the flag.
                        LogStatus($"[CompositePreview] First video frame received: {video_frame.xres}x{video_frame.yres}");
                    }

                    PublishVideoMetadata(ref video_frame);

                    // Signal repaint, don't call Invalidate broadly
                    needsRepaint = true;
                }
                else if (frameType == NDIlib.frame_type_e.frame_type_error)
                {
                    // Logged on every poll that reports an error, so this can repeat up to about
                    // 30 times a second.
                    LogStatus($"[CompositePreview] NDI receiver error for: {backgroundSourceName}");
                }
                else
                {
                    // The pre-increment counts from 1, so the message appears on the 90th, 180th,
                    // ... idle poll, and only before the first video frame.
                    if (!firstVideoFrameLogged && ++this.emptyFrameCount % 90 == 0)
                    {
                        LogStatus($"[CompositePreview] Waiting for video frames: {backgroundSourceName}");
                    }
                }

                NDIlib.recv_free_video_v2(this.backgroundReceiverHandle, ref video_frame);
                // Captured audio and metadata frames are handed back to the library; other frame
                // types have nothing of those kinds to free.
                if (frameType == NDIlib.frame_type_e.frame_type_audio)
                    NDIlib.recv_free_audio_v2(this.backgroundReceiverHandle, ref audio_frame);
                else if (frameType == NDIlib.frame_type_e.frame_type_metadata)
                    NDIlib.recv_free_metadata(this.backgroundReceiverHandle, ref metadata_frame);
            }
            catch { /* Ignore specific capture errors to keep loop running */ }
        }

        /// <summary>
        /// Writes to the console and raises StatusMessage on whichever thread called it.
        /// </summary>
        private void LogStatus(string message)
        {
            Console.WriteLine(message);
            StatusMessage?.Invoke(this, message);
        }

        private void PublishVideoMetadata(ref NDIlib.video_frame_v2_t frame)
        {
            // Frame rate is the fraction N/D. For example, 30000/1001 gives 29.97 and the string
            // "1920x1080|29.97|NDI|Embedded". When D is 0 the rate becomes "Auto".
            double refreshHz = frame.frame_rate_D > 0 ? (double)frame.frame_rate_N / frame.frame_rate_D : 0.0;
            string metadata = refreshHz > 0.0
                ? $"{frame.xres}x{frame.yres}|{refreshHz:0.##}|NDI|Embedded"
                : $"{frame.xres}x{frame.yres}|Auto|NDI|Embedded";

            // An ordinal comparison is enough because the string is generated here; the event
            // fires only on change.
            if (string.Equals(metadata, lastVideoMetadata, StringComparison.Ordinal))
            {
                return;
            }

            lastVideoMetadata = metadata;
            VideoMetadataChanged?.Invoke(this, metadata);
        }

        /// <summary>
        /// Returns without copying if the frame has no data or a non-positive size. Format32bppArgb
        /// stores pixels as B, G, R, A bytes, matching the requested BGRA/BGRX frames, so no
        /// conversion is needed.
        /// </summary>
        private void UpdateBitmapFromNDIFrame(ref NDIlib.video_frame_v2_t frame, ref Bitmap? targetBmp)
        {
            int width = frame.xres;
            int height = frame.yres;
            int stride = frame.line_stride_in_bytes;

            if (frame.p_data == IntPtr.Zero || width <= 0 || height <= 0) return;

            // Reallocated only on a size change; the pixel format is always Format32bppArgb.
            if (targetBmp == null || targetBmp.Width != width || targetBmp.Height != height)
            {
                targetBmp?.Dispose();
                targetBmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            }

            var bmpData = targetBmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, targetBmp.PixelFormat);
            try
            {
                int dstStride = bmpData.Stride;
                if (stride == dstStride)
                {
                    // Equal strides allow one copy of height × stride bytes. For example, 1280x720
                    // with stride 5120 gives 3,686,400 bytes.
                    NDIlib.CopyMemory(bmpData.Scan0, frame.p_data, (uint)(height * stride));
                }
                else
                {
                    // When strides differ, each row copies only the smaller stride's byte count.
                    int rowBytes = Math.Min(Math.Abs(stride), Math.Abs(dstStride));
                    for (int y = 0; y < height; y++)
                    {
                        // Row offsets are computed in 64-bit arithmetic before being added to the
                        // base addresses.
                        IntPtr srcRow = new IntPtr(frame.p_data.ToInt64() + (long)y * stride);
                        NDIlib.CopyMemory(new IntPtr(bmpData.Scan0.ToInt64() + (long)y * dstStride), srcRow, (uint)rowBytes);
                    }
                }
            }
            finally
            {
                // Unlocked in finally so a failed copy never leaves the bitmap locked.
                targetBmp.UnlockBits(bmpData);
            }
        }

        /// <summary>
        /// Stops the timer and signals the loop to stop, then waits 50 ms so the loop can leave its
        /// current pass. After that it destroys the receiver, disposes the finder and both bitmaps,
        /// and shuts down the NDI library. Each cleanup step is wrapped so one failure does not
        /// skip the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (repaintTimer != null)
                {
                    repaintTimer.Stop();
                    repaintTimer.Dispose();
                }

                isRunning = false;
                cancellationTokenSource?.Cancel();
                Thread.Sleep(50);

                if (backgroundReceiverHandle != IntPtr.Zero)
                {
                    NDIlib.recv_destroy(backgroundReceiverHandle);
                    backgroundReceiverHandle = IntPtr.Zero;
                }

                try { ndiFinder?.Dispose(); } catch { }

                try { lastBackgroundBmp?.Dispose(); } catch { }
                try { internalOverlayBmp?.Dispose(); } catch { }

                // Pairs with NDIlib.initialize in InitializeControl.
                try { NDIlib.destroy(); } catch { }
            }
            base.Dispose(disposing);
        }
    }

    // NDIlib wrapper class to simplify NDI API access without complex marshalling
    public static class NDIlib
    {
        // Constants
        public const long send_timecode_synthesize = 9223372036854775807;
        /// <summary>
        /// The 64-bit NDI runtime DLL, which only loads into a 64-bit process.
        /// </summary>
        private const string DllName = "Processing.NDI.Lib.x64.dll";

        #region Structs

        /// <summary>
        /// Both fields point to native null-terminated strings; StartBackgroundReceiver leaves the
        /// URL pointer as IntPtr.Zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct source_t
        {
            public IntPtr p_ndi_name;
            public IntPtr p_url_address;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct send_create_t
        {
            public IntPtr p_ndi_name;
            public IntPtr p_groups;
            /// <summary>
            /// C bool fields are one byte, so each is marshaled as U1 to keep the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_video;
            [MarshalAs(UnmanagedType.U1)]
            public bool clock_audio;
        }

        /// <summary>
        /// Field order and sizes must match the native structure exactly. p_ndi_recv_name is left
        /// as IntPtr.Zero by StartBackgroundReceiver.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct recv_create_v3_t
        {
            public source_t source_to_connect_to;
            public recv_color_format_e color_format;
            public recv_bandwidth_e bandwidth;
            [MarshalAs(UnmanagedType.U1)]
            public bool allow_video_fields;
            public IntPtr p_ndi_recv_name;
        }

        /// <summary>
        /// p_data belongs to the library until the frame is freed. line_stride_in_bytes can differ
        /// from xres × 4, which is why UpdateBitmapFromNDIFrame can copy row by row.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct video_frame_v2_t
        {
            public int xres, yres;
            public FourCC_type_e FourCC;
            /// <summary>
            /// The frame rate as a fraction, e.g. 60000/1001 ≈ 59.94 per second.
            /// </summary>
            public int frame_rate_N, frame_rate_D;
            public float picture_aspect_ratio;
            public frame_format_type_e frame_format_type;
            public long timecode;
            public IntPtr p_data;
            public int line_stride_in_bytes;
            public IntPtr p_metadata;
            public long timestamp;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct audio_frame_v2_t
        {
            public int sample_rate;
            public int no_channels;
            public int no_samples;
            public long timecode;
            public IntPtr p_data;
            public int channel_stride_in_bytes;
            public IntPtr p_metadata;
            public long timestamp;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct metadata_frame_t
        {
            public int length;
            public long timecode;
            public IntPtr p_data;
        }

        #endregion

        #region Enums

        /// <summary>
        /// The numeric values are passed straight to the native library and must match its
        /// constants.
        /// </summary>
        public enum recv_color_format_e
        {
            recv_color_format_BGRX_BGRA = 0,
            recv_color_format_UYVY_BGRA = 1,
            recv_color_format_RGBX_RGBA = 2,
            recv_color_format_UYVY_RGBA = 3,
            recv_color_format_fastest = 100,
        }

        // Bandwidth setting
        public enum recv_bandwidth_e
        {
            recv_bandwidth_metadata_only = -10,
            recv_bandwidth_audio_only = 10,
            recv_bandwidth_lowest = 0,
            recv_bandwidth_highest = 100,
        }

        /// <summary>
        /// The values count up from 0, so video is 1, audio 2, metadata 3, error 4 and status
        /// change 5.
        /// </summary>
        public enum frame_type_e
        {
            frame_type_none = 0,
            frame_type_video,
            frame_type_audio,
            frame_type_metadata,
            frame_type_error,
            frame_type_status_change,
        }

        /// <summary>
        /// Never read by the control, which relies on the color format requested at receiver
        /// creation.
        /// </summary>
        public enum FourCC_type_e : uint
        {
            FourCC_type_BGRA = 0x41524742, // 'BGRA'
            FourCC_type_BGRX = 0x58524742, // 'BGRX'
            FourCC_type_RGBA = 0x41424752,
            FourCC_type_RGBX = 0x58424752,
            FourCC_type_UYVY = 0x59565955, // 'UYVY' - YUV 4:2:2
            FourCC_type_UYVA = 0x41565955, // 'UYVA' - YUV 4:2:2 with Alpha
        }

        public enum frame_format_type_e
        {
            frame_format_type_progressive = 1,
            frame_format_type_interleaved = 0,
            frame_format_type_field_0 = 2,
            frame_format_type_field_1 = 3,
        }

        #endregion

        #region Native Methods

        /// <summary>
        /// Returns whether initialization succeeded, marshaled from a one-byte C bool.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_initialize", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool initialize();

        [DllImport(DllName, EntryPoint = "NDIlib_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void destroy();

        /// <summary>
        /// Returns IntPtr.Zero when the receiver cannot be created, which StartBackgroundReceiver
        /// checks.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_create_v3", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr recv_create_v3(ref recv_create_v3_t p_create_settings);

        [DllImport(DllName, EntryPoint = "NDIlib_recv_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_destroy(IntPtr p_instance);

        [DllImport(DllName, EntryPoint = "NDIlib_recv_connect", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_connect(IntPtr p_instance, ref source_t p_src);

        /// <summary>
        /// Fills whichever frame struct matches the returned type. Each filled frame must be handed
        /// to the matching free function.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_capture_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern frame_type_e recv_capture_v2(
            IntPtr p_instance,
            ref video_frame_v2_t p_video_data,
            ref audio_frame_v2_t p_audio_data,
            ref metadata_frame_t p_metadata,
            uint timeout_in_ms);

        /// <summary>
        /// Returns the video buffer to the library; p_data is not valid after this call.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        [DllImport(DllName, EntryPoint = "NDIlib_recv_free_metadata", CallingConvention = CallingConvention.Cdecl)]
        public static extern void recv_free_metadata(IntPtr p_instance, ref metadata_frame_t p_metadata);


        [DllImport(DllName, EntryPoint = "NDIlib_send_create", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr send_create_v3(ref send_create_t p_create_settings);

        [DllImport(DllName, EntryPoint = "NDIlib_send_destroy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_destroy(IntPtr p_instance);

        [DllImport(DllName, EntryPoint = "NDIlib_send_send_video_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_video_v2(IntPtr p_instance, ref video_frame_v2_t p_video_data);

        [DllImport(DllName, EntryPoint = "NDIlib_send_send_audio_v2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void send_send_audio_v2(IntPtr p_instance, ref audio_frame_v2_t p_audio_data);

        [DllImport(DllName, EntryPoint = "NDIlib_send_get_no_connections", CallingConvention = CallingConvention.Cdecl)]
        public static extern int send_get_no_connections(IntPtr p_instance, int timeout_ms);

        /// <summary>
        /// Windows' RtlMoveMemory copies count bytes without bounds checks, so callers must make
        /// sure both buffers hold at least count bytes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CharSet = CharSet.Ansi)]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

        // Helper to convert string to native ptr
        public static IntPtr StringToNative(string str)
        {
            // Null or empty input yields IntPtr.Zero, which FreeNativeString ignores.
            if (string.IsNullOrEmpty(str)) return IntPtr.Zero;
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            // One extra byte is allocated for the terminating zero, e.g. "Cam" needs 3 + 1 = 4
            // bytes.
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, ptr, bytes.Length);
            Marshal.WriteByte(ptr, bytes.Length, 0);
            return ptr;
        }

        public static void FreeNativeString(IntPtr ptr)
        {
            // Frees memory from StringToNative and ignores IntPtr.Zero.
            if (ptr != IntPtr.Zero) Marshal.FreeHGlobal(ptr);
        }

        #endregion
    }
}
