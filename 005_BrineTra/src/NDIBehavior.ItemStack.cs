/*
 * Draws the item-related layers of a broadcast frame onto a GDI+ Graphics laid out in 1920x1080
 * coordinates: the QR code, the top-item banner and its parked lip, the countdown clock, the item
 * number, description and price block, and the crawl rectangle. Text goes through DrawPrettyText,
 * which turns each line into a glyph path and fills and strokes it under graphicsLockDT;
 * MeasureDescriptionSize uses the same line-step formula, so measured and drawn heights agree. The
 * QR code and the top-item text are rendered once into cached bitmaps (cachedQRCode under qrLock,
 * and _topItemCache) and reused each frame until their inputs change. DrawQRCode sizes and places
 * itself from block rectangles such as l3Rect, phoneRect, webRect and _lastUpperRightBugRect, and
 * DrawItem calls it last, after its own text. DrawTopItem advances its slide animation once per
 * call, so it is meant to run once per frame.
 */
using NewTek;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
namespace BrineTra
{
    // The NDIBehavior class implements the core broadcast drawing logic.
    // It contains the drawing routines (for text, images, QR codes, crawl,
    // backgrounds, etc.) that the broadcast service uses when sending a video frame.
    public partial class NDIBehavior
    {
        /// <summary>
        /// Draws a QR code.
        /// </summary>
        public void DrawQRCode(Graphics graphics)
        {
            // Returning before any work means no QR bitmap is generated or refreshed while the
            // option is off; drawing also waits until QRUrlStatic holds a non-empty URL.
            if (!IsQRCodeChecked) return;

            // 1. ALWAYS try to use the Static (Background Thread) URL first
            string url = QRUrlStatic;

            // 2. If the background thread hasn't returned a URL yet, skip drawing this frame.
            if (string.IsNullOrEmpty(url)) return;

            // ---------------------------------------
            // Constants & Variables
            // ---------------------------------------
            int qrSize = 139; // Default size
            // qrSize keeps its default of 139 whenever the location branches below find no visible
            // block to size against; qrMargin is the gap from the frame edge used by the fallback
            // positions and by the TopRight default.
            const int qrMargin = 50; // Edge margin

            // === Width-aware area calculation ===
            // Calculate the QR code's vertical space based on lower third and web block presence

            Rectangle targetAreaRect = Rectangle.Empty;
            // In combined single lower-third mode the target area is the recorded l3Rect if there
            // is one, otherwise a rect computed from the lower-third stack width with 1030 passed
            // in; in stacked mode it stays empty and the branches below ignore it.
            if (SingleL3Combined)
            {
                targetAreaRect = l3Rect.IsEmpty
                    ? CalculateSingleL3Rect(graphics, GetLowerThirdStackWidth(), 1030)
                    : l3Rect;
            }

            // BottomLeft makes the square as tall as the whole visible stack beside it, summing
            // lower third, phone and web heights; for example l3 60 + phone 40 + web 39 gives
            // qrSize 139.
            if (QRLocation == QRCodeLocation.BottomLeft)
            {
                // Standard logic: Sum of blocks (Original Behavior)
                int totalHeight = 0;
                int minTop = 1080;
                bool hasContent = false;

                // An empty rect counts as an absent block, so only shown blocks add height, and
                // hasContent records whether at least one was shown.
                if (!l3Rect.IsEmpty) { totalHeight += l3Rect.Height; minTop = Math.Min(minTop, l3Rect.Top); hasContent = true; }
                if (!phoneRect.IsEmpty) { totalHeight += phoneRect.Height; minTop = Math.Min(minTop, phoneRect.Top); hasContent = true; }
                if (!webRect.IsEmpty) { totalHeight += webRect.Height; minTop = Math.Min(minTop, webRect.Top); hasContent = true; }

                // With no visible block the default 139 stays, which the placement switch pairs
                // with its margin fallback.
                if (hasContent) qrSize = totalHeight;
            }
            else if (QRLocation == QRCodeLocation.BottomLeftInside)
            {
                if (SingleL3Combined && !targetAreaRect.IsEmpty)
                {
                    // In combined mode the QR takes 90% of the target area's height, never below 1
                    // px; for example a 120 px tall area gives Math.Round(108.0) = 108.
                    qrSize = Math.Max(1, (int)Math.Round(targetAreaRect.Height * 0.9));
                }
                else
                {
                    // Stacked behavior: Sum only Phone and Web blocks (excludes L3)
                    int height = 0;
                    bool hasContent = false;
                    // The stacked Inside size leaves the lower third out of the sum: phone 40 +
                    // web 39 gives qrSize 79.
                    if (!phoneRect.IsEmpty) { height += phoneRect.Height; hasContent = true; }
                    if (!webRect.IsEmpty) { height += webRect.Height; hasContent = true; }
                    if (hasContent) qrSize = height;
                }
            }

            // Check if we need to regenerate the QR code (size mismatch)
            // We allow drawing only if cache matches the DESIRED size to avoid scaling artifacts
            int desiredWidth = qrSize;
            // The code is square, so the cache check below compares both bitmap sides against the
            // same qrSize.
            int desiredHeight = qrSize;

            // ---------------------------------------
            // Build or Rebuild CachedBitmap (LOCKED)
            // ---------------------------------------
            lock (qrLock)
            {
                // 1. Check if the cache needs updating (missing, wrong size, or wrong URL).
                bool sizeChanged = (cachedQRCode != null && (cachedQRCode.Width != desiredWidth || cachedQRCode.Height != desiredHeight));
                // lastQRUrl is written only inside this lock, so comparing it here detects a new
                // URL from the background source.
                bool urlChanged = (lastQRUrl != url);

                // The bitmap is rebuilt only when none exists, the URL changed or the wanted size
                // changed; otherwise the same bitmap is reused every frame, and the old one is
                // disposed before it is replaced so its GDI+ resources are released.
                if (cachedQRCode == null || urlChanged || sizeChanged)
                {
                    // Dispose the OLD one safely
                    cachedQRCode?.Dispose();

                    // Generate the NEW one
                    cachedQRCode = GenerateQRCode(url, desiredWidth, desiredHeight);

                    // Crucial: Update the tracker so we don't regenerate again next frame
                    lastQRUrl = url;

                    // Log for debugging
                    Console.WriteLine($"[DrawQRCode] Cache updated. New Bitmap Size: {cachedQRCode?.Width}x{cachedQRCode?.Height}");
                }
            } // End Cache Block

            // 2. Draw the image
            if (cachedQRCode != null)
            {
                // Any exception while converting or drawing is logged and the frame continues
                // without the QR, so the rest of the overlay still renders.
                try
                {
                    // --- 3. PIXEL FORMAT CHECK & CONVERSION ---
                    // Use GDI+ compatible 32bpp ARGB format (the standard PixelFormat.Format32bppArgb)
                    if (cachedQRCode.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                    {
                        // If the generator returned another pixel format, the bitmap is redrawn
                        // once into 32bpp ARGB and swapped into the cache; later frames skip this
                        // because the format then matches.
                        Bitmap newBitmap = new Bitmap(
                            cachedQRCode.Width,
                            cachedQRCode.Height,

                            PixelFormat.Format32bppArgb);

                        using (Graphics newG = Graphics.FromImage(newBitmap))
                        {
                            newG.DrawImage(cachedQRCode, 0, 0, cachedQRCode.Width, cachedQRCode.Height);
                        }

                        // The old bitmap is disposed only after its pixels were copied into
                        // newBitmap, and the field then points at the converted copy.
                        cachedQRCode.Dispose();
                        cachedQRCode = newBitmap;
                    }

                    // Determine drawing coordinates
                    int x = 0, y = 0;
                    // A location not handled by a case leaves x and y at 0, which the clamp below
                    // keeps at the top-left corner.
                    switch (QRLocation)
                    {
                        case QRCodeLocation.BottomLeft:
                            // Align with stack - bottom-left out of the way of chyrons
                            int minY = 1080;
                            bool hasContent = false;
                            int rightMost = 0;

                            // BottomLeft puts the QR just right of the furthest-right visible
                            // block, top-aligned with the highest one; for example l3Rect right
                            // 700 top 900 and phoneRect right 650 top 960 give x 700, y 900.
                            if (!l3Rect.IsEmpty) { minY = Math.Min(minY, l3Rect.Top); hasContent = true; rightMost = Math.Max(rightMost, l3Rect.Right); }
                            if (!phoneRect.IsEmpty) { minY = Math.Min(minY, phoneRect.Top); hasContent = true; rightMost = Math.Max(rightMost, phoneRect.Right); }
                            if (!webRect.IsEmpty) { minY = Math.Min(minY, webRect.Top); hasContent = true; rightMost = Math.Max(rightMost, webRect.Right); }

                            if (hasContent)
                            {
                                x = rightMost;
                                y = minY;
                            }
                            else
                            {
                                // Fallback if nothing is listed
                                x = qrMargin;
                                // With nothing visible the square sits 50 px in from the left and
                                // bottom edges; the default 139 gives y = 1080 - 139 - 50 = 891.
                                y = 1080 - qrSize - qrMargin;
                            }
                            break;
                        case QRCodeLocation.BottomLeftInside:
                            if (SingleL3Combined && !targetAreaRect.IsEmpty)
                            {
                                const int rightMargin = 20;
                                // Combined Inside right-aligns the QR 20 px inside the target area
                                // and centres it vertically; an area at top 900 with height 120
                                // and qrSize 108 gives y = 900 + 6 = 906.
                                x = targetAreaRect.Right - qrSize - rightMargin;
                                y = targetAreaRect.Top + (targetAreaRect.Height - qrSize) / 2;
                            }
                            else
                            {
                                // Original "Inside" behavior: Stack Vertical/Bottom-under
                                int minYInside = 1080;
                                bool hasContentInside = false;
                                int rightMostInside = 0;

                                // EXCLUDED L3 for Inside Stack
                                if (!phoneRect.IsEmpty) { minYInside = Math.Min(minYInside, phoneRect.Top); hasContentInside = true; rightMostInside = Math.Max(rightMostInside, phoneRect.Right); }
                                // Stacked Inside skips the lower third and uses only phone and web
                                // blocks, so the QR lines up with those blocks alone.
                                if (!webRect.IsEmpty) { minYInside = Math.Min(minYInside, webRect.Top); hasContentInside = true; rightMostInside = Math.Max(rightMostInside, webRect.Right); }

                                if (hasContentInside)
                                {
                                    // Subtracting qrSize puts the QR's right edge on the blocks'
                                    // right edge, inside them rather than beside them; web right
                                    // 800 with qrSize 79 gives x 721.
                                    x = rightMostInside - qrSize;
                                    y = minYInside;
                                }
                                else
                                {
                                    x = qrMargin;
                                    // Same corner fallback as BottomLeft when neither phone nor
                                    // web block is shown.
                                    y = 1080 - qrSize - qrMargin;
                                }
                            }
                            break;
                        case QRCodeLocation.TopRight:
                            // Move QR code left of UB block if UB is shown
                            x = (useSafeArea ? 1920 - 240 : 1920) - qrSize - qrMargin;
                            // The TopRight default keeps a 50 px margin from the top and right;
                            // with the safe area on, the right edge moves in 240 px, so 1920 - 240
                            // - 139 - 50 = 1491.
                            y = qrMargin;

                            // When the upper-right bug is shown and its last rect is known, the
                            // default is replaced: the QR sits right-aligned under the bug,
                            // delta_X below its bottom.
                            if (showUB && !_lastUpperRightBugRect.IsEmpty)
                            {
                                // Place directly below and right-aligned to bug block
                                x = _lastUpperRightBugRect.Right - qrSize;
                                y = _lastUpperRightBugRect.Bottom + delta_X;
                            }
                            break;
                        case QRCodeLocation.BottomRight:
                            // Use actual web block rect or fallback to full web height
                            Rectangle usedWebRect = showLogoRect;
                            // BottomRight places the QR above showLogoRect; if that rect is empty,
                            // a 247x139 rect is built from webRect instead.
                            if (usedWebRect.IsEmpty)
                            {
                                int width = 247; int height = 139;
                                int webX = webRect.X - 50;
                                int webY = webRect.Bottom - height;
                                // The x mirrors webRect.X - 50 from the right edge: webRect.X 155
                                // gives webX 105 and X = 1920 - 105 - 247 = 1568, with the bottom
                                // matching webRect.Bottom.
                                usedWebRect = new Rectangle(1920 - webX - width, webY, width, height);
                            }
                            // Place QR above web block
                            x = usedWebRect.Right - qrSize;
                            // The QR's right edge matches the rect and its bottom sits delta_X
                            // above the rect's top.
                            y = usedWebRect.Top - qrSize - delta_X;
                            break;

                    }

                    // SAFETY CLAMP: Ensure we don't try to draw off-screen if calculations got weird
                    x = Math.Max(0, Math.Min(1920 - qrSize, x));
                    // The clamp keeps the whole square inside 1920x1080; y -30 becomes 0, and x
                    // 1900 with qrSize 139 becomes 1781.
                    y = Math.Max(0, Math.Min(1080 - qrSize, y));

                    // Draw
                    Rectangle qrRect = new Rectangle(x, y, qrSize, qrSize);

                    // White backing
                    graphics.FillRectangle(Brushes.White, qrRect);

                    // Speedy Draw (No selection check)
                    graphics.DrawImage(cachedQRCode, qrRect);
                }
                catch (Exception ex)
                {
                    // Only the message is logged and nothing is rethrown, so the caller's frame
                    // goes on.
                    Console.WriteLine($"[DrawQRCode] Render Error: {ex.Message}");
                }
            }
        }
        /// <summary>
        /// Renders text with an outline splitting up newlines.
        /// Mimics "GraphicsPath" behavior but preserves robust multiline layout.
        /// </summary>
        private void DrawPrettyText(Graphics graphics, string text, float size, FontFamily family, PointF origin, StringFormat format, Brush fill, Pen outline)
        {
            // Null or empty text draws nothing, so callers can pass empty headers or prices
            // without checking.
            if (string.IsNullOrEmpty(text)) return;

            // Lock to prevent GDI+ context corruption if multiple threads hit this.
            lock (graphicsLockDT)
            {
                // The null check sits inside graphicsLockDT, and the lock serializes every call of
                // this method on this instance.
                if (graphics == null) return;

                // "\r\n" is listed first so a Windows line break splits once instead of leaving an
                // empty line between \r and \n; StringSplitOptions.None keeps blank lines so they
                // still move later lines down.
                string[] lines = text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                float lineSpace = 0f;

                // Measure line height (works fine even if width is inf, as height is consistent)
                using (var testFont = new Font(family, size))
                {
                    // The line step is 0.55 of the font's pixel height times LineHeightMultiplier;
                    // a 40 px font with multiplier 1.0 gives 22 px between line origins. The font
                    // exists only for this measurement and is disposed at once.
                    lineSpace = testFont.GetHeight(graphics) * 0.55f * LineHeightMultiplier;
                }

                for (int i = 0; i < lines.Length; i++)
                {
                    // A blank line is skipped but keeps its index i, so it still leaves a gap of
                    // one line step.
                    if (string.IsNullOrEmpty(lines[i])) continue;

                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // We calculate Y manually and pass X as is (user constructs X for centering, etc)
                        PointF linePos = new PointF(origin.X, origin.Y + (i * lineSpace));

                        // The line becomes a glyph outline path at regular style (0) and em size
                        // size, anchored at linePos and aligned by format, so a centred format
                        // centres on origin.X.
                        path.AddString(lines[i], family, 0, size, linePos, format);

                        try
                        {
                            // A failed fill is ignored and the outline below is still drawn, so a
                            // line can show as outline only.
                            graphics.FillPath(fill, path);
                        }
                        catch { /* Ignore rendering stack errors */ }

                        // The outline is stroked after the fill so it lies on top of the glyph
                        // interiors.
                        graphics.DrawPath(outline, path);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a muted, parked Top Item lip when there is no active top item and no exit slide running.
        /// This keeps the backdrop available for future top-item content without forcing it on-air.
        /// </summary>
        private void DrawTopItemIdleLip(Graphics graphics, int yOffset)
        {
            // Only the TIImage background is drawn for the lip; no text is drawn.
            if (!ShouldDrawTopItemIdleLip(graphics))
            {
                return;
            }

            // The parked rect uses the same geometry DrawTopItem uses before its slide offset, so
            // the lip matches where an active item would rest.
            Rectangle parkedTopItemRect = CalculateParkedTopItemRect(graphics, yOffset);
            if (!parkedTopItemRect.IsEmpty)
            {
                Rectangle backgroundRect = CalculateTopItemBackgroundRect(parkedTopItemRect, TIImage);
                DrawSlicedBackground(graphics, TIImage, backgroundRect);
            }
        }

        /// <summary>
        /// The lip needs the option on, a Graphics and a TIImage, and is shown only while no top
        /// item is active and no slide-out is running, so it never stacks under an exiting item.
        /// </summary>
        private bool ShouldDrawTopItemIdleLip(Graphics graphics)
        {
            if (!TopItemIdleLipEnabled || graphics == null || TIImage == null)
            {
                return false;
            }

            return !topItem && !ShouldDrawTopItemSlideOut();
        }

        private Rectangle CalculateParkedTopItemRect(Graphics graphics, int itemNumberTopY)
        {
            if (graphics == null || TIImage == null)
            {
                return Rectangle.Empty;
            }

            int imageWidth = GetMainStackWidth();
            // An empty top item is measured as "MULTIPLE", the same text DrawTopItem falls back
            // to, so lip and item heights match.
            string topItemText = string.IsNullOrEmpty(GetTopItem) ? "MULTIPLE" : GetTopItem;
            int elementHeight = MeasureTopItemHeight(graphics, topItemText, imageWidth);
            // The rect starts 8 px above the safe-area-adjusted y, at x 105 + safeXOffset, with
            // the main stack's width.
            int y = itemNumberTopY + safeYOffset;

            return new Rectangle(
                105 + safeXOffset,
                y - 8,
                imageWidth,
                elementHeight);
        }

        private int MeasureTopItemHeight(Graphics graphics, string topItemText, int imageWidth)
        {
            // Text wraps 20 px narrower than the stack. A cache hit reuses the stored size; a miss
            // wraps and measures from scratch.
            int maxWidth = imageWidth - 20;
            SizeF size;
            if (_topItemCache.IsValid(topItemText, CTIFontSize, maxWidth, LineHeightMultiplier, FontColors.FontColorTopItem))
            {
                size = _topItemCache.Size;
            }
            else
            {
                string formatted = FormatDescription(topItemText, GetFontBySize(CTIFontSize), graphics, maxWidth, true);
                size = MeasureDescriptionSize(formatted, GetFontBySize(CTIFontSize), graphics, maxWidth);
            }
            // Height is the measured height rounded up plus 4, at least 40: 31.2 gives 36 and so
            // 40, while 52.5 gives 57.
            return Math.Max(40, (int)Math.Ceiling(size.Height) + 4);
        }

        private int CalculateTopItemParkedSlideOffset(int slideFrame, bool hiding, int elementHeight)
        {
            // No offset when animation is off or the slide has run all its frames, so the item
            // rests at its parked position.
            if (!TopItemAnimateEnabled || slideFrame >= TopCrawlSlideFrameCount)
            {
                return 0;
            }

            if (hiding)
            {
                // While hiding, this offset stays 0 and the rect holds its parked position.
                return 0;
            }

            double t = slideFrame / (double)TopCrawlSlideFrameCount;
            double easeOut = 1.0 - Math.Pow(1.0 - t, 3.0);
            // The remaining distance is (1 - t)^3, a cubic ease-out: with 10 frames, frame 5 gives
            // t 0.5, easeOut 0.875 and remaining 0.125; a 48 px element then moves 0.125 x 40 = 5
            // px.
            double remaining = 1.0 - easeOut;
            // Clamped at 0 so an element under 8 px never yields a negative, upward offset.
            int parkedDistance = Math.Max(0, elementHeight - 8);

            return (int)Math.Round(remaining * parkedDistance);
        }

        /// <summary>
        /// Draws the Top Item stack.
        /// Returns the baseline Y coordinate of the stack.
        /// </summary>
        public int DrawTopItem(Graphics graphics, int yOffset)
        {
            int imageWidth = GetMainStackWidth();
            int maxWidth = imageWidth - 20;
            // Empty top-item text is shown as "MULTIPLE"; the same string keys the render cache
            // below.
            string topItemText = string.IsNullOrEmpty(GetTopItem) ? "MULTIPLE" : GetTopItem;
            SizeF size;
            int elementHeight;
            int baselineY;
            int revealOffsetCapacity;
            Rectangle drawRect;

            // A cache hit reuses the size stored with the bitmap; a miss measures now, and the
            // bitmap is rebuilt further down.
            if (_topItemCache.IsValid(topItemText, CTIFontSize, maxWidth, LineHeightMultiplier, FontColors.FontColorTopItem))
            {
                size = _topItemCache.Size;
            }
            else
            {
                string formatted = FormatDescription(topItemText, GetFontBySize(CTIFontSize), graphics, maxWidth, true);
                size = MeasureDescriptionSize(formatted, GetFontBySize(CTIFontSize), graphics, maxWidth);
            }

            // Same height rule as MeasureTopItemHeight, so the idle lip and the live item occupy
            // the same space.
            elementHeight = Math.Max(40, (int)Math.Ceiling(size.Height) + 4);
            // baselineY ignores the slide offset, so callers stack later elements below the parked
            // position, not the moving one.
            baselineY = yOffset + safeYOffset;
            Rectangle parkedBaseRect = new Rectangle(
                105 + safeXOffset,
                baselineY - 8,
                imageWidth,
                elementHeight);

            // During reveal the drawn rect is pushed down by an offset that eases to 0 over the
            // slide frames.
            int slideOffset = CalculateTopItemParkedSlideOffset(
                _topItemSlideFrame,
                _topItemSlideHiding,
                elementHeight);
            revealOffsetCapacity = Math.Max(0, elementHeight - 8);
            // The stack reveal offset is stored in a field each frame, from the same frame and
            // hiding state, capped at elementHeight - 8.
            _topItemStackRevealOffset = CalculateTopItemStackRevealOffset(
                _topItemSlideFrame,
                _topItemSlideHiding,
                revealOffsetCapacity);
            drawRect = parkedBaseRect;
            drawRect.Y += slideOffset;

            // Without TIImage nothing is drawn, but the slide frame still advances and the
            // baseline is still returned.
            if (TIImage != null)
            {
                Rectangle backgroundRect = CalculateTopItemBackgroundRect(drawRect, TIImage);
                DrawSlicedBackground(graphics, TIImage, backgroundRect);

                // The text block is centred vertically and nudged down 3 px: rect Y 100, height
                // 48, text 40 gives 100 + 4 + 3 = 107.
                int textTopY = drawRect.Y + (drawRect.Height - (int)Math.Ceiling(size.Height)) / 2 + 3;
                Point textOrigin = TextFormatH.Alignment == StringAlignment.Center
                    ? new Point(drawRect.X + drawRect.Width / 2, textTopY)
                    : new Point(drawRect.X, textTopY);

                int textLayoutX = textOrigin.X;
                int textLayoutY = textOrigin.Y;
                // For centred alignment the layout X moves left by half the text width, so the
                // bitmap, drawn from its top-left corner, lands centred.
                if (TextFormatH.Alignment == StringAlignment.Center)
                {
                    textLayoutX -= (int)size.Width / 2;
                }

                // A hit draws the pre-rendered bitmap, shifted by -delta_X to cancel the inset the
                // text had inside it.
                if (_topItemCache.IsValid(topItemText, CTIFontSize, maxWidth, LineHeightMultiplier, FontColors.FontColorTopItem))
                {
                    if (_topItemCache.Bitmap != null)
                    {
                        graphics.DrawImage(_topItemCache.Bitmap, textLayoutX - delta_X, textLayoutY - delta_X);
                    }
                }
                else
                {
                    // A miss renders the text into a new bitmap 20 px larger each way than the
                    // measured text, leaving room for the outline stroke.
                    int bitmapWidth = (int)Math.Ceiling(size.Width) + 20;
                    int bitmapHeight = (int)Math.Ceiling(size.Height) + 20;
                    if (bitmapWidth > 0 && bitmapHeight > 0)
                    {
                        Bitmap cached = new Bitmap(bitmapWidth, bitmapHeight);
                        using (Graphics g2 = Graphics.FromImage(cached))
                        {
                            g2.SmoothingMode = SmoothingMode.AntiAlias;
                            g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                            g2.Clear(Color.Transparent);

                            using (Pen outlinePen = FontColors.GetOutlinePenForTopItem())
                            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
                            {
                                string formatted2 = FormatDescription(topItemText, GetFontBySize(CTIFontSize), g2, maxWidth, true);
                                // Inside the bitmap the text starts delta_X down and either
                                // delta_X in or at the bitmap's horizontal centre, matching the
                                // -delta_X used when drawing.
                                Point origin = TextFormatH.Alignment == StringAlignment.Center
                                    ? new Point(bitmapWidth / 2, delta_X)
                                    : new Point(delta_X, delta_X);
                                DrawPrettyText(g2, formatted2, CTIFontSize, fontFamily, origin, TextFormatH, fillBrush, outlinePen);
                            }
                        }
                        // The new bitmap is handed to the cache with all its keys and is not
                        // disposed here; later frames with the same text, size, width, line height
                        // and colour reuse it.
                        _topItemCache.Update(cached, size, topItemText, CTIFontSize, maxWidth, LineHeightMultiplier, FontColors.FontColorTopItem);
                        graphics.DrawImage(cached, textLayoutX - delta_X, textLayoutY - delta_X);
                    }
                }
            }

            // The slide frame advances once per call, so drawing the top item more than once per
            // frame would speed up the animation.
            AdvanceTopItemSlideFrame();
            return baselineY;
        }

        /// <summary>
        /// Draws the Top Clock (if applicable) and returns the Y coordinate below it.
        /// If ClockTick is not positive, returns 0.
        /// </summary>
        public int DrawTopClock(Graphics graphics, int yOffset)
        {
            // A non-positive tick draws nothing and returns 0, not yOffset, so callers have to
            // treat 0 as "no clock".
            if (ClockTick <= 0) return 0;

            int imageWidth = GetMainStackWidth();
            string timeString = "Time Left " + ConvertToTime(ClockTick);
            float clockFontSize = TSFontSize;
            // The clock is measured with MeasureString, not with path bounds as in
            // MeasureDescriptionSize.
            SizeF size = graphics.MeasureString(timeString, GetFontBySize(clockFontSize));

            // Same minimum-40 height rule as the top item; the rect starts at the
            // safe-area-adjusted offset.
            int elementHeight = Math.Max(40, (int)Math.Ceiling(size.Height) + 4);
            Rectangle drawRect = new Rectangle(105 + safeXOffset, yOffset + safeYOffset, imageWidth, elementHeight);

            if (TSImage != null)
            {
                // The background is either TSImage drawn sliced to the rect or a plain white fill.
                DrawSlicedBackground(graphics, TSImage, drawRect); 
            }
            else
            {
                // Plain white background
                graphics.FillRectangle(Brushes.White, drawRect);
            }

            // ------------------------------------------------------------
            // Always draw with outline pen
            // ------------------------------------------------------------
            using (Pen outlinePen = FontColors.GetOutlinePenForTopStack())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                StringFormat format = TextFormatH;
                Point origin;
                // Center text in the drawRect
                int textTopY = drawRect.Y + (drawRect.Height - (int)Math.Ceiling(size.Height)) / 2 + 3;

                // Centred text is anchored at the rect's middle; otherwise it is inset delta_X
                // from the left edge.
                if (format.Alignment == StringAlignment.Center)
                {
                    origin = new Point(drawRect.X + drawRect.Width / 2, textTopY);
                }
                else
                {
                    origin = new Point(drawRect.X + delta_X, textTopY);
                }

                // Draw with GraphicsPath approach
                DrawPrettyText(graphics, timeString, clockFontSize,
                             fontFamily, origin, format, fillBrush, outlinePen);
            }

            // Returns the rect's bottom edge: Y 150 with height 40 gives 190, already including
            // safeYOffset.
            return drawRect.Y + drawRect.Height;
        }


        // --- User-controlled text positioning ---
        // Alignment is handled by TextFormatH and TextFormatP.
        // Use CalculateCenteredPoint to get a center that respects the custom layout rectangle.
        public Point CalculateCenteredPoint(string text, Font font, Rectangle combinedRect, Graphics graphics)
        {
            // Instead of using string measurements, calculate based on user's layout
            float centerX = combinedRect.X + (combinedRect.Width / 2f);
            // The result is the rectangle's centre, truncated toward zero: X 100 with width 301
            // gives 250.5, so 250.
            float centerY = combinedRect.Y + (combinedRect.Height / 2f);

            return new Point((int)centerX, (int)centerY);
        }

        /// <summary>
        /// Measures the text size for 'description' after auto-wrapping.
        /// Uses LineHeightMultiplier instead of fixed lineSpacing
        /// </summary>
        private SizeF MeasureDescriptionSize(string description, Font font, Graphics graphics, int maxWidth = 290)
        {
            // Format text with auto-wrapping
            string formatted = FormatDescription(description, font, graphics, maxWidth, true);
            // Text that wraps to nothing measures as SizeF.Empty.
            if (string.IsNullOrEmpty(formatted))
                return SizeF.Empty;

            // 1. Trim trailing newlines because they are interpreted as blank spacer lines by the formatter.
            // 2. Count them to calculate the vertical spacing they provide.
            string textToMeasure = formatted.TrimEnd('\r', '\n');

            SizeF measuredSize = SizeF.Empty;

            if (!string.IsNullOrEmpty(textToMeasure))
            {
                // Split on both \r\n (Windows) and \n (Linux/Unix)
                string[] lines = textToMeasure.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                // Same line-step formula as DrawPrettyText, so measured height follows the drawn
                // line spacing.
                float lineSpace = font.GetHeight(graphics) * 0.55f * LineHeightMultiplier;

                float maxWidthFound = 0;
                foreach (string line in lines)
                {
                    // Blank lines add no width but still count in lines.Length for height.
                    if (string.IsNullOrEmpty(line)) continue;
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        // Width comes from the glyph path bounds at the font's style and size,
                        // matching the path-based drawing rather than MeasureString.
                        path.AddString(line, font.FontFamily, (int)font.Style,
                                     font.Size, new Point(0, 0),
                                     StringFormat.GenericDefault);
                        maxWidthFound = Math.Max(maxWidthFound, path.GetBounds().Width);
                    }
                }

                // Height is line count times line step: 3 lines at 22 px gives 66.
                measuredSize = new SizeF(maxWidthFound, lines.Length * lineSpace);
            }

            // --- POST-PROCESS: Account for Suppressed Trailing Newlines ---
            // We strictly count the '\n' characters we trimmed off above.
            // Each one represents a required "blank line" gap that the string itself couldn't measure.
            int trailingNewLines = 0;
            // Walks back from the end, counting '\n' and skipping '\r'; "A\r\n\r\n" counts 2, so
            // the result is 66 + 2 x the height of "X".
            for (int i = formatted.Length - 1; i >= 0; i--)
            {
                if (formatted[i] == '\n') trailingNewLines++;
                else if (formatted[i] != '\r') break;
            }

            // Measure a single character to get a solid line height even if text is short.
            float spaceHeight = graphics.MeasureString("X", font).Height;

            // Total Height = Measured Text Height + (Count of Newlines * Single Blank Line Height)
            return new SizeF(
                measuredSize.Width,
                measuredSize.Height + (trailingNewLines * spaceHeight)
            );
        }

        /// <summary>
        /// Draws an item and returns the final y position and the price position.
        /// </summary>
        public (int, Point) DrawItem(Graphics graphics,
                                    string itemNum,
                                    string description,
                                    List<RichTextSegment> segments,
                                    string priceHeader,
                                    string price,
                                    Rectangle combinedRect,
                                    int initialOffset,
                                    int itemCount = 1)
        {
            int currentY = initialOffset;
            // Description text wraps 10 px narrower than the block.
            int maxWidth = combinedRect.Width - 10;

            // Measure the item number using its own font.
            SizeF itemNumSize = graphics.MeasureString(itemNum, GetFontBySize(ItemNumFontSize));

            // --- Measure Description ---
            SizeF descSize;

            // Rich-text segments take precedence over the plain description, and 10 px of spacing
            // is added below them.
            if (segments != null && segments.Count > 0)
            {
                descSize = MeasureRichTextSize(graphics, segments, maxWidth);
                descSize.Height += 10; // Spacer below rich text
            }
            else
            {
                descSize = MeasureDescriptionSize(description, GetFontBySize(DescFontSize), graphics, maxWidth);
            }

            // An empty itemNum falls back to GetItemNum only for the height measurement; itemNum
            // itself is what gets drawn.
            string showMyItemNumber = string.IsNullOrEmpty(itemNum) ? GetItemNum : itemNum;

            // Measure three text items.
            SizeF itemNumSize1 = graphics.MeasureString(showMyItemNumber, GetFontBySize(ItemNumFontSize));
            // With no item number to show, the item number row has zero height.
            float itemNumHeight = string.IsNullOrEmpty(showMyItemNumber) ? 0 : itemNumSize1.Height;
            SizeF headerSize = graphics.MeasureString(priceHeader, GetFontBySize(PriceHeaderFontSize));
            SizeF priceSize = graphics.MeasureString(price, GetFontBySize(PriceFontSize));

            // Choose alignment formats based on DescAlignment / PriceAlignment.
            StringFormat formatDesc = TextFormat.Alignment == StringAlignment.Center ? textFormatC : textFormatL;
            StringFormat formatPriceHeader = TextFormatH.Alignment == StringAlignment.Center ? textFormatC : textFormatL;
            // Price format: Center gives textFormatC, Near gives textFormatL, and any other
            // alignment gives textFormatR.
            StringFormat formatPrice = TextFormatP.Alignment == StringAlignment.Center ? textFormatC : TextFormatP.Alignment == StringAlignment.Near ? textFormatL : textFormatR;

            // Item number position
            Rectangle itemNumRect = new Rectangle(combinedRect.X, combinedRect.Y, combinedRect.Width, (int)itemNumHeight);
            // Centred alignment anchors the item number at the middle of its row; otherwise 5 px
            // in from the left at the block's top.
            Point itemNumPoint = TextFormatH.Alignment == StringAlignment.Center ? CalculateCenteredPoint(
                    itemNum,
                    GetFontBySize(ItemNumFontSize),
                    itemNumRect,
                    graphics)
                : new Point(combinedRect.X + 5, combinedRect.Y);

            // Draw item number with its outline pen.
            if (DSImage == null)
            {
                // The item number is drawn only when DSImage is null, using the header-aligned
                // format.
                using (Pen outlinePen = FontColors.GetOutlinePenForItem())
                using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
                {
                    DrawPrettyText(graphics, itemNum, ItemNumFontSize, fontFamily, itemNumPoint, formatPriceHeader, fillBrush, outlinePen);
                }
            }

            // --- Draw Description ---
            int desc = initialOffset;
            // The description starts at initialOffset, not below the item number row, with the
            // measured description height.
            Rectangle descRect = new Rectangle(
                combinedRect.X,
                desc,
                combinedRect.Width,
                (int)descSize.Height
            );

            using (Pen outlinePen = FontColors.GetOutlinePenForDesc())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                // Segments go through DrawRichText; otherwise flat text is drawn 5 px in from the
                // left.
                if (segments != null && segments.Count > 0)
                {
                    // Rich Text Mode (Append Mode enabled)
                    DrawRichText(graphics, segments, descRect, formatDesc, outlinePen, true);
                }
                else
                {
                    // Legacy / Flat Mode
                    DrawPrettyText(graphics, description, DescFontSize, fontFamily, new Point(descRect.X + 5, descRect.Y), formatDesc, fillBrush, outlinePen);
                }
            }

            // The header row starts below the description plus the header and price heights:
            // bottom 300, header 25, price 35 gives 360, then the price draws at 385 and the
            // method returns 420.
            currentY = descRect.Bottom + (int)headerSize.Height + (int)priceSize.Height;

            // The description rect drawn this call is kept in _lastDescRect.
            _lastDescRect = descRect;

            Point priceHeaderPoint;
            // For centred alignment the X comes from the block's centre; in every case Y is then
            // set to currentY, so all alignments share the same row.
            if (TextFormatP.Alignment == StringAlignment.Center)
            {
                // For center alignment, compute the true center based on combinedRect.
                priceHeaderPoint = CalculateCenteredPoint(
                    priceHeader,
                    GetFontBySize(PriceHeaderFontSize),
                    combinedRect,
                    graphics
                );
            }
            else if (TextFormatP.Alignment == StringAlignment.Far)
            {
                // For right alignment, we use combinedRect.Right as the x anchor.
                priceHeaderPoint = new Point(combinedRect.Right, currentY);
            }
            else
            {
                // For left (or other) alignment, simply use the left edge.
                priceHeaderPoint = new Point(combinedRect.X + 5, currentY);
            }
            // Vertical (Y) anchor is common for both cases:
            priceHeaderPoint.Y = currentY;

            // Draw price header using its outline pen and layout (no additional adjustments)
            using (Pen outlinePen = FontColors.GetOutlinePenForPriceH())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                DrawPrettyText(graphics, priceHeader, PriceHeaderFontSize, fontFamily, priceHeaderPoint, formatPrice, fillBrush, outlinePen);
            }
            currentY += (int)headerSize.Height;

            Point pricePoint;
            // The price uses the same alignment rule as its header; Far anchors exactly at
            // combinedRect.Right with no inset.
            if (TextFormatP.Alignment == StringAlignment.Center)
            {
                pricePoint = CalculateCenteredPoint(price, GetFontBySize(PriceFontSize), combinedRect, graphics);
            }
            else if (TextFormatP.Alignment == StringAlignment.Far)
            {
                pricePoint = new Point(combinedRect.Right, currentY);
            }
            else
            {
                pricePoint = new Point(combinedRect.X + 5, currentY);
            }
            pricePoint.Y = currentY;

            using (Pen outlinePen = FontColors.GetOutlinePenForPrice())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                DrawPrettyText(graphics, price, PriceFontSize, fontFamily, pricePoint, formatPrice, fillBrush, outlinePen);
            }
            currentY += (int)priceSize.Height;

