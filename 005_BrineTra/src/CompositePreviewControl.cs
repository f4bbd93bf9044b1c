/*
 * A WinForms control that overlays a caller-supplied bitmap on a background video feed received
 * over NDI, stretching both to the control's size. A background task polls an NDI receiver about
 * every 33 ms and copies each video frame into a shared bitmap under bgLock. Callers on any thread
 * push overlay bitmaps through UpdateOverlay, which copies the pixels into a second bitmap under
 * ovLock. Both paths set a volatile flag that a 33 ms UI timer checks before invalidating, and
 * OnPaint then draws black, the background and the overlay in that order, so overlay pixels with
 * low alpha let the background show. Changing the source destroys the old receiver and creates a
 * new one, while the polling task, once started, runs until Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewTek;
using NewTek.NDI;

namespace BrineTra
{
    /// <summary>
    /// POC COMPOSITE CONTROL V4 - TRUE ALPHA KEYING SUPPORT
    /// 
    /// Uses DrawImage() with alpha channel preservation for true transparency.
    /// Non-keyed pixels (alpha=255/opaque) = visible
    /// Keyed-out pixels (alpha=0/transparent) = background shows through
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class CompositePreviewControl : UserControl
    {
        // NDI Receivers
        private IntPtr backgroundReceiverHandle = IntPtr.Zero;
        /// <summary>
        /// Serializes receiver destruction in StopBackgroundReceiver with each capture in the
        /// polling loop, so a handle is not destroyed while a capture is using it.
        /// </summary>
        private readonly object recvLock = new object();
        
        // Finder for browsing NDI sources
        private Finder ndiFinder;
        
        // Settings for Background (program feed)
        private string backgroundSourceName = null;
        /// <summary>
        /// Used only when the next receiver is created; SetBackgroundSource overwrites it before
        /// rebuilding.
        /// </summary>
        private NDIlib.recv_bandwidth_e currentBandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_lowest;
        
        // Frame Storage - THREAD SAFE (slow, ~30Hz, keep stable)
        private Bitmap lastBackgroundBmp = null;
        
        // Overlay Storage - filled by UpdateOverlay
        private Bitmap internalOverlayBmp = null;
        
        // Locks to prevent stutter/flickering
        private readonly object bgLock = new object();
        /// <summary>
        /// Guards internalOverlayBmp between the thread calling UpdateOverlay and the UI thread in
        /// OnPaint, as bgLock does for the background bitmap.
        /// </summary>
        private readonly object ovLock = new object();
        
        // Render Loop
        private bool isRunning;
        /// <summary>
        /// Gates both drawing in OnPaint and capturing in CaptureBackgroundFrame, so hiding the
        /// background also stops pulling frames from the receiver.
        /// </summary>
        private bool showBackground = false;
        /// <summary>
        /// Created by StartRenderingLoop and cancelled only in Dispose.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Written by the polling task and UpdateOverlay callers and read on the UI thread, so any
        /// number of frames between two timer ticks collapse into one repaint.
        /// </summary>
        private volatile bool needsRepaint;
        private System.Windows.Forms.Timer repaintTimer;

        public CompositePreviewControl()
        {
            InitializeComponent();
            
            // CRITICAL: Set double buffering before initialization
            this.SetStyle(ControlStyles.UserPaint | 
                          ControlStyles.AllPaintingInWmPaint | 
                          ControlStyles.DoubleBuffer |
                          ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the double-buffering styles at once, so painting and clearing happen
            // off-screen and the black clear in OnPaint does not flicker.
            this.UpdateStyles();
            
            // In the designer the NDI library, finder and timer are not set up, so the control
            // only shows its back color there.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                InitializeControl();
            }
        }
        
        /// <summary>
        /// Gives the control a 960x540 default size and a black back color, which is what shows
        /// before any frame arrives.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CompositePreviewControl
            // 
            this.Name = "CompositePreviewControl";
            this.Size = new System.Drawing.Size(960, 540);
            this.BackColor = Color.Black;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// If any step throws, the message is logged and the later steps are skipped; for example a
        /// failing Finder leaves the timer unstarted, so the control never repaints from new
        /// frames.
        /// </summary>
        private void InitializeControl()
        {
            try
            {
                // Initialize NDI library
                NDIlib.initialize();
                
                // Initialize Finder
                ndiFinder = new Finder(showLocalSources: true);
                
                Console.WriteLine("[CompositePreview] Initialized (Direct Overlay Mode)");
                
                // Timer-based repaint at 30fps (33ms)
                repaintTimer = new System.Windows.Forms.Timer();
                // 33 ms is about 30 ticks per second, which caps repaints near 30 per second
                // however fast frames arrive.
                repaintTimer.Interval = 33;
                repaintTimer.Tick += RepaintTimer_Tick;
                repaintTimer.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[CompositePreview] Error in InitializeControl: {ex.Message}");
            }
        }

        /// <summary>
        /// Timer tick - triggers repaint if new frames arrived
        /// </summary>
        private void RepaintTimer_Tick(object sender, EventArgs e)
        {
            // The flag is cleared before Invalidate, so a frame that lands after the clear sets it
            // again and is painted on the next tick instead of being lost.
            if (needsRepaint)
            {
                needsRepaint = false;
                this.Invalidate();
            }
        }

        // 🚀 POC: Direct Update from Listener
        // Copies the source pixels into the internal overlay buffer.
        // We hold the buffer under 'ovLock' so the paint event never sees a half-written bitmap.
        public void UpdateOverlay(Bitmap sourceBmp)
        {
            // A null bitmap leaves the current overlay and repaint flag untouched.
            if (sourceBmp == null) return;
            
            // Try-lock to prevent UI stuttering if painter is busy
            if (Monitor.TryEnter(ovLock, 5)) // Wait max 5ms
            {
                // Reached only when ovLock was taken within 5 ms; otherwise the update is dropped,
                // the previous overlay stays on screen and no repaint is requested.
                try
                {
                    // If sizes mismatch, re-allocate (Resize support)
                    if (internalOverlayBmp == null || 
                        internalOverlayBmp.Width != sourceBmp.Width || 
                        internalOverlayBmp.Height != sourceBmp.Height ||
                        internalOverlayBmp.PixelFormat != sourceBmp.PixelFormat)
                    {
                        // Disposing and replacing here is possible only because ovLock is held, so
                        // OnPaint cannot be drawing the old bitmap; e.g. a 1920x1080 source after
                        // 1280x720 ones triggers one reallocation.
                        internalOverlayBmp?.Dispose();
                        internalOverlayBmp = new Bitmap(sourceBmp.Width, sourceBmp.Height, sourceBmp.PixelFormat);
                    }
                    
                    // 🚀 V6: Fast Direct Memory Copy (RAM -> RAM)
                    
                    BitmapData dataSrc = null;
                    BitmapData dataDest = null;

                    try
                    {
                        // Both are locked in their own pixel format, which the reallocation above
                        // makes equal, so their rows hold the same number of pixel bytes.
                        dataSrc = sourceBmp.LockBits(new Rectangle(0, 0, sourceBmp.Width, sourceBmp.Height), ImageLockMode.ReadOnly, sourceBmp.PixelFormat);
                        dataDest = internalOverlayBmp.LockBits(new Rectangle(0, 0, internalOverlayBmp.Width, internalOverlayBmp.Height), ImageLockMode.WriteOnly, internalOverlayBmp.PixelFormat);

                        // Check stride (should be same for same format/width)
                        int bytes = Math.Abs(dataSrc.Stride) * sourceBmp.Height;
                        
                        // Fast path: If stride matches exactly, copy whole block
                        if (dataSrc.Stride == dataDest.Stride)
                        {
                            // bytes is |stride| times height; for a 1920-wide 32-bit bitmap, 7680
                            // × 1080 = 8,294,400 bytes moved in one call.
                            NDIlib.CopyMemory(dataDest.Scan0, dataSrc.Scan0, (uint)bytes);
                        }
                        else
                        {
                            // Slow path: Copy row by row (safeguard)
                            int cpyStride = Math.Min(Math.Abs(dataSrc.Stride), Math.Abs(dataDest.Stride));
                            // Each row copies only the smaller of the two strides, so neither
                            // buffer is overrun; e.g. strides 7680 and 7696 copy 7680 bytes per
                            // row.
                            for (int y = 0; y < sourceBmp.Height; y++)
                            {
                                // The signed stride is used, so a bitmap stored bottom-up with a
                                // negative stride is walked backwards from Scan0.
                                IntPtr srcRow = IntPtr.Add(dataSrc.Scan0, y * dataSrc.Stride);
                                IntPtr destRow = IntPtr.Add(dataDest.Scan0, y * dataDest.Stride);
                                NDIlib.CopyMemory(destRow, srcRow, (uint)cpyStride);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Copy errors are only logged; the bitmaps are still unlocked below, and
                        // the repaint flag is still set afterwards.
                        Console.WriteLine($"[CompositePreview] UpdateOverlay Error: {ex.Message}");
                    }
                    finally
                    {
                        // Only buffers that were actually locked are unlocked; if the destination
                        // lock throws, just the source is released.
                        if (dataSrc != null) sourceBmp.UnlockBits(dataSrc);
                        if (dataDest != null) internalOverlayBmp.UnlockBits(dataDest);
                    }
                }
                finally
                {
                    Monitor.Exit(ovLock);
                }
                
                // Set after leaving ovLock so the UI thread's next tick sees a completed copy.
                needsRepaint = true; // Notify UI thread
            }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            
            // 🚀 FIX: Force SourceOver to guarantee preservation of Source Alpha
            // SourceCopy can sometimes behave strangely with Alpha rendering logic
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver; 
            // Low interpolation and high-speed pixel offset trade scaling quality for speed, since
            // both images are stretched on every paint.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;

            // 1. Clear & Draw Background
            g.Clear(Color.Black);
            
            // Held while drawing so the polling task cannot replace or resize the bitmap mid-draw;
            // the image is stretched to the full control regardless of aspect, e.g. 1280x720 into
            // 960x540 scales by 0.75.
            lock (bgLock)
            {
                if (showBackground && lastBackgroundBmp != null)
                {
                    // Draw Background (Fills entire control)
                    g.DrawImage(lastBackgroundBmp, 0, 0, this.Width, this.Height);
                }
            }

            // 2. Draw Overlay
            lock (ovLock)
            {
                // Pass all 4 parameters to DrawImage for stretching
                if (internalOverlayBmp != null)
                {
                    // Drawn last, so opaque overlay pixels cover the background while transparent
                    // ones leave it visible.
                    g.DrawImage(internalOverlayBmp, 0, 0, this.Width, this.Height);
                }
            }
        }

        /// <summary>
        /// Set background NDI source (for Program feed)
        /// </summary>
        public void SetBackgroundSource(string computerName, string sourceName, 
            NDIlib.recv_bandwidth_e bandwidth = NDIlib.recv_bandwidth_e.recv_bandwidth_lowest)
        {
            // Stored before the try, so the bandwidth applies to later rebuilds even if this one
            // fails.
            currentBandwidth = bandwidth;
            try
            {
                // This "computer (source)" text must equal a Source.Name reported by the finder;
                // e.g. "PC" and "Cam" become "PC (Cam)".
                backgroundSourceName = $"{computerName} ({sourceName})";
                Console.WriteLine($"[CompositePreview] Setting background source: {backgroundSourceName}");
                
                // The old receiver is destroyed first; if no matching source is found, none exists
                // afterward and showBackground keeps its previous value.
                StopBackgroundReceiver();
                StartBackgroundReceiver();
                
                // Raised whether or not a receiver was actually created.
                BackgroundSourceChanged?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[CompositePreview] Error setting background: {ex.Message}");
            }
        }

        /// <summary>
        /// Disposes the last frame under bgLock so OnPaint never draws a disposed bitmap; the
        /// polling task keeps running but its capture returns early once the handle is zero.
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

        /// <summary>
        /// Hiding also pauses capture while keeping the receiver connected; showing again with no
        /// receiver draws the last kept frame, if any.
        /// </summary>
        public void ToggleBackgroundVisibility(bool show)
        {
            showBackground = show;
            needsRepaint = true; // Force repaint to show/hide background
        }
        
        public event EventHandler BackgroundSourceChanged;

        private void StartBackgroundReceiver()
        {
            // Reached with an empty name only when no source is set, in which case nothing is
            // created.
            if (string.IsNullOrEmpty(backgroundSourceName)) return;

            try
            {
                // Only sources the finder has already discovered are searched; if the wanted one
                // is not yet listed, the method ends without creating a receiver.
                var sources = ndiFinder.Sources;
                Source matchedSource = null;
                foreach (var src in sources)
                {
                    if (src.Name == backgroundSourceName)
                    {
                        matchedSource = src;
                        break;
                    }
                }

                if (matchedSource != null)
                {
                    // The native name is freed right after recv_create_v3, which only needs it
                    // during creation.
                    IntPtr sourceNamePtr = NDIlib.StringToNative(matchedSource.Name);
                    NDIlib.source_t ndiSource = new NDIlib.source_t
                    {
                        p_ndi_name = sourceNamePtr,
                        p_url_address = IntPtr.Zero
                    };

                    // BGRX_BGRA delivers 4-byte pixels in BGRA order, matching the in-memory
                    // layout of Format32bppArgb used by UpdateBitmapFromNDIFrame, and disallowing
                    // fields yields progressive frames.
                    NDIlib.recv_create_v3_t create_settings = new NDIlib.recv_create_v3_t()
                    {
                        source_to_connect_to = ndiSource,
                        color_format = NDIlib.recv_color_format_e.recv_color_format_BGRX_BGRA,
                        bandwidth = currentBandwidth,
                        allow_video_fields = false
                    };

                    backgroundReceiverHandle = NDIlib.recv_create_v3(ref create_settings);
                    NDIlib.FreeNativeString(sourceNamePtr);

                    // On failure the handle stays zero, showBackground is unchanged and no loop is
                    // started.
                    if (backgroundReceiverHandle != IntPtr.Zero)
                    {
                        Console.WriteLine($"[CompositePreview] Background receiver started: {matchedSource.Name}");
                        showBackground = true;
                        
                        // Starts the polling task only the first time; later receivers are picked
                        // up by the loop already running.
                        StartRenderingLoop();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[CompositePreview] Error starting background receiver: {ex.Message}");
            }
        }

        /// <summary>
        /// Taking recvLock makes destruction wait for any capture in progress.
        /// </summary>
        private void StopBackgroundReceiver()
        {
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
            // Guards against a second polling task; isRunning is reset only by Dispose.
            if (isRunning) return;
            isRunning = true;
            
            // The same token also cancels the Task.Delay inside the loop, which ends it promptly.
            cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;

            // Run receiving loop in background task
            Task.Run(() => BackgroundLoop(token), token);
        }

        /// <summary>
        /// Each pass captures at most one frame without blocking and then waits 33 ms, so roughly
        /// 30 frames per second are pulled at most; cancellation during the wait leaves via the
        /// OperationCanceledException branch.
        /// </summary>
        private async Task BackgroundLoop(CancellationToken token)
        {
            int targetDelay = 33;
            
            // Other exceptions are logged and the loop continues with the next pass.
            while (isRunning && !token.IsCancellationRequested)
            {
                try
                {
                     // Capture Frame
                     lock (recvLock) { CaptureBackgroundFrame(); }
                     
                     await Task.Delay(targetDelay, token);
                }
                catch (OperationCanceledException) { break; }
                catch (Exception ex)
                {
                    Console.WriteLine($"[CompositePreview] Background loop error: {ex.Message}");
                }
            }
        }
        
        /// <summary>
        /// A zero timeout makes recv_capture_v2 return immediately when nothing is waiting, so the
        /// call never holds recvLock for long.
        /// </summary>
        private void CaptureBackgroundFrame()
        {
            if (backgroundReceiverHandle == IntPtr.Zero || !showBackground) return;
            
            var videoFrame = new NDIlib.video_frame_v2_t();
            var audioFrame = new NDIlib.audio_frame_v2_t();
            var metadataFrame = new NDIlib.metadata_frame_t();
            
            try 
            {
                var frameType = NDIlib.recv_capture_v2(backgroundReceiverHandle, ref videoFrame, ref audioFrame, ref metadataFrame, 0);
                
                if (frameType == NDIlib.frame_type_e.frame_type_video)
                {
                    lock (bgLock)
                    {
                        // The field is passed by ref so the helper can swap in a resized bitmap,
                        // and that swap happens under bgLock.
                        UpdateBitmapFromNDIFrame(ref videoFrame, ref lastBackgroundBmp);
                    }
                    needsRepaint = true;
                }
                else if (frameType == NDIlib.frame_type_e.frame_type_audio)
                {
                    NDIlib.recv_free_audio_v2(backgroundReceiverHandle, ref audioFrame);
                }
                else if (frameType == NDIlib.frame_type_e.frame_type_metadata)
                {
                    NDIlib.recv_free_metadata(backgroundReceiverHandle, ref metadataFrame);
                }
                NDIlib.recv_free_video_v2(backgroundReceiverHandle, ref videoFrame);
            }
            catch { }
        }
        
        // Generic helper to update a Bitmap object from NDI frame
        private void UpdateBitmapFromNDIFrame(ref NDIlib.video_frame_v2_t frame, ref Bitmap targetBmp)
        {
            // Width, height and stride come from the frame itself, so each frame may differ from
            // the previous one.
            int width = frame.xres;
            int height = frame.yres;
            int stride = frame.line_stride_in_bytes;
            
            // Frames with no data or non-positive size leave the current bitmap untouched.
            if (frame.p_data == IntPtr.Zero || width <= 0 || height <= 0) return;

            // Ensure Target Bitmap exists and matches size
            if (targetBmp == null || targetBmp.Width != width || targetBmp.Height != height)
            {
                targetBmp?.Dispose();
                // Recreated only when the size changes and always as 32-bit ARGB, so the frame's
                // fourth byte becomes the pixel alpha.
                targetBmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            }
            
            // Lock bits for fast copy
            BitmapData bmpData = targetBmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, targetBmp.PixelFormat);
            
            // Equal strides allow one bulk copy; e.g. 1280x720 BGRA has stride 5120 on both sides,
            // giving a single 3,686,400-byte copy.
            try 
            {
                // Copy line by line to handle stride differences
                int destStride = bmpData.Stride;
                
                // 🚀 V2 FIX: Copy RAW BGRA data directly
                // DO NOT swap channels here anymore.
                // We rely on Format32bppArgb interpretation (which is BGRA in memory)
                
                if (stride == destStride) 
                {
                     // Fast bulk copy if strides match
                     NDIlib.CopyMemory(bmpData.Scan0, frame.p_data, (uint)(height * stride));
                }
                else 
                {
                    // Row-by-row copy if strides differ
                    int copyStride = Math.Min(Math.Abs(stride), Math.Abs(destStride));
                    // Row by row, copying the smaller stride so neither the frame nor the bitmap
                    // is overrun.
                    for (int y = 0; y < height; y++)
                    {
                        // 64-bit arithmetic keeps the offset from overflowing an int on large
                        // frames.
                        IntPtr srcRow = new IntPtr(frame.p_data.ToInt64() + (y * stride));
                        IntPtr dstRow = new IntPtr(bmpData.Scan0.ToInt64() + (y * destStride));
                        
                        NDIlib.CopyMemory(dstRow, srcRow, (uint)copyStride);
                    }
                }
            }
            finally 
            {
                // Unlocked in finally so a failed copy does not leave the bitmap locked for
                // OnPaint.
                targetBmp.UnlockBits(bmpData);
            }
        }

        /// <summary>
        /// Stops the timer first so no tick invalidates a disposing control, then cancels the
        /// polling task before releasing native resources.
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
                 
                 // A fixed 50 ms pause gives an iteration in progress time to leave its capture
                 // before the receiver is destroyed below.
                 Thread.Sleep(50);
                 
                 if (backgroundReceiverHandle != IntPtr.Zero)
                 {
                    NDIlib.recv_destroy(backgroundReceiverHandle);
                    backgroundReceiverHandle = IntPtr.Zero;
                 }

                 // Each release is wrapped separately so one failure does not skip the rest, and
                 // NDIlib.destroy comes last after the receiver and finder are gone.
                 try { ndiFinder?.Dispose(); } catch {}
                 try { lastBackgroundBmp?.Dispose(); } catch {}
                 try { internalOverlayBmp?.Dispose(); } catch {}
                 
                 try { NDIlib.destroy(); } catch {}
            }
            // Called for both disposing and finalizer paths so the base control releases its own
            // resources.
            base.Dispose(disposing);
        }
    }
}
