/*
 * Runs a paced render-and-send loop that draws broadcast graphics into in-memory bitmaps and
 * pushes them as BGRA video frames to NDI senders. StartUnifiedLoop starts UnifiedSendLoop on a
 * task. Each tick, that loop ensures its buffers exist, renders a preview (horizontal, or a 9x16
 * frame scaled down), and then renders and sends each enabled output context that has receivers.
 * Every render temporarily swaps the shared useSafeArea flag, rebuilds layout variables and marks
 * the static layer dirty, so settings from one output never leak into the next. The vertical
 * layout is stacked bottom-up and scrolls its description from a cached strip bitmap whose offset
 * is shared state. Clearing the send flags or cancelling the token ends the loop, and its finally
 * block releases the senders and output contexts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using System.Xml.Linq;
using MySql.Data.MySqlClient;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        /// <summary>
        /// Delay_Interval uses integer division: 1000 / 120 gives 8, not 8.33.
        /// </summary>
        public static readonly int Frame_Rate = 120;
        public static readonly int Delay_Interval = (1000 / Frame_Rate);
        public static readonly int xres = 1920;
        public static readonly int yres = 1080;
        /// <summary>
        /// 30000 / 1001 is about 29.97 frames per second. This pair is stamped into every frame
        /// built by SendVideoFrameBGRA and into the preview and program VideoFrame buffers.
        /// </summary>
        public static readonly int frame_rate_N = 30000;
        public static readonly int frame_rate_D = 1001;
        public static readonly int timecode = 0;
        public static readonly string p_metadata = "<Alex Sample/>";
        /// <summary>
        /// Shared by the vertical text and crawl drawing. Its Name is part of the crawl cache key,
        /// so changing the family forces the crawl strip to be rebuilt.
        /// </summary>
        public static FontFamily fontFamily = new FontFamily("Arial");
        ///Locks
        public static readonly object graphicsLock = new object();
        public static readonly object graphicsLockDT = new object();
        public static readonly object logoLock = new object();
        public static readonly object l3Lock = new object();
        public static readonly object crawlLock = new object();
        public static readonly object counterLock = new object();
        public static readonly object timerLockNDI = new object();

        /// <summary>
        /// Holds the per-source state for a separate crawl output: its sender, worker thread and
        /// run flag, single and multi-buffered frame surfaces, a background and a scroll offset.
        /// OffsetPx starts as NaN to mean "not yet positioned".
        /// </summary>
        private sealed class SeparateCrawlContext : IDisposable
        {
            public SeparateCrawlContext(string sourceName, bool useSafeArea)
            {
                SourceName = sourceName;
                UseSafeArea = useSafeArea;
                OffsetPx = double.NaN;
            }

            public string SourceName { get; }
            public bool UseSafeArea { get; }
            public NewTek.NDI.Sender Sender;
            public Thread Thread;
            /// <summary>
            /// volatile so that a stop request written by one thread is seen by the worker thread
            /// that reads it.
            /// </summary>
            public volatile bool RunLoop;
            public Bitmap FrameBitmap;
            public Graphics FrameGraphics;
            public NewTek.NDI.VideoFrame VideoFrame;
            public Bitmap[] FrameBitmaps;
            public Graphics[] FrameGraphicses;
            public NewTek.NDI.VideoFrame[] VideoFrames;
            public int BufferIndex;
            public Image BackgroundImage;
            public double OffsetPx;

            /// <summary>
            /// Releases the sender and background first, then disposes every Graphics before its
            /// Bitmap, and then the video frames. It resets BufferIndex and OffsetPx so a reused
            /// context starts from buffer 0 with an unpositioned crawl.
            /// </summary>
            public void Dispose()
            {
                Sender?.Dispose();
                Sender = null;

                BackgroundImage?.Dispose();
                BackgroundImage = null;

                if (FrameGraphicses != null)
                {
                    foreach (Graphics g in FrameGraphicses)
                        g?.Dispose();
                }

                if (FrameBitmaps != null)
                {
                    foreach (Bitmap bitmap in FrameBitmaps)
                        bitmap?.Dispose();
                }

                if (VideoFrames != null)
                {
                    foreach (NewTek.NDI.VideoFrame videoFrame in VideoFrames)
                        videoFrame?.Dispose();
                }

                FrameGraphicses = null;
                FrameBitmaps = null;
                VideoFrames = null;
                FrameGraphics = null;
                FrameBitmap = null;
                VideoFrame = null;
                BufferIndex = 0;
                OffsetPx = double.NaN;
            }
        }

        /// <summary>
        /// Steps CurrentYOffset toward a target by AnimationSpeed per call while Animate is set.
        /// For example, with speed 1, start 0 and target 3, successive calls give 1, 2, 3, 3.
        /// Because Math.Min only limits upward motion, a target below the current offset is reached
        /// in a single call.
        /// </summary>
        public class AnimationManager
        {
            public int AnimationSpeed { get; set; } = 1;
            public int CurrentYOffset { get; private set; }
            public bool Animate { get; set; }

            public void UpdateOffset(int targetOffset)
            {
                if (Animate)
                    CurrentYOffset = Math.Min(CurrentYOffset + AnimationSpeed, targetOffset);
                else
                    CurrentYOffset = targetOffset;
            }
            public void ResetOffset() 
            {
                CurrentYOffset = 0;
            }
        }

        private sealed partial class NdiOutputContext : IDisposable
        {
            /// <summary>
            /// Describes one named output: its pixel size, whether it uses the safe area, and
            /// whether it uses the vertical layout. The loop rewrites Enabled every frame.
            /// </summary>
            public NdiOutputContext(string sourceName, int width, int height, bool useSafeArea, bool useVerticalLayout = false)
            {
                SourceName = sourceName;
                Width = width;
                Height = height;
                UseSafeArea = useSafeArea;
                UseVerticalLayout = useVerticalLayout;
            }

            public string SourceName { get; }
            public int Width { get; }
            public int Height { get; }
            public bool UseSafeArea { get; }
            public bool UseVerticalLayout { get; }
            public bool Enabled { get; set; }
            public Bitmap Bitmap { get; private set; }
            public Graphics Graphics { get; private set; }
            public IntPtr SenderHandle { get; private set; } = IntPtr.Zero;

            /// <summary>
            /// Buffers are prepared before the sender. The result reports only whether a sender is
            /// available.
            /// </summary>
            public bool EnsureReady()
            {
                EnsureBuffers();
                return EnsureSender();
            }

            /// <summary>
            /// A zero handle returns false without making a native call. A timeout of 0 makes the
            /// connection count a poll that does not wait.
            /// </summary>
            public bool HasConnections(int timeoutMs)
            {
                return SenderHandle != IntPtr.Zero && NDIlib.send_get_no_connections(SenderHandle, timeoutMs) > 0;
            }
        }

        /// <summary>
        /// Draws with the fixed 1920x1080 coordinates from xres and yres. The logo is cloned once
        /// and cached in _demoSlateLogo.
        /// </summary>
        private void DrawDemoSlate(Graphics graphics)
        {
            graphics.Clear(Color.Black);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            if (_demoSlateLogo == null)
                _demoSlateLogo = (Image)BrineTra.Properties.Resources.QUARILIX_Logo_T.Clone();

            Image demoSlateLogo = _demoSlateLogo;
            int maxWidth = 620;
            int maxHeight = 240;
            // Fits the logo inside a 620x240 box while keeping its aspect ratio. A 1240x300 logo
            // gives scale min(0.5, 0.8) = 0.5, so it becomes 620x150, centred at x 650 and logoYN
            // 465.
            float scale = Math.Min((float)maxWidth / demoSlateLogo.Width, (float)maxHeight / demoSlateLogo.Height);
            int logoWidth = Math.Max(1, (int)(demoSlateLogo.Width * scale));
            int logoHeight = Math.Max(1, (int)(demoSlateLogo.Height * scale));
            int logoX = (xres - logoWidth) / 2;
            int logoYN = (yres - logoHeight) / 2;

            // Raised by 120 px to leave room below for the text. In the example above, the logo
            // top is at 345, the title rectangle starts at 345 + 150 + 60 = 555, and the subtitle
            // at 645 + 16 = 661.
            graphics.DrawImage(demoSlateLogo, new Rectangle(logoX, logoYN - 120, logoWidth, logoHeight));

            using Font titleFont = new Font("Segoe UI", 72f, FontStyle.Bold, GraphicsUnit.Pixel);
            using Font subtitleFont = new Font("Segoe UI", 32f, FontStyle.Regular, GraphicsUnit.Pixel);
            using Brush accentBrush = new SolidBrush(Color.FromArgb(55, 166, 232));
            using Brush textBrush = new SolidBrush(Color.White);
            using StringFormat format = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            Rectangle titleRect = new Rectangle(0, logoYN - 120 + logoHeight + 60, xres, 90);
            Rectangle subtitleRect = new Rectangle(0, titleRect.Bottom + 16, xres, 52);

            graphics.DrawString("DEMO MODE", titleFont, accentBrush, titleRect, format);
            graphics.DrawString("Live graphics output requires activation", subtitleFont, textBrush, subtitleRect, format);
        }

        /// <summary>
        /// Clears the surface to transparent, replaces blank fields with placeholder text, and then
        /// stacks the panels upward from the footer using a moving cursor.
        /// </summary>
        private void RenderVerticalFrame(Graphics graphics, int width, int height)
        {
            graphics.Clear(Color.Transparent);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            string itemNumText = string.IsNullOrWhiteSpace(GetItemNum) ? "ITEM" : GetItemNum.Trim();
            string descriptionText = string.IsNullOrWhiteSpace(GetDesc) ? "Current Item Description" : NormalizeSingleLine(GetDesc);
            string priceText = string.IsNullOrWhiteSpace(GetPrice) ? "$0.00" : GetPrice.Trim();
            string phoneText = string.IsNullOrWhiteSpace(GetPhone) ? "800-555-0100" : GetPhone.Trim();
            string websiteText = string.IsNullOrWhiteSpace(GetL3)
                ? (string.IsNullOrWhiteSpace(GetWeb) ? "SHOP.EXAMPLE" : GetWeb.Trim())
                : GetL3.Trim();
            // An empty clock string suppresses the clock panel further down. That happens when
            // clock details are off or ClockTick is not positive.
            string clockText = showClockDetails && ClockTick > 0
                ? ConvertToTime(ClockTick)
                : string.Empty;

            int marginX = 58;
            int contentWidth = width - (marginX * 2);
            // The upper bug is drawn first, so any panel drawn later covers it where the two
            // overlap.
            DrawVerticalUpperBugRight(graphics, width, marginX);

            // Footer sits at the bottom; the other panels are laid out upward from it.
            int footerMargin = 64;
            int footerGap = 22;
            int footerPanelHeight = 82;
            int titlePanelHeight = 78;
            int itemPanelHeight = 76;
            int pricePanelHeight = 76;
            int lowerBugHeight = 76;
            int lowerBugGap = delta_X;
            int priceColumnWidth = 430;
            int topMarginLowerBug = 84;

            // Worked example at 1080x1920: contentWidth is 1080 - 116 = 964, cursor starts at
            // 1856, and the footer spans 1774 to 1856. The cursor then moves up by delta_X above
            // each panel.
            int cursor = height - footerMargin;
            Rectangle footerRect = new Rectangle(marginX, cursor - footerPanelHeight, contentWidth, footerPanelHeight);
            cursor = footerRect.Top - lowerBugGap;
            Rectangle titleRect = Rectangle.Empty;
            Rectangle itemRect = Rectangle.Empty;
            Rectangle priceRect = Rectangle.Empty;

            // With program details on, the title row sits above the footer, and the item and price
            // panels share the next row. The item panel is 964 - 430 = 534 px wide and the price
            // column sits directly to its right.
            if (showProgramDetails)
            {
                titleRect = new Rectangle(marginX, cursor - titlePanelHeight, contentWidth, titlePanelHeight);
                cursor = titleRect.Top - lowerBugGap;

                int itemPanelWidth = contentWidth - priceColumnWidth;
                itemRect = new Rectangle(marginX, cursor - itemPanelHeight, itemPanelWidth, itemPanelHeight);
                priceRect = new Rectangle(itemRect.Right, cursor - pricePanelHeight, priceColumnWidth, pricePanelHeight);
                cursor = itemRect.Top - lowerBugGap;
            }

            // The lower bug goes above whichever row was placed last, so its height on screen
            // depends on showProgramDetails.
            Rectangle lowerBugRect = new Rectangle(marginX, cursor - lowerBugHeight, contentWidth, lowerBugHeight);
            cursor = lowerBugRect.Top - lowerBugGap;

            Rectangle clockRect = Rectangle.Empty;
            if (!string.IsNullOrWhiteSpace(clockText))
            {
                // The clock reuses topMarginLowerBug (84) as its height. It is 260 px wide,
                // right-aligned to the margin, and placed just above the lower bug.
                int clockHeight = topMarginLowerBug;
                int clockWidth = 260;
                clockRect = new Rectangle(width - marginX - clockWidth, cursor - clockHeight, clockWidth, clockHeight);
            }

            if (!clockRect.IsEmpty)
            {
                // Draw order is clock, lower bug, item, price, crawl, then footer. Later panels
                // paint over earlier ones wherever they overlap.
                DrawVerticalPanelBackground(graphics, PHImage, clockRect, true);
                DrawVerticalText(graphics, clockText, clockRect, FontColors.GetOutlinePenForClock(), ClockFontSize, 0.78f, 36f, 58f, textFormatC);
            }

            DrawVerticalPanelBackground(graphics, L3Image, lowerBugRect, true);
            DrawVerticalText(graphics, websiteText, lowerBugRect, FontColors.GetOutlinePenForL3(), L3FontSize, 1.2f, 28f, 44f, textFormatC);

            if (showProgramDetails)
            {
                DrawVerticalPanelBackground(graphics, INImage, itemRect, true);
                DrawVerticalText(graphics, itemNumText, itemRect, FontColors.GetOutlinePenForItemAlt(), ItemNumFontSize, 1.45f, 38f, 58f, textFormatC);

                DrawVerticalPanelBackground(graphics, PRImage, priceRect, false);
                DrawVerticalText(graphics, priceText, priceRect, FontColors.GetOutlinePenForPrice(), PriceFontSize, 1.6f, 40f, 72f, textFormatC);

                DrawVerticalDescriptionCrawl(graphics, descriptionText, titleRect);
            }
            else
            {
                // Setting NaN here makes the crawl restart from offset 0 the next time program
                // details are shown, because DrawVerticalDescriptionCrawl turns NaN into 0.
                _verticalDescriptionCrawlOffsetPx = double.NaN;
            }

            DrawVerticalPanelBackground(graphics, FNImage, footerRect, true);
            DrawVerticalText(graphics, phoneText, footerRect, FontColors.GetOutlinePenForPhone(), PhoneFontSize, 1.25f, 32f, 48f, textFormatC);
        }

        /// <summary>
        /// Does nothing unless the upper bug is shown and has a path. Animated assets and still
        /// images both get a fixed 247 px width box, right-aligned 50 px from the top.
        /// </summary>
        private void DrawVerticalUpperBugRight(Graphics graphics, int width, int margin)
        {
            if (!showUB || string.IsNullOrWhiteSpace(UpperBugPath))
                return;

            const int bugWidthPx   = 247;
            const int bugTopOffset = 50;

            if (IsAnimatedBugAssetPath(UpperBugPath))
            {
                // A non-positive scaled height means no usable frame, so nothing is drawn.
                int scaledH = GetAnimatedBugScaledHeight(UpperBugPath, bugWidthPx);
                if (scaledH <= 0)
                    return;

                Rectangle animRect = new Rectangle(width - margin - bugWidthPx, bugTopOffset, bugWidthPx, scaledH);

                DrawAnimatedBugAssetFrame(graphics, UpperBugPath, animRect, MDP.F7LoopEnabled, () =>
                {
                    // BeginInvoke posts the stop call asynchronously to MDP rather than running it
                    // inside this render call.
                    MDP.BeginInvoke(new Action(() => MDP.StopUpperRightBugFromAnimation()));
                });

                return;
            }

            Image upperRightBug = GetCachedImage(UpperBugPath);
            if (upperRightBug == null)
                return;

            // Still images are capped at 247 px wide and never enlarged, and the height keeps the
            // aspect ratio. For example, 494x200 gives 247x100. The width check guards the
            // division against zero.
            int bugWidth  = Math.Min(bugWidthPx, upperRightBug.Width);
            int bugHeight = upperRightBug.Width > 0
                ? (int)Math.Round(upperRightBug.Height * (bugWidth / (double)upperRightBug.Width))
                : upperRightBug.Height;

            Rectangle bugRect = new Rectangle(width - margin - bugWidth, bugTopOffset, bugWidth, bugHeight);
            graphics.DrawImage(upperRightBug, bugRect);
        }

        /// <summary>
        /// Trims the value and collapses every run of whitespace, including newlines and tabs, into
        /// one space. For example, "  a\n\tb " becomes "a b".
        /// </summary>
        private static string NormalizeSingleLine(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            return System.Text.RegularExpressions.Regex.Replace(value.Trim(), @"\s+", " ");
        }

        /// <summary>
        /// Scales the base size and clamps it into [minSize, maxSize]. With 1.45, 38 and 58: a base
        /// of 40 gives 58, a base of 30 gives 43.5, and a base of 50 (72.5) is clamped to 58.
        /// </summary>
        private float GetVerticalFontSize(float baseSize, float multiplier, float minSize, float maxSize)
        {
            float scaledSize = baseSize * multiplier;
            return Math.Max(minSize, Math.Min(maxSize, scaledSize));
        }

        /// <summary>
        /// When no panel image is loaded, a flat light fill keeps the panel visible.
        /// </summary>
        private void DrawVerticalPanelBackground(Graphics graphics, Image backgroundImage, Rectangle rect, bool pinTopWhenCropped)
        {
            if (backgroundImage != null)
            {
                DrawSlicedBackground(graphics, backgroundImage, rect, pinTopWhenCropped);
                return;
            }

            using SolidBrush fallbackBrush = new SolidBrush(Color.FromArgb(242, 245, 250));
            graphics.FillRectangle(fallbackBrush, rect);
        }

        /// <summary>
        /// Takes ownership of pen and disposes it on every path, including the early return.
        /// Callers must therefore pass a pen they will not use again, as the FontColors getters
        /// provide here.
        /// </summary>
        private void DrawVerticalText(Graphics graphics, string text, Rectangle rect, Pen pen, float baseFontSize, float multiplier, float minSize, float maxSize, StringFormat format)
        {
            if (string.IsNullOrWhiteSpace(text) || pen == null)
            {
                pen?.Dispose();
                return;
            }

            using Pen renderPen = pen;
            using SolidBrush textBrush = new SolidBrush(renderPen.Color);
            float fontSize = GetVerticalFontSize(baseFontSize, multiplier, minSize, maxSize);
            using Font measureFont = GetFontBySize(fontSize);
            // Text is wrapped and measured against the panel width minus 20 px, with a floor of 1
            // px so a tiny panel never gives a zero or negative width.
            string formattedText = FormatDescription(text, measureFont, graphics, Math.Max(1, rect.Width - 20), false);
            SizeF measured = MeasureDescriptionSize(formattedText, measureFont, graphics, Math.Max(1, rect.Width - 20));

            // For centred formats the anchor x is the panel centre; otherwise the anchor is inset
            // by delta_X. Vertical centring uses the measured height and never places text above
            // the panel top.
            Point startPoint = format.Alignment == StringAlignment.Center
                ? new Point(rect.X + rect.Width / 2, rect.Y + Math.Max(0, (rect.Height - (int)Math.Ceiling(measured.Height)) / 2))
                : new Point(rect.X + delta_X, rect.Y + Math.Max(0, (rect.Height - (int)Math.Ceiling(measured.Height)) / 2));

            // Clipping keeps oversized text inside its panel instead of painting onto its
            // neighbours.
            DrawClippedToRect(graphics, rect, () =>
            {
                DrawPrettyText(graphics, formattedText, fontSize, fontFamily, startPoint, format, textBrush, renderPen);
            });
        }

        /// <summary>
        /// Scrolls the description leftward inside rect from a cached strip bitmap. Any change to
        /// the text, font family, size or crawl colour changes the cache key, which rebuilds the
        /// strip and restarts the offset at 0.
        /// </summary>
        private void DrawVerticalDescriptionCrawl(Graphics graphics, string description, Rectangle rect)
        {
            if (string.IsNullOrWhiteSpace(description))
                return;

            DrawVerticalPanelBackground(graphics, CRImage, rect, CrawlBackgroundPinTop);

            float fontSize = GetVerticalFontSize(CrawlFontSize, 1.55f, 38f, 50f);
            string crawlColorCode = FontColors.FontColorCrawl ?? "#000000";
            string cacheKey = description + "|" + fontFamily.Name + "|" + fontSize.ToString("0.###") + "|" + crawlColorCode;

            if (!string.Equals(cacheKey, _verticalDescriptionCrawlKey, StringComparison.Ordinal))
            {
                _verticalDescriptionCrawlText = description;
                _verticalDescriptionCrawlKey = cacheKey;
                _verticalDescriptionCrawlOffsetPx = 0;
                RebuildVerticalDescriptionCrawlStrip(graphics, description, fontSize);
            }

            if (double.IsNaN(_verticalDescriptionCrawlOffsetPx))
                _verticalDescriptionCrawlOffsetPx = 0;

            Bitmap strip = _verticalDescriptionCrawlStrip;
            if (strip == null || strip.Width <= 0 || strip.Height <= 0)
                return;

            // Every call moves the offset by one frame's worth of pixels, so calling this twice in
            // one frame doubles the speed. Once the strip is fully off the left edge, one strip
            // width is added back; with an 800 px strip, -801 becomes -1.
            _verticalDescriptionCrawlOffsetPx -= GetCrawlPixelsPerFrame();
            if (_verticalDescriptionCrawlOffsetPx + strip.Width < 0)
                _verticalDescriptionCrawlOffsetPx += strip.Width;

            var priorState = graphics.Save();
            try
            {
                graphics.SetClip(rect);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // Tiles copies of the strip rightward until it passes rect.Right, skipping any
                // copy that lies wholly left of rect. With X 58, Right 1022, an 800 px strip and
                // offset -100, copies are drawn at -42 and 758, and the loop stops at 1558.
                float x = rect.X + (float)_verticalDescriptionCrawlOffsetPx;
                // The strip is centred vertically. If it is taller than the panel it is pinned to
                // the top and the clip trims the rest.
                float y = rect.Y + Math.Max(0, (rect.Height - strip.Height) / 2f);
                while (x < rect.Right)
                {
                    if (x + strip.Width > rect.X)
                        graphics.DrawImage(strip, x, y, strip.Width, strip.Height);
                    x += strip.Width;
                }
            }
            finally
            {
                graphics.Restore(priorState);
            }
        }

        /// <summary>
        /// Always disposes the previous strip first. On a missing Graphics or a blank description
        /// it leaves the strip null, and the caller then draws nothing.
        /// </summary>
        private void RebuildVerticalDescriptionCrawlStrip(Graphics graphics, string description, float fontSize)
        {
            _verticalDescriptionCrawlStrip?.Dispose();
            _verticalDescriptionCrawlStrip = null;

            if (graphics == null || string.IsNullOrWhiteSpace(description))
                return;

            using Font font = GetFontBySize(fontSize);
            using Pen pen = FontColors.GetOutlinePenForCrawl() ?? new Pen(Color.Black);
            using SolidBrush textBrush = new SolidBrush(pen.Color);

            // Measure text to size the buffer exactly — no screen-width constraint.
            string singleCycle = description + "     ";
            // The five trailing spaces form the gap between consecutive copies when the strip is
            // tiled.
            SizeF textSize = graphics.MeasureString(singleCycle, font);

            const int stripHorizontalPadding = 28;
            // The bitmap is the measured text plus 28 px of width and TopItemIdleLipHiddenOverlap
            // of height. This leaves room for the text origin at (10, 9) and for the outline pen.
            int stripWidth  = Math.Max(1, (int)Math.Ceiling(textSize.Width) + stripHorizontalPadding);
            int stripHeight = Math.Max(1, (int)Math.Ceiling(textSize.Height) + TopItemIdleLipHiddenOverlap);

            // Premultiplied ARGB matches the other render buffers and keeps the transparent
            // background.
            Bitmap strip = new Bitmap(stripWidth, stripHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics stripGraphics = Graphics.FromImage(strip))
            {
                stripGraphics.SmoothingMode     = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                stripGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                stripGraphics.PixelOffsetMode   = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                stripGraphics.Clear(Color.Transparent);

                DrawPrettyText(stripGraphics, singleCycle, fontSize, fontFamily, new PointF(10f, 9f), textFormatL, textBrush, pen);
            }

            _verticalDescriptionCrawlStrip = strip;
        }
        /// <summary>
        /// A second call while the loop flag is set returns without starting anything.
        /// _unifiedLoopTask holds the continuation, so awaiting it also waits for the fault
        /// handler, which logs the error and stops the loop.
        /// </summary>
        public void StartUnifiedLoop(string imagePath)
        {
            if (shouldSendUnified == true)
                return;

            shouldSendUnified = true;
            shouldSendFrames = true;
            shouldSendFramesPRV = true;
            cancellationTokenSource = new CancellationTokenSource();

            _unifiedLoopTask = Task.Run(async () =>
            {
                await UnifiedSendLoop(imagePath, cancellationTokenSource.Token);
            }).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Console.WriteLine("Unified Error: " + (t.Exception.InnerException?.Message ?? t.Exception.Message));
                    StopUnifiedLoop();
                }
            });
        }

        /// <summary>
        /// Initializes the NDI runtime on every call and reuses an existing native sender. Any
        /// failure clears shouldSendUnified so the loop condition ends the loop.
        /// </summary>
        private bool EnsureNativeSender()
        {
            try
            {
                if (!NDIlib.initialize())
                {
                    Console.WriteLine("[NDIBehavior] NDI runtime failed to initialize.");
                    shouldSendUnified = false;
                    return false;
                }

                if (nativeSendInstance != IntPtr.Zero)
                    return true;

                // clock_video is false, so the send call does not pace frames. Timing comes only
                // from the loop's own tick scheduling.
                var sendCreate = new NDIlib.send_create_t
                {
                    p_ndi_name = NDIlib.StringToNative("QUARILIX-NDI"),
                    p_groups = IntPtr.Zero,
                    clock_video = false,
                    clock_audio = false
                };

                nativeSendInstance = NDIlib.send_create_v3(ref sendCreate);
                // The native name string is freed once create returns, whether or not a sender was
                // produced.
                NDIlib.FreeNativeString(sendCreate.p_ndi_name);

                if (nativeSendInstance == IntPtr.Zero)
                {
                    Console.WriteLine("[NDIBehavior] Failed to create QUARILIX-NDI sender.");
                    shouldSendUnified = false;
                    return false;
                }

                Console.WriteLine("[NDIBehavior] QUARILIX-NDI sender created.");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("[NDIBehavior] NDI sender startup failed: " + ex.Message);
                shouldSendUnified = false;
                return false;
            }
        }

        /// <summary>
        /// Creates each output context only when it is missing. The 16x9 and 4x3 outputs are both
        /// 1920x1080 and differ only in the safe-area flag; the 9x16 output is 1080x1920 with the
        /// vertical layout.
        /// </summary>
        private void EnsureOutputContexts()
        {
            if (_output16x9 == null)
                _output16x9 = new NdiOutputContext("QUARILIX_NDI_16x9", xres, yres, false);

            if (_output4x3 == null)
                _output4x3 = new NdiOutputContext("QUARILIX_NDI_4x3", xres, yres, true);

            if (_output9x16 == null)
                _output9x16 = new NdiOutputContext("QUARILIX_NDI_9x16", 1080, 1920, false, useVerticalLayout: true);
        }

        /// <summary>
        /// Nulling each field lets the next EnsureOutputContexts call recreate it.
        /// </summary>
        private void DestroyOutputContexts()
        {
            _output16x9?.Dispose();
            _output16x9 = null;

            _output4x3?.Dispose();
            _output4x3 = null;

            _output9x16?.Dispose();
            _output9x16 = null;
        }

        /// <summary>
        /// Returns true only when a frame was actually rendered and sent. That requires a non-null
        /// output that is enabled, ready, and has at least one receiver; otherwise no rendering
        /// work is done.
        /// </summary>
        private bool RenderAndSendOutput(NdiOutputContext output, bool liveOutputAllowed, bool advanceCrawl)
            {
                if (output == null)
                return false;

            if (!output.Enabled)
            {
                // A disabled output gives up its sender through DestroySender instead of just
                // skipping the frame.
                output.DestroySender();
                return false;
            }

            if (!output.EnsureReady())
                return false;

            if (!output.HasConnections(0))
                return false;

            // The output's safe-area setting is applied, the layout variables are rebuilt, and the
            // static layer is refreshed before drawing. The finally block restores the prior
            // setting and marks the layer dirty, so the next renderer rebuilds for its own
            // setting.
            bool priorUseSafeArea = useSafeArea;
            try
            {
                useSafeArea = output.UseSafeArea;
                InitializeVariables();
                _staticLayerDirty = true;
                UpdateStaticLayer();
                output.Graphics.Clear(Color.Transparent);

                if (liveOutputAllowed)
                {
                    // The vertical output uses its own renderer and ignores advanceCrawl. The
                    // horizontal outputs pass their sender handle and the crawl flag on. When live
                    // output is not allowed, the demo slate is drawn instead.
                    if (output.UseVerticalLayout)
                        RenderVerticalFrame(output.Graphics, output.Width, output.Height);
                    else
                        RenderFrame(output.Graphics, sendInstance, _programFrame, false, output.SenderHandle, advanceCrawl);
                }
                else
                {
                    DrawDemoSlate(output.Graphics);
                }

                // The bitmap is sent regardless of which drawing path filled it.
                SendVideoFrameBGRA(output.Bitmap, output.SenderHandle);
                return true;
            }
            finally
            {
                useSafeArea = priorUseSafeArea;
                InitializeVariables();
                _staticLayerDirty = true;
            }
        }

        /// <summary>
        /// Only signals the loop to stop, by clearing flags and cancelling the token, and does not
        /// wait. A repeated call just cancels again.
        /// </summary>
        public void StopUnifiedLoop()
        {
            shouldSendUnified = false;
            shouldSendFrames = false;
            shouldSendFramesPRV = false;
            cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Waits at most 5 s for the loop task. On timeout it logs and returns while the loop may
        /// still be running.
        /// </summary>
        public async Task StopUnifiedLoopAsync()
        {
            StopUnifiedLoop();
            if (_unifiedLoopTask != null)
            {
                // Wait up to 5s for the loop to terminate gracefully
                var completed = await Task.WhenAny(_unifiedLoopTask, Task.Delay(5000));
                if (completed != _unifiedLoopTask)
                {
                    Console.WriteLine("[NDIBehavior] Loop failed to stop gracefully within 5s.");
                }
            }
        }
        private async Task UnifiedSendLoop(string imagePath, CancellationToken cancellationToken)
        {
            // The priority applies to whichever pool thread runs the method at this point. After
            // an await, later iterations may resume on another thread.
            Thread.CurrentThread.Priority = ThreadPriority.Highest;
            // Frames are paced at the advertised output frame rate.
            double frameRate = GetAdvertisedFrameRate();
            // The period in Stopwatch ticks. For example, a frequency of 10,000,000 at 29.97 fps
            // gives about 333,667 ticks per frame.
            double ticksPerFrame = Stopwatch.Frequency / frameRate;
            // Scheduling starts from now, so the first frame is rendered immediately.
            long nextFrameTick = Stopwatch.GetTimestamp();

            try
            {
                while (shouldSendUnified && !cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        // These calls run every iteration but only allocate what is missing, so
                        // buffers released elsewhere are recreated on the next frame.
                        EnsureProgramBuffers();
                        EnsurePreviewBuffers();
                        EnsureOutputContexts();
                        EnsureStaticBuffers();

                        // Logo images are loaded on every iteration while the clock logo is
                        // inactive.
                        if (!IsClockLogoActive)
                        {
                            LoadAndInitializeLogoImages(imagePath);
                        }

                        _programGraphics.Clear(Color.Transparent);
                        
                        // Renders a full 1080x1920 vertical frame and then letterboxes it into the
                        // preview bitmap. For a 1920x1080 preview, the scale is min(1.778, 0.5625)
                        // = 0.5625, giving a 608x1080 image at x 656, y 0.
                        if (PreviewVertical9x16)
                        {
                            EnsureVerticalPreviewBuffers();
                            _previewGraphics.Clear(Color.Transparent);
                            _verticalPreviewGraphics.Clear(Color.Transparent);
                            InitializeVariables();
                            RenderVerticalFrame(_verticalPreviewGraphics, 1080, 1920);
                            float previewScale = Math.Min((float)_previewBmp.Width / 1080f, (float)_previewBmp.Height / 1920f);
                            int previewW = (int)Math.Round(1080f * previewScale);
                            int previewH = (int)Math.Round(1920f * previewScale);
                            int previewX = (_previewBmp.Width - previewW) / 2;
                            int previewY = (_previewBmp.Height - previewH) / 2;
                            _previewGraphics.DrawImage(_verticalPreviewBmp, new Rectangle(previewX, previewY, previewW, previewH));
                        }
                        else
                        {
                            bool originalUseSafeArea = useSafeArea;
                            try
                            {
                                // The preview uses its own safe-area setting. The static layer is
                                // rebuilt for it, and the finally block restores the shared
                                // setting and marks the layer dirty again for the outputs.
                                useSafeArea = PreviewUseSafeArea;
                                InitializeVariables();
                                _staticLayerDirty = true;
                                UpdateStaticLayer();
                                _staticLayerDirty = false;

                                _previewGraphics.Clear(Color.Transparent);
                                // The preview call passes its preview flag, no sender handle, and
                                // advanceCrawl set to true.
                                RenderFrame(_previewGraphics, sendInstance, _previewFrame, true, IntPtr.Zero, true);
                            }
                            finally
                            {
                                useSafeArea = originalUseSafeArea;
                                InitializeVariables();
                                _staticLayerDirty = true;
                            }
                        }

                        // The overlay control receives the same preview bitmap every frame.
                        PreviewControl?.UpdateOverlay(_previewBmp);

                        // The enable flags are copied every frame, so toggling an output takes
                        // effect on the next tick.
                        _output16x9.Enabled = Output16x9Enabled;
                        _output4x3.Enabled = Output4x3Enabled;
                _output9x16.Enabled = OutputVertical9x16Enabled;

                // Evaluated once per frame so the separate crawl outputs and all main outputs
                // agree on live versus demo mode.
                bool liveOutputAllowed = IsLiveOutputAllowed();
                UpdateSeparateCrawlOutputs(liveOutputAllowed);

                // Only one output advances the shared description-crawl pixel offset per frame.
                // We pick the first enabled+connected output in 16×9 → 4×3 order.
                // 9×16 uses its own vertical crawl inside RenderVerticalFrame.
                bool crawlAdvancedThisFrame = false;
                // Example: if both outputs are connected and live, 16x9 advances the crawl and 4x3
                // does not. If 16x9 has no receivers it returns false, so 4x3 advances. In demo
                // mode the flag stays false because liveOutputAllowed is false.
                if (RenderAndSendOutput(_output16x9, liveOutputAllowed, advanceCrawl: !crawlAdvancedThisFrame))
                    crawlAdvancedThisFrame = liveOutputAllowed;
                if (RenderAndSendOutput(_output4x3, liveOutputAllowed, advanceCrawl: !crawlAdvancedThisFrame))
                    crawlAdvancedThisFrame = liveOutputAllowed;
                // The vertical output never advances the shared crawl. It moves its own offset
                // inside RenderVerticalFrame instead.
                // When the vertical preview has already moved the vertical crawl this frame, its
                // offset is kept so the output does not move it a second time.
                double verticalCrawlOffsetPx = _verticalDescriptionCrawlOffsetPx;
                RenderAndSendOutput(_output9x16, liveOutputAllowed, advanceCrawl: false);
                // When the vertical preview is off, the 9x16 output's own step is the only
                // movement of the vertical crawl this frame, and it is kept.
                if (PreviewVertical9x16)
                    _verticalDescriptionCrawlOffsetPx = verticalCrawlOffsetPx;

                        // Called once per iteration after all outputs have rendered, so every
                        // output in a frame shows the same logo frame.
                        AdvanceLogoSequenceFrame();
                    }
                    catch (Exception ex)
                    {
                        // A render error is logged and the loop keeps running. Pacing below still
                        // applies, so a failing frame does not spin the CPU.
                        Console.WriteLine("[UnifiedLoop] Render Error: " + ex.Message);
                    }

                    // High-precision frame pacing
                    nextFrameTick += (long)ticksPerFrame;
                    while (Stopwatch.GetTimestamp() < nextFrameTick)
                    {
                        long ticksRemaining = nextFrameTick - Stopwatch.GetTimestamp();
                        // Frequency / 1000 * 2 is the number of ticks in 2 ms. With more than that
                        // remaining, the loop sleeps via Task.Delay; closer to the deadline, it
                        // only yields the thread.
                        if (ticksRemaining > Stopwatch.Frequency / 1000 * 2) // > 2ms
                        {
                            await Task.Delay(1);
                        }
                        else if (ticksRemaining > 0)
                        {
                            Thread.Yield(); // Spin-lock for microsecond precision
                        }
                    }
                }
            }
            finally
            {
                // Cleanup order is the crawl loop, the native sender, the managed sender, and then
                // the output contexts. A failure here is logged and not rethrown.
                try
                {
                    StopCrawlLoop();
                    if (nativeSendInstance != IntPtr.Zero)
                    {
                        NDIlib.send_destroy(nativeSendInstance);
                        nativeSendInstance = IntPtr.Zero;
                    }

                    if (sendInstance != null)
                    {
                        sendInstance.Dispose();
                        sendInstance = null;
                    }

                    DestroyOutputContexts();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[UnifiedLoop] Cleanup Exception: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The preview bitmap is built over the VideoFrame's own buffer pointer, so drawing with
        /// _previewGraphics writes straight into that frame's memory. The frame must outlive the
        /// bitmap.
        /// </summary>
        private void EnsurePreviewBuffers()
        {
            if (_previewFrame == null)
            {
                _previewFrame = new NewTek.NDI.VideoFrame(xres, yres, 16.0f / 9f, frame_rate_N, frame_rate_D, NewTek.NDIlib.frame_format_type_e.frame_format_type_progressive);
                _previewBmp = new Bitmap(_previewFrame.Width, _previewFrame.Height, _previewFrame.Stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, _previewFrame.BufferPtr);
                _previewGraphics = Graphics.FromImage(_previewBmp);
                _previewGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                _previewGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
        }

        /// <summary>
        /// An ordinary bitmap, recreated if either the bitmap or its Graphics is missing.
        /// </summary>
        private void EnsureVerticalPreviewBuffers()
        {
            if (_verticalPreviewBmp != null && _verticalPreviewGraphics != null)
                return;

            _verticalPreviewBmp = new Bitmap(1080, 1920, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            _verticalPreviewGraphics = Graphics.FromImage(_verticalPreviewBmp);
            _verticalPreviewGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            _verticalPreviewGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }

        /// <summary>
        /// The staging bitmap owns its memory. The program bitmap, like the preview, wraps the
        /// program VideoFrame's buffer.
        /// </summary>
        private void EnsureProgramBuffers()
        {
            if (_stagingBmp == null)
            {
                _stagingBmp = new Bitmap(xres, yres, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                _stagingGraphics = Graphics.FromImage(_stagingBmp);
                _stagingGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                _stagingGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }

            if (_programFrame == null)
            {
                _programFrame = new NewTek.NDI.VideoFrame(xres, yres, 16.0f / 9f, frame_rate_N, frame_rate_D, NewTek.NDIlib.frame_format_type_e.frame_format_type_progressive);
                _programBmp = new Bitmap(_programFrame.Width, _programFrame.Height, _programFrame.Stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, _programFrame.BufferPtr);
                _programGraphics = Graphics.FromImage(_programBmp);
                _programGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                _programGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
        }

        /// <summary>
        /// Does nothing without a sender handle. Otherwise it locks the bitmap read-only as
        /// premultiplied 32-bit pixels and sends a descriptor that points at Scan0 with the real
        /// stride. The bits are unlocked after the synchronous send returns, even if it throws.
        /// </summary>
        private void SendVideoFrameBGRA(Bitmap bmp, IntPtr senderHandle)
        {
            if (senderHandle == IntPtr.Zero) return;

            int w = bmp.Width;
            int h = bmp.Height;
            var data = bmp.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            try
            {
                // A timecode of long.MaxValue is the NDI value that asks the SDK to synthesize the
                // timecode itself. The aspect ratio comes from the bitmap, so 1080x1920 gives
                // 0.5625.
                var videoFrame = new NDIlib.video_frame_v2_t
                {
                    xres = w,
                    yres = h,
                    FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                    frame_rate_N = frame_rate_N,
                    frame_rate_D = frame_rate_D,
                    picture_aspect_ratio = (float)w / h,
                    frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                    timecode = long.MaxValue,
                    p_data = data.Scan0,
                    line_stride_in_bytes = data.Stride,
                    p_metadata = IntPtr.Zero
                };
                NDIlib.send_send_video_v2(senderHandle, ref videoFrame);
            }
            finally
            {
                bmp.UnlockBits(data);
            }
        }

        /// <summary>
        /// Returns FontColorDesc for a null or empty list. Otherwise it joins each segment's HTML
        /// colour with "|", so a known red segment followed by a custom blue gives "Red|#0080FF".
        /// </summary>
        private string BuildDescriptionColorSignature(List<RichTextSegment> segments)
        {
            if (segments == null || segments.Count == 0)
                return FontColors.FontColorDesc;

            return string.Join("|", segments.Select(segment => ColorTranslator.ToHtml(segment.Color)));
        }
    }
}
