/*
 * Captures the state of the main window and of its crawl, exchange-rate and preferences children
 * into a snapshot object, and pushes such a snapshot back onto the controls and the rendering
 * objects. Collection walks the control tree and files each value, by control type, into
 * dictionaries keyed by control name. It then copies dedicated fields straight from the main
 * window and its rendering instance. Restoration looks each saved name up again across the main
 * window and those children, then applies the dedicated fields, which usually take precedence over
 * the matching dictionary entries. Snapshots go to and from disk as indented JSON through
 * Newtonsoft.Json, so every public settable property here is part of the file format.
 */
using NDILib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using BrineTra;
using Color = System.Drawing.Color;
using Timer = System.Windows.Forms.Timer;

namespace BrineTra
{
    /// <summary>
    /// Serialised snapshot of one session. Besides control values keyed by name, it holds dedicated
    /// fields read from the main window and its rendering instance. CollectDataFromForm fills it,
    /// SaveToFile and LoadFromFile move it to and from JSON, and ApplyDataToForm writes it back.
    /// </summary>
    public class SessionData
    {
        public string[] ListViewSBImagePaths { get; set; }
        public string[] ListViewBAAPaths { get; set; }
        /// <summary>
        /// Holds the integer value of the rendering instance's CurrentClockLocation enum.
        /// ApplyDataToForm casts it back to ClockLocation.
        /// </summary>
        public int ClockLocation { get; set; }

        // Artist Bump data properties
        public string ArtistBumpSelectedTopMessage { get; set; }
        /// <summary>
        /// The selected messages and file paths are copied as they are in both directions, so null
        /// stays null through a save and load.
        /// </summary>
        public string ArtistBumpSelectedBottomMessage { get; set; }
        public string ArtistBumpTopFilePath { get; set; }
        public string ArtistBumpBottomFilePath { get; set; }
        /// <summary>
        /// Collection replaces these lists with copies of the main window's lists. If both are
        /// empty on restore, the ListBoxLiveText and ListBoxLiveText2 list-box entries are used
        /// instead.
        /// </summary>
        public List<string> ArtistBumpTopMessages { get; set; } = new List<string>();
        public List<string> ArtistBumpBottomMessages { get; set; } = new List<string>();

        // Text styling properties for Artist Bump
        public string ArtistBumpFontColor { get; set; }
        public string ArtistBumpFontName { get; set; }
        /// <summary>
        /// Nullable, so a missing value on restore keeps the window's current position rather than
        /// forcing zero.
        /// </summary>
        public int? ArtistBumpPositionX { get; set; }
        public int? ArtistBumpPositionY { get; set; }

        // L3 rotation build list state
        public bool SessionL3RotationUsingBuildList { get; set; } = false;
        public bool SessionL3RotationActive { get; set; }

        // L3 rotation state
        public string SessionL3RotationRootFolderPath { get; set; } = "";
        /// <summary>
        /// Folder and path lists for the lower-third rotation are read from the main window's
        /// getters and handed back together to RestoreL3RotationSession.
        /// </summary>
        public string SessionL3RotationFolderPath { get; set; } = "";
        public List<string> SessionL3RotationSelectedPaths { get; set; } = new List<string>();
        public List<string> SessionL3RotationBuildPaths { get; set; } = new List<string>();
        /// <summary>
        /// Milliseconds between rotation steps. The default 5000 means five seconds when a file
        /// lacks the field.
        /// </summary>
        public int SessionL3RotationIntervalMs { get; set; } = 5000;
        /// <summary>
        /// Text name of the rendering instance's SingleL3RotationTransitionMode enum. It is "Fade"
        /// when no rendering instance existed at collection time.
        /// </summary>
        public string SessionL3RotationTransitionMode { get; set; } = "Fade";

        /// <summary>
        /// Newtonsoft.Json's ShouldSerialize naming convention keeps SessionLowerThirdDefault out
        /// of written files. After a load it therefore holds only its "" initialiser, and restore
        /// uses it just as the last fallback for the current lower-third text.
        /// </summary>
        public bool ShouldSerializeSessionLowerThirdDefault() => false;

        public bool SessionHostWebActive { get; set; } = false;

        // Session state
        public string SessionFormat { get; set; } = "16:9";
        public string SessionLowerThirdDefault { get; set; } = "";
        /// <summary>
        /// Restore prefers this value and falls back to the saved textBoxL3 entry, then to
        /// SessionLowerThirdDefault.
        /// </summary>
        public string SessionLowerThirdCurrent { get; set; } = "";
        /// <summary>
        /// Holds lower-third messages with blanks and duplicates removed. Restore leaves the list
        /// box and selection list alone when this is empty.
        /// </summary>
        public List<string> SessionLowerThirdMessages { get; set; } = new List<string>();
        /// <summary>
        /// Generic name-keyed store for every control type the walk recognises. The dedicated
        /// fields in this class override or supplement its entries.
        /// </summary>
        public UIControlData UIControlValues { get; set; } = new UIControlData();
        public string SessionPhoneNumber { get; set; } = "";
        public string SessionHostWebText1 { get; set; } = "";
        public string SessionHostWebText2 { get; set; } = "";
        public string SessionHostWebText3 { get; set; } = "";
        /// <summary>
        /// Host-web scroll speed. It is 10 when the window has no track bar, and it is clamped to
        /// the track bar's range on restore.
        /// </summary>
        public int SessionHostWebSpeed { get; set; } = 10;
        /// <summary>
        /// Asset paths are written back to the window's Current*BugAssetPath properties, and only
        /// when non-blank.
        /// </summary>
        public string SessionUpperRightBugAssetPath { get; set; } = "";
        public string SessionLowerRightBugAssetPath { get; set; } = "";
        public string SessionLowerLeftBugAssetPath { get; set; } = "";
        public string SessionLowerRightAltBugAssetPath { get; set; } = "";
        public string SessionUpperRightBugFolderPath { get; set; } = "";
        public string SessionLowerRightBugFolderPath { get; set; } = "";
        public string SessionLowerLeftBugFolderPath { get; set; } = "";
        public string SessionLowerRightAltBugFolderPath { get; set; } = "";
        /// <summary>
        /// Static and dynamic QR addresses. A non-null value here wins over the
        /// textBoxQRStatic/textBoxQRDynamic dictionary entries on restore, even when it is empty.
        /// </summary>
        public string SessionQRStaticAddress { get; set; } = "";
        public string SessionQRDynamicAddress { get; set; } = "";
        public string SessionQRLocation { get; set; } = "";

        // Background anchor settings (top/bottom pairings)
        public bool? SessionL3BackgroundPinTop { get; set; }
        /// <summary>
        /// Null means the file had no value. Restore then derives the anchor from the saved top and
        /// bottom radio button states.
        /// </summary>
        public bool? SessionWebBackgroundPinTop { get; set; }
        public bool? SessionTopCrawlBackgroundPinTop { get; set; }
        public bool? SessionCrawlBackgroundPinTop { get; set; }
        /// <summary>
        /// When null, restore reads checkBoxOverSingleL3 from the checkbox dictionary, and a
        /// missing entry counts as false.
        /// </summary>
        public bool? SessionTopCrawlOverSingleL3 { get; set; }

        // Column stack source settings
        public string SessionMainStackWidthText { get; set; } = "";
        /// <summary>
        /// Width texts and flags: a blank text or null flag falls back to the saved combo box or
        /// checkbox, then to "285" or false.
        /// </summary>
        public bool? SessionMainStackWidthAuto { get; set; }
        public string SessionLowerThirdStackWidthText { get; set; } = "";
        public bool? SessionLowerThirdStackWidthAuto { get; set; }
        public bool? SessionStackWidthsLinked { get; set; }

        // Top item idle lip setting
        public bool? SessionTopItemIdleLipEnabled { get; set; }

        // Text format settings
        public TextFormatData TextFormatSettings { get; set; } = new TextFormatData();

        // Font settings
        public FontSettingsData FontSettings { get; set; } = new FontSettingsData();

        /// <summary>
        /// Parameterless constructor for Newtonsoft.Json. The property initialisers give defaults
        /// for any member absent from the JSON.
        /// </summary>
        public SessionData()
        {
        }

        /// <summary>
        /// True only when the control is TextBoxItemNumber (case-insensitive) and its trimmed value
        /// is the word ItemNumber, again in any case. For example, " itemnumber " matches.
        /// SaveToFile drops such an entry and ApplyDataToForm skips it, so the placeholder never
        /// overwrites a real value.
        /// </summary>
        private static bool IsPlaceholderItemNumberValue(string controlName, string value)
        {
            return string.Equals(controlName, "TextBoxItemNumber", StringComparison.OrdinalIgnoreCase)
                && string.Equals(value?.Trim(), "ItemNumber", StringComparison.OrdinalIgnoreCase);
        }

