using System.Windows.Forms;

namespace BrineTra
{
    partial class MDIParent1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Top bar
        public Panel panelTopBar;
        public Label LabelSessionName;
        public Label labelDBStatus;
        public Button ButtonPreferences;
        public Button ButtonCrawl;
        public Button ButtonArtistBump;
        public Button ButtonHotkeyNames;
        public Button ButtonAdmin;
        public Button ButtonRemoteEntry;
        public Button ButtonLauncher;
        public CheckBox checkBoxNDI;
        public CheckBox checkBoxFormat;

        // Preview and hotkeys
        public CompositePreviewControl previewControl;
        public Panel panelHotkeys;
        public Button ButtonESC;
        public Label labelStatus;
        public Label labelRemoteII;
        public Label labelRemoteIW;
        public Label labelRemoteBid;
        public Label labelRemoteChat;
        public Label labelComputerName;
        public Button ButtonBackgroundSource;
        public ContextMenuStrip contextMenuBackgroundSource;
        public TextBox TextBoxHostMessage;
        public Button ButtonSendHostMessage;
        public TextBox TextBoxArtWidth;
        public TextBox TextBoxArtHeight;
        public Button ButtonSendArtSize;

        // Item entry
        public Panel panelItemEntry;
        public TextBox TextBoxItemNumber;
        public Button ButtonLookup;
        public Button ButtonTakeItem;
        public TextBox TextBoxDescription;
        public TextBox TextBoxPriceHeader;
        public TextBox TextBoxPrice;
        public TextBox TextBoxListPrice;
        public TextBox TextBoxSpecialHeader;
        public TextBox TextBoxSpecialPrice;
        public TextBox TextBoxIncrement1;
        public TextBox TextBoxIncrement2;
        public TextBox TextBoxTopItem;
        public TextBox TextBoxBottomMessage;
        public TextBox TextBoxAddItemHeader;
        public TextBox TextBoxAddItem;
        public TextBox TextBoxTopCrawl;
        public TextBox textBoxL3;
        public ComboBox ComboBoxFonts;

        // Clock and QR
        public Panel panelClockQR;
        public TextBox TextBoxClockMinutes;
        public Button ButtonClockStart;
        public Button ButtonClockStop;
        public Label labelClockTime;
        public Panel panelClockLocation;
        public RadioButton RadioButtonClockLogo;
        public RadioButton RadioButtonClockTopStack;
        public RadioButton RadioButtonClockItemNumber;
        public CheckBox CheckBoxQR;
        public Panel panelQRLocation;
        public RadioButton RadioButtonQRBottomLeft;
        public RadioButton RadioButtonQRBottomLeftInside;
        public RadioButton RadioButtonQRTopRight;
        public RadioButton RadioButtonQRBottomRight;

        // Bugs and description backgrounds
        public Panel panelBugs;
        public TextBox TextBoxUBPath;
        public ListView ListViewUBImage;
        public CheckBox CheckBoxF7Loop;
        public TextBox TextBoxSBPath;
        public ListView ListViewSBImage;
        public CheckBox CheckBoxCF7Loop;
        public TextBox textBoxBAASetPath;
        public ListView listViewBAA;
        public CheckBox CheckBoxCF8Loop;
        public CheckBox CheckBoxF8Loop;
        public TextBox textBoxDescBkgrndPath;
        public ListView listViewDescBkgrnd;

