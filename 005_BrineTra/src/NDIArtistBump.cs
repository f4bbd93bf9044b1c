/*
 * Draws one or two lines of outlined text onto a transparent 1920 x 1080 canvas and sends it as an
 * NDI UYVA stream, which carries video plus an alpha plane. StartSendingFrames runs
 * SendFramesAsync on the thread pool. That loop creates the native sender when needed and paces
 * itself at about 30 frames a second. While a receiver is connected, it renders into a reused
 * staging bitmap through RenderFrame and DrawArtistBump and converts the result in
 * SendVideoFrameUYVA. StopSendingFrames only clears the shared shouldSendFrames flag; the loop
 * then exits and destroys the sender.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewTek.NDI;
using NewTek;

namespace BrineTra
{
    public class NDIArtistBump
    {
        private readonly MDIParent1 MDP;

        // The NDI sender instance
        public NewTek.NDI.Sender sendInstance;

        // For staging direct pixel drawing before UYVY conversion
        private byte[] uyvyBuffer;
        /// <summary>
        /// Staging canvas and its Graphics, created once by EnsureBuffers and reused for every
        /// frame; its alpha-carrying pixel format keeps cleared areas transparent in the output.
        /// </summary>
        private Bitmap stagingBmp;
        private Graphics stagingGraphics;

        // A flag to determine when we should stop sending frame
        private bool shouldSendFrames;

        /// <summary>
        /// Current font family and three cached sizes (30, 35 and 50 point) built from it by
        /// ReplaceFonts; activeFontName records which name they were built for.
        /// </summary>
        private FontFamily fontFamily;
        public Font font35;
        public Font font50;

        public bool isNewDataAvailable;
        public bool bmDetails;
        public bool frDetails;
        public bool setMAIN;
        private Font font30;
        private string activeFontName;

        // initialize
        public const int leftPadding = 5; // Left padding
        public const int rightPadding = 5;      // Right padding

        private readonly int screenWidth = Screen.PrimaryScreen.Bounds.Width;

        // Frame rate for clocking
        public static readonly int Frame_Rate = 30;
        /// <summary>
        /// 1000 / 30 is 33 after integer division.
        /// </summary>
        public static readonly int Delay_Interval = 1000 / Frame_Rate;

        // Our video resolution and rate
        public static readonly int xres = 1920;
        public static readonly int yres = 1080;
        /// <summary>
        /// Frames are tagged with 30000/1001, which is 29.97 frames per second.
        /// </summary>
        public static readonly int frame_rate_N = 30000;
        public static readonly int frame_rate_D = 1001;
        public static readonly int timecode = 0;
        public static readonly string p_metadata = "<Alex Example/>";

        /// <summary>
        /// Static, so one lock serializes rendering across every instance.
        /// </summary>
        public static readonly object graphicsLock = new object(); // Create an object to lock
        public static readonly object counterLock = new object(); // Create an object to lock // shared message
        public static readonly object timerLockNDI = new object(); // Create an object to lock
        /// <summary>
        /// Static lock that serializes DrawPrettyText across all instances.
        /// </summary>
        public static readonly object graphicsLockDT = new object();

        private Task sendTask;
        /// <summary>
        /// Guards the check-and-start sequence in StartSendingFrames so two callers cannot both
        /// start a loop.
        /// </summary>
        private readonly object sendLoopLock = new object();

        // Define the delegate type
        public delegate void InvalidateRequestHandler(System.Drawing.Rectangle rect, bool invalidateChildren);

        /// <summary>
        /// Native NDI sender handle; zero means none exists. SendFramesAsync creates it and
        /// destroys it when its loop exits.
        /// </summary>
        private nint nativeSendInstance = IntPtr.Zero;

        // The default Constructor
        public NDIArtistBump(MDIParent1 mdp)
        {
            MDP = mdp;
            // Builds the first set of fonts; with no font name set yet, this picks the generic
            // sans-serif family.
            UpdateFontFamily();
        }

        public bool IsRunning
        {
            get { return shouldSendFrames; }
        }

        public string GetBottomMessage { get; set; }
        public string GetBottomMessage2 { get; set; }
        public int GetBottomMessageX { get; set; }
        public int GetBottomMessageY { get; set; }
        public string GetBottomMessageFont { get; set; }
        /// <summary>
        /// Rebuilds the fonts only when the requested name differs, ignoring case, from the last
        /// one built, so calling this on every frame is cheap. An empty name selects the generic
        /// sans-serif family, and a name whose family cannot be constructed falls back to it too.
        /// </summary>
        private void UpdateFontFamily()
        {
            string nextFontName = string.IsNullOrWhiteSpace(GetBottomMessageFont)
                ? FontFamily.GenericSansSerif.Name
                : GetBottomMessageFont;

            if (fontFamily != null && font30 != null && string.Equals(activeFontName, nextFontName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            try
            {
                FontFamily nextFontFamily = string.IsNullOrWhiteSpace(GetBottomMessageFont)
                    ? FontFamily.GenericSansSerif
                    : new FontFamily(GetBottomMessageFont);

                ReplaceFonts(nextFontFamily);
                activeFontName = nextFontName;
            }
            catch (Exception)
            {
                ReplaceFonts(FontFamily.GenericSansSerif);
                activeFontName = FontFamily.GenericSansSerif.Name;
            }
        }

        /// <summary>
        /// The new fonts are assigned to the fields before the old ones are disposed.
        /// </summary>
        private void ReplaceFonts(FontFamily nextFamily)
        {
            Font oldFont30 = font30;
            Font oldFont35 = font35;
            Font oldFont50 = font50;
            FontFamily oldFamily = fontFamily;

            fontFamily = nextFamily;
            font30 = new Font(fontFamily, 30, FontStyle.Regular);
            font35 = new Font(fontFamily, 35, FontStyle.Regular);
            font50 = new Font(fontFamily, 50, FontStyle.Regular);

            oldFont30?.Dispose();
            oldFont35?.Dispose();
            oldFont50?.Dispose();

            // The old family is disposed unless it compares equal to the generic sans-serif
            // family.
            if (oldFamily != null && oldFamily != FontFamily.GenericSansSerif)
            {
                oldFamily.Dispose();
            }
        }

        public void ToggleABDetails(int state) //off = 0, on = 1
        {
            // Only 1 turns details on; any other value, such as 0 or 2, turns them off.
            bmDetails = state == 1;
        }

        /// <summary>
        /// Word-wraps text to imageWidth pixels and keeps the caller's own line breaks. A paragraph
        /// that fits is copied unchanged. Otherwise words are added one at a time, and a break goes
        /// before the word that would push the measured width past the limit, so "aa bb cc", where
        /// only "aa bb" fits, becomes "aa bb", a newline, then "cc". Breaks are written as
        /// Environment.NewLine.
        /// </summary>
        public string FormatDescription(string desc, Font font, int imageWidth = 290) //imageWidth = 300 minus 10px padding/margins each side
        {
            StringBuilder formattedDesc = new StringBuilder();

            // Split the description into manually separated lines (split by newline)
            string[] manualLines = desc.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            for (int i = 0; manualLines != null && i < manualLines.Length; i++)
            {
                string line = manualLines[i];

                // Check if the entire paragraph (line) fits within the width
                if (MeasureTextWidth(line, font35) <= imageWidth)
                {
                    // If the whole paragraph fits, append it without further splitting
                    formattedDesc.Append(line);
                }
                else
                {
                    // Otherwise, process the paragraph word by word
                    string[] words = line.Split(' ');
                    string currentLine = "";

                    foreach (string word in words)
                    {
                        string testLine = currentLine + (currentLine.Length > 0 ? " " : "") + word;

                        // Measure the width of the test line
                        if (MeasureTextWidth(testLine, font) > imageWidth)
                        {
                            // Add the current line and start a new one
                            formattedDesc.Append(currentLine.Trim()); // Add the current line
                            formattedDesc.AppendLine(); // The word starts the next line
                            currentLine = word;
                        }
                        else
                        {
                            // Continue adding to the current line
                            currentLine = testLine;
                        }
                    }

                    // Append any remaining text in the currentLine
                    formattedDesc.Append(currentLine.Trim());
                }

                // Add a newline after processing the paragraph, if it's not the last paragraph
                if (i < manualLines.Length - 1)
                {
                    formattedDesc.AppendLine();
                }
            }

            return formattedDesc.ToString();
        }
        /// <summary>
        /// A 1 x 1 bitmap only supplies a Graphics to measure with; the width is truncated to whole
        /// pixels.
        /// </summary>
        private int MeasureTextWidth(string text, Font font)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit; // Or ClearType, etc.
                SizeF size = graphics.MeasureString(text, font);
                return (int)size.Width;
            }
        }

        // Completely re-written smooth text outlines
        private static void DrawPrettyText(Graphics graphics, string text, float size, FontFamily family, Point origin, StringFormat format, Brush fill, Pen outline)
        {
            // Turns the text into a path, fills it and then draws the outline over the fill's
            // edge. AddString takes the size as an em height in the graphics' world units.
            lock (graphicsLockDT)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddString(text, family, (int)FontStyle.Regular, size, origin, format);
                    graphics.FillPath(fill, path);
                    graphics.DrawPath(outline, path);
                }
            }
        }

        // Method to get a cached font for "Header"
        private Font GetFont30()
        {
            return this.font30;
        }

        /// <summary>
        /// Inclusive bounds: values below min become min and values above max become max.
        /// </summary>
        private int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// Draws GetBottomMessage and, 50 pixels lower, GetBottomMessage2 at the clamped position
        /// as outlined text; null messages are drawn as empty strings.
        /// </summary>
        public void DrawArtistBump(Graphics graphics)
        {
            UpdateFontFamily();

            // Derive simple strings from the message properties
            string artistTitle = string.IsNullOrEmpty(GetBottomMessage) ? "" : GetBottomMessage;
            string albumTitle = string.IsNullOrEmpty(GetBottomMessage2) ? "" : GetBottomMessage2;

            // Create a font based on the Font Family
            Font boxTitlePretty = GetFont30();

            // Create a StringFormat
            StringFormat stringFormat = new StringFormat
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            };

            // Clamp to visible bounds so text never falls off-screen
            int clampedX = Clamp(GetBottomMessageX, 0, xres - 1);
            int clampedY = Clamp(GetBottomMessageY, 0, yres - 150);

            // We can position the two text lines using simple fixed positions
            RectangleF boundingRect = new RectangleF(clampedX, clampedY, xres - clampedX, 100);
            RectangleF boundingRect2 = new RectangleF(clampedX, clampedY + 50, xres - clampedX, 100);

            SizeF textSize = graphics.MeasureString(artistTitle, boxTitlePretty);
            SizeF textSize2 = graphics.MeasureString(albumTitle, boxTitlePretty);

            // With Near alignment and Center line alignment, x stays at the box's left edge and y
            // centers the measured height in the 100-pixel box. A 46-pixel-high line at Y = 400
            // starts at 400 + (100 - 46) / 2 = 427.
            PointF textPosition = GetTextPosition(boundingRect, textSize, stringFormat);
            PointF textPosition2 = GetTextPosition(boundingRect2, textSize2, stringFormat);

            Point urlTextPosition = new Point((int)textPosition.X, (int)textPosition.Y);
            Point urlTextPosition2 = new Point((int)textPosition2.X, (int)textPosition2.Y);

            // The fill brush takes the outline pen's color, so fill and outline are drawn in one
            // color.
            using (Pen outlinePen = FontColors.GetOutlinePenForArt())
            using (SolidBrush brushFont = new SolidBrush(outlinePen.Color))
            {
                // Draw Strings
                DrawPrettyText(graphics, artistTitle, 30, fontFamily, urlTextPosition, stringFormat, brushFont, outlinePen);
                DrawPrettyText(graphics, albumTitle, 30, fontFamily, urlTextPosition2, stringFormat, brushFont, outlinePen);
            }
        }

        /// <summary>
        /// Applies the StringFormat alignment by hand. Near keeps the rectangle's edge, Center
        /// splits the leftover space evenly, and Far puts the text against the far edge. Text
        /// larger than the rectangle gives a negative offset.
        /// </summary>
        private PointF GetTextPosition(RectangleF rect, SizeF textSize, StringFormat stringFormat)
        {
            float x = rect.X;
            float y = rect.Y;

            // Adjust X position based on horizontal alignment
            if (stringFormat.Alignment == StringAlignment.Center)
            {
                x = rect.X + (rect.Width - textSize.Width) / 2;
            }
            else if (stringFormat.Alignment == StringAlignment.Far)
            {
                x = rect.X + rect.Width - textSize.Width;
            }

            // Adjust Y position based on vertical alignment
            if (stringFormat.LineAlignment == StringAlignment.Center)
            {
                y = rect.Y + (rect.Height - textSize.Height) / 2;
            }
            else if (stringFormat.LineAlignment == StringAlignment.Far)
            {
                y = rect.Y + rect.Height - textSize.Height;
            }

            return new PointF(x, y);
        }

        // Pre-allocate once — no Bitmap clone/dispose per frame
        private void EnsureBuffers()
        {
            // Created once at 1920 x 1080 in premultiplied ARGB; later calls return at once.
            if (stagingBmp == null)
            {
                stagingBmp = new Bitmap(xres, yres, PixelFormat.Format32bppPArgb);
                stagingGraphics = Graphics.FromImage(stagingBmp);
                stagingGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                stagingGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            }
        }

        // UYVA conversion — outputs both UYVY video and alpha planes
        private unsafe void SendVideoFrameUYVA(Bitmap bmp)
        {
            // Returns without sending until SendFramesAsync has created the sender.
            if (nativeSendInstance == IntPtr.Zero) return;

            // Buffer layout is a UYVY plane at 2 bytes per pixel, followed directly by an alpha
            // plane at 1 byte per pixel. At 1920 x 1080 that is 4,147,200 + 2,073,600 = 6,220,800
            // bytes.
            int w = bmp.Width, h = bmp.Height;
            int uyvyStride = w * 2;
            int uyvyPlaneSize = uyvyStride * h;
            int alphaPlaneSize = w * h;
            int totalSize = uyvyPlaneSize + alphaPlaneSize;

            // Reused across frames and only reallocated when a frame needs more room.
            if (uyvyBuffer == null || uyvyBuffer.Length < totalSize) // persistent instance field
                uyvyBuffer = new byte[totalSize];

            BitmapData bd = bmp.LockBits(
                new Rectangle(0, 0, w, h),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppPArgb);

            try
            {
                fixed (byte* fixedBase = uyvyBuffer)
                {
                    byte* src = (byte*)bd.Scan0;
                    byte* uyvyBase = fixedBase;
                    // The alpha plane starts right after the h UYVY rows, where a UYVA frame
                    // expects it. The frame built below passes the whole buffer with the UYVY row
                    // stride, and its long.MaxValue timecode asks the SDK to synthesize one.
                    byte* alphaBase = fixedBase + uyvyPlaneSize;

                    for (int y = 0; y < h; y++)
                    {
                        byte* row = src + y * bd.Stride;
                        byte* dstUYVY = uyvyBase + y * uyvyStride;
                        byte* dstA = alphaBase + y * w;

                        // Pixels are read in pairs that share one Cb/Cr sample, so the width is
                        // treated as even (1920 here). The bytes come in B, G, R, A order, as
                        // 32-bit ARGB is stored in memory.
                        for (int x = 0; x < w; x += 2)
                        {
                            int p0 = x * 4;
                            int p1 = (x + 1) * 4;

                            int b0 = row[p0 + 0], g0 = row[p0 + 1], r0 = row[p0 + 2], a0 = row[p0 + 3];
                            int b1 = row[p1 + 0], g1 = row[p1 + 1], r1 = row[p1 + 2], a1 = row[p1 + 3];

                            // Integer BT.601 studio-range conversion. White (255, 255, 255) gives
                            // Y = ((220 * 255 + 128) >> 8) + 16 = 235 with Cb = Cr = 128, and
                            // black gives Y = 16. Because the source is premultiplied, a fully
                            // transparent pixel encodes as Y 16, chroma 128 and alpha 0.
                            int Y0 = (( 66 * r0 + 129 * g0 +  25 * b0 + 128) >> 8) + 16;
                            int Y1 = (( 66 * r1 + 129 * g1 +  25 * b1 + 128) >> 8) + 16;
                            int rAvg = (r0 + r1) >> 1;
                            int gAvg = (g0 + g1) >> 1;
                            int bAvg = (b0 + b1) >> 1;
                            int cb = ((-38 * rAvg - 74 * gAvg + 112 * bAvg + 128) >> 8) + 128;
                            int cr = ((112 * rAvg - 94 * gAvg -  18 * bAvg + 128) >> 8) + 128;

                            // Each pair becomes 4 bytes in Cb, Y0, Cr, Y1 order, which is the UYVY
                            // layout.
                            dstUYVY[x*2 + 0] = (byte)cb;
                            dstUYVY[x*2 + 1] = (byte)Y0;
                            dstUYVY[x*2 + 2] = (byte)cr;
                            dstUYVY[x*2 + 3] = (byte)Y1;

                            // Each pixel's alpha goes into the separate plane, one byte per pixel,
                            // in the same row order.
                            dstA[x]   = (byte)a0;
                            dstA[x+1] = (byte)a1;
                        }
                    }

                    // Build the video_frame_v2_t manually — no .NET wrapper
                    var frame = new NDIlib.video_frame_v2_t
                    {
                        xres = w,
                        yres = h,
                        FourCC = NDIlib.FourCC_type_e.FourCC_type_UYVA,
                        frame_rate_N = frame_rate_N,
                        frame_rate_D = frame_rate_D,
                        picture_aspect_ratio = (float)w / h,
                        frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                        timecode = long.MaxValue,
                        p_data = (IntPtr)fixedBase,             // NDI receives pointer to full UYVA buffer
                        line_stride_in_bytes = uyvyStride       // stride covers UYVY region
                    };

                    // P/Invoke directly
                    NDIlib.send_send_video_v2(nativeSendInstance, ref frame);
                }
            }
            finally
            {
                // Unlocked in finally, so the bitmap is released even if conversion or sending
                // throws.
                bmp.UnlockBits(bd);
            }
        }

        // Paint directly onto a transparent staging canvas, convert to UYVY, send.
        // No intermediate bitmap — Clear + draw + Draw all write into stagingBmp via stagingGraphics.
        public void RenderFrame(Graphics graphics)
        {
            // The whole canvas is cleared to transparent on every frame so earlier text does not
            // linger; with details off, a fully transparent frame is sent.
            lock (graphicsLock)
            {
                graphics.Clear(Color.Transparent);
                if (bmDetails) DrawArtistBump(graphics);
            }
        }

        public async Task SendFramesAsync(CancellationToken cancellationToken)
        {
            // Create NDI sender directly
            if (nativeSendInstance == IntPtr.Zero)
            {
                // With video clocking off, NDI does not pace the sends, so the loop below times
                // itself. If creation fails, the flag is cleared and the method returns, so
                // IsRunning reports false.
                NDIlib.initialize();
                var createDesc = new NDIlib.send_create_t
                {
                    p_ndi_name = NDIlib.StringToNative("QUARILIX LIVE TEXT"),
                    clock_video = false,
                    clock_audio = false
                };
                nativeSendInstance = NDIlib.send_create_v3(ref createDesc);
                NDIlib.FreeNativeString(createDesc.p_ndi_name);
                if (nativeSendInstance == IntPtr.Zero)
                {
                    Console.WriteLine("[ArtistBump] Error: the NDI sender could not be created.");
                    shouldSendFrames = false;
                    return;
                }
            }

            double frameRate = 30.0;
            // One thirtieth of a second in Stopwatch ticks; with a 10 MHz counter that is 333,333
            // ticks after the cast below.
            double ticksPerFrame = Stopwatch.Frequency / frameRate;
            long nextFrameTick = Stopwatch.GetTimestamp();

            while (shouldSendFrames && !cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // A timeout of 0 reads the connection count without waiting. Frames are only
                    // rendered and sent while at least one receiver is connected, but the pacing
                    // below still runs.
                    if (NDIlib.send_get_no_connections(nativeSendInstance, 0) > 0)
                    {
                        EnsureBuffers();
                        RenderFrame(stagingGraphics);
                        SendVideoFrameUYVA(stagingBmp);
                    }
                }
                catch (Exception ex)
                {
                    // A failed frame is only logged, and the loop continues with the next frame.
                    Console.WriteLine($"[ArtistBump] Error: {ex.Message}");
                }

                // The deadline moves by a fixed step from the previous deadline, not from the
                // current time, so rendering time does not add drift. If the deadline has already
                // passed, there is no wait.
                nextFrameTick += (long)ticksPerFrame;
                while (Stopwatch.GetTimestamp() < nextFrameTick)
                {
                    long remainingTicks = nextFrameTick - Stopwatch.GetTimestamp();
                    // With more than 2 ms left, the loop sleeps through Task.Delay(1); closer to
                    // the deadline, it yields the thread and checks again.
                    if (remainingTicks > Stopwatch.Frequency / 1000 * 2)
                        await Task.Delay(1);
                    else if (remainingTicks > 0)
                        Thread.Yield();
                }
            }

            // Clean up NDI sender when loop exits
            if (nativeSendInstance != IntPtr.Zero)
            {
                // Destroyed after every loop exit, so a later start creates a fresh sender.
                NDIlib.send_destroy(nativeSendInstance);
                nativeSendInstance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Does nothing if sending is already flagged; otherwise it sets the flag and starts the
        /// loop on the thread pool.
        /// </summary>
        public void StartSendingFrames()
        {
            lock (sendLoopLock)
            {
                if (shouldSendFrames)
                    return;

                shouldSendFrames = true;

                // If an earlier loop task has not yet finished, the new loop is chained to run
                // after it, and only if sending is still wanted then, so two loops never use the
                // native sender at once. Unwrap makes sendTask stand for that inner loop.
                if (sendTask == null || sendTask.IsCompleted)
                {
                    sendTask = Task.Run(() => SendFramesAsync(CancellationToken.None));
                }
                else
                {
                    sendTask = sendTask
                        .ContinueWith(_ => shouldSendFrames ? SendFramesAsync(CancellationToken.None) : Task.CompletedTask,
                            TaskScheduler.Default)
                        .Unwrap();
                }
            }
        }

        /// <summary>
        /// Only clears the flag and does not wait; the loop exits after its current frame wait and
        /// then destroys the sender.
        /// </summary>
        public void StopSendingFrames()
        {
            shouldSendFrames = false;
        }
    }
}
