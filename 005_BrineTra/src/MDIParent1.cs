/*
 * Runs the main operator window: it holds the item, text and switch state that the renderer in
 * NDIBehavior reads, turns operator input into that state, and opens and closes the session. The
 * constructor builds the renderer and dialogs. OnShown then calls StartOutput once, which starts
 * the network services, pushes the entered item, applies the restored switches and starts the
 * render loop and the command server. Item entry, currency formatting, the F1–F12 and Ctrl+F1–F12
 * hotkeys and the countdown clock write to ndiBehaviorInstance and call MarkGraphicsDataDirty so
 * the next render pass redraws. Closing saves on request, stops the services and waits a bounded
 * time for the render loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace BrineTra
{
    /// <summary>
    /// The main operator window of QUARILIX NDI. SelectLayout.LaunchSession creates it with the
    /// session, applies the session to it, names it and hands it the loading window; every dialog
    /// and service of the program is reached through it.
    /// </summary>
    public partial class MDIParent1 : Form
    {
        /// <summary>The live-text sender "QUARILIX LIVE TEXT", driven by ArtistBumpForm.</summary>
        public static NDIArtistBump artistBump;

        /// <summary>
        /// The renderer that every hotkey, entry and format method writes to; it is created in the
        /// constructor before anything that reads it.
        /// </summary>
        public NDIBehavior ndiBehaviorInstance;
        public CrawlDialog crawlDialog;
        public ExchangeRateDialog exchangeRateDialog;
        public PreferencesControl preferencesControl;
        /// <summary>
        /// The item that is currently applied; ApplyItemFromEntry fills it from the entry boxes,
        /// and SyncQrConfiguration and GetAutomationStatus read its item number.
        /// </summary>
        public Island island = new Island();
        public IIValue IVal_Main = new IIValue();
        /// <summary>
        /// Set by the launcher button before Close; OnFormClosing clears it again when the operator
        /// cancels, so a cancelled close does not leave a restart pending.
        /// </summary>
        public bool RestartRequested;
        /// <summary>
        /// Holds "16:9", "4:3" or "9:16"; CheckBoxNDI_CheckedChanged compares it with "9:16" to
        /// decide whether the vertical output follows the live switch.
        /// </summary>
        public string CurrentPreviewFormatText = "16:9";

        // Admin values
        public string Text_LL1 = "";
        public string Text_LL2 = "";
        public bool SaveLayoutWithoutAsking;
        public bool PXModeTest;
        public double ScaleValue_DisplayWindow = Constants.defaultDisplayWindowScale;
        public string NetworkLogo_FullFilename_Site = "";

        // Values the render thread reads on every pass
        public volatile string Text_LL1_Active = "";
        public volatile string Text_LL2_Active = "";
        public volatile string LowerThirdCurrentText = "";
        public volatile bool IsSeparatePriceEmbeddedInRichText;
        public volatile bool HasInlineSpecialPrice;
        public volatile bool IsInlineSpecialEmbeddedInRichText;
        public volatile string InlineSpecialPriceHeader = "";
        public volatile string InlineSpecialPriceValue = "";
        public volatile bool F7LoopEnabled;
        public volatile bool CF7LoopEnabled;
        public volatile bool F8LoopEnabled;
        public volatile bool CF8LoopEnabled;

        // Host-web marquee (held, saved and mirrored)
        public bool HostWeb_Active;
        public string HostWeb_Text1;
        public string HostWeb_Text2;
        public string HostWeb_Text3;

        // Lower third
        public string LowerThirdDefault = "";
        /// <summary>
        /// Non-generic list; callers must cast the items they take from it.
        /// </summary>
        public ArrayList LowerThirdSelectionList = new ArrayList();

        // Bug assets
        public string CurrentUpperRightBugAssetPath = "";
        public string CurrentLowerRightBugAssetPath = "";
        public string CurrentLowerLeftBugAssetPath = "";
        public string CurrentLowerRightAltBugAssetPath = "";

        // Artist bump (live text) state kept with the session
        public List<string> ArtistBumpTopMessages = new List<string>();
        public List<string> ArtistBumpBottomMessages = new List<string>();
        public string ArtistBumpSelectedTopMessage;
        public string ArtistBumpSelectedBottomMessage;
        public string ArtistBumpTopFilePath;
        public string ArtistBumpBottomFilePath;
        public string ArtistBumpFontColor;
        public string ArtistBumpFontName;
        public int ArtistBumpPositionX;
        public int ArtistBumpPositionY;

        /// <summary>
        /// Filled elsewhere with one entry per description background image.
        /// </summary>
        public List<ScaledImageInfo> scaledImagesDescB = new List<ScaledImageInfo>();
        public Dictionary<string, ComboBox> sizingComboBoxes = new Dictionary<string, ComboBox>();

        /// <summary>One description background: the image scaled to the list tile width.</summary>
        public class ScaledImageInfo
        {
            public string Path { get; set; }
            public Image Image { get; set; }
            public int ScaledHeight { get; set; }
        }

        private readonly SessionData startupSessionData;
        private string sessionName;
        private Form loadingForm;
        private RemoteView remoteView;
        private RemoteEntryDialog remoteEntryDialog;
        /// <summary>
        /// This is the Windows Forms timer, so Tick runs on the UI thread and may touch controls
        /// directly; with a 1000 ms interval one tick takes one second off the countdown.
        /// </summary>
        private readonly Timer clockTimer = new Timer { Interval = 1000 };
        /// <summary>
        /// True only between StartClock and StopClock; ShowClock sends "1" or "0" from it and
        /// RadioButtonClock_CheckedChanged picks the clock logo only while it is set.
        /// </summary>
        private bool clockRunning;
        /// <summary>
        /// Starts true and is cleared only in StartOutput, so AutosaveSessionData does nothing
        /// during the constructor and the restore pass.
        /// </summary>
        private bool suppressAutosave = true;
        /// <summary>
        /// Guards StartOutput against a second run and holds back remote sends and currency
        /// re-applies until the network services exist.
        /// </summary>
        private bool outputStarted;
        /// <summary>
        /// Maps a hotkey button name to its on state; a name that is not in the map counts as off.
        /// </summary>
        private readonly Dictionary<string, bool> keyState = new Dictionary<string, bool>();

        public MDIParent1(SessionData sessionData)
        {
            startupSessionData = sessionData;
            InitializeComponent();
            QUARILIXTheme.ApplyCleanBroadcastButtons(this);
            // The finder is released in OnFormClosed.
            backgroundFinder = new NewTek.NDI.Finder(showLocalSources: true);

            // Everything ApplyDataToForm touches must exist when the constructor returns.
            ndiBehaviorInstance = new NDIBehavior(this);
            // The preview control is handed over before the font combo is filled, because
            // selecting a font there already calls into the renderer.
            ndiBehaviorInstance.PreviewControl = previewControl;
            artistBump = new NDIArtistBump(this);
            LoadConfiguration();
            PopulateFontComboBox();
            crawlDialog = new CrawlDialog(this);
            exchangeRateDialog = new ExchangeRateDialog(this);
            preferencesControl = new PreferencesControl(this);
            FillSizingComboBoxes();
            remoteView = new RemoteView(this);
            LoadButtonSettings();
            // Subscribing only wires the handler; the timer runs only after StartClock.
            clockTimer.Tick += ClockTimer_Tick;
        }

        #region Session and window

        public void SetSessionName(string s)
        {
            sessionName = s;
            // A null name shows an empty label, while the title then ends in "QUARILIX NDI - "
            // with nothing after it.
            LabelSessionName.Text = s ?? "";
            Text = "QUARILIX NDI - " + s;
            ndiBehaviorInstance.SessionName = s;
        }

        /// <summary>
        /// Takes over the loading window SelectLayout hands on; it is closed once this window is
        /// shown.
        /// </summary>
        public void PrepareStartupTransition(Form f)
        {
            loadingForm = f;
            // 90 percent here; OnShown reports 100 just before it closes the loading window.
            ReportLoading("Starting outputs", 90, "Starting preview, NDI outputs and network services");
        }

        private void ReportLoading(string message, int percent, string detail)
        {
            // The loading window may be gone or never handed over; every report is then skipped.
            if (loadingForm == null || loadingForm.IsDisposed)
                return;
            // Controls are looked up by name through all nesting levels; each one that is missing
            // or of another type is skipped on its own.
            if (loadingForm.Controls.Find("textBoxLoadingSteps", true).FirstOrDefault() is TextBox steps)
                steps.AppendText(Environment.NewLine + detail);
            if (loadingForm.Controls.Find("labelLoadingCurrent", true).FirstOrDefault() is Label current)
                current.Text = message;
            if (loadingForm.Controls.Find("progressLoading", true).FirstOrDefault() is QUARILIXProgressBar progress)
                progress.Value = percent;
            // Forces a repaint, because the UI thread stays busy and the window would not repaint
            // until it is free.
            loadingForm.Refresh();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs before the loading window closes, so "Ready" appears only after the outputs
            // have started.
            StartOutput();
            ReportLoading("Ready", 100, "Production workspace ready");
            if (loadingForm != null)
            {
                loadingForm.Close();
                loadingForm.Dispose();
                loadingForm = null;
            }
        }

        /// <summary>
        /// Runs once the window handle exists: the render thread posts to this window with
        /// BeginInvoke.
        /// </summary>
        private void StartOutput()
        {
            // OnShown can run again for the same form, but the outputs are started only once.
            if (outputStarted)
                return;
            outputStarted = true;
            // From here on, autosave writes the session file.
            suppressAutosave = false;
            // The UDP sender first: ApplyItemFromEntry sends the item to ItemView.
            StartNetworkServices();
            ApplyItemFromEntry();
            ApplyCheckedSwitches();
            // The main logo path box gives the first logo the loop draws.
            ndiBehaviorInstance.StartUnifiedLoop(MainLogoPath.Text);
            StartCommandServer();
            LogMessage("Session " + sessionName + " started");
        }

        public string GetSessionFilePath()
        {
            if (string.IsNullOrEmpty(sessionName))
                return null;
            // With the session "Studio", this gives Documents\Sessions\SavedSessions\Studio.tvg
            // (SpecialFolder.Personal is the Documents folder on Windows).
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions", sessionName + ".tvg");
        }

        /// <summary>
        /// Saves the running state to the session's .tvg. Nothing is saved before the window is
        /// shown, so the restore pass of LaunchSession does not write a half-restored session.
        /// </summary>
        public void AutosaveSessionData()
        {
            string path = GetSessionFilePath();
            // Returns when there is no session name or before StartOutput has run.
            if (path == null || suppressAutosave)
                return;
            var data = new SessionData();
            // A fresh SessionData is filled from the current controls and fields and overwrites
            // the whole file.
            data.CollectDataFromForm(this, data);
            data.SaveToFile(path);
        }

        /// <summary>
        /// Appends a line to the session log (Sessions/SavedSessions/logs/&lt;session&gt;) and shows it
        /// in the status line.
        /// </summary>
        public void LogMessage(string m)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + m;
            // The status label may only be touched on the UI thread; calls from other threads post
            // the update with BeginInvoke.
            if (InvokeRequired)
                BeginInvoke((Action)(() => labelStatus.Text = line));
            else
                labelStatus.Text = line;
            // Without a session name the line is shown but not written to a file.
            if (string.IsNullOrEmpty(sessionName))
                return;
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", "SavedSessions", "logs", sessionName);
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, sessionName + Constants.LogFileSuffix), line + Environment.NewLine);
            }
            catch
            {
            }
        }

        private void ButtonLauncher_Click(object sender, EventArgs e)
        {
            RestartRequested = true;
            // OnFormClosing runs next and may still cancel the close.
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call runs first so that handlers it raises can cancel; a close that is
            // already cancelled is left alone.
            base.OnFormClosing(e);
            if (e.Cancel || string.IsNullOrEmpty(sessionName))
                return;
            // Admin setting: save with no prompt.
            if (SaveLayoutWithoutAsking)
            {
                AutosaveSessionData();
                return;
            }
            DialogResult answer = QUARILIXMessageDialog.Show("Save the session before closing?", "QUARILIX NDI", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this);
            // Cancel keeps the window open and drops any pending restart; No closes without
            // saving.
            if (answer == DialogResult.Cancel)
            {
                e.Cancel = true;
                RestartRequested = false;
            }
            else if (answer == DialogResult.Yes)
            {
                AutosaveSessionData();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Services stop first, so no clock tick, command or network message reaches a renderer
            // that is shutting down.
            clockTimer.Stop();
            StopCommandServer();
            StopNetworkServices();
            backgroundFinder.Dispose();
            artistBump?.StopSendingFrames();
            // Waited for off the UI thread: the loop's continuation must not need this thread.
            Task.Run(() => ndiBehaviorInstance.StopUnifiedLoopAsync()).Wait(6000);
            // Rendering resources are freed only after the wait, so a loop that has finished no
            // longer uses them.
            ndiBehaviorInstance.CleanupRenderingResources();
            crawlDialog?.Dispose();
            exchangeRateDialog?.Dispose();
            preferencesControl?.Dispose();
            remoteEntryDialog?.Dispose();
            base.OnFormClosed(e);
        }

        #endregion

        #region Dialogs

        private void ButtonPreferences_Click(object sender, EventArgs e)
        {
            // A modeless form is disposed when it is closed, so a closed Preferences window is
            // created anew.
            if (preferencesControl == null || preferencesControl.IsDisposed)
                preferencesControl = new PreferencesControl(this);
            // It reloads its values from this window each time it opens.
            preferencesControl.InitializeFromMain(this);
            preferencesControl.Show(this);
            preferencesControl.BringToFront();
        }

        private void ButtonCrawl_Click(object sender, EventArgs e)
        {
            // The same crawl dialog instance is shown again each time.
            crawlDialog.Show(this);
            crawlDialog.BringToFront();
        }

        private void ButtonArtistBump_Click(object sender, EventArgs e)
        {
            // Each click opens another live-text window.
            new ArtistBumpForm(this).Show(this);
        }

        private void ButtonHotkeyNames_Click(object sender, EventArgs e)
        {
            // Modal; the using block disposes the dialog once it closes.
            using (var manager = new ButtonManager(this))
                manager.ShowDialog(this);
        }

        private void ButtonAdmin_Click(object sender, EventArgs e)
        {
            using (var admin = new Admin(this))
                admin.ShowDialog(this);
        }

        private void ButtonRemoteEntry_Click(object sender, EventArgs e)
        {
            // The handlers are attached only when the dialog is created, so showing it again does
            // not add duplicate handlers.
            if (remoteEntryDialog == null || remoteEntryDialog.IsDisposed)
            {
                remoteEntryDialog = new RemoteEntryDialog(this);
                remoteEntryDialog.ButtonRESendToMain.Click += ButtonRESendToMain_Click;
                remoteEntryDialog.ButtonREStart.Click += (s, a) => remoteEntryDialog.REProcessHB();
                remoteEntryDialog.ButtonREClear.Click += (s, a) => remoteEntryDialog.SetItemData("", "", "", "", "");
            }
            remoteEntryDialog.Show(this);
        }

        /// <summary>
        /// Takes the remote-entered item to the main entry; list and price only when their "send"
        /// boxes are checked.
        /// </summary>
        private void ButtonRESendToMain_Click(object sender, EventArgs e)
        {
            TextBoxItemNumber.Text = remoteEntryDialog.TextBoxREItemNumber.Text;
            TextBoxDescription.Text = remoteEntryDialog.TextBoxREDescription.Text;
            // Without its checkbox, the list price in the main entry is left as it was.
            if (remoteEntryDialog.CheckBoxRESendList.Checked)
                TextBoxListPrice.Text = remoteEntryDialog.TextBoxREList.Text;
            if (remoteEntryDialog.CheckBoxRESendPrice.Checked)
                TextBoxPrice.Text = remoteEntryDialog.TextBoxREPrice.Text;
            // The taken item goes on air and to the remote view at once.
            ApplyItemFromEntry();
        }

        #endregion

        #region Item entry

        private void TextBoxItemNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Stops the Enter key from also reaching the text box.
                e.SuppressKeyPress = true;
                // The lookup fills the entry boxes before they are applied.
                LookupItem(TextBoxItemNumber.Text);
                ApplyItemFromEntry();
            }
        }

        private void ButtonLookup_Click(object sender, EventArgs e)
        {
            LookupItem(TextBoxItemNumber.Text);
            ApplyItemFromEntry();
        }

        private void ButtonTakeItem_Click(object sender, EventArgs e)
        {
            ApplyItemFromEntry();
        }

        /// <summary>
        /// Copies the entry boxes into IVal_Main and the renderer's own texts; the renderer picks
        /// them up on its next pass, ItemView gets the item.
        /// </summary>
        public void ApplyItemFromEntry()
        {
            // The SKU comes only from a lookup: an item entered by hand has none.
            if (TextBoxItemNumber.Text != lookupItemNumber)
                IVal_Main.VSKU = "";
            IVal_Main.Item = TextBoxItemNumber.Text;
            IVal_Main.Description = TextBoxDescription.Text;
            IVal_Main.Header = TextBoxPriceHeader.Text;
            // Only the main price carries the currency conversions.
            IVal_Main.Price = FormatPrice(TextBoxPrice.Text, true);
            IVal_Main.ListPrice = FormatPrice(TextBoxListPrice.Text, false);
            IVal_Main.SpecialHeader = TextBoxSpecialHeader.Text;
            IVal_Main.SpecialPrice = FormatPrice(TextBoxSpecialPrice.Text, false);
            // Any non-blank text counts, including text that is not a number and so is shown as
            // typed.
            IVal_Main.SpecialPriceActive = !string.IsNullOrWhiteSpace(TextBoxSpecialPrice.Text);
            IVal_Main.Increments1 = TextBoxIncrement1.Text;
            IVal_Main.Increments2 = TextBoxIncrement2.Text;
            // Copied into the volatile fields that the render thread reads for the inline special
            // price.
            InlineSpecialPriceHeader = IVal_Main.SpecialHeader;
            InlineSpecialPriceValue = IVal_Main.SpecialPrice;

            // These go straight to the renderer and not through IVal_Main.
            ndiBehaviorInstance.GetTopItem = TextBoxTopItem.Text;
            ndiBehaviorInstance.GetBottomMessage = TextBoxBottomMessage.Text;
            ndiBehaviorInstance.GetAIH = TextBoxAddItemHeader.Text;
            ndiBehaviorInstance.GetAI = FormatPrice(TextBoxAddItem.Text, false);
            ndiBehaviorInstance.GetTopCrawl = TextBoxTopCrawl.Text;
            // This runs after Item is set, so a dynamic QR address uses the new item number.
            SyncQrConfiguration();
            UpdateItemInfoDisplay();
        }

        public void UpdateItemInfoDisplay()
        {
            // The renderer redraws on its next pass.
            ndiBehaviorInstance.MarkGraphicsDataDirty();
            // Before StartOutput the UDP sender does not exist yet, so nothing is sent.
            if (outputStarted)
                remoteView.SendItemInfoToRemote();
        }

        private void TextBoxL3_TextChanged(object sender, EventArgs e)
        {
            // The volatile field is read by the render thread.
            LowerThirdCurrentText = textBoxL3.Text;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        private void ComboBoxFonts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxFonts.SelectedItem == null)
                return;
            try
            {
                // The font is static on NDIBehavior, so every renderer instance shares it.
                NDIBehavior.fontFamily = new FontFamily(ComboBoxFonts.SelectedItem.ToString());
                ndiBehaviorInstance.RefreshCrawlAppearance();
                ndiBehaviorInstance.MarkGraphicsDataDirty();
            }
            catch (ArgumentException)
            {
            }
        }

        private void PopulateFontComboBox()
        {
            // Each installed family name in the list.
            foreach (FontFamily family in FontFamily.Families)
                ComboBoxFonts.Items.Add(family.Name);
            // Selects the renderer's current font if it is listed; setting SelectedIndex raises
            // the selection handler, which needs ndiBehaviorInstance to exist already.
            int arial = ComboBoxFonts.FindStringExact(NDIBehavior.fontFamily.Name);
            if (arial >= 0)
                ComboBoxFonts.SelectedIndex = arial;
        }

        #endregion

        #region Currency

        private string currencySymbol = "$";
        private bool currencyCents = true;
        private bool useCurrencyConv;
        private bool showConv1;
        private bool showConv2;

        /// <summary>
        /// Takes "USD, cents" style entries or raw text: the code before the comma picks the
        /// symbol, "no cents" drops the decimals.
        /// </summary>
        public void SetPriceCurrencyFormat(string s)
        {
            // Split always returns at least one element, so [0] exists even for empty input.
            string text = s ?? "";
            string code = text.Split(',')[0].Trim().ToUpperInvariant();
            // "GBP, no cents" gives "£" with no decimals; "EUR" gives the symbol "EUR"; an empty
            // code keeps the previous symbol.
            switch (code)
            {
                case "USD": currencySymbol = "$"; break;
                case "GBP": currencySymbol = "£"; break;
                case "AUD": currencySymbol = "A$"; break;
                case "CAD": currencySymbol = "C$"; break;
                default: if (code.Length > 0) currencySymbol = code; break;
            }
            // Cents are shown unless the text contains "no cents" in any letter case.
            currencyCents = text.IndexOf("no cents", StringComparison.OrdinalIgnoreCase) < 0;
            // Before the outputs start, the new format is only stored; StartOutput applies it with
            // the first item.
            if (outputStarted)
                ApplyItemFromEntry();
        }

        public void CheckBoxConversion_CheckedChanged(object sender, EventArgs e)
        {
            useCurrencyConv = (sender as CheckBox)?.Checked ?? false;
            if (outputStarted)
                ApplyItemFromEntry();
        }

        public void CheckBoxShowConv1_CheckedChanged(object sender, EventArgs e)
        {
            showConv1 = (sender as CheckBox)?.Checked ?? false;
            if (outputStarted)
                ApplyItemFromEntry();
        }

        public void CheckBoxShowConv2_CheckedChanged(object sender, EventArgs e)
        {
            showConv2 = (sender as CheckBox)?.Checked ?? false;
            if (outputStarted)
                ApplyItemFromEntry();
        }

        /// <summary>
        /// A number gets the currency symbol and cents rule; the main price also gets the enabled
        /// conversions at the exchange dialog's final rates (live rate less the offset). Other
        /// text is shown as typed.
        /// </summary>
        private string FormatPrice(string raw, bool withConversions)
        {
            string trimmed = (raw ?? "").Trim().TrimStart('$', '£').Replace(",", "");
            // "$1,234.5" becomes "1234.5" after the trim and comma removal; text that still does
            // not parse, such as "Call", is returned unchanged.
            if (!decimal.TryParse(trimmed, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value))
                return raw ?? "";
            // With "$" and cents this gives "$1,234.50"; without cents it gives "$1,235", since N0
            // rounds.
            string text = currencySymbol + value.ToString(currencyCents ? "N2" : "N0", CultureInfo.InvariantCulture);
            // Each of the two conversions is added only when the conversion box and its own show
            // box are on.
            if (withConversions && useCurrencyConv && exchangeRateDialog != null)
            {
                if (showConv1)
                    text += Converted(value, FinalRate(exchangeRateDialog.textBoxOffset, exchangeRateDialog.textBoxEXRate), exchangeRateDialog.comboBoxConversionList.Text);
                if (showConv2)
                    text += Converted(value, FinalRate(exchangeRateDialog.textBoxOffset1, exchangeRateDialog.textBoxEXRate1), exchangeRateDialog.comboBoxConversionList1.Text);
            }
            return text;
        }

        private static string FinalRate(TextBox offsetRate, TextBox liveRate)
        {
            // A non-blank value in the first box wins; otherwise the second box is used.
            return string.IsNullOrWhiteSpace(offsetRate.Text) ? liveRate.Text : offsetRate.Text;
        }

        private string Converted(decimal value, string rateText, string currency)
        {
            // A rate that cannot be parsed, or is zero or negative, adds nothing.
            if (!decimal.TryParse(rateText, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal rate) || rate <= 0)
                return "";
            // Value 1234.5 at rate 0.8 with the list showing "CAD" appends " / 987.60 CAD".
            return " / " + (value * rate).ToString(currencyCents ? "N2" : "N0", CultureInfo.InvariantCulture) + " " + currency;
        }

        #endregion

        #region Hotkeys and element switches

        private void LoadButtonSettings()
        {
            // The file is looked for next to the executable.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "button_settings.json");
            if (!File.Exists(path))
                return;
            try
            {
                // Invalid JSON is ignored and the button texts stay as they are.
                UpdateButtonNames(JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)));
            }
            catch (JsonException)
            {
            }
        }

        /// <summary>ButtonManager keys are F&lt;n&gt; and CF&lt;n&gt;; the buttons are Buttonf&lt;n&gt; and ButtonCF&lt;n&gt;.</summary>
        public void UpdateButtonNames(Dictionary<string, string> s)
        {
            if (s == null)
                return;
            foreach (var pair in s)
            {
                // "CF3" gives ButtonCF3 and "F7" gives Buttonf7; every key that does not start
                // with "CF" loses its first character.
                string name = pair.Key.StartsWith("CF") ? "ButtonCF" + pair.Key.Substring(2) : "Buttonf" + pair.Key.Substring(1);
                SetHotkeyButtonText(name, pair.Value);
            }
        }

        private Button FindHotkeyButton(string name)
        {
            // Only direct children of the hotkey panel are searched.
            return panelHotkeys.Controls.Find(name, false).FirstOrDefault() as Button;
        }

        public void SetHotkeyButtonText(string n, string t)
        {
            Button button = FindHotkeyButton(n);
            // Blank text is ignored, so a button never ends up without a caption.
            if (button != null && !string.IsNullOrWhiteSpace(t))
                button.Text = t;
        }

        public string GetHotkeyButtonText(string n)
        {
            return FindHotkeyButton(n)?.Text ?? "";
        }

        public void ResetHotkeyButtonTextsToDefaults()
        {
            // Twelve plain and twelve Ctrl buttons.
            for (int i = 1; i <= 12; i++)
            {
                SetHotkeyButtonText("Buttonf" + i, "F" + i);
                SetHotkeyButtonText("ButtonCF" + i, "CTRL F" + i);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            // F1–F12 with or without Ctrl, but never with Alt or Shift; Ctrl+F3 gives key F3, n =
            // 3 and the button ButtonCF3.
            if (key >= Keys.F1 && key <= Keys.F12 && (keyData & (Keys.Alt | Keys.Shift)) == 0)
            {
                int n = key - Keys.F1 + 1;
                FindHotkeyButton(((keyData & Keys.Control) != 0 ? "ButtonCF" : "Buttonf") + n)?.PerformClick();
                // The key counts as handled even when no button matches, so F-keys never reach the
                // focused control.
                return true;
            }
            // Only a plain Escape; with a modifier it goes to the base handler.
            if (keyData == Keys.Escape)
            {
                ButtonESC.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void HotkeyButton_Click(object sender, EventArgs e)
        {
            if (sender is Button button)
                ToggleKey(button.Name);
        }

        public bool IsKeyOn(string buttonName)
        {
            return keyState.TryGetValue(buttonName, out bool on) && on;
        }

        /// <summary>
        /// Flips the element behind a hotkey button and shows its state on the button (red while
        /// on).
        /// </summary>
        public void ToggleKey(string buttonName)
        {
            // Reads the current state from keyState, so the first press of any button turns it on.
            SetKey(buttonName, !IsKeyOn(buttonName));
        }

        private void SetKey(string buttonName, bool on)
        {
            NDIBehavior ndi = ndiBehaviorInstance;
            // Most renderer toggles take 1 for on and 0 for off.
            int state = on ? 1 : 0;
            switch (buttonName)
            {
                case "Buttonf1": ndi.ToggleItemDetails(state); break;
                case "Buttonf2": ndi.ToggleItemDetailsAlt(state); break;
                case "Buttonf3": ndi.ToggleIncrement1Details(state); break;
                case "Buttonf4": ndi.ToggleIncrement2Details(state); break;
                case "Buttonf5":
                    ndi.GetTopCrawl = TextBoxTopCrawl.Text;
                    // keyState still holds the old state here, so this toggle-style call runs only
                    // when the state really changes; the F6 case below relies on the same order.
                    if (on != IsKeyOn(buttonName)) ndi.ToggleTopCrawlDetails();
                    if (on) ndi.StartTopCrawlSlideIn(true); else ndi.StopTopCrawlSlideIn(false);
                    break;
                case "Buttonf6":
                    // The message selected in the crawl dialog, or the top-crawl box when nothing
                    // is selected there.
                    ndi.CurrentFCMessage = crawlDialog?.listBoxMessages.SelectedItem?.ToString() ?? TextBoxTopCrawl.Text;
                    if (on != IsKeyOn(buttonName)) ndi.ToggleTopCrawlFCDetails();
                    if (on) ndi.StartTopCrawlSlideIn(true); else ndi.StopTopCrawlSlideIn(true);
                    break;
                case "Buttonf7":
                    ndi.UpperBugPath = CurrentUpperRightBugAssetPath;
                    ndi.ToggleUB(state);
                    break;
                case "Buttonf8":
                    ndi.LowerRightBugPath = CurrentLowerRightBugAssetPath;
                    ndi.ToggleLB(state);
                    break;
                case "Buttonf9":
                    ndi.ToggleProgramDetails(state);
                    MC_Main_Show = on;
                    if (outputStarted) remoteView.SendItemInfoToRemote();
                    break;
                case "Buttonf10":
                    ndi.GetAIH = TextBoxAddItemHeader.Text;
                    ndi.GetAI = FormatPrice(TextBoxAddItem.Text, false);
                    ndi.ToggleSPDetails(state);
                    break;
                case "Buttonf11":
                    ndi.GetBottomMessage = TextBoxBottomMessage.Text;
                    // On, the element is enabled before it slides in; off, it slides out before it
                    // is disabled.
                    if (on) { ndi.ToggleBMDetails(1); ndi.StartBottomMessageSlideIn(true); }
                    else { ndi.StopBottomMessageSlideOut(true); ndi.ToggleBMDetails(0); }
                    break;
                case "Buttonf12":
                    ndi.GetTopItem = TextBoxTopItem.Text;
                    if (on) { ndi.ToggleTopItem(1); ndi.StartTopItemSlideIn(true); }
                    else { ndi.StopTopItemSlideOut(true); ndi.ToggleTopItem(0); }
                    break;
                case "ButtonCF1":
                    // StartClock and StopClock run the countdown; StopClock also resets this key's
                    // state and colour.
                    if (on) StartClock(); else StopClock();
                    break;
                case "ButtonCF2": ndi.ToggleClockDetails(state); break;
                // Setting the checkbox raises CheckBoxQR_CheckedChanged, which writes the same
                // state again.
                case "ButtonCF3": ndi.IsQRCodeChecked = on; CheckBoxQR.Checked = on; break;
                case "ButtonCF4": ndi.ShowDiscountBanner = on; break;
                case "ButtonCF5":
                    // Off empties the crawl list and hands the empty list to the renderer.
                    if (on) ButtonCrawlStart_Click(this, EventArgs.Empty);
                    else { crawlDialog.ListBoxCrawl.Items.Clear(); UpdateNDICrawlLogic(); }
                    break;
                case "ButtonCF6": HasInlineSpecialPrice = on; break;
                case "ButtonCF7":
                    ndi.BugStaticPath = CurrentLowerLeftBugAssetPath;
                    ndi.showSA = on;
                    break;
                case "ButtonCF8":
                    ndi.BugAnimPath = CurrentLowerRightAltBugAssetPath;
                    // The animated bug restarts from its first frame each time it is switched on.
                    if (on) { ndi.ResetAnimationCompletion(); ndi.LoadAndInitializeBugImages(); }
                    ndi.showBA = on;
                    break;
                case "ButtonCF9": ndi.SingleL3Combined = on; break;
                case "ButtonCF10":
                    // Uses either the build list or the selected paths, at the set interval in ms.
                    if (on) ndi.SetSingleL3RotationOverride(l3RotationUseBuildList ? l3RotationBuildPaths : l3RotationSelectedPaths, l3RotationIntervalMs);
                    else ndi.ClearSingleL3RotationOverride();
                    break;
                case "ButtonCF11": CheckBoxHWMdi.Checked = on; HostWeb_Active = on; break;
                case "ButtonCF12": previewControl.ToggleBackgroundVisibility(on); break;
                // An unknown name returns here before keyState is written, so it never counts as
                // on.
                default: return;
            }
            keyState[buttonName] = on;
            ndi.MarkGraphicsDataDirty();
            Button button = FindHotkeyButton(buttonName);
            if (button != null)
                button.BackColor = on ? QUARILIXTheme.LiveRed : QUARILIXTheme.ButtonBase;
        }

        /// <summary>
        /// ESC takes every element off air and stops the clock; the entered data stay.
        /// </summary>
        private void ButtonESC_Click(object sender, EventArgs e)
        {
            // The names are copied first so the loop does not walk keyState while SetKey writes
            // it; only keys that are on are switched off.
            foreach (string name in keyState.Where(k => k.Value).Select(k => k.Key).ToList())
                SetKey(name, false);
        }

        /// <summary>Applies the switches a restored session left checked.</summary>
        private void ApplyCheckedSwitches()
        {
            ndiBehaviorInstance.IsQRCodeChecked = CheckBoxQR.Checked;
            F7LoopEnabled = CheckBoxF7Loop.Checked;
            CF7LoopEnabled = CheckBoxCF7Loop.Checked;
            F8LoopEnabled = CheckBoxF8Loop.Checked;
            CF8LoopEnabled = CheckBoxCF8Loop.Checked;
            // The vertical output is not set here; ApplyVerticalFormatState sets it from the same
            // box.
            ndiBehaviorInstance.Output16x9Enabled = ndiBehaviorInstance.Output4x3Enabled = checkBoxNDI.Checked;
        }

        /// <summary>
        /// The live switch: the program senders stop being advertised while it is off; the
        /// preview keeps running.
        /// </summary>
        private void CheckBoxNDI_CheckedChanged(object sender, EventArgs e)
        {
            ndiBehaviorInstance.Output16x9Enabled = checkBoxNDI.Checked;
            ndiBehaviorInstance.Output4x3Enabled = checkBoxNDI.Checked;
            // The vertical output follows the live switch only while the preview is 9:16.
            if (CurrentPreviewFormatText == "9:16")
                ndiBehaviorInstance.OutputVertical9x16Enabled = checkBoxNDI.Checked;
            LogMessage(checkBoxNDI.Checked ? "NDI live on" : "NDI live off");
        }

        private void CheckBoxFormat_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFormatState(checkBoxFormat.Checked);
        }

        public void ApplyFormatState(bool is43)
        {
            CurrentPreviewFormatText = is43 ? "4:3" : "16:9";
            ndiBehaviorInstance.PreviewUseSafeArea = is43;
            ndiBehaviorInstance.PreviewVertical9x16 = false;
            // Setting the box raises CheckBoxFormat_CheckedChanged, which calls this method again;
            // the check stops that second call from setting it once more.
            if (checkBoxFormat.Checked != is43)
                checkBoxFormat.Checked = is43;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>Applies a format by its text: "9:16" vertical, "4:3" safe area, anything else 16:9.</summary>
        public void ApplyFormatText(string format)
        {
            // For example "9:16" goes vertical, "4:3" uses the safe area, and "1:1" or an empty
            // string gives 16:9.
            if (format == "9:16")
                ApplyVerticalFormatState();
            else
                ApplyFormatState(format == "4:3");
        }

        public void ApplyVerticalFormatState()
        {
            CurrentPreviewFormatText = "9:16";
            ndiBehaviorInstance.PreviewUseSafeArea = false;
            ndiBehaviorInstance.PreviewVertical9x16 = true;
            ndiBehaviorInstance.OutputVertical9x16Enabled = checkBoxNDI.Checked;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        private void CheckBoxQR_CheckedChanged(object sender, EventArgs e)
        {
            ndiBehaviorInstance.IsQRCodeChecked = CheckBoxQR.Checked;
            // Keeps the Ctrl+F3 state in step when the box is clicked directly, so ESC and IsKeyOn
            // see it.
            keyState["ButtonCF3"] = CheckBoxQR.Checked;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        private void RadioButtonQR_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender is RadioButton radio) || !radio.Checked)
                return;
            // The part of the radio name after "RadioButtonQR" must be the name of a
            // QRCodeLocation member; Enum.Parse throws for any other name.
            ndiBehaviorInstance.QRLocation = (QRCodeLocation)Enum.Parse(typeof(QRCodeLocation), radio.Name.Substring("RadioButtonQR".Length));
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        public void SyncQRLocationMenuItems(QRCodeLocation q)
        {
            // The reverse of the handler above: it builds the radio name from the enum name, and
            // checking it raises that handler.
            if (panelQRLocation.Controls.Find("RadioButtonQR" + q, false).FirstOrDefault() is RadioButton radio)
                radio.Checked = true;
        }

        /// <summary>
        /// The renderer draws only QRUrlStatic: the static address, or else the dynamic prefix
        /// followed by the current item number.
        /// </summary>
        public void SyncQrConfiguration()
        {
            string staticUrl = TextBoxQRStaticMdi.Text.Trim();
            string dynamicPrefix = TextBoxQRDynamicMdi.Text.Trim();
            // The static address wins; with a prefix "P/" and item "1234" the address is "P/1234";
            // when both boxes are blank the previous address stays.
            if (staticUrl.Length > 0)
                ndiBehaviorInstance.QRUrlStatic = staticUrl;
            else if (dynamicPrefix.Length > 0)
                ndiBehaviorInstance.QRUrlStatic = dynamicPrefix + (IVal_Main.Item ?? "");
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        #endregion

        #region Clock

        private void ButtonClockStart_Click(object sender, EventArgs e)
        {
            // Going through SetKey keeps the Ctrl+F1 state and button colour in step with the
            // clock.
            SetKey("ButtonCF1", true);
        }

        private void ButtonClockStop_Click(object sender, EventArgs e)
        {
            SetKey("ButtonCF1", false);
        }

        /// <summary>Starts the countdown from the minutes box (a positive ClockTick shows it).</summary>
        private void StartClock()
        {
            // "2.5" gives 150 seconds; text that is not a number, or zero or less, falls back to 5
            // minutes, 300 seconds.
            if (!double.TryParse(TextBoxClockMinutes.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out double minutes) || minutes <= 0)
                minutes = 5;
            ndiBehaviorInstance.ClockTick = (int)Math.Round(minutes * 60);
            ndiBehaviorInstance.ToggleClockDetails(1);
            // The clock logo is set up only when the clock is shown in the logo position.
            if (ndiBehaviorInstance.CurrentClockLocation == ClockLocation.Logo)
                ndiBehaviorInstance.InitializeClockLogo();
            clockRunning = true;
            clockTimer.Start();
            ShowClock();
        }

        /// <summary>
        /// Stops the countdown at 0; the renderer then goes back to the main logo. The final time
        /// goes to ItemView.
        /// </summary>
        public void StopClock()
        {
            clockTimer.Stop();
            clockRunning = false;
            ndiBehaviorInstance.ClockTick = 0;
            ShowClock();
            // Also reached when the timer runs out, so the Ctrl+F1 button goes back to off without
            // a key press.
            keyState["ButtonCF1"] = false;
            Button button = FindHotkeyButton("ButtonCF1");
            if (button != null)
                button.BackColor = QUARILIXTheme.ButtonBase;
        }

        private void ClockTimer_Tick(object sender, EventArgs e)
        {
            // Counts down by one second per tick and never below zero.
            if (ndiBehaviorInstance.ClockTick > 0)
                ndiBehaviorInstance.ClockTick--;
            ShowClock();
            // The countdown stops itself once it reaches zero.
            if (ndiBehaviorInstance.ClockTick <= 0)
                StopClock();
        }

        private void ShowClock()
        {
            int t = Math.Max(0, ndiBehaviorInstance.ClockTick);
            // 125 seconds shows "2:05"; a negative tick count shows "0:00".
            string time = (t / 60) + ":" + (t % 60).ToString("00");
            labelClockTime.Text = time;
            // Flags the renderer to redraw the clock on its next pass.
            ndiBehaviorInstance.isNewDataAvailable = true;
            if (outputStarted)
            {
                remoteView.SendTimeToRemote(clockRunning ? "1" : "0", time);
                remoteView.SendClock1ToRemote(time, time);
            }
        }

        private void RadioButtonClock_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender is RadioButton radio) || !radio.Checked)
                return;
            // Each radio button that is not TopStack or ItemNumber counts as Logo.
            ClockLocation location = radio == RadioButtonClockTopStack ? ClockLocation.TopStack
                : radio == RadioButtonClockItemNumber ? ClockLocation.ItemNumber : ClockLocation.Logo;
            // Re-selecting the same location would reset the logo, so it returns early.
            if (ndiBehaviorInstance.CurrentClockLocation == location)
                return;
            ndiBehaviorInstance.CurrentClockLocation = location;
            // The clock logo only while the countdown runs at the logo position; in every other
            // case the main logo is restored.
            if (clockRunning && location == ClockLocation.Logo)
                ndiBehaviorInstance.InitializeClockLogo();
            else
                ndiBehaviorInstance.InitializeMainLogo();
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        public void SyncClockRadioButtons(ClockLocation c)
        {
            RadioButton radio = c == ClockLocation.TopStack ? RadioButtonClockTopStack
                : c == ClockLocation.ItemNumber ? RadioButtonClockItemNumber : RadioButtonClockLogo;
            // Checking the button raises RadioButtonClock_CheckedChanged, which applies the
            // location to the renderer.
            radio.Checked = true;
        }

        #endregion

        /// <summary>
        /// A status line for the command server: LIVE or IDLE, the item number and the session.
        /// </summary>
        public string GetAutomationStatus()
        {
            // For example "LIVE|1234|Studio"; a missing item number or session name gives an empty
            // field.
            return (checkBoxNDI.Checked ? "LIVE" : "IDLE") + "|" + (IVal_Main.Item ?? "") + "|" + (sessionName ?? "");
        }
    }
}

namespace BrineTra_NDI
{
    /// <summary>
    /// NDIBehavior.Bugs.cs imports this name (using static BrineTra_NDI.MDIParent1); nothing is used
    /// through it.
    /// </summary>
    public static class MDIParent1
    {
    }
}