            // The QR is drawn only when itemNum itself is non-empty; the GetItemNum fallback does
            // not trigger it.
            if (!string.IsNullOrEmpty(itemNum))
            {
                DrawQRCode(graphics);
            }

            // Return the final Y position and the price position (pricePoint)
            return (currentY, pricePoint);
        }

        /// <summary>
        /// Alternate DrawItem: No Description
        /// </summary>
        public (int, Point) DrawItemAlt(Graphics graphics,
                                       string itemNum,
                                       string priceHeader,
                                       string price,
                                       Rectangle combinedRect,
                                       int initialOffset)
        {
            // With no MDP all special-price values fall back to off or empty, so the plain price
            // layout is used.
            MDIParent1 mdp = MDP;
            bool useSpecialPrice = mdp?.HasInlineSpecialPrice ?? false;
            bool specialInRichText = MDP?.IsInlineSpecialEmbeddedInRichText ?? false;
            string specialHeaderText = MDP?.InlineSpecialPriceHeader ?? "";
            string specialPriceText = MDP?.InlineSpecialPriceValue ?? "";
            // The struck price is 1.5 pt smaller than PriceFontSize but never below 8: 20 gives
            // 18.5 and 9 gives 8.
            float strikePriceFontSize = Math.Max(8f, PriceFontSize - 1.5f);
            // The special price gets its own rows only when it is not already embedded in rich
            // text.
            bool hasStandaloneSpecialPrice = useSpecialPrice && !specialInRichText;

            SizeF itemNumSize = graphics.MeasureString(itemNum, GetFontBySize(ItemNumFontSize));
            SizeF headerSize = graphics.MeasureString(priceHeader, GetFontBySize(PriceHeaderFontSize));
            // The price is measured at the struck size when the special price replaces it, so the
            // row height matches what is drawn.
            SizeF priceSize = graphics.MeasureString(price, GetFontBySize(hasStandaloneSpecialPrice ? strikePriceFontSize : PriceFontSize));
            SizeF specialHeaderSize = hasStandaloneSpecialPrice ? graphics.MeasureString(specialHeaderText, GetFontBySize(SpecialHeaderFontSize)) : SizeF.Empty;
            SizeF specialPriceSize = hasStandaloneSpecialPrice ? graphics.MeasureString(specialPriceText, GetFontBySize(SpecialPriceFontSize)) : SizeF.Empty;
            bool hasPriceContent = !string.IsNullOrWhiteSpace(priceHeader) || !string.IsNullOrWhiteSpace(price);

            StringFormat formatDesc = TextFormatH.Alignment == StringAlignment.Center ? textFormatC : textFormatL;
            StringFormat formatPrice = TextFormatP.Alignment == StringAlignment.Center ? textFormatC : TextFormatP.Alignment == StringAlignment.Near ? textFormatL : textFormatR;

            // Total height of the text rows.
            int totalContentHeight = (int)itemNumSize.Height + (int)headerSize.Height + (int)priceSize.Height;

            if (hasStandaloneSpecialPrice)
            {
                totalContentHeight += (int)specialHeaderSize.Height + (int)specialPriceSize.Height;
            }

            // ---------------------------------------------------------
            // UNIFORM SPACING MATH (Sandwich Method)
            // ---------------------------------------------------------
            // Available White Space = Total Box Height - Total Text Height
            // We divide this by 4 to create equal gaps at Top, Bottom, and between lines.
            int conPitch = (combinedRect.Height - totalContentHeight) / 4;

            // The spare height is split by 4 with integer division, at least 4 px: a 200 px box
            // with 140 px of text gives 15, used above the item number, after it, after the header
            // and as bottom padding.
            if (conPitch < 4)
            {
                conPitch = 4; // Minimum 4 pixels of breathing room
            }

            // Start Y is offset by our calculated buffer
            int currentY = combinedRect.Y + conPitch;
            // ---------------------------------------------------------

            // --- Draw Item Number ---
            Point itemNumPoint = TextFormatH.Alignment == StringAlignment.Center ? new Point(combinedRect.X + combinedRect.Width / 2, currentY) : new Point(combinedRect.X + 5, currentY);

            using (Pen outlinePen = FontColors.GetOutlinePenForItem())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                DrawPrettyText(graphics, itemNum, ItemNumFontSize, fontFamily, itemNumPoint, formatDesc, fillBrush, outlinePen);
            }

