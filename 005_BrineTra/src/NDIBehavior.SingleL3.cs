/*
 * Renders the lower-third graphics onto a GDI+ surface: a combined single lower third with a
 * rotating, cross-fading background, separate L3/phone/web strips, the elapsed-time clock, the top
 * and FC crawl strips, and a percentage discount banner. DrawSingleL3Section first advances the
 * background rotation, then asks CalculateSingleL3Rect for a box whose bottom sits on the given
 * baseline, paints the background, and stacks three text lines inside it. Layout rectangles such
 * as l3Rect, phoneRect, webRect, crawlRect and _lastL3Rect are stored in fields, and DrawTimer
 * reads webRect and crawlRect to place the clock. Each section is laid out from those stored
 * rectangles, so their values depend on which draw methods ran earlier. Rotation state
 * (_singleL3Rotation* fields) is shared between AdvanceSingleL3RotationIfNeeded, which writes it,
 * and DrawSingleL3Background and GetActiveSingleL3BackgroundImage, which read it.
 */
using NDILib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Net.Http;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Drawing.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing.Drawing2D;
using System.Threading;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        /// <summary>
        /// Returns the measured height of the text in the given font, rounded up, plus padding; a
        /// null text is measured as an empty string, and a null graphics or font yields just the
        /// padding.
        /// </summary>
        private int MeasureLowerThirdTextHeight(Graphics graphics, string text, Font font, int padding)
        {
            if (graphics == null || font == null)
            {
                return padding;
            }

            return (int)Math.Ceiling(graphics.MeasureString(text ?? string.Empty, font).Height) + padding;
        }

        /// <summary>
        /// Builds a temporary font from fontFamily at the given size, measures the text, and
        /// returns the rounded-up height plus padding. Null graphics or an empty text skip
        /// measuring and return only the padding, so a missing line still reserves its padding.
        /// </summary>
        private int MeasurePrettyTextHeight(Graphics graphics, string text, float fontSize, int padding)
        {
            if (graphics == null || string.IsNullOrEmpty(text))
            {
                return padding;
            }

            using (var font = new Font(fontFamily, fontSize))
            {
                SizeF size = graphics.MeasureString(text, font);
                return (int)Math.Ceiling(size.Height) + padding;
            }
        }

        /// <summary>
        /// The single lower-third box is as tall as the taller of its stacked text and its
        /// background image. Text height is the three lines measured with paddings 4, 2 and 4; for
        /// example lines of 30, 22 and 20 pixels give 34 + 24 + 24 = 82, and against an image
        /// height of 100 the result is 100.
        /// </summary>
        private int GetSingleL3SectionHeight(Graphics graphics, string formattedL3, string phoneText, string formattedWeb)
        {
            int textHeight = MeasurePrettyTextHeight(graphics, formattedL3, L3FontSize, 4)
                + MeasurePrettyTextHeight(graphics, phoneText, PhoneFontSize, 2)
                + MeasurePrettyTextHeight(graphics, formattedWeb, WebFontSize, 4);

            // The image used for height follows the same fallback order as the background chosen
            // in DrawSingleL3Section, minus the rotation image.
            int imageHeight = GetLowerThirdImageHeight(SingleL3Image ?? L3Image ?? FNImage ?? WBImage);
            if (textHeight > 0 || imageHeight > 0)
            {
                return Math.Max(textHeight, imageHeight);
            }

            return 0;
        }

        /// <summary>
        /// Centered text starts at the horizontal middle of the rectangle; any other alignment, or
        /// a forced left justify, starts delta_X pixels in from its left edge. Both sit 5 pixels
        /// below the top.
        /// </summary>
        private Point GetLowerThirdTextStartPoint(Rectangle targetRect, bool forceLeftJustify, StringAlignment alignment)
        {
            if (alignment == StringAlignment.Center && !forceLeftJustify)
            {
                return new Point(targetRect.X + (targetRect.Width / 2), targetRect.Y + 5);
            }

            return new Point(targetRect.X + delta_X, targetRect.Y + 5);
        }

        /// <summary>
        /// Draws one line of the stack at origin and returns the Y where the next line should
        /// start. An empty text draws nothing and returns origin.Y unchanged, so the following line
        /// moves up into its place.
        /// </summary>
        private float DrawSingleL3StackLine(Graphics graphics, string text, float fontSize, PointF origin, StringFormat textFormat, Pen textPen)
        {
            if (string.IsNullOrEmpty(text))
            {
                return origin.Y;
            }

            // The fill brush takes the pen's color, so fill and outline are drawn in the same
            // color.
            using (var textBrush = new SolidBrush(textPen.Color))
            {
                DrawPrettyText(graphics, text, fontSize, fontFamily, origin, textFormat, textBrush, textPen);
            }

            // Advance uses a padding of 0, so the drawn lines take up less height than
            // GetSingleL3SectionHeight reserves, which adds 10 pixels of padding in total.
            return origin.Y + MeasurePrettyTextHeight(graphics, text, fontSize, 0);
        }

        /// <summary>
        /// Draws the L3, phone and web lines one below another inside the target box, clipped to an
        /// inset area.
        /// </summary>
        private void DrawSingleL3StackedText(Graphics graphics, Rectangle targetRect, string formattedL3, string phoneText, string formattedWeb, StringFormat textFormat, Pen textPen)
        {
            // Insets the box by 14 pixels left and right and 7 top and bottom; for a 400x120 box
            // the clip is 372x106. Max(1, ...) keeps the size positive when the box is smaller
            // than the insets.
            var clipRect = new Rectangle(
                targetRect.X + 14,
                targetRect.Y + 7,
                Math.Max(1, targetRect.Width - 28),
                Math.Max(1, targetRect.Height - 14));

            bool forceLeftJustify = ShouldTemporarilyLeftJustifyLowerThird();
            float x = clipRect.X;
            // The anchor X follows the string alignment: the clip's center for Center, its right
            // edge for Far, otherwise its left edge. A forced left justify always uses the left
            // edge.
            if (textFormat.Alignment == StringAlignment.Center && !forceLeftJustify)
            {
                x = clipRect.X + (clipRect.Width / 2f);
            }
            else if (textFormat.Alignment == StringAlignment.Far && !forceLeftJustify)
            {
                x = clipRect.Right;
            }

            float y = clipRect.Y;
            // The lambda updates the captured y after each line, so each line begins where the
            // previous one's measured height ended.
            DrawClippedToRect(graphics, clipRect, () =>
            {
                y = DrawSingleL3StackLine(graphics, formattedL3, L3FontSize, new PointF(x, y), textFormat, textPen);
                y = DrawSingleL3StackLine(graphics, phoneText, PhoneFontSize, new PointF(x, y), textFormat, textPen);
                DrawSingleL3StackLine(graphics, formattedWeb, WebFontSize, new PointF(x, y), textFormat, textPen);
            });
        }

        /// <summary>
        /// Paints the single lower-third background, cross-fading from the previous rotation image
        /// while a fade is active. Null graphics, a null image or a non-positive size draw nothing.
        /// </summary>
        private void DrawSingleL3Background(Graphics graphics, Image backgroundImage, Rectangle targetRect)
        {
            if (graphics == null || backgroundImage == null || targetRect.Width <= 0 || targetRect.Height <= 0)
            {
                return;
            }

            // During a fade the current image prefers the active rotation image over the passed-in
            // background.
            if (_singleL3RotationFadeActive && !string.IsNullOrWhiteSpace(_singleL3RotationPreviousPath))
            {
                var previousImage = GetCachedImage(_singleL3RotationPreviousPath);
                var currentImage = GetActiveSingleL3BackgroundImage() ?? backgroundImage;
                if (previousImage != null && currentImage != null)
                {
                    // Elapsed fade time in milliseconds from the Stopwatch tick difference, mapped
                    // to 0..1 over a 500 ms fade. At 250 ms the value is 0.5, so both images draw
                    // at half opacity.
                    float elapsedMs = (float)(Stopwatch.GetTimestamp() - _singleL3RotationFadeStartTick) * 1000f / Stopwatch.Frequency;
                    float normalized = Math.Max(0f, Math.Min(1f, elapsedMs / 500f));

                    DrawImageWithOpacity(graphics, previousImage, targetRect, 1f - normalized);
                    DrawImageWithOpacity(graphics, currentImage, targetRect, normalized);

                    // When the fade is complete the fade state is cleared; until then graphics
                    // data is marked dirty on every call.
                    if (normalized >= 1f)
                    {
                        _singleL3RotationFadeActive = false;
                        _singleL3RotationPreviousPath = null;
                    }
                    else
                    {
                        MarkGraphicsDataDirty();
                    }

                    return;
                }

                // If either image of the fade cannot be obtained, the fade is dropped and the
                // plain background is drawn.
                _singleL3RotationFadeActive = false;
                _singleL3RotationPreviousPath = null;
            }

            graphics.DrawImage(backgroundImage, targetRect);
        }

        /// <summary>
        /// Draws the whole image scaled into targetRect with its alpha multiplied by opacity, which
        /// is clamped to 0..1 first.
        /// </summary>
        private void DrawImageWithOpacity(Graphics graphics, Image image, Rectangle targetRect, float opacity)
        {
            if (graphics == null || image == null || targetRect.Width <= 0 || targetRect.Height <= 0)
            {
                return;
            }

            opacity = Math.Max(0f, Math.Min(1f, opacity));
            // A new ColorMatrix starts as identity, so setting only Matrix33 scales the alpha
            // channel and leaves the colors unchanged.
            var colorMatrix = new System.Drawing.Imaging.ColorMatrix
            {
                Matrix33 = opacity
            };

            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                attributes.SetColorMatrix(
                    colorMatrix,
                    System.Drawing.Imaging.ColorMatrixFlag.Default,
                    System.Drawing.Imaging.ColorAdjustType.Bitmap);

                graphics.DrawImage(
                    image,
                    targetRect,
                    0,
                    0,
                    image.Width,
                    image.Height,
                    GraphicsUnit.Pixel,
                    attributes);
            }
        }

        /// <summary>
        /// Returns the cached image for the current rotation path, or null when rotation is off or
        /// no path is set.
        /// </summary>
        private Image GetActiveSingleL3BackgroundImage()
        {
            if (!_singleL3RotationEnabled || string.IsNullOrWhiteSpace(_singleL3RotationCurrentPath))
            {
                return null;
            }

            return GetCachedImage(_singleL3RotationCurrentPath);
        }

        /// <summary>
        /// Moves rotation to the next background once the configured interval has passed. It needs
        /// at least two paths and does nothing before the interval is reached.
        /// </summary>
        private void AdvanceSingleL3RotationIfNeeded()
        {
            if (!_singleL3RotationEnabled || _singleL3RotationPaths.Count <= 1)
            {
                return;
            }

            long now = Stopwatch.GetTimestamp();
            // Stopwatch ticks converted to milliseconds with integer arithmetic.
            long elapsedMs = (now - _lastSingleL3RotationAdvanceTick) * 1000L / Stopwatch.Frequency;
            if (elapsedMs < _singleL3RotationIntervalMs)
            {
                return;
            }

            string previousPath = _singleL3RotationCurrentPath;
            // Wraps around the list; with 3 paths, index 2 advances to 0.
            _singleL3RotationIndex = (_singleL3RotationIndex + 1) % _singleL3RotationPaths.Count;
            _singleL3RotationCurrentPath = _singleL3RotationPaths[_singleL3RotationIndex];
            // The interval restarts at this step, not at the original schedule, so any lateness
            // carries into the next interval.
            _lastSingleL3RotationAdvanceTick = now;
            // A fade starts only in Fade mode, when a previous path exists and differs
            // case-insensitively from the new one; the same file listed twice in a row switches
            // with no fade.
            if (_singleL3RotationTransitionMode == SingleL3RotationTransitionMode.Fade
                && !string.IsNullOrWhiteSpace(previousPath)
                && !string.Equals(previousPath, _singleL3RotationCurrentPath, StringComparison.OrdinalIgnoreCase))
            {
                _singleL3RotationPreviousPath = previousPath;
                _singleL3RotationFadeActive = true;
                _singleL3RotationFadeStartTick = now;
            }
            else
            {
                _singleL3RotationPreviousPath = null;
                _singleL3RotationFadeActive = false;
            }

            // Subscribers get the new path, and graphics data is marked dirty so the change is
            // picked up.
            SingleL3RotationCurrentFileChanged?.Invoke(_singleL3RotationCurrentPath);
            MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Draws the combined lower third with its bottom at baseLyOffset. Rotation is advanced
        /// before the background is chosen so that this frame uses the newest image.
        /// </summary>
        private void DrawSingleL3Section(Graphics graphics, int imageWidth, int baseLyOffset)
        {
            AdvanceSingleL3RotationIfNeeded();

            // Empty L3, phone or web values fall back to fixed display strings, so the stack never
            // draws a blank line here.
            string l3TextForSection = (string.IsNullOrEmpty(GetL3) ? "--" : GetL3);
            string phoneText = (string.IsNullOrEmpty(GetPhone) ? "800-555-0100" : GetPhone);
            string webText = (string.IsNullOrEmpty(GetWeb) ? "shop.example" : GetWeb);
            // Text wraps to the image width less 20 pixels, with a minimum of 1.
            int textWidth = Math.Max(1, imageWidth - 20);
            // Background fallback order: the active rotation image, then SingleL3Image, L3Image,
            // FNImage, WBImage.
            Image backgroundImage = GetActiveSingleL3BackgroundImage() ?? SingleL3Image ?? L3Image ?? FNImage ?? WBImage;
            Font l3Font = GetFontBySize(L3FontSize);
            Font phoneFont = GetFontBySize(PhoneFontSize);
            Font webFont = GetFontBySize(WebFontSize);
            string formattedL3 = FormatDescription(l3TextForSection, l3Font, graphics, imageWidth: textWidth, preserveLineBreaks: true);
            string formattedWeb = FormatDescription(webText, webFont, graphics, imageWidth: textWidth, preserveLineBreaks: true);

            Rectangle targetRect = CalculateSingleL3Rect(graphics, imageWidth, baseLyOffset);
            // All three section rectangles and _lastL3Rect are set to the same combined box, so
            // code that reads webRect or l3Rect, such as the clock placement in DrawTimer, sees
            // this box.
            l3Rect = targetRect;
            phoneRect = targetRect;
            webRect = targetRect;
            _lastL3Rect = targetRect;
            DrawSingleL3Background(graphics, backgroundImage, targetRect);

            bool forceLeftJustify = ShouldTemporarilyLeftJustifyLowerThird();
            // Centered alignment uses textFormatC unless the QR-code rule forces left
            // justification; every other case uses textFormatL.
            StringFormat currentFormatForL3 = (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify)
                ? textFormatC
                : textFormatL;

            using (var l3Pen = FontColors.GetOutlinePenForSingleL3())
            {
                DrawSingleL3StackedText(
                    graphics,
                    targetRect,
                    formattedL3,
                    phoneText,
                    formattedWeb,
                    currentFormatForL3,
                    l3Pen);
            }
        }

        /// <summary>
        /// Computes the combined box from the same fallback text and wrapping as
        /// DrawSingleL3Section, and places it so its top is baseLyOffset minus its height. For
        /// baseLyOffset 1000 and a height of 120 the top is 880, and the bottom lands on 1000, plus
        /// safeYOffset. A null graphics returns Rectangle.Empty.
        /// </summary>
        private Rectangle CalculateSingleL3Rect(Graphics graphics, int imageWidth, int baseLyOffset)
        {
            if (graphics == null)
            {
                return Rectangle.Empty;
            }

            string l3TextForSection = (string.IsNullOrEmpty(GetL3) ? "--" : GetL3);
            string phoneText = (string.IsNullOrEmpty(GetPhone) ? "800-555-0100" : GetPhone);
            string webText = (string.IsNullOrEmpty(GetWeb) ? "shop.example" : GetWeb);
            int textWidth = Math.Max(1, imageWidth - 20);
            using (Font l3Font = GetFontBySize(L3FontSize))
            using (Font webFont = GetFontBySize(WebFontSize))
            {
                string formattedL3 = FormatDescription(l3TextForSection, l3Font, graphics, textWidth, true);
                string formattedWeb = FormatDescription(webText, webFont, graphics, textWidth, true);

                int totalSectionHeight = GetSingleL3SectionHeight(graphics, formattedL3, phoneText, formattedWeb);
                int sectionHeight = baseLyOffset - totalSectionHeight;
                // The X position is 105 plus safeXOffset, and the width is the full imageWidth.
                return new Rectangle(105 + safeXOffset, sectionHeight + safeYOffset, imageWidth, totalSectionHeight);
            }
        }

        /// <summary>
        /// True only when the QR code is shown at the bottom-left inside position and the
        /// lower-third alignment is Center; callers then use left-aligned text instead of centered.
        /// </summary>
        private bool ShouldTemporarilyLeftJustifyLowerThird()
        {
            return IsQRCodeChecked &&
                   QRLocation == QRCodeLocation.BottomLeftInside &&
                   TextFormatL.Alignment == StringAlignment.Center;
        }

        /// <summary>
        /// Draws the L3 strip at lyOffset and returns lyOffset moved down by its height, so a
        /// caller can chain the phone and web strips below it.
        /// </summary>
        private int DrawL3Section(Graphics graphics, int imageWidth, int lyOffset)
        {
            string getL3_set = (string.IsNullOrEmpty(GetL3) ? "--" : GetL3);
            Font l3Font = GetFontBySize(L3FontSize);
            string FormattedText = FormatDescription(getL3_set, l3Font, graphics, imageWidth: imageWidth - 20, preserveLineBreaks: true);

            int sectionHeight = GetL3SectionHeight(graphics);
            l3Rect = new Rectangle(105 + safeXOffset, lyOffset + safeYOffset, imageWidth, sectionHeight); //parameters: x, y, width, height
            _lastL3Rect = l3Rect;
            lyOffset = lyOffset + sectionHeight;

            // The background is drawn before the text so the text sits on top.
            DrawLowerThirdBackground(graphics, L3Image, l3Rect, L3BackgroundPinTop);

            // Calculate the start point for L3
            bool forceLeftJustify = ShouldTemporarilyLeftJustifyLowerThird();
            StringFormat currentFormatForL3 = (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify) ? textFormatC : textFormatL;

            Point L3StartPoint;
            if (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify)
            {
                // Center: Start point at the horizontal center of l3Rect
                L3StartPoint = new Point(l3Rect.X + l3Rect.Width / 2, l3Rect.Y + 5);
            }
            else
            {
                // Left or Right: Start point at the similar distance from the left of l3Rect
                L3StartPoint = new Point(l3Rect.X + delta_X, l3Rect.Y + 5);
            }

            // Calculate the outline pen colors based on the objectType and ensure it's disposed of
            using (Pen l3Pen = FontColors.GetOutlinePenForL3())
            using (SolidBrush textBrush = new SolidBrush(l3Pen.Color))
            {
                // Text drawing is clipped to l3Rect, so wrapped text taller than the section is
                // cut off.
                DrawClippedToRect(graphics, l3Rect, () => DrawPrettyText(graphics, FormattedText, L3FontSize, fontFamily, L3StartPoint, currentFormatForL3, textBrush, l3Pen));
            }

            return lyOffset;
        }

        /// <summary>
        /// Draws the phone strip at lyOffset and returns the offset below it. An empty phone value
        /// shows the fixed fallback string.
        /// </summary>
        private int DrawPhoneSection(Graphics graphics, int imageWidth, int lyOffset)
        {
            string getPhone_set = (string.IsNullOrEmpty(GetPhone) ? "800-555-0100" : GetPhone);
            int sectionHeight = GetPhoneSectionHeight(graphics);
            phoneRect = new Rectangle(105 + safeXOffset, lyOffset + safeYOffset, imageWidth, sectionHeight);
            lyOffset = lyOffset + sectionHeight;

            // Adjust text alignment based on QR code presence and BottomLeftInside
            bool forceLeftJustify = ShouldTemporarilyLeftJustifyLowerThird();
            StringFormat currentFormatForPhone = (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify) ? textFormatC : textFormatL;

            // Calculate the start point for the phone
            Point phoneStartPoint;
            if (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify)
            {
                // Center: Using the pre-computed horizontal center
                phoneStartPoint = new Point(phoneRect.X + phoneRect.Width / 2, phoneRect.Y + 5);
            }
            else
            {
                // Left or Right: Using the delta_X offset
                phoneStartPoint = new Point(phoneRect.X + delta_X, phoneRect.Y + 5);
            }

            // The phone strip always pins its background to the top when cropped, unlike the L3
            // and web strips, which use configurable flags.
            DrawLowerThirdBackground(graphics, FNImage, phoneRect, pinTopWhenCropped: true);

            // Use a 'using' block for the pen and brush to ensure they're disposed of properly
            using (Pen phonePen = FontColors.GetOutlinePenForPhone())
            using (SolidBrush textBrush = new SolidBrush(phonePen.Color))
            {
                DrawClippedToRect(graphics, phoneRect, () => DrawPrettyText(graphics, getPhone_set, PhoneFontSize, fontFamily, phoneStartPoint, currentFormatForPhone, textBrush, phonePen));
            }

            return lyOffset;
        }

        /// <summary>
        /// Draws the web strip at lyOffset. It returns nothing because it is the last strip in the
        /// chain.
        /// </summary>
        private void DrawWebSection(Graphics graphics, int imageWidth, int lyOffset)
        {
            int sectionHeight = GetWebSectionHeight(graphics);
            webRect = new Rectangle(105 + safeXOffset, lyOffset + safeYOffset, imageWidth, sectionHeight);

            // The background is drawn even when there is no web text; only the text is skipped for
            // an empty value, which has no fallback here.
            DrawLowerThirdBackground(graphics, WBImage, webRect, WebBackgroundPinTop);

            if (!string.IsNullOrEmpty(GetWeb))
            {
                bool forceLeftJustify = ShouldTemporarilyLeftJustifyLowerThird();
                StringFormat currentFormatForWeb = (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify) ? textFormatC : textFormatL;

                Point webStartPoint;
                if (TextFormatL.Alignment == StringAlignment.Center && !forceLeftJustify)
                {
                    // Center: Start point at the horizontal center of webRect
                    webStartPoint = new Point(webRect.X + webRect.Width / 2, webRect.Y + 5);
                }
                else
                {
                    // Left or Right: Start point at the similar distance from the left of webRect
                    webStartPoint = new Point(webRect.X + delta_X, webRect.Y + 5);
                }

                string FormattedText = FormatDescription(GetWeb, GetFontBySize(WebFontSize), graphics, imageWidth: imageWidth - 20, preserveLineBreaks: true);

                using (Pen webPen = FontColors.GetOutlinePenForWeb())
                using (SolidBrush textBrush = new SolidBrush(webPen.Color))
                {
                    DrawClippedToRect(graphics, webRect, () => DrawPrettyText(graphics, FormattedText, WebFontSize, fontFamily, webStartPoint, currentFormatForWeb, textBrush, webPen));
                }
            }
        }

        /// <summary>
        /// Clears the clock-logo flag and loads the main logo. An ArgumentNullException from
        /// loading is caught and ignored.
        /// </summary>
        public void InitializeMainLogo()
        {
            IsClockLogoActive = false;
            // Do nothing with the clock logo path here. Only the main logo is loaded.
            try
            {
                LoadAndInitializeLogoImages(MainLogoPath);
            }
            catch (ArgumentNullException)
            {
            }
        }

        /// <summary>
        /// Sets the clock-logo flag, then loads the clock logo only when the clock location is
        /// Logo; otherwise it loads the main logo. ArgumentNullException is caught and ignored.
        /// </summary>
        public void InitializeClockLogo()
        {
            IsClockLogoActive = true;
            try
            {
                if (CurrentClockLocation != ClockLocation.Logo)
                {
                    // If the CurrentClockLocation is not ClockLocation.Logo, set the main logo path
                    LoadAndInitializeLogoImages(MainLogoPath);
                }
                else
                {
                    // Otherwise, set the clock logo path
                    LoadAndInitializeLogoImages(ClockLogoPath);
                }
            }
            catch (ArgumentNullException)
            {
            }
        }

        /// <summary>
        /// The value is treated as whole seconds and formatted as minutes:seconds. Minutes are not
        /// padded and seconds always have two digits: 125 becomes "2:05", and 3600 becomes "60:00".
        /// </summary>
        public string ConvertToTime(long tickCount)
        {
            long inputInSeconds = (long)tickCount;
            string zero = "0";
            string colon = ":";

            // Return digital representation
            return ((inputInSeconds / 60).ToString(zero) + colon + (inputInSeconds % 60).ToString("00"));
        }

        /// <summary>
        /// Draws the elapsed-time clock when ClockTick is positive, and restores the main logo
        /// otherwise. Nothing is drawn for a null graphics or the TopStack location.
        /// </summary>
        public void DrawTimer(Graphics g)
        {
            if (g == null)
            {
                return;
            }
            if (CurrentClockLocation == ClockLocation.TopStack)
            {
                //ClockLocation.TopStack uses Country flag box on right side
                //so we should not draw the time on the left side
                return;
            }
            if (ClockTick > 0)
            {

                // Ensure the oversized clock logo is loaded when the clock is active  
                InitializeClockLogo();

                ToggleClockDetails(1);
                var timeString = ConvertToTime(ClockTick);
                using (var outlinePen = FontColors.GetOutlinePenForClock())
                using (var brush = new SolidBrush(outlinePen.Color))
                {
                    // Item-number mode draws right-aligned text whose right edge is delta_X pixels
                    // inside the right edge of the last item block, then returns without drawing
                    // the other clock styles.
                    if (CurrentClockLocation == ClockLocation.ItemNumber)
                    {
                        // 'Time Only' mode: Draw the time inside the Item Number block, right-aligned.
                        float fontSize = ItemNumFontSize;
                        int desiredWidth = Math.Max(150, _lastItemBlockRect.Width);
                        int blockHeight = (int)g.MeasureString(timeString, new Font(fontFamily, fontSize, FontStyle.Bold)).Height;

                        // Define a rectangle on the right side of the Item Num block
                        var timeRect = new Rectangle(_lastItemBlockRect.X, _lastItemBlockRect.Y, desiredWidth - delta_X, blockHeight);

                        // Right align the text inside its rectangle
                        var timeFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near };
                        var timeStartPoint = new Point(_lastItemBlockRect.Right - delta_X, _lastItemBlockRect.Y);

                        g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                        DrawPrettyText(g, timeString, fontSize, fontFamily, timeStartPoint, timeFormat, brush, outlinePen);
                        return;
                    }

                    // Draws the clock as a 150x60 white box with a colored border and centered
                    // time text.
                    if (showBA)
                    {
                        int clockWidth = 150;   // Width for rectangle
                        int clockHeight = 60;   // ***Increased height to accommodate larger font***
                        int verticalPadding = 6; // Space between CRAWL (or logo) and elapsed time

                        // Timer is placed at the right end of the crawl
                        int timeX;
                        // With a crawl present, the box's right edge lines up with the crawl's
                        // right edge. Otherwise X comes from webRect: with screenWidth 1920 and
                        // webRect.X 155, X = 1920 - 105 - 247 - 150 - 5 = 1413.
                        if (!crawlRect.IsEmpty)
                        {
                            timeX = crawlRect.Right - clockWidth;
                        }
                        else
                        {
                            timeX = (screenWidth - (webRect.X - 50) - 247) - clockWidth - 5;
                        }

                        // Vertical anchor, in priority order: above a visible top crawl (Top 1000,
                        // Height 40 gives 1000 - 40 - 67 = 893), above a lower crawl with items
                        // (1000 - 66 = 934), level with the show logo's bottom, or a fixed 970 on
                        // a 1080-high frame.
                        int timeY;
                        // Check if the CRAWL (crawlRect) is present and visible.
                        if (((showTopCrawl || showTopCrawlFC)) && (!crawlRect.IsEmpty))
                        {
                            // Position elapsed time above the CRAWL
                            timeY = crawlRect.Top - crawlRect.Height - (1 + clockHeight + verticalPadding);
                        }
                        else if (CrawlItems != null && CrawlItems.Any() && !crawlRect.IsEmpty)
                        {
                            // If LowerCrawl is active, position timer above it
                            timeY = crawlRect.Top - clockHeight - verticalPadding;
                        }
                        else
                        {
                            if (!showLogoRect.IsEmpty)
                            {
                                // Otherwise, position elapsed time just above the clock logo
                                timeY = showLogoRect.Bottom - clockHeight;
                            }
                            else
                            {
                                // Nothing to anchor to: default near bottom
                                timeY = (1080 - clockHeight - 50);
                            }
                        }
                        // Clamped so the box never starts above the top of the frame.
                        if (timeY < 0)
                        {
                            timeY = 0;
                        }
                        var rectClock = new Rectangle(timeX, timeY, clockWidth, clockHeight);

                        // Draw filled white rectangle behind the timer
                        using (var whiteFill = new SolidBrush(Color.White))
                        {
                            g.FillRectangle(whiteFill, rectClock);
                        }

                        // Draw the rectangle border using the current outline color
                        using (var borderPen = FontColors.GetOutlinePenForClock())
                        {
                            g.DrawRectangle(borderPen, rectClock);
                        }

                        // ***Use a larger Font Size for prominence***
                        using (var clockFont = new Font(fontFamily, 35, FontStyle.Bold))
                        // Create a brush using the outline color for consistent appearance.
                        using (var brushForString = new SolidBrush(FontColors.GetOutlinePenForClock().Color))
                        using (var rectFormat = new StringFormat(StringFormat.GenericTypographic)
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center,
                        })

                        {
                            // The text uses a fixed 35-point bold font centered in the box, in the
                            // clock outline color.
                            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                            var rect = new Rectangle(rectClock.X, rectClock.Y, rectClock.Width, rectClock.Height);
                            g.DrawString(timeString, clockFont, brushForString, rect, rectFormat);
                        }


                    }
                    else
                    {
                        // Default mode draws the time in a 247x139 box whose bottom lines up with
                        // webRect's bottom. The variable named timeY holds the box's X: with
                        // screenWidth 1920 and webRect.X 155, timeX is 105 and the box spans X
                        // 1568 to 1815.
                        const int clockWidth = 247; // Width for rectangle
                        const int clockHeight = 139; // Height for rectangle
                        int timeX = webRect.X - 50;
                        int timeY = screenWidth - timeX - clockWidth;
                        int x2 = webRect.Bottom - clockHeight;
                        var rectClock = new Rectangle(timeY, x2, clockWidth, clockHeight);
                        // An empty rectangle, meaning all fields are zero, skips drawing.
                        if (rectClock.IsEmpty) { return; }

                        using (var clockFont = new Font(fontFamily, ClockFontSize, FontStyle.Bold))
                        using (var rectFormat = new StringFormat(StringFormat.GenericTypographic)
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center,
                        })

                        {
                            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                            g.DrawString(timeString, clockFont, brush, rectClock, rectFormat);
                        }
                    }
                }
            }
            else
            {
                // Restore the main logo when the stopwatch stops.
                InitializeMainLogo();
                // Turns the clock details off when the clock is not running.
                ToggleClockDetails(0);
            }
        }

        public int FadeStep { get; private set; }
        /// <summary>
        /// Draws the top crawl strip's background and text at opacity alpha. The crawl rectangle is
        /// recomputed each call; if that yields an empty rectangle, the last stored crawlRect is
        /// used instead.
        /// </summary>
        public void DrawTopElement(Graphics graphics, float alpha)
        {
            // Calculate or get the CRAWL rectangle first
            string tcText_own = (string.IsNullOrEmpty(GetTopCrawl) ? "" : GetTopCrawl);
            var computedRect = CalculateCrawlRect(graphics);
            if (!computedRect.IsEmpty)
            {
                // Update the local crawlRect field and the shared static
                crawlRect = computedRect;
                // The result is also written to _sharedCrawlRect so it is available beyond this
                // instance's field.
                _sharedCrawlRect = computedRect;
            }
            else
            {
                computedRect = crawlRect; // fallback to existing if recalc fails
            }

            // Nothing is drawn without a TEImage or a usable crawl rectangle.
            if (TEImage != null && !computedRect.IsEmpty)
            {
                // Now that crawlRect is set, use it to calculate the CRAWL text rectangle
                Rectangle textRect = CalculateTopCrawlElementRect(graphics, computedRect);
                Rectangle rectTC = CalculateTopCrawlBackgroundRect(textRect, TEImage);

                // Matrix33 scales the background's alpha by alpha, so 0 hides it and 1 draws it
                // fully opaque.
                var colorMatrix = new System.Drawing.Imaging.ColorMatrix
                {
                    Matrix33 = alpha // Opacity value
                };

                using (var imageAttributes = new System.Drawing.Imaging.ImageAttributes())
                {
                    imageAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                    DrawSlicedBackground(graphics, TEImage, rectTC, TopCrawlBackgroundPinTop, imageAttributes);
                    // Centered alignment computes a centered X; either way, Y is then forced 5
                    // pixels below the text rectangle's top.
                    Point iPt = TextFormatTC.Alignment == StringAlignment.Center
                        ? CalculateCenteredPoint(tcText_own, GetFontBySize(TopCrawlFontSize), textRect, graphics)
                        : new Point(textRect.X, textRect.Y);
                    iPt.Y = textRect.Y + 5;
                    // Calculate the outline pen colors based on the objectType and ensure it's disposed of
                    using (Pen outlinePen = FontColors.GetOutlinePenForTopCrawl())
                    using (var outlineBrush = new SolidBrush(Color.FromArgb((int)(255 * alpha), (int)outlinePen.Color.R, (int)outlinePen.Color.G, (int)outlinePen.Color.B)))
                    using (var outlinePenAlpha = new Pen(Color.FromArgb((int)(255 * alpha), (int)outlinePen.Color.R, (int)outlinePen.Color.G, (int)outlinePen.Color.B), outlinePen.Width))
                    {

                        // Now draw the text on top of the background
                        DrawPrettyText(graphics, tcText_own, TopCrawlFontSize, fontFamily, iPt, TextFormatTC, outlineBrush, outlinePenAlpha);
                    }

                }
            }
        }
        /// <summary>
        /// Works the same as DrawTopElement but draws the FC message text.
        /// </summary>
        public void DrawFCCrawl(Graphics graphics, float alpha)
        {
            var computedRect = CalculateCrawlRect(graphics);
            if (!computedRect.IsEmpty)
            {
                crawlRect = computedRect;
                _sharedCrawlRect = computedRect;
            }
            else
            {
                computedRect = crawlRect;
            }

            if (TEImage != null && !computedRect.IsEmpty)
            {
                // Now that crawlRect is set, use it to calculate the CRAWL text rectangle
                Rectangle textRect = CalculateTopCrawlElementRect(graphics, computedRect);
                Rectangle rectTC = CalculateTopCrawlBackgroundRect(textRect, TEImage);

                var colorMatrix = new System.Drawing.Imaging.ColorMatrix
                {
                    Matrix33 = alpha // Opacity value
                };

                using (var imageAttributes = new System.Drawing.Imaging.ImageAttributes())
                {
                    imageAttributes.SetColorMatrix(colorMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                    DrawSlicedBackground(graphics, TEImage, rectTC, TopCrawlBackgroundPinTop, imageAttributes);
                    // Falls back to FCTemp only when CurrentFCMessage is null; an empty message is
                    // still drawn as empty.
                    string fcText = CurrentFCMessage ?? FCTemp;
                    Point iPt = TextFormatTC.Alignment == StringAlignment.Center
                        ? CalculateCenteredPoint(fcText, GetFontBySize(TopCrawlFontSize), textRect, graphics)
                        : new Point(textRect.X, textRect.Y);
                    iPt.Y = textRect.Y + 5;

                    // Calculate the outline pen colors based on the objectType and ensure it's disposed of
                    using (Pen outlinePen = FontColors.GetOutlinePenForTopCrawl())
                    using (var outlineBrush = new SolidBrush(Color.FromArgb((int)(255 * alpha), (int)outlinePen.Color.R, (int)outlinePen.Color.G, (int)outlinePen.Color.B)))
                    using (var outlinePenAlpha = new Pen(Color.FromArgb((int)(255 * alpha), (int)outlinePen.Color.R, (int)outlinePen.Color.G, (int)outlinePen.Color.B), outlinePen.Width))
                    {

                        // Now draw the text on top of the background
                        DrawPrettyText(graphics, fcText, TopCrawlFontSize, fontFamily, iPt, TextFormatTC, outlineBrush, outlinePenAlpha);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the crawl items under _crawlLock and restarts the crawl animation. An identical
        /// sequence returns early, so the scroll position is not reset.
        /// </summary>
        public void SetCrawlItems(List<string> items)
        {
            lock (_crawlLock)
            {
                try
                {
                    // The equality check runs only when both lists are non-null; a null list is
                    // always assigned and resets the crawl.
                    if (CrawlItems != null && items != null && CrawlItems.SequenceEqual(items))
                        return;

                    // update textual data/UI label first
                    CrawlItems = items;

                    // reset crawl animation state only (do NOT reset the blackout/delay anchor)
                    _crawlTextPosition = 0f;
                    // Resets only the scroll state and the rendered bitmap. Any exception is
                    // written to the console and the change is otherwise dropped.
                    ResetCrawlOffsets();
                    RebuildCrawlBitmap();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message, "Error");
                }
            }
        }

        /// <summary>
        /// Draws outlined text, then a horizontal line through the vertical middle of its glyph
        /// bounds. Blank text draws nothing.
        /// </summary>
        private void DrawStruckThroughText(Graphics graphics, string text, float size, FontFamily family, PointF origin, StringFormat format, Color color)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            using (var textBrush = new SolidBrush(color))
            using (var textPen = new Pen(color, 1.6f) { LineJoin = System.Drawing.Drawing2D.LineJoin.Round })
            {
                DrawPrettyText(graphics, text, size, family, origin, format, textBrush, textPen);

                using (var path = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    // The path is built with the same family, size, origin and format as the drawn
                    // text so its bounds match the text's extent. The line covers the full width
                    // of those bounds.
                    path.AddString(text, family, (int)FontStyle.Regular, size, origin, format);
                    RectangleF bounds = path.GetBounds();
                    float lineY = bounds.Top + (bounds.Height * 0.5f);
                    float left = bounds.Left;
                    float right = bounds.Right;

                    // Line thickness is a tenth of the font size with a 2-pixel minimum; size 30
                    // gives 3.
                    using (var strikePen = new Pen(color, Math.Max(2f, size / 10f)))
                    {
                        graphics.DrawLine(strikePen, left, lineY, right, lineY);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a banner image beside anchorRect that shows the percentage saved between the two
        /// prices. It is skipped when the banner is off, inputs are missing, either price fails to
        /// parse or is not positive, or the special price is not lower than the original.
        /// </summary>
        private void DrawDiscountBanner(Graphics graphics, Rectangle anchorRect, string originalPriceText, string specialPriceText, bool alignBottomRight = false)
        {
            if (!ShowDiscountBanner || graphics == null || DiscountBannerImage == null || anchorRect.IsEmpty)
            {
                return;
            }

            decimal originalPrice;
            decimal specialPrice;
            if (!TryParsePriceValue(originalPriceText, out originalPrice) ||
                !TryParsePriceValue(specialPriceText, out specialPrice) ||
                originalPrice <= 0m ||
                specialPrice <= 0m ||
                specialPrice >= originalPrice)
            {
                return;
            }

            // The percentage is rounded half away from zero: 8 to 7 gives 12.5%, which becomes 13,
            // and 19.99 to 14.99 gives 25.
            int discountPercent = (int)Math.Round(((1m - (specialPrice / originalPrice)) * 100m), MidpointRounding.AwayFromZero);
            if (discountPercent <= 0)
            {
                return;
            }

            // Uses the stored visible bounds of the banner image as the source when set, otherwise
            // the whole image.
            Rectangle sourceRect = _discountBannerVisibleBounds.IsEmpty
                ? new Rectangle(0, 0, DiscountBannerImage.Width, DiscountBannerImage.Height)
                : _discountBannerVisibleBounds;

            // Width is 55% of the anchor width, clamped to 70..135; an anchor 200 wide gives 110.
            // Height keeps the source's aspect ratio with a 32-pixel minimum: a 300x120 source
            // gives 44. A zero-width source falls back to 44.
            int bannerWidth = Math.Max(70, Math.Min(135, (int)(anchorRect.Width * 0.55f)));
            int bannerHeight = sourceRect.Width > 0
                ? Math.Max(32, (int)Math.Round((double)bannerWidth * sourceRect.Height / sourceRect.Width))
                : 44;

            // The banner starts a third of its width to the left of the anchor's right edge,
            // shifted by delta_X, so it overlaps the anchor. Vertically it is centered on the
            // anchor, or aligned to its bottom when alignBottomRight is set.
            int bannerX = anchorRect.Right - (bannerWidth / 3) + delta_X;
            int bannerY = alignBottomRight
                ? anchorRect.Bottom - bannerHeight
                : anchorRect.Y + Math.Max(0, (anchorRect.Height - bannerHeight) / 2);

            var bannerRect = new Rectangle(bannerX, bannerY, bannerWidth, bannerHeight);
            graphics.DrawImage(DiscountBannerImage, bannerRect, sourceRect, GraphicsUnit.Pixel);

            // Text sits in a region starting 34% of the way across the banner and spanning 60% of
            // its width, 7 pixels down from the top.
            var textRect = new Rectangle(
                bannerRect.X + (int)(bannerRect.Width * 0.34f) - 2,
                bannerRect.Y + 7,
                (int)(bannerRect.Width * 0.60f),
                bannerRect.Height - 6);

            // Font size is in pixels, 24% of the banner height with an 8-pixel minimum; a 44-pixel
            // banner gives 10.56.
            using (var font = new Font(fontFamily, Math.Max(8f, bannerRect.Height * 0.24f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(Color.White))
            using (var format = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            })
            {
                // Two lines: the percentage and "LESS", centered in the text region.
                graphics.DrawString(string.Format("{0}%\nLESS", discountPercent), font, brush, textRect, format);
            }
        }
    }
}