        // Class for UI control data
        public class UIControlData
        {
            /// <summary>
            /// Keys are control Name values. RichTextBox entries hold RTF markup, and plain text
            /// boxes hold their Text.
            /// </summary>
            public Dictionary<string, string> TextBoxValues { get; set; } = new Dictionary<string, string>();
            /// <summary>
            /// Values are "#RRGGBB" strings built from the panel's BackColor. Alpha is not kept.
            /// </summary>
            public Dictionary<string, string> PanelColors { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, List<string>> ListBoxValues { get; set; } = new Dictionary<string, List<string>>();
            /// <summary>
            /// Checkbox and radio states are restored by name and are also read directly by the
            /// anchor, single-L3, stack-width and idle-lip fallbacks.
            /// </summary>
            public Dictionary<string, bool> CheckBoxValues { get; set; } = new Dictionary<string, bool>();
            public Dictionary<string, bool> RadioButtonValues { get; set; } = new Dictionary<string, bool>();
            public Dictionary<string, string> LabelValues { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, string> ComboBoxValues { get; set; } = new Dictionary<string, string>();
            /// <summary>
            /// Hotkey button captions, for buttons whose names start with Buttonf or ButtonCF.
            /// </summary>
            public Dictionary<string, string> ButtonValues { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> TrackBarValues { get; set; } = new Dictionary<string, int>();
        }

        // Class for text format data
        public class TextFormatData
        {
            public StringFormat TextFormatH { get; set; }
            public StringFormat TextFormat { get; set; }
            public StringFormat TextFormatP { get; set; }
        }

        // Class for font settings
        public class FontSettingsData
        {
            /// <summary>
            /// Holds FontFamily.Name when the combo item is a FontFamily, otherwise the item's
            /// ToString(). Restore matches it case-insensitively against the same conversion.
            /// </summary>
            public string SelectedFontFamily { get; set; }
            /// <summary>
            /// Keyed by NDIBehavior property name, for example "L3FontSize". Values are read and
            /// written by reflection.
            /// </summary>
            public Dictionary<string, float> ElementFontSizes { get; set; } = new Dictionary<string, float>();
        }

        // Collect data from form controls
        public void CollectDataFromForm(Control parentControl, SessionData sessionData)
        {
            // Resolve the control itself, then its owning form, then any open main form.
            MDIParent1 mdi = parentControl as MDIParent1
                ?? parentControl.FindForm() as MDIParent1
                ?? System.Windows.Forms.Application.OpenForms.OfType<MDIParent1>().FirstOrDefault();

            // Walks the given control first. When that control is the main window, its three child
            // views are walked after it, in this order. A name present in more than one place ends
            // up with the last walk's value, because dictionary indexer assignment overwrites.
            InternalCollect(parentControl, sessionData, mdi);

            if (parentControl is MDIParent1 mdiParent)
            {
                if (mdiParent.crawlDialog != null)
                    InternalCollect(mdiParent.crawlDialog, sessionData, mdiParent);
                if (mdiParent.exchangeRateDialog != null)
                    InternalCollect(mdiParent.exchangeRateDialog, sessionData, mdiParent);
                if (mdiParent.preferencesControl != null)
                    InternalCollect(mdiParent.preferencesControl, sessionData, mdiParent);

                // Runs after every walk, so its chosen QR texts replace whatever the walks stored
                // under textBoxQRStatic and textBoxQRDynamic.
                CaptureQrSessionValues(mdiParent, sessionData);
            }
        }

        /// <summary>
        /// Picks each QR address from the preferences panel while it exists and is not disposed,
        /// otherwise from the main window's own boxes. It copies the choice into the main window
        /// boxes and calls SyncQrConfiguration. It then records the value both in the dedicated
        /// fields and in the text box dictionary.
        /// </summary>
        private static void CaptureQrSessionValues(MDIParent1 mdi, SessionData sessionData)
        {
            if (mdi == null || sessionData == null)
                return;

            // Example: with the preferences panel open and its static box reading "abc", staticQr
            // is "abc" even if the main window box differs. A missing box on the chosen side
            // yields "".
            string staticQr = (mdi.preferencesControl != null && !mdi.preferencesControl.IsDisposed)
                ? mdi.preferencesControl.textBoxQRStatic?.Text ?? ""
                : mdi.TextBoxQRStaticMdi?.Text ?? "";

            string dynamicQr = (mdi.preferencesControl != null && !mdi.preferencesControl.IsDisposed)
                ? mdi.preferencesControl.textBoxQRDynamic?.Text ?? ""
                : mdi.TextBoxQRDynamicMdi?.Text ?? "";

            if (mdi.TextBoxQRStaticMdi != null)
                mdi.TextBoxQRStaticMdi.Text = staticQr;
            if (mdi.TextBoxQRDynamicMdi != null)
                mdi.TextBoxQRDynamicMdi.Text = dynamicQr;

            // Runs after both main window boxes hold the chosen values, so the synchronisation
            // sees them.
            mdi.SyncQrConfiguration();

            // Update outer session fields
            sessionData.SessionQRStaticAddress = staticQr;
            sessionData.SessionQRDynamicAddress = dynamicQr;

            // Replace / add in UIControlValues
            sessionData.UIControlValues.TextBoxValues["textBoxQRStatic"] = staticQr;
            sessionData.UIControlValues.TextBoxValues["textBoxQRDynamic"] = dynamicQr;
        }
        /// <summary>
        /// Classifies each direct child of parentControl and recurses into containers. Text boxes
        /// are checked in one if-chain and the remaining control types in a second chain, so a
        /// control is recorded under at most one type from each chain. Unnamed controls are skipped
        /// everywhere except the Button branch, whose name check comes after the prefix test.
        /// </summary>
        private void InternalCollect(Control parentControl, SessionData sessionData, MDIParent1 mdi)
        {
            // Recursive collection of control values
            foreach (Control child in parentControl.Controls)
            {
                if (child is Panel panel && !string.IsNullOrEmpty(panel.Name))
                {
                    // Records panels whose names end in "c" (except panelTabStatic), plus panelTC
                    // and panelHC. For example, BackColor (255, 128, 0) becomes "#FF8000".
                    if ((panel.Name.EndsWith("c") &&
                         panel.Name != "panelTabStatic") ||
                         panel.Name == "panelTC" ||
                         panel.Name == "panelHC")
                    {
                        Color backColor = panel.BackColor;
                        string hexColor = $"#{backColor.R:X2}{backColor.G:X2}{backColor.B:X2}";
                        sessionData.UIControlValues.PanelColors[panel.Name] = hexColor;
                    }
                }
                if (child is RichTextBox richTextBox && !string.IsNullOrEmpty(richTextBox.Name))
                {
                    // RichTextBox derives from TextBoxBase, so it has to be tested first, or its
                    // formatting would be lost to plain Text. ApplyDataToForm recognises the
                    // stored markup by its leading "{\rtf".
                    sessionData.UIControlValues.TextBoxValues[richTextBox.Name] = richTextBox.Rtf;
                }
                else if (child is TextBoxBase textBoxBase && !string.IsNullOrEmpty(textBoxBase.Name))
                {
                    // The continue also skips this child's HasChildren recursion, so
                    // textBoxLowerThirdDefault leaves no entry at all.
                    if (textBoxBase.Name == "textBoxLowerThirdDefault")
                        continue;
                    sessionData.UIControlValues.TextBoxValues[textBoxBase.Name] = textBoxBase.Text;
                }

                // ListBoxLiveText and ListBoxLiveText2 are excluded, because their content travels
                // in the Artist Bump message lists. Cast<string> requires every item to be a
                // string and throws on any other item type.
                if (child is ListBox listBox && !string.IsNullOrEmpty(listBox.Name) && listBox.Name != "ListBoxLiveText" && listBox.Name != "ListBoxLiveText2")
                {
                    sessionData.UIControlValues.ListBoxValues[listBox.Name] = listBox.Items.Cast<string>().ToList();
                }
                else if (child is CheckBox checkBox &&
                         checkBox.Name != "checkBoxNDI" &&
                         checkBox.Name != "checkBoxFormat" &&
                         !string.IsNullOrEmpty(checkBox.Name))
                {
                    sessionData.UIControlValues.CheckBoxValues[checkBox.Name] = checkBox.Checked;
                }
                else if (child is Button button)
                {
                    // For hotkey buttons the caption comes from the main window's
                    // GetHotkeyButtonText when a main window was resolved, otherwise from the
                    // button's own Text.
                    if (button.Name.StartsWith("Buttonf") || button.Name.StartsWith("ButtonCF"))
                    {
                        if (!string.IsNullOrEmpty(button.Name))
                        {
                            if (mdi != null)
                                sessionData.UIControlValues.ButtonValues[button.Name] = mdi.GetHotkeyButtonText(button.Name);
                            else
                                sessionData.UIControlValues.ButtonValues[button.Name] = button.Text;
                        }
                    }
                }
                else if (child is Label label && !string.IsNullOrEmpty(label.Name))
                {
                    // && binds tighter than ||, so this reads as (starts with "label" and ends
                    // with "Path") or ends with "Host" or starts with "labelComputerName".
                    // labelComputerNamePRV is then dropped, and the continue also skips recursion
                    // under it.
                    if (label.Name.StartsWith("label") && label.Name.EndsWith("Path") ||
                        label.Name.EndsWith("Host") || label.Name.StartsWith("labelComputerName"))
                    {
                        if (label.Name == "labelComputerNamePRV")
                            continue;
                        sessionData.UIControlValues.LabelValues[label.Name] = label.Text;
                    }
                }
                else if (child is RadioButton radioButton && !string.IsNullOrEmpty(radioButton.Name))
                {
                    sessionData.UIControlValues.RadioButtonValues[radioButton.Name] = radioButton.Checked;
                }
                else if (child is ComboBox comboBox && !string.IsNullOrEmpty(comboBox.Name) && comboBox.Name != "ComboBoxFonts")
                {
                    sessionData.UIControlValues.ComboBoxValues[comboBox.Name] = comboBox.Text;
                }
                else if (child is TrackBar trackBar && !string.IsNullOrEmpty(trackBar.Name))
                {
                    sessionData.UIControlValues.TrackBarValues[trackBar.Name] = trackBar.Value;
                }

                // Recursion goes through CollectDataFromForm, which resolves the main window again
                // for the child. The dialog walks and QR capture there run only if the child is
                // itself an MDIParent1.
                if (child.HasChildren)
                {
                    CollectDataFromForm(child, sessionData);
                }
            }

            // Collect font settings if we are at the top
            if (parentControl is MDIParent1)
            {
                // This block runs when parentControl is the main window, where mdi is that same
                // window. Nested containers and the dialog walks therefore don't repeat it.
                if (mdi.ComboBoxFonts != null && mdi.ComboBoxFonts.SelectedItem != null)
                {
                    object selectedFont = mdi.ComboBoxFonts.SelectedItem;
                    sessionData.FontSettings.SelectedFontFamily = selectedFont is FontFamily family
                        ? family.Name
                        : selectedFont.ToString();
                }

                // These entries are provisional. CaptureQrSessionValues, called after this walk,
                // replaces both.
                if (mdi.TextBoxQRStaticMdi != null)
                    sessionData.UIControlValues.TextBoxValues["textBoxQRStatic"] = mdi.TextBoxQRStaticMdi.Text;

                if (mdi.TextBoxQRDynamicMdi != null)
                    sessionData.UIControlValues.TextBoxValues["textBoxQRDynamic"] = mdi.TextBoxQRDynamicMdi.Text;

                // Collect element font sizes from NDIBehavior instance using reflection
                if (sessionData.FontSettings.ElementFontSizes == null)
                {
                    sessionData.FontSettings.ElementFontSizes = new Dictionary<string, float>();
                }

                // Names of float properties on NDIBehavior. The same strings key ElementFontSizes
                // and the comboBoxMap used on restore.
                string[] fontSizeProperties = new string[]
                {
                    "TSFontSize", "ItemNumFontSize", "DescFontSize", "PriceHeaderFontSize",
                    "PriceFontSize", "CTIFontSize", "SpecialHeaderFontSize", "SpecialPriceFontSize",
                    "AddItemHeaderFontSize", "AddItemPriceFontSize", "L3FontSize", "PhoneFontSize",
                    "WebFontSize", "TopCrawlFontSize", "CrawlFontSize", "ClockFontSize",
                    "BottomMessageFontSize", "Increment1FontSize", "Increment2FontSize",
                    "ListHeaderFontSize", "ListPriceFontSize"
                };

                foreach (string propName in fontSizeProperties)
                {
                    try
                    {
                        System.Reflection.PropertyInfo propInfo = typeof(NDIBehavior).GetProperty(propName);
                        if (propInfo != null && mdi.ndiBehaviorInstance != null)
                        {
                            // The unboxing cast needs the property to be exactly float. Any other
                            // type throws InvalidCastException, which the empty catch swallows, so
                            // that name keeps whatever entry it already had.
                            float fontSize = (float)propInfo.GetValue(mdi.ndiBehaviorInstance);
                            sessionData.FontSettings.ElementFontSizes[propName] = fontSize;
                        }
                    }
                    catch { }
                }

                if (sessionData != null && mdi.ndiBehaviorInstance != null)
                {
                    // Stores the enum as its underlying integer, for example 2 for the member
                    // whose value is 2.
                    sessionData.ClockLocation = (int)mdi.ndiBehaviorInstance.CurrentClockLocation;
                }
                if (sessionData != null)
                {
                    sessionData.SessionFormat = mdi.CurrentPreviewFormatText;
                }

                // ARTIST BUMP DATA COLLECTION (only on MDIParent1, not on dialogs/preferences)
                if (sessionData != null)
                {
                    // Collect Artist Bump messages from MDIParent1
                    sessionData.ArtistBumpTopMessages = mdi.ArtistBumpTopMessages?.ToList() ?? new List<string>();
                    // ToList makes a new list, so later edits to the window's list don't change
                    // the snapshot. A null window list becomes an empty list.
                    sessionData.ArtistBumpBottomMessages = mdi.ArtistBumpBottomMessages?.ToList() ?? new List<string>();
                    sessionData.ArtistBumpSelectedTopMessage = mdi.ArtistBumpSelectedTopMessage;
                    sessionData.ArtistBumpSelectedBottomMessage = mdi.ArtistBumpSelectedBottomMessage;
                    sessionData.ArtistBumpTopFilePath = mdi.ArtistBumpTopFilePath;
                    sessionData.ArtistBumpBottomFilePath = mdi.ArtistBumpBottomFilePath;

                    // Collect Artist Bump styling properties
                    sessionData.ArtistBumpFontColor = !string.IsNullOrEmpty(mdi.ArtistBumpFontColor) ? mdi.ArtistBumpFontColor : FontColors.FontColorArt;
                    // The two fallbacks run in opposite directions. The font name prefers the main
                    // window and falls back to the live artistBump, while X and Y prefer the live
                    // artistBump and fall back to the window.
                    sessionData.ArtistBumpFontName = !string.IsNullOrEmpty(mdi.ArtistBumpFontName) ? mdi.ArtistBumpFontName : MDIParent1.artistBump?.GetBottomMessageFont;
                    sessionData.ArtistBumpPositionX = MDIParent1.artistBump?.GetBottomMessageX ?? mdi.ArtistBumpPositionX;
                    sessionData.ArtistBumpPositionY = MDIParent1.artistBump?.GetBottomMessageY ?? mdi.ArtistBumpPositionY;
                    // L3 data
                    sessionData.SessionLowerThirdCurrent = FindTextBoxValue(mdi, "textBoxL3");
                    // textBoxL3 is searched anywhere in the main window tree. If it is missing or
                    // blank, the window's LowerThirdCurrentText is used, and null becomes "".
                    if (string.IsNullOrWhiteSpace(sessionData.SessionLowerThirdCurrent))
                    {
                        sessionData.SessionLowerThirdCurrent = mdi.LowerThirdCurrentText ?? "";
                    }
                    sessionData.SessionPhoneNumber = mdi.TextBoxPhoneNumberMdi?.Text ?? "";
                    sessionData.SessionHostWebActive = mdi.HostWeb_Active;
                    // HostWeb_Text1 wins whenever it is non-null, including "". The text box is
                    // read only when that property is null.
                    sessionData.SessionHostWebText1 = mdi.HostWeb_Text1 ?? mdi.TextBoxHW1Mdi?.Text ?? "";
                    sessionData.SessionHostWebText2 = mdi.HostWeb_Text2 ?? mdi.TextBoxHW2Mdi?.Text ?? "";
                    sessionData.SessionHostWebText3 = mdi.HostWeb_Text3 ?? mdi.TextBoxHW3Mdi?.Text ?? "";
                    sessionData.SessionHostWebSpeed = mdi.TrackBarHWMdi?.Value ?? 10;

                    // Bug asset paths
                    sessionData.SessionUpperRightBugAssetPath = mdi.CurrentUpperRightBugAssetPath ?? "";
                    sessionData.SessionLowerRightBugAssetPath = mdi.CurrentLowerRightBugAssetPath ?? "";
                    sessionData.SessionLowerLeftBugAssetPath = mdi.CurrentLowerLeftBugAssetPath ?? "";
                    sessionData.SessionLowerRightAltBugAssetPath = mdi.CurrentLowerRightAltBugAssetPath ?? "";
                    // Folder paths are read from text boxes anywhere in the main window tree.
                    // FindTextBoxValue returns "" when no such box exists.
                    sessionData.SessionUpperRightBugFolderPath = FindTextBoxValue(mdi, "TextBoxUBPath");
                    sessionData.SessionLowerRightBugFolderPath = FindTextBoxValue(mdi, "TextBoxUBPath");
                    sessionData.SessionLowerLeftBugFolderPath = FindTextBoxValue(mdi, "TextBoxSBPath");
                    sessionData.SessionLowerRightAltBugFolderPath = FindTextBoxValue(mdi, "textBoxBAASetPath");

                    // QR placement
                    sessionData.SessionQRLocation = mdi.ndiBehaviorInstance?.QRLocation.ToString() ?? "";

                    // Background anchor settings
                    sessionData.SessionL3BackgroundPinTop = mdi.ndiBehaviorInstance?.L3BackgroundPinTop;
                    // Each pin is null when no rendering instance exists. Restore then falls back
                    // to the saved radio states.
                    sessionData.SessionWebBackgroundPinTop = mdi.ndiBehaviorInstance?.WebBackgroundPinTop;
                    sessionData.SessionTopCrawlBackgroundPinTop = mdi.ndiBehaviorInstance?.TopCrawlBackgroundPinTop;
                    sessionData.SessionCrawlBackgroundPinTop = mdi.ndiBehaviorInstance?.CrawlBackgroundPinTop;
                    sessionData.SessionTopCrawlOverSingleL3 = mdi.ndiBehaviorInstance?.TopCrawlOverSingleL3;

                    // L3 rotation state
                    sessionData.SessionL3RotationRootFolderPath = mdi.GetL3RotationAssetsRootFolderPath();
                    sessionData.SessionL3RotationFolderPath = mdi.GetL3RotationAssetsFolderPath();
                    sessionData.SessionL3RotationSelectedPaths = mdi.GetSelectedL3RotationAssetPaths();
                    sessionData.SessionL3RotationBuildPaths = mdi.GetBuiltL3RotationAssetPaths();
                    sessionData.SessionL3RotationUsingBuildList = mdi.IsL3RotationUsingBuildList();
                    sessionData.SessionL3RotationActive = mdi.ndiBehaviorInstance?.SingleL3RotationEnabled ?? false;
                    sessionData.SessionL3RotationIntervalMs = mdi.GetL3RotationIntervalMsForSession();
                    sessionData.SessionL3RotationTransitionMode = mdi.ndiBehaviorInstance?.SingleL3RotationTransitionMode.ToString() ?? "Fade";

                    // Column stack source settings (preferred from Preferences panel)
                    if (mdi.preferencesControl != null && !mdi.preferencesControl.IsDisposed)
                    {
                        // The preferences panel is preferred while it is alive. Otherwise the
                        // rendering instance's numeric widths are turned into text. With neither,
                        // these six fields keep their previous values.
                        sessionData.SessionMainStackWidthText = mdi.preferencesControl.MainStackWidthText ?? "";
                        sessionData.SessionLowerThirdStackWidthText = mdi.preferencesControl.LowerThirdStackWidthText ?? "";
                        sessionData.SessionMainStackWidthAuto = mdi.preferencesControl.MainStackWidthAuto;
                        sessionData.SessionLowerThirdStackWidthAuto = mdi.preferencesControl.LowerThirdStackWidthAuto;
                        sessionData.SessionStackWidthsLinked = mdi.preferencesControl.StackWidthsLinked;
                        sessionData.SessionTopItemIdleLipEnabled = mdi.preferencesControl.TopItemIdleLipEnabled;
                    }
                    else if (mdi.ndiBehaviorInstance != null)
                    {
                        sessionData.SessionMainStackWidthText = mdi.ndiBehaviorInstance.MainStackWidth.ToString();
                        sessionData.SessionLowerThirdStackWidthText = mdi.ndiBehaviorInstance.LowerThirdStackWidth.ToString();
                        sessionData.SessionMainStackWidthAuto = mdi.ndiBehaviorInstance.MainStackWidthAuto;
                        sessionData.SessionLowerThirdStackWidthAuto = mdi.ndiBehaviorInstance.LowerThirdStackWidthAuto;
                        sessionData.SessionStackWidthsLinked = mdi.ndiBehaviorInstance.StackWidthsLinkedForAltItem;
                        sessionData.SessionTopItemIdleLipEnabled = mdi.ndiBehaviorInstance.TopItemIdleLipEnabled;
                    }

                    // L3 messages
                    if (mdi.LowerThirdSelectionList != null)
                    {
                        // Each item becomes its string form, with null mapped to "". Blank strings
                        // are dropped, and Distinct keeps the first occurrence in order. Example:
                        // ["A", null, "B", "A", " "] becomes ["A", "B"].
                        sessionData.SessionLowerThirdMessages = mdi.LowerThirdSelectionList
                            .Cast<object>()
                            .Select(x => x?.ToString() ?? "")
                            .Where(x => !string.IsNullOrWhiteSpace(x))
                            .Distinct()
                            .ToList();
                    }
                    else
                    {
                        sessionData.SessionLowerThirdMessages = new List<string>();
                    }
                }
            }
        }

        /// <summary>
        /// Searches the whole form tree first. For the main window, the crawl dialog, the
        /// preferences panel and the exchange-rate dialog are tried next, in that order, each only
        /// while nothing has been found yet. A name present in both the form and a child therefore
        /// resolves to the form's controls. Other forms are searched only in their own tree.
        /// </summary>
        private Control[] FindControl(Form form, string key)
        {
            // Resolve controls by searching the main form and known dialog children.
            Control[] controlsArray = form.Controls.Find(key, true);
            if (controlsArray.Length == 0 && form is MDIParent1 mdiParent && mdiParent.crawlDialog != null)
            {
                controlsArray = mdiParent.crawlDialog.Controls.Find(key, true);
            }
            if (controlsArray.Length == 0 && form is MDIParent1 mdiParentWithPref && mdiParentWithPref.preferencesControl != null)
            {
                controlsArray = mdiParentWithPref.preferencesControl.Controls.Find(key, true);
            }
            if (controlsArray.Length == 0 && form is MDIParent1 mdiParentWithER && mdiParentWithER.exchangeRateDialog != null)
            {
                controlsArray = mdiParentWithER.exchangeRateDialog.Controls.Find(key, true);
            }
            return controlsArray;
        }

        /// <summary>
        /// Returns the Text of the first TextBoxBase with that name anywhere under root. It returns
        /// "" for a null root, a blank name or no match, and unlike FindControl it never looks into
        /// the dialogs.
        /// </summary>
        private static string FindTextBoxValue(Control root, string controlName)
        {
            if (root == null || string.IsNullOrWhiteSpace(controlName))
                return "";

            return root.Controls.Find(controlName, true)
                .OfType<TextBoxBase>()
                .FirstOrDefault()?.Text ?? "";
        }

        /// <summary>
        /// A non-null direct value wins, even "". Otherwise a dictionary entry is used, with a
        /// stored null mapped to "". A null result means nothing was saved, and the caller then
        /// leaves the QR boxes untouched.
        /// </summary>
        private string ResolveQrSessionValue(string textBoxKey, string directValue)
        {
            if (directValue != null)
                return directValue;

            if (UIControlValues?.TextBoxValues != null &&
                UIControlValues.TextBoxValues.TryGetValue(textBoxKey, out var value))
            {
                return value ?? "";
            }

            return null;
        }

        /// <summary>
        /// Tries the primary name, then each alias in order, skipping blank names, and returns the
        /// first stored state. Example: with only "radio_Web_botom" saved as true, asking for
        /// ("radio_Web_bottom", false, "radio_Web_botom") gives true.
        /// </summary>
        private bool GetSavedRadioState(string primaryName, bool defaultValue, params string[] aliases)
        {
            if (UIControlValues?.RadioButtonValues == null)
                return defaultValue;

            foreach (string name in new[] { primaryName }.Concat(aliases ?? Enumerable.Empty<string>()).Where(n => !string.IsNullOrWhiteSpace(n)))
            {
                if (UIControlValues.RadioButtonValues.TryGetValue(name, out bool state))
                    return state;
            }

            return defaultValue;
        }

        private void ApplyBackgroundAnchorSessionValues(MDIParent1 mdiParent)
        {
            if (mdiParent == null)
                return;

            // A dedicated field, when present, decides the anchor outright. Otherwise the top
            // radio state is read, defaulting to top for L3 and the top crawl and to bottom for
            // web and crawl.
            bool l3Top = SessionL3BackgroundPinTop ?? GetSavedRadioState("radio_L3_top", true);
            bool webTop = SessionWebBackgroundPinTop ?? GetSavedRadioState("radio_Web_top", false);
            bool tcTop = SessionTopCrawlBackgroundPinTop ?? GetSavedRadioState("radio_TC_top", true);
            bool crawlTop = SessionCrawlBackgroundPinTop ?? GetSavedRadioState("radio_Crawl_top", false);

            // Support sessions saved with split radioBottom controls.
            if (!SessionL3BackgroundPinTop.HasValue)
            {
                // For L3 and the top crawl, the result stays top unless top is false and bottom is
                // explicitly true. Example: top false and bottom false gives l3Bottom false, so
                // l3Top becomes false || true, which is true.
                bool l3Bottom = GetSavedRadioState("radio_L3_bottom", !l3Top);
                l3Top = l3Top || !l3Bottom;
            }
            if (!SessionWebBackgroundPinTop.HasValue)
            {
                // For web and crawl, the result is top only if top is true and bottom is not.
                // Example: top true and bottom true gives webTop = true && false, which is false.
                bool webBottom = GetSavedRadioState("radio_Web_bottom", !webTop, "radio_Web_botom");
                webTop = webTop && !webBottom;
            }
            if (!SessionTopCrawlBackgroundPinTop.HasValue)
            {
                bool tcBottom = GetSavedRadioState("radio_TC_bottom", !tcTop);
                tcTop = tcTop || !tcBottom;
            }
            if (!SessionCrawlBackgroundPinTop.HasValue)
            {
                bool crawlBottom = GetSavedRadioState("radio_Crawl_bottom", !crawlTop);
                crawlTop = crawlTop && !crawlBottom;
            }

            // The four resolved anchors are handed to the main window in one call.
            mdiParent.ApplyBackgroundAnchorSettings(l3Top, webTop, tcTop, crawlTop);
        }

        /// <summary>
        /// Resolves both single-L3 flags and writes them straight to the rendering instance, so
        /// they take effect even with no preferences panel. singleL3Combined comes only from
        /// checkBoxSingleL3, and a missing entry gives false. With the panel alive, its states are
        /// set and re-applied through the main window; otherwise the rendering instance is just
        /// marked dirty.
        /// </summary>
        private void ApplySingleL3SessionValues(MDIParent1 mdiParent)
        {
            if (mdiParent?.ndiBehaviorInstance == null)
                return;

            bool topCrawlOverSingleL3 = SessionTopCrawlOverSingleL3 ??
                (UIControlValues?.CheckBoxValues != null &&
                 UIControlValues.CheckBoxValues.TryGetValue("checkBoxOverSingleL3", out bool overSavedValue) &&
                 overSavedValue);

            bool singleL3Combined = (UIControlValues?.CheckBoxValues != null &&
                UIControlValues.CheckBoxValues.TryGetValue("checkBoxSingleL3", out bool comboSavedValue) &&
                comboSavedValue);

            // Set values directly so resume works even if preferences UI is closed.
            mdiParent.ndiBehaviorInstance.SingleL3Combined = singleL3Combined;
            mdiParent.ndiBehaviorInstance.TopCrawlOverSingleL3 = topCrawlOverSingleL3;

            // Sync UI and sources when preferences are available.
            if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
            {
                mdiParent.preferencesControl.SetSingleL3States(singleL3Combined, topCrawlOverSingleL3);
                mdiParent.ApplySingleL3FromPreferences(mdiParent.preferencesControl);
            }
            else
            {
                mdiParent.ndiBehaviorInstance.MarkGraphicsDataDirty();
            }
        }

        /// <summary>
        /// Each value is the dedicated field when set, then the saved combo box or checkbox, then
        /// "285" or false. The preferences panel is updated before the rendering instance. After
        /// the rendering instance applies the widths, the panel's auto text is synced from the main
        /// width. The final flag tells the rendering instance that new data is waiting.
        /// </summary>
        private void ApplyStackWidthSessionValues(MDIParent1 mdiParent)
        {
            if (mdiParent?.ndiBehaviorInstance == null)
                return;

            string mainStackWidth = string.IsNullOrWhiteSpace(SessionMainStackWidthText)
                ? GetSavedComboBoxText("comboBoxMainStackWidth", "285")
                : SessionMainStackWidthText;

            string lowerThirdStackWidth = string.IsNullOrWhiteSpace(SessionLowerThirdStackWidthText)
                ? GetSavedComboBoxText("comboBoxLowerThirdStackWidth", "285")
                : SessionLowerThirdStackWidthText;

            bool mainAuto = SessionMainStackWidthAuto ?? GetSavedCheckBoxState("checkBoxMainStackWidthAuto");
            bool lowerThirdAuto = SessionLowerThirdStackWidthAuto ?? GetSavedCheckBoxState("checkBoxLowerThirdStackWidthAuto");
            bool stackLink = SessionStackWidthsLinked ?? GetSavedCheckBoxState("checkBoxStackLink");

            if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
            {
                mdiParent.preferencesControl.SetStackWidthStates(
                    mainStackWidth,
                    mainAuto,
                    lowerThirdStackWidth,
                    lowerThirdAuto,
                    stackLink);
            }

            mdiParent.ndiBehaviorInstance.ApplyStackWidthPreferences(
                mainStackWidth,
                mainAuto,
                lowerThirdStackWidth,
                lowerThirdAuto,
                stackLink);

            if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
            {
                mdiParent.preferencesControl.SyncAutoStackWidthTextFromMain();
            }

            mdiParent.ndiBehaviorInstance.isNewDataAvailable = true;
        }

        private void ApplyTopItemIdleLipSessionValue(MDIParent1 mdiParent)
        {
            if (mdiParent?.ndiBehaviorInstance == null)
                return;

            // A null field falls back to the saved toggleButtonTopItem entry in the checkbox
            // dictionary, and a missing entry gives false.
            bool enabled = SessionTopItemIdleLipEnabled ?? GetSavedCheckBoxState("toggleButtonTopItem");

            if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
            {
                mdiParent.preferencesControl.SetTopItemIdleLipState(enabled);
            }

            mdiParent.ndiBehaviorInstance.TopItemIdleLipEnabled = enabled;
            mdiParent.ndiBehaviorInstance.isNewDataAvailable = true;
        }

        /// <summary>
        /// Blank or whitespace-only values count as absent. Example: a saved "  " returns
        /// defaultValue, such as "285".
        /// </summary>
        private string GetSavedComboBoxText(string name, string defaultValue = "")
        {
            if (UIControlValues?.ComboBoxValues != null &&
                UIControlValues.ComboBoxValues.TryGetValue(name, out string value) &&
                !string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// A missing name returns defaultValue, false unless given. A stored false is returned as
        /// false.
        /// </summary>
        private bool GetSavedCheckBoxState(string name, bool defaultValue = false)
        {
            if (UIControlValues?.CheckBoxValues != null &&
                UIControlValues.CheckBoxValues.TryGetValue(name, out bool value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// For each address that resolves to non-null, the text is written to the main window box,
        /// to every text box of that name found by FindControl, and to the preferences panel box
        /// while that panel is alive.
        /// </summary>
        private void ApplyQrSessionValues(Form form, MDIParent1 mdiParent)
        {
            if (form == null || mdiParent == null)
                return;

            string staticQr = ResolveQrSessionValue("textBoxQRStatic", SessionQRStaticAddress);
            string dynamicQr = ResolveQrSessionValue("textBoxQRDynamic", SessionQRDynamicAddress);

            if (staticQr != null)
            {
                if (mdiParent.TextBoxQRStaticMdi != null)
                    mdiParent.TextBoxQRStaticMdi.Text = staticQr;

                foreach (Control control in FindControl(form, "textBoxQRStatic"))
                {
                    if (control is TextBoxBase textBoxBase)
                        textBoxBase.Text = staticQr;
                }

                if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
                    mdiParent.preferencesControl.textBoxQRStatic.Text = staticQr;
            }

            if (dynamicQr != null)
            {
                if (mdiParent.TextBoxQRDynamicMdi != null)
                    mdiParent.TextBoxQRDynamicMdi.Text = dynamicQr;

                foreach (Control control in FindControl(form, "textBoxQRDynamic"))
                {
                    if (control is TextBoxBase textBoxBase)
                        textBoxBase.Text = dynamicQr;
                }

                if (mdiParent.preferencesControl != null && !mdiParent.preferencesControl.IsDisposed)
                    mdiParent.preferencesControl.textBoxQRDynamic.Text = dynamicQr;
            }
        }

        public void ApplyDataToForm(Form form)
        {
            // Text boxes (placeholder Item Number values are skipped)
            foreach (var control in UIControlValues.TextBoxValues)
            {
                // Text boxes are restored first. The later steps (anchors, stack widths, rotation,
                // labels) rely on the controls already holding their saved values.
                if (string.IsNullOrEmpty(control.Key))
                    continue;

                // One search can return several controls of the same name, and each of them is
                // updated.
                Control[] items = FindControl(form, control.Key);
                if (items.Length == 0)
                    continue;

                foreach (Control item in items)
                {
                    if (item is RichTextBox richTextBox)
                    {
                        string value = control.Value;
                        // Values starting with "{\rtf" (leading whitespace ignored) are loaded as
                        // RTF markup. Any other value, including plain text from another source,
                        // is set as Text.
                        if (value != null && value.TrimStart().StartsWith(@"{\rtf"))
                        {
                            richTextBox.Rtf = value;
                        }
                        else
                        {
                            richTextBox.Text = value;
                        }
                        continue;
                    }
                    else if (item is TextBoxBase textBoxBase)
                    {
                        // The placeholder check applies to plain text boxes, so a saved
                        // "ItemNumber" in TextBoxItemNumber leaves the box as it is.
                        if (IsPlaceholderItemNumberValue(control.Key, control.Value))
                            continue;
                        textBoxBase.Text = control.Value;
                    }
                }
            }
            // Path retrieval helper
            string GetPath(string key)
            {
                // Case-insensitive lookup over the text box dictionary. A default KeyValuePair has
                // a null Key, and dictionary keys can't be null, so a null Key means no match and
                // the helper returns null.
                var match = UIControlValues.TextBoxValues.FirstOrDefault(kvp => kvp.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
                return match.Key != null ? match.Value : null;
            }

            // These stay null unless the form is the main window, which turns off the folder loads
            // further down for any other form.
            System.Windows.Forms.ListView listViewBkgrnd1 = null;
            System.Windows.Forms.ListView listViewBkgrnd2 = null;
            System.Windows.Forms.ListView listViewDescB = null;
            System.Windows.Forms.ListView listViewBAA = null;
            // Restore Artist Bump data (only on MDIParent1, not on dialogs/preferences)
            MDIParent1 mdiParentForSession = form as MDIParent1;
            if (mdiParentForSession != null)
            {
                // Restore Artist Bump messages and settings to MDIParent1 only
                if (ArtistBumpTopMessages == null || ArtistBumpTopMessages.Count == 0)
                {
                    // Fallback to ListBoxLiveText only on MDIParent1
                    if (UIControlValues.ListBoxValues.TryGetValue("ListBoxLiveText", out var legacyTop))
                    {
                        // When the dedicated top list is null or empty, the ListBoxLiveText
                        // list-box entry, which collection itself never writes, supplies the
                        // messages.
                        ArtistBumpTopMessages = legacyTop.ToList();
                    }
                }

                if (ArtistBumpBottomMessages == null || ArtistBumpBottomMessages.Count == 0)
                {
                    // Fallback to ListBoxLiveText2 only on MDIParent1
                    if (UIControlValues.ListBoxValues.TryGetValue("ListBoxLiveText2", out var legacyBottom))
                    {
                        ArtistBumpBottomMessages = legacyBottom.ToList();
                    }
                }

                // Apply Artist Bump data to MDIParent1 properties
                mdiParentForSession.ArtistBumpTopMessages = ArtistBumpTopMessages?.ToList() ?? new List<string>();
                // Copies are handed to the window so it and this snapshot don't share list
                // instances. A null list becomes empty.
                mdiParentForSession.ArtistBumpBottomMessages = ArtistBumpBottomMessages?.ToList() ?? new List<string>();
                mdiParentForSession.ArtistBumpSelectedTopMessage = ArtistBumpSelectedTopMessage;
                mdiParentForSession.ArtistBumpSelectedBottomMessage = ArtistBumpSelectedBottomMessage;
                mdiParentForSession.ArtistBumpTopFilePath = ArtistBumpTopFilePath;
                mdiParentForSession.ArtistBumpBottomFilePath = ArtistBumpBottomFilePath;
                
                // Restore Artist Bump styling properties
                // These properties are stored on MDIParent1 so the form instance can access them
                mdiParentForSession.ArtistBumpFontColor = ArtistBumpFontColor;
                mdiParentForSession.ArtistBumpFontName = ArtistBumpFontName;
                // A null saved position keeps the window's current value.
                mdiParentForSession.ArtistBumpPositionX = ArtistBumpPositionX ?? mdiParentForSession.ArtistBumpPositionX;
                mdiParentForSession.ArtistBumpPositionY = ArtistBumpPositionY ?? mdiParentForSession.ArtistBumpPositionY;
                
                // Also restore to FontColors static class so renderer can use them
                if (!string.IsNullOrEmpty(ArtistBumpFontColor))
                {
                    // An empty colour leaves the renderer's FontColors value as it is.
                    FontColors.FontColorArt = ArtistBumpFontColor;
                }
                
                // Set styling properties on NDIArtistBump if it exists (without resetting - just set the properties)
                if (MDIParent1.artistBump != null)
                {
                    // The live artistBump gets only the values that are present, so a partly
                    // filled session changes nothing else on it.
                    if (!string.IsNullOrEmpty(ArtistBumpFontName))
                    {
                        MDIParent1.artistBump.GetBottomMessageFont = ArtistBumpFontName;
                    }
                    if (ArtistBumpPositionX.HasValue)
                    {
                        MDIParent1.artistBump.GetBottomMessageX = ArtistBumpPositionX.Value;
                    }
                    if (ArtistBumpPositionY.HasValue)
                    {
                        MDIParent1.artistBump.GetBottomMessageY = ArtistBumpPositionY.Value;
                    }
                }
                
                // Restores the QR boxes first, then lets the main window resynchronise from them.
                ApplyQrSessionValues(form, mdiParentForSession);

                // Update MDIParent1-specific UI elements
                mdiParentForSession.SyncQrConfiguration();

                // Fill in default bar image paths from the session's Bars folder where not set
                if (!string.IsNullOrEmpty(mdiParentForSession.LabelSessionName?.Text))
                {
                    string sessionName = mdiParentForSession.LabelSessionName.Text;
                    // Builds <user Documents>\Sessions\<session name>\Bars from the name shown in
                    // LabelSessionName. Nothing is filled in when that folder doesn't exist.
                    string sessionPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Sessions", sessionName), "Bars");
                    if (Directory.Exists(sessionPath))
                    {
                        if (UIControlValues == null)
                        {
                            UIControlValues = new SessionData.UIControlData();
                        }
                        if (UIControlValues.LabelValues == null)
                        {
                            UIControlValues.LabelValues = new Dictionary<string, string>();
                        }
                        // Prefer the 2024 set, fall back to 2023, then the Bars folder itself.
                        string activeBarsFolder = Path.Combine(sessionPath, "2024");
                        // Picks the first existing folder among Bars\2024, Bars\2023 and Bars
                        // itself.
                        if (!Directory.Exists(activeBarsFolder))
                        {
                            activeBarsFolder = Path.Combine(sessionPath, "2023");
                        }
                        if (!Directory.Exists(activeBarsFolder))
                        {
                            activeBarsFolder = sessionPath;
                        }

                        if (Directory.Exists(activeBarsFolder))
                        {
                            // Returns the first listed name that exists in the chosen folder.
                            // Failing that, it returns the first .png, .jpg or .jpeg file in the
                            // order Directory.GetFiles returns them, and "" when there is none.
                            // Errors while listing are swallowed and also give "".
                            Func<string[], string> resolvePath = preferredNames =>
                            {
                                foreach (string preferredName in preferredNames)
                                {
                                    string candidate = Path.Combine(activeBarsFolder, preferredName);
                                    if (File.Exists(candidate))
                                        return candidate;
                                }

                                try
                                {
                                    string[] files = Directory.GetFiles(activeBarsFolder, "*.*")
                                        .Where(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                                        .ToArray();
                                    if (files.Length > 0)
                                        return files[0];
                                }
                                catch
                                {
                                }

                                return "";
                            };

                            // Each lookup has its own preference order. Example: with only
                            // Blue.png and Plain.png present, topPath is Blue.png and valuePath is
                            // Plain.png.
                            string topPath = resolvePath(new[] { "Red.png", "New-Red.png", "Blue.png", "Plain.png" });
                            string valuePath = resolvePath(new[] { "Plain.png", "Blue.png", "Red.png" });
                            string itemPath = resolvePath(new[] { "Middle_Coin-Bar.png", "main_bar_middle_2023-B.png", "Plain.png", "Blue.png" });
                            string descPath = resolvePath(new[] { "Middle_GreyBar.jpg", "Middle_GreyBar.png", "Plain.png" });

                            // Maps each path label to one of the resolved images. These entries
                            // feed the label-restore loop at the end of this method, which loads
                            // the matching picture boxes.
                            var defaults = new Dictionary<string, string> {
                                                { "labelTopStackPath", topPath },
                                                { "labelTopItemPath", topPath },
                                                { "labelPricePath", valuePath },
                                                { "labelPriceHPath", valuePath },
                                                { "labelL3Path", valuePath },
                                                { "labelSingleL3Path", valuePath },
                                                { "labelItemPath", itemPath },
                                                { "labelIncrement2Path", topPath },
                                                { "labelIncrement1Path", topPath },
                                                { "labelBottomMessagePath", topPath },
                                                { "labelDescBkgrndPath", "labelDescBkgrndPath" },
                                                { "labelFeaturedPath", valuePath },
                                                { "labelDescPath", descPath },
                                                { "labelDescAltPath", descPath },
                                                { "labelTopCrawlPath", topPath },
                                                { "labelSpecialPath", valuePath },
                                                { "labelCrawlPath", itemPath },
                                                { "labelSpecialHPath", valuePath },
                                                { "labelAIHPath", valuePath },
                                                { "labelAIPath", valuePath },
                                                { "labelPriceAltPath", valuePath },
                                                { "labelDiscountBannerPath", ""},
                                                { "labelWebPath", valuePath },
                                                { "labelPhonePath", descPath }
                                };
                            foreach (var def in defaults)
                            {
                                // Fills only keys the session lacks, so saved labels always win.
                                // Empty values are never added; for example,
                                // labelDiscountBannerPath is never added by this step.
                                if (!string.IsNullOrEmpty(def.Value) && !UIControlValues.LabelValues.ContainsKey(def.Key))
                                {
                                    UIControlValues.LabelValues[def.Key] = def.Value;
                                }
                            }
                        }
                    }
                }

                listViewBkgrnd1 = mdiParentForSession.ListViewUBImage;
                listViewBkgrnd2 = mdiParentForSession.ListViewSBImage;
                listViewDescB = mdiParentForSession.listViewDescBkgrnd;
                listViewBAA = mdiParentForSession.listViewBAA;

                if (mdiParentForSession.ndiBehaviorInstance != null)
                {
                    int loc = this.ClockLocation;
                    // Casting an int to an enum never validates it, so any stored number becomes a
                    // ClockLocation value. The radio buttons are then synced to it.
                    ClockLocation clockLoc = (ClockLocation)loc;
                    mdiParentForSession.ndiBehaviorInstance.CurrentClockLocation = clockLoc;
                    mdiParentForSession.SyncClockRadioButtons(clockLoc);
                }
                if (!string.IsNullOrEmpty(SessionFormat))
                {
                    // Format is applied here and again near the end of the method, after all
                    // controls have been restored.
                    mdiParentForSession.ApplyFormatText(SessionFormat);
                }
            }

            // Paths for files
            var textBoxValuesDict = UIControlValues?.TextBoxValues;
            // The dedicated folder path wins when non-blank. Otherwise the TextBoxUBPath
            // dictionary entry is used, or null when that entry is missing.
            string upperRightBugFolderPath = !string.IsNullOrWhiteSpace(SessionUpperRightBugFolderPath)
                ? SessionUpperRightBugFolderPath
                : (UIControlValues.TextBoxValues.TryGetValue("TextBoxUBPath", out var upperRightBugPathValue) ? upperRightBugPathValue : null);
            if (listViewBkgrnd1 != null && !string.IsNullOrWhiteSpace(upperRightBugFolderPath))
            {
                mdiParentForSession?.LoadBugAssetsFromDirectory(upperRightBugFolderPath, listViewBkgrnd1);
            }

            string lowerLeftBugFolderPath = !string.IsNullOrWhiteSpace(SessionLowerLeftBugFolderPath)
                ? SessionLowerLeftBugFolderPath
                : (UIControlValues.TextBoxValues.TryGetValue("TextBoxSBPath", out var lowerLeftBugPathValue) ? lowerLeftBugPathValue : null);
            // Both bug list views load only when the main window supplied them and the folder path
            // is non-blank.
            if (listViewBkgrnd2 != null && !string.IsNullOrWhiteSpace(lowerLeftBugFolderPath))
            {
                mdiParentForSession?.LoadBugAssetsFromDirectory(lowerLeftBugFolderPath, listViewBkgrnd2);
            }
            // The description background folder comes only from the text box dictionary.
            if (listViewDescB != null && UIControlValues.TextBoxValues.TryGetValue("textBoxDescBkgrndPath", out string descB))
            {
                mdiParentForSession?.LoadImagesFromDirectory(descB, mdiParentForSession.scaledImagesDescB, listViewDescB);
            }

            string lowerRightAltBugFolderPath = !string.IsNullOrWhiteSpace(SessionLowerRightAltBugFolderPath)
                ? SessionLowerRightAltBugFolderPath
                : GetPath("textBoxBAASetPath");
            if (listViewBAA != null && !string.IsNullOrEmpty(lowerRightAltBugFolderPath))
            {
                mdiParentForSession?.LoadBugAssetsFromDirectory(lowerRightAltBugFolderPath, listViewBAA);
            }

            // The dedicated animated-bug path wins. Otherwise the textBoxBAAnimPath entry, looked
            // up case-insensitively, is used.
            string lowerRightAltBugAssetPath = !string.IsNullOrWhiteSpace(SessionLowerRightAltBugAssetPath)
                ? SessionLowerRightAltBugAssetPath
                : GetPath("textBoxBAAnimPath");
            if (mdiParentForSession != null && !string.IsNullOrEmpty(lowerRightAltBugAssetPath))
            {
                mdiParentForSession.ReloadAnimatedBug(lowerRightAltBugAssetPath);
            }
            // The other three bug assets come back as the window's current ones, which their keys show.
            if (mdiParentForSession != null)
            {
                // Blank saved paths leave the window's current assets unchanged.
                if (!string.IsNullOrWhiteSpace(SessionUpperRightBugAssetPath)) mdiParentForSession.CurrentUpperRightBugAssetPath = SessionUpperRightBugAssetPath;
                if (!string.IsNullOrWhiteSpace(SessionLowerRightBugAssetPath)) mdiParentForSession.CurrentLowerRightBugAssetPath = SessionLowerRightBugAssetPath;
                if (!string.IsNullOrWhiteSpace(SessionLowerLeftBugAssetPath)) mdiParentForSession.CurrentLowerLeftBugAssetPath = SessionLowerLeftBugAssetPath;
            }

            // List boxes
            foreach (var item in UIControlValues.ListBoxValues)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    // Each matching list box is cleared before refilling, so its items equal the
                    // saved list exactly.
                    foreach (Control control in FindControl(form, item.Key))
                    {
                        if (control is System.Windows.Forms.ListBox listBox)
                        {
                            listBox.Items.Clear();
                            foreach (var value in item.Value)
                            {
                                listBox.Items.Add(value);
                            }
                        }
                    }
                }
            }

            // Panel colors
            foreach (var item in UIControlValues.PanelColors)
            {
                // Each colour goes to the first control of that name. Panels also push the value
                // into the matching FontColors field.
                string key = item.Key;
                string val = item.Value;
                Control[] colItems = FindControl(form, key);
                if (colItems.Length > 0)
                {
                    Control colItem = colItems[0];
                    if (colItem is Panel panel)
                    {
                        panel.BackColor = ColorTranslator.FromHtml(val);
                        // Strips "panel" and the final character. Example: "panelTopStackc"
                        // (length 14) gives Substring(5, 8) = "TopStack". "panelTC" gives "T",
                        // which matches no case, so only BackColor changes.
                        var suffix = panel.Name.Substring(5, panel.Name.Length - 6);
                        switch (suffix)
                        {
                            case "TopStack": FontColors.FontColorTopStack = val; break;
                            case "TopItem": FontColors.FontColorTopItem = val; break;
                            case "Item": FontColors.FontColorItem = val; break;
                            case "ItemAlt": FontColors.FontColorItemAlt = val; break;
                            case "Desc": FontColors.FontColorDesc = val; break;
                            case "PriceH": FontColors.FontColorPriceH = val; break;
                            case "Price": FontColors.FontColorPrice = val; break;
                            case "AddItemH": FontColors.FontColorAddItemH = val; break;
                            case "AddItem": FontColors.FontColorAddItem = val; break;
                            case "ListH": FontColors.FontColorListH = val; break;
                            case "List": FontColors.FontColorList = val; break;
                            case "SpecialH": FontColors.FontColorSpecialH = val; break;
                            case "Special": FontColors.FontColorSpecial = val; break;
                            case "Increment1": FontColors.FontColorIncrement1 = val; break;
                            case "Increment2": FontColors.FontColorIncrement2 = val; break;
                            case "BottomMessage": FontColors.FontColorBottomMessage = val; break;
                            case "L3": FontColors.FontColorL3 = val; break;
                            case "SingleL3": FontColors.FontColorSingleL3 = val; break;
                            case "Phone": FontColors.FontColorPhone = val; break;
                            case "Web": FontColors.FontColorWeb = val; break;
                            case "TopCrawl": FontColors.FontColorTopCrawl = val; break;
                            case "Crawl": FontColors.FontColorCrawl = val; break;
                            case "Clock": FontColors.FontColorClock = val; break;
                            case "Featured": FontColors.FontColorFeatured = val; break;
                        }
                    }
                }
            }

            // Checkboxes
            foreach (var item in UIControlValues.CheckBoxValues)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    // Checkbox and radio states are set before the anchor and single-L3 steps
                    // below, which read the same saved entries as fallbacks.
                    foreach (Control control in FindControl(form, item.Key))
                    {
                        if (control is CheckBox checkBox)
                        {
                            checkBox.Checked = item.Value;
                        }
                    }
                }
            }

            // Radio
            foreach (var item in UIControlValues.RadioButtonValues)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    foreach (Control control in FindControl(form, item.Key))
                    {
                        if (control is System.Windows.Forms.RadioButton radioButton)
                        {
                            radioButton.Checked = item.Value;
                        }
                    }
                }
            }

            // Background anchor settings
            if (form is MDIParent1 mdiParentForAnchors)
            {
                // Justification settings are applied before the background anchors and single-L3
                // flags.
                mdiParentForAnchors.ApplyJustificationSettings();

                ApplyBackgroundAnchorSessionValues(mdiParentForAnchors);
                ApplySingleL3SessionValues(mdiParentForAnchors);
            }

            // QR placement restore
            if (form is MDIParent1 mdiParentForQR &&
                mdiParentForQR.ndiBehaviorInstance != null &&
                !string.IsNullOrWhiteSpace(SessionQRLocation) &&
                Enum.TryParse(SessionQRLocation, out QRCodeLocation savedQrLocation))
            {
                // The placement is set on the rendering instance, the menu check marks are synced,
                // and the rendering instance is flagged for a redraw. Text that doesn't parse
                // leaves the placement as it is.
                mdiParentForQR.ndiBehaviorInstance.QRLocation = savedQrLocation;
                mdiParentForQR.SyncQRLocationMenuItems(savedQrLocation);
                mdiParentForQR.ndiBehaviorInstance.isNewDataAvailable = true;
            }

            // ComboBoxes
            foreach (var item in UIControlValues.ComboBoxValues)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    foreach (Control control in FindControl(form, item.Key))
                    {
                        if (control is ComboBox comboBox)
                        {
                            // Combo boxes get their text before the stack-width step below. That
                            // step then overwrites the preferences panel's width combos with the
                            // resolved values.
                            comboBox.Text = item.Value;
                        }
                    }
                }
            }

            if (form is MDIParent1 mdiParentForLayout)
            {
                ApplyStackWidthSessionValues(mdiParentForLayout);
                ApplyTopItemIdleLipSessionValue(mdiParentForLayout);
            }

            // Hotkey buttons
            foreach (var item in UIControlValues.ButtonValues)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    // Only the first control found is used. On the main window the caption goes
                    // through SetHotkeyButtonText; elsewhere it is set on the button directly.
                    Control[] allItems = FindControl(form, item.Key);
                    if (allItems.Length > 0)
                    {
                        Control control = allItems[0];
                        if (control is System.Windows.Forms.Button button)
                        {
                            if (form is MDIParent1 mdiParentForHotkey)
                                mdiParentForHotkey.SetHotkeyButtonText(button.Name, item.Value);
                            else
                                button.Text = item.Value;
                        }
                    }
                }
            }

