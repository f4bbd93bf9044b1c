/*
 * Holds NDIBehavior's settable graphics state and the helpers that measure and wrap its text.
 * Image setters go through SetGraphicImage, which recomputes automatic stack widths and calls
 * MarkGraphicsDataDirty. Text and format setters that touch the cached static layer set only
 * _staticLayerDirty. The slide animations share one frame scale, TopCrawlSlideFrameCount.
 * Start/Stop methods set a frame counter to 0 to animate or to the count to settle, Advance
 * methods step it, and the Calculate methods turn the frame into eased pixel offsets.
 * FormatDescription wraps plain text, while GetRichTextLayout merges styled segments and breaks
 * them into measured lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrineTra
{
    public partial class NDIBehavior
    {
        public Bitmap QRCodeBitmap { get; set; }
        public string GetTopItem { get; set; }
        /// <summary>
        /// The setter stores a new value only when it differs, and unlike GetWeb, GetL3 and
        /// GetPhone it marks nothing dirty, so changing the item number does not itself flag a
        /// redraw.
        /// </summary>
        public string GetItemNum
        {
            get { return _getItemNum; }
            set
            {
                if (_getItemNum != value)
                {
                    _getItemNum = value;
                    
                }
            }
        }
        public string GetDesc { get; set; }
        public string GetPriceH { get; set; }
        public string GetPrice { get; set; }
        public string GetDiscountCompareAtPrice { get; set; }
        public List<RichTextSegment> GetDescSegments { get; set; }
        public List<RichTextSegment> GetDescSegments2 { get; set; }
        public List<RichTextSegment> GetDescSegments3 { get; set; }
        public string GetIncrement1 { get; set; }
        public string GetIncrement2 { get; set; }
        public string GetSPriceH { get; set; }
        public string GetSPrice { get; set; }
        public string GetAIH { get; set; }
        public string GetAI { get; set; }
        public string Direction { get; set; }
        public int DWidth { get; set; }
        public string GetBottomMessage { get; set; }
        /// <summary>
        /// Changing the web, lower-third or phone text sets _staticLayerDirty so the static layer
        /// is redrawn; assigning an equal string does nothing.
        /// </summary>
        public string GetWeb
        {
            get { return _getWeb; }
            set { if (_getWeb != value) { _getWeb = value; _staticLayerDirty = true; } }
        }
        public string GetL3
        {
            get { return _getL3; }
            set { if (_getL3 != value) { _getL3 = value; _staticLayerDirty = true; } }
        }
        public string GetPhone
        {
            get { return _getPhone; }
            set { if (_getPhone != value) { _getPhone = value; _staticLayerDirty = true; } }
        }
        public string GetCrawl { get; set; }
        public bool IsCoinChecked { get; set; }
        public string GetTopCrawl { get; set; }
        /// <summary>
        /// Each image setter passes its field by reference to SetGraphicImage; affectsMainStack
        /// selects the main stack automatic width for recalculation when the image changes.
        /// </summary>
        public Bitmap TIImage
        {
            get { return _tiImage; }
            set { SetGraphicImage(ref _tiImage, value, affectsMainStack: true); }
        }
        public Bitmap INImage
        {
            get { return _inImage; }
            set { SetGraphicImage(ref _inImage, value, affectsMainStack: true); }
        }
        public Bitmap DSImage
        {
            get { return _dsImage; }
            set { SetGraphicImage(ref _dsImage, value, affectsMainStack: true); }
        }
        public Bitmap DSAltImage
        {
            get { return _dsAltImage; }
            set { SetGraphicImage(ref _dsAltImage, value, affectsMainStack: true); }
        }
        public Bitmap PHImage
        {
            get { return _phImage; }
            set { SetGraphicImage(ref _phImage, value, affectsMainStack: true); }
        }
        public Bitmap PRImage
        {
            get { return _prImage; }
            set { SetGraphicImage(ref _prImage, value, affectsMainStack: true); }
        }
        public Bitmap PRAltImage
        {
            get { return _prAltImage; }
            set { SetGraphicImage(ref _prAltImage, value, affectsMainStack: true); }
        }
        public Bitmap SPImage
        {
            get { return _spImage; }
            set { SetGraphicImage(ref _spImage, value, affectsMainStack: true); }
        }
        /// <summary>
        /// Visible bounds are recomputed on every assignment, even when the same bitmap is set
        /// again, and after SetGraphicImage so they describe the stored image; this image does not
        /// feed the main stack width.
        /// </summary>
        public Bitmap DiscountBannerImage
        {
            get { return _discountBannerImage; }
            set
            {
                SetGraphicImage(ref _discountBannerImage, value, affectsMainStack: false);
                _discountBannerVisibleBounds = GetVisibleBitmapBounds(_discountBannerImage);
            }
        }
        public Bitmap AIHImage
        {
            get { return _aihImage; }
            set { SetGraphicImage(ref _aihImage, value, affectsMainStack: true); }
        }
        public Bitmap AIImage
        {
            get { return _aiImage; }
            set { SetGraphicImage(ref _aiImage, value, affectsMainStack: true); }
        }
        public Bitmap IC1Image
        {
            get { return _ic1Image; }
            set { SetGraphicImage(ref _ic1Image, value, affectsMainStack: true); }
        }
        public Bitmap IC2Image
        {
            get { return _ic2Image; }
            set { SetGraphicImage(ref _ic2Image, value, affectsMainStack: true); }
        }
        /// <summary>
        /// The WB, L3, FN and single L3 images feed the lower-third automatic width instead of the
        /// main stack width.
        /// </summary>
        public Bitmap WBImage
        {
            get { return _wbImage; }
            set { SetGraphicImage(ref _wbImage, value, affectsLowerThirdStack: true); }
        }
        public Bitmap L3Image
        {
            get { return _l3Image; }
            set { SetGraphicImage(ref _l3Image, value, affectsLowerThirdStack: true); }
        }
        public Bitmap FNImage
        {
            get { return _fnImage; }
            set { SetGraphicImage(ref _fnImage, value, affectsLowerThirdStack: true); }
        }
        public Bitmap SingleL3Image
        {
            get { return _singleL3Image; }
            set { SetGraphicImage(ref _singleL3Image, value, affectsLowerThirdStack: true); }
        }
        /// <summary>
        /// Reads of the crawl bitmap and the swap of the bitmap and _cachedBgProgram all happen
        /// under _crawlLock.
        /// </summary>
        public Bitmap CRImage
        {
            get { lock (_crawlLock) { return _crImage; } }
            set
            {
                bool changed = false;
                lock (_crawlLock)
                {
                    // A new bitmap reference disposes and clears _cachedBgProgram; assigning the
                    // same reference leaves both untouched and triggers no refresh.
                    if (!ReferenceEquals(_crImage, value))
                    {
                        _crImage = value;
                        _cachedBgProgram?.Dispose();
                        _cachedBgProgram = null;
                        changed = true;
                    }
                }
                // The refresh and dirty marking run after the lock is released, so
                // RefreshCrawlAppearance is never called while _crawlLock is held here.
                if (changed) { RefreshCrawlAppearance(); MarkGraphicsDataDirty(); }
            }
        }
        /// <summary>
        /// TE and FH images pass no stack flag, so setting them only marks the graphics data dirty
        /// and leaves both automatic widths unchanged.
        /// </summary>
        public Bitmap TEImage
        {
            get { return _teImage; }
            set { SetGraphicImage(ref _teImage, value); }
        }
        public Bitmap BMImage
        {
            get { return _bmImage; }
            set { SetGraphicImage(ref _bmImage, value, affectsMainStack: true); }
        }
        public Bitmap FHImage
        {
            get { return _fhImage; }
            set { SetGraphicImage(ref _fhImage, value); }
        }

        /// <summary>
        /// Left wins over center: Center is used only when center is checked and left is not, so
        /// (true, true) and (false, false) both give Near; vertical alignment is always top.
        /// </summary>
        static StringFormat CreateHorizontalJustificationFormat(bool isLeftChecked, bool isCenterChecked)
        {
            return new StringFormat
            {
                Alignment = isCenterChecked && !isLeftChecked ? StringAlignment.Center : StringAlignment.Near,
                LineAlignment = StringAlignment.Near
            };
        }

        /// <summary>
        /// Each of these four setters builds a new format and marks the static layer dirty so text
        /// drawn with that format is laid out again.
        /// </summary>
        public void SetJustification(bool isLeftChecked, bool isCenterChecked)
        {
            TextFormat = CreateHorizontalJustificationFormat(isLeftChecked, isCenterChecked);
            _staticLayerDirty = true;
        }
        public void SetHJustification(bool isLeftHChecked, bool isCenterHChecked)
        {
            TextFormatH = CreateHorizontalJustificationFormat(isLeftHChecked, isCenterHChecked);
            _staticLayerDirty = true;
        }
        public void SetIncrementJustification(bool isLeftChecked, bool isCenterChecked)
        {
            TextFormatIncrement = CreateHorizontalJustificationFormat(isLeftChecked, isCenterChecked);
            _staticLayerDirty = true;
        }

        public void SetBottomMessageJustification(bool isLeftChecked, bool isCenterChecked)
        {
            TextFormatBottomMessage = CreateHorizontalJustificationFormat(isLeftChecked, isCenterChecked);
            _staticLayerDirty = true;
        }
        /// <summary>
        /// The first true flag decides, checked left, then center, then right; with all three false
        /// TextFormatP keeps its previous format, and no dirty flag is set.
        /// </summary>
        public void SetPJustification(bool isLeftPChecked, bool isCenterPChecked, bool isRightPChecked)
        {
            if (isLeftPChecked)
            {
                TextFormatP = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Near
                };
            }
            else if (isCenterPChecked)
            {
                TextFormatP = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Near
                };
            }
            else if (isRightPChecked)
            {
                TextFormatP = new StringFormat
                {
                    Alignment = StringAlignment.Far,
                    LineAlignment = StringAlignment.Near
                };
            }
        }
        /// <summary>
        /// Only left and center are handled; with both false TextFormatAI keeps its previous
        /// format.
        /// </summary>
        public void SetAIJustification(bool isLeftAIChecked, bool isCenterAIChecked)
        {
            if (isLeftAIChecked)
            {
                TextFormatAI = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Near
                };
            }
            else if (isCenterAIChecked)
            {
                TextFormatAI = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Near
                };
            }
        }
        /// <summary>
        /// Same rule as SetAIJustification: both flags false leaves TextFormatTC unchanged.
        /// </summary>
        public void SetTCJustification(bool isLeftTCChecked, bool isCenterTCChecked)
        {
            if (isLeftTCChecked)
            {
                TextFormatTC = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Near
                };
            }
            else if (isCenterTCChecked)
            {
                TextFormatTC = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Near
                };
            }
        }
        /// <summary>
        /// Both flags false leaves TextFormatL unchanged; there is no right alignment option here.
        /// </summary>
        public void SetLJustification(bool isLeftPChecked, bool isCenterPChecked)
        {
            if (isLeftPChecked)
            {
                TextFormatL = new StringFormat
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Near
                };
            }
            else if (isCenterPChecked)
            {
                TextFormatL = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Near
                };
            }
        }

        /// <summary>
        /// Only states 0 and 1 change GFXM; any other value leaves it as it was, which holds for
        /// every if/else toggle in this file.
        /// </summary>
        public void ToggleGFXM(int state)
        {
            if (state == 0)
            {
                GFXM = false;
            }
            else if (state == 1)
            {
                GFXM = true;
            }
        }

        public void ToggleTopItem(int state)
        {
            if (state == 0)
            {
                topItem = false;
            }
            else if (state == 1)
            {
                topItem = true;
            }
        }

        /// <summary>
        /// Any state other than 1, including 2 or -1, turns item details off, unlike the if/else
        /// toggles that ignore unknown states.
        /// </summary>
        public void ToggleItemDetails(int state)
        {
            showItemDetails = state == 1;
        }

        /// <summary>
        /// Also marks the static layer dirty, which ToggleItemDetails does not.
        /// </summary>
        public void ToggleItemDetailsAlt(int state)
        {
            showItemDetailsAlt = state == 1;
            _staticLayerDirty = true;
        }

        public void ToggleProgramDetails(int state)
        {
            showProgramDetails = state == 1;
        }

        /// Marks the whole program graphics snapshot as changed.
        public void MarkGraphicsDataDirty()
        {
            // Raising isNewDataAvailable as well is what sets this apart from the setters that
            // only set _staticLayerDirty.
            _staticLayerDirty = true;
            isNewDataAvailable = true;
        }

        /// <summary>
        /// Only a change of reference counts: re-assigning the same bitmap does nothing, while a
        /// different bitmap with identical pixels still triggers the work. The field is stored
        /// before the automatic widths are recomputed, so width code that reads the fields sees the
        /// new image. The old image is not disposed here.
        /// </summary>
        void SetGraphicImage<T>(ref T field, T value, bool affectsMainStack = false, bool affectsLowerThirdStack = false) where T : Image
        {
            if (!ReferenceEquals(field, value))
            {
                field = value;
                if (affectsMainStack && MainStackWidthAuto)
                {
                    MainStackWidth = GetAutoMainStackWidth();
                }
                if (affectsLowerThirdStack && LowerThirdStackWidthAuto)
                {
                    LowerThirdStackWidth = GetAutoLowerThirdStackWidth();
                }
                MarkGraphicsDataDirty();
            }
        }
        public void ToggleSPDetails(int state)
        {
            if (state == 0)
            {
                showSPDetails = false;
            }
            else if (state == 1)
            {
                showSPDetails = true;
            }
        }

        public void ToggleBMDetails(int state)
        {
            bmDetails = state == 1;
        }

        public void ToggleIncrement1Details(int state)
        {
            if (state == 0)
            {
                increment1Details = false;
            }
            else if (state == 1)
            {
                increment1Details = true;
            }
        }

        public void ToggleIncrement2Details(int state)
        {
            if (state == 0)
            {
                increment2Details = false;
            }
            else if (state == 1)
            {
                increment2Details = true;
            }
        }

        /// <summary>
        /// Flips the flag on each call, so two calls restore the original state;
        /// ToggleTopCrawlFCDetails works the same way.
        /// </summary>
        public void ToggleTopCrawlDetails()
        {
            showTopCrawl = !showTopCrawl;
        }

        public void ToggleTopCrawlFCDetails()
        {
            showTopCrawlFC = !showTopCrawlFC;
        }

        /// <summary>
        /// Enabling restarts at frame 0; disabling sets the frame to TopCrawlSlideFrameCount, the
        /// settled value where offsets are 0 and nothing steps. The advance flag is cleared so the
        /// next frame can step, and isNewDataAvailable forces a redraw.
        /// </summary>
        public void StartTopCrawlSlideIn(bool enabled)
        {
            TopCrawlAnimateEnabled = enabled;
            _topCrawlSlideFrame = enabled ? 0 : TopCrawlSlideFrameCount;
            _topCrawlSlideHiding = false;
            _topCrawlSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        /// <summary>
        /// Uses the current TopCrawlAnimateEnabled instead of taking a flag. When animating, the
        /// frame restarts at 0 in hiding mode and records whether the flash-card or normal crawl is
        /// leaving; otherwise it jumps to the settled frame with no slide-out.
        /// </summary>
        public void StopTopCrawlSlideIn(bool isFlashCard = false)
        {
            if (TopCrawlAnimateEnabled)
            {
                _topCrawlSlideFrame = 0;
                _topCrawlSlideHiding = true;
                _topCrawlSlideOutIsFlashCard = isFlashCard;
            }
            else
            {
                _topCrawlSlideFrame = TopCrawlSlideFrameCount;
                _topCrawlSlideHiding = false;
            }
            _topCrawlSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        /// <summary>
        /// True only during an unfinished slide-out of the same crawl kind that started it, so a
        /// flash-card slide-out is not reported when asked about the normal crawl.
        /// </summary>
        bool ShouldDrawTopCrawlSlideOut(bool isFlashCard)
        {
            return TopCrawlAnimateEnabled
                && _topCrawlSlideHiding
                && _topCrawlSlideFrame < TopCrawlSlideFrameCount
                && _topCrawlSlideOutIsFlashCard == isFlashCard;
        }

        /// <summary>
        /// The top item slide uses TopCrawlSlideFrameCount as its length, so it lasts as many
        /// frames as the crawl slide.
        /// </summary>
        public void StartTopItemSlideIn(bool enabled)
        {
            TopItemAnimateEnabled = enabled;
            _topItemSlideFrame = enabled ? 0 : TopCrawlSlideFrameCount;
            _topItemSlideHiding = false;
            _topItemSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        /// <summary>
        /// Unlike StopTopCrawlSlideIn, this sets TopItemAnimateEnabled from its argument; passing
        /// false settles the item at once with no slide-out.
        /// </summary>
        public void StopTopItemSlideOut(bool enabled)
        {
            TopItemAnimateEnabled = enabled;
            if (enabled)
            {
                _topItemSlideFrame = 0;
                _topItemSlideHiding = true;
            }
            else
            {
                _topItemSlideFrame = TopCrawlSlideFrameCount;
                _topItemSlideHiding = false;
            }
            _topItemSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        bool ShouldDrawTopItemSlideOut()
        {
            return TopItemAnimateEnabled
                && _topItemSlideHiding
                && _topItemSlideFrame < TopCrawlSlideFrameCount;
        }

        /// <summary>
        /// The bottom message follows the same frame rules as the top item, with its own counter
        /// and flags.
        /// </summary>
        public void StartBottomMessageSlideIn(bool enabled)
        {
            BottomMessageAnimateEnabled = enabled;
            _bottomMessageSlideFrame = enabled ? 0 : TopCrawlSlideFrameCount;
            _bottomMessageSlideHiding = false;
            _bottomMessageSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        public void StopBottomMessageSlideOut(bool enabled)
        {
            BottomMessageAnimateEnabled = enabled;
            if (enabled)
            {
                _bottomMessageSlideFrame = 0;
                _bottomMessageSlideHiding = true;
            }
            else
            {
                _bottomMessageSlideFrame = TopCrawlSlideFrameCount;
                _bottomMessageSlideHiding = false;
            }
            _bottomMessageSlideAdvancedThisFrame = false;
            isNewDataAvailable = true;
        }

        bool ShouldDrawBottomMessageSlideOut()
        {
            return BottomMessageAnimateEnabled
                && _bottomMessageSlideHiding
                && _bottomMessageSlideFrame < TopCrawlSlideFrameCount;
        }

        /// <summary>
        /// Gives a vertical pixel offset using a cubic ease-out on frame/count. Showing runs from
        /// full distance down to 0, hiding from 0 toward full. Distance is element height plus 8,
        /// but at least the frame count. Example with a count of 10, frame 5, height 40: normalized
        /// 0.5, eased 0.875, distance 48; showing gives 6 and hiding gives 42. showMovesUp makes
        /// the result positive, otherwise negative.
        /// </summary>
        int CalculateVerticalSlideOffset(int slideFrame, bool hiding, int elementHeight, bool showMovesUp)
        {
            // A settled frame gives 0 whether the element was showing or hiding.
            if (slideFrame >= TopCrawlSlideFrameCount)
            {
                return 0;
            }

            double normalized = slideFrame / (double)TopCrawlSlideFrameCount;
            double eased = 1.0 - Math.Pow(1.0 - normalized, 3.0);
            int travelDistance = Math.Max(TopCrawlSlideFrameCount, elementHeight + 8);
            double travel = hiding ? eased : (1.0 - eased);
            int direction = showMovesUp ? 1 : -1;
            return (int)Math.Round(travel * travelDistance) * direction;
        }

        /// <summary>
        /// Gives how much of revealDistance is uncovered, with the same cubic ease. Example with a
        /// count of 10, frame 5, revealDistance 80: eased 0.875, so showing gives 70 and hiding
        /// gives 10. A zero or negative distance always gives 0.
        /// </summary>
        int CalculateTopItemStackRevealOffset(int slideFrame, bool hiding, int revealDistance)
        {
            if (revealDistance <= 0)
            {
                return 0;
            }

            // Without animation, or once the frame is settled, the result snaps to the end state:
            // 0 when hiding, the full distance when showing.
            if (!TopItemAnimateEnabled || slideFrame >= TopCrawlSlideFrameCount)
            {
                return hiding ? 0 : revealDistance;
            }

            double normalized = slideFrame / (double)TopCrawlSlideFrameCount;
            double eased = 1.0 - Math.Pow(1.0 - normalized, 3.0);
            double progress = hiding ? (1.0 - eased) : eased;
            return (int)Math.Round(revealDistance * progress);
        }

        /// <summary>
        /// Steps the frame by one at most once until _topItemSlideAdvancedThisFrame is cleared, and
        /// never past TopCrawlSlideFrameCount. Reaching the end of a slide-out clears the hiding
        /// flag, which also makes ShouldDrawTopItemSlideOut false. Each step raises
        /// isNewDataAvailable so the next frame is drawn.
        /// </summary>
        void AdvanceTopItemSlideFrame()
        {
            if (!TopItemAnimateEnabled
                || _topItemSlideAdvancedThisFrame
                || _topItemSlideFrame >= TopCrawlSlideFrameCount)
            {
                return;
            }

            _topItemSlideFrame += 1;
            _topItemSlideAdvancedThisFrame = true;
            if (_topItemSlideHiding && _topItemSlideFrame >= TopCrawlSlideFrameCount)
            {
                _topItemSlideHiding = false;
            }
            isNewDataAvailable = true;
        }

        /// <summary>
        /// Same stepping rules as AdvanceTopItemSlideFrame, applied to the bottom message counter.
        /// </summary>
        void AdvanceBottomMessageSlideFrame()
        {
            if (!BottomMessageAnimateEnabled
                || _bottomMessageSlideAdvancedThisFrame
                || _bottomMessageSlideFrame >= TopCrawlSlideFrameCount)
            {
                return;
            }

            _bottomMessageSlideFrame += 1;
            _bottomMessageSlideAdvancedThisFrame = true;
            if (_bottomMessageSlideHiding && _bottomMessageSlideFrame >= TopCrawlSlideFrameCount)
            {
                _bottomMessageSlideHiding = false;
            }
            isNewDataAvailable = true;
        }

        public void ToggleLB(int state)
        {
            if (state == 0)
            {
                showLB = false;
            }
            else if (state == 1)
            {
                showLB = true;
            }
        }
        /// <summary>
        /// Marks the static layer dirty on every call, even when state is neither 0 nor 1 and
        /// showUB is unchanged.
        /// </summary>
        public void ToggleUB(int state)
        {
            if (state == 0)
            {
                showUB = false;
            }
            else if (state == 1)
            {
                showUB = true;
            }
            _staticLayerDirty = true;
        }
        public void ToggleQRCode()
        {
            isQRCode = !isQRCode;
        }
        public void ToggleClockDetails(int state)
        {
            if (state == 0)
            {
                showClockDetails = false;
            }
            else if (state == 1)
            {
                showClockDetails = true;
            }
        }

        /// <summary>
        /// Also marks the static layer dirty; the QR code and bug animation toggles do not.
        /// </summary>
        public void ToggleStaticAnim()
        {
            showSA = !showSA;
            _staticLayerDirty = true;
        }

        public void ToggleBugAnim()
        {
            showBA = !showBA;
        }

        /// <summary>
        /// Wraps plain text to imageWidth pixels, line by line. A line that fits is kept whole. A
        /// too-wide "label: value" line is split after the colon if both halves fit, and any other
        /// wide line is wrapped greedily at spaces. Breaks are Environment.NewLine, or " | " when
        /// preserveLineBreaks is false. Null or empty text returns empty before the font is
        /// checked.
        /// </summary>
        public string FormatDescription(string desc, Font font, Graphics graphics, int imageWidth = 290, bool preserveLineBreaks = true)
        {
            if (string.IsNullOrEmpty(desc))
            {
                return string.Empty;
            }

            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            StringBuilder formattedDesc = new StringBuilder();
            // Splitting on all three break styles keeps blank lines, so "a\n\nb" gives three
            // lines: "a", an empty line and "b".
            string[] incomingLines = desc.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

            for (int lineIndex = 0; lineIndex < incomingLines.Length; lineIndex++)
            {
                string currentLine = incomingLines[lineIndex];
                float textWidth = MeasureTextWidth(graphics, currentLine, font);

                if (textWidth <= imageWidth)
                {
                    formattedDesc.Append(currentLine);
                }
                else
                {
                    // A null result means the colon split did not apply, and the line falls
                    // through to word wrapping.
                    string colonValueLine = TryWrapColonValueLine(currentLine, font, graphics, imageWidth, preserveLineBreaks);
                    if (colonValueLine != null)
                    {
                        formattedDesc.Append(colonValueLine);
                        // The separator is appended here, and continue skips the one at the bottom
                        // of the loop, so this line is not followed by two separators.
                        if (lineIndex < incomingLines.Length - 1)
                        {
                            formattedDesc.Append(preserveLineBreaks ? Environment.NewLine : " | ");
                        }
                        continue;
                    }
                    else
                    {
                    // The buffer grows word by word and is flushed when the next word would push
                    // it past imageWidth. Example at width 290: if "Fresh cut" measures 120 and
                    // "Fresh cut flowers" 310, "Fresh cut" is written, a break follows, and
                    // "flowers" starts the next buffer. A single word wider than imageWidth is
                    // never split.
                    string[] words = currentLine.Split(' ');
                    string lineBuffer = "";

                    foreach (string word in words)
                    {
                        string testString = (lineBuffer.Length > 0 ? lineBuffer + " " : "") + word;
                        float testWidth = MeasureTextWidth(graphics, testString, font);

                        // check if adding the next word exceeds the image width
                        if (testWidth > imageWidth)
                        {
                            // Add the current line to the formatted desc
                            formattedDesc.Append(lineBuffer);

                            // Add a newline character and start a new line with the current word
                            formattedDesc.Append(preserveLineBreaks ? Environment.NewLine : " | ");
                            lineBuffer = word;
                        }
                        else
                        {
                            lineBuffer = testString;
                        }
                    }

                    // Add any remaining text in the line buffer to the formatted desc
                    formattedDesc.Append(lineBuffer);
                    }
                }

                // Separators go only between incoming lines, so the result has no trailing break.
                if (lineIndex < incomingLines.Length - 1)
                {
                    formattedDesc.Append(preserveLineBreaks ? Environment.NewLine : " | ");
                }
            }

            return formattedDesc.ToString();
        }

        /// <summary>
        /// Splits "label: value" at the first ": " into "label:" and the value, for example "Size:"
        /// and "Extra large bundle". It returns null when graphics or font is null, when ": " is
        /// missing or at index 0, when no value text follows, or when either half alone is wider
        /// than imageWidth.
        /// </summary>
        string TryWrapColonValueLine(string line, Font font, Graphics graphics, int imageWidth, bool preserveLineBreaks)
        {
            if (string.IsNullOrWhiteSpace(line) || graphics == null || font == null)
            {
                return null;
            }

            int colonValueIndex = line.IndexOf(": ", StringComparison.Ordinal);
            // Index 0 would leave an empty label, and an index of Length - 2 or more leaves no
            // value text after ": ".
            if (colonValueIndex <= 0 || colonValueIndex >= line.Length - 2)
            {
                return null;
            }

            string label = line.Substring(0, colonValueIndex + 1).TrimEnd();
            string value = line.Substring(colonValueIndex + 2).TrimStart();
            if (string.IsNullOrWhiteSpace(label) || string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            if (MeasureTextWidth(graphics, label, font) > imageWidth
                || MeasureTextWidth(graphics, value, font) > imageWidth)
            {
                return null;
            }

            return preserveLineBreaks
                ? $"{label}{Environment.NewLine}{value}"
                : $"{label} | {value}";
        }

        /// <summary>
        /// Width of the text's outline in a GraphicsPath, rounded up to whole pixels; g is never
        /// used, so the result is the same for any surface. font.Size is passed unchanged as the em
        /// size, and the bounds cover only glyph outlines, so leading or trailing spaces add no
        /// width. GenericTypographic is used when no format is given.
        /// </summary>
        int MeasureTextWidth(Graphics g, string text, Font font, StringFormat fmt = null)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (font == null) throw new ArgumentNullException(nameof(font));

            using (var gp = new GraphicsPath())
            {
                int style = (int)font.Style;
                float sz = font.Size;
                gp.AddString(text, font.FontFamily, style, sz,
                             new Point(0, 0),
                             fmt ?? StringFormat.GenericTypographic);
                RectangleF bounds = gp.GetBounds();
                return (int)Math.Ceiling(bounds.Width);
            }
        }

        /// <summary>
        /// For callers without a Graphics: it measures against a throwaway 1x1 bitmap and uses
        /// GenericDefault rather than GenericTypographic.
        /// </summary>
        int MeasureTextWidth(string text, Font font)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (font == null) throw new ArgumentNullException(nameof(font));
            using (var b = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(b))
                return MeasureTextWidth(g, text, font, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Only the overall size of the layout is returned; the line breakdown is discarded.
        /// </summary>
        SizeF MeasureRichTextSize(Graphics graphics, List<RichTextSegment> segments, int maxWidth)
        {
            var lineLayout = GetRichTextLayout(graphics, segments, maxWidth);
            return lineLayout.Size;
        }

        /// <summary>
        /// Like MeasureTextWidth, but it returns the unrounded outline width and height, and an
        /// empty size rather than an exception for null or empty text or a null font.
        /// GetRichTextLayout uses only the width and replaces the height.
        /// </summary>
        SizeF MeasureTextWidthGP(Graphics g, string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return SizeF.Empty;
            if (font == null)
                return SizeF.Empty;

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddString(text, font.FontFamily, (int)font.Style, font.Size, new PointF(0, 0), StringFormat.GenericTypographic);
                var bounds = path.GetBounds();
                return new SizeF(bounds.Width, bounds.Height);
            }
        }

        /// <summary>
        /// Ink height of the text in the fontFamily field at regular style (style 0), rounded up
        /// and at least 1 for non-blank text. Blank text or a null Graphics gives 0, and g is only
        /// checked, never used for measuring.
        /// </summary>
        int MeasureRenderedTextHeight(Graphics g, string text, float fontSize)
        {
            if (g == null || string.IsNullOrWhiteSpace(text))
            {
                return 0;
            }

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddString(text, fontFamily, 0, fontSize, new PointF(0f, 0f), StringFormat.GenericTypographic);
                RectangleF bounds = path.GetBounds();
                return Math.Max(1, (int)Math.Ceiling(bounds.Height));
            }
        }

        (List<List<(RichTextSegment Segment, string Text, SizeF Size)>> lines, SizeF Size) GetRichTextLayout(
    Graphics graphics, List<RichTextSegment> segments, float maxWidth)
        {
            // Breaks styled segments into lines no wider than maxWidth and returns them with the
            // widest line's width and the summed line heights. Adjacent segments with the same
            // font name, size, style, ARGB colour and alignment are merged first, so their text
            // wraps as one run. Each piece carries the merged segment, and its height is the line
            // spacing, not the measured ink height.
            var lines = new List<List<(RichTextSegment, string, SizeF)>>();

            if (segments == null || segments.Count == 0)
                return (lines, SizeF.Empty);

            List<RichTextSegment> mergedSegments = new List<RichTextSegment>();
            if (segments.Count > 0)
            {
                foreach (var seg in segments)
                {
                    if (mergedSegments.Count == 0)
                    {
                        mergedSegments.Add(new RichTextSegment(seg.Text, seg.Font, seg.Color, seg.Alignment));
                    }
                    else
                    {
                        var lastMerged = mergedSegments[mergedSegments.Count - 1];

                        // Size is compared by exact float equality, so fonts at 12f and 12.0001f
                        // stay separate segments.
                        bool fontMatches = lastMerged.Font.Name == seg.Font.Name
                            && lastMerged.Font.Size == seg.Font.Size
                            && lastMerged.Font.Style == seg.Font.Style;
                        bool colorMatches = lastMerged.Color.ToArgb() == seg.Color.ToArgb();
                        bool alignmentMatches = lastMerged.Alignment == seg.Alignment;

                        if (fontMatches && colorMatches && alignmentMatches)
                        {
                            lastMerged.Text += seg.Text;
                        }
                        else
                        {
                            mergedSegments.Add(new RichTextSegment(seg.Text, seg.Font, seg.Color, seg.Alignment));
                        }
                    }
                }
            }

            var currentLine = new List<(RichTextSegment, string, SizeF)>();
            float lineWidth = 0;
            float lineHeight = 0;
            float totalHeight = 0;
            float maxLineWidth = 0;

            foreach (var segment in mergedSegments)
            {
                if (segment.Font == null) continue;

                // Line spacing is the font's height on this Graphics times 0.55 times
                // LineHeightMultiplier; for example, a 40 px font with multiplier 1 gives 22 px
                // per line.
                float lineSpacing = segment.Font.GetHeight(graphics) * 0.55f * LineHeightMultiplier;
                string[] explicitLines = segment.Text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);

                for (int explicitLineIndex = 0; explicitLineIndex < explicitLines.Length; explicitLineIndex++)
                {
                    var explicitLine = explicitLines[explicitLineIndex];

                    // Every explicit break after the first piece closes the current line. An empty
                    // line gets a zero-width placeholder so a blank line still adds its spacing to
                    // the total height.
                    if (explicitLineIndex > 0)
                    {
                        if (currentLine.Count == 0)
                        {
                            currentLine.Add((segment, "", new SizeF(0, lineSpacing)));
                            lineHeight = lineSpacing;
                        }

                        lines.Add(currentLine);
                        totalHeight += lineHeight == 0 ? lineSpacing : lineHeight;
                        currentLine = new List<(RichTextSegment, string, SizeF)>();
                        lineWidth = 0;
                        lineHeight = 0;
                    }

                    // Empty text between breaks adds nothing more, because the break has already
                    // closed the line.
                    if (string.IsNullOrEmpty(explicitLine))
                    {
                        continue;
                    }

                    string[] words = explicitLine.Split(' ');
                    string word_buffer = "";
                    SizeF word_buffer_size = SizeF.Empty;

                    for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
                    {
                        string word = words[wordIndex];
                        // Every word but the last keeps a trailing space, so the joined pieces
                        // reproduce the original spacing.
                        bool addSpace = wordIndex < words.Length - 1;
                        string display_word = word + (addSpace ? " " : "");
                        string tentative_buffer = word_buffer + display_word;

                        // The whole buffer is measured rather than summing word widths, and the
                        // fit check also counts the width that earlier pieces already placed on
                        // this line.
                        SizeF size = MeasureTextWidthGP(graphics, tentative_buffer, segment.Font);
                        size.Height = lineSpacing;

                        if (lineWidth + size.Width <= maxWidth)
                        {
                            word_buffer = tentative_buffer;
                            word_buffer_size = size;
                        }
                        else
                        {
                            // On overflow the buffered words become one piece, the line is closed,
                            // and the word that did not fit starts a new buffer. If nothing was
                            // buffered yet, the line is closed as it stands, even when it holds no
                            // pieces.
                            if (!string.IsNullOrEmpty(word_buffer))
                            {
                                currentLine.Add((segment, word_buffer, word_buffer_size));
                                lineWidth += word_buffer_size.Width;
                                lineHeight = Math.Max(lineHeight, word_buffer_size.Height);
                                maxLineWidth = Math.Max(maxLineWidth, lineWidth);
                                word_buffer = "";
                                word_buffer_size = SizeF.Empty;
                            }

                            lines.Add(currentLine);
                            totalHeight += lineHeight == 0 ? lineSpacing : lineHeight;
                            currentLine = new List<(RichTextSegment, string, SizeF)>();
                            lineWidth = 0;
                            lineHeight = 0;

                            // Start a new line with the current word
                            word_buffer = display_word;
                            word_buffer_size = MeasureTextWidthGP(graphics, display_word, segment.Font);
                            word_buffer_size.Height = lineSpacing;
                        }
                    }

                    // Add any remaining text in the line buffer to the current line
                    if (!string.IsNullOrEmpty(word_buffer))
                    {
                        // Leftover words stay on the current line as one piece, so the next
                        // segment or explicit line continues after them.
                        currentLine.Add((segment, word_buffer, word_buffer_size));
                        lineWidth += word_buffer_size.Width;
                        lineHeight = Math.Max(lineHeight, word_buffer_size.Height);
                        maxLineWidth = Math.Max(maxLineWidth, lineWidth);
                    }
                }
            }

            // When the text ended with a break, or nothing produced a piece, a placeholder takes
            // its spacing from the last input segment's font, not the merged list, so the final
            // line keeps a height.
            if (currentLine.Count == 0 && segments.Count > 0)
            {
                var lastSegment = segments.Last();
                float lastLineSpacing = lastSegment.Font.GetHeight(graphics) * 0.55f * LineHeightMultiplier;
                currentLine.Add((lastSegment, "", new SizeF(0, lastLineSpacing)));
                lineHeight = lastLineSpacing;
            }

            if (currentLine.Count > 0)
            {
                lines.Add(currentLine);
                // The final line adds its lineHeight directly, without the lineSpacing fallback
                // used when earlier lines were closed.
                totalHeight += lineHeight;
            }

            // Width is the widest line reached while placing pieces. Placeholders add no width, so
            // text made only of breaks gives width 0 but a positive height.
            return (lines, new SizeF(maxLineWidth, totalHeight));
        }
    }
}
