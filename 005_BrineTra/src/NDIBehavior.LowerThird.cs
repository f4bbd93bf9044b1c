/*
 * Draws the item header and price bands, two increment bands, an animated bottom message and a
 * three-part lower third onto a GDI+ Graphics, using shared image-slicing helpers for every
 * background. Each text band is sized from its measured text. It paints a sliced background image,
 * or a white fill for some bands, then draws its text from a transparent bitmap held in a per-band
 * cache. That bitmap is rebuilt only when the cache's IsValid check rejects the current text, font
 * size, width, line-height multiplier or color. DrawSPDetails, DrawIncrements1 and DrawIncrements2
 * take a top y and return the y below what they drew, so a caller can chain them downward;
 * DrawSPDetails also grows _lastItemBlockRect, which raises the top of its later calls.
 * DrawBottomMessage moves its slide animation forward by one frame per call, and DrawLowerThird
 * stacks its sections upward from a fixed bottom edge.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace BrineTra
{
    // Draw bitmaps with text onto the NDI frame.
    public partial class NDIBehavior
    {
        // ── Draw Section Methods ─────────────────────────────────────────

        /// <summary>Draw AddItem header and price. Returns new yOffset.</summary>
        public int DrawSPDetails(Graphics graphics, int yOffset)
        {
            // Draws a header band with a price band directly under it and returns the y just below
            // the price band plus a 2 px gap. If anything throws, it logs the message and returns
            // the incoming yOffset unchanged, so the caller's stack does not move.
            int srcStackW = GetMainStackWidth();
            // Text is measured and wrapped within the stack width minus delta_X, while both
            // background bands still span the full srcStackW.
            int width = srcStackW - delta_X;

            SizeF sizeHeader;
            // The cached size is reused only when all five cache keys match; otherwise the header
            // is measured again from GetAIH as it stands.
            if (_spHeaderCache.IsValid(GetAIH, AddItemHeaderFontSize, width, LineHeightMultiplier, FontColors.FontColorAddItemH))
            {
                sizeHeader = _spHeaderCache.Size;
            }
            else
            {
                sizeHeader = MeasureDescriptionSize(GetAIH, GetFontBySize(AddItemHeaderFontSize), graphics, width);
            }

            SizeF sizePrice;
            if (_sPriceCache.IsValid(GetAI, AddItemPriceFontSize, width, LineHeightMultiplier, FontColors.FontColorAddItem))
            {
                sizePrice = _sPriceCache.Size;
            }
            else
            {
                sizePrice = MeasureDescriptionSize(GetAI, GetFontBySize(AddItemPriceFontSize), graphics, width);
            }

            // Each band is 4 px taller than its truncated text height, e.g. a header measured at
            // 30.6 px gives a 34 px band.
            int addItemBackgroundHeight = (int)sizeHeader.Height + 4;
            int priceBackgroundHeight = (int)sizePrice.Height + 4;
            int blockTop = yOffset;
            // Once an earlier block has been drawn, this block never starts above that block's
            // bottom, even if the caller passes a smaller yOffset.
            if (!_lastItemBlockRect.IsEmpty)
                blockTop = Math.Max(yOffset, _lastItemBlockRect.Bottom);

            Rectangle headerRect = new Rectangle(105 + safeXOffset, blockTop, srcStackW, addItemBackgroundHeight);
            // The price band starts one row above the header's bottom, so the two backgrounds
            // share a row and no gap can show between them.
            Rectangle priceRect = new Rectangle(105 + safeXOffset, headerRect.Bottom - 1, srcStackW, priceBackgroundHeight);

            try
            {
                // Each band falls back to SPImage when its own image is null; if both are null,
                // that band gets no background and only its text is drawn.
                Image headerBgImage = AIHImage ?? SPImage;
                Image priceBgImage = AIImage ?? SPImage;

                if (headerBgImage != null)
                {
                    DrawSlicedBackground(graphics, headerBgImage, headerRect);
                }

                if (priceBgImage != null)
                {
                    DrawSlicedBackground(graphics, priceBgImage, priceRect);
                }

                // Because the band height is (int)height + 4, this offset works out to 2, which
                // leaves the text 2 px below the band top.
                int headerTextY = (headerRect.Height - (int)sizeHeader.Height) / 2;
                Point headerPoint = TextFormatAI.Alignment == StringAlignment.Center
                    ? new Point(headerRect.X + headerRect.Width / 2, headerRect.Y + headerTextY)
                    : new Point(headerRect.X + 5, headerRect.Y + headerTextY);

                int headerX = headerPoint.X;
                int headerY = headerPoint.Y;
                // With center alignment the point is the band's center, and subtracting half the
                // text width gives the left edge where the cached text must land.
                if (TextFormatAI.Alignment == StringAlignment.Center)
                    headerX -= (int)sizeHeader.Width / 2;

                // ── Header cache ──
                if (_spHeaderCache.IsValid(GetAIH, AddItemHeaderFontSize, width, LineHeightMultiplier, FontColors.FontColorAddItemH))
                {
                    // A valid cache entry whose bitmap is null draws nothing for the header.
                    if (_spHeaderCache.Bitmap != null)
                    {
                        // The bitmap is shifted up and left by its padding, so the text drawn
                        // inside it at the padding offset lands on headerX, headerY.
                        graphics.DrawImage(_spHeaderCache.Bitmap,
                            headerX - TopCrawlSlideFrameCount,
                            headerY - TopCrawlSlideFrameCount);
                    }
                }
                else
                {
                    // The cache bitmap is padded by TopCrawlSlideFrameCount on every side, e.g. a
                    // 120.3 px wide header with a padding of 10 gives 121 + 20 = 141 px.
                    int hCacheW = (int)Math.Ceiling(sizeHeader.Width) + TopCrawlSlideFrameCount * 2;
                    int hCacheH = (int)Math.Ceiling(sizeHeader.Height) + TopCrawlSlideFrameCount * 2;
                    // With a zero or negative size, no bitmap is made and the cache is not
                    // updated, so the next call tries again.
                    if (hCacheW > 0 && hCacheH > 0)
                    {
                        Bitmap hCache = new Bitmap(hCacheW, hCacheH);
                        using (Graphics hg = Graphics.FromImage(hCache))
                        {
                            hg.SmoothingMode = SmoothingMode.AntiAlias;
                            hg.TextRenderingHint = TextRenderingHint.AntiAlias;
                            // Clearing to transparent lets the band background show through
                            // everywhere except the text pixels.
                            hg.Clear(Color.Transparent);

                            // Centered text is anchored at the bitmap's horizontal middle, which
                            // matches the band center after the shift above; left-aligned text
                            // starts at the padding corner.
                            Point headerDrawPoint = TextFormatAI.Alignment == StringAlignment.Center
                                ? new Point(hCacheW / 2, TopCrawlSlideFrameCount)
                                : new Point(TopCrawlSlideFrameCount, TopCrawlSlideFrameCount);

                            string headerStr = FormatDescription(GetAIH,
                                GetFontBySize(AddItemHeaderFontSize), hg, width, true);

                            // The fill brush takes the outline pen's color; both are disposed once
                            // the text is drawn.
                            using (Pen pen = FontColors.GetOutlinePenForAddItemH())
                            using (SolidBrush brush = new SolidBrush(pen.Color))
                            {
                                DrawPrettyText(hg, headerStr,
                                    AddItemHeaderFontSize, fontFamily,
                                    headerDrawPoint, TextFormatAI, brush, pen);
                            }
                        }
                        // The new bitmap is stored with the size measured earlier and the same
                        // keys IsValid checks, so later frames draw it without rendering the text
                        // again.
                        _spHeaderCache.Update(hCache, sizeHeader,
                            GetAIH, AddItemHeaderFontSize, width,
                            LineHeightMultiplier, FontColors.FontColorAddItemH);
                        graphics.DrawImage(hCache,
                            headerX - TopCrawlSlideFrameCount,
                            headerY - TopCrawlSlideFrameCount);
                    }
                }

                // The price band uses the same placement rules as the header band, based on its
                // own measured price size.
                int priceTextY = (priceRect.Height - (int)sizePrice.Height) / 2;
                Point pricePoint = TextFormatAI.Alignment == StringAlignment.Center
                    ? new Point(priceRect.X + priceRect.Width / 2, priceRect.Y + priceTextY)
                    : new Point(priceRect.X + 5, priceRect.Y + priceTextY);

                int priceX = pricePoint.X;
                int priceDrawY = pricePoint.Y;
                if (TextFormatAI.Alignment == StringAlignment.Center)
                    priceX -= (int)sizePrice.Width / 2;

                // ── Price cache ──
                if (_sPriceCache.IsValid(GetAI, AddItemPriceFontSize, width, LineHeightMultiplier, FontColors.FontColorAddItem))
                {
                    if (_sPriceCache.Bitmap != null)
                    {
                        graphics.DrawImage(_sPriceCache.Bitmap,
                            priceX - TopCrawlSlideFrameCount,
                            priceDrawY - TopCrawlSlideFrameCount);
                    }
                }
                else
                {
                    // The price bitmap gets the same TopCrawlSlideFrameCount padding as the header
                    // bitmap.
                    int pCacheW = (int)Math.Ceiling(sizePrice.Width) + TopCrawlSlideFrameCount * 2;
                    int pCacheH = (int)Math.Ceiling(sizePrice.Height) + TopCrawlSlideFrameCount * 2;
                    if (pCacheW > 0 && pCacheH > 0)
                    {
                        Bitmap pCache = new Bitmap(pCacheW, pCacheH);
                        using (Graphics pg = Graphics.FromImage(pCache))
                        {
                            pg.SmoothingMode = SmoothingMode.AntiAlias;
                            pg.TextRenderingHint = TextRenderingHint.AntiAlias;
                            pg.Clear(Color.Transparent);

                            Point priceDrawPoint = TextFormatAI.Alignment == StringAlignment.Center
                                ? new Point(pCacheW / 2, TopCrawlSlideFrameCount)
                                : new Point(TopCrawlSlideFrameCount, TopCrawlSlideFrameCount);

                            string priceStr = FormatDescription(GetAI,
                                GetFontBySize(AddItemPriceFontSize), pg, width, true);

                            using (Pen pen = FontColors.GetOutlinePenForAddItem())
                            using (SolidBrush brush = new SolidBrush(pen.Color))
                            {
                                DrawPrettyText(pg, priceStr,
                                    AddItemPriceFontSize, fontFamily,
                                    priceDrawPoint, TextFormatAI, brush, pen);
                            }
                        }
                        _sPriceCache.Update(pCache, sizePrice,
                            GetAI, AddItemPriceFontSize, width,
                            LineHeightMultiplier, FontColors.FontColorAddItem);
                        graphics.DrawImage(pCache,
                            priceX - TopCrawlSlideFrameCount,
                            priceDrawY - TopCrawlSlideFrameCount);
                    }
                }

                // Worked example: yOffset 100, header 30 px and price 20 px give a header band 100
                // to 134, a price band 133 to 157, and a return value of 159.
                int newYOffset = priceRect.Bottom + 2;

                // The block rectangle keeps the smallest top and left and the largest right seen
                // so far, and its bottom is always reset to the new y, so later calls start below
                // it.
                if (!_lastItemBlockRect.IsEmpty)
                {
                    int blockTop2 = Math.Min(_lastItemBlockRect.Top, headerRect.Top);
                    int blockLeft = Math.Min(_lastItemBlockRect.Left, headerRect.Left);
                    int blockRight = Math.Max(_lastItemBlockRect.Right, headerRect.Right);
                    _lastItemBlockRect = Rectangle.FromLTRB(blockLeft, blockTop2, blockRight, newYOffset);
                }
                else
                {
                    _lastItemBlockRect = Rectangle.FromLTRB(
                        headerRect.Left, headerRect.Top, headerRect.Right, newYOffset);
                }

                return newYOffset;
            }
            catch (Exception ex)
            {
                // Any drawing or caching error is written to the console and not rethrown.
                Console.WriteLine("Error: " + ex.Message);
                return yOffset;
            }
        }

        /// <summary>Draw Increment1. Returns new yOffset.</summary>
        public int DrawIncrements1(Graphics graphics, int yOffset)
        {
            // Draws the first increment band: formats and measures its text, paints IC1Image or a
            // white fill, and overlays cached text. It returns the band's bottom with no extra
            // gap.
            int srcStackW = GetMainStackWidth();
            // The width is clamped to at least 1, so the wrap width and cache width stay positive
            // even when delta_X is as wide as the stack.
            int width = Math.Max(1, srcStackW - delta_X);

            // Empty input skips formatting and measuring, but the band is still drawn at its 40 px
            // minimum height, with no text.
            string inc1Str = !string.IsNullOrEmpty(GetIncrement1)
                ? FormatDescription(GetIncrement1, GetFontBySize(Increment1FontSize),
                    graphics, width)
                : string.Empty;

            SizeF sizeInc1 = !string.IsNullOrEmpty(inc1Str)
                ? MeasureDescriptionSize(inc1Str, GetFontBySize(Increment1FontSize), graphics, width)
                : new SizeF(0, 0);

            // The band is at least 40 px tall; e.g. 25.3 px of text gives 26 + 8 = 34, raised to
            // 40, while 50.2 px gives 59.
            int inc1Height = Math.Max(40, (int)Math.Ceiling(sizeInc1.Height) + 8);
            Rectangle backgroundRect = new Rectangle(105 + safeXOffset, yOffset, srcStackW, inc1Height);

            // Without IC1Image the band is filled solid white.
            if (IC1Image != null)
            {
                DrawSlicedBackground(graphics, IC1Image, backgroundRect);
            }
            else
            {
                graphics.FillRectangle(Brushes.White, backgroundRect);
            }

            if (!string.IsNullOrEmpty(inc1Str))
            {
                Point point = TextFormatIncrement.Alignment == StringAlignment.Center
                    ? new Point(backgroundRect.X + backgroundRect.Width / 2,
                        backgroundRect.Y + (backgroundRect.Height - (int)sizeInc1.Height) / 2 + 3)
                    : new Point(backgroundRect.X + 5,
                        backgroundRect.Y + (backgroundRect.Height - (int)sizeInc1.Height) / 2 + 3);

                // The bitmap's left edge always follows drawX, whatever the alignment; centered
                // text is placed at the middle of a bitmap that spans the whole wrap width.
                int drawX = backgroundRect.X + 5;
                int drawY = point.Y;

                // The cache key uses the raw GetIncrement1 text, not the formatted string that is
                // measured and drawn.
                if (_inc1Cache.IsValid(GetIncrement1, Increment1FontSize, width, LineHeightMultiplier, FontColors.FontColorIncrement1))
                {
                    if (_inc1Cache.Bitmap != null)
                        graphics.DrawImage(_inc1Cache.Bitmap, drawX - delta_X, drawY - delta_X);
                }
                else
                {
                    // The bitmap is as wide as the wrap width, not the measured text, plus delta_X
                    // of padding on each side, e.g. a width of 400 with delta_X 10 gives 420.
                    int cacheW = width + delta_X * 2;
                    int cacheH = (int)Math.Ceiling(sizeInc1.Height) + delta_X * 2;
                    if (cacheW > 0 && cacheH > 0)
                    {
                        Bitmap cache = new Bitmap(cacheW, cacheH);
                        using (Graphics g = Graphics.FromImage(cache))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.TextRenderingHint = TextRenderingHint.AntiAlias;
                            g.Clear(Color.Transparent);

                            Point pt = TextFormatIncrement.Alignment == StringAlignment.Center
                                ? new Point(cacheW / 2, delta_X)
                                : new Point(delta_X, delta_X);

                            using (Pen pen = FontColors.GetOutlinePenForIncrement1())
                            using (SolidBrush brush = new SolidBrush(pen.Color))
                            {
                                DrawPrettyText(g, inc1Str,
                                    Increment1FontSize, fontFamily,
                                    pt, TextFormatIncrement, brush, pen);
                            }
                        }

                        _inc1Cache.Update(cache, sizeInc1,
                            GetIncrement1, Increment1FontSize,
                            width, LineHeightMultiplier, FontColors.FontColorIncrement1);
                        // The bitmap is shifted up and left by delta_X, so the text drawn at
                        // (delta_X, delta_X) inside it lands on drawX, drawY.
                        graphics.DrawImage(cache, drawX - delta_X, drawY - delta_X);
                    }
                }
            }

            // The next section starts right at this band's bottom edge.
            return backgroundRect.Y + backgroundRect.Height;
        }

        /// <summary>Draw Increment2. Returns new yOffset.</summary>
        public int DrawIncrements2(Graphics graphics, int yOffset)
        {
            // Mirrors DrawIncrements1 step for step, but uses the second increment's text, font
            // size, IC2Image, outline pen and _inc2Cache.
            int srcStackW = GetMainStackWidth();
            int width = Math.Max(1, srcStackW - delta_X);

            string inc2Str = !string.IsNullOrEmpty(GetIncrement2)
                ? FormatDescription(GetIncrement2, GetFontBySize(Increment2FontSize),
                    graphics, width)
                : string.Empty;

            SizeF sizeInc2 = !string.IsNullOrEmpty(inc2Str)
                ? MeasureDescriptionSize(inc2Str, GetFontBySize(Increment2FontSize), graphics, width)
                : new SizeF(0, 0);

            // The same 40 px minimum and 8 px text padding as the first increment band.
            int inc2Height = Math.Max(40, (int)Math.Ceiling(sizeInc2.Height) + 8);
            Rectangle backgroundRect = new Rectangle(105 + safeXOffset, yOffset, srcStackW, inc2Height);

            if (IC2Image != null)
            {
                DrawSlicedBackground(graphics, IC2Image, backgroundRect);
            }
            else
            {
                graphics.FillRectangle(Brushes.White, backgroundRect);
            }

            if (!string.IsNullOrEmpty(inc2Str))
            {
                Point point = TextFormatIncrement.Alignment == StringAlignment.Center
                    ? new Point(backgroundRect.X + backgroundRect.Width / 2,
                        backgroundRect.Y + (backgroundRect.Height - (int)sizeInc2.Height) / 2 + 3)
                    : new Point(backgroundRect.X + 5,
                        backgroundRect.Y + (backgroundRect.Height - (int)sizeInc2.Height) / 2 + 3);

                int drawX = backgroundRect.X + 5;
                int drawY = point.Y;

                // The cache is keyed on the raw GetIncrement2 text; the bitmap is drawn from the
                // same drawX, drawY shifted by delta_X.
                if (_inc2Cache.IsValid(GetIncrement2, Increment2FontSize, width, LineHeightMultiplier, FontColors.FontColorIncrement2))
                {
                    if (_inc2Cache.Bitmap != null)
                        graphics.DrawImage(_inc2Cache.Bitmap, drawX - delta_X, drawY - delta_X);
                }
                else
                {
                    int cacheW = width + delta_X * 2;
                    int cacheH = (int)Math.Ceiling(sizeInc2.Height) + delta_X * 2;
                    if (cacheW > 0 && cacheH > 0)
                    {
                        Bitmap cache = new Bitmap(cacheW, cacheH);
                        using (Graphics g = Graphics.FromImage(cache))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.TextRenderingHint = TextRenderingHint.AntiAlias;
                            g.Clear(Color.Transparent);

                            Point pt = TextFormatIncrement.Alignment == StringAlignment.Center
                                ? new Point(cacheW / 2, delta_X)
                                : new Point(delta_X, delta_X);

                            using (Pen pen = FontColors.GetOutlinePenForIncrement2())
                            using (SolidBrush brush = new SolidBrush(pen.Color))
                            {
                                DrawPrettyText(g, inc2Str,
                                    Increment2FontSize, fontFamily,
                                    pt, TextFormatIncrement, brush, pen);
                            }
                        }

                        _inc2Cache.Update(cache, sizeInc2,
                            GetIncrement2, Increment2FontSize,
                            width, LineHeightMultiplier, FontColors.FontColorIncrement2);
                        graphics.DrawImage(cache, drawX - delta_X, drawY - delta_X);
                    }
                }
            }

            return backgroundRect.Y + backgroundRect.Height;
        }

        /// <summary>
        /// Works out the bottom message's background height exactly as DrawBottomMessage does,
        /// reusing the cached size when valid, but without drawing or touching the cache.
        /// </summary>
        private int GetBottomMessageDrawHeight(Graphics graphics)
        {
            int srcStackW = GetMainStackWidth();
            // Null is treated as an empty string, so both the cache key and the measurement always
            // get a string.
            string bottomMessage = string.IsNullOrEmpty(GetBottomMessage) ? "" : GetBottomMessage;
            int width = srcStackW - 20;

            SizeF measured;
            if (_bottomMsgCache.IsValid(bottomMessage, BottomMessageFontSize, width, LineHeightMultiplier, FontColors.FontColorBottomMessage))
            {
                measured = _bottomMsgCache.Size;
            }
            else
            {
                string formatted = FormatDescription(bottomMessage,
                    GetFontBySize(BottomMessageFontSize), graphics, width);
                measured = MeasureDescriptionSize(formatted,
                    GetFontBySize(BottomMessageFontSize), graphics, width);
            }
            // Same rule as the drawn band, e.g. 45.2 px of text gives 46 + 8 = 54, and anything 32
            // px or shorter gives 40.
            return Math.Max(40, (int)Math.Ceiling(measured.Height) + 8);
        }

        /// <summary>
        /// Draws the bottom message band at finalYOffset, shifted down by the current slide offset.
        /// While the slide is running, drawing is clipped to the resting background area. Drawing
        /// finishes by moving the slide animation forward one frame.
        /// </summary>
        public void DrawBottomMessage(Graphics graphics, int finalYOffset)
        {
            int srcStackW = GetMainStackWidth();
            string bottomMessage = string.IsNullOrEmpty(GetBottomMessage) ? "" : GetBottomMessage;
            // The wrap width is 20 px narrower than the stack, which differs from the
            // delta_X-based width of the other bands.
            int width = srcStackW - 20;

            SizeF sizeBottomMessage;
            if (_bottomMsgCache.IsValid(bottomMessage, BottomMessageFontSize, width, LineHeightMultiplier, FontColors.FontColorBottomMessage))
            {
                sizeBottomMessage = _bottomMsgCache.Size;
            }
            else
            {
                string formatted = FormatDescription(bottomMessage,
                    GetFontBySize(BottomMessageFontSize), graphics, width);
                sizeBottomMessage = MeasureDescriptionSize(formatted,
                    GetFontBySize(BottomMessageFontSize), graphics, width);
            }

            int bottomMessageHeight = Math.Max(40, (int)Math.Ceiling(sizeBottomMessage.Height) + 8);
            // backgroundRect is the band's resting position; the slide offset is applied to a copy
            // of it.
            Rectangle backgroundRect = new Rectangle(105 + safeXOffset, finalYOffset, srcStackW, bottomMessageHeight);

            // The offset depends on the current slide frame, the hiding flag and the band height;
            // the final argument is passed as false.
            int slideOffset = CalculateVerticalSlideOffset(
                _bottomMessageSlideFrame,
                _bottomMessageSlideHiding,
                backgroundRect.Height,
                false);
            // visibleRect is shifted slideOffset downwards
            Rectangle visibleRect = backgroundRect;
            visibleRect.Y += slideOffset;

            // The clip area comes from the resting rectangle, not the shifted one, so the slide is
            // cut off at the band's final outline.
            Rectangle backgroundCapsRect = CalculateBottomMessageBackgroundRect(backgroundRect, BMImage);

            Region previousClip = null;
            // Clipping applies only while animation is enabled and the slide frame is still below
            // TopCrawlSlideFrameCount; otherwise the band draws unclipped.
            bool clippedToBackgroundCaps = BottomMessageAnimateEnabled
                && _bottomMessageSlideFrame < TopCrawlSlideFrameCount;
            if (clippedToBackgroundCaps)
            {
                // Graphics.Clip returns a copy of the current clip region, which is put back after
                // drawing.
                previousClip = graphics.Clip;
                // Intersect keeps any clip already set on the graphics and narrows it further.
                graphics.SetClip(backgroundCapsRect, CombineMode.Intersect);
            }

            if (BMImage != null)
            {
                // The background rectangle is computed from the shifted rectangle, so the
                // background slides together with the text.
                Rectangle visibleCapsRect = CalculateBottomMessageBackgroundRect(visibleRect, BMImage);
                // This slicer keeps the image's top and bottom caps even when the band is shorter
                // than the image.
                DrawSlicedBackgroundPreserveVerticalCaps(graphics, BMImage, visibleCapsRect);
            }
            else
            {
                graphics.FillRectangle(Brushes.White, visibleRect);
            }

            // The text is centered vertically in the shifted band and then moved 3 px down.
            int messageTextY = visibleRect.Y + (visibleRect.Height - (int)Math.Ceiling(sizeBottomMessage.Height)) / 2 + 3;
            Point point = TextFormatBottomMessage.Alignment == StringAlignment.Center
                ? new Point(visibleRect.X + visibleRect.Width / 2, messageTextY)
                : new Point(visibleRect.X, messageTextY);

            int textX = point.X;
            int textY = point.Y;
            if (TextFormatBottomMessage.Alignment == StringAlignment.Center)
                textX -= (int)sizeBottomMessage.Width / 2;

            // The second IsValid check normally matches the first, since none of its keys change
            // between the two checks.
            if (_bottomMsgCache.IsValid(bottomMessage, BottomMessageFontSize, width, LineHeightMultiplier, FontColors.FontColorBottomMessage))
            {
                if (_bottomMsgCache.Bitmap != null)
                    graphics.DrawImage(_bottomMsgCache.Bitmap, textX - delta_X, textY - delta_X);
            }
            else
            {
                // The bitmap is 20 px larger than the measured text in each dimension; the text is
                // drawn at (delta_X, delta_X) inside it, and the bitmap is shifted back by
                // delta_X.
                int cacheW = (int)Math.Ceiling(sizeBottomMessage.Width) + 20;
                int cacheH = (int)Math.Ceiling(sizeBottomMessage.Height) + 20;
                if (cacheW > 0 && cacheH > 0)
                {
                    Bitmap cache = new Bitmap(cacheW, cacheH);
                    using (Graphics g = Graphics.FromImage(cache))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        g.Clear(Color.Transparent);

                        string formatted = FormatDescription(bottomMessage,
                            GetFontBySize(BottomMessageFontSize), g, width);

                        Point pt = TextFormatBottomMessage.Alignment == StringAlignment.Center
                            ? new Point(cacheW / 2, delta_X)
                            : new Point(delta_X, delta_X);

                        using (Pen pen = FontColors.GetOutlinePenForBottomMessage())
                        using (SolidBrush brush = new SolidBrush(pen.Color))
                        {
                            DrawPrettyText(g, formatted,
                                BottomMessageFontSize, fontFamily,
                                pt, TextFormatBottomMessage, brush, pen);
                        }
                    }

                    // The cache is keyed on the raw message text, with null already turned into an
                    // empty string.
                    _bottomMsgCache.Update(cache, sizeBottomMessage,
                        bottomMessage, BottomMessageFontSize,
                        width, LineHeightMultiplier, FontColors.FontColorBottomMessage);
                    graphics.DrawImage(cache, textX - delta_X, textY - delta_X);
                }
            }

            // The earlier clip is restored only when one was saved, so an unclipped draw leaves
            // the graphics clip as it was.
            if (clippedToBackgroundCaps && previousClip != null)
                graphics.Clip = previousClip;

            // The frame advances after drawing, so this call drew with the frame value from before
            // the advance.
            AdvanceBottomMessageSlideFrame();
        }

        /// <summary>
        /// Draws the lower third so that it ends at a fixed bottom edge: either one combined
        /// section, or web, phone and L3 sections stacked upward.
        /// </summary>
        public void DrawLowerThird(Graphics graphics)
        {
            int l3StackW = GetLowerThirdStackWidth();
            // 1030 is the bottom edge of the whole lower third, in frame pixels.
            int drawTop = 1030;

            // In combined mode the separate section heights are never measured.
            if (SingleL3Combined)
            {
                DrawSingleL3Section(graphics, l3StackW, drawTop);
                return;
            }

            // All three heights are measured before any drawing, because each section's top
            // depends on the heights of the sections below it.
            int webHeight = GetWebSectionHeight(graphics);
            int phoneHeight = GetPhoneSectionHeight(graphics);
            int l3Height = GetL3SectionHeight(graphics);

            // Web is the last element; phone stacks above it; L3 stacks above phone.
            int webTop = drawTop - webHeight;
            // Worked example: heights of 40, 50 and 60 give webTop 990, phoneTop 940 and l3Top
            // 880.
            int phoneTop = webTop - phoneHeight;
            int l3Top = phoneTop - l3Height;

            // Sections are drawn bottom to top, so where they overlap, a later section paints over
            // an earlier one.
            DrawWebSection(graphics, l3StackW, webTop);
            DrawPhoneSection(graphics, l3StackW, phoneTop);
            DrawL3Section(graphics, l3StackW, l3Top);
        }

        /// <summary>
        /// Returns 0 for a missing image or one with no height, so callers can use the result
        /// directly as a fallback height.
        /// </summary>
        private int GetLowerThirdImageHeight(Image backgroundImage)
        {
            if (backgroundImage == null || backgroundImage.Height <= 0)
                return 0;

            return backgroundImage.Height;
        }

        private int GetRenderedLineCount(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 1;

            // "\r\n" is listed first so that a Windows line break counts as one break and not two;
            // empty entries are kept, so "a\n" counts 2 lines and null or empty text counts 1.
            return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Length;
        }

        private int GetLowerThirdSectionHeight(Graphics graphics, Image backgroundImage, string formattedText, Font font, int padding)
        {
            // The image height is only a fallback, used when no text height can be measured.
            int imageHeight = GetLowerThirdImageHeight(backgroundImage);
            int textHeight = 0;

            if (graphics != null && font != null)
            {
                // Text height is the rounded-up measured height plus padding, e.g. 37.2 px with
                // padding 1 gives 39; null text is measured as an empty string.
                textHeight = (int)Math.Ceiling(graphics.MeasureString(formattedText ?? string.Empty, font).Height) + padding;
            }

            // This happens when graphics or font is null, or when a negative padding cancels out
            // the text height.
            if (textHeight <= 0)
                return imageHeight;

            return textHeight;
        }

        private void DrawClippedToRect(Graphics graphics, Rectangle clipRect, Action drawAction)
        {
            if (graphics == null || drawAction == null)
                return;

            // The full graphics state is saved, so the clip and any other changes made by
            // drawAction are undone afterwards.
            GraphicsState state = graphics.Save();
            try
            {
                // SetClip replaces the current clip instead of intersecting it, so the action can
                // draw anywhere inside clipRect.
                graphics.SetClip(clipRect);
                drawAction();
            }
            finally
            {
                // The state is restored in finally, so the clip is reset even if drawAction
                // throws.
                graphics.Restore(state);
            }
        }

        private void DrawLowerThirdBackground(Graphics graphics, Image backgroundImage,
            Rectangle targetRect, bool pinTopWhenCropped = true)
        {
            // Passes straight through to DrawSlicedBackground with no image attributes.
            DrawSlicedBackground(graphics, backgroundImage, targetRect, pinTopWhenCropped);
        }

        private void DrawImagePart(Graphics graphics, Image backgroundImage,
            Rectangle sourceRect, Rectangle destinationRect,
            ImageAttributes imageAttributes = null)
        {
            // Slices that come out zero-sized, such as a middle column when the caps fill the
            // whole width, are skipped here and never reach DrawImage.
            if (sourceRect.Width <= 0 || sourceRect.Height <= 0 ||
                destinationRect.Width <= 0 || destinationRect.Height <= 0)
                return;

            if (imageAttributes == null)
            {
                // Both rectangles are in pixels; the source slice is stretched to fill the
                // destination.
                graphics.DrawImage(backgroundImage, destinationRect, sourceRect, GraphicsUnit.Pixel);
            }
            else
            {
                // With image attributes, the overload that takes separate source coordinates is
                // used, since it is the one that accepts them.
                graphics.DrawImage(backgroundImage, destinationRect,
                    sourceRect.X, sourceRect.Y,
                    sourceRect.Width, sourceRect.Height,
                    GraphicsUnit.Pixel, imageAttributes);
            }
        }

        /// <summary>
        /// Three-slice drawing along the width: the left and right caps keep their pixel width, and
        /// only the middle column is stretched; every slice is stretched to the target height.
        /// </summary>
        private void DrawHorizontalSlicedBackground(Graphics graphics, Image backgroundImage,
            Rectangle sourceRect, Rectangle targetRect,
            ImageAttributes imageAttributes = null)
        {
            // The cap is half the full image height, no more than a third of the source width and
            // half the target width; e.g. a 300x60 image into a 500 px target gives a cap of 30.
            int cap = Math.Min(backgroundImage.Height / 2, sourceRect.Width / 3);
            cap = Math.Min(cap, targetRect.Width / 2);

            // A target narrower than 2 px, or a source narrower than 3 px, gets a cap of 0, and
            // the whole source is then stretched in one piece.
            if (cap <= 0)
            {
                DrawImagePart(graphics, backgroundImage, sourceRect, targetRect, imageAttributes);
                return;
            }

            // The right cap shrinks so that both caps fit, e.g. with a cap of 20 a 40 px target
            // leaves a middle of 0, which DrawImagePart skips.
            int rightCap = Math.Min(cap, targetRect.Width - cap);
            // The source middle is at least 1 px wide, so there is always something to stretch
            // even when the caps use up the whole source width.
            int sourceMiddleWidth = Math.Max(1, sourceRect.Width - cap - rightCap);
            int destinationMiddleWidth = Math.Max(0, targetRect.Width - cap - rightCap);
            int sourceRightX = sourceRect.Right - rightCap;
            int destinationMiddleX = targetRect.X + cap;
            int destinationRightX = targetRect.Right - rightCap;

            DrawImagePart(graphics, backgroundImage,
                new Rectangle(sourceRect.X, sourceRect.Y, cap, sourceRect.Height),
                new Rectangle(targetRect.X, targetRect.Y, cap, targetRect.Height),
                imageAttributes);
            DrawImagePart(graphics, backgroundImage,
                new Rectangle(sourceRect.X + cap, sourceRect.Y, sourceMiddleWidth, sourceRect.Height),
                new Rectangle(destinationMiddleX, targetRect.Y, destinationMiddleWidth, targetRect.Height),
                imageAttributes);
            DrawImagePart(graphics, backgroundImage,
                new Rectangle(sourceRightX, sourceRect.Y, rightCap, sourceRect.Height),
                new Rectangle(destinationRightX, targetRect.Y, rightCap, targetRect.Height),
                imageAttributes);
        }

        private void DrawSlicedBackground(Graphics graphics, Image backgroundImage, Rectangle targetRect,
            bool pinTopWhenCropped = true,
            ImageAttributes imageAttributes = null)
        {
            if (graphics == null || backgroundImage == null ||
                targetRect.Width <= 0 || targetRect.Height <= 0)
                return;

            int sourceWidth = backgroundImage.Width;
            int sourceHeight = backgroundImage.Height;
            if (sourceWidth <= 0 || sourceHeight <= 0)
                return;

            void DrawPart(Rectangle sourceRect, Rectangle destinationRect)
            {
                DrawImagePart(graphics, backgroundImage, sourceRect, destinationRect, imageAttributes);
            }

            // When the target is no taller than the image, a band of the target's height is cut
            // from the image and only sliced sideways, so its height is never scaled.
            if (targetRect.Height <= sourceHeight)
            {
                // When we only need slices of the same shape, a horizontal
                // slice is simpler and cheaper. Preserve top or bottom height.
                int cropHeight = Math.Min(targetRect.Height, sourceHeight);
                // Pinning the top takes rows from y = 0; otherwise the band comes from the bottom,
                // e.g. a 34 px target from a 60 px image takes rows 26 to 59.
                int cropY = pinTopWhenCropped ? 0 : sourceHeight - cropHeight;
                DrawHorizontalSlicedBackground(graphics, backgroundImage,
                    new Rectangle(0, cropY, sourceWidth, cropHeight), targetRect,
                    imageAttributes);
                return;
            }

            // For taller targets the corner width is limited to the image height, a third of the
            // image width and half the target width.
            int dstCornerWidth = Math.Min(sourceHeight, sourceWidth / 3);
            dstCornerWidth = Math.Min(dstCornerWidth, targetRect.Width / 2);

            // The top and bottom caps are at most a third of the image height and half the target
            // height, e.g. 20 px for a 60 px image in a 100 px target.
            int dstVerticalCap = Math.Min(sourceHeight / 3, targetRect.Height / 2);

            // A zero corner or cap, as with an image under 3 px tall or wide, makes the whole
            // image stretch over the target; that fallback ignores the image attributes.
            if (dstCornerWidth <= 0 || dstVerticalCap <= 0)
            {
                graphics.DrawImage(backgroundImage, targetRect);
                return;
            }

            // The right and bottom caps are cut down so that they never overlap the left and top
            // caps on small targets.
            int dstRightCap = Math.Min(dstCornerWidth, targetRect.Width - dstCornerWidth);
            int dstBottomCap = Math.Min(dstVerticalCap, targetRect.Height - dstVerticalCap);

            // Worked example: a 300x60 image in a 500x100 target gives corners of 60x20 and a
            // source middle of 180x20 stretched to 380x60.
            int sourceMiddleWidth = Math.Max(1, sourceWidth - dstCornerWidth - dstRightCap);
            int sourceMiddleHeight = Math.Max(1, sourceHeight - dstVerticalCap - dstBottomCap);
            int dstMiddleWidth = Math.Max(0, targetRect.Width - dstCornerWidth - dstRightCap);
            int dstMiddleHeight = Math.Max(0, targetRect.Height - dstVerticalCap - dstBottomCap);

            int srcRightX = sourceWidth - dstRightCap;
            int srcBottomY = sourceHeight - dstBottomCap;
            int dstMiddleX = targetRect.X + dstCornerWidth;
            int dstRightX = targetRect.Right - dstRightCap;
            int dstMiddleY = targetRect.Y + dstVerticalCap;
            int dstBottomY = targetRect.Bottom - dstBottomCap;

            // Top row: the corners are copied at 1:1 size and the top edge is stretched only in
            // width.
            DrawPart(new Rectangle(0, 0, dstCornerWidth, dstVerticalCap), new Rectangle(targetRect.X, targetRect.Y, dstCornerWidth, dstVerticalCap));
            DrawPart(new Rectangle(dstCornerWidth, 0, sourceMiddleWidth, dstVerticalCap), new Rectangle(dstMiddleX, targetRect.Y, dstMiddleWidth, dstVerticalCap));
            DrawPart(new Rectangle(srcRightX, 0, dstRightCap, dstVerticalCap), new Rectangle(dstRightX, targetRect.Y, dstRightCap, dstVerticalCap));

            // Middle row: the side edges are stretched only in height and the center is stretched
            // both ways.
            DrawPart(new Rectangle(0, dstVerticalCap, dstCornerWidth, sourceMiddleHeight), new Rectangle(targetRect.X, dstMiddleY, dstCornerWidth, dstMiddleHeight));
            DrawPart(new Rectangle(dstCornerWidth, dstVerticalCap, sourceMiddleWidth, sourceMiddleHeight), new Rectangle(dstMiddleX, dstMiddleY, dstMiddleWidth, dstMiddleHeight));
            DrawPart(new Rectangle(srcRightX, dstVerticalCap, dstRightCap, sourceMiddleHeight), new Rectangle(dstRightX, dstMiddleY, dstRightCap, dstMiddleHeight));

            // Bottom row: the source rows are taken from the bottom of the image to match the
            // bottom cap's height.
            DrawPart(new Rectangle(0, srcBottomY, dstCornerWidth, dstBottomCap), new Rectangle(targetRect.X, dstBottomY, dstCornerWidth, dstBottomCap));
            DrawPart(new Rectangle(dstCornerWidth, srcBottomY, sourceMiddleWidth, dstBottomCap), new Rectangle(dstMiddleX, dstBottomY, dstMiddleWidth, dstBottomCap));
            DrawPart(new Rectangle(srcRightX, srcBottomY, dstRightCap, dstBottomCap), new Rectangle(dstRightX, dstBottomY, dstRightCap, dstBottomCap));
        }

        /// <summary>
        /// Always nine-slices, even when the target is shorter than the image, so the top and
        /// bottom caps stay and the middle rows are the ones that shrink or disappear.
        /// </summary>
        private void DrawSlicedBackgroundPreserveVerticalCaps(Graphics graphics,
            Image backgroundImage, Rectangle targetRect,
            ImageAttributes imageAttributes = null)
        {
            if (graphics == null || backgroundImage == null ||
                targetRect.Width <= 0 || targetRect.Height <= 0)
                return;

            int sourceWidth = backgroundImage.Width;
            int sourceHeight = backgroundImage.Height;
            if (sourceWidth <= 0 || sourceHeight <= 0)
                return;

            void DrawPart(Rectangle sourceRect, Rectangle destinationRect)
            {
                DrawImagePart(graphics, backgroundImage, sourceRect, destinationRect, imageAttributes);
            }

            // Unlike DrawSlicedBackground, the corner width is limited to half the image height
            // instead of the full height.
            int dstCornerWidth = Math.Min(sourceHeight / 2, sourceWidth / 3);
            dstCornerWidth = Math.Min(dstCornerWidth, targetRect.Width / 2);

            // On short targets the caps shrink to half the target height, e.g. a 40 px target from
            // a 60 px image gives 20 px caps.
            int dstVerticalCap = Math.Min(sourceHeight / 3, targetRect.Height / 2);

            // The fallback stretches the whole image through DrawImagePart, so the image
            // attributes still apply.
            if (dstCornerWidth <= 0 || dstVerticalCap <= 0)
            {
                DrawImagePart(graphics, backgroundImage,
                    new Rectangle(0, 0, sourceWidth, sourceHeight), targetRect, imageAttributes);
                return;
            }

            // With that 40 px example the bottom cap is also 20, leaving a destination middle
            // height of 0, so the image's middle 20 rows are not drawn at all.
            int dstRightCap = Math.Min(dstCornerWidth, targetRect.Width - dstCornerWidth);
            int dstBottomCap = Math.Min(dstVerticalCap, targetRect.Height - dstVerticalCap);

            int sourceMiddleWidth = Math.Max(1, sourceWidth - dstCornerWidth - dstRightCap);
            // The source middle is at least 1 px tall, even when the two caps cover the whole
            // image.
            int sourceMiddleHeight = Math.Max(1, sourceHeight - dstVerticalCap - dstBottomCap);
            int dstMiddleWidth = Math.Max(0, targetRect.Width - dstCornerWidth - dstRightCap);
            int dstMiddleHeight = Math.Max(0, targetRect.Height - dstVerticalCap - dstBottomCap);

            int srcRightX = sourceWidth - dstRightCap;
            int srcBottomY = sourceHeight - dstBottomCap;
            int dstMiddleX = targetRect.X + dstCornerWidth;
            int dstRightX = targetRect.Right - dstRightCap;
            int dstMiddleY = targetRect.Y + dstVerticalCap;
            int dstBottomY = targetRect.Bottom - dstBottomCap;

            DrawPart(new Rectangle(0, 0, dstCornerWidth, dstVerticalCap), new Rectangle(targetRect.X, targetRect.Y, dstCornerWidth, dstVerticalCap));
            DrawPart(new Rectangle(dstCornerWidth, 0, sourceMiddleWidth, dstVerticalCap), new Rectangle(dstMiddleX, targetRect.Y, dstMiddleWidth, dstVerticalCap));
            DrawPart(new Rectangle(srcRightX, 0, dstRightCap, dstVerticalCap), new Rectangle(dstRightX, targetRect.Y, dstRightCap, dstVerticalCap));

            DrawPart(new Rectangle(0, dstVerticalCap, dstCornerWidth, sourceMiddleHeight), new Rectangle(targetRect.X, dstMiddleY, dstCornerWidth, dstMiddleHeight));
            DrawPart(new Rectangle(dstCornerWidth, dstVerticalCap, sourceMiddleWidth, sourceMiddleHeight), new Rectangle(dstMiddleX, dstMiddleY, dstMiddleWidth, dstMiddleHeight));
            DrawPart(new Rectangle(srcRightX, dstVerticalCap, dstRightCap, sourceMiddleHeight), new Rectangle(dstRightX, dstMiddleY, dstRightCap, dstMiddleHeight));

            DrawPart(new Rectangle(0, srcBottomY, dstCornerWidth, dstBottomCap), new Rectangle(targetRect.X, dstBottomY, dstCornerWidth, dstBottomCap));
            DrawPart(new Rectangle(dstCornerWidth, srcBottomY, sourceMiddleWidth, dstBottomCap), new Rectangle(dstMiddleX, dstBottomY, dstMiddleWidth, dstBottomCap));
            DrawPart(new Rectangle(srcRightX, srcBottomY, dstRightCap, dstBottomCap), new Rectangle(dstRightX, dstBottomY, dstRightCap, dstBottomCap));
        }

        // ── L3 section-height helpers ──────

        private int GetWebSectionHeight(Graphics graphics)
        {
            // An empty web text is replaced with a fixed placeholder, so the section always
            // measures at least one line of text.
            string webText = string.IsNullOrEmpty(GetWeb) ? "store.example" : GetWeb;
            Font webFont = GetFontBySize(WebFontSize);
            // The wrap width is the lower-third stack width minus 20, but never less than 1.
            int width = Math.Max(1, GetLowerThirdStackWidth() - 20);
            string formattedWeb = FormatDescription(webText, webFont, graphics, width);
            // WBImage only supplies the height when the text cannot be measured; the padding is 1
            // px.
            return GetLowerThirdSectionHeight(graphics, WBImage, formattedWeb, webFont, 1);
        }

        private int GetPhoneSectionHeight(Graphics graphics)
        {
            // The phone text gets a fixed placeholder when empty and, unlike the web and L3 text,
            // is measured without being formatted to a wrap width.
            string phoneText = string.IsNullOrEmpty(GetPhone) ? "800-555-0100" : GetPhone;
            Font phoneFont = GetFontBySize(PhoneFontSize);
            return GetLowerThirdSectionHeight(graphics, FNImage, phoneText, phoneFont, 1);
        }

        private int GetL3SectionHeight(Graphics graphics)
        {
            // An empty L3 text is replaced with a short placeholder, so the section keeps a
            // one-line height.
            string l3Text = string.IsNullOrEmpty(GetL3) ? "--" : GetL3;
            int width = Math.Max(1, GetLowerThirdStackWidth() - 20);
            Font l3Font = GetFontBySize(L3FontSize);
            string formattedL3 = FormatDescription(l3Text, l3Font, graphics, width);
            // The L3 section is padded by delta_X instead of 1 px, with L3Image as the height
            // fallback.
            return GetLowerThirdSectionHeight(graphics, L3Image, formattedL3, l3Font, delta_X);
        }
    }
}