            // Optional legacy track-bar state restore.
            if (UIControlValues.TrackBarValues != null)
            {
                foreach (var item in UIControlValues.TrackBarValues)
                {
                    if (!string.IsNullOrEmpty(item.Key))
                    {
                        // Every track bar found with the saved name receives the stored integer.
                        foreach (Control control in FindControl(form, item.Key))
                        {
                            if (control is System.Windows.Forms.TrackBar trackBar)
                            {
                                trackBar.Value = item.Value;
                            }
                        }
                    }
                }
            }

            if (form is MDIParent1 mdiParentForRotation)
            {
                // Rotation is restored after the other controls, from the eight dedicated fields.
                mdiParentForRotation.RestoreL3RotationSession(
                    SessionL3RotationFolderPath,
                    SessionL3RotationSelectedPaths,
                    SessionL3RotationIntervalMs,
                    SessionL3RotationTransitionMode,
                    SessionL3RotationActive,
                    SessionL3RotationRootFolderPath,
                    SessionL3RotationBuildPaths,
                    SessionL3RotationUsingBuildList);
            }

            // Restore Lower Third messages (only to MDIParent1, not to dialogs/preferences)
           if (UIControlValues != null && form is MDIParent1 mdiParentForL3)
           {
                // Restore current L3 text to live fields
                string currentL3 = !string.IsNullOrEmpty(SessionLowerThirdCurrent)
                     ? SessionLowerThirdCurrent
                     : (UIControlValues.TextBoxValues.TryGetValue("textBoxL3", out var l3Text) ? l3Text : "");
                // Precedence runs from the dedicated field, to the saved textBoxL3 entry, to
                // SessionLowerThirdDefault. The chosen text becomes both the window's default and
                // its current lower third.
                if (string.IsNullOrEmpty(currentL3))
                    currentL3 = SessionLowerThirdDefault ?? "";

                mdiParentForL3.LowerThirdDefault = currentL3;
                mdiParentForL3.LowerThirdCurrentText = currentL3;
                mdiParentForL3.HostWeb_Active = SessionHostWebActive;
                mdiParentForL3.HostWeb_Text1 = SessionHostWebText1 ?? "";
                mdiParentForL3.HostWeb_Text2 = SessionHostWebText2 ?? "";
                mdiParentForL3.HostWeb_Text3 = SessionHostWebText3 ?? "";

                foreach (Control control in FindControl(form, "textBoxL3"))
                {
                    if (control is TextBoxBase textBoxBase)
                        textBoxBase.Text = mdiParentForL3.LowerThirdCurrentText;
                }

                if (mdiParentForL3.TextBoxPhoneNumberMdi != null)
                    mdiParentForL3.TextBoxPhoneNumberMdi.Text = SessionPhoneNumber ?? mdiParentForL3.TextBoxPhoneNumberMdi.Text;

                if (mdiParentForL3.TextBoxHW1Mdi != null)
                    mdiParentForL3.TextBoxHW1Mdi.Text = mdiParentForL3.HostWeb_Text1;
                if (mdiParentForL3.TextBoxHW2Mdi != null)
                    mdiParentForL3.TextBoxHW2Mdi.Text = mdiParentForL3.HostWeb_Text2;
                if (mdiParentForL3.TextBoxHW3Mdi != null)
                    mdiParentForL3.TextBoxHW3Mdi.Text = mdiParentForL3.HostWeb_Text3;
                if (mdiParentForL3.TrackBarHWMdi != null)
                    mdiParentForL3.TrackBarHWMdi.Value = Math.Max(mdiParentForL3.TrackBarHWMdi.Minimum, Math.Min(mdiParentForL3.TrackBarHWMdi.Maximum, SessionHostWebSpeed));
                if (mdiParentForL3.CheckBoxHWMdi != null)
                    mdiParentForL3.CheckBoxHWMdi.Checked = mdiParentForL3.HostWeb_Active;

                // Restore L3 messages to list boxes
                foreach (Control control in FindControl(form, "listBoxL3Messages"))
                {
                    // An empty or null saved list leaves every listBoxL3Messages control
                    // unchanged.
                    if (control is ListBox listBoxMessages && SessionLowerThirdMessages != null && SessionLowerThirdMessages.Count > 0)
                    {
                        listBoxMessages.Items.Clear();
                        foreach (var msg in SessionLowerThirdMessages)
                        {
                            listBoxMessages.Items.Add(msg);
                        }
                    }
                }
                
                // Also restore to L3SelectionList only on MDIParent1 (not on dialogs/preferences)
                if (SessionLowerThirdMessages != null && SessionLowerThirdMessages.Count > 0)
                {
                    // The selection list is created if missing, otherwise emptied, then refilled
                    // in saved order.
                    if (mdiParentForL3.LowerThirdSelectionList == null)
                    {
                        mdiParentForL3.LowerThirdSelectionList = new ArrayList();
                    }
                    else
                    {
                        mdiParentForL3.LowerThirdSelectionList.Clear();
                    }

                    foreach (var msg in SessionLowerThirdMessages)
                    {
                        mdiParentForL3.LowerThirdSelectionList.Add(msg);
                    }
                }

                // Optional branding paths for session parity.
                string setMainLogo;
                // A saved MainLogoPath entry goes to the window box, to the preferences box and
                // preview while that panel is alive, and to the rendering instance. Image load
                // errors are written to the console and don't stop the restore.
                if (UIControlValues.TextBoxValues.TryGetValue("MainLogoPath", out setMainLogo))
                {
                    if (mdiParentForL3.MainLogoPath != null)
                    {
                        mdiParentForL3.MainLogoPath.Text = setMainLogo;
                    }

                    if (mdiParentForL3.preferencesControl != null && !mdiParentForL3.preferencesControl.IsDisposed && mdiParentForL3.preferencesControl.MainLogoPath != null)
                    {
                        mdiParentForL3.preferencesControl.MainLogoPath.Text = setMainLogo;
                        mdiParentForL3.preferencesControl.UpdateMainLogoPreview(setMainLogo);
                    }

                    mdiParentForL3.ndiBehaviorInstance.MainLogoPath = setMainLogo;
                    try
                    {
                        mdiParentForL3.ndiBehaviorInstance.LoadAndInitializeLogoImages(setMainLogo);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error loading logo images: " + ex.Message);
                    }
                }

                string setClockLogo;
                // The clock logo follows the same path as the main logo, except that no images are
                // loaded on the rendering instance.
                if (UIControlValues.TextBoxValues.TryGetValue("ClockLogoPath", out setClockLogo))
                {
                    if (mdiParentForL3.ClockLogoPath != null)
                    {
                        mdiParentForL3.ClockLogoPath.Text = setClockLogo;
                    }

                    if (mdiParentForL3.preferencesControl != null && !mdiParentForL3.preferencesControl.IsDisposed && mdiParentForL3.preferencesControl.ClockLogoPath != null)
                    {
                        mdiParentForL3.preferencesControl.ClockLogoPath.Text = setClockLogo;
                        mdiParentForL3.preferencesControl.UpdateClockLogoPreview(setClockLogo);
                    }

                    mdiParentForL3.ndiBehaviorInstance.ClockLogoPath = setClockLogo;
                }
            }