        // Mirrors of Preferences values (kept on the window, not shown)
        public Panel panelMirrors;
        public TextBox MainLogoPath;
        public TextBox ClockLogoPath;
        public TextBox TextBoxQRStaticMdi;
        public TextBox TextBoxQRDynamicMdi;
        public TextBox TextBoxPhoneNumberMdi;
        public TextBox TextBoxHW1Mdi;
        public TextBox TextBoxHW2Mdi;
        public TextBox TextBoxHW3Mdi;
        public CheckBox CheckBoxHWMdi;
        public TrackBar TrackBarHWMdi;
        public TextBox textBoxBAAnimPath;
        public Label labelCRSepPath;
        public Label labelMiscHost;
        public Label labelHCHost;
        public Panel panelAlignH;
        public RadioButton RadioButtonHLeftMdi;
        public RadioButton RadioButtonHCenterMdi;
        public Panel panelAlignAI;
        public RadioButton RadioButtonAIAlignementLMdi;
        public RadioButton RadioButtonAIAlignementCMdi;
        public Panel panelAlignL3;
        public RadioButton RadioButtonL3LMdi;
        public RadioButton RadioButtonL3CMdi;
        public Panel panelAlignP;
        public RadioButton RadioButtonMainPriceLMdi;
        public RadioButton RadioButtonMainPriceCMdi;
        public RadioButton RadioButtonMainPriceRMdi;
        public Panel panelAlignTC;
        public RadioButton RadioButtonTCAlignementLMdi;
        public RadioButton RadioButtonTCAlignementCMdi;
        public Panel panelAlignDescription;
        public RadioButton RadioButtonDescAlignL;
        public RadioButton RadioButtonDescAlignC;
        public Panel panelAlignIncrement;
        public RadioButton RadioButtonIncrementAlignL;
        public RadioButton RadioButtonIncrementAlignC;
        public Panel panelAlignBM;
        public RadioButton RadioButtonBottomMessageAlignL;
        public RadioButton RadioButtonBottomMessageAlignC;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTopBar = new System.Windows.Forms.Panel();
            this.LabelSessionName = new System.Windows.Forms.Label();
            this.labelDBStatus = new System.Windows.Forms.Label();
            this.ButtonPreferences = new System.Windows.Forms.Button();
            this.ButtonCrawl = new System.Windows.Forms.Button();
            this.ButtonArtistBump = new System.Windows.Forms.Button();
            this.ButtonHotkeyNames = new System.Windows.Forms.Button();
            this.ButtonAdmin = new System.Windows.Forms.Button();
            this.ButtonRemoteEntry = new System.Windows.Forms.Button();
            this.ButtonLauncher = new System.Windows.Forms.Button();
            this.checkBoxNDI = new System.Windows.Forms.CheckBox();
            this.checkBoxFormat = new System.Windows.Forms.CheckBox();
            this.previewControl = new BrineTra.CompositePreviewControl();
            this.panelHotkeys = new System.Windows.Forms.Panel();
            this.ButtonESC = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelRemoteII = new System.Windows.Forms.Label();
            this.labelRemoteIW = new System.Windows.Forms.Label();
            this.labelRemoteBid = new System.Windows.Forms.Label();
            this.labelRemoteChat = new System.Windows.Forms.Label();
            this.labelComputerName = new System.Windows.Forms.Label();
            this.ButtonBackgroundSource = new System.Windows.Forms.Button();
            this.contextMenuBackgroundSource = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TextBoxHostMessage = new System.Windows.Forms.TextBox();
            this.ButtonSendHostMessage = new System.Windows.Forms.Button();
            this.TextBoxArtWidth = new System.Windows.Forms.TextBox();
            this.TextBoxArtHeight = new System.Windows.Forms.TextBox();
            this.ButtonSendArtSize = new System.Windows.Forms.Button();
            this.panelItemEntry = new System.Windows.Forms.Panel();
            this.TextBoxItemNumber = new System.Windows.Forms.TextBox();
            this.ButtonLookup = new System.Windows.Forms.Button();
            this.ButtonTakeItem = new System.Windows.Forms.Button();
            this.TextBoxDescription = new System.Windows.Forms.TextBox();
            this.TextBoxPriceHeader = new System.Windows.Forms.TextBox();
            this.TextBoxPrice = new System.Windows.Forms.TextBox();
            this.TextBoxListPrice = new System.Windows.Forms.TextBox();
            this.TextBoxSpecialHeader = new System.Windows.Forms.TextBox();
            this.TextBoxSpecialPrice = new System.Windows.Forms.TextBox();
            this.TextBoxIncrement1 = new System.Windows.Forms.TextBox();
            this.TextBoxIncrement2 = new System.Windows.Forms.TextBox();
            this.TextBoxTopItem = new System.Windows.Forms.TextBox();
            this.TextBoxBottomMessage = new System.Windows.Forms.TextBox();
            this.TextBoxAddItemHeader = new System.Windows.Forms.TextBox();
            this.TextBoxAddItem = new System.Windows.Forms.TextBox();
            this.TextBoxTopCrawl = new System.Windows.Forms.TextBox();
            this.textBoxL3 = new System.Windows.Forms.TextBox();
            this.ComboBoxFonts = new System.Windows.Forms.ComboBox();
            this.panelClockQR = new System.Windows.Forms.Panel();
            this.TextBoxClockMinutes = new System.Windows.Forms.TextBox();
            this.ButtonClockStart = new System.Windows.Forms.Button();
            this.ButtonClockStop = new System.Windows.Forms.Button();
            this.labelClockTime = new System.Windows.Forms.Label();
            this.panelClockLocation = new System.Windows.Forms.Panel();
            this.RadioButtonClockLogo = new System.Windows.Forms.RadioButton();
            this.RadioButtonClockTopStack = new System.Windows.Forms.RadioButton();
            this.RadioButtonClockItemNumber = new System.Windows.Forms.RadioButton();
            this.CheckBoxQR = new System.Windows.Forms.CheckBox();
            this.panelQRLocation = new System.Windows.Forms.Panel();
            this.RadioButtonQRBottomLeft = new System.Windows.Forms.RadioButton();
            this.RadioButtonQRBottomLeftInside = new System.Windows.Forms.RadioButton();
            this.RadioButtonQRTopRight = new System.Windows.Forms.RadioButton();
            this.RadioButtonQRBottomRight = new System.Windows.Forms.RadioButton();
            this.panelBugs = new System.Windows.Forms.Panel();
            this.TextBoxUBPath = new System.Windows.Forms.TextBox();
            this.ListViewUBImage = new System.Windows.Forms.ListView();
            this.CheckBoxF7Loop = new System.Windows.Forms.CheckBox();
            this.TextBoxSBPath = new System.Windows.Forms.TextBox();
            this.ListViewSBImage = new System.Windows.Forms.ListView();
            this.CheckBoxCF7Loop = new System.Windows.Forms.CheckBox();
            this.textBoxBAASetPath = new System.Windows.Forms.TextBox();
            this.listViewBAA = new System.Windows.Forms.ListView();
            this.CheckBoxCF8Loop = new System.Windows.Forms.CheckBox();
            this.CheckBoxF8Loop = new System.Windows.Forms.CheckBox();
            this.textBoxDescBkgrndPath = new System.Windows.Forms.TextBox();
            this.listViewDescBkgrnd = new System.Windows.Forms.ListView();
            this.panelMirrors = new System.Windows.Forms.Panel();
            this.MainLogoPath = new System.Windows.Forms.TextBox();
            this.ClockLogoPath = new System.Windows.Forms.TextBox();
            this.TextBoxQRStaticMdi = new System.Windows.Forms.TextBox();
            this.TextBoxQRDynamicMdi = new System.Windows.Forms.TextBox();
            this.TextBoxPhoneNumberMdi = new System.Windows.Forms.TextBox();
            this.TextBoxHW1Mdi = new System.Windows.Forms.TextBox();
            this.TextBoxHW2Mdi = new System.Windows.Forms.TextBox();
            this.TextBoxHW3Mdi = new System.Windows.Forms.TextBox();
            this.CheckBoxHWMdi = new System.Windows.Forms.CheckBox();
            this.TrackBarHWMdi = new System.Windows.Forms.TrackBar();
            this.textBoxBAAnimPath = new System.Windows.Forms.TextBox();
            this.labelCRSepPath = new System.Windows.Forms.Label();
            this.labelMiscHost = new System.Windows.Forms.Label();
            this.labelHCHost = new System.Windows.Forms.Label();
            this.panelAlignH = new System.Windows.Forms.Panel();
            this.RadioButtonHLeftMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonHCenterMdi = new System.Windows.Forms.RadioButton();
            this.panelAlignAI = new System.Windows.Forms.Panel();
            this.RadioButtonAIAlignementLMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonAIAlignementCMdi = new System.Windows.Forms.RadioButton();
            this.panelAlignL3 = new System.Windows.Forms.Panel();
            this.RadioButtonL3LMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonL3CMdi = new System.Windows.Forms.RadioButton();
            this.panelAlignP = new System.Windows.Forms.Panel();
            this.RadioButtonMainPriceLMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonMainPriceCMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonMainPriceRMdi = new System.Windows.Forms.RadioButton();
            this.panelAlignTC = new System.Windows.Forms.Panel();
            this.RadioButtonTCAlignementLMdi = new System.Windows.Forms.RadioButton();
            this.RadioButtonTCAlignementCMdi = new System.Windows.Forms.RadioButton();
            this.panelAlignDescription = new System.Windows.Forms.Panel();
            this.RadioButtonDescAlignL = new System.Windows.Forms.RadioButton();
            this.RadioButtonDescAlignC = new System.Windows.Forms.RadioButton();
            this.panelAlignIncrement = new System.Windows.Forms.Panel();
            this.RadioButtonIncrementAlignL = new System.Windows.Forms.RadioButton();
            this.RadioButtonIncrementAlignC = new System.Windows.Forms.RadioButton();
            this.panelAlignBM = new System.Windows.Forms.Panel();
            this.RadioButtonBottomMessageAlignL = new System.Windows.Forms.RadioButton();
            this.RadioButtonBottomMessageAlignC = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarHWMdi)).BeginInit();
            this.panelTopBar.SuspendLayout();
            this.panelHotkeys.SuspendLayout();
            this.panelItemEntry.SuspendLayout();
            this.panelClockQR.SuspendLayout();
            this.panelBugs.SuspendLayout();
            this.panelMirrors.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTopBar
            // 
            this.panelTopBar.BackColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.panelTopBar.Controls.Add(this.LabelSessionName);
            this.panelTopBar.Controls.Add(this.ButtonPreferences);
            this.panelTopBar.Controls.Add(this.ButtonCrawl);
            this.panelTopBar.Controls.Add(this.ButtonArtistBump);
            this.panelTopBar.Controls.Add(this.ButtonHotkeyNames);
            this.panelTopBar.Controls.Add(this.ButtonAdmin);
            this.panelTopBar.Controls.Add(this.ButtonRemoteEntry);
            this.panelTopBar.Controls.Add(this.checkBoxNDI);
            this.panelTopBar.Controls.Add(this.checkBoxFormat);
            this.panelTopBar.Controls.Add(this.labelDBStatus);
            this.panelTopBar.Controls.Add(this.ButtonLauncher);
            this.panelTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopBar.Name = "panelTopBar";
            this.panelTopBar.Size = new System.Drawing.Size(1600, 44);
            // 
            // LabelSessionName
            // 
            this.LabelSessionName.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.LabelSessionName.Location = new System.Drawing.Point(10, 11);
            this.LabelSessionName.Name = "LabelSessionName";
            this.LabelSessionName.Size = new System.Drawing.Size(280, 22);
            // 
            // ButtonPreferences
            // 
            this.ButtonPreferences.Location = new System.Drawing.Point(300, 8);
            this.ButtonPreferences.Name = "ButtonPreferences";
            this.ButtonPreferences.Size = new System.Drawing.Size(100, 28);
            this.ButtonPreferences.Text = "PREFERENCES";
            this.ButtonPreferences.Click += new System.EventHandler(this.ButtonPreferences_Click);
            // 
            // ButtonCrawl
            // 
            this.ButtonCrawl.Location = new System.Drawing.Point(405, 8);
            this.ButtonCrawl.Name = "ButtonCrawl";
            this.ButtonCrawl.Size = new System.Drawing.Size(100, 28);
            this.ButtonCrawl.Text = "CRAWL";
            this.ButtonCrawl.Click += new System.EventHandler(this.ButtonCrawl_Click);
            // 
            // ButtonArtistBump
            // 
            this.ButtonArtistBump.Location = new System.Drawing.Point(510, 8);
            this.ButtonArtistBump.Name = "ButtonArtistBump";
            this.ButtonArtistBump.Size = new System.Drawing.Size(100, 28);
            this.ButtonArtistBump.Text = "LIVE TEXT";
            this.ButtonArtistBump.Click += new System.EventHandler(this.ButtonArtistBump_Click);
            // 
            // ButtonHotkeyNames
            // 
            this.ButtonHotkeyNames.Location = new System.Drawing.Point(615, 8);
            this.ButtonHotkeyNames.Name = "ButtonHotkeyNames";
            this.ButtonHotkeyNames.Size = new System.Drawing.Size(100, 28);
            this.ButtonHotkeyNames.Text = "KEY NAMES";
            this.ButtonHotkeyNames.Click += new System.EventHandler(this.ButtonHotkeyNames_Click);
            // 
            // ButtonAdmin
            // 
            this.ButtonAdmin.Location = new System.Drawing.Point(720, 8);
            this.ButtonAdmin.Name = "ButtonAdmin";
            this.ButtonAdmin.Size = new System.Drawing.Size(100, 28);
            this.ButtonAdmin.Text = "ADMIN";
            this.ButtonAdmin.Click += new System.EventHandler(this.ButtonAdmin_Click);
            // 
            // ButtonRemoteEntry
            // 
            this.ButtonRemoteEntry.Location = new System.Drawing.Point(825, 8);
            this.ButtonRemoteEntry.Name = "ButtonRemoteEntry";
            this.ButtonRemoteEntry.Size = new System.Drawing.Size(100, 28);
            this.ButtonRemoteEntry.Text = "REMOTE ENTRY";
            this.ButtonRemoteEntry.Click += new System.EventHandler(this.ButtonRemoteEntry_Click);
            // 
            // checkBoxNDI
            // 
            this.checkBoxNDI.Checked = true;
            this.checkBoxNDI.Location = new System.Drawing.Point(940, 12);
            this.checkBoxNDI.Name = "checkBoxNDI";
            this.checkBoxNDI.Size = new System.Drawing.Size(90, 20);
            this.checkBoxNDI.Text = "NDI LIVE";
            this.checkBoxNDI.CheckedChanged += new System.EventHandler(this.CheckBoxNDI_CheckedChanged);
            // 
            // checkBoxFormat
            // 
            this.checkBoxFormat.Location = new System.Drawing.Point(1035, 12);
            this.checkBoxFormat.Name = "checkBoxFormat";
            this.checkBoxFormat.Size = new System.Drawing.Size(60, 20);
            this.checkBoxFormat.Text = "4:3";
            this.checkBoxFormat.CheckedChanged += new System.EventHandler(this.CheckBoxFormat_CheckedChanged);
            // 
            // labelDBStatus
            // 
            this.labelDBStatus.Location = new System.Drawing.Point(1100, 14);
            this.labelDBStatus.Name = "labelDBStatus";
            this.labelDBStatus.Size = new System.Drawing.Size(370, 18);
            this.labelDBStatus.Text = "DB: none";
            // 
            // ButtonLauncher
            // 
            this.ButtonLauncher.Location = new System.Drawing.Point(1480, 8);
            this.ButtonLauncher.Name = "ButtonLauncher";
            this.ButtonLauncher.Size = new System.Drawing.Size(110, 28);
            this.ButtonLauncher.Text = "LAUNCHER";
            this.ButtonLauncher.Click += new System.EventHandler(this.ButtonLauncher_Click);
            // 
            // previewControl
            // 
            this.previewControl.Location = new System.Drawing.Point(10, 54);
            this.previewControl.Name = "previewControl";
            this.previewControl.Size = new System.Drawing.Size(960, 540);
            // 
            // panelHotkeys
            // 
            this.panelHotkeys.Controls.Add(this.ButtonESC);
            this.panelHotkeys.Location = new System.Drawing.Point(10, 600);
            this.panelHotkeys.Name = "panelHotkeys";
            this.panelHotkeys.Size = new System.Drawing.Size(1000, 106);
            // 
            // ButtonESC
            // 
            this.ButtonESC.Location = new System.Drawing.Point(0, 4);
            this.ButtonESC.Name = "ButtonESC";
            this.ButtonESC.Size = new System.Drawing.Size(60, 96);
            this.ButtonESC.Text = "ESC";
            this.ButtonESC.Click += new System.EventHandler(this.ButtonESC_Click);
            // Buttonf1…Buttonf12 and ButtonCF1…ButtonCF12: found by Name (session, Preferences,
            // command server), so they are built in one loop with those names.
            for (int i = 1; i <= 12; i++)
            {
                System.Windows.Forms.Button f = new System.Windows.Forms.Button();
                f.Location = new System.Drawing.Point(66 + (i - 1) * 78, 4);
                f.Name = "Buttonf" + i;
                f.Size = new System.Drawing.Size(74, 46);
                f.Text = "F" + i;
                f.Click += new System.EventHandler(this.HotkeyButton_Click);
                this.panelHotkeys.Controls.Add(f);
                System.Windows.Forms.Button cf = new System.Windows.Forms.Button();
                cf.Location = new System.Drawing.Point(66 + (i - 1) * 78, 54);
                cf.Name = "ButtonCF" + i;
                cf.Size = new System.Drawing.Size(74, 46);
                cf.Text = "CTRL F" + i;
                cf.Click += new System.EventHandler(this.HotkeyButton_Click);
                this.panelHotkeys.Controls.Add(cf);
            }
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(10, 712);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(1000, 18);
            // 
            // labelRemoteII
            // 
            this.labelRemoteII.Location = new System.Drawing.Point(10, 736);
            this.labelRemoteII.Name = "labelRemoteII";
            this.labelRemoteII.Size = new System.Drawing.Size(245, 18);
            this.labelRemoteII.Text = "Item input: -";
            // 
            // labelRemoteIW
            // 
            this.labelRemoteIW.Location = new System.Drawing.Point(260, 736);
            this.labelRemoteIW.Name = "labelRemoteIW";
            this.labelRemoteIW.Size = new System.Drawing.Size(245, 18);
            this.labelRemoteIW.Text = "Item watch: -";
            // 
            // labelRemoteBid
            // 
            this.labelRemoteBid.Location = new System.Drawing.Point(510, 736);
            this.labelRemoteBid.Name = "labelRemoteBid";
            this.labelRemoteBid.Size = new System.Drawing.Size(245, 18);
            this.labelRemoteBid.Text = "Bid: -";
            // 
            // labelRemoteChat
            // 
            this.labelRemoteChat.Location = new System.Drawing.Point(760, 736);
            this.labelRemoteChat.Name = "labelRemoteChat";
            this.labelRemoteChat.Size = new System.Drawing.Size(245, 18);
            this.labelRemoteChat.Text = "Chat: -";
            // 
            // labelComputerName
            // 
            this.labelComputerName.Location = new System.Drawing.Point(10, 760);
            this.labelComputerName.Name = "labelComputerName";
            this.labelComputerName.Size = new System.Drawing.Size(500, 18);
            // 
            // ButtonBackgroundSource (the program background under the preview)
            // 
            this.ButtonBackgroundSource.Location = new System.Drawing.Point(515, 756);
            this.ButtonBackgroundSource.Name = "ButtonBackgroundSource";
            this.ButtonBackgroundSource.Size = new System.Drawing.Size(110, 24);
            this.ButtonBackgroundSource.Text = "NDI PROGRAM";
            this.ButtonBackgroundSource.Click += new System.EventHandler(this.ButtonBackgroundSource_Click);
            this.contextMenuBackgroundSource.Name = "contextMenuBackgroundSource";
            // 
            // Host message and art size (to ItemView and the host displays)
            // 
            this.TextBoxHostMessage.Location = new System.Drawing.Point(10, 784);
            this.TextBoxHostMessage.Name = "TextBoxHostMessage";
            this.TextBoxHostMessage.Size = new System.Drawing.Size(400, 20);
            this.ButtonSendHostMessage.Location = new System.Drawing.Point(415, 782);
            this.ButtonSendHostMessage.Name = "ButtonSendHostMessage";
            this.ButtonSendHostMessage.Size = new System.Drawing.Size(110, 24);
            this.ButtonSendHostMessage.Text = "SEND TO HOST";
            this.ButtonSendHostMessage.Click += new System.EventHandler(this.ButtonSendHostMessage_Click);
            this.TextBoxArtWidth.Location = new System.Drawing.Point(540, 784);
            this.TextBoxArtWidth.Name = "TextBoxArtWidth";
            this.TextBoxArtWidth.Size = new System.Drawing.Size(60, 20);
            this.TextBoxArtHeight.Location = new System.Drawing.Point(605, 784);
            this.TextBoxArtHeight.Name = "TextBoxArtHeight";
            this.TextBoxArtHeight.Size = new System.Drawing.Size(60, 20);
            this.ButtonSendArtSize.Location = new System.Drawing.Point(670, 782);
            this.ButtonSendArtSize.Name = "ButtonSendArtSize";
            this.ButtonSendArtSize.Size = new System.Drawing.Size(110, 24);
            this.ButtonSendArtSize.Text = "SEND ART SIZE";
            this.ButtonSendArtSize.Click += new System.EventHandler(this.ButtonSendArtSize_Click);
            // 
            // panelItemEntry
            // 
            this.panelItemEntry.Location = new System.Drawing.Point(1020, 54);
            this.panelItemEntry.Name = "panelItemEntry";
            this.panelItemEntry.Size = new System.Drawing.Size(570, 452);
            this.AddEntryRow(this.TextBoxItemNumber, "TextBoxItemNumberMdi", "Item #", 0, 200);
            this.AddEntryRow(this.TextBoxDescription, "TextBoxDescriptionMdi", "Description", 1, 440);
            this.TextBoxDescription.Multiline = true;
            this.TextBoxDescription.Size = new System.Drawing.Size(440, 48);
            this.AddEntryRow(this.TextBoxPriceHeader, "TextBoxPriceHeader", "Price header", 3, 200);
            this.AddEntryRow(this.TextBoxPrice, "TextBoxPrice", "Price", 4, 200);
            this.AddEntryRow(this.TextBoxListPrice, "TextBoxListPriceMdi", "List price", 5, 200);
            this.AddEntryRow(this.TextBoxSpecialHeader, "TextBoxSpecialHeader", "Special header", 6, 200);
            this.AddEntryRow(this.TextBoxSpecialPrice, "TextBoxSpecialPrice", "Special price", 7, 200);
            this.AddEntryRow(this.TextBoxIncrement1, "TextBoxIncrement1", "Increments 1", 8, 440);
            this.AddEntryRow(this.TextBoxIncrement2, "TextBoxIncrement2", "Increments 2", 9, 440);
            this.AddEntryRow(this.TextBoxTopItem, "TextBoxTopItem", "Top item", 10, 440);
            this.AddEntryRow(this.TextBoxBottomMessage, "TextBoxBottomMessage", "Bottom message", 11, 440);
            this.AddEntryRow(this.TextBoxAddItemHeader, "TextBoxAddItemHeader", "Add item header", 12, 200);
            this.AddEntryRow(this.TextBoxAddItem, "TextBoxAddItem", "Add item price", 13, 200);
            this.AddEntryRow(this.TextBoxTopCrawl, "TextBoxTopCrawl", "Top crawl", 14, 440);
            this.AddEntryRow(this.textBoxL3, "textBoxL3", "Lower third", 15, 440);
            this.TextBoxItemNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxItemNumber_KeyDown);
            this.textBoxL3.TextChanged += new System.EventHandler(this.TextBoxL3_TextChanged);
            // 
            // ButtonLookup
            // 
            this.ButtonLookup.Location = new System.Drawing.Point(325, 0);
            this.ButtonLookup.Name = "ButtonLookup";
            this.ButtonLookup.Size = new System.Drawing.Size(110, 24);
            this.ButtonLookup.Text = "LOOKUP";
            this.ButtonLookup.Click += new System.EventHandler(this.ButtonLookup_Click);
            this.panelItemEntry.Controls.Add(this.ButtonLookup);
            // 
            // ButtonTakeItem
            // 
            this.ButtonTakeItem.Location = new System.Drawing.Point(440, 0);
            this.ButtonTakeItem.Name = "ButtonTakeItem";
            this.ButtonTakeItem.Size = new System.Drawing.Size(120, 24);
            this.ButtonTakeItem.Text = "TAKE ITEM";
            this.ButtonTakeItem.Click += new System.EventHandler(this.ButtonTakeItem_Click);
            this.panelItemEntry.Controls.Add(this.ButtonTakeItem);
            // 
            // ComboBoxFonts
            // 
            this.ComboBoxFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxFonts.Location = new System.Drawing.Point(120, 16 * 27);
            this.ComboBoxFonts.Name = "ComboBoxFonts";
            this.ComboBoxFonts.Size = new System.Drawing.Size(200, 21);
            this.ComboBoxFonts.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFonts_SelectedIndexChanged);
            this.panelItemEntry.Controls.Add(this.ComboBoxFonts);
            // 
            // panelClockQR
            // 
            this.panelClockQR.Controls.Add(this.TextBoxClockMinutes);
            this.panelClockQR.Controls.Add(this.ButtonClockStart);
            this.panelClockQR.Controls.Add(this.ButtonClockStop);
            this.panelClockQR.Controls.Add(this.labelClockTime);
            this.panelClockQR.Controls.Add(this.panelClockLocation);
            this.panelClockQR.Controls.Add(this.CheckBoxQR);
            this.panelClockQR.Controls.Add(this.panelQRLocation);
            this.panelClockQR.Location = new System.Drawing.Point(1020, 510);
            this.panelClockQR.Name = "panelClockQR";
            this.panelClockQR.Size = new System.Drawing.Size(570, 84);
            // 
            // TextBoxClockMinutes
            // 
            this.TextBoxClockMinutes.Location = new System.Drawing.Point(0, 2);
            this.TextBoxClockMinutes.Name = "TextBoxClockMinutes";
            this.TextBoxClockMinutes.Size = new System.Drawing.Size(50, 20);
            this.TextBoxClockMinutes.Text = "5";
            // 
            // ButtonClockStart
            // 
            this.ButtonClockStart.Location = new System.Drawing.Point(56, 0);
            this.ButtonClockStart.Name = "ButtonClockStart";
            this.ButtonClockStart.Size = new System.Drawing.Size(100, 24);
            this.ButtonClockStart.Text = "START CLOCK";
            this.ButtonClockStart.Click += new System.EventHandler(this.ButtonClockStart_Click);
            // 
            // ButtonClockStop
            // 
            this.ButtonClockStop.Location = new System.Drawing.Point(160, 0);
            this.ButtonClockStop.Name = "ButtonClockStop";
            this.ButtonClockStop.Size = new System.Drawing.Size(80, 24);
            this.ButtonClockStop.Text = "STOP";
            this.ButtonClockStop.Click += new System.EventHandler(this.ButtonClockStop_Click);
            // 
            // labelClockTime
            // 
            this.labelClockTime.Location = new System.Drawing.Point(246, 4);
            this.labelClockTime.Name = "labelClockTime";
            this.labelClockTime.Size = new System.Drawing.Size(60, 18);
            this.labelClockTime.Text = "0:00";
            // 
            // panelClockLocation
            // 
            this.panelClockLocation.Controls.Add(this.RadioButtonClockLogo);
            this.panelClockLocation.Controls.Add(this.RadioButtonClockTopStack);
            this.panelClockLocation.Controls.Add(this.RadioButtonClockItemNumber);
            this.panelClockLocation.Location = new System.Drawing.Point(310, 0);
            this.panelClockLocation.Name = "panelClockLocation";
            this.panelClockLocation.Size = new System.Drawing.Size(260, 24);
            this.AddRadio(this.RadioButtonClockLogo, "RadioButtonClockLogo", "Logo", 0, 70);
            this.AddRadio(this.RadioButtonClockTopStack, "RadioButtonClockTopStack", "Top stack", 70, 90);
            this.AddRadio(this.RadioButtonClockItemNumber, "RadioButtonClockItemNumber", "Item #", 160, 90);
            this.RadioButtonClockLogo.Checked = true;
            this.RadioButtonClockLogo.CheckedChanged += new System.EventHandler(this.RadioButtonClock_CheckedChanged);
            this.RadioButtonClockTopStack.CheckedChanged += new System.EventHandler(this.RadioButtonClock_CheckedChanged);
            this.RadioButtonClockItemNumber.CheckedChanged += new System.EventHandler(this.RadioButtonClock_CheckedChanged);
            // 
            // CheckBoxQR
            // 
            this.CheckBoxQR.Location = new System.Drawing.Point(0, 34);
            this.CheckBoxQR.Name = "CheckBoxQR";
            this.CheckBoxQR.Size = new System.Drawing.Size(60, 20);
            this.CheckBoxQR.Text = "QR";
            this.CheckBoxQR.CheckedChanged += new System.EventHandler(this.CheckBoxQR_CheckedChanged);
            // 
            // panelQRLocation
            // 
            this.panelQRLocation.Controls.Add(this.RadioButtonQRBottomLeft);
            this.panelQRLocation.Controls.Add(this.RadioButtonQRBottomLeftInside);
            this.panelQRLocation.Controls.Add(this.RadioButtonQRTopRight);
            this.panelQRLocation.Controls.Add(this.RadioButtonQRBottomRight);
            this.panelQRLocation.Location = new System.Drawing.Point(60, 32);
            this.panelQRLocation.Name = "panelQRLocation";
            this.panelQRLocation.Size = new System.Drawing.Size(510, 24);
            this.AddRadio(this.RadioButtonQRBottomLeft, "RadioButtonQRBottomLeft", "Bottom left", 0, 110);
            this.AddRadio(this.RadioButtonQRBottomLeftInside, "RadioButtonQRBottomLeftInside", "Bottom left inside", 110, 140);
            this.AddRadio(this.RadioButtonQRTopRight, "RadioButtonQRTopRight", "Top right", 250, 100);
            this.AddRadio(this.RadioButtonQRBottomRight, "RadioButtonQRBottomRight", "Bottom right", 350, 110);
            this.RadioButtonQRBottomLeft.CheckedChanged += new System.EventHandler(this.RadioButtonQR_CheckedChanged);
            this.RadioButtonQRBottomLeftInside.CheckedChanged += new System.EventHandler(this.RadioButtonQR_CheckedChanged);
            this.RadioButtonQRTopRight.CheckedChanged += new System.EventHandler(this.RadioButtonQR_CheckedChanged);
            this.RadioButtonQRBottomRight.CheckedChanged += new System.EventHandler(this.RadioButtonQR_CheckedChanged);
            // 
            // panelBugs
            // 
            this.panelBugs.Location = new System.Drawing.Point(1020, 600);
            this.panelBugs.Name = "panelBugs";
            this.panelBugs.Size = new System.Drawing.Size(570, 200);
            this.AddAssetColumn(this.TextBoxUBPath, "TextBoxUBPath", this.ListViewUBImage, "ListViewUBImage", this.CheckBoxF7Loop, "CheckBoxF7Loop", "F7 loop", 0);
            this.AddAssetColumn(this.TextBoxSBPath, "TextBoxSBPath", this.ListViewSBImage, "ListViewSBImage", this.CheckBoxCF7Loop, "CheckBoxCF7Loop", "CTRL F7 loop", 1);
            this.AddAssetColumn(this.textBoxBAASetPath, "textBoxBAASetPath", this.listViewBAA, "listViewBAA", this.CheckBoxCF8Loop, "CheckBoxCF8Loop", "CTRL F8 loop", 2);
            this.AddAssetColumn(this.textBoxDescBkgrndPath, "textBoxDescBkgrndPath", this.listViewDescBkgrnd, "listViewDescBkgrnd", this.CheckBoxF8Loop, "CheckBoxF8Loop", "F8 loop", 3);
            // 
            // panelMirrors
            // 
            this.panelMirrors.Controls.Add(this.MainLogoPath);
            this.panelMirrors.Controls.Add(this.ClockLogoPath);
            this.panelMirrors.Controls.Add(this.TextBoxQRStaticMdi);
            this.panelMirrors.Controls.Add(this.TextBoxQRDynamicMdi);
            this.panelMirrors.Controls.Add(this.TextBoxPhoneNumberMdi);
            this.panelMirrors.Controls.Add(this.TextBoxHW1Mdi);
            this.panelMirrors.Controls.Add(this.TextBoxHW2Mdi);
            this.panelMirrors.Controls.Add(this.TextBoxHW3Mdi);
            this.panelMirrors.Controls.Add(this.CheckBoxHWMdi);
            this.panelMirrors.Controls.Add(this.TrackBarHWMdi);
            this.panelMirrors.Controls.Add(this.textBoxBAAnimPath);
            this.panelMirrors.Controls.Add(this.labelCRSepPath);
            this.panelMirrors.Controls.Add(this.labelMiscHost);
            this.panelMirrors.Controls.Add(this.labelHCHost);
            this.panelMirrors.Controls.Add(this.panelAlignH);
            this.panelMirrors.Controls.Add(this.panelAlignAI);
            this.panelMirrors.Controls.Add(this.panelAlignL3);
            this.panelMirrors.Controls.Add(this.panelAlignP);
            this.panelMirrors.Controls.Add(this.panelAlignTC);
            this.panelMirrors.Controls.Add(this.panelAlignDescription);
            this.panelMirrors.Controls.Add(this.panelAlignIncrement);
            this.panelMirrors.Controls.Add(this.panelAlignBM);
            this.panelMirrors.Location = new System.Drawing.Point(0, 0);
            this.panelMirrors.Name = "panelMirrors";
            this.panelMirrors.Size = new System.Drawing.Size(10, 10);
            this.panelMirrors.Visible = false;
            this.MainLogoPath.Name = "MainLogoPath";
            this.ClockLogoPath.Name = "ClockLogoPath";
            this.TextBoxQRStaticMdi.Name = "TextBoxQRStaticMdi";
            this.TextBoxQRDynamicMdi.Name = "TextBoxQRDynamicMdi";
            this.TextBoxPhoneNumberMdi.Name = "TextBoxPhoneNumberMdi";
            this.TextBoxHW1Mdi.Name = "TextBoxHW1Mdi";
            this.TextBoxHW2Mdi.Name = "TextBoxHW2Mdi";
            this.TextBoxHW3Mdi.Name = "TextBoxHW3Mdi";
            this.CheckBoxHWMdi.Name = "CheckBoxHWMdi";
            this.TrackBarHWMdi.Name = "TrackBarHWMdi";
            this.TrackBarHWMdi.Minimum = 2;
            this.TrackBarHWMdi.Maximum = 30;
            this.TrackBarHWMdi.Value = 10;
            this.textBoxBAAnimPath.Name = "textBoxBAAnimPath";
            this.labelCRSepPath.Name = "labelCRSepPath";
            this.labelCRSepPath.Text = "---";
            this.labelMiscHost.Name = "labelMiscHost";
            this.labelHCHost.Name = "labelHCHost";
            this.AddAlignPair(this.panelAlignH, "panelAlignH", this.RadioButtonHLeftMdi, "RadioButtonHLeftMdi", this.RadioButtonHCenterMdi, "RadioButtonHCenterMdi", null, null);
            this.AddAlignPair(this.panelAlignAI, "panelAlignAI", this.RadioButtonAIAlignementLMdi, "RadioButtonAIAlignementLMdi", this.RadioButtonAIAlignementCMdi, "RadioButtonAIAlignementCMdi", null, null);
            this.AddAlignPair(this.panelAlignL3, "panelAlignL3", this.RadioButtonL3LMdi, "RadioButtonL3LMdi", this.RadioButtonL3CMdi, "RadioButtonL3CMdi", null, null);
            this.AddAlignPair(this.panelAlignP, "panelAlignP", this.RadioButtonMainPriceLMdi, "RadioButtonMainPriceLMdi", this.RadioButtonMainPriceCMdi, "RadioButtonMainPriceCMdi", this.RadioButtonMainPriceRMdi, "RadioButtonMainPriceRMdi");
            this.AddAlignPair(this.panelAlignTC, "panelAlignTC", this.RadioButtonTCAlignementLMdi, "RadioButtonTCAlignementLMdi", this.RadioButtonTCAlignementCMdi, "RadioButtonTCAlignementCMdi", null, null);
            this.AddAlignPair(this.panelAlignDescription, "panelAlignDescription", this.RadioButtonDescAlignL, "RadioButtonDescAlignL", this.RadioButtonDescAlignC, "RadioButtonDescAlignC", null, null);
            this.AddAlignPair(this.panelAlignIncrement, "panelAlignIncrement", this.RadioButtonIncrementAlignL, "RadioButtonIncrementAlignL", this.RadioButtonIncrementAlignC, "RadioButtonIncrementAlignC", null, null);
            this.AddAlignPair(this.panelAlignBM, "panelAlignBM", this.RadioButtonBottomMessageAlignL, "RadioButtonBottomMessageAlignL", this.RadioButtonBottomMessageAlignC, "RadioButtonBottomMessageAlignC", null, null);
            // 
            // MDIParent1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.ClientSize = new System.Drawing.Size(1600, 810);
            this.Controls.Add(this.panelMirrors);
            this.Controls.Add(this.previewControl);
            this.Controls.Add(this.panelHotkeys);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelRemoteII);
            this.Controls.Add(this.labelRemoteIW);
            this.Controls.Add(this.labelRemoteBid);
            this.Controls.Add(this.labelRemoteChat);
            this.Controls.Add(this.labelComputerName);
            this.Controls.Add(this.ButtonBackgroundSource);
            this.Controls.Add(this.TextBoxHostMessage);
            this.Controls.Add(this.ButtonSendHostMessage);
            this.Controls.Add(this.TextBoxArtWidth);
            this.Controls.Add(this.TextBoxArtHeight);
            this.Controls.Add(this.ButtonSendArtSize);
            this.Controls.Add(this.panelItemEntry);
            this.Controls.Add(this.panelClockQR);
            this.Controls.Add(this.panelBugs);
            this.Controls.Add(this.panelTopBar);
            this.ForeColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.KeyPreview = true;
            this.Name = "MDIParent1";
            this.Text = "QUARILIX NDI";
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarHWMdi)).EndInit();
            this.panelTopBar.ResumeLayout(false);
            this.panelHotkeys.ResumeLayout(false);
            this.panelItemEntry.ResumeLayout(false);
            this.panelItemEntry.PerformLayout();
            this.panelClockQR.ResumeLayout(false);
            this.panelClockQR.PerformLayout();
            this.panelBugs.ResumeLayout(false);
            this.panelBugs.PerformLayout();
            this.panelMirrors.ResumeLayout(false);
            this.panelMirrors.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One labelled row of the item entry panel; rows are 27 px apart.
        /// </summary>
        private void AddEntryRow(TextBox box, string name, string caption, int row, int width)
        {
            Label label = new Label();
            label.Location = new System.Drawing.Point(0, row * 27 + 3);
            label.Size = new System.Drawing.Size(115, 18);
            label.Text = caption;
            box.Location = new System.Drawing.Point(120, row * 27);
            box.Name = name;
            box.Size = new System.Drawing.Size(width, 20);
            this.panelItemEntry.Controls.Add(label);
            this.panelItemEntry.Controls.Add(box);
        }

        private void AddRadio(RadioButton radio, string name, string caption, int x, int width)
        {
            radio.Location = new System.Drawing.Point(x, 2);
            radio.Name = name;
            radio.Size = new System.Drawing.Size(width, 20);
            radio.Text = caption;
        }

        /// <summary>
        /// One column of the bugs panel: the asset folder box, its list and its loop switch.
        /// </summary>
        private void AddAssetColumn(TextBox path, string pathName, ListView list, string listName, CheckBox loop, string loopName, string loopCaption, int column)
        {
            int x = column * 142;
            path.Location = new System.Drawing.Point(x, 0);
            path.Name = pathName;
            path.Size = new System.Drawing.Size(136, 20);
            path.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AssetPath_KeyDown);
            list.Location = new System.Drawing.Point(x, 24);
            list.Name = listName;
            list.Size = new System.Drawing.Size(136, 148);
            list.View = System.Windows.Forms.View.List;
            list.MultiSelect = false;
            list.HideSelection = false;
            list.SelectedIndexChanged += new System.EventHandler(this.AssetList_SelectedIndexChanged);
            loop.Location = new System.Drawing.Point(x, 176);
            loop.Name = loopName;
            loop.Size = new System.Drawing.Size(136, 20);
            loop.Text = loopCaption;
            loop.CheckedChanged += new System.EventHandler(this.LoopCheckBox_CheckedChanged);
            this.panelBugs.Controls.Add(path);
            this.panelBugs.Controls.Add(list);
            this.panelBugs.Controls.Add(loop);
        }

        private void AddAlignPair(Panel panel, string panelName, RadioButton left, string leftName, RadioButton center, string centerName, RadioButton right, string rightName)
        {
            panel.Name = panelName;
            left.Name = leftName;
            left.Checked = true;
            center.Name = centerName;
            panel.Controls.Add(left);
            panel.Controls.Add(center);
            if (right != null)
            {
                right.Name = rightName;
                panel.Controls.Add(right);
            }
        }

        #endregion
    }
}
