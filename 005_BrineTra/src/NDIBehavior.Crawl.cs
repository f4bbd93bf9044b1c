/*
 * Renders the scrolling crawl band and puts together each overlay frame for NDI output.
 * RebuildCrawlBitmap measures CrawlItems and bakes them, with separators, into one transparent
 * strip, which it stores under _crawlLock as a preview copy and a program copy.
 * DrawSCCrawlInternal and DrawSeparateCrawlInternal then tile that strip across the crawl
 * rectangle and move a per-output offset each frame. An offset of NaN means "start at the right
 * edge"; RefreshCrawlSeparator and RefreshCrawlAppearance reset the offsets and rebuild the strip.
 * RenderFrame draws only for preview or when a receiver is connected, and then, under
 * graphicsLock, layers the item stack, top crawls, bugs, the lower third, the crawl, the clock and
 * the QR code in a fixed order that decides what sits on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewTek;
using NewTek.NDI;
using ZXing;
using ZXing.Common;

namespace BrineTra
{
    // =====================================================================================
    //  NDIBehavior.cs – everything that runs once the sender is alive
    // =====================================================================================
    public partial class NDIBehavior
    {
        // Returns non-transparent bitmap bounds to keep animated overlays aligned to their panels.
        private static Rectangle GetVisibleBitmapBounds(Bitmap bitmap)
        {
            // A null bitmap gives Rectangle.Empty, so callers can test IsEmpty rather than catch
            // an exception.
            if (bitmap == null)
            {
                return Rectangle.Empty;
            }

            // The minimums start at the far edges and the maximums at -1, so the first opaque
            // pixel sets all four bounds. GetPixel is called once per pixel, so the cost grows
            // with width times height.
            int left = bitmap.Width;
            int top = bitmap.Height;
            int right = -1;
            int bottom = -1;

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    // Only fully transparent pixels are skipped, so a pixel with any partial alpha
                    // counts as visible.
                    if (bitmap.GetPixel(x, y).A == 0)
                    {
                        continue;
                    }

                    if (x < left) left = x;
                    if (y < top) top = y;
                    if (x > right) right = x;
                    if (y > bottom) bottom = y;
                }
            }

            // If no pixel was visible, right is still -1 and below left, and the whole bitmap is
            // returned instead of an empty rectangle.
            if (right < left || bottom < top)
            {
                return new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            }

            // FromLTRB treats right and bottom as exclusive, hence the +1. For example, a single
            // opaque pixel at (3,5) gives Rectangle(3,5,1,1).
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        /// <summary>
        /// Takes the first number-like run in the text and parses it with the invariant culture.
        /// Currency signs and trailing words are ignored.
        /// </summary>
        private static bool TryParsePriceValue(string text, out decimal value)
        {
            value = 0m;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // Example: "$1,234.50 each" matches "1,234.50", the commas are removed, and 1234.50 is
            // parsed. A leading minus is kept, so "-5" gives -5.
            Match match = Regex.Match(text, @"-?\d[\d,]*(?:\.\d+)?");
            if (!match.Success)
            {
                return false;
            }

            return decimal.TryParse(
                match.Value.Replace(",", ""),
                NumberStyles.Number,
                CultureInfo.InvariantCulture,
                out value);
        }

        /// <summary>
        /// Clears both separator image caches and the init flag so the separator is loaded again on
        /// next use. It also resets the scroll so the crawl restarts from the right edge, then
        /// rebakes the strip. RebuildCrawlBitmap takes _crawlLock again, which works because a C#
        /// lock can be re-entered by the thread that holds it.
        /// </summary>
        public void RefreshCrawlSeparator()
        {
            lock (_crawlLock)
            {
                _crawlSepImage = null;
                _sepImage = null;
                _crawlInitDone = false;
                ResetCrawlOffsets();
                RebuildCrawlBitmap();
            }
        }

        /// <summary>
        /// Does the same as RefreshCrawlSeparator and also disposes the cached crawl font, so
        /// EnsureCrawlAssets fetches it again at the current CrawlFontSize.
        /// </summary>
        public void RefreshCrawlAppearance()
        {
            lock (_crawlLock)
            {
                _crawlFont?.Dispose();
                _crawlFont = null;
                _crawlSepImage = null;
                _sepImage = null;
                _crawlInitDone = false;
                ResetCrawlOffsets();
                RebuildCrawlBitmap();
            }
        }

        /// <summary>
        /// NaN is the "not started" marker. The draw methods turn a NaN offset into the crawl
        /// rectangle's width, so text enters from the right. A NaN last-seconds value makes the
        /// next preview delta zero, so the first frame after a reset does not jump.
        /// </summary>
        private void ResetCrawlOffsets()
        {
            _crawlPreviewOffsetPx = double.NaN;
            _crawlProgramOffsetPx = double.NaN;
            _crawlPreviewLastSeconds = double.NaN;

            // Keep the old render-path fields aligned for any compatibility paths
            // that still reference the previous fixed-frame crawl scroller.
            _crawl16x9.OffsetPx = double.NaN;
            _crawl4x3.OffsetPx = double.NaN;
        }

        /// <summary>
        /// The literal "---" in the separator path label selects a text separator instead of an
        /// image. The label text is trimmed and compared ordinally, and a missing label gives
        /// false.
        /// </summary>
        private bool UseDefaultTextSeparator()
        {
            return string.Equals(MDP?.labelCRSepPath?.Text?.Trim(), "---", StringComparison.Ordinal);
        }

        /// <summary>
        /// Makes two passes over CrawlItems. The first measures on a 1x1 scratch bitmap to size the
        /// strip; the second draws the text and separators into the strip. Both passes must advance
        /// x by the same amounts, or the drawn content and the strip width no longer agree.
        /// </summary>
        private void RebuildCrawlBitmap()
        {
            try
            {
                // With no items it returns early and leaves the previously baked strips in place.
                if (CrawlItems == null || CrawlItems.Count == 0) return;

                // 1) Fast measurement using a tiny bitmap instead of Screen.Graphics
                float w = 0f;
                // The 35 px default line height is used only when GetFontBySize returns nothing.
                float fh = 35f;
                int sh;
                using (Bitmap dummy1 = new Bitmap(1, 1))
                {
                    using (Graphics tmp = Graphics.FromImage(dummy1))
                    {
                        Font uf = GetFontBySize(CrawlFontSize);
                        if (uf != null)
                        {
                            fh = tmp.MeasureString("W", uf).Height;
                        }
                        else
                        {
                            // Fallback font used only for measuring in this pass; the drawing pass
                            // calls GetFontBySize again.
                            uf = new Font("Arial", 35f);
                        }

                        foreach (var txt in CrawlItems)
                        {
                            var sz = tmp.MeasureString(txt.Trim(), uf);
                            // Each item advances by four fifths of its measured width, which
                            // tightens MeasureString's padding. For example, 200 px measured gives
                            // a 160 px advance.
                            w += sz.Width - sz.Width / 5f;
                            // A "---" separator adds its measured width. Otherwise a fixed 35 px
                            // slot is reserved to match the 35x35 image drawn in the second pass.
                            if (UseDefaultTextSeparator())
                            {
                                SizeF sepSz = tmp.MeasureString("---", uf);
                                w += sepSz.Width;
                            }
                            else
                            {
                                w += 35f;
                            }
                        }
                    }
                }
                // The width is truncated to an int. A zero width makes the Bitmap constructor
                // throw, and the catch below logs it and keeps the previous strips.
                int stripW = (int)w;
                // Strip height is the measured line height plus 5 px.
                sh = (int)fh + 5;

                // 2) Bake BOTH Preview and Program strips — switching frames never flips them
                Bitmap built = new Bitmap(stripW, sh, PixelFormat.Format32bppPArgb);
                using (Graphics g = Graphics.FromImage(built))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.Clear(Color.Transparent);

                    float x = 0f;
                    // Text is centred vertically and then pushed 10 px down. For example, fh 40
                    // and sh 45 give y = 2.5 + 10 = 12.5.
                    float y = (sh - fh) / 2f + 10f;
                    // The fill brush takes its colour from the outline pen, and black is used when
                    // no crawl outline pen is configured.
                    using (Pen cPen = FontColors.GetOutlinePenForCrawl() ?? new Pen(Color.Black))
                    using (SolidBrush cBr = new SolidBrush(cPen.Color))
                    {
                        // An image separator is used only when the label is not "---"; otherwise
                        // sep stays null and the text branch below runs.
                        Image sep = UseDefaultTextSeparator() ? null : GetCachedImage(MDP.labelCRSepPath.Text);
                        Font uf = GetFontBySize(CrawlFontSize);
                        for (int i = 0; i < CrawlItems.Count; i++)
                        {
                            string txt = CrawlItems[i].Trim();
                            var sz = g.MeasureString(txt, uf);
                            DrawPrettyText(g, txt, CrawlFontSize, fontFamily,
                                new PointF(x, y), textFormatL, cBr, cPen);
                            x += sz.Width - sz.Width / 5f;
                            if (sep != null)
                            {
                                // The separator image is drawn as a 35x35 box centred in the strip
                                // height.
                                float sy = (sh - 35) / 2f;
                                g.DrawImage(sep, x, sy, 35f, 35f);
                                x += 35f;
                            }
                            else if (UseDefaultTextSeparator())
                            {
                                SizeF sepSz = g.MeasureString("---", uf);
                                DrawPrettyText(g, "---", CrawlFontSize, fontFamily,
                                    new PointF(x, y), textFormatL, cBr, cPen);
                                x += sepSz.Width;
                            }
                        }
                    }
                }

                // The new strips are swapped in under _crawlLock, so the draw methods, which also
                // lock, never tile a disposed bitmap. Program gets its own clone so the two
                // outputs hold separate bitmaps, and the old ones are disposed only after the
                // swap.
                lock (_crawlLock)
                {
                    Bitmap oldPreview = _cachedStripPreview;
                    Bitmap oldProgram = _cachedStripProgram;
                    _cachedStripPreview = built;
                    _cachedStripProgram = (Bitmap)built.Clone();
                    if (oldPreview != null) oldPreview.Dispose();
                    if (oldProgram != null) oldProgram.Dispose();
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and the previously cached strips stay in use.
                Console.WriteLine("RebuildCrawlBitmap Error: " + ex.Message);
            }
        }

        // =====================================================================================
        //  RENDERING WORKFLOW  (one frame)
        // =====================================================================================
        public void DrawSCCrawl(Graphics graphics)
        {
            // Draws the crawl as preview and advances its scroll.
            DrawSCCrawlInternal(graphics, true, true);
        }

        /// <summary>
        /// Draws the sliced background, clips to the crawl rectangle, then tiles the baked strip
        /// from the offset for the chosen output. Preview and program keep separate offsets and
        /// separate strip copies. With advanceScroll false, the current position is drawn again and
        /// nothing is stored.
        /// </summary>
        public void DrawSCCrawlInternal(Graphics graphics, bool isPreview, bool advanceScroll = true)
        {
            try
            {
                if (graphics == null)
                {
                    throw new ArgumentNullException(nameof(graphics));
                }
                // Nothing is drawn without a background image or crawl items.
                Image bgToDraw = CRImage;
                if (bgToDraw == null) return;
                if (CrawlItems == null || !CrawlItems.Any()) return;

                // === use activeCrawlRect so 16:9 vs 4:3 matches the active sender ===
                Rectangle activeRect = CalculateCrawlRect(graphics);
                if (activeRect.IsEmpty) return;
                // The computed rectangle is also stored in crawlRect and _sharedCrawlRect for
                // other members that read them.
                crawlRect = activeRect;
                _sharedCrawlRect = activeRect;

                // For program crawl, paint from the latest thread-safe background snapshot
                // so UpdateCrBitmapSize never disposes the image mid-paint.
                Image bgForDraw = bgToDraw;
                // On the program path, the background snapshot is cloned from _crImage only once,
                // while none exists, and is reused afterwards. If the clone fails, the current
                // CRImage is drawn instead. Drawing stays inside _crawlLock.
                if (!isPreview)
                {
                    lock (_crawlLock)
                    {
                        if (_cachedBgProgram == null && _crImage != null)
                        {
                            try { _cachedBgProgram = (Image)_crImage.Clone(); } catch { }
                        }
                        if (_cachedBgProgram != null) bgForDraw = _cachedBgProgram;
                        if (bgForDraw != null)
                        {
                            try { DrawSlicedBackground(graphics, bgForDraw, crawlRect, CrawlBackgroundPinTop); } catch { }
                        }
                    }
                }
                else if (bgForDraw != null)
                {
                    try { DrawSlicedBackground(graphics, bgForDraw, crawlRect, CrawlBackgroundPinTop); } catch { }
                }

                // === Clip to YOUR exact crawlrect (ignore status map) ===
                var state = graphics.Save();
                graphics.SetClip(crawlRect);
                try
                {
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                }
                catch { }

                // 3) Resolve the per-output scroll position.
                double localOffsetPx = isPreview ? _crawlPreviewOffsetPx : _crawlProgramOffsetPx;
                // An unset offset puts the strip's left edge at the right side of the rectangle.
                if (double.IsNaN(localOffsetPx))
                {
                    localOffsetPx = crawlRect.Width;
                }

                if (advanceScroll)
                {
                    // Preview moves by measured wall-clock time times speed, so its speed does not
                    // depend on how often it is painted. Program moves a fixed amount per frame
                    // from the advertised rate. For example, 120 px/s at 30000/1001 gives about
                    // 4.0 px per frame.
                    double deltaPx = isPreview
                        ? _crawlSpeedPxPerSec * GetPreviewCrawlDeltaSeconds()
                        : GetCrawlPixelsPerFrame();
                    localOffsetPx -= deltaPx;
                }

                // x is the left edge of the first tile in graphics coordinates.
                float x = crawlRect.X + (float)localOffsetPx;

                // Pick preview vs program strip by mode
                lock (_crawlLock)
                {
                    Bitmap stripCache = isPreview ? _cachedStripPreview : _cachedStripProgram;
                    if (stripCache != null)
                    {
                        float yy = crawlRect.Y + (crawlRect.Height - stripCache.Height) / 2f;
                        int cacheW = stripCache.Width;
                        // Once the first tile is fully left of the rectangle, the offset moves
                        // right by one strip width. This happens at most once per call. For
                        // example, X=0, cacheW=1000 and offset -1003 give -3 + 1000 < 0 false...
                        // offset -1003 gives x+1000 = -3, so the offset becomes -3.
                        if (x + cacheW < crawlRect.X)
                        {
                            localOffsetPx += cacheW;
                            x = crawlRect.X + (float)localOffsetPx;
                        }
                        // The offset is stored only when advancing, so a redraw without advancing
                        // shows the same position again.
                        if (advanceScroll)
                        {
                            if (isPreview) _crawlPreviewOffsetPx = localOffsetPx;
                            else _crawlProgramOffsetPx = localOffsetPx;
                        }

                        // Repeat the mode-correct bake
                        float xi = x;
                        if (cacheW > 0)
                        {
                            // Copies of the strip are laid end to end until the right edge. Copies
                            // ending left of the rectangle are skipped, and the cacheW > 0 check
                            // keeps this loop from running forever.
                            while (xi < crawlRect.Right)
                            {
                                if (xi + cacheW > crawlRect.X)
                                {
                                    graphics.DrawImage(stripCache, xi, yy);
                                }
                                xi += cacheW;
                            }
                        }
                    }
                }
                // Restores the clip and hints saved before drawing.
                graphics.Restore(state);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Draws the crawl into a separate output's frame, using that context's own offset and
        /// cached background but the shared program strip. It returns true only when the strip was
        /// tiled, and false for a missing frame, background, items, rectangle or strip.
        /// </summary>
        private bool DrawSeparateCrawlInternal(SeparateCrawlContext context)
        {
            GraphicsState state = null;
            try
            {
                if (context?.FrameGraphics == null)
                {
                    return false;
                }

                // The background is cloned into the context once and reused on later frames; a
                // failed clone means the method returns false.
                if (context.BackgroundImage == null && CRImage != null)
                {
                    try
                    {
                        context.BackgroundImage = (Image)CRImage.Clone();
                    }
                    catch { }
                }
                if (context.BackgroundImage == null)
                {
                    return false;
                }
                if (CrawlItems == null || !CrawlItems.Any())
                {
                    return false;
                }

                Graphics g = context.FrameGraphics;
                // The context decides whether the rectangle is computed inside the safe area.
                Rectangle activeRect = CalculateCrawlRect(g, context.UseSafeArea);
                if (activeRect.IsEmpty)
                {
                    return false;
                }

                DrawSlicedBackground(g, context.BackgroundImage, activeRect, CrawlBackgroundPinTop);

                state = g.Save();
                g.SetClip(activeRect);
                try
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                }
                catch { }

                // The offset lives in the context, so each separate output scrolls on its own; NaN
                // starts it at the right edge.
                double localOffsetPx = context.OffsetPx;
                if (double.IsNaN(localOffsetPx))
                {
                    localOffsetPx = activeRect.Width;
                }

                // This path always advances by the per-frame amount taken from the advertised
                // frame rate.
                localOffsetPx -= GetCrawlPixelsPerFrame();
                float x = activeRect.X + (float)localOffsetPx;

                lock (_crawlLock)
                {
                    // The early return here happens after Save; the finally block still restores
                    // the graphics state because state is not yet null.
                    Bitmap built = _cachedStripProgram;
                    if (built == null || built.Width <= 0)
                    {
                        return false;
                    }

                    if (built != null)
                    {
                        float yy = activeRect.Y + (activeRect.Height - built.Height) / 2f;
                        int cacheW = built.Width;
                        // This is the same single-width wrap as the main crawl. For example, X=0,
                        // cacheW=800 and offset -802 become -2.
                        if (x + cacheW < activeRect.X)
                        {
                            localOffsetPx += cacheW;
                            x = activeRect.X + (float)localOffsetPx;
                        }

                        // The new offset is written back on every successful call.
                        context.OffsetPx = localOffsetPx;
                        float xi = x;
                        if (cacheW > 0)
                        {
                            while (xi < activeRect.Right)
                            {
                                if (xi + cacheW > activeRect.X)
                                {
                                    g.DrawImage(built, xi, yy);
                                }
                                xi += cacheW;
                            }
                        }
                    }
                }
                // state is cleared after Restore so the finally block does not restore a second
                // time. The finally only acts when an exception or early return left state set.
                g.Restore(state);
                state = null;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine((context?.SourceName ?? "Crawl") + " Error: " + ex.Message);
                return false;
            }
            finally
            {
                if (state != null && context?.FrameGraphics != null)
                {
                    try { context.FrameGraphics.Restore(state); } catch { }
                }
            }
        }




        // cache & helpers for crawl
        private void EnsureCrawlInfoInit(Graphics g)
        {
            // Measures the segments once. _crawlInitDone is cleared by RefreshCrawlSeparator and
            // RefreshCrawlAppearance to force a new measurement.
            if (_crawlInitDone) return;

            // attempt to load separator image (tests may not have SA set; ignore failures)
            try
            {
                // The separator image is loaded only when a path is given, the file exists, and
                // the text separator is not selected. Errors are swallowed.
                if (!UseDefaultTextSeparator() && _crawlSepImage == null)
                {
                    var preferred = (MDP?.labelCRSepPath?.Text);
                    if (preferred != null && File.Exists(preferred)) _crawlSepImage = GetCachedImage(preferred);
                }
            }
            catch { }

            // measure segments once (fonts/sizes fixed in your class)
            _crawlSegments.Clear();
            // The segment list and total width are rebuilt from scratch on each initialisation.
            _crawlTotalWidth = 0;
            if (CrawlItems != null && CrawlItems.Any())
            {
                // Measurement uses a fixed 25 pt font of the crawl font family, and the font is
                // disposed after measuring.
                using (Font font = new Font(fontFamily.Name, 25))
                {
                    foreach (var segraw in CrawlItems)
                    {
                        string seg = (segraw ?? "").Trim();
                        // Blank or null items are skipped and add no width.
                        if (seg.Length == 0) continue;
                        SizeF sz = g.MeasureString(seg, font);
                        // Integer form of the four-fifths advance. For example, 203.2 px rounds up
                        // to 204, and 204 - 204/5 = 204 - 40 = 164.
                        int w = (int)Math.Ceiling(sz.Width) - (int)Math.Ceiling(sz.Width) / 5; // preserve your spacing logic
                        _crawlSegments.Add((seg, w));
                        _crawlTotalWidth += w;
                        // add separator width if available
                        if (_crawlSepImage != null) _crawlTotalWidth += 35; // you scale separator to 35px
                        else if (UseDefaultTextSeparator())
                        {
                            // The text separator width is rounded up to whole pixels before it is
                            // added to the total.
                            SizeF sepSz = g.MeasureString("---", font);
                            _crawlTotalWidth += (int)Math.Ceiling(sepSz.Width);
                        }
                    }
                }
            }

            // The total is clamped to at least 1, so callers that wrap or divide by it never see
            // zero.
            if (_crawlTotalWidth <= 0) _crawlTotalWidth = 1;
            _crawlInitDone = true;
        }

        /// <summary>
        /// The advertised rate is frame_rate_N over frame_rate_D, with 30 fps used when the
        /// denominator is zero. For example, 60000/1001 gives about 59.94.
        /// </summary>
        private static double GetAdvertisedFrameRate()
        {
            return frame_rate_D != 0 ? (double)frame_rate_N / frame_rate_D : 30.0;
        }

        /// <summary>
        /// Pixels per frame equal speed divided by frame rate. For example, 90 px/s at 30 fps moves
        /// 3 px per frame.
        /// </summary>
        private double GetCrawlPixelsPerFrame()
        {
            return _crawlSpeedPxPerSec / GetAdvertisedFrameRate();
        }

        /// <summary>
        /// The first call after a reset only records the time and returns 0. Later calls return the
        /// time since the previous call, with a negative delta returning 0 and the result capped at
        /// MaxDeltaSeconds so a stall does not jump the crawl. For example, 1.00 s then 1.05 s
        /// returns 0.05.
        /// </summary>
        private double GetPreviewCrawlDeltaSeconds()
        {
            double now = _crawlClock.Elapsed.TotalSeconds;
            if (double.IsNaN(_crawlPreviewLastSeconds))
            {
                _crawlPreviewLastSeconds = now;
                return 0.0;
            }

            double delta = now - _crawlPreviewLastSeconds;
            _crawlPreviewLastSeconds = now;
            if (delta < 0.0)
            {
                return 0.0;
            }
            return Math.Min(delta, MaxDeltaSeconds);
        }

        private void EnsureCrawlAssets()
        {
            // load separator image lazily (graceful if path invalid)
            if (_crawlFont == null) _crawlFont = GetFontBySize(CrawlFontSize);
            // With the text separator selected, any loaded separator image is dropped and no load
            // is attempted.
            if (UseDefaultTextSeparator()) { _sepImage = null; return; }
            if (_sepImage == null)
            {
                try
                {
                    // Loaded straight from the label's path; if the load fails, _sepImage stays
                    // null and another load is tried on the next call.
                    _sepImage = Image.FromFile(MDP.labelCRSepPath.Text);
                }
                catch
                {
                    _sepImage = null;
                }
            }
        }

        /// <summary>
        /// Draws a crawl band laid out for a fixed 1920x1080 canvas, 170 px above the bottom edge.
        /// It scrolls by moving the float _crawlTextPosition 2 px per call, independent of frame
        /// rate.
        /// </summary>
        public void DrawSCCrawlInfo(Graphics g)
        {
            // Nothing is drawn without graphics, a background image or crawl items.
            if (g == null || CRImage == null || CrawlItems == null || !CrawlItems.Any()) return;

            EnsureCrawlAssets();

            // replicate 1920x1080 category, baseH=170 (overlay framing)
            int canvasW = 1920;
            int canvasH = 1080;

            // measure text height to position the crawl band similar to original
            SizeF szMeasure = g.MeasureString("Sample", _crawlFont);
            int textH = (int)szMeasure.Height;
            // The band height is one text line. For example, a line height of 37 gives y = 1080 -
            // 170 - 37 = 873.
            int y = canvasH - 170 - textH;
            crawlRect = new Rectangle(0, y, canvasW, textH);

            // paint background + clip
            DrawSlicedBackground(g, CRImage, crawlRect, CrawlBackgroundPinTop);
            var oldClip = g.Clip;
            g.SetClip(crawlRect);

            // draw moving crawl (keep existing behavior)
            float drawX = crawlRect.X + _crawlTextPosition; // _crawlTextPosition is a float member
            // Text is centred on a 30 px strip height inside the band.
            float stripY = crawlRect.Y + (crawlRect.Height - 30) / 2f; // keep original 30px strip height visuals

            using (Pen outlinePen = (FontColors.GetOutlinePenForCrawl() ?? new Pen(Color.Black)))
            using (SolidBrush crawlBrush = new SolidBrush(outlinePen.Color))
            {
                for (int i = 0; i < CrawlItems.Count; i++)
                {
                    string text = CrawlItems[i].Trim();
                    SizeF sz = g.MeasureString(text, _crawlFont);
                    DrawPrettyText(g, text, 25f, fontFamily, new PointF(drawX, stripY), textFormatL, crawlBrush, outlinePen);

                    drawX += sz.Width - sz.Width / 5f;

                    // Here separators go only between items, not after the last one, unlike the
                    // baked strip, which adds one after every item.
                    if (i < CrawlItems.Count - 1 && _sepImage != null)
                    {
                        float sepY = crawlRect.Y + (crawlRect.Height - 35) / 2f;
                        g.DrawImage(_sepImage, drawX, sepY, 35, 35);
                        drawX += 35;
                    }
                    else if (i < CrawlItems.Count - 1 && UseDefaultTextSeparator())
                    {
                        SizeF sepSz = g.MeasureString("---", _crawlFont);
                        DrawPrettyText(g, "---", 25f, fontFamily, new PointF(drawX, stripY), textFormatL, crawlBrush, outlinePen);
                        drawX += sepSz.Width;
                    }
                }
            }

            // The caller's clip is put back before the scroll position changes.
            g.Clip = oldClip;

            // advance position (keep original speed).
            _crawlTextPosition -= 2.0f;

            // when the crawl has scrolled off the left edge, reset to right edge
            if (drawX < crawlRect.X)
            {
                _crawlTextPosition = (float)crawlRect.Width;
            }
        }



        // ---------- Cache helpers ----------
        private void EnsureStaticBuffers()
        {
            // The cache is rebuilt when it is missing or not exactly 1920x1080. The old bitmap and
            // graphics are disposed first, and the layer is marked dirty so it gets repainted.
            if (_staticCacheBmp == null || _staticCacheBmp.Width != 1920 || _staticCacheBmp.Height != 1080)
            {
                _staticCacheBmp?.Dispose();
                _staticCacheGraphics?.Dispose();
                _staticCacheBmp = new Bitmap(1920, 1080, PixelFormat.Format32bppPArgb);
                _staticCacheGraphics = Graphics.FromImage(_staticCacheBmp);

                _staticCacheGraphics.CompositingMode = CompositingMode.SourceOver;
                _staticCacheGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                _staticLayerDirty = true;
            }
        }
        /// <summary>
        /// Repaints the non-animated layers into the cached bitmap in back-to-front order:
        /// lower-left bug, lower third, upper bug. Animated bug assets are left out because
        /// RenderFrame draws them live each frame.
        /// </summary>
        private void UpdateStaticLayer()
        {
            if (_staticCacheGraphics == null) return;

            _staticCacheGraphics.Clear(Color.Transparent);

            // 1) Lower-left bug (behind L3)
            int DESIGN_W = 1920;
            // The static lower-left bug is cached only when it is shown and the alternate item
            // layout is off.
            if ((showSA && !showItemDetailsAlt) && !IsAnimatedBugAssetPath(BugStaticPath))
                DrawLowerLeftBug(_staticCacheGraphics, webRect, DESIGN_W, BugStaticPath);

            // 2) Static lower-third (in front of the bug).
            try { DrawLowerThird(_staticCacheGraphics); } catch { }

            // 3) Upper bug — draw after L3
            if (showUB && !IsAnimatedBugAssetPath(UpperBugPath))
                DrawUpperBugRight(_staticCacheGraphics, webRect, DESIGN_W, UpperBugPath);
        }



        // ---------------------------------------------------------
        //  Rendering main frame
        // ---------------------------------------------------------
        /// <summary>
        /// Renders a single overlay frame respecting clock location settings.
        /// </summary>
        public void RenderFrame(Graphics graphics, Sender sendInstance,
                                VideoFrame videoFrame, bool isPreview = false,
                                IntPtr nativeSenderHandle = default,
                                bool advanceCrawl = true)
        {
            // The crawl layout is updated before the connection check, so it runs even on frames
            // that are then skipped.
            UpdateCrawlLayout(graphics);

            // ============================= NDI connection guard =============================
            bool shouldRender = false;

            // The checks run in this order: preview always renders; otherwise the managed Sender,
            // then the handle passed in, then this instance's own handle are asked for
            // connections. With none available, shouldRender stays false.
            if (isPreview)
            {
                shouldRender = true; // Always render preview
            }
            else if (sendInstance != null)
            {
                shouldRender = sendInstance.GetConnections(0) > 0;
            }
            else if (nativeSenderHandle != IntPtr.Zero)
            {
                shouldRender = NDIlib.send_get_no_connections(nativeSenderHandle, 0) > 0;
            }
            else if (nativeSendInstance != IntPtr.Zero)
            {
                shouldRender = NDIlib.send_get_no_connections(nativeSendInstance, 0) > 0;
            }

            // Sleeping 25 ms slows the calling loop while nobody receives the program output.
            if (!shouldRender)
            {
                // Skip rendering to save CPU when no one is watching the main program (only when not previewing)
                Thread.Sleep(25);
                return;
            }
            // ===================================================================================================

            int DESIGN_W = 1920;
            // The whole frame is drawn while holding graphicsLock.
            lock (graphicsLock)
            {
                try
                {
                    int yOffset = 50;
                    int endY = -1;
                    _lastPreviewItemStackRect = Rectangle.Empty;

                    Rectangle fcL3BackgroundRect = Rectangle.Empty;

                    bool fcCrawlPromotedAboveL3 = false;
                    bool shouldDrawItemSimpleLowerBackground = false;

                    // Per-frame "advanced" flags are reset so each slide animation moves at most
                    // one step per frame, however many times its helpers are called.
                    _topCrawlSlideAdvancedThisFrame = false;
                    _topItemSlideAdvancedThisFrame = false;
                    _topItemStackRevealOffset = 0;
                    _bottomMessageSlideAdvancedThisFrame = false;
                    // The item stack is drawn for preview, or for program when program details are
                    // on.
                    if (isPreview || showProgramDetails)
                    {
                        if (showItemDetails)
                        {
                            // endY marks the top of the stack, used for the preview border below.
                            endY = 50 + safeYOffset;

                            // --- Top item/clock stack (order based on clock position) ---
                            if (topItem || ShouldDrawTopItemSlideOut())
                            {
                                int newYOffset = DrawTopItem(graphics, yOffset);
                                // A zero result means nothing was drawn and yOffset is kept;
                                // otherwise the top item's reveal offset is added.
                                if (newYOffset != 0) yOffset = newYOffset + _topItemStackRevealOffset;
                            }

                            if (CurrentClockLocation == ClockLocation.TopStack && showClockDetails)
                            {
                                int nextY = DrawTopClock(graphics, yOffset);
                                if (nextY != 0) yOffset = nextY;
                            }

                            int detailsStartY = yOffset;
                            DrawTopItemIdleLip(graphics, detailsStartY);

                            // Only the first tuple element, the next y position, is used.
                            var itemResult = DrawSingleItem(graphics, GetItemNum, GetDesc, GetDescSegments, GetPriceH, GetPrice, yOffset);
                            yOffset = itemResult.Item1;

                            if (showSPDetails) yOffset = DrawSPDetails(graphics, yOffset);
                            if (increment1Details) yOffset = DrawIncrements1(graphics, yOffset);
                            if (increment2Details) yOffset = DrawIncrements2(graphics, yOffset);
                            if (bmDetails || ShouldDrawBottomMessageSlideOut())
                            {
                                // The bottom message is clipped to the area below the current
                                // yOffset, so a sliding message cannot paint over the blocks above
                                // it. The previous clip is restored after it is measured.
                                var messageVisibleRegion = graphics.Clip;
                                var messageVisibleRect = new Rectangle(
                                    0,
                                    yOffset,
                                    (int)graphics.VisibleClipBounds.Width,
                                    (int)(graphics.VisibleClipBounds.Height - yOffset));
                                graphics.SetClip(messageVisibleRect, CombineMode.Intersect);
                                DrawBottomMessage(graphics, yOffset);
                                int messageDrawHeight = GetBottomMessageDrawHeight(graphics);
                                yOffset += messageDrawHeight;
                                graphics.Clip = messageVisibleRegion;
                            }
                            // In preview, a border surrounds the drawn stack with 2 px of padding
                            // per side. For example, endY 50 and yOffset 400 give a rectangle at y
                            // 48 with height 354.
                            if (isPreview && yOffset > endY)
                            {
                                int itemStackWidth = Math.Max(GetMainStackWidth(), _lastItemBlockRect.Width);
                                _lastPreviewItemStackRect = new Rectangle(
                                    Math.Max(0, 105 + safeXOffset - 2),
                                    Math.Max(0, endY - 2),
                                    itemStackWidth + 4,
                                    Math.Max(0, yOffset - endY + 4));
                                DrawPreviewItemStackBorder(graphics, _lastPreviewItemStackRect);
                            }
                        }
                        else if (showItemDetailsAlt)
                        {
                            try
                            {
                                // In the alternate layout, the top crawls are drawn here, before
                                // the logo and lower third, and the flag keeps them from being
                                // drawn a second time below.
                                if (showTopCrawl || ShouldDrawTopCrawlSlideOut(false)) { DrawTopElement(graphics, 1f); fcCrawlPromotedAboveL3 = true; }
                                if (showTopCrawlFC || ShouldDrawTopCrawlSlideOut(true)) { DrawFCCrawl(graphics, 1f); fcCrawlPromotedAboveL3 = true; }
                                shouldDrawItemSimpleLowerBackground = true;
                            }
                            catch { }
                        }
                    }

                    // The show logo is drawn next; a failure drawing it is ignored.
                    try { DrawShowLogo(graphics, webRect, DESIGN_W); } catch { }

                    // Without the alternate layout, the top crawls are drawn after the logo.
                    if (!fcCrawlPromotedAboveL3)
                    {
                        if (showTopCrawl || ShouldDrawTopCrawlSlideOut(false)) DrawTopElement(graphics, 1f);
                        if (showTopCrawlFC || ShouldDrawTopCrawlSlideOut(true)) DrawFCCrawl(graphics, 1f);
                    }

                    // 1) Animated lower-left bugs stay live above normal overlays
                    if (showSA && IsAnimatedBugAssetPath(BugStaticPath))
                        DrawLowerLeftBug(graphics, webRect, DESIGN_W, BugStaticPath);

                    // 2) FC item-simple covers the normal DFL/L3 slot, but still draws above the
                    // animated lower-left bug when both are present.
                    if (shouldDrawItemSimpleLowerBackground && showSA && !IsAnimatedBugAssetPath(BugStaticPath))
                        DrawLowerLeftBug(graphics, webRect, DESIGN_W, BugStaticPath);

                    // The rectangle of the simplified lower background is kept so its text can be
                    // placed on it after the lower third.
                    if (shouldDrawItemSimpleLowerBackground)
                    {
                        try
                        {
                            var backgroundResult = DrawItemSimpleLowerBackground(graphics, webRect);
                            fcL3BackgroundRect = backgroundResult.Item1;
                        }
                        catch { }
                    }

                    // 3) L3 (static or cached), then FC text/price on top of its background
                    if (_staticCacheBmp != null) graphics.DrawImage(_staticCacheBmp, 0, 0);
                    else { try { DrawLowerThird(graphics); } catch { } }

                    // The alternate layout's text and price go on top of its background; yOffset
                    // takes the returned position.
                    if (shouldDrawItemSimpleLowerBackground)
                    {
                        try
                        {
                            var drawResult = DrawItemSimpleLowerText(graphics, fcL3BackgroundRect);
                            yOffset = drawResult.Item1;
                        }
                        catch { }
                    }


                    // After L3 (and any FC-in-L3 drawing), before SC crawl
                    if (isPreview || !UseSeparateCrawlOutput)
                        DrawSCCrawlInternal(graphics, isPreview, advanceCrawl);

                    // 5) Lower-right bugs
                    if (isPreview || showLB)
                        DrawLowerRightBug(graphics, showLogoRect, DESIGN_W, LowerRightBugPath);

                    // 6) Animated upper bug last, after lower-third/crawls/right bugs
                    if (showUB && IsAnimatedBugAssetPath(UpperBugPath))
                        DrawUpperBugRight(graphics, webRect, DESIGN_W, UpperBugPath);

                    // The remaining overlays follow: right-side bug A, the timer, and the QR code
                    // last.
                    if (showBA) DrawLogerBugRightA(graphics, webRect, DESIGN_W);

                    if (showClockDetails) DrawTimer(graphics);
                    if (IsQRCodeChecked)
                    {
                        // Clears any clip left by earlier steps so the QR code is never cut off.
                        graphics.ResetClip();   // QR code is independent of DrawSCCrawl/Crawl Role clip
                        DrawQRCode(graphics);
                    }

                    // Any exception in the frame is logged, and whatever was drawn before it stays
                    // on the surface.
                    return;
                }
                catch (Exception ex) { Console.WriteLine("[NDIBehavior] Render Error in Standard path: " + ex.Message); }
            }
        }

        /// <summary>
        /// The border is red while program details are live and green otherwise. It is drawn inset,
        /// so the 5 px line stays inside the rectangle.
        /// </summary>
        private void DrawPreviewItemStackBorder(Graphics graphics, Rectangle borderRect)
        {
            if (graphics == null || borderRect.Width <= 0 || borderRect.Height <= 0)
            {
                return;
            }

            using (Pen borderPen = new Pen(showProgramDetails ? Color.FromArgb(220, 40, 40) : Color.FromArgb(40, 180, 60), 5))
            {
                borderPen.Alignment = PenAlignment.Inset;
                graphics.DrawRectangle(borderPen, borderRect);
            }
        }

        /// <summary>
        /// Starts one band height above the base crawl rectangle. When TopCrawlOverSingleL3 and
        /// SingleL3Combined are set and the lower third's rectangle is known, it instead spans the
        /// lower third's width and sits on top of it, starting right of a visible lower-left bug.
        /// The slide-in offset is applied in every case except an empty input.
        /// </summary>
        private Rectangle CalculateTopCrawlElementRect(Graphics graphics, Rectangle baseCrawlRect)
        {
            if (baseCrawlRect.IsEmpty)
            {
                return Rectangle.Empty;
            }

            Rectangle rect = new Rectangle(
                baseCrawlRect.X,
                baseCrawlRect.Y - baseCrawlRect.Height,
                baseCrawlRect.Width,
                baseCrawlRect.Height);

            Rectangle l3Rect = SingleL3Combined
                ? CalculateSingleL3Rect(graphics, GetLowerThirdStackWidth(), 1030)
                : _lastL3Rect;
            if (!TopCrawlOverSingleL3 || !SingleL3Combined || l3Rect.IsEmpty)
            {
                return ApplyTopCrawlSlideIn(rect);
            }

            // The height is at least 1 px.
            int height = Math.Max(1, rect.Height);
            int left = l3Rect.X;
            int top = l3Rect.Y - height;
            int right = l3Rect.Right;

            // If the white animated bug has been promoted next to the L3, keep the top
            // crawl object's right edge tucked behind that bug so its black background
            // does not sit underneath the bug while a controlled gold accent shows.
            Rectangle lowerLeftBugRect = CalculateLowerLeftBugRect(graphics);
            // When the bug rectangle cannot be computed now, the last one drawn is used.
            if (lowerLeftBugRect.IsEmpty)
            {
                lowerLeftBugRect = _lastLowerLeftBugRect;
            }

            if (!lowerLeftBugRect.IsEmpty && showSA)
            {
                left = lowerLeftBugRect.Right;
                if (!showItemDetailsAlt)
                {
                    // Outside the alternate layout, the band is also raised so its bottom does not
                    // drop below the bug's bottom.
                    top = Math.Min(top, lowerLeftBugRect.Bottom - height);
                }
            }

            // If starting after the bug leaves no width, the band falls back to the full lower
            // third span.
            if (right <= left)
            {
                left = l3Rect.X;
                right = l3Rect.Right;
            }

            // top is clamped at 0 so the band never starts above the frame.
            return ApplyTopCrawlSlideIn(new Rectangle(
                left,
                Math.Max(0, top),
                Math.Max(1, right - left),
                height));
        }

        /// <summary>
        /// The background extends up to 40 px below the text band, but never past the image's own
        /// height and never shorter than the text. For example, text 50 and image 80 give min(80,
        /// 90) = 80.
        /// </summary>
        private Rectangle CalculateTopCrawlBackgroundRect(Rectangle textRect, Image backgroundImage)
        {
            if (textRect.IsEmpty || backgroundImage == null)
            {
                return textRect;
            }

            int bgHeight = Math.Max(textRect.Height, Math.Min(backgroundImage.Height, textRect.Height + 40));
            return new Rectangle(textRect.X, textRect.Y, textRect.Width, bgHeight);
        }

        /// <summary>
        /// Same rule as the top crawl with 20 px of growth. For example, text 60 and image 100 give
        /// min(100, 80) = 80.
        /// </summary>
        private Rectangle CalculateTopItemBackgroundRect(Rectangle textRect, Image backgroundImage)
        {
            if (textRect.IsEmpty || backgroundImage == null)
            {
                return textRect;
            }

            int bgHeight = Math.Max(textRect.Height, Math.Min(backgroundImage.Height, textRect.Height + 20));
            return new Rectangle(textRect.X, textRect.Y, textRect.Width, bgHeight);
        }

        /// <summary>
        /// Same 20 px rule, but anchored to the text bottom so extra height grows upward.
        /// </summary>
        private Rectangle CalculateBottomMessageBackgroundRect(Rectangle textRect, Image backgroundImage)
        {
            if (textRect.IsEmpty || backgroundImage == null)
            {
                return textRect;
            }

            int bgHeight = Math.Max(textRect.Height, Math.Min(backgroundImage.Height, textRect.Height + 20));
            return new Rectangle(
                textRect.X,
                textRect.Bottom - bgHeight,
                textRect.Width,
                bgHeight);
        }

        /// <summary>
        /// Returns the rectangle pushed down by the slide remainder until the slide reaches
        /// TopCrawlSlideFrameCount. Progress is the frame number over 12, eased with a cubic
        /// ease-out, and the travel distance is at least the band height plus 8. For example, frame
        /// 6 gives eased 0.875; with height 50 and travel 58, showing leaves round(0.125 × 58) = 7
        /// px, while hiding offsets 51 px.
        /// </summary>
        private Rectangle ApplyTopCrawlSlideIn(Rectangle finalRect)
        {
            if (!TopCrawlAnimateEnabled || finalRect.IsEmpty ||
                _topCrawlSlideFrame >= TopCrawlSlideFrameCount)
            {
                return finalRect;
            }

            double progress = _topCrawlSlideFrame / 12.0;
            double eased = 1.0 - Math.Pow(1.0 - progress, 3.0);
            int travelDistance = Math.Max(TopCrawlSlideFrameCount, finalRect.Height + 8);
            int remainingOffset = (int)Math.Round((_topCrawlSlideHiding ? eased : (1.0 - eased)) * travelDistance);

            // Only advance one frame per call (some callers may invoke multiple times per frame for safety)
            if (!_topCrawlSlideAdvancedThisFrame)
            {
                // The frame moves forward only once per rendered frame. A finished hide clears the
                // hiding flag, and isNewDataAvailable is set so frames keep coming while the slide
                // runs.
                _topCrawlSlideFrame++;
                _topCrawlSlideAdvancedThisFrame = true;
                if (_topCrawlSlideHiding && _topCrawlSlideFrame >= TopCrawlSlideFrameCount)
                {
                    _topCrawlSlideHiding = false;
                }

                // Keep the animation advancing even during hold
                isNewDataAvailable = true;
            }

            Rectangle rect = finalRect;
            rect.Offset(0, remainingOffset);
            return rect;
        }

        private bool IsLiveOutputAllowed()
        {
            // Live output is allowed only when a license exists and permits it; a missing license
            // gives false.
            return Program.License != null && Program.License.AllowsLiveOutput;
        }

        /// <summary>
        /// The native sender is destroyed only if a handle exists, and the handle is then zeroed so
        /// a repeat call skips it. The crawl loop is stopped in every case, and any error is logged
        /// rather than thrown.
        /// </summary>
        private void DestroyNativeSender()
        {
            try
            {
                if (nativeSendInstance != IntPtr.Zero)
                {
                    NDIlib.send_destroy(nativeSendInstance);
                    nativeSendInstance = IntPtr.Zero;
                    Console.WriteLine("[NDIBehavior] QUARILIX-NDI sender stopped.");
                }

                StopCrawlLoop();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[NDIBehavior] NDI sender stop failed: " + ex.Message);
            }
        }
    }
}