            // Restore label values (paths, source labels)
            foreach (var item in UIControlValues.LabelValues)
            {
                string key = item.Key;
                string val = item.Value;

                // Computer-name and host labels name video sources. Each one sets its label and is
                // passed to RestoreNDISource on the main window. labelComputerNamePRV is skipped,
                // matching collection.
                if (key == "labelComputerName" || key == "labelComputerNamePRV" || key == "labelMiscHost" || key == "labelHCHost")
                {
                    if (key == "labelComputerNamePRV")
                        continue;
                    Control[] ctrlItems2 = FindControl(form, key);
                    if (ctrlItems2.Length > 0 && ctrlItems2[0] is Label lblCPU)
                    {
                        lblCPU.Text = val;
                    }
                    if (form is MDIParent1 mdiParentForSource)
                    {
                        mdiParentForSource.RestoreNDISource(key, val);
                    }
                    continue;
                }

                string labelText = val;
                var labels = FindControl(form, key);
                // Only the first control found with the key gets the text, and null becomes "".
                if (labels.Length > 0 && labels[0] is Label lbl)
                {
                    lbl.Text = labelText ?? "";
                }

                // Attempt to load image preview into related PictureBox for color bar paths
                if (!string.IsNullOrWhiteSpace(labelText) && File.Exists(labelText))
                {
                    // Mapping label key to picture box
                    // e.g. "labelTopStackPath" -> "pictureBoxTopStackGR" etc.
                    string suffix = key.Substring(5, key.Length - 5 - 4); // remove "label" + ending "Path"
                    // Example: "labelTopStackPath" (length 17) gives Substring(5, 8) = "TopStack",
                    // so the id is "pictureBoxTopStackGR". The four lines below remap keys whose
                    // picture box doesn't follow that pattern.
                    string pictureBoxId = "pictureBox" + suffix + "GR";

                    // Handle mismatches for some keys:
                    if (key == "labelDescBkgrndPath") pictureBoxId = "pictureBoxDescGR";
                    if (key == "labelAIHPath") pictureBoxId = "pictureBoxAddItemHGR";
                    if (key == "labelAIPath") pictureBoxId = "pictureBoxAddItemGR";
                    if (key == "labelDiscountBannerPath") pictureBoxId = "pictureBoxDiscountBanner";

                    try
                    {
                        Control[] pictureItems = FindControl(form, pictureBoxId);
                        if (pictureItems.Length > 0 && pictureItems[0] is PictureBox pictureBox)
                        {
                            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                            // Image.FromFile keeps the file open until the image is disposed.
                            // StretchImage fills the box whatever the image size.
                            pictureBox.Image = Image.FromFile(labelText);
                            pictureBox.Refresh();

                            // IMPORTANT: Force MDIParent1 to refresh the bar info!
                            if (form is MDIParent1 mdiParentForBar)
                            {
                                // The main window recomputes its bar information from the new
                                // image. The discount banner additionally refreshes the bar logic.
                                mdiParentForBar.UpdateBarInfoForPictureBox(pictureBox, labelText);
                                if (key == "labelDiscountBannerPath")
                                {
                                    mdiParentForBar.UpdateNDIBarsLogic();
                                }
                            }
                        }

                        // Update any companion Label to display the path
                        string correspondingLabelId = "label" + suffix + "Path";
                        Control[] associatedLabelItems = FindControl(form, correspondingLabelId);
                        if (associatedLabelItems.Length > 0 && associatedLabelItems[0] is Label associatedLabel)
                        {
                            associatedLabel.Text = labelText;
                        }
                    }
                    catch (FileNotFoundException fnfEx)
                    {
                        Console.WriteLine(fnfEx.Message, "Error");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message, "Error");
                    }
                }
            }