            // --- ADVANCE Y: Item Row + Pitch ---
            currentY += (int)itemNumSize.Height + conPitch;

            // --- Draw Price Header ---
            Point priceHeaderPoint;
            // Unlike DrawItem, right alignment here insets 5 px from the block's right edge.
            if (formatPrice.Alignment == StringAlignment.Center)
                priceHeaderPoint = new Point(combinedRect.X + combinedRect.Width / 2, currentY);
            else if (formatPrice.Alignment == StringAlignment.Far)
                priceHeaderPoint = new Point(combinedRect.Right - 5, currentY);
            else
                priceHeaderPoint = new Point(combinedRect.X + 5, currentY);

            using (Pen outlinePen = FontColors.GetOutlinePenForPriceH())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                DrawPrettyText(graphics, priceHeader, PriceHeaderFontSize, fontFamily, priceHeaderPoint, formatPrice, fillBrush, outlinePen);
            }

            currentY += (int)headerSize.Height + conPitch;

            // --- Draw Price ---
            Point pricePoint;
            if (formatPrice.Alignment == StringAlignment.Center)
                pricePoint = new Point(combinedRect.X + combinedRect.Width / 2, currentY);
            else if (formatPrice.Alignment == StringAlignment.Far)
                pricePoint = new Point(combinedRect.Right - 5, currentY);
            else
                pricePoint = new Point(combinedRect.X + 5, currentY);

            using (Pen outlinePen = FontColors.GetOutlinePenForPrice())
            using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
            {
                if (hasStandaloneSpecialPrice)
                {
                    // With a standalone special price, the regular price is drawn struck through
                    // in red at the smaller size instead of with the price pen.
                    DrawStruckThroughText(graphics, price, strikePriceFontSize, fontFamily, pricePoint, formatPrice, Color.Red);
                }
                else
                {
                    DrawPrettyText(graphics, price, PriceFontSize, fontFamily, pricePoint, formatPrice, fillBrush, outlinePen);
                }
            }

            // Without a special price the content ends below the price row.
            int nextY = currentY + (int)priceSize.Height;

            // --- Draw Special Price (Optional) ---
            if (hasStandaloneSpecialPrice)
            {
                int specialPreGap = 3;
                // The special header and price rows use fixed 3 px gaps, not conPitch.
                int specialYPos = currentY + (int)priceSize.Height + specialPreGap;


                Point specialHeaderPoint;
                if (formatPrice.Alignment == StringAlignment.Center)
                    specialHeaderPoint = new Point(combinedRect.X + combinedRect.Width / 2, specialYPos);
                else if (formatPrice.Alignment == StringAlignment.Far)
                    specialHeaderPoint = new Point(combinedRect.Right - 5, specialYPos);
                else
                    specialHeaderPoint = new Point(combinedRect.X + 5, specialYPos);

                using (Pen outlinePen = FontColors.GetOutlinePenForSpecialH())
                using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
                {
                    DrawPrettyText(graphics, specialHeaderText, SpecialHeaderFontSize, fontFamily, specialHeaderPoint, formatPrice, fillBrush, outlinePen);
                }

                // The special price row starts below the special header plus another 3 px gap.
                int specialPriceY = specialYPos + (int)specialHeaderSize.Height + specialPreGap;

                Point specialPricePoint;
                if (formatPrice.Alignment == StringAlignment.Center)
                    specialPricePoint = new Point(combinedRect.X + combinedRect.Width / 2, specialPriceY);
                else if (formatPrice.Alignment == StringAlignment.Far)
                    specialPricePoint = new Point(combinedRect.Right - 5, specialPriceY);
                else
                    specialPricePoint = new Point(combinedRect.X + 5, specialPriceY);

                using (Pen outlinePen = FontColors.GetOutlinePenForSpecial())
                using (SolidBrush fillBrush = new SolidBrush(outlinePen.Color))
                {
                    DrawPrettyText(graphics, specialPriceText, SpecialPriceFontSize, fontFamily, specialPricePoint, formatPrice, fillBrush, outlinePen);
                }

                // With a special price, the content ends below the special price row.
                nextY = specialPriceY + (int)specialPriceSize.Height;
            }

            // --- FINAL BOTTOM PADDING ADDITION ---
            // Adds the final buffer so the text doesn't get cut off by the corner graphic
            nextY += conPitch;

            // Never reports less than the box's bottom: Bottom 400 and nextY 380 returns 400,
            // while taller content returns its own end.
            return (Math.Max(combinedRect.Bottom, nextY), pricePoint);
        }

        /// <summary>
        /// Calculates the crawl rectangle using the current safe-area setting.
        /// </summary>
        private Rectangle CalculateCrawlRect(Graphics g)
        {
            // Uses the current useSafeArea setting.
            return CalculateCrawlRect(g, useSafeArea);
        }

        private Rectangle CalculateCrawlRect(Graphics g, bool crawlSafeArea)
        {
            // Without a Graphics the result is an empty rect, which UpdateCrawlLayout ignores.
            if (g == null) return Rectangle.Empty;

            int fullWidth = screenWidth > 0 ? screenWidth : 1920;
            int safeWidth = crawlSafeArea ? 1440 : 1920;
            // The safe area narrows the layout to 1440 px, giving a 240 px inset on each side, or
            // 0 without it.
            int sideInset = (1920 - safeWidth) / 2;

            int lowerThirdWidth = GetLowerThirdStackWidth();
            int webHeight = GetWebSectionHeight(g);
            int webY = 1030 - webHeight;

            int crawlX = 105 + sideInset;
            int startX = crawlX + lowerThirdWidth + 5;
            int endX = fullWidth - crawlX - 247;
            // With no safe area, a 600 px lower third and a 1920 wide screen: crawlX 105, startX
            // 710, endX 1568, width 1568 - 660 - 5 = 903.
            int crawlWidth = endX - (startX - 50) - 5;

            int desiredHeight = webHeight; 
            // The crawl takes the web section's height and ends at y 1030; with no web height it
            // falls back to the crawl font height plus 5, or 40 without a font.
            if (desiredHeight <= 0)
            {
                Font f = GetFontBySize(CrawlFontSize);
                desiredHeight = f != null ? (int)Math.Ceiling(f.GetHeight(g)) + 5 : 40;
            }

            // Width and height are kept at 1 or more, so a computed rect is never empty.
            return new Rectangle(startX, webY, Math.Max(1, crawlWidth), Math.Max(1, desiredHeight));
        }
        private void UpdateCrawlLayout(Graphics g)
        {
            // Any exception is swallowed, leaving crawlRect and _sharedCrawlRect at their previous
            // values.
            try
            {
                if (g == null)
                {
                    return;
                }

                Rectangle desiredRect = CalculateCrawlRect(g);

                if (desiredRect.IsEmpty)
                {
                    return;
                }

                // The new rect is written both to crawlRect and to the shared _sharedCrawlRect.
                crawlRect = desiredRect;
                _sharedCrawlRect = crawlRect;
            }
            catch { }
        }

        /// <summary>
        /// Starts the 16x9 loop first and then the 4x3 loop, passing each crawl object to the
        /// single-crawl overload.
        /// </summary>
        private void StartCrawlLoop()
        {
            StartCrawlLoop(_crawl16x9);
            StartCrawlLoop(_crawl4x3);
        }
    }
}
