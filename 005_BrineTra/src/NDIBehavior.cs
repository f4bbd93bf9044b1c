/*
 * Holds the state of a renderer that composes broadcast graphics for NDI output. That state covers
 * the output and crawl contexts, reusable bitmaps and Graphics objects, a visibility flag per
 * overlay, font sizes, layout rectangles, stack-width settings and a rotating single lower-third
 * background. Many property setters compare the new value with the stored one, and only when it
 * differs do they set _staticLayerDirty or call MarkGraphicsDataDirty, so the cached static layer
 * is rebuilt only after a real change. Stack widths come from ApplyStackWidthPreferences, either
 * parsed from text or measured from images, and every path is clamped to MinimumStackWidth. Loaded
 * images are shared through _imageCache under a lock until ClearImageCache disposes them, and
 * CleanupRenderingResources releases the frame buffers and text caches before it stops the crawl
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using NewTek.NDI;
using MySql.Data.MySqlClient;
namespace BrineTra
{
    public partial class NDIBehavior
    {
        private Image _crawlSepImage;
        private Font _crawlFont;
        /// <summary>
        /// Starts false on every new instance, so crawl setup work gated on this flag happens at
        /// least once per renderer.
        /// </summary>
        private bool _crawlInitDone = false;
        private int _crawlTotalWidth;
        /// <summary>
        /// Parent window reference supplied by the constructor; SetFontSize uses it with a null
        /// check to autosave the session after a font change.
        /// </summary>
        private readonly MDIParent1 MDP;
        private NDIBehavior.NdiOutputContext _output16x9;
        private NDIBehavior.NdiOutputContext _output4x3;
        private NDIBehavior.NdiOutputContext _output9x16;
        /// <summary>
        /// One crawl-only context per aspect ratio; these are the destinations the
        /// UseSeparateCrawlOutput summary names, and they differ only in their name and the boolean
        /// passed to the constructor.
        /// </summary>
        private readonly NDIBehavior.SeparateCrawlContext _crawl16x9 = new NDIBehavior.SeparateCrawlContext("QUARILIX_Crawl_16x9", false);
        private readonly NDIBehavior.SeparateCrawlContext _crawl4x3 = new NDIBehavior.SeparateCrawlContext("QUARILIX_Crawl_4x3", true);

        /// <summary>When true, crawl renders only to QUARILIX_Crawl_16x9 and QUARILIX_Crawl_4x3; main outputs have no crawl.</summary>
        public bool UseSeparateCrawlOutput { get; set; } = true;

        NewTek.NDI.Sender sendInstance;
        public event Action AnimationCompleted;
        /// <summary>
        /// Private lock object dedicated to crawl state; qrLock and ProcessingLock below are
        /// separate objects, so holding one does not block code that takes another.
        /// </summary>
        private object _crawlLock = new object();
        // cached assets for max performance
        private Bitmap _stagingBmp;
        /// <summary>
        /// Each Graphics here is paired with the bitmap listed next to it, and
        /// CleanupRenderingResources disposes each Graphics before its bitmap.
        /// </summary>
        private Graphics _stagingGraphics;
        private VideoFrame _programFrame;
        private Bitmap _programBmp;
        private Graphics _programGraphics;
        private VideoFrame _previewFrame;
        private Bitmap _previewBmp;
        private Graphics _previewGraphics;
        private Bitmap _verticalPreviewBmp;
        private Graphics _verticalPreviewGraphics;
        private Bitmap _verticalDescriptionCrawlStrip;
        /// <summary>
        /// Starts as NaN rather than 0, so a crawl offset that has never been computed can be told
        /// apart from a real position of 0 pixels.
        /// </summary>
        private double _verticalDescriptionCrawlOffsetPx = double.NaN;
        private string _verticalDescriptionCrawlText = "";
        /// <summary>
        /// Kept beside the crawl text and strip so a change in the text or its settings can be
        /// detected by comparing against the last key.
        /// </summary>
        private string _verticalDescriptionCrawlKey = "";
        public bool Output16x9Enabled { get; set; } = true;
        public bool Output4x3Enabled { get; set; } = true;
        public bool OutputVertical9x16Enabled { get; set; }
        public NewTek.NDI.Sender sendInstance2;
        private object qrLock = new object();
        public object ProcessingLock = new object();
        /// <summary>
        /// Each entry pairs a crawl text piece with its measured pixel width, so total crawl length
        /// can be summed without measuring the text again.
        /// </summary>
        private readonly List<(string text, int width)> _crawlSegments = new List<(string text, int width)>();
        private nint nativeSendInstance = IntPtr.Zero;
        /// <summary>
        /// Read once when the object is created from the primary screen's bounds, so later
        /// resolution or monitor changes are not reflected in this value.
        /// </summary>
        private readonly int screenWidth = Screen.PrimaryScreen.Bounds.Width;
        private Task _unifiedLoopTask;
        private CancellationTokenSource cancellationTokenSource;
        private bool shouldSendFrames;
        private bool shouldSendFramesPRV;
        private bool shouldSendUnified;

        // Full canvas dimensions from the Canvas UC (use for main output and icon placement)
        public int canvasWidth;
        public int canvasHeight;
        // Safe area (for NDI sl* data only)
        public int safeWidth;
        public int safeHeight;
        public int safeXOffset;
        public int safeYOffset;
        public bool isNewDataAvailable;

        public bool showProgramDetails = false;   //Program
        public bool showItemDetails = false;    //add item
        private bool showItemDetailsAlt = false;  //alt item
        private bool showSPDetails = false;     //special
        public bool bmDetails = false;          //bump message
        public bool showClockDetails = true;    // clock
        /// <summary>
        /// All "last" rectangles start as Rectangle.Empty, a zero-sized rectangle at the origin,
        /// until a draw pass records real bounds.
        /// </summary>
        private Rectangle _lastItemBlockRect = Rectangle.Empty;
        private Rectangle _lastDescRect = Rectangle.Empty;
        private Rectangle _lastLowerLeftBugRect = Rectangle.Empty;
        private Rectangle _lastUpperRightBugRect = Rectangle.Empty;
        private Rectangle _lastPreviewItemStackRect = Rectangle.Empty;
        /// <summary>
        /// Public, unlike the other last-drawn rectangles, so other classes can read where the
        /// lower third was placed.
        /// </summary>
        public Rectangle _lastL3Rect = Rectangle.Empty;
        private int _topItemStackRevealOffset;
        /// <summary>
        /// Fixed pixel adjustments for backgrounds and overlaps; changing one shifts the matching
        /// element on every output that uses it.
        /// </summary>
        private const int LowerThirdJoinOverlap = 3;
        private const int TopCrawlBackgroundTail = 40;
        private const int TopItemBackgroundTail = 20;
        private const int TopItemIdleLipHeight = 8;
        private const int TopItemIdleLipHiddenOverlap = 18;
        private const int TopItemIdleLipHorizontalOutset = 5;
        private const int BottomMessageBackgroundTail = 20;
        private const int LowerLeftBackgroundTail = 40;
        private const int LowerAltItemBackgroundTail = 20;
        private const int NdiConnectionCheckTimeoutMs = 0;
        public bool showArtistBump = false;   // artist bump
        public bool GFXM = false;   //GFX Module/temporary
        public bool showLB = false;      // lower left
        private bool _showUB = false;      //upper bug
        public bool topItem = false;       // top add item (like number 1)
        private bool _showSA = false;      // show scroll arrow
        private bool _showBA = false;      // best answer
        public bool increment1Details = false;
        public bool increment2Details = false;
        public bool isQRCode = true;
        public bool setMAIN = false;   // set main

        /// <summary>
        /// The three bug, arrow and answer toggles mark the static layer dirty only on a real
        /// change, so repeatedly assigning the same value does not force a rebuild.
        /// </summary>
        public bool showUB
        {
            get { return _showUB; }
            set { if (_showUB != value) { _showUB = value; _staticLayerDirty = true; } }
        }
        public bool showSA
        {
            get { return _showSA; }
            set { if (_showSA != value) { _showSA = value; _staticLayerDirty = true; } }
        }
        public bool showBA
        {
            get { return _showBA; }
            set { if (_showBA != value) { _showBA = value; _staticLayerDirty = true; } }
        }

        public bool HideItemNumberText { get; set; }
        public ClockLocation CurrentClockLocation { get; set; }
        public CompositePreviewControl PreviewControl { get; set; }

        public Rectangle webRect = new Rectangle();          //Used for outside access for hiding/showing page
        public Rectangle l3Rect = new Rectangle();
        public Rectangle showLogoRect = new Rectangle();
        private Rectangle crawlRect = new Rectangle();
        private Rectangle topCrawlRect = new Rectangle();
        public Rectangle incrementRect = new Rectangle();
        public Rectangle priceRect = new Rectangle();
        public Rectangle combinedRect = new Rectangle();
        public Rectangle phoneRect = new Rectangle();
        public Rectangle BARect = new Rectangle();
        public Image clonedLogoImage;

        /// <summary>
        /// Plain field with no dirty marking, unlike PreviewUseSafeArea below, whose setter flags
        /// the static layer when the value changes.
        /// </summary>
        public bool useSafeArea = false;   //Prop in canvasUC sets to true when safe area set in variables
        private bool _previewUseSafeArea = false;
        public bool PreviewUseSafeArea
        {
            get { return _previewUseSafeArea; }
            set { if (_previewUseSafeArea != value) { _previewUseSafeArea = value; _staticLayerDirty = true; } }
        }
        public bool PreviewVertical9x16 { get; set; }

        public int totalNDISeconds = 0;  //Used to calculate seconds elapsed from ndi start.
        public const int leftPadding = 5;
        public const int rightPadding = 5;
        /// <summary>Minimum pixel width of the item and lower-third stacks.</summary>
        public const int MinimumStackWidth = 285;
        /// <summary>
        /// Both stack widths start at MinimumStackWidth; the public setters never let them go below
        /// it.
        /// </summary>
        private int _mainStackWidth = 285;
        private int _lowerThirdStackWidth = 285;
        private bool _mainStackWidthAuto;
        private bool _lowerThirdStackWidthAuto;
        /// <summary>
        /// Defaults to true, so ALT ITEM follows the lower-third width until
        /// ApplyStackWidthPreferences or the property changes it.
        /// </summary>
        private bool _stackWidthsLinkedForAltItem = true;
        private bool _singleL3Combined;
        private bool _singleL3RotationEnabled;
        /// <summary>
        /// Holds only paths that existed on disk when SetSingleL3RotationOverride was called; a
        /// file removed later stays in the list.
        /// </summary>
        private readonly List<string> _singleL3RotationPaths = new List<string>();
        /// <summary>
        /// Default 5000 ms between rotation steps; both interval setters clamp any new value to at
        /// least 250 ms.
        /// </summary>
        private int _singleL3RotationIntervalMs = 5000;
        private int _singleL3RotationIndex;
        private string _singleL3RotationCurrentPath;
        private string _singleL3RotationPreviousPath;
        private bool _singleL3RotationFadeActive;
        private long _singleL3RotationFadeStartTick;
        /// <summary>
        /// Initialized to the creation time, so the first interval is measured from when the
        /// renderer was built; every rotation reset writes the current timestamp here again.
        /// </summary>
        private long _lastSingleL3RotationAdvanceTick = Stopwatch.GetTimestamp();
        private SingleL3RotationTransitionMode _singleL3RotationTransitionMode = SingleL3RotationTransitionMode.Fade;
        /// <summary>
        /// Fade duration in milliseconds for a single lower-third transition.
        /// </summary>
        private const int SingleL3RotationFadeMs = 500;

        /// <summary>
        /// Field initializers, including _imageCache, run before this body, so GetCachedImage locks
        /// a dictionary that already exists. The relative asset paths resolve against the process
        /// working directory, and each image stays null when its file is missing or fails to load.
        /// </summary>
        public NDIBehavior(MDIParent1 mdp)
        {
            MDP = mdp;
            BestPriceBadgeImage = GetCachedImage("Assets\\best_price_badge.png");
            QRCodeImage = GetCachedImage("Assets\\qr_code.png");
        }

        /// <summary>
        /// Marks graphics dirty only when the combined mode actually flips; assigning the current
        /// value is a no-op.
        /// </summary>
        public bool SingleL3Combined
        {
            get => _singleL3Combined;
            set
            {
                if (_singleL3Combined == value) return;
                _singleL3Combined = value;
                MarkGraphicsDataDirty();
            }
        }

        public string CurrentSingleL3RotationPath => _singleL3RotationCurrentPath;
        public bool SingleL3RotationEnabled => _singleL3RotationEnabled;
        public SingleL3RotationTransitionMode SingleL3RotationTransitionMode => _singleL3RotationTransitionMode;
        public event Action<string> SingleL3RotationCurrentFileChanged;

        /// <summary>
        /// Rebuilds the rotation list from scratch, keeping only non-blank paths whose files exist.
        /// The interval is clamped, so 100 becomes 250 and 8000 stays 8000. Rotation is enabled
        /// only if at least one path survived, and then it starts at the first path with no fade in
        /// progress. The change event is raised even when the result matches the previous state,
        /// and carries null when no path survived.
        /// </summary>
        public void SetSingleL3RotationOverride(IEnumerable<string> imagePaths, int intervalMs)
        {
            _singleL3RotationPaths.Clear();
            if (imagePaths != null)
                _singleL3RotationPaths.AddRange(imagePaths.Where(path => !string.IsNullOrWhiteSpace(path) && File.Exists(path)));

            _singleL3RotationIntervalMs = Math.Max(250, intervalMs);
            _singleL3RotationIndex = 0;
            _singleL3RotationEnabled = _singleL3RotationPaths.Count > 0;
            _singleL3RotationCurrentPath = _singleL3RotationEnabled ? _singleL3RotationPaths[0] : null;
            _singleL3RotationPreviousPath = null;
            _singleL3RotationFadeActive = false;
            _lastSingleL3RotationAdvanceTick = Stopwatch.GetTimestamp();
            SingleL3RotationCurrentFileChanged?.Invoke(_singleL3RotationCurrentPath);
            MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Resets every rotation field and the advance timestamp, then raises the change event with
        /// null so listeners learn that no rotation file is current.
        /// </summary>
        public void ClearSingleL3RotationOverride()
        {
            _singleL3RotationEnabled = false;
            _singleL3RotationPaths.Clear();
            _singleL3RotationIndex = 0;
            _singleL3RotationCurrentPath = null;
            _singleL3RotationPreviousPath = null;
            _singleL3RotationFadeActive = false;
            _lastSingleL3RotationAdvanceTick = Stopwatch.GetTimestamp();
            SingleL3RotationCurrentFileChanged?.Invoke(null);
            MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Resetting the timestamp makes the new interval count from this call, so shortening it
        /// does not cause an immediate jump; the path list and index are untouched.
        /// </summary>
        public void SetSingleL3RotationInterval(int intervalMs)
        {
            _singleL3RotationIntervalMs = Math.Max(250, intervalMs);
            _lastSingleL3RotationAdvanceTick = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Cancels any fade in progress and drops the previous path, so a switch of mode never
        /// finishes a transition that the old mode started.
        /// </summary>
        public void SetSingleL3RotationTransitionMode(SingleL3RotationTransitionMode mode)
        {
            if (_singleL3RotationTransitionMode == mode) return;
            _singleL3RotationTransitionMode = mode;
            _singleL3RotationFadeActive = false;
            _singleL3RotationPreviousPath = null;
            MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Values below the minimum are raised to it, so 200 is stored as 285 while 400 is stored
        /// as 400; dirty marking happens only when the normalized value differs from the stored
        /// one.
        /// </summary>
        public int MainStackWidth
        {
            get => _mainStackWidth;
            set
            {
                int normalized = NormalizeStackWidth(value);
                if (_mainStackWidth != normalized)
                {
                    _mainStackWidth = normalized;
                    MarkGraphicsDataDirty();
                }
            }
        }

        public int LowerThirdStackWidth
        {
            get => _lowerThirdStackWidth;
            set
            {
                int normalized = NormalizeStackWidth(value);
                if (_lowerThirdStackWidth != normalized)
                {
                    _lowerThirdStackWidth = normalized;
                    MarkGraphicsDataDirty();
                }
            }
        }

        /// <summary>When true, ALT ITEM uses the lower-third stack width; otherwise it uses the main stack width.</summary>
        public bool StackWidthsLinkedForAltItem
        {
            get => _stackWidthsLinkedForAltItem;
            set
            {
                if (_stackWidthsLinkedForAltItem != value)
                {
                    _stackWidthsLinkedForAltItem = value;
                    MarkGraphicsDataDirty();
                }
            }
        }

        /// <summary>
        /// The setter is private, so the auto flags change only through ApplyStackWidthPreferences.
        /// </summary>
        public bool MainStackWidthAuto
        {
            get => _mainStackWidthAuto;
            private set => _mainStackWidthAuto = value;
        }

        public bool LowerThirdStackWidthAuto
        {
            get => _lowerThirdStackWidthAuto;
            private set => _lowerThirdStackWidthAuto = value;
        }

        /// <summary>
        /// Auto flags are stored before the widths are computed. Each width then comes from the
        /// images when auto is on, or from the text otherwise, so "abc" or null falls back to 285
        /// and "300" gives 300. Each assignment goes through the public setter, so graphics are
        /// marked dirty only for a value that really changed.
        /// </summary>
        public void ApplyStackWidthPreferences(string mainWidthText, bool mainAuto, string lowerThirdWidthText,
            bool lowerThirdAuto, bool stackWidthsLinked)
        {
            MainStackWidthAuto = mainAuto;
            LowerThirdStackWidthAuto = lowerThirdAuto;
            MainStackWidth = mainAuto ? GetAutoMainStackWidth() : ParseStackWidth(mainWidthText);
            LowerThirdStackWidth = lowerThirdAuto ? GetAutoLowerThirdStackWidth() : ParseStackWidth(lowerThirdWidthText);
            StackWidthsLinkedForAltItem = stackWidthsLinked;
        }
        private static int NormalizeStackWidth(int value) => Math.Max(MinimumStackWidth, value);

        /// <summary>
        /// int.TryParse returns false for null, empty or non-numeric text, and every such case
        /// yields MinimumStackWidth instead of an error.
        /// </summary>
        private static int ParseStackWidth(string text)
        {
            if (!int.TryParse(text, out var width)) return MinimumStackWidth;
            return NormalizeStackWidth(width);
        }

        private static int ResolveStackWidth(string text, bool useAuto, int autoWidth)
        {
            return NormalizeStackWidth(useAuto ? autoWidth : ParseStackWidth(text));
        }

        /// <summary>
        /// Starts from MinimumStackWidth, so the result is never below 285: widths 300, null and
        /// 250 give 300, and an all-null call gives 285. A null image is skipped, and an image
        /// whose Width getter throws InvalidOperationException or ArgumentException is skipped as
        /// well, so one unusable image does not break the measurement.
        /// </summary>
        private static int GetMaxImageWidth(params Image[] images)
        {
            int width = MinimumStackWidth;
            foreach (var image in images)
            {
                if (image == null) continue;
                try
                {
                    width = Math.Max(width, image.Width);
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                catch (ArgumentException)
                {
                    continue;
                }
            }
            return NormalizeStackWidth(width);
        }

        /// <summary>
        /// Auto main width is the widest of the item-stack background images currently assigned;
        /// unassigned ones are null and ignored.
        /// </summary>
        private int GetAutoMainStackWidth()
        {
            return GetMaxImageWidth(
                TSImage, TIImage, INImage, DSImage, DSAltImage,
                PHImage, PRImage, PRAltImage, SPImage,
                AIHImage, AIImage, IC1Image, IC2Image, BMImage);
        }

        /// <summary>
        /// The background currently active for the single lower third takes the place of
        /// SingleL3Image, which is used only when that active image is null.
        /// </summary>
        private int GetAutoLowerThirdStackWidth()
        {
            var singleL3 = GetActiveSingleL3BackgroundImage();
            return GetMaxImageWidth(L3Image, FNImage, WBImage, singleL3 ?? SingleL3Image);
        }

        /// <summary>
        /// In auto mode this writes the backing field directly instead of using the setter, so the
        /// width follows image changes without calling MarkGraphicsDataDirty.
        /// </summary>
        private int GetMainStackWidth()
        {
            if (MainStackWidthAuto)
                _mainStackWidth = GetAutoMainStackWidth();
            return NormalizeStackWidth(MainStackWidth);
        }

        private int GetLowerThirdStackWidth()
        {
            if (LowerThirdStackWidthAuto)
                _lowerThirdStackWidth = GetAutoLowerThirdStackWidth();
            return NormalizeStackWidth(LowerThirdStackWidth);
        }

        /// <summary>
        /// Link on selects the lower-third width for ALT ITEM, and link off selects the main width;
        /// either way the chosen width is recomputed from images in auto mode.
        /// </summary>
        private int GetAltItemStackWidth()
        {
            return StackWidthsLinkedForAltItem ? GetLowerThirdStackWidth() : GetMainStackWidth();
        }

        /// <summary>
        /// Each Graphics is disposed before the bitmap it draws on, and the fields are set to null
        /// so a later frame sees no buffer and cannot reuse a disposed one. The crawl loop is
        /// stopped last, after its drawing resources are released.
        /// </summary>
        public void CleanupRenderingResources()
        {
            // Dispose of graphics contexts
            _programGraphics?.Dispose();
            _programGraphics = null;

            _programBmp?.Dispose();
            _programBmp = null;

            _programFrame?.Dispose();
            _programFrame = null;

            _previewGraphics?.Dispose();
            _previewGraphics = null;

            _previewBmp?.Dispose();
            _previewBmp = null;

            _previewFrame?.Dispose();
            _previewFrame = null;
            _verticalPreviewGraphics?.Dispose();
            _verticalPreviewGraphics = null;

            _verticalPreviewBmp?.Dispose();
            _verticalPreviewBmp = null;
            _verticalDescriptionCrawlStrip?.Dispose();
            _verticalDescriptionCrawlStrip = null;

            // These text caches are disposed but left assigned, unlike the bitmap and frame fields
            // above.
            _descCache?.Dispose();
            _topItemCache?.Dispose();
            _itemNumCache?.Dispose();
            _priceHeaderCache?.Dispose();
            _priceCache?.Dispose();
            _spHeaderCache?.Dispose();
            _sPriceCache?.Dispose();
            _inc1Cache?.Dispose();
            _inc2Cache?.Dispose();
            _bottomMsgCache?.Dispose();

            _demoSlateLogo?.Dispose();
            _demoSlateLogo = null;

            StopCrawlLoop();
        }

        /// <summary>
        /// Finds a public property of this class by name through reflection and assigns the parsed
        /// float, so "DescFontSize" with "30" sets DescFontSize to 30. Text that does not parse
        /// with the current culture returns at once, and an unknown name does nothing. A property
        /// of a non-float type makes SetValue throw, and the error is written to the console.
        /// Backed properties such as L3FontSize still run their setters, so their dirty marking
        /// applies. The autosave runs only after a successful set.
        /// </summary>
        public void SetFontSize(string propertyName, string valueString)
        {
            if (!float.TryParse(valueString, out var size)) return;
            try
            {
                var property = GetType().GetProperty(propertyName);
                if (property != null)
                {
                    property.SetValue(this, size);
                    if (string.Equals(propertyName, "CrawlFontSize", StringComparison.Ordinal))
                        RefreshCrawlAppearance();
                    MDP?.AutosaveSessionData();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error setting font size for " + propertyName + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Missing files are rejected before the lock is taken. Loading happens inside the lock, so
        /// concurrent callers never load the same path twice. A failed load is logged and not
        /// cached, so the next call tries again. Every caller receives the same Image instance,
        /// which remains owned by the cache.
        /// </summary>
        private Image GetCachedImage(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            lock (_imageCache)
            {
                if (!_imageCache.TryGetValue(path, out var image))
                {
                    try
                    {
                        image = Image.FromFile(path);
                        _imageCache[path] = image;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error loading image " + path + ": " + ex.Message);
                        return null;
                    }
                }
                return image;
            }
        }

        /// <summary>
        /// Disposes every cached image, including BestPriceBadgeImage and QRCodeImage obtained in
        /// the constructor, and then empties the dictionary so later GetCachedImage calls load
        /// fresh copies.
        /// </summary>
        public void ClearImageCache()
        {
            lock (_imageCache)
            {
                foreach (var image in _imageCache.Values)
                    image?.Dispose();
                _imageCache.Clear();
            }
        }

        public string QRUrlStatic { get; set; } = "http://shop.example";
        public string QRUrlDynamicPrefix { get; set; } = "http://shop.example/Search/";

        //nondisplay element
        private readonly System.Diagnostics.Stopwatch _crawlClock = System.Diagnostics.Stopwatch.StartNew();
        public float CrawlSpeedPps = 60f; // pixels per second
        public double MaxDeltaSeconds = 1.0 / 30.0; // for loop hitches

        /// <summary>
        /// Separate from _crawlClock above; both stopwatches start when the object is constructed.
        /// </summary>
        private Stopwatch crawlTimer = Stopwatch.StartNew();
        private double _crawlSpeedPxPerSec = 60.0;  // start at 60 px/sec
        /// <summary>
        /// NaN sentinels, like the vertical crawl offset, mean "not yet positioned" for the preview
        /// and program crawls.
        /// </summary>
        private double _crawlPreviewOffsetPx = double.NaN;
        private double _crawlProgramOffsetPx = double.NaN;
        private double _crawlPreviewLastSeconds = double.NaN;
        private float _crawlTextPosition;

        /// <summary>
        /// One cache per text block; CleanupRenderingResources disposes all of them.
        /// </summary>
        private NDIBehavior.CachedDescription _descCache = new NDIBehavior.CachedDescription();
        private NDIBehavior.CachedTextBlock _topItemCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _itemNumCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _priceHeaderCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _priceCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _spHeaderCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _sPriceCache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _inc1Cache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _inc2Cache = new NDIBehavior.CachedTextBlock();
        private NDIBehavior.CachedTextBlock _bottomMsgCache = new NDIBehavior.CachedTextBlock();

        private int _totalFrames;
        private bool _animationCompleted;

        // mostly display elements
        public int TotalItemCount { get; set; } = 1;
        public float CTIFontSize { get; set; } = 25;
        public float ItemNumFontSize { get; set; } = 35;
        public float DescFontSize { get; set; } = 25;
        public float ListHeaderFontSize { get; set; } = 25;
        public float ListPriceFontSize { get; set; } = 25;
        public float PriceHeaderFontSize { get; set; } = 25;
        public float PriceFontSize { get; set; } = 35;
        public float SpecialHeaderFontSize { get; set; } = 25;
        public float SpecialPriceFontSize { get; set; } = 35;
        public float AddItemHeaderFontSize { get; set; } = 25;
        public float AddItemPriceFontSize { get; set; } = 35;
        public float Increment1FontSize { get; set; } = 25;
        public float Increment2FontSize { get; set; } = 25;
        public float BottomMessageFontSize { get; set; } = 30;
        public float TSFontSize { get; set; } = 35;
        /// <summary>
        /// L3, phone and web font sizes have backing fields whose setters mark the static layer
        /// dirty on change. The other font sizes are auto-properties that do not mark it.
        /// </summary>
        private float _l3FontSize = 25;
        public float L3FontSize
        {
            get { return _l3FontSize; }
            set { if (_l3FontSize != value) { _l3FontSize = value; _staticLayerDirty = true; } }
        }
        private float _phoneFontSize = 30;
        public float PhoneFontSize
        {
            get { return _phoneFontSize; }
            set { if (_phoneFontSize != value) { _phoneFontSize = value; _staticLayerDirty = true; } }
        }
        private float _webFontSize = 25;
        public float WebFontSize
        {
            get { return _webFontSize; }
            set { if (_webFontSize != value) { _webFontSize = value; _staticLayerDirty = true; } }
        }
        public float TopCrawlFontSize { get; set; } = 25;
        public float CrawlFontSize { get; set; } = 25;
        public float ClockFontSize { get; set; } = 65;

        public float LineHeightMultiplier { get; set; } = 1.0f;

        /// <summary>
        /// Defaults to true, while WebBackgroundPinTop below defaults to false.
        /// </summary>
        private bool _l3BackgroundPinTop = true;
        public bool L3BackgroundPinTop
        {
            get { return _l3BackgroundPinTop; }
            set { if (_l3BackgroundPinTop != value) { _l3BackgroundPinTop = value; _staticLayerDirty = true; } }
        }

        private bool _webBackgroundPinTop;
        public bool WebBackgroundPinTop
        {
            get { return _webBackgroundPinTop; }
            set { if (_webBackgroundPinTop != value) { _webBackgroundPinTop = value; _staticLayerDirty = true; } }
        }
        public bool TopCrawlBackgroundPinTop { get; set; } = true;
        public bool CrawlBackgroundPinTop { get; set; }
        public bool TopCrawlAnimateEnabled { get; set; }
        public bool TopItemAnimateEnabled { get; set; }
        public bool BottomMessageAnimateEnabled { get; set; }
        private bool _topItemIdleLipEnabled;
        /// <summary>
        /// Uses MarkGraphicsDataDirty rather than _staticLayerDirty, like TopCrawlOverSingleL3
        /// below.
        /// </summary>
        public bool TopItemIdleLipEnabled
        {
            get { return _topItemIdleLipEnabled; }
            set { if (_topItemIdleLipEnabled != value) { _topItemIdleLipEnabled = value; MarkGraphicsDataDirty(); } }
        }
        private bool _topCrawlOverSingleL3;
        public bool TopCrawlOverSingleL3
        {
            get { return _topCrawlOverSingleL3; }
            set { if (_topCrawlOverSingleL3 != value) { _topCrawlOverSingleL3 = value; MarkGraphicsDataDirty(); } }
        }

        /// <summary>
        /// All public formats start near-aligned on both axes and can be replaced from outside; the
        /// three private formats below are fixed at center, near and far horizontal alignment.
        /// </summary>
        public StringFormat TextFormatH { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatTC { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatAI { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormat { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatP { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatL { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatIncrement { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        public StringFormat TextFormatBottomMessage { get; set; } = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        private readonly StringFormat textFormatC = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
        private readonly StringFormat textFormatL = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near };
        private readonly StringFormat textFormatR = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Near };

        /// <summary>
        /// Not initialized here and the setter is private, so it is null until this class assigns
        /// it.
        /// </summary>
        public List<string> CrawlItems { get; private set; } // Crawl text
        public string SessionName { get; set; }   //session name
        private Rectangle _discountBannerVisibleBounds = Rectangle.Empty;
        private readonly string FCTemp = ""; //temp fc message
        /// <summary>
        /// Public field, not a property, so it can be written directly with no change notification.
        /// </summary>
        public string NextFCMessage = "";
        public string CurrentFCMessage { get; set; }
        public bool ShowDiscountBanner { get; set; } = true;

        /// <summary>
        /// The setter is private, so the same AnimationManager instance is kept for the life of the
        /// renderer.
        /// </summary>
        public AnimationManager BottomMessageAnimation { get; private set; } = new AnimationManager();
        // Lifidetime allows only to load an image once for optimization
        private readonly Dictionary<string, Image> _imageCache = new Dictionary<string, Image>();

        // Cached bug asset frame lists keyed by the static media path.
        private readonly Dictionary<string, List<string>> _bugAssetFramePaths = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Both dictionaries use OrdinalIgnoreCase like _bugAssetFramePaths, so paths differing
        /// only in letter case share one index and one counter.
        /// </summary>
        private readonly Dictionary<string, int> _bugAssetFrameIndices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, int> _bugAssetFrameCounters = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// All three slide counters start equal to TopCrawlSlideFrameCount, which is 12.
        /// </summary>
        private int _topCrawlSlideFrame = TopCrawlSlideFrameCount;
        private int _topItemSlideFrame = TopCrawlSlideFrameCount;
        private int _bottomMessageSlideFrame = TopCrawlSlideFrameCount;
        private int _currentBImageIndex;
        private int _frameBCounter;
        private int _currentImageIndex;
        private readonly List<string> _imageBFilePaths = new List<string>();
        private readonly List<string> _imageFilePaths = new List<string>();
        private int _frameCounter;
        /// <summary>
        /// Set at construction to the current timestamp, so logo sequence timing is measured from
        /// when the renderer was created.
        /// </summary>
        private long _lastLogoFrameAdvanceTick = Stopwatch.GetTimestamp();

        // Cached frame-stable overlay layer, rebuilt only when static render data changes.
        private Image _cachedBgProgram;
        /// <summary>
        /// Starts true, so the first frame builds the static layer before any setter has marked it
        /// dirty.
        /// </summary>
        private bool _staticLayerDirty = true;
        private Bitmap _staticCacheBmp;
        private Graphics _staticCacheGraphics;

        // cached loads of images
        private Image BestPriceBadgeImage;
        private Image QRCodeImage;
        private Image _demoSlateLogo;
        /// <summary>
        /// Bug animation frame rate of 2 and logo sequence frame rate of 1.
        /// </summary>
        private const int BugAssetAnimationFrameRate = 2;
        private const int LogoSequenceFrameRate = 1;

        // for top crawl
        private bool showTopCrawl = false;
        private bool showTopCrawlFC = false;
        private const int TopCrawlSlideFrameCount = 12;
        private bool _topCrawlSlideAdvancedThisFrame;
        private bool _topCrawlSlideHiding;
        private bool _topCrawlSlideOutIsFlashCard;
        private bool _topItemSlideAdvancedThisFrame;
        private bool _topItemSlideHiding;
        private bool _bottomMessageSlideAdvancedThisFrame;
        private bool _bottomMessageSlideHiding;
        private int _lastSafeXOffset = -1;// track any update due to safearea change to trigger redraw

        private System.Drawing.Bitmap _tiImage;
        private System.Drawing.Bitmap _inImage;
        private System.Drawing.Bitmap _dsImage;
        private System.Drawing.Bitmap _dsAltImage;
        private System.Drawing.Bitmap _phImage;
        private System.Drawing.Bitmap _prImage;
        private System.Drawing.Bitmap _prAltImage;
        private System.Drawing.Bitmap _spImage;
        private System.Drawing.Bitmap _discountBannerImage;
        private System.Drawing.Bitmap _aihImage;
        private System.Drawing.Bitmap _aiImage;
        private System.Drawing.Bitmap _ic1Image;
        private System.Drawing.Bitmap _ic2Image;
        private System.Drawing.Bitmap _wbImage;
        private System.Drawing.Bitmap _l3Image;
        private System.Drawing.Bitmap _fnImage;
        private System.Drawing.Bitmap _singleL3Image;
        private System.Drawing.Bitmap _crImage;
        private System.Drawing.Bitmap _teImage;
        private System.Drawing.Bitmap _bmImage;
        private System.Drawing.Bitmap _fhImage;

        public string MainLogoPath { get; set; }
        public string ClockLogoPath { get; set; }
        private string _bugStaticPath;
        /// <summary>
        /// String inequality compares values, so assigning an equal path does not dirty the layer;
        /// null to a path and a path to null both count as changes.
        /// </summary>
        public string BugStaticPath
        {
            get { return _bugStaticPath; }
            set { if (_bugStaticPath != value) { _bugStaticPath = value; _staticLayerDirty = true; } }
        }
        public string LowerRightBugPath { get; set; }
        private string _upperBugPath;
        public string UpperBugPath
        {
            get { return _upperBugPath; }
            set { if (_upperBugPath != value) { _upperBugPath = value; _staticLayerDirty = true; } }
        }
        private string _bugAnimPath;
        public string BugAnimPath
        {
            get { return _bugAnimPath; }
            set { if (_bugAnimPath != value) { _bugAnimPath = value; _staticLayerDirty = true; } }
        }
        private Image _tsImage;
        /// <summary>
        /// All image assignment goes through SetGraphicImage; the two boolean arguments are the
        /// same for this property every time.
        /// </summary>
        public Image TSImage
        {
            get { return _tsImage; }
            set { SetGraphicImage(ref _tsImage, value, true, false); }
        }
        public bool AnimAtTop { get; set; }
        /// <summary>
        /// Uses the backing field declared just below; a change of location marks the static layer
        /// dirty.
        /// </summary>
        public QRCodeLocation QRLocation
        {
            get { return _qrLocation; }
            set { if (_qrLocation != value) { _qrLocation = value; _staticLayerDirty = true; } }
        }
        private QRCodeLocation _qrLocation;
        /// <summary>
        /// Only a real toggle marks the static layer dirty; IsQRStaticMode below is a plain
        /// auto-property with no such marking.
        /// </summary>
        public bool IsQRCodeChecked
        {
            get { return _isQRCodeChecked; }
            set { if (_isQRCodeChecked != value) { _isQRCodeChecked = value; _staticLayerDirty = true; } }
        }
        private bool _isQRCodeChecked;
        public bool IsQRStaticMode { get; set; }
        private string _getItemNum;
        private string _getWeb;
        private string _getL3;
        private string _getPhone;
        /// <summary>
        /// Kept together with the last item number and URL, so a stored QR bitmap can be matched
        /// against the values it was built from.
        /// </summary>
        private Bitmap cachedQRCode;
        private string lastItemNumber;
        private string lastQRUrl;
        private int bottomMessageCurrentYOffset = 0;

        public bool IsClockLogoActive { get; private set; }
        public int ClockTick { get; set; }
        public bool isFadingOut = false;
        public bool isFading = false;
        /// <summary>
        /// 255 is the largest value of an 8-bit alpha channel, meaning fully opaque; delta_X is a
        /// fixed step of 10.
        /// </summary>
        public const int Alpha_Max = 255;
        public int Fading_X = 0;
        public const int delta_X = 10;

        private System.Drawing.Image _sepImage;
        private Rectangle _lastWebRect = Rectangle.Empty;
        private Rectangle _sharedCrawlRect = Rectangle.Empty;
        private Bitmap _cachedStripPreview;
        private Bitmap _cachedStripProgram;
    }
}