            // Apply format state if relevant
            if (form is MDIParent1 mdiParentForFinal && !string.IsNullOrEmpty(SessionFormat))
            {
                // Re-applied last, so the format holds after every control change above.
                mdiParentForFinal.ApplyFormatText(SessionFormat);
            }

            // Font settings restoration
            if (FontSettings != null && form is MDIParent1 mdiParentForFonts)
            {
                if (!string.IsNullOrEmpty(FontSettings.SelectedFontFamily) && mdiParentForFonts.ComboBoxFonts != null)
                {
                    // Matches by font name, ignoring case. No match leaves the current selection
                    // unchanged.
                    int selectedFontIndex = -1;
                    for (int i = 0; i < mdiParentForFonts.ComboBoxFonts.Items.Count; i++)
                    {
                        object item = mdiParentForFonts.ComboBoxFonts.Items[i];
                        string itemName = item is FontFamily family ? family.Name : item.ToString();
                        if (itemName.Equals(FontSettings.SelectedFontFamily, StringComparison.OrdinalIgnoreCase))
                        {
                            selectedFontIndex = i;
                            break;
                        }
                    }

                    if (selectedFontIndex >= 0)
                    {
                        mdiParentForFonts.ComboBoxFonts.SelectedIndex = selectedFontIndex;
                    }
                }

                // Map font size property names to their size combo box control names.
                Dictionary<string, string> comboBoxMap = new Dictionary<string, string>
                {
                    { "TSFontSize", "CTSSize" },
                    { "ItemNumFontSize", "CINSize" },
                    { "DescFontSize", "CDSize" },
                    { "PriceHeaderFontSize", "CPHSize" },
                    { "PriceFontSize", "CPSize" },
                    { "CTIFontSize", "CTISize" },
                    { "SpecialHeaderFontSize", "CSPHSize" },
                    { "SpecialPriceFontSize", "CSPSize" },
                    { "AddItemHeaderFontSize", "CAIHSize" },
                    { "AddItemPriceFontSize", "CAISize" },
                    { "L3FontSize", "CL3Size" },
                    { "PhoneFontSize", "CPHONSize" },
                    { "WebFontSize", "CWebSize" },
                    { "TopCrawlFontSize", "CTCSize" },
                    { "CrawlFontSize", "CCrawlSize" },
                    { "ClockFontSize", "CClockSize" },
                    { "BottomMessageFontSize", "CBMSize" },
                    { "Increment1FontSize", "CINC1Size" },
                    { "Increment2FontSize", "CINC2Size" },
                    { "ListHeaderFontSize", "CLHSize" },
                    { "ListPriceFontSize", "CLPSize" }
                };

                // Each size is written to the NDIBehavior property of that name by reflection.
                // Failures, such as a wrong type or a missing rendering instance, are swallowed.
                if (FontSettings.ElementFontSizes != null && FontSettings.ElementFontSizes.Count > 0)
                {
                    foreach (var kvp in FontSettings.ElementFontSizes)
                    {
                        try
                        {
                            System.Reflection.PropertyInfo propInfo = typeof(NDIBehavior).GetProperty(kvp.Key);
                            if (propInfo != null)
                            {
                                propInfo.SetValue(mdiParentForFonts.ndiBehaviorInstance, kvp.Value);
                            }
                        }
                        catch { }

                        if (mdiParentForFonts.sizingComboBoxes != null && mdiParentForFonts.sizingComboBoxes.ContainsKey(kvp.Key))
                        {
                            ComboBox comboBox = mdiParentForFonts.sizingComboBoxes[kvp.Key];

                            // Items are compared as boxed floats. A size missing from the combo is
                            // added before it is selected.
                            if (!comboBox.Items.Contains(kvp.Value))
                            {
                                comboBox.Items.Add(kvp.Value);
                            }
                            comboBox.SelectedItem = kvp.Value;
                        }

                        // The property name is mapped to its size combo control, which is searched
                        // with FindControl and given the number as text. Example: "L3FontSize" →
                        // "CL3Size".
                        if (comboBoxMap.TryGetValue(kvp.Key, out string comboControlName))
                        {
                            Control[] controlsArray = FindControl(mdiParentForFonts, comboControlName);
                            if (controlsArray.Length > 0 && controlsArray[0] is ComboBox comboBox)
                            {
                                comboBox.Text = kvp.Value.ToString();
                            }
                        }
                    }
                }
            }
        }
        // Load from file
        public static SessionData LoadFromFile(string filePath)
        {
            // A missing file throws FileNotFoundException. Read and parse errors also propagate to
            // the caller, unlike in SaveToFile.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Session file not found.");
            }
            string json = File.ReadAllText(filePath);
            // Members absent from the JSON keep their initialiser values from the constructor
            // path.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SessionData>(json);
        }

        // Gather image files from directory
        private static string[] GetImageFilesFromDirectory(string directoryPath)
        {
            // Retrieve .jpg / .png from a directory
            if (Directory.Exists(directoryPath))
            {
                // Matches .jpg and .png endings in any case, but not .jpeg. A missing folder
                // returns an empty array.
                return Directory.GetFiles(directoryPath, "*.*")
                    .Where(file => file.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
                                   file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                    .ToArray();
            }
            return Array.Empty<string>();
        }

        // Save data to file
        public void SaveToFile(string filePath)
        {
            try
            {
                // Both removals change this instance's own dictionary before it is serialised, so
                // the entries are gone from memory as well as from the file.
                UIControlValues?.TextBoxValues?.Remove("textBoxLowerThirdDefault");

                if (UIControlValues?.TextBoxValues != null &&
                    UIControlValues.TextBoxValues.TryGetValue("TextBoxItemNumber", out string itemNumberValue) &&
                    IsPlaceholderItemNumberValue("TextBoxItemNumber", itemNumberValue))
                {
                    UIControlValues.TextBoxValues.Remove("TextBoxItemNumber");
                }

                // Serialize the object to JSON using Newtonsoft.Json
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

                // Save the JSON string to the file
                File.WriteAllText(filePath, json);
            }
            catch (Exception ex)
            {
                // Failures are reported to the console and in a dialog rather than thrown, so
                // callers can't tell from a return value whether the write succeeded.
                Console.WriteLine("Error saving session data to file: " + ex.Message);
                BrineTra.QUARILIXMessageDialog.Show("Error saving session data: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
