/*
 * Builds the preferences window as a Form with a sidebar, a content panel of pages and many public
 * designer controls that other code reads directly. The constructor runs InitializeComponent and
 * then a fixed chain of setup helpers, and it ends by attaching dirty tracking and calling
 * MarkClean, so changes made during setup come before any tracking exists. Read-only properties
 * report control states to callers, returning false or null when a control is absent. A title-bar
 * MouseDown handler uses two Win32 calls to let the form be dragged when it floats on its own. The
 * exchange-rate section puts its page into the content panel, fills a fixed list of currency
 * formats and passes the chosen format to the owning main form.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SQLite;
using WelteVan;
using BrineTra;
using ZXing;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        /// <summary>
        /// Owning main window, taken from the constructor argument; it is null when the
        /// parameterless constructor is used, and ComboBoxCurrency_SelectedIndexChanged returns
        /// early in that case instead of dereferencing it.
        /// </summary>
        private MDIParent1 mainForm;

        /// <summary>
        /// Backing field for TrackBarHW; it stays null until the property is first read.
        /// </summary>
        private QUARILIXTrackBar _trackBarHWFallback;

        private Panel panelTitleBar;
        private Label labelTitle;
        private Button btnClose;
        private DBProfileView embeddedDbProfileEditor;
        private Button buttonDatabaseRefresh;

        /// <summary>
        /// Both flags start false; WireDirtyTracking and MarkClean are the last two calls in the
        /// constructor, after every other setup step.
        /// </summary>
        private bool isDirty = false, suppressDirtyTracking = false;
        private int currentTabIndex = 0;

        private const int PreferencesBaseWidth = 875;
        private const int PreferencesPreviewWidth = 640;
        private const int PreferencesPreviewGap = 10;

        private Panel panelBackgroundPreview;
        private PictureBox pictureBoxBackgroundPreview;
        private Button buttonBackgroundPreview;
        private Button buttonPreviewAspect43;
        private Button buttonPreviewAspect169;
        private Label labelBackgroundPreviewTitle;
        private bool isBackgroundPreviewVisible;
        private string previewAspectFormatOverride;

        /// <summary>
        /// Win32 message for a mouse press in a window's non-client area; paired with HT_CAPTION it
        /// makes a press look as if it hit the caption. The drag handler passes these same two
        /// values as literals.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        private WelteVan.UDP_Params udp_Params_Item_View;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Public fields let code outside the form reach these designer controls and panels
        /// directly rather than through properties.
        /// </summary>
        public Panel panelSidebar;
        public Panel panelContent;
        public Button btnGeneral;
        public Button btnBackgrounds;
        public Button btnLower3rd;
        public Button btnLogo;
        public Button btnDatabase;
        public Panel panelPageGeneral;
        public Panel panelPageBackgrounds;
        public Panel panelPageLower3rd;
        public Panel panelPageLogo;
        public Panel panelPageDatabase;
        private Panel panelDatabaseEditorHost;
        public Panel panelPageNetwork;
        public Button btnNetwork;
        private ComboBox ComboBoxDBProfile;
        private Button ButtonDBNew;
        private Button ButtonDBEdit;
        private Button ButtonDelete;
        private Button ButtonDatabaseApply;
        private GroupBox groupBoxItemInput;
        private TextBox TextBoxLocalUDPItemInput;
        private TextBox TextBoxRemoteUDPItemInput;
        private Button ButtonRestoreDefaultUDPItemInput;
        private GroupBox groupBoxItemRequest;
        private TextBox TextBoxLocalUDPItemRequest;
        private TextBox TextBoxRemoteUDPItemRequest;
        private Button ButtonRestoreDefaultUDPItemRequest;
        private GroupBox groupBoxBidding;
        private TextBox TextBoxLocalUDPBidding;
        private Button ButtonRestoreDefaultBidding;
        private GroupBox groupBoxItemViewHostClocks;
        private Label labelItemViewLocalUDP;
        private TextBox textBoxLocalUDPItemView;
        private Label labelItemViewRemoteUDP;
        private TextBox textBoxRemoteUDPItemView;
        private CheckBox checkBoxItemViewBroadcast;
        private Label labelItemViewEndpoints;
        private DataGridView dataGridItemViewEndpoints;
        private Button buttonAddItemViewEndpoint;
        private Button buttonEditItemViewEndpoint;
        private Button buttonRemoveItemViewEndpoint;
        private ContextMenuStrip contextMenuItemViewEndpoints;
        private ToolStripMenuItem menuItemViewEndpointAdd;
        private ToolStripMenuItem menuItemViewEndpointEdit;
        private ToolStripMenuItem menuItemViewEndpointRemove;
        private Button ButtonItemViewSettings;
        private CheckBox CheckBoxEnableItemView;
        public Button btnHotkeys;
        public Panel panelPageHotkeys;
        public Panel panelTabStatic;
        public GroupBox groupBoxListAlign;
        public GroupBox groupBoxMainAlignment;
        public Label label25;
        public Label label28;
        public Label label26;
        public Label label27;
        public TextBox textBoxHW3;
        public TextBox textBoxHW2;
        public TextBox textBoxHW1;
        public QUARILIXToggleButton checkBoxHW;
        public Label label35;
        public Label label37;
        public TextBox ClockLogoPath;
        public Button buttonLogoSet;
        public TextBox MainLogoPath;
        public GroupBox groupBox1;
        public Label label86;
        public Label label85;
        public Panel panelItemc;
        public Panel panelDescc;
        public Label label67;
        public Label label68;
        public PictureBox pictureBoxDescGR;
        public Label label69;
        public Label label70;
        public Label label71;
        public Label label72;
        public PictureBox pictureBoxListHGR;
        public PictureBox pictureBoxListGR;
        public PictureBox pictureBoxPriceHGR;
        public PictureBox pictureBoxPriceGR;
        public Label label73;
        public Label label74;
        public Label label75;
        public Label label76;
        public PictureBox pictureBoxIncrement1GR;
        public PictureBox pictureBoxIncrement2GR;
        public PictureBox pictureBoxSpecialGR;
        public Label label78;
        public Label label80;
        public Label label81;
        public Label label87;
        public PictureBox pictureBoxL3GR;
        public PictureBox pictureBoxCrawlGR;
        public PictureBox pictureBoxWebGR;
        public PictureBox pictureBoxPhoneGR;
        public Panel panelCrawlc;
        public Panel panelWebc;
        public Panel panelPhonec;
        public Panel panelL3c;
        public Panel panelIncrement2c;
        public Panel panelIncrement1c;
        public Panel panelSpecialc;
        public Panel panelSpecialHc;
        public Panel panelPricec;
        public Panel panelPriceHc;
        public Panel panelListc;
        public Panel panelListHc;
        public Panel panelTopCrawlc;
        public Label labelMainStackWidth;
        public PictureBox pictureBoxTopCrawlGR;
        public Panel panelClockc;
        public Label label91;
        public Panel panelTopItemc;
        public Label label30;
        public PictureBox pictureBoxItemGR;
        public PictureBox pictureBoxTopItemGR;
        public TextBox textBoxPhoneNumber;
        public Button buttonSetPhone;
        public Label label82;
        public Panel panelItemAltc;
        public Label label95;
        public Label label18;
        public Panel panelBottomMessagec;
        public Label label97;
        public PictureBox pictureBoxBottomMessageGR;
        public GroupBox groupBox8;
        public GroupBox groupBoxBMAlign;
        public PictureBox pictureBox22;
        public PictureBox pictureBox21;
        public ComboBox CDSize;
        public ComboBox CINSize;
        public ComboBox CTISize;
        public ComboBox CClockSize;
        public ComboBox CSPSize;
        public ComboBox CCrawlSize;
        public ComboBox CSPHSize;
        public ComboBox CTCSize;
        public ComboBox CPSize;
        public ComboBox CWebSize;
        public ComboBox CPHSize;
        public ComboBox CPHONSize;
        public ComboBox CLPSize;
        public ComboBox CL3Size;
        public ComboBox CLHSize;
        public ComboBox CBMSize;
        public ComboBox CINC2Size;
        public ComboBox CINC1Size;
        public Label label126;
        public Label label66;
        public Button buttonSLClose;
        public Button buttonL3Close;
        public Panel panel13;
        public PictureBox pictureBoxDescB2;
        public ListView listViewDescBkgrnd;
        public Label label31;
        public ComboBox CTSSize;
        public Panel panelTopStackc;
        public Label label98;
        public PictureBox pictureBoxTopStackGR;
        public Panel panelBackgrounds;
        public Panel panelShowLogo;
        private Button ButtonHotkeysApply;
        private Button ButtonHotkeysReset;
        private Label labelHotkeyF1;
        private TextBox TextBoxF1Name;
        private Label labelHotkeyCF1;
        private TextBox TextBoxCF1Name;
        private Label labelHotkeyF2;
        private TextBox TextBoxF2Name;
        private Label labelHotkeyCF2;
        private TextBox TextBoxCF2Name;
        private Label labelHotkeyF3;
        private TextBox TextBoxF3Name;
        private Label labelHotkeyCF3;
        private TextBox TextBoxCF3Name;
        private Label labelHotkeyF4;
        private TextBox TextBoxF4Name;
        private Label labelHotkeyCF4;
        private TextBox TextBoxCF4Name;
        private Label labelHotkeyF5;
        private TextBox TextBoxF5Name;
        private Label labelHotkeyCF5;
        private TextBox TextBoxCF5Name;
        private Label labelHotkeyF6;
        private TextBox TextBoxF6Name;
        private Label labelHotkeyCF6;
        private TextBox TextBoxCF6Name;
        private Label labelHotkeyF7;
        private TextBox TextBoxF7Name;
        private Label labelHotkeyCF7;
        private TextBox TextBoxCF7Name;
        private Label labelHotkeyF8;
        private TextBox TextBoxF8Name;
        private Label labelHotkeyCF8;
        private TextBox TextBoxCF8Name;
        private Label labelHotkeyF9;
        private TextBox TextBoxF9Name;
        private Label labelHotkeyCF9;
        private TextBox TextBoxCF9Name;
        private Label labelHotkeyF10;
        private TextBox TextBoxF10Name;
        private Label labelHotkeyCF10;
        private TextBox TextBoxCF10Name;
        private Label labelHotkeyF11;
        private TextBox TextBoxF11Name;
        private Label labelHotkeyCF11;
        private TextBox TextBoxCF11Name;
        private Label labelHotkeyF12;
        private TextBox TextBoxF12Name;
        private Label labelHotkeyCF12;
        private TextBox TextBoxCF12Name;
        public QUARILIXRadioToggle RadioButtonTCAlignementL;
        public QUARILIXRadioToggle RadioButtonTCAlignementC;
        public QUARILIXRadioToggle RadioButtonMainPriceR;
        public QUARILIXRadioToggle RadioButtonMainPriceL;
        public QUARILIXRadioToggle RadioButtonMainPriceC;
        public QUARILIXRadioToggle RadioButtonL3L;
        public QUARILIXRadioToggle RadioButtonL3C;
        public QUARILIXRadioToggle RadioButtonHLeft;
        public QUARILIXRadioToggle RadioButtonHCenter;
        public QUARILIXRadioToggle RadioButtonAIAlignementL;
        public QUARILIXRadioToggle RadioButtonAIAlignementC;
        public ColumnHeader columnHeader4;
        public Label labelWebPath;
        public Label labelTopStackPath;
        public Label labelTopItemPath;
        public Label labelTopCrawlPath;
        public Label labelSpecialPath;
        public Label labelSpecialHPath;
        public Label labelPricePath;
        public Label labelPriceHPath;
        public Label labelPhonePath;
        public Label labelL3Path;
        public Label labelSingleL3Path;
        public Label labelItemPath;
        public Label labelIncrement2Path;
        public Label labelIncrement1Path;
        public Label labelFeaturedPath;
        public Label labelDescPath;
        public Label labelDescBkgrndPath;
        public Label labelCrawlPath;
        public Label labelBottomMessagePath;
        public ToolTip toolTip;
        private PictureBox pictureBoxClockLogo;
        private PictureBox pictureBoxMainLogo;
        private Label labelLowerThird;
        private PictureBox pictureBox20;
        private ListBox listBoxL3Messages;
        private Label label55;
        private Label labelLowerThirdText;
        private TextBox textBoxL3;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        private PictureBox pictureBoxDescB;
        private DataGridViewCheckBoxColumn columnItemViewActive;
        private DataGridViewTextBoxColumn columnItemViewIPAddress;
        private DataGridViewTextBoxColumn columnItemViewUDPPort;
        private DataGridViewTextBoxColumn columnItemViewUser;
        private DataGridViewTextBoxColumn columnItemViewHost;
        private DataGridViewCheckBoxColumn Active;
        private DataGridViewTextBoxColumn IPAddress;
        private DataGridViewTextBoxColumn UDPPort;
        private DataGridViewTextBoxColumn User;
        private DataGridViewTextBoxColumn Host;
        private CheckBox checkBoxEnableItemView2;
        public ComboBox CAISize;
        public Panel panelAddItemc;
        public Label label1;
        public PictureBox pictureBoxAddItemGR;
        public ComboBox CAIHSize;
        public Panel panelAddItemHc;
        public Label label2;
        public PictureBox pictureBoxAddItemHGR;
        public Label labelAIPath;
        public Label labelAIHPath;
        private Label labelGeneralFont;
        private ComboBox ComboBoxGeneralFont;
        private Label labelGeneralFormat;
        private ComboBox ComboBoxGeneralFormat;
        private Button ButtonGeneralApply;
        private QUARILIXRadioToggle radio_L3_top;
        private QUARILIXRadioToggle radio_L3_bottom;
        private QUARILIXRadioToggle radio_Web_bottom;
        private QUARILIXRadioToggle radio_Web_top;
        private QUARILIXRadioToggle radio_TC_bottom;
        private QUARILIXRadioToggle radio_TC_top;
        private QUARILIXRadioToggle radio_Crawl_bottom;
        private QUARILIXRadioToggle radio_Crawl_top;
        public PictureBox pictureBoxDescAltGR;
        public Label label4;
        public Label label3;
        public PictureBox pictureBoxPriceAltGR;
        private QUARILIXCheckBox CheckBoxPictureDescAlt_USE;
        private QUARILIXCheckBox CheckBoxPicturePriceAlt_USE;
        public GroupBox groupBox4;
        public QUARILIXRadioToggle RadioButtonBottomMessageAlignL;
        public QUARILIXRadioToggle RadioButtonBottomMessageAlignC;
        public GroupBox groupBox3;
        public QUARILIXRadioToggle RadioButtonIncrementAlignL;
        public QUARILIXRadioToggle RadioButtonIncrementAlignC;
        public GroupBox groupBox2;
        public QUARILIXRadioToggle RadioButtonDescAlignL;
        public QUARILIXRadioToggle RadioButtonDescAlignC;
        public Panel panelPageExchangeRate;
        public Panel panelExchangeRate;
        private Label labelExchangeOffset;
        private Label labelExchangePrimary;
        private Label labelExchangeCc1;
        private Label labelExchangeCc2;
        public CheckBox checkBoxConversion;
        public ComboBox comboBoxOffset;
        public ComboBox comboBoxConversionListP;
        public Button buttonFetchExchangeRates;
        public CheckBox checkBoxShowConv1;
        public ComboBox comboBoxConversionList;
        public TextBox textBoxEXRate;
        public TextBox textBoxOffset;
        public CheckBox checkBoxShowConv2;
        public ComboBox comboBoxConversionList1;
        public TextBox textBoxEXRate1;
        public TextBox textBoxOffset1;
        public Button button1;
        private PictureBox pictureBox1;
        private Label label5;
        private Label label6;
        private Label label7;
        private PictureBox pictureBox2;
        private Label labelCurrRate;
        public ComboBox ComboBoxCurrency;
        public Label label14;
        private Label label9;
        private Label label8;
        public TextBox textBoxQRDynamic;
        public TextBox textBoxQRStatic;
        public Label label129;
        public Label label128;
        private QUARILIXCheckBox checkBoxMainStackWidthAuto;
        private QUARILIXCheckBox checkBoxLowerThirdStackWidthAuto;
        private QUARILIXCheckBox checkBoxSingleL3;
        public ComboBox comboBoxLowerThirdStackWidth;
        public ComboBox comboBoxMainStackWidth;
        public Label labelLowerThirdStackPx;
        public Label labelMainStackPx;
        public Label labelStackWidthTitle;
        public Label labelLowerThirdStackWidth;
        public Panel panelSingleL3c;
        public Label label10;
        public PictureBox pictureBoxSingleL3GR;
        private QUARILIXCheckBox checkBoxStackLink;
        private PictureBox pictureBox3;
        private QUARILIXCheckBox checkBoxOverSingleL3;
        public Label label11;
        private Panel panel4;
        private PictureBox pictureBoxDiscountBanner;
        public Label label12;
        private QUARILIXToggleButton toggleButtonTopItem;
        private QUARILIXToggleButton toggleButtomBotMessage;
        private QUARILIXToggleButton toggleButtonTopClock;

        /// <summary>
        /// Win32 import that releases mouse capture, which the control holds after a MouseDown, so
        /// the system move loop started by SendMessage can receive the mouse.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Win32 SendMessage import; it is used here only to send WM_NCLBUTTONDOWN to this form's
        /// own handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// These three labels have private setters, so only this class can assign them, while
        /// callers can read them.
        /// </summary>
        public Label labelDescAltPath { get; private set; }

        public Label labelPriceAltPath { get; private set; }

        public Label labelDiscountBannerPath { get; private set; }

        /// <summary>
        /// Exposes the discount-banner picture box read-only, so callers can reach its image
        /// without getting the private field.
        /// </summary>
        public PictureBox DiscountBannerPictureBox
        {
            get { return pictureBoxDiscountBanner; }
        }

        /// <summary>
        /// Both width-text properties use ?. and therefore return null, not throw, when the combo
        /// box does not exist; otherwise they return its raw Text, which may be any string the user
        /// typed.
        /// </summary>
        public string MainStackWidthText
        {
            get { return comboBoxMainStackWidth?.Text; }
        }

        public string LowerThirdStackWidthText
        {
            get { return comboBoxLowerThirdStackWidth?.Text; }
        }

        /// <summary>
        /// Each Boolean property uses ?. with ?? false, so a missing control and an unchecked
        /// control read the same; for example, a null checkBoxStackLink makes StackWidthsLinked
        /// return false.
        /// </summary>
        public bool MainStackWidthAuto
        {
            get { return checkBoxMainStackWidthAuto?.Checked ?? false; }
        }

        public bool LowerThirdStackWidthAuto
        {
            get { return checkBoxLowerThirdStackWidthAuto?.Checked ?? false; }
        }

        public bool StackWidthsLinked
        {
            get { return checkBoxStackLink?.Checked ?? false; }
        }

        public bool SingleL3Combined
        {
            get { return checkBoxSingleL3?.Checked ?? false; }
        }

        public bool TopCrawlOverSingleL3
        {
            get { return checkBoxOverSingleL3?.Checked ?? false; }
        }

        public bool TopItemIdleLipEnabled
        {
            get { return toggleButtonTopItem?.Checked ?? false; }
        }

        /// <summary>
        /// Lazily supplies a hidden track bar with range 2 to 30 and value 10; it is created on the
        /// first read and never added to a Controls collection in this getter.
        /// </summary>
        public QUARILIXTrackBar TrackBarHW
        {
            get
            {
                // The ??= style pattern means the first access builds the instance and stores it
                // in _trackBarHWFallback, and every later access returns that same object, so a
                // value set by one caller (say 15) is what the next caller sees.
                return _trackBarHWFallback ?? (_trackBarHWFallback = new QUARILIXTrackBar
                {
                    Minimum = 2,
                    Maximum = 30,
                    Value   = 10,
                    Visible = false
                });
            }
        }

        #region Fixed-size window
        /// <summary>
        /// Only a left-button press starts a drag; right or middle presses fall through and do
        /// nothing here.
        /// </summary>
        private void PanelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only allow drag if we are actually floating as a popup/standalone.
                // Forms embedded into MDI or another Form (e.g. a Panel parent) must not call DragMove.
                if (Parent == null || TopLevel)
                {
                    // Capture must be released before the message is sent; the form still owns the
                    // mouse from this MouseDown, and the caption move loop relies on getting it.
                    ReleaseCapture();
                    // Sends WM_NCLBUTTONDOWN with HT_CAPTION and lParam 0, so Windows runs its
                    // normal window-move loop as if the real title bar had been pressed.
                    SendMessage(Handle, 0xA1, 0x2, 0);
                }
            }
        }
        #endregion

        /// <summary>
        /// Chains to the main constructor with a null parent, so every setup step still runs but
        /// mainForm stays null and main-form callbacks are skipped.
        /// </summary>
        public PreferencesControl() : this((MDIParent1)null)
        {
        }

        /// <summary>
        /// The order of steps matters: InitializeComponent must come first because every later
        /// helper touches the designer controls, SelectTab(0) runs only after pages and buttons are
        /// wired, and WireDirtyTracking(this) comes near the end so values set by earlier steps,
        /// such as the default currency selection, occur before its handlers exist.
        /// </summary>
        public PreferencesControl(MDIParent1 parent)
        {
            // The parent is stored before InitializeComponent so later setup helpers can already
            // see it.
            mainForm = parent;
            InitializeComponent();
            EnsureExchangeRatePage();
            EnsureAltBackgroundPathLabels();
            WireAltBackgroundPictureBoxes();
            ConfigureItemViewNetworkGridAppearance();
            ConfigureDatabaseEditorHost();
            SetupTitleBar();
            SetupBackgroundPreviewPanel();
            PopulateGeneralFontComboBox();
            WireJustificationButtons();
            WireBackgroundAnchorButtons();
            WireStackWidthControls();
            WireSingleL3Controls();
            WireTopItemIdleLipControl();
            SelectTab(0);
            AddSaveAllButton();
            QUARILIXTheme.ApplyCleanBroadcastButtons(this);
            StyleDatabasePageControls();
            WireDirtyTracking(this);
            MarkClean();
        }

        #region Exchange-rate page
        /// <summary>
        /// Returns at once if the designer did not create the exchange-rate page; otherwise it
        /// attaches the page, syncs and fills its controls, and then wires its events.
        /// </summary>
        private void EnsureExchangeRatePage()
        {
            if (panelPageExchangeRate == null)
                return;

            // The Contains check makes this repeatable: a later call finds the page already in
            // panelContent and does not add it again.
            if (panelContent != null && !panelContent.Controls.Contains(panelPageExchangeRate))
                panelContent.Controls.Add(panelPageExchangeRate);

            // Syncing runs before PopulateCurrencyFormatOptions, which keeps whatever text the
            // currency combo holds at that moment if that text matches a listed format.
            SyncExchangeRateControlsFromDialog();
            PopulateCurrencyFormatOptions();

            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription; removing a handler that was never attached is a no-op. Subscribing
            // only after the list is filled means the default selection made there does not reach
            // mainForm.
            ComboBoxCurrency.SelectedIndexChanged -= ComboBoxCurrency_SelectedIndexChanged;
            ComboBoxCurrency.SelectedIndexChanged += ComboBoxCurrency_SelectedIndexChanged;
            // TextChanged goes to the same handler as SelectedIndexChanged, so text typed into the
            // combo is forwarded as well as picks from the list.
            ComboBoxCurrency.TextChanged -= ComboBoxCurrency_SelectedIndexChanged;
            ComboBoxCurrency.TextChanged += ComboBoxCurrency_SelectedIndexChanged;
            checkBoxConversion.CheckedChanged -= CheckBoxConversion_CheckedChanged;
            checkBoxConversion.CheckedChanged += CheckBoxConversion_CheckedChanged;
            checkBoxShowConv1.CheckedChanged -= CheckBoxShowConv1_CheckedChanged;
            checkBoxShowConv1.CheckedChanged += CheckBoxShowConv1_CheckedChanged;
            checkBoxShowConv2.CheckedChanged -= CheckBoxShowConv2_CheckedChanged;
            checkBoxShowConv2.CheckedChanged += CheckBoxShowConv2_CheckedChanged;

            // Unlike the controls above, the two buttons are null-checked before wiring, so a form
            // built without them still finishes setup.
            if (button1 != null)
            {
                button1.Click -= button1_Click;
                button1.Click += button1_Click;
            }

            if (buttonFetchExchangeRates != null)
            {
                buttonFetchExchangeRates.Click -= buttonFetchExchangeRates_Click;
                buttonFetchExchangeRates.Click += buttonFetchExchangeRates_Click;
            }

            // Hooks the rate and offset inputs last, after the page controls have been synced and
            // filled.
            WireExchangeRateRecalculationHandlers();
        }

        /// <summary>
        /// Routes edits from the offset combo and both rate text boxes to one recalculation
        /// handler, skipping any control that is null; the offset combo listens to both selection
        /// and text changes so typed offsets also count.
        /// </summary>
        private void WireExchangeRateRecalculationHandlers()
        {
            if (comboBoxOffset != null)
            {
                comboBoxOffset.SelectedIndexChanged -= ExchangeRateInputsChanged;
                comboBoxOffset.SelectedIndexChanged += ExchangeRateInputsChanged;
                comboBoxOffset.TextChanged -= ExchangeRateInputsChanged;
                comboBoxOffset.TextChanged += ExchangeRateInputsChanged;
            }

            if (textBoxEXRate != null)
            {
                textBoxEXRate.TextChanged -= ExchangeRateInputsChanged;
                textBoxEXRate.TextChanged += ExchangeRateInputsChanged;
            }

            if (textBoxEXRate1 != null)
            {
                textBoxEXRate1.TextChanged -= ExchangeRateInputsChanged;
                textBoxEXRate1.TextChanged += ExchangeRateInputsChanged;
            }
        }

        /// <summary>
        /// Ignores sender and arguments; any change to any of the three inputs recomputes every
        /// offset field through UpdateExchangeOffsetFields.
        /// </summary>
        private void ExchangeRateInputsChanged(object sender, EventArgs e)
        {
            UpdateExchangeOffsetFields();
        }

        /// <summary>
        /// Rebuilds the currency list as eight fixed entries, four currencies each with and without
        /// cents, while trying to keep the user's current choice.
        /// </summary>
        private void PopulateCurrencyFormatOptions()
        {
            if (ComboBoxCurrency == null)
                return;

            // The text is saved first because Items.Clear can reset the selection and, for a
            // list-only combo, the displayed text.
            string selectedFormat = ComboBoxCurrency.Text;

            // BeginUpdate and EndUpdate batch the eight adds so the combo repaints once instead of
            // per item.
            ComboBoxCurrency.BeginUpdate();
            ComboBoxCurrency.Items.Clear();
            ComboBoxCurrency.Items.Add("USD, cents");
            ComboBoxCurrency.Items.Add("USD, no cents");
            ComboBoxCurrency.Items.Add("GBP, cents");
            ComboBoxCurrency.Items.Add("GBP, no cents");
            ComboBoxCurrency.Items.Add("AUD, cents");
            ComboBoxCurrency.Items.Add("AUD, no cents");
            ComboBoxCurrency.Items.Add("CAD, cents");
            ComboBoxCurrency.Items.Add("CAD, no cents");
            ComboBoxCurrency.EndUpdate();

            // Items.Contains uses string equality, so the saved text must match an entry exactly:
            // "GBP, cents" is restored and the method returns, while "gbp, cents" or "GBP,cents"
            // falls through.
            if (!string.IsNullOrWhiteSpace(selectedFormat) &&
                ComboBoxCurrency.Items.Contains(selectedFormat))
            {
                ComboBoxCurrency.Text = selectedFormat;
                return;
            }

            // The first entry, "USD, cents", is picked only when the combo text is blank at this
            // point; an editable combo that still shows non-matching text such as "EUR" keeps it
            // and selects nothing.
            if (ComboBoxCurrency.Items.Count > 0 && string.IsNullOrWhiteSpace(ComboBoxCurrency.Text))
                ComboBoxCurrency.SelectedIndex = 0;
        }

        /// <summary>
        /// Shared by SelectedIndexChanged and TextChanged, so one pick from the list can call it
        /// more than once with the same text.
        /// </summary>
        private void ComboBoxCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no main form, as after the parameterless constructor, a change of currency is
            // simply not forwarded.
            if (mainForm == null)
                return;

            // Passes the raw combo text, so a typed value that is not in the eight listed formats
            // is forwarded unchanged.
            mainForm.SetPriceCurrencyFormat(ComboBoxCurrency.Text);
        }
        #endregion
    }
}
