/*
 * Renders the single-item lower-third layout and runs one NDI send loop per separate crawl output.
 * StartCrawlLoop gives each SeparateCrawlContext a background thread that owns a Sender and a ring
 * of three VideoFrames. Each frame's buffer is wrapped in a GDI+ Bitmap, drawn through
 * DrawSeparateCrawlInternal, sent only when something was drawn, and paced to the advertised frame
 * rate. UpdateSeparateCrawlOutputs starts or stops the 16x9 and 4x3 contexts from the output
 * flags, and StopCrawlLoop joins the thread before disposing. DrawItemSimpleLower stacks an
 * alternate item block directly above the lower-third stack, and DrawSingleItem lays out item
 * number, description, price header and price rows top-down, drawing text through bitmap caches
 * and recording _lastItemBlockRect.
 */
using backup;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using NewTek;
using NewTek.NDI;
using RR;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BrineTra.Properties;
using BinaryReader = backup.BinaryReader;
using BinaryWriter = backup.BinaryWriter;
using Button = System.Windows.Forms.Button;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        /// <summary>
        /// Starts the worker thread for one crawl output. Every NDI and GDI+ object the loop uses
        /// is created on that thread, so the caller returns at once and init failures surface only
        /// in the console log.
        /// </summary>
        private void StartCrawlLoop(SeparateCrawlContext context)
        {
            // Null and already-running contexts are ignored, so UpdateSeparateCrawlOutputs can
            // call this on every update without spawning a second thread.
            if (context == null || context.RunLoop) return;
            // Set before the thread exists so that a second call made before the thread gets going
            // still sees RunLoop and returns.
            context.RunLoop = true;

            context.Thread = new Thread(() =>
            {
                try
                {
                    // The Sender is named after the context's SourceName; this is the name
                    // receivers see for the output. The loop below paces frames itself with
                    // Stopwatch.
                    context.Sender = new Sender(context.SourceName, false, false, null, context.SourceName);
                    // The thread keeps its own copy of CRImage, or null when there is none, so it
                    // does not share that Image object with other drawing code.
                    context.BackgroundImage = CRImage != null ? (Image)CRImage.Clone() : null;

                    // Three buffers are rotated so that the frame being drawn is never the one
                    // handed to Send in the previous iteration.
                    context.VideoFrames = new VideoFrame[3];
                    context.FrameBitmaps = new Bitmap[3];
                    context.FrameGraphicses = new Graphics[3];

                    for (int i = 0; i < 3; i++)
                    {
                        // Each frame is xres by yres at frame_rate_N/frame_rate_D, progressive.
                        // The same fixed aspect value is passed for both contexts.
                        context.VideoFrames[i] = new VideoFrame(
                            xres,
                            yres,
                            1.7777778f,
                            frame_rate_N,
                            frame_rate_D,
                            NewTek.NDIlib.frame_format_type_e.frame_format_type_progressive
                        );

                        // The Bitmap wraps the VideoFrame's own BufferPtr with its stride, so
                        // drawing into it writes straight into the NDI buffer with no copy. The
                        // premultiplied ARGB format must match the layout the frame buffer is sent
                        // with.
                        context.FrameBitmaps[i] = new Bitmap(
                            context.VideoFrames[i].Width,
                            context.VideoFrames[i].Height,
                            context.VideoFrames[i].Stride,
                            PixelFormat.Format32bppPArgb,
                            context.VideoFrames[i].BufferPtr
                        );

                        // One Graphics per buffer is created here and reused every frame. The
                        // quality settings below are therefore set only once.
                        context.FrameGraphicses[i] = Graphics.FromImage(context.FrameBitmaps[i]);
                        context.FrameGraphicses[i].SmoothingMode = SmoothingMode.HighQuality;
                        context.FrameGraphicses[i].TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                        context.FrameGraphicses[i].PixelOffsetMode = PixelOffsetMode.HighQuality;
                    }
                }
                catch (Exception ex)
                {
                    // On init failure RunLoop is cleared so that a later StartCrawlLoop call can
                    // retry. The thread ends without entering the loop.
                    Console.WriteLine($"Failed to init {context.SourceName} Sender: " + ex.Message);
                    context.RunLoop = false;
                    return;
                }

                // ticksPerFrame is the frame period in Stopwatch ticks. For example, a Frequency
                // of 10,000,000 at 30 fps gives 333,333.33 ticks. The cast at the end of each
                // iteration truncates this to 333,333.
                double advertisedFps = GetAdvertisedFrameRate();
                double ticksPerFrame = System.Diagnostics.Stopwatch.Frequency / advertisedFps;
                // The first deadline is "now", so the first frame goes out without waiting.
                long nextFrameTicks = System.Diagnostics.Stopwatch.GetTimestamp();

                // RunLoop is cleared from another thread by StopCrawlLoop; the loop sees it at the
                // start of the next iteration.
                while (context.RunLoop)
                {
                    try
                    {
                        // The index is advanced before drawing, and the modulo keeps it in 0..2.
                        // For example, 2 wraps to 0.
                        context.BufferIndex = (context.BufferIndex + 1) % context.VideoFrames.Length;

                        // These current-frame fields are what DrawSeparateCrawlInternal draws
                        // through, so they must point at the chosen buffer before it is called.
                        context.VideoFrame = context.VideoFrames[context.BufferIndex];
                        context.FrameBitmap = context.FrameBitmaps[context.BufferIndex];
                        context.FrameGraphics = context.FrameGraphicses[context.BufferIndex];

                        // The buffer still holds the frame drawn three iterations ago. Clearing it
                        // to transparent stops leftovers showing and keeps the output's alpha.
                        context.FrameGraphics.Clear(Color.Transparent);

                        // When nothing was drawn, the frame is not sent, but the pacing below
                        // still runs, so the loop keeps its schedule.
                        bool drewOutput = DrawSeparateCrawlInternal(context);
                        
                        if (drewOutput)
                        {
                            context.Sender.Send(context.VideoFrame);
                        }

                        // Frame pacing: sleep while more than 1 ms remains, then spin-wait
                        // until the next frame is due.
                        long currentTicks = System.Diagnostics.Stopwatch.GetTimestamp();
                        // When the loop is already past its deadline there is no wait at all.
                        // Because the deadline still advances by only one frame, a late loop runs
                        // iterations back-to-back until it is ahead again.
                        if (currentTicks < nextFrameTicks)
                        {
                            // The remaining time is truncated to whole milliseconds. For example,
                            // 12.7 ms left gives 12.
                            int msRemaining = (int)((nextFrameTicks - currentTicks) * 1000L / System.Diagnostics.Stopwatch.Frequency);
                            // Sleeping one millisecond less than remains absorbs Sleep's coarse
                            // granularity. With 12 ms left the thread sleeps 11 and spins the
                            // rest; with 1 ms or less it only spins.
                            if (msRemaining > 1)
                            {
                                Thread.Sleep(msRemaining - 1);
                            }
                            while (System.Diagnostics.Stopwatch.GetTimestamp() < nextFrameTicks) { }
                        }
                        // The deadline advances from the previous deadline, not from the current
                        // time. Per-frame overhead therefore does not push the schedule later.
                        nextFrameTicks += (long)ticksPerFrame;
                    }
                    catch (ThreadAbortException) { break; }
                    catch (Exception)
                    {
                        // On any other failure while drawing or sending, the thread waits about 16
                        // ms and goes on to the next buffer. The deadline is not advanced on this
                        // path, so the next iteration runs without a pacing wait.
                        Thread.Sleep(16);
                    }
                }

                // Disposal happens on the loop thread after the loop exits, so the Sender and
                // buffers are released by the thread that used them.
                context.Dispose();

            });

            // As a background thread it does not keep the process alive. Above-normal priority
            // helps the sleep-and-spin pacing hit its deadlines.
            context.Thread.IsBackground = true;
            context.Thread.Priority = ThreadPriority.AboveNormal;
            context.Thread.Start();
        }

        /// <summary>
        /// Stops both crawl outputs, 16x9 first and then 4x3.
        /// </summary>
        private void StopCrawlLoop()
        {
            StopCrawlLoop(_crawl16x9);
            StopCrawlLoop(_crawl4x3);
        }

        /// <summary>
        /// Clears RunLoop and waits for the thread to finish its current frame and exit before
        /// Dispose runs, so nothing is disposed while the thread may still be drawing.
        /// </summary>
        private void StopCrawlLoop(SeparateCrawlContext context)
        {
            if (context == null) return;
            // Join blocks the caller until the current iteration ends, which can include up to one
            // frame of pacing wait.
            context.RunLoop = false;
            if (context.Thread != null && context.Thread.IsAlive)
                context.Thread.Join();
            // Dispose runs here even when the thread was never started or had already ended, for
            // example after an init failure.
            context.Dispose();
        }

        /// <summary>
        /// Each output runs only when separate crawl output is on, live output is allowed, and that
        /// output's own aspect flag is set. Otherwise it is stopped. Both outputs are re-evaluated
        /// on every call.
        /// </summary>
        private void UpdateSeparateCrawlOutputs(bool liveOutputAllowed)
        {
            bool enable16x9 = UseSeparateCrawlOutput && liveOutputAllowed && Output16x9Enabled;
            bool enable4x3 = UseSeparateCrawlOutput && liveOutputAllowed && Output4x3Enabled;

            if (enable16x9) StartCrawlLoop(_crawl16x9);
            else StopCrawlLoop(_crawl16x9);

            if (enable4x3) StartCrawlLoop(_crawl4x3);
            else StopCrawlLoop(_crawl4x3);
        }

        /// <summary>
        /// Draws the alternate item block above the lower third.
        /// Returns the vertical offset after the block, the text position, the price size and the block height.
        /// </summary>
        public (int newOffset, System.Drawing.Point textPosition, SizeF priceSize, int itemAltHeight) DrawItemSimpleLower(
            Graphics graphics,
            int yOffset,
            Rectangle webRect)
        {
            // The background is drawn first because it fixes the block rectangle, and the text is
            // then laid out inside that rectangle.
            var (itemAltBlockRect, altHeights, itemAltHeight) =
                DrawItemSimpleLowerBackground(graphics, webRect);

            var (newOffset, textPosition) =
                DrawItemSimpleLowerText(graphics, itemAltBlockRect);

            // The price-size slot carries the measurement taken during the background pass, at
            // PriceFontSize. newOffset is the y value DrawItemAlt returned after its text.
            return (newOffset, textPosition, altHeights, itemAltHeight);
        }

        private (Rectangle webBlockRect, SizeF altHeights, int itemAltHeight)
            DrawItemSimpleLowerBackground(Graphics graphics, Rectangle webRect)
        {
            int mainStackWidth = GetAltItemStackWidth();
            // The price is measured with the plain PriceFontSize font. This size is passed back to
            // the caller unchanged.
            SizeF altHeights = graphics.MeasureString(GetPrice, GetFontBySize(PriceFontSize));
            int itemAltHeight = GetLowerAltItemHeight(graphics);
            // The block sits directly above the lower-third stack. For example, with the stack top
            // at 830 and a block height of 120, the block's top is 710.
            int itemAltBlockTopY = GetLowerThirdStackTop(graphics, webRect) - itemAltHeight;

            Rectangle itemAltBlockRect = new Rectangle(webRect.Left, itemAltBlockTopY, mainStackWidth, itemAltHeight);

            Bitmap dsLower = DSImage;
            if (dsLower != null)
            {
                // Only the top slice of DSImage is used, capped at the image's own height so the
                // source rectangle never reaches past the bitmap when the block is taller.
                int sliceHeight = Math.Min(itemAltBlockRect.Height, dsLower.Height);
                Rectangle srcSlice = new Rectangle(0, 0, dsLower.Width, sliceHeight);
                // The slice is stretched to fill the block rectangle. DrawBottomSampleTail then
                // works with the same slice height.
                graphics.DrawImage(dsLower, itemAltBlockRect, srcSlice, GraphicsUnit.Pixel);
                DrawBottomSampleTail(graphics, dsLower, itemAltBlockRect, 20, sliceHeight);
            }
            else
            {
                // White is the fallback background when no DSImage is loaded.
                graphics.FillRectangle(Brushes.White, itemAltBlockRect);
            }

            // This is a provisional value; DrawItemSimpleLowerText replaces it once the text
            // height is known.
            _lastItemBlockRect = itemAltBlockRect;
            return (itemAltBlockRect, altHeights, itemAltHeight);
        }

        private (int newOffset, Point textPosition) DrawItemSimpleLowerText(
            Graphics graphics,
            Rectangle combinedRect)
        {
            // DrawItemAlt lays out the item number, price header and price starting at the block's
            // top. It returns the y after its text and the item-number position.
            var (y2, itemAltNumXY) = DrawItemAlt(
                graphics,
                GetItemNum,
                GetPriceH,
                GetPrice,
                combinedRect,
                combinedRect.Y);

            // The recorded block grows to the text's bottom when the text runs past the
            // background, and never shrinks below it. For example, a block at y 710 of height 120
            // with y2 = 850 records a height of 140.
            _lastItemBlockRect = new Rectangle(
                combinedRect.X,
                combinedRect.Y,
                combinedRect.Width,
                Math.Max(combinedRect.Height, y2 - combinedRect.Y));

            return (y2, itemAltNumXY);
        }

        /// <summary>
        /// Returns the top y of the lower-third stack as the anchor's bottom minus the stack's
        /// height. An empty anchor rectangle falls back to a bottom of 1030 plus safeYOffset.
        /// </summary>
        private int GetLowerThirdStackTop(Graphics graphics, Rectangle lowerThirdAnchorRect)
        {
            int anchorTop = lowerThirdAnchorRect.IsEmpty
                ? 1030 + safeYOffset
                : lowerThirdAnchorRect.Bottom;

            // In combined mode one section height is measured from the wrapped L3 text, the phone
            // text and the wrapped website text. The fallback strings used when any of them is
            // empty keep that measurement from being based on no text.
            if (SingleL3Combined)
            {
                string L3Text = string.IsNullOrEmpty(GetL3) ? "--" : GetL3;
                string phoneText = string.IsNullOrEmpty(GetPhone) ? "555-010-0100" : GetPhone;
                string websiteText = string.IsNullOrEmpty(GetWeb) ? "store.example" : GetWeb;
                // Text width is the stack width minus delta_X on each side, floored at 1 so
                // FormatDescription never gets a zero or negative width.
                int textWidth = Math.Max(1, GetLowerThirdStackWidth() - (delta_X * 2));

                using (Font l3Font = GetFontBySize(L3FontSize))
                using (Font webFont = GetFontBySize(WebFontSize))
                {
                    string formattedL3 = FormatDescription(L3Text, l3Font, graphics, textWidth, true);
                    string formattedWeb = FormatDescription(websiteText, webFont, graphics, textWidth, true);
                    int singleSectionHeight = GetSingleL3SectionHeight(graphics, formattedL3, phoneText, formattedWeb);
                    return anchorTop - singleSectionHeight;
                }
            }

            // Without combined mode the three separate section heights are summed.
            int webSectionHeight = GetWebSectionHeight(graphics);
            int phoneSectionHeight = GetPhoneSectionHeight(graphics);
            int l3SectionHeight = GetL3SectionHeight(graphics);
            int totalLowerThirdHeight = webSectionHeight + phoneSectionHeight + l3SectionHeight;
            return anchorTop - totalLowerThirdHeight;
        }

        /// <summary>
        /// Computes the alternate item block's height from measured text heights. A null graphics
        /// returns 0; otherwise the result is at least 1.
        /// </summary>
        private int GetLowerAltItemHeight(Graphics graphics)
        {
            if (graphics == null) return 0;

            // A null MDP counts as no special price, with empty header and value strings.
            bool showSpecialBlock = MDP?.HasInlineSpecialPrice ?? false;
            bool isSpecialEmbedded = MDP?.IsInlineSpecialEmbeddedInRichText ?? false;
            string specialHeader = MDP?.InlineSpecialPriceHeader ?? "";
            string specialValue = MDP?.InlineSpecialPriceValue ?? "";

            // The compare layout is used only when a special price exists and is not already
            // embedded in the rich-text description.
            bool showCompareSingleLine = showSpecialBlock && !isSpecialEmbedded;
            // In compare mode the price font shrinks by 1.5 points, floored at 8. For example, 20
            // becomes 18.5 and 9 becomes 8.
            float adjustedPriceSize = Math.Max(8f, PriceFontSize - 1.5f);

            SizeF itemNumSize = graphics.MeasureString(GetItemNum, GetFontBySize(ItemNumFontSize));
            SizeF priceHeaderSize = graphics.MeasureString(GetPriceH, GetFontBySize(PriceHeaderFontSize));
            SizeF priceSize = graphics.MeasureString(
                GetPrice,
                GetFontBySize(showCompareSingleLine ? adjustedPriceSize : PriceFontSize));

            // Each measured height is truncated before summing. For example, heights of 30.6, 22.2
            // and 40.9 give 30 + 22 + 40 + delta_X.
            int required = (int)itemNumSize.Height + (int)priceHeaderSize.Height + (int)priceSize.Height + delta_X;
            if (showCompareSingleLine)
            {
                required += (int)graphics.MeasureString(specialHeader, GetFontBySize(SpecialHeaderFontSize)).Height;
                required += (int)graphics.MeasureString(specialValue, GetFontBySize(SpecialPriceFontSize)).Height;
            }

            return Math.Max(1, required);
        }

        /// <summary>
        /// Lays out item-number, description, price-header and price rows top-down at x = 105 +
        /// safeXOffset, fills their backgrounds, and draws their text. Rectangle y values include
        /// safeYOffset while the running yOffset does not, so the returned bottom is in the offset
        /// coordinate space.
        /// </summary>
        private (int newOffset, Point textPosition, SizeF priceSize) DrawSingleItem(
            Graphics graphics,
            string itemNum,
            string description,
            List<RichTextSegment> segments,
            string priceHeader,
            string price,
            int initialOffset)
        {
            int mainStackWidth = GetMainStackWidth();
            int yOffset = initialOffset;
            bool showSpecialBlock = MDP?.HasInlineSpecialPrice ?? false;
            bool isSpecialEmbedded = MDP?.IsInlineSpecialEmbeddedInRichText ?? false;
            string specialHeader = MDP?.InlineSpecialPriceHeader ?? "";
            string specialValue = MDP?.InlineSpecialPriceValue ?? "";
            float adjustedPriceSize = Math.Max(8f, PriceFontSize - 1.5f);
            bool showCompareSingleLine = showSpecialBlock && !isSpecialEmbedded;

            SizeF itemNumSize = graphics.MeasureString(itemNum, GetFontBySize(ItemNumFontSize));
            // This rendered width is used only for horizontal centring. itemNumSize sets the row
            // height and the cache bitmap size.
            int itemNumRenderedWidth = MeasureTextWidth(graphics, itemNum ?? string.Empty, GetFontBySize(ItemNumFontSize), StringFormat.GenericDefault);
            SizeF descSize;
            // Rich-text segments take precedence over the plain description. Either way the text
            // is measured at the stack width minus delta_X and padded by 4 px in height.
            if (segments != null && segments.Count > 0)
            {
                descSize = MeasureRichTextSize(graphics, segments, mainStackWidth - delta_X);
                descSize.Height += 4;
            }
            else
            {
                descSize = MeasureDescriptionSize(description, GetFontBySize(DescFontSize), graphics, mainStackWidth - delta_X);
                descSize.Height += 4;
            }
            SizeF priceHeaderSize = graphics.MeasureString(priceHeader, GetFontBySize(PriceHeaderFontSize));
            SizeF priceSize = graphics.MeasureString(
                price,
                GetFontBySize(showCompareSingleLine ? adjustedPriceSize : PriceFontSize));
            // Rendered heights drive the header and price row heights, while the MeasureString
            // sizes drive cache bitmap sizes and some vertical centring.
            int priceHeaderRenderedHeight = MeasureRenderedTextHeight(graphics, priceHeader, PriceHeaderFontSize);
            int priceRenderedHeight = MeasureRenderedTextHeight(graphics, price, showCompareSingleLine ? adjustedPriceSize : PriceFontSize);
            int specialHeaderRenderedHeight = showCompareSingleLine ? MeasureRenderedTextHeight(graphics, specialHeader, SpecialHeaderFontSize) : 0;
            int specialPriceRenderedHeight = showCompareSingleLine ? MeasureRenderedTextHeight(graphics, specialValue, SpecialPriceFontSize) : 0;
            int priceHeaderRenderedWidth = MeasureTextWidth(graphics, priceHeader ?? string.Empty, GetFontBySize(PriceHeaderFontSize), StringFormat.GenericDefault);
            int priceRenderedWidth = MeasureTextWidth(graphics, price ?? string.Empty, GetFontBySize(showCompareSingleLine ? adjustedPriceSize : PriceFontSize), StringFormat.GenericDefault);
            // The price area is shown when the header or price has visible text, or when the
            // compare layout is active.
            bool showPriceBlock = !string.IsNullOrWhiteSpace(priceHeader) || !string.IsNullOrWhiteSpace(price) || showCompareSingleLine;

            // The description is centred only when TextFormat is centred, otherwise left-aligned.
            // The price format maps Center, Near and anything else to the centred, left and right
            // formats.
            StringFormat descTextFormat = TextFormat.Alignment == StringAlignment.Center ? textFormatC : textFormatL;
            StringFormat priceFormat = TextFormatP.Alignment == StringAlignment.Center
                ? textFormatC
                : TextFormatP.Alignment == StringAlignment.Near
                    ? textFormatL
                    : textFormatR;

            // The item-number row is exactly as tall as the measured item number.
            Rectangle itemBlockRect = new Rectangle(
                105 + safeXOffset,
                yOffset + safeYOffset,
                mainStackWidth,
                (int)itemNumSize.Height);
            // This is an early value; it is replaced after drawing with a rectangle that spans
            // down to the block's bottom.
            _lastItemBlockRect = itemBlockRect;
            yOffset += itemBlockRect.Height;

            bool hasDescriptionContent = (segments != null && segments.Count > 0) || !string.IsNullOrWhiteSpace(description);
            // In the B-image state the description row takes the scaled image height instead of
            // the text height. The index check keeps _imageBFilePaths from being read out of
            // range.
            bool isBImageState = AnimAtTop && showBA && !_animationCompleted && _imageBFilePaths.Any() && _currentBImageIndex < _imageBFilePaths.Count;
            int bImageFinalHeight = isBImageState ? CalculateScaledHeight(_imageBFilePaths[_currentBImageIndex], mainStackWidth) : 0;
            // With neither description content nor the B-image state, the description row has
            // height 0 and adds nothing to the stack.
            int descHeight = 0;
            if (isBImageState)
                descHeight = bImageFinalHeight;
            else if (hasDescriptionContent)
                descHeight = (int)descSize.Height;

            // Description block (also reserves room for the B image)
            Rectangle descRect = new Rectangle(
                105 + safeXOffset,
                yOffset + safeYOffset,
                mainStackWidth,
                descHeight);
            _lastDescRect = descRect;
            yOffset += descRect.Height;

            // The price rows are padded by delta_X. The compare layout adds a 6 px text lift, a 9
            // px bar shift and a delta_X pad.
            int priceBlockNudge = delta_X;
            int compareTextLift = showCompareSingleLine ? 6 : 0;
            int compareBarShift = showCompareSingleLine ? 9 : 0;
            int compareBarPad = showCompareSingleLine ? delta_X : 0;
            // A 9 px gap separates header and price only when both have text and the compare
            // layout is off.
            int priceGap = showPriceBlock && !showCompareSingleLine && !string.IsNullOrWhiteSpace(priceHeader) && !string.IsNullOrWhiteSpace(price)
                ? 9
                : 0;

            // Price header block
            int priceHeaderRectHeight = showPriceBlock && priceHeader != ""
                ? priceHeaderRenderedHeight + priceBlockNudge
                : 0;
            // Only an exactly empty header string collapses this row; a null or whitespace header
            // still gets a row while the price area is shown.
            Rectangle priceHeaderRect = new Rectangle(
                105 + safeXOffset,
                yOffset + safeYOffset,
                mainStackWidth,
                priceHeaderRectHeight);
            yOffset += priceHeaderRect.Height;

            // Price block, extended for the special price bars when shown
            int priceBlockHeight = showPriceBlock ? priceRenderedHeight + priceBlockNudge + priceGap : 0;
            // The compare layout grows the price row to hold the special header and special price
            // rows. For example, with delta_X 10: 30 + 10 + 0, then + 20 + 28 + 12 + 18 + 10 gives
            // 128.
            if (showPriceBlock && showCompareSingleLine)
                priceBlockHeight += specialHeaderRenderedHeight + specialPriceRenderedHeight + compareTextLift * 2 + compareBarShift * 2 + compareBarPad;
            Rectangle priceBlockRect = new Rectangle(
                105 + safeXOffset,
                yOffset + safeYOffset,
                mainStackWidth,
                priceBlockHeight);

            // When the price area is hidden its height is 0, so this equals the row's top.
            int blockBottom = priceBlockRect.Bottom;

            if (graphics != null)
            {
                // The item row uses the sliced INImage, with white as the fallback.
                if (INImage != null)
                    DrawSlicedBackground(graphics, INImage, itemBlockRect);
                else
                    graphics.FillRectangle(Brushes.White, itemBlockRect);

                // The description background prefers DSAltImage when a price area is shown and
                // DSAltImage is loaded, otherwise DSImage, then white.
                if (hasDescriptionContent || isBImageState)
                {
                    Bitmap priceBackgroundImage = (showPriceBlock && DSAltImage != null) ? DSAltImage : DSImage;
                    if (priceBackgroundImage != null)
                        DrawSlicedBackground(graphics, priceBackgroundImage, descRect);
                    else
                        graphics.FillRectangle(Brushes.White, descRect);
                }

                if (priceHeaderRect.Height > 0)
                {
                    if (PHImage != null)
                        DrawSlicedBackground(graphics, PHImage, priceHeaderRect);
                    else
                        graphics.FillRectangle(Brushes.White, priceHeaderRect);
                }

                if (showPriceBlock)
                {
                    // PRAltImage replaces PRImage only when bmDetails is set and PRAltImage is
                    // loaded.
                    Bitmap priceBlockImage = bmDetails && PRAltImage != null ? PRAltImage : PRImage;
                    if (priceBlockImage != null)
                        DrawSlicedBackground(graphics, priceBlockImage, priceBlockRect, false);
                    else
                        graphics.FillRectangle(Brushes.White, priceBlockRect);
                }

                // In the B-image state no description text is drawn, so the reserved area stays
                // clear.
                if (!isBImageState)
                {
                    using (Pen descPen = FontColors.GetOutlinePenForDesc())
                    {
                        // The text area is inset 5 px from the left and narrowed by delta_X.
                        Rectangle descDrawRect = new Rectangle(descRect.X + 5, descRect.Y, descRect.Width - delta_X, descRect.Height);

                        // The cache key covers the text, segments, width, font size, line-height
                        // multiplier and colour signature. Any change to these re-renders the
                        // bitmap. A hit with a null bitmap draws nothing.
                        string descColorSig = BuildDescriptionColorSignature(segments);
                        if (_descCache.IsValid(description, segments, descDrawRect.Width, DescFontSize, LineHeightMultiplier, descColorSig))
                        {
                            if (_descCache.Bitmap != null)
                                graphics.DrawImage(_descCache.Bitmap, descDrawRect);
                        }
                        else if (descDrawRect.Width > 0 && descDrawRect.Height > 0)
                        {
                            // The offscreen bitmap is rendered only on a cache miss with a
                            // positive area. It is then handed to the cache and reused on later
                            // frames.
                            Bitmap descBmp = new Bitmap(descDrawRect.Width, descDrawRect.Height);
                            using (Graphics descGraphics = Graphics.FromImage(descBmp))
                            {
                                descGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                                descGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                                descGraphics.Clear(Color.Transparent);
                                Rectangle localRect = new Rectangle(0, 0, descBmp.Width, descBmp.Height);

                                if (segments != null && segments.Count > 0)
                                {
                                    DrawRichText(descGraphics, segments, localRect, descTextFormat, descPen, true, 1);
                                }
                                else
                                {
                                    using (SolidBrush descBrush = new SolidBrush(descPen.Color))
                                    {
                                        // Centred text is anchored at the bitmap's centre.
                                        // Left-aligned text starts at x 0, vertically centred by
                                        // descSize, which includes the 4 px pad.
                                        var descLocation = TextFormat.Alignment == StringAlignment.Center
                                            ? new Point(localRect.Width / 2, localRect.Height / 2)
                                            : new Point(0, (localRect.Height - (int)descSize.Height) / 2);
                                        DrawPrettyText(descGraphics, FormatDescription(description, GetFontBySize(DescFontSize), descGraphics, localRect.Width, true), DescFontSize, fontFamily, descLocation, descTextFormat, descBrush, descPen);
                                    }
                                }
                            }
                            // The cache takes the new bitmap, and the same bitmap is drawn into
                            // this frame.
                            _descCache.Update(descBmp, descSize, description, segments, descDrawRect.Width, DescFontSize, LineHeightMultiplier, descColorSig);
                            graphics.DrawImage(descBmp, descDrawRect);
                        }
                    }
                }

                int itemTextX;
                // Centring uses the rendered width; otherwise the text starts 5 px in. Because the
                // row height equals itemNumSize.Height, itemTextY is the row's top.
                if (TextFormatH.Alignment == StringAlignment.Center)
                    itemTextX = itemBlockRect.X + (itemBlockRect.Width - itemNumRenderedWidth) / 2;
                else
                    itemTextX = itemBlockRect.X + 5;
                int itemTextY = itemBlockRect.Y + (itemBlockRect.Height - (int)itemNumSize.Height) / 2;
                // The cache key uses width 0, so only text, size, line height and colour decide
                // reuse. The bitmap is padded by delta_X on each side, so drawing at x - delta_X,
                // y - delta_X puts the text origin at x, y.
                if (_itemNumCache.IsValid(itemNum, ItemNumFontSize, 0, LineHeightMultiplier, FontColors.FontColorItemAlt))
                {
                    if (_itemNumCache.Bitmap != null)
                        graphics.DrawImage(_itemNumCache.Bitmap, itemTextX - delta_X, itemTextY - delta_X);
                }
                else
                {
                    // For example, a measured width of 83.2 gives a bitmap width of 84 + 2 ×
                    // delta_X.
                    int bw = (int)Math.Ceiling(itemNumSize.Width) + delta_X * 2;
                    int bh = (int)Math.Ceiling(itemNumSize.Height) + delta_X * 2;
                    if (bw > 0 && bh > 0)
                    {
                        Bitmap txtBmp = new Bitmap(bw, bh);
                        using (Graphics txtG = Graphics.FromImage(txtBmp))
                        {
                            txtG.SmoothingMode = SmoothingMode.AntiAlias;
                            txtG.TextRenderingHint = TextRenderingHint.AntiAlias;
                            txtG.Clear(Color.Transparent);
                            using (Pen textPen = FontColors.GetOutlinePenForItemAlt())
                            using (SolidBrush textBrush = new SolidBrush(textPen.Color))
                            {
                                // Near/Near alignment puts the text's top-left exactly at the
                                // padded point (delta_X, delta_X).
                                StringFormat plainTextMeasureFormat = new StringFormat
                                {
                                    Alignment = StringAlignment.Near,
                                    LineAlignment = StringAlignment.Near
                                };
                                DrawPrettyText(txtG, itemNum, ItemNumFontSize, fontFamily, new Point(delta_X, delta_X), plainTextMeasureFormat, textBrush, textPen);
                            }
                        }
                        _itemNumCache.Update(txtBmp, itemNumSize, itemNum, ItemNumFontSize, 0, LineHeightMultiplier, FontColors.FontColorItemAlt);
                        graphics.DrawImage(txtBmp, itemTextX - delta_X, itemTextY - delta_X);
                    }
                }

                // The header follows priceFormat: it is centred by rendered width, placed 5 px
                // from the right edge for Far, or 5 px from the left otherwise.
                if (priceHeaderRect.Height > 0)
                {
                    int phTextX;
                    if (priceFormat.Alignment == StringAlignment.Center)
                        phTextX = priceHeaderRect.X + (priceHeaderRect.Width - priceHeaderRenderedWidth) / 2;
                    else if (priceFormat.Alignment == StringAlignment.Far)
                        phTextX = priceHeaderRect.Right - 5 - priceHeaderRenderedWidth;
                    else
                        phTextX = priceHeaderRect.X + 5;
                    int phTextY = priceHeaderRect.Y + (priceHeaderRect.Height - (int)priceHeaderSize.Height) / 2;
                    if (_priceHeaderCache.IsValid(priceHeader, PriceHeaderFontSize, 0, LineHeightMultiplier, FontColors.FontColorPriceH))
                    {
                        if (_priceHeaderCache.Bitmap != null)
                            graphics.DrawImage(_priceHeaderCache.Bitmap, phTextX - delta_X, phTextY - delta_X);
                    }
                    else
                    {
                        int bw = (int)Math.Ceiling(priceHeaderSize.Width) + delta_X*2;
                        int bh = (int)Math.Ceiling(priceHeaderSize.Height) + delta_X*2;
                        if (bw > 0 && bh > 0)
                        {
                            Bitmap txtBmp = new Bitmap(bw, bh);
                            using (Graphics txtG = Graphics.FromImage(txtBmp))
                            {
                                txtG.SmoothingMode = SmoothingMode.AntiAlias;
                                txtG.TextRenderingHint = TextRenderingHint.AntiAlias;
                                txtG.Clear(Color.Transparent);
                                using (Pen textPen = FontColors.GetOutlinePenForPriceH())
                                using (SolidBrush textBrush = new SolidBrush(textPen.Color))
                                {
                                    // The header text is drawn with a default StringFormat, so it
                                    // is top-left anchored at the padded point.
                                    DrawPrettyText(txtG, priceHeader, PriceHeaderFontSize, fontFamily, new Point(delta_X, delta_X), new StringFormat(), textBrush, textPen);
                                }
                            }
                            _priceHeaderCache.Update(txtBmp, priceHeaderSize, priceHeader, PriceHeaderFontSize, 0, LineHeightMultiplier, FontColors.FontColorPriceH);
                            graphics.DrawImage(txtBmp, phTextX - delta_X, phTextY - delta_X);
                        }
                    }
                }

                if (showPriceBlock)
                {
                    int priceTextX;
                    if (priceFormat.Alignment == StringAlignment.Center)
                        priceTextX = priceBlockRect.X + (priceBlockRect.Width - priceRenderedWidth) / 2;
                    else if (priceFormat.Alignment == StringAlignment.Far)
                        priceTextX = priceBlockRect.Right - 5 - priceRenderedWidth;
                    else
                        priceTextX = priceBlockRect.X + 5;

                    // The plain price is centred in the part of the row below priceGap. For
                    // example, Y 500, height 60, gap 9 and text height 40 give 500 + 9 + 5 = 514.
                    int priceTextY = priceBlockRect.Y + priceGap + ((priceBlockRect.Height - priceGap - (int)priceSize.Height) / 2);
                    // The compare layout instead anchors the price near the row top, half the
                    // nudge down.
                    if (showCompareSingleLine)
                        priceTextY = priceBlockRect.Y + (priceBlockNudge / 2);

                    // The compare layout bypasses _priceCache and draws its text directly on every
                    // frame.
                    if (!showCompareSingleLine && _priceCache.IsValid(price, PriceFontSize, 0, LineHeightMultiplier, FontColors.FontColorPrice))
                    {
                        if (_priceCache.Bitmap != null)
                            graphics.DrawImage(_priceCache.Bitmap, priceTextX - delta_X, priceTextY - delta_X);
                    }
                    else if (showCompareSingleLine)
                    {
                        // For the centred case the anchor is the row's centre and priceFormat does
                        // the centring. The struck-through price is drawn in red at the reduced
                        // size.
                        Point compareAnchor;
                        if (priceFormat.Alignment == StringAlignment.Center)
                            compareAnchor = new Point(priceBlockRect.X + (priceBlockRect.Width / 2), priceTextY);
                        else if (priceFormat.Alignment == StringAlignment.Far)
                            compareAnchor = new Point(priceBlockRect.Right - 5, priceTextY);
                        else
                            compareAnchor = new Point(priceBlockRect.X + 5, priceTextY);

                        DrawStruckThroughText(
                            graphics,
                            price,
                            adjustedPriceSize,
                            fontFamily,
                            compareAnchor,
                            priceFormat,
                            Color.Red);

                        // Row heights are floored at 1 so the rectangles are never empty.
                        int headerHeight = Math.Max(1, specialHeaderRenderedHeight + compareTextLift);
                        int specialHeight = Math.Max(1, specialPriceRenderedHeight + compareTextLift);
                        // The special rows start one bar shift below the struck price. For
                        // example, priceTextY 505, price 30 and shift 9 give 544; a header of 20 +
                        // 6 ends at 570, so the special row starts at 579.
                        int specialY = priceTextY + priceRenderedHeight + compareBarShift;
                        Rectangle compareHeaderRect = new Rectangle(
                            priceBlockRect.X,
                            specialY,
                            priceBlockRect.Width,
                            headerHeight);
                        Rectangle compareSpecialRect = new Rectangle(
                            priceBlockRect.X,
                            compareHeaderRect.Bottom + compareBarShift,
                            priceBlockRect.Width,
                            specialHeight);
                        // This background covers both special rows plus the gap and the pad. It is
                        // drawn only when SPImage is loaded, with no white fallback.
                        Rectangle compareSpecialBgRect = new Rectangle(
                            priceBlockRect.X,
                            specialY,
                            priceBlockRect.Width,
                            headerHeight + compareBarShift + specialHeight + compareBarPad);

                        if (SPImage != null)
                            DrawSlicedBackground(graphics, SPImage, compareSpecialBgRect);

                        Point compareSpecialHeaderAnchor;
                        // Each special text line sits half the lift, 3 px, below its row's top.
                        int compareSpecialHeaderTextY = compareHeaderRect.Y + compareTextLift / 2;
                        if (priceFormat.Alignment == StringAlignment.Center)
                            compareSpecialHeaderAnchor = new Point(compareHeaderRect.X + (compareHeaderRect.Width / 2), compareSpecialHeaderTextY);
                        else if (priceFormat.Alignment == StringAlignment.Far)
                            compareSpecialHeaderAnchor = new Point(compareHeaderRect.Right - 5, compareSpecialHeaderTextY);
                        else
                            compareSpecialHeaderAnchor = new Point(compareHeaderRect.X + 5, compareSpecialHeaderTextY);

                        using (Pen specialHeaderPen = FontColors.GetOutlinePenForSpecialH())
                        using (SolidBrush specialHeaderBrush = new SolidBrush(specialHeaderPen.Color))
                        {
                            DrawPrettyText(
                                graphics,
                                specialHeader,
                                SpecialHeaderFontSize,
                                fontFamily,
                                compareSpecialHeaderAnchor,
                                priceFormat,
                                specialHeaderBrush,
                                specialHeaderPen);
                        }

                        Point compareSpecialPriceAnchor;
                        int compareSpecialPriceTextY = compareSpecialRect.Y + compareTextLift / 2;
                        if (priceFormat.Alignment == StringAlignment.Center)
                            compareSpecialPriceAnchor = new Point(compareSpecialRect.X + (compareSpecialRect.Width / 2), compareSpecialPriceTextY);
                        else if (priceFormat.Alignment == StringAlignment.Far)
                            compareSpecialPriceAnchor = new Point(compareSpecialRect.Right - 5, compareSpecialPriceTextY);
                        else
                            compareSpecialPriceAnchor = new Point(compareSpecialRect.X + 5, compareSpecialPriceTextY);

                        using (Pen specialPricePen = FontColors.GetOutlinePenForSpecial())
                        using (SolidBrush specialPriceBrush = new SolidBrush(specialPricePen.Color))
                        {
                            DrawPrettyText(
                                graphics,
                                specialValue,
                                SpecialPriceFontSize,
                                fontFamily,
                                compareSpecialPriceAnchor,
                                priceFormat,
                                specialPriceBrush,
                                specialPricePen);
                        }

                        // In the compare layout the discount banner is drawn over the price row,
                        // using the original price and the special value.
                        DrawDiscountBanner(graphics, priceBlockRect, price, specialValue, true);

                        // The bottom stays at the price row's bottom, which already includes the
                        // special rows' height.
                        blockBottom = priceBlockRect.Bottom;
                    }
                    else
                    {
                        // On a plain-price cache miss, a padded bitmap is rendered at the full
                        // PriceFontSize, stored in the cache, and drawn at the same offset as a
                        // cache hit.
                        int bw = (int)Math.Ceiling(priceSize.Width) + delta_X * 2;
                        int bh = (int)Math.Ceiling(priceSize.Height) + delta_X * 2;
                        if (bw > 0 && bh > 0)
                        {
                            Bitmap txtBmp = new Bitmap(bw, bh);
                            using (Graphics txtG = Graphics.FromImage(txtBmp))
                            {
                                txtG.SmoothingMode = SmoothingMode.AntiAlias;
                                txtG.TextRenderingHint = TextRenderingHint.AntiAlias;
                                txtG.Clear(Color.Transparent);
                                using (Pen textPen = FontColors.GetOutlinePenForPrice())
                                using (SolidBrush textBrush = new SolidBrush(textPen.Color))
                                {
                                    StringFormat plainTextMeasureFormat = new StringFormat
                                    {
                                        Alignment = StringAlignment.Near,
                                        LineAlignment = StringAlignment.Near
                                    };
                                    DrawPrettyText(txtG, price, PriceFontSize, fontFamily, new Point(delta_X, delta_X), plainTextMeasureFormat, textBrush, textPen);
                                }
                            }
                            _priceCache.Update(txtBmp, priceSize, price, PriceFontSize, 0, LineHeightMultiplier, FontColors.FontColorPrice);
                            graphics.DrawImage(txtBmp, priceTextX - delta_X, priceTextY - delta_X);
                        }
                    }
                }
            }

            // Taking the larger bottom keeps the description's bottom when the price rows are
            // collapsed.
            blockBottom = Math.Max(descRect.Bottom, blockBottom);
            // The recorded block spans from the item row's top down to the final bottom, with the
            // height clamped at 0.
            _lastItemBlockRect = new Rectangle(
                itemBlockRect.X,
                itemBlockRect.Y,
                mainStackWidth,
                Math.Max(0, blockBottom - itemBlockRect.Top));

            // When the special price is embedded in the rich text, the banner is drawn over the
            // lower part of the description area instead of the price row.
            if (showSpecialBlock && isSpecialEmbedded)
            {
                // A blank price falls back to GetDiscountCompareAtPrice for the banner.
                string discountPriceForBanner = !string.IsNullOrWhiteSpace(price) ? price : GetDiscountCompareAtPrice;
                // The banner height is the description height, capped at the distance to the block
                // bottom and floored at 40. For example, a height of 120 with 200 available gives
                // 120. An empty description gives 40, pinned to the description's top.
                int bannerTop = Math.Max(40, Math.Min(descRect.Height, blockBottom - descRect.Top));
                Rectangle bannerRect = new Rectangle(
                    descRect.X,
                    Math.Max(descRect.Y, blockBottom - bannerTop),
                    descRect.Width,
                    bannerTop);

                DrawDiscountBanner(graphics, bannerRect, discountPriceForBanner, specialValue, true);
            }

            // With a price area, the position is 5 px in and centred by priceSize over the whole
            // row, without applying priceGap or the compare-mode anchor. Otherwise it is the
            // description's bottom-left.
            Point textPosition = showPriceBlock
                ? new Point(priceBlockRect.X + 5, priceBlockRect.Y + ((priceBlockRect.Height - (int)priceSize.Height) / 2))
                : new Point(descRect.X + 5, descRect.Bottom);

            // The returned bottom includes safeYOffset, so callers stacking further content
            // continue from the drawn coordinates.
            return (blockBottom, textPosition, priceSize);
        }


    }
}
