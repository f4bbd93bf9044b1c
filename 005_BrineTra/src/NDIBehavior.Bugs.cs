/*
 * Draws overlay layers onto a Graphics for a fixed 1920x1080 canvas: wrapped rich text that can
 * trigger a QR draw per item-number block, a timed logo sequence, corner and lower-third "bug"
 * images, and trimmed QR bitmaps. A bug path that names an existing folder is played as a PNG
 * frame sequence, and a file path is drawn as one still image. Frame lists, per-folder frame
 * indices and counters, and the last drawn rectangles are kept in fields shared between calls.
 * Frame animations step once every two draw calls. A non-looping sequence that ends resets its
 * state and posts a stop request to MDP with BeginInvoke. InitializeVariables recomputes the
 * layout offsets and copies the current item's text from MDP into the fields the drawers read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxraNexCommon;
using ZXing;
using ZXing.QrCode;
using NDIlib;
using static BrineTra.MDIParent1;
using BrineTra;
using WelteVan;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        /// <summary>
        /// Gets wrapped lines from GetRichTextLayout for rect.Width and paints each item as a glyph
        /// outline path, filled and then stroked in the segment's colour at outlinePen's width and
        /// join. Each line takes its alignment from its first item. Any exception is written to the
        /// console, so a failure can leave a partly drawn block on the graphics.
        /// </summary>
        private void DrawRichText(Graphics graphics, List<RichTextSegment> segments, Rectangle rect, StringFormat format, Pen outlinePen, bool enableSmartQR = false, int itemCount = 1)
        {
            // Null or empty input draws nothing, and no QR code is drawn either.
            if (segments == null || segments.Count == 0) return;

            // Item number of the block now open. While it is empty, neither the switch draw nor
            // the final flush of DrawQRCode can happen.
            string matchNumber = "";

            try
            {
                // Each line is a list of items, each holding its text, its measured Size and the
                // Segment it came from.
                var (lines, totalHeight) = GetRichTextLayout(graphics, segments, rect.Width);
                
                float currentY = rect.Y;
                

                foreach (var line in lines)
                {
                    // Calculate total width of the line for Alignment
                    float lineWidth = line.Sum(item => item.Size.Width);
                    
                    // Adjust X based on the first segment's alignment
                    StringAlignment alignment = StringAlignment.Near;
                    if (line.Count > 0) alignment = line[0].Segment.Alignment;

                    float currentX = rect.X;

                    // Worked example: rect.X 100, width 800, lineWidth 500 gives a centred X of
                    // 250. Math.Max makes a centred line that is too wide start at rect.X. A Far
                    // line that is too wide starts left of rect.X.
                    if (alignment == StringAlignment.Center)
                    { currentX = rect.X + Math.Max(0, rect.Width - lineWidth) / 2; }
                    else if (alignment == StringAlignment.Far)
                    { currentX = rect.Right - lineWidth; }

                    // Line Height (based on max height in line)
                    float lineHeight = 0;
                    // A non-empty line advances by its tallest item. An empty line advances by
                    // 0.55 of the first segment's font height times LineHeightMultiplier, for
                    // example 40 * 0.55 * 1 = 22 pixels.
                    if (line.Count > 0) lineHeight = line.Max(item => item.Size.Height);
                    else if (segments.Count > 0) lineHeight = segments[0].Font.GetHeight(graphics) * 0.55f * LineHeightMultiplier;

                    // Check for new Item Number for this line
                    if (enableSmartQR && IsQRCodeChecked)
                    {
                        // The joined and trimmed line text must begin with seven or more digits.
                        // "1234567 Widget" matches, while "Item 1234567" and "123456 Widget" do
                        // not.
                        string lineText = string.Join("", line.Select(i => i.Text)).Trim();
                        var match = Regex.Match(lineText, @"^\s*(\d{7,})");
                        if (match.Success)
                        {
                            // Only the leading digit run is kept, so "12345678-A" yields
                            // "12345678".
                            string itemNumber = match.Groups[1].Value;
                            
                            // "Lock" Logic:
                            // If we already have a matchNumber AND this one is different, it's a new block.
                            // Draw QR for the previous block now.
                            if (!string.IsNullOrEmpty(matchNumber) && itemNumber != matchNumber)
                            {
                                // A line that starts a different item number closes the previous
                                // block by drawing its QR code. A repeat of the same number draws
                                // nothing, and the first match only opens a block.
                                DrawQRCode(graphics);
                            }
                            
                            // Update tracker (First Match or Switch)
                            matchNumber = itemNumber;
                        }
                    }

                    // Draw items in the line
                    foreach (var item in line)
                    {
                        // The brush, pen and path are created and disposed for each item, all in
                        // the segment's colour.
                        using (SolidBrush brush = new SolidBrush(item.Segment.Color))
                        using (Pen pen = new Pen(item.Segment.Color, outlinePen.Width) { LineJoin = outlinePen.LineJoin })
                        using (var path = new GraphicsPath())
                        {
                            // StringFormat.GenericTypographic is used so the glyphs carry no extra
                            // layout padding, and each item is placed at the running X and Y.
                            path.AddString(item.Text, item.Segment.Font.FontFamily, (int)item.Segment.Font.Style,
                                           item.Segment.Font.Size, new PointF(currentX, currentY), StringFormat.GenericTypographic);

                            // Fill comes first and the stroke is drawn over it in the same colour,
                            // so glyphs appear thickened by the pen width.
                            graphics.FillPath(brush, path);
                            graphics.DrawPath(pen, path);
                        }

                        // X advances by the measured width, not by the path bounds, so segments on
                        // a line butt together as the layout measured them.
                        currentX += item.Size.Width;
                    }

                    // Y advances only after the line is drawn.
                    currentY += lineHeight;
                    // The overflow check runs after drawing, so the line that crosses rect.Bottom
                    // is still drawn in full and only later lines are dropped.
                    if (currentY > rect.Bottom) break; // Stop if we overflow the box height
                }

                // Flush the last block
                if (enableSmartQR && IsQRCodeChecked && !string.IsNullOrEmpty(matchNumber))
                {
                    // Flushes the last open block once. This also happens when the loop stopped
                    // early on overflow.
                    DrawQRCode(graphics);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a caller cannot tell that text was drawn
                // only in part.
                Console.WriteLine("Error in DrawRichText: " + ex.Message);
            }
        }

        /// <summary>
        /// The canvas is fixed at 1920x1080. With useSafeArea on, the safe width is 1080 * 4 / 3 =
        /// 1440 and the X offset is (1920 - 1440) / 2 = 240. With it off, the width is 1920 and the
        /// offset is 0.
        /// </summary>
        public void InitializeVariables()
        {
            canvasWidth = 1920;
            canvasHeight = 1080;

            safeWidth = useSafeArea ? canvasHeight * 4 / 3 : canvasWidth;
            safeHeight = canvasHeight;
            safeXOffset = (canvasWidth - safeWidth) / 2;
            safeYOffset = 0;

            // The static layer is marked for redraw only when webRect or the X offset differs from
            // the values stored at the last change.
            if (_lastWebRect != webRect || _lastSafeXOffset != safeXOffset)
            {
                _staticLayerDirty = true;
                _lastWebRect = webRect;
                _lastSafeXOffset = safeXOffset;
            }

            // When MDP or its current item is null, the item fields keep their previous values.
            // GetCrawl is still cleared below.
            if (MDP != null && MDP.IVal_Main != null)
            {
                GetItemNum = MDP.IVal_Main.Item;
                GetDesc = MDP.IVal_Main.Description;

                // When a separate-line price format is active, price must NOT be drawn inline
                // within the description text. Set price fields to empty so DrawRichText and
                // DetermineFontSizeDESC produce no trailing price/header segments, regardless
                // of whether HasDiscount() is true for the current item.
                bool separatePriceFormat = MDP.IsSeparatePriceEmbeddedInRichText;
                // The compare-at price always takes Price, even when the separate-line format
                // blanks GetPrice and GetPriceH.
                GetDiscountCompareAtPrice = MDP.IVal_Main.Price;
                GetPriceH = separatePriceFormat ? "" : MDP.IVal_Main.Header;
                GetPrice  = separatePriceFormat ? "" : MDP.IVal_Main.Price;
                GetDescSegments = MDP.IVal_Main.DescriptionSegments;

                GetSPriceH = MDP.IVal_Main.SpecialHeader;
                GetSPrice = MDP.IVal_Main.SpecialPrice;
                GetIncrement1 = MDP.IVal_Main.Increments1;
                GetIncrement2 = MDP.IVal_Main.Increments2;

                // The lower-third, phone and web lines come from MDP itself, not from the current
                // item.
                GetL3 = MDP.LowerThirdCurrentText;
                GetPhone = MDP.Text_LL1_Active;
                GetWeb = MDP.Text_LL2_Active;
            }
            // The crawl text is cleared on every call, whatever state MDP is in.
            GetCrawl = "";
        }

        /// <summary>
        /// Each call returns a new Font in the shared fontFamily, which the caller must dispose.
        /// </summary>
        public Font GetFontBySize(float size)
        {
            // Create your Font with the specified size
            return new Font(fontFamily, size, FontStyle.Regular);
        }

        /// <summary>
        /// Rebuilds the logo frame list from a folder unless the first cached path already starts
        /// with that folder. It then restarts the sequence at frame 0 with a fresh timestamp and
        /// marks the static layer dirty. Only ArgumentNullException is caught, so directory errors
        /// reach the caller.
        /// </summary>
        public void LoadAndInitializeLogoImages(string logoPath)
        {
            if (string.IsNullOrEmpty(logoPath))
                return;

            try
            {
                // Get full logo path by combining BaseDirectory with AVC/Reg
                string fallbackPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AVC", "Reg");
                string effectivePath = (string.IsNullOrEmpty(logoPath) ? fallbackPath : logoPath);

                if (_imageFilePaths.Any() && _imageFilePaths.First().StartsWith(effectivePath))
                    return; // already loaded

                _imageFilePaths.Clear();
                // Frames are sorted by file name, so the numbers need zero padding: "logo_10.png"
                // sorts before "logo_2.png".
                _imageFilePaths.AddRange(Directory.GetFiles(effectivePath, "*.png").OrderBy(f => f)); // sorted alphabetically

                _currentImageIndex = 0;
                _frameCounter = 0;
                _lastLogoFrameAdvanceTick = Stopwatch.GetTimestamp();
                _staticLayerDirty = true;
            }
            catch (ArgumentNullException)
            {
            }
        }

        /// <summary>
        /// Draws the current logo frame into logoRect without advancing it.
        /// AdvanceLogoSequenceFrame moves the index separately.
        /// </summary>
        private void DrawLogoFromSequence(Graphics graphics, Rectangle logoRect)
        {
            try
            {
                if (!_imageFilePaths.Any())
                    return;

                // The index is clamped into range in case the list was reloaded with fewer frames.
                int safeIndex = Math.Max(0, Math.Min(_currentImageIndex, _imageFilePaths.Count - 1));
                Image logoImage = GetCachedImage(_imageFilePaths[safeIndex]);

                if (logoImage != null)
                {
                    graphics.DrawImage(logoImage, logoRect);
                }
            }
            catch (ArgumentNullException)
            {
            }
        }

        /// <summary>
        /// Steps the logo by elapsed wall time at the advertised frame rate, not by call count.
        /// </summary>
        private void AdvanceLogoSequenceFrame()
        {
            if (!_imageFilePaths.Any())
                return;

            long now = Stopwatch.GetTimestamp();
            double logoFrameRate = GetAdvertisedFrameRate();
            // The frame period is in Stopwatch ticks and is at least 1. Example: with a frequency
            // of 10,000,000 at 30 fps, the period is 333,333 ticks.
            long framePeriod = Math.Max(1L, (long)Math.Round(Stopwatch.Frequency / logoFrameRate));
            long elapsed = now - _lastLogoFrameAdvanceTick;
            if (elapsed < framePeriod)
                return;

            // Example: 1,000,000 elapsed ticks give 3 frames. The step is capped at the frame
            // count, so after a long stall the leftover lag is consumed over later calls.
            int advanceCount = (int)Math.Min(_imageFilePaths.Count, Math.Max(1L, elapsed / framePeriod));
            _currentImageIndex = (_currentImageIndex + advanceCount) % _imageFilePaths.Count;
            // The base moves by whole periods rather than to now. In the example it moves by
            // 999,999 ticks and keeps the 1-tick remainder, so timing does not drift.
            _lastLogoFrameAdvanceTick += advanceCount * framePeriod;
            _frameCounter = 0;
        }

        // Draws the logo from a sequence of PNG files in a designated folder
        public void DrawShowLogo(Graphics graphics, Rectangle webRect, int screenWidth)
        {
            try
            {
                // The logo box is a fixed 247x139. Its gap from the right edge repeats webRect.X
                // minus 50, and it sits on webRect's bottom edge.
                int logoWidth = 247;
                int logoHeight = 139;
                int logoX, logoY;

                int logoSpace = webRect.X - 50; 
                // Example: with screenWidth 1920 and webRect.X 290, the gap is 240 and the X is
                // 1920 - 240 - 247 = 1433.
                logoX = screenWidth - logoSpace - logoWidth;
                logoY = webRect.Bottom - logoHeight;

                Rectangle logoRect = new Rectangle(logoX, logoY, logoWidth, logoHeight);
               // The rectangle is saved in showLogoRect whether or not the draw below succeeds.
               showLogoRect = logoRect;

                // Draw the sequence image
                    try
                    {
                        // Any drawing exception is swallowed here, so a bad logo frame never stops
                        // the rest of the frame.
                        DrawLogoFromSequence(graphics, logoRect);
                    }
                    catch
                    {
                    }
            }
            catch (ArgumentNullException)
            {
            }
        }



        /// <summary>
        /// A path counts as animated only when it is an existing directory. A file path, or a
        /// folder that does not exist, takes the still-image route.
        /// </summary>
        private bool IsAnimatedBugAssetPath(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
        }

        /// <summary>
        /// Returns the sorted PNG list for a folder, cached per folder with an ordinal,
        /// case-insensitive sort. It returns null for a missing folder and an empty list for a
        /// folder with no PNGs. The first lookup also zeroes that folder's index and counter, and
        /// later lookups reuse the cached list.
        /// </summary>
        private List<string> GetBugAssetFrames(string folderPath)
        {
            if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath))
                return null;

            if (!_bugAssetFramePaths.TryGetValue(folderPath, out var frames))
            {
                frames = Directory.GetFiles(folderPath, "*.png").OrderBy(file => file, StringComparer.OrdinalIgnoreCase).ToList();
                _bugAssetFramePaths[folderPath] = frames;
                _bugAssetFrameIndices[folderPath] = 0;
                _bugAssetFrameCounters[folderPath] = 0;
            }

            return frames;
        }

        /// <summary>
        /// The height comes from the first frame only. Example: a 494x278 first frame at width 247
        /// gives 139, and a folder with no frames gives 0.
        /// </summary>
        private int GetAnimatedBugScaledHeight(string folderPath, int desiredWidth)
        {
            var frames = GetBugAssetFrames(folderPath);
            if (frames == null || frames.Count == 0)
                return 0;

            return CalculateScaledHeight(frames[0], desiredWidth);
        }

        /// <summary>
        /// Rewinds a folder's animation to frame 0 with a fresh two-call counter, leaving its
        /// cached frame list in place.
        /// </summary>
        private void ResetAnimatedBugAssetState(string folderPath)
        {
            if (string.IsNullOrWhiteSpace(folderPath))
                return;

            _bugAssetFrameIndices[folderPath] = 0;
            _bugAssetFrameCounters[folderPath] = 0;
        }

        /// <summary>
        /// Draws the folder's current frame, then counts the call. Every second call moves to the
        /// next frame, so with 3 frames calls 1-2 show frame 0, calls 3-4 frame 1 and calls 5-6
        /// frame 2. On call 6 it either wraps to frame 0 or resets and invokes stopAction. It
        /// returns false without counting when there are no frames or the image cannot be loaded.
        /// </summary>
        private bool DrawAnimatedBugAssetFrame(Graphics graphics, string folderPath, Rectangle targetRect, bool loop, Action stopAction = null)
        {
            var frames = GetBugAssetFrames(folderPath);
            if (frames == null || frames.Count == 0)
                return false;

            // These entries are recreated in case the index or counter maps lost a folder that the
            // path cache still holds.
            if (!_bugAssetFrameIndices.ContainsKey(folderPath))
                _bugAssetFrameIndices[folderPath] = 0;
            if (!_bugAssetFrameCounters.ContainsKey(folderPath))
                _bugAssetFrameCounters[folderPath] = 0;

            // The index is clamped so that a stored index past the end shows the last frame.
            int currentIndex = Math.Max(0, Math.Min(_bugAssetFrameIndices[folderPath], frames.Count - 1));
            Image image = GetCachedImage(frames[currentIndex]);
            if (image == null)
                return false;

            graphics.DrawImage(image, targetRect);

            _bugAssetFrameCounters[folderPath]++;
            if (_bugAssetFrameCounters[folderPath] >= 2)
            {
                _bugAssetFrameCounters[folderPath] = 0;

                if (_bugAssetFrameIndices[folderPath] >= frames.Count - 1)
                {
                    if (loop)
                    {
                        _bugAssetFrameIndices[folderPath] = 0;
                    }
                    else
                    {
                        // State is reset before the callback, so a restart of this bug begins at
                        // frame 0.
                        ResetAnimatedBugAssetState(folderPath);
                        stopAction?.Invoke();
                    }
                }
                else
                {
                    _bugAssetFrameIndices[folderPath]++;
                }
            }

            return true;
        }

        /// <summary>
        /// Places a bug at Y 50, right-aligned with the same gap rule as the show logo, and records
        /// the drawn rectangle. The rectangle is set to Empty whenever nothing is drawn. An
        /// animated folder is scaled to 247 wide, while a still image is drawn at its own pixel
        /// size.
        /// </summary>
        public void DrawUpperBugRight(Graphics graphics, Rectangle webRect, int screenWidth, string imagePath)
        {
            if (!showUB || string.IsNullOrEmpty(imagePath))
            {
                _lastUpperRightBugRect = Rectangle.Empty;
                return;
            }

            if (IsAnimatedBugAssetPath(imagePath))
            {
                int animatedDesiredWidth = 247;
                int animatedHeight = GetAnimatedBugScaledHeight(imagePath, animatedDesiredWidth);
                if (animatedHeight <= 0)
                {
                    _lastUpperRightBugRect = Rectangle.Empty;
                    return;
                }

                int animatedAnchorY = 50;
                int animatedLogoSpace = webRect.X - 50;
                Rectangle animatedRect = new Rectangle(
                    screenWidth - animatedLogoSpace - animatedDesiredWidth,
                    animatedAnchorY,
                    animatedDesiredWidth,
                    animatedHeight
                );

                _lastUpperRightBugRect = animatedRect;
                // The stop request is posted with BeginInvoke, so it runs on MDP's UI thread later
                // while this draw call returns at once.
                DrawAnimatedBugAssetFrame(graphics, imagePath, animatedRect, MDP.F7LoopEnabled, () =>
                {
                    MDP.BeginInvoke((Action)MDP.StopUpperRightBugFromAnimation);
                });
                return;
            }

            var sourceImage = GetCachedImage(imagePath);
            if (sourceImage != null)
            {
                // The still image keeps its native size, so its right edge stays on the shared
                // margin whatever its width.
                int width = sourceImage.Width;   // e.g. 165
                int height = sourceImage.Height; // e.g. 139

                int yPos = 50;
                int logoSpace = webRect.X - 50;

                Rectangle imageRect = new Rectangle(
                    (screenWidth - logoSpace - width),
                    yPos,
                    width,
                    height
                );

                _lastUpperRightBugRect = imageRect;
                graphics.DrawImage(sourceImage, imageRect);
            }
            else
            {
                _lastUpperRightBugRect = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Places a bug 247 wide above the lower-third stack, aligned to the stack's left X. A
        /// still image also gets a 40-pixel tail under it.
        /// </summary>
        public void DrawLowerLeftBug(Graphics graphics, Rectangle showLogoRect, int screenWidth, string imagePath)
        {
            // If user unchecked or no path, skip immediately
            if (!showSA || string.IsNullOrEmpty(imagePath))
            {
                return;
            }

            // The anchor is a 1-pixel-high strip at the lower-third base line, used for its X and
            // as input to the stack-top calculation.
            Rectangle lowerAnchorRect = CalculateLowerThirdAnchorRect();

            if (IsAnimatedBugAssetPath(imagePath))
            {
                int animatedDesiredWidth = 247;
                int animatedHeight = GetAnimatedBugScaledHeight(imagePath, animatedDesiredWidth);
                if (animatedHeight <= 0)
                    return;

                int animatedTargetY = GetLowerLeftBugTop(graphics, lowerAnchorRect, animatedHeight);
                int animatedXPos = lowerAnchorRect.X;
                Rectangle animatedRect = new Rectangle(animatedXPos, animatedTargetY, animatedDesiredWidth, animatedHeight);

                _lastLowerLeftBugRect = animatedRect;
                // Looping here follows CF7LoopEnabled, and the stop request goes to MDP through
                // BeginInvoke.
                DrawAnimatedBugAssetFrame(graphics, imagePath, animatedRect, MDP.CF7LoopEnabled, () =>
                {
                    MDP.BeginInvoke((Action)MDP.StopLowerLeftBugFromAnimation);
                });
                return;
            }

            var sourceImage = GetCachedImage(imagePath);
            if (sourceImage != null)
            {
                int desiredWidth = 247;
                // The height keeps the image's aspect ratio at width 247.
                int scaledHeight = CalculateScaledHeight(imagePath, 247);
                int targetY = GetLowerLeftBugTop(graphics, lowerAnchorRect, scaledHeight);
                int xPos = lowerAnchorRect.X;
                Rectangle imageRect = new Rectangle(xPos, targetY, desiredWidth, scaledHeight);

                _lastLowerLeftBugRect = imageRect;
                graphics.DrawImage(sourceImage, imageRect);
                // The tail fills the 40 pixels below the bug with its bottom rows stretched down,
                // so the bug appears to reach the bar below.
                DrawBottomSampleTail(graphics, sourceImage, imageRect, 40);
            }
        }

        /// <summary>
        /// Samples from the image's full height, or from 0 when there is no image, which the
        /// overload below then rejects.
        /// </summary>
        private void DrawBottomSampleTail(Graphics graphics, Image sourceImage, Rectangle imageRect, int tailHeight)
        {
            DrawBottomSampleTail(graphics, sourceImage, imageRect, tailHeight, sourceImage?.Height ?? 0);
        }

        /// <summary>
        /// Stretches the last rows above sourceBottom, at most two, over a band tailHeight tall
        /// under imageRect. Example: for a 139-pixel image, rows 137-138 fill imageRect.Bottom to
        /// imageRect.Bottom + 40.
        /// </summary>
        private void DrawBottomSampleTail(Graphics graphics, Image sourceImage, Rectangle imageRect, int tailHeight, int sourceBottom)
        {
            if (graphics == null || sourceImage == null || imageRect.IsEmpty || tailHeight <= 0)
                return;
            if (sourceImage.Width <= 0 || sourceImage.Height <= 0)
                return;

            // sourceBottom is clamped to between 1 and the image height, so a value of 1 samples
            // only row 0 and a value past the end samples the last rows.
            int safeSourceBottom = Math.Max(1, Math.Min(sourceImage.Height, sourceBottom));
            int sampleHeight = Math.Min(2, safeSourceBottom);
            Rectangle sourceRect = new Rectangle(
                0,
                safeSourceBottom - sampleHeight,
                sourceImage.Width,
                sampleHeight);

            Rectangle targetRect = new Rectangle(
                imageRect.X,
                imageRect.Bottom,
                imageRect.Width,
                tailHeight);

            DrawImagePart(graphics, sourceImage, sourceRect, targetRect, null);
        }

        /// <summary>
        /// Repeats DrawLowerLeftBug's geometry for BugStaticPath without drawing, and leaves out
        /// the tail. It returns Empty when the bug is hidden, the path is blank, graphics is null
        /// or the height comes out as 0.
        /// </summary>
        private Rectangle CalculateLowerLeftBugRect(Graphics graphics)
        {
            if (!showSA || string.IsNullOrWhiteSpace(BugStaticPath) || graphics == null)
                return Rectangle.Empty;

            int scaledHeight = IsAnimatedBugAssetPath(BugStaticPath)
                ? GetAnimatedBugScaledHeight(BugStaticPath, 247)
                : CalculateScaledHeight(BugStaticPath, 247);
            if (scaledHeight <= 0)
                return Rectangle.Empty;

            Rectangle lowerThirdAnchorRect = CalculateLowerThirdAnchorRect();
            int targetY = GetLowerLeftBugTop(
                graphics,
                lowerThirdAnchorRect,
                scaledHeight);

            return new Rectangle(lowerThirdAnchorRect.X, targetY, 247, scaledHeight);
        }

        private Rectangle CalculateLowerThirdAnchorRect()
        {
            // The stack width is kept at least 1 so the anchor rectangle never has zero width.
            int stackWidth = Math.Max(1, GetLowerThirdStackWidth());
            // The base line sits at Y 1030 in canvas space. With safeXOffset 240, the anchor is X
            // 345, Y 1029, height 1.
            int lowerGeoY = 1030 + safeYOffset;
            return new Rectangle(
                105 + safeXOffset,
                lowerGeoY - 1,
                stackWidth,
                1);
        }

        /// <summary>
        /// Puts the bug's bottom on the top of the stack, raised further by the alt item row when
        /// that row is shown. Example: stack top 900 with a 139-pixel bug and no alt row gives 900
        /// - 139 + 3 = 764. With a 60-pixel alt row it gives 900 - 60 - 139 = 701.
        /// </summary>
        private int GetLowerLeftBugTop(
            Graphics graphics,
            Rectangle lowerThirdAnchorRect,
            int bugHeight)
        {
            int lowerThirdStackTop = GetLowerThirdStackTop(graphics, lowerThirdAnchorRect);
            int lowerItemHeight = showItemDetailsAlt ? GetLowerAltItemHeight(graphics) : 0;
            // The 3-pixel downward overlap applies only when no alt item row sits between the bug
            // and the stack.
            int legacyBarGap = lowerItemHeight > 0 ? 0 : 3;
            int byteSymbolTopGap = legacyBarGap;
            return lowerThirdStackTop - lowerItemHeight - bugHeight + byteSymbolTopGap;
        }
        /// <summary>
        /// Stacks a 247-wide bug directly on top of the passed logo rectangle, with its left edge
        /// on the logo's X.
        /// </summary>
        public void DrawLowerRightBug(Graphics graphics, Rectangle showLogoRect, int screenWidth, string imagePath)
        {
            if (!showLB || string.IsNullOrEmpty(imagePath))
            {
                return;
            }

            var sourceImage = GetCachedImage(imagePath);

            if (IsAnimatedBugAssetPath(imagePath))
            {
                int animatedDesiredWidth = 247;
                int animatedHeight = GetAnimatedBugScaledHeight(imagePath, animatedDesiredWidth);
                if (animatedHeight <= 0)
                    return;

                int animatedTargetY = showLogoRect.Top - animatedHeight;
                int animatedXPos = showLogoRect.X;
                Rectangle animatedRect = new Rectangle(animatedXPos, animatedTargetY, animatedDesiredWidth, animatedHeight);

                // The animated placement is stored in _lastL3Rect, and looping follows
                // F8LoopEnabled.
                _lastL3Rect = animatedRect;
                DrawAnimatedBugAssetFrame(graphics, imagePath, animatedRect, MDP.F8LoopEnabled, () =>
                {
                    MDP.BeginInvoke((Action)MDP.StopLowerRightBugFromAnimation);
                });
                return;
            }

            if (sourceImage != null)
            {
                int desiredWidth = 247;

                int scaledHeight = CalculateScaledHeight(imagePath, 247);

                // Position it just above the Logo
                int targetY = showLogoRect.Top - scaledHeight;
                int xPos = showLogoRect.X;

                Rectangle imageRect = new Rectangle(xPos, targetY, desiredWidth, scaledHeight);

                // Draw it
                graphics.DrawImage(sourceImage, imageRect);
            }
        }

        /// <summary>
        /// Fills the frame list that DrawLogerBugRightA plays from BugAnimPath, and resets its
        /// index, counter, total and completion flag. It skips reloading when the first cached path
        /// already starts with the folder. Errors are logged, not thrown.
        /// </summary>
        public void LoadAndInitializeBugImages()
        {
            string pngFolderPath = BugAnimPath;
            if (string.IsNullOrEmpty(pngFolderPath))
                return;

            try
            {
                if (_imageBFilePaths.Any() && _imageBFilePaths.First().StartsWith(pngFolderPath))
                    return;

                _imageBFilePaths.Clear();
                // Frames are in plain file-name order, which can differ from the case-insensitive
                // ordinal order that GetBugAssetFrames uses.
                _imageBFilePaths.AddRange(Directory.GetFiles(pngFolderPath, "*.png").OrderBy(f => f));

                _currentBImageIndex = 0;
                _frameBCounter = 0;
                _totalFrames = _imageBFilePaths.Count;
                _animationCompleted = false;

                Console.WriteLine($"Loaded {_totalFrames} images from {pngFolderPath}");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading bug animation images: " + ex.Message);
            }
        }

        /// <summary>
        /// When top-anchored, this bug draws only while program details are shown, and it uses the
        /// last description rectangle once one exists. Otherwise it sits bottom-right on webRect's
        /// bottom edge. A file path is drawn as a still image each call. A folder plays
        /// _imageBFilePaths, two calls per frame, until the end, where it loops or finishes.
        /// </summary>
        public void DrawLogerBugRightA(Graphics graphics, Rectangle webRect, int screenWidth)
        {
            if (AnimAtTop && !showProgramDetails)
                return;

            try
            {
                Rectangle targetRect;
                if (AnimAtTop && !_lastDescRect.IsEmpty)
                {
                    // Prefer last DESC rect when anchored to top
                    targetRect = _lastDescRect;
                }
                else
                {
                    // Default stacked position within the inner guide rectangle,
                    // above the crawl area: uses webRect.Bottom and X anchors
                    int desiredWidth = 247;
                    int scaledHeight = IsAnimatedBugAssetPath(BugAnimPath)
                        ? GetAnimatedBugScaledHeight(BugAnimPath, desiredWidth)
                        : CalculateScaledHeight(BugAnimPath, desiredWidth);
                    // When the height cannot be measured, 139 is used, the same as the logo box
                    // height.
                    if (scaledHeight <= 0) scaledHeight = 139; // fallback typical
                    int yPos = webRect.Bottom - scaledHeight;
                    int logoSpace = webRect.X - 50;
                    targetRect = new Rectangle(screenWidth - logoSpace - desiredWidth, yPos, desiredWidth, scaledHeight);
                }

                if (!IsAnimatedBugAssetPath(BugAnimPath))
                {
                    var staticImage = GetCachedImage(BugAnimPath);
                    if (staticImage != null)
                    {
                        var drawRect = targetRect;
                        if (AnimAtTop)
                        {
                            // The last description rectangle's height does not match the image, so
                            // a top-anchored still keeps the rect's width and uses the image's own
                            // aspect for height.
                            int scaledH = CalculateScaledHeight(BugAnimPath, targetRect.Width);
                            if (scaledH > 0)
                            {
                                drawRect = new Rectangle(targetRect.X, targetRect.Y, targetRect.Width, scaledH);
                            }
                        }
                        graphics.DrawImage(staticImage, drawRect);
                    }
                    return;
                }

                // A finished animation draws nothing until ResetAnimationCompletion clears the
                // flag.
                if (_animationCompleted || !_imageBFilePaths.Any())
                    return;

                var image = GetCachedImage(_imageBFilePaths[_currentBImageIndex]);
                if (image != null)
                {
                    int desiredWidthFallback = targetRect.Width;
                    int scaledHeight = CalculateScaledHeight(_imageBFilePaths[_currentBImageIndex], desiredWidthFallback);

                    // ✅ Draw the image
                    Rectangle destRect;
                    // Top-anchored frames grow down from the top edge. Otherwise they grow up from
                    // the bottom edge, so frames of different heights share a bottom line.
                    if (AnimAtTop)
                    {
                        // Draw from the top edge going downward
                        destRect = new Rectangle(targetRect.X, targetRect.Y, targetRect.Width, scaledHeight);
                    }
                    else
                    {
                        // Default: draw upward from the bottom edge
                        destRect = new Rectangle(targetRect.X, targetRect.Bottom - scaledHeight, targetRect.Width, scaledHeight);
                    }

                    graphics.DrawImage(image, destRect);
                }

                // ✅ Advance to the next image
                _frameBCounter++;
                int frameInterval = 2;
                if (_frameBCounter >= frameInterval)
                {
                    _frameBCounter = 0;
                    // At the last frame, looping wraps to frame 0. Otherwise completion is raised
                    // once, and the stop is posted on that same call; later calls return early at
                    // the completion check.
                    if (_currentBImageIndex == _imageBFilePaths.Count - 1)
                    {
                        if (MDP.CF8LoopEnabled)
                        {
                            _currentBImageIndex = 0;
                        }
                        else
                        {
                            if (!_animationCompleted)
                            {
                                _animationCompleted = true;
                                CheckAndRaiseAnimationCompleted();
                            }
                            MDP.BeginInvoke((Action)MDP.StopLowerRightAltBugFromAnimation);
                        }
                    }
                    else
                    {
                        _currentBImageIndex++;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Scales the cached image's height to desiredWidth, keeping its aspect and truncating.
        /// Example: 1920x1080 at 247 gives 138.9375, so 138. It returns 0 when the image cannot be
        /// loaded.
        /// </summary>
        public int CalculateScaledHeight(string imagePath, int desiredWidth = 247)
        {
            // Load the image
            var image = GetCachedImage(imagePath);
            if (image != null)
            {
                // Get the original width and height
                int originalWidth = image.Width;
                int originalHeight = image.Height;

                // Calculate the scale factor
                float scaleFactor = (float)desiredWidth / (float)originalWidth;

                // Calculate the scaled height
                int scaledHeight = (int)(originalHeight * scaleFactor);

                // Return the scaled height
                return scaledHeight;
            }

            // Return 0 if the image is null
            return 0;
        }

        /// <summary>
        /// Raises AnimationCompleted only while the flag is set. The caller sets it just before, so
        /// the event fires once per completion.
        /// </summary>
        private void CheckAndRaiseAnimationCompleted()
        {
            if (_animationCompleted)
            {
                AnimationCompleted?.Invoke(); // Raise event
            }
        }

        /// <summary>
        /// Clears completion and rewinds to frame 0, so the next DrawLogerBugRightA call plays
        /// again. The two-call counter is left as it is.
        /// </summary>
        public void ResetAnimationCompletion()
        {
            _animationCompleted = false;
            _currentBImageIndex = 0;
        }


        // --- Generate QR Code ---
        private Bitmap GenerateQRCode(string url, int width, int height)
        {
            // An empty or null URL produces no bitmap.
            if (string.IsNullOrEmpty(url)) return null;

            // Uses error correction level M with UTF-8 text, and asks for no quiet zone and no
            // human-readable text, so only the modules are rendered at the requested size.
            var writer = new BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = new QrCodeEncodingOptions
                {
                    DisableECI = true,
                    CharacterSet = "UTF-8",

                    Width = width,
                    Height = height,
                    ErrorCorrection = ZXing.QrCode.Internal.ErrorCorrectionLevel.M,
                    PureBarcode = true,
                    Margin = 0
                }
            };

            // Any white border still present in the rendered bitmap is removed by TrimWhitespace.
            Bitmap raw = writer.Write(url);

            // Tight crop: no white border
            try
            {
                // If trimming throws, the untrimmed bitmap is returned, so the caller always gets
                // an image for a non-empty URL.
                return TrimWhitespace(raw);
            }
            catch
            {
                return raw; // fallback if something goes weird
            }
        }

        /// <summary>
        /// Finds the bounding box of every pixel with any channel below 255, then copies that box
        /// into a new bitmap. GetPixel is called once per pixel, so the cost grows with width times
        /// height. Example: a 200x200 code whose modules span 8..191 on both axes yields a 184x184
        /// crop.
        /// </summary>
        private Bitmap TrimWhitespace(Bitmap source)
        {
            // Find bounding box of non-white pixels (dark code + anything non-white)
            int minX = source.Width;
            int minY = source.Height;
            int maxX = 0;
            int maxY = 0;

            for (int x = 0; x < source.Width; x++)
            {
                for (int y = 0; y < source.Height; y++)
                {
                    Color c = source.GetPixel(x, y);

                    // If it's not "white-ish", count it as part of the QR content
                    if (c.R < 255 || c.G < 255 || c.B < 255)
                    {
                        if (x < minX) minX = x;
                        if (x > maxX) maxX = x;
                        if (y < minY) minY = y;
                        if (y > maxY) maxY = y;
                    }
                }
            }

            // If the whole thing is basically blank, just return original
            if (minX == source.Width)
                return source;

            // Optional: shrink or expand margin by a pixel or two if needed
            int marginTweak = 0;
            // With marginTweak at 0 these clamps change nothing. A positive value widens the crop
            // by that many pixels on each side, within the bitmap.
            minX = Math.Max(0, minX - marginTweak);
            minY = Math.Max(0, minY - marginTweak);
            maxX = Math.Min(source.Width - 1, maxX + marginTweak);
            maxY = Math.Min(source.Height - 1, maxY + marginTweak);

            // The sizes are inclusive of both edges, so a box from 8 to 191 is 184 pixels wide.
            int cropWidth = maxX - minX + 1;
            int cropHeight = maxY - minY + 1;

            // The cropped bitmap is new and belongs to the caller, and the source bitmap is left
            // as it is.
            Bitmap cropped = new Bitmap(cropWidth, cropHeight);
            using (Graphics g = Graphics.FromImage(cropped))
            {
                g.DrawImage(
                    source,
                    new Rectangle(0, 0, cropWidth, cropHeight),
                    new Rectangle(minX, minY, cropWidth, cropHeight),
                    GraphicsUnit.Pixel
                );
            }

            return cropped;
        }
    }
}
