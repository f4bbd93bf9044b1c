/*
 * Handles the preferences form's live exchange rates and its background, stack-width and single-L3
 * controls, keeping them in step with the main form and its exchange-rate dialog. A fetch reads
 * the selected currency codes and requests rates from a Frankfurter-style JSON endpoint. It writes
 * the rates into the rate text boxes, derives offset-adjusted rates, updates the status label and
 * copies the values to the dialog. The other handlers push user changes to the main form, refresh
 * the background preview and mark the preferences dirty. The public setters and sync methods set
 * the shared suppressDirtyTracking flag while they load values, so those same handlers skip
 * pushing the values back and marking dirty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data.SQLite;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NPOI.XWPF.UserModel;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        /// <summary>
        /// Title labels are 22 px high with a bold 10 pt font, and other labels are 18 px with an
        /// 8.25 pt font. Each call creates a new Font instance.
        /// </summary>
        private Label CreateExchangeLabel(string text, int x, int y, int width, bool isTitle = false)
        {
            return new Label
            {
                AutoSize = false,
                Location = new Point(x, y),
                Size = new Size(width, isTitle ? 22 : 18),
                Text = text,
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                Font = isTitle
                    ? new Font("Segoe UI", 10F, FontStyle.Bold)
                    : new Font("Segoe UI", 8.25F, FontStyle.Regular),
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        /// <summary>
        /// Builds a flat, dark, 28x22 checkbox with button appearance, so it looks like a small
        /// toggle button rather than a tick box.
        /// </summary>
        private CheckBox CreateExchangeToggle(string name, int x, int y)
        {
            return new CheckBox
            {
                Name = name,
                Appearance = Appearance.Button,
                BackColor = Color.FromArgb(90, 90, 90),
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 6.75F),
                ForeColor = Color.White,
                Location = new Point(x, y),
                Margin = new Padding(1),
                Size = new Size(28, 22),
                Text = "o",
                TextAlign = ContentAlignment.MiddleCenter,
                UseVisualStyleBackColor = false
            };
        }

        /// <summary>
        /// DropDownList style keeps the user to the supplied items, which are added after the
        /// control is built.
        /// </summary>
        private ComboBox CreateExchangeCombo(string name, int x, int y, string[] items)
        {
            var combo = new ComboBox
            {
                Name = name,
                BackColor = Color.FromArgb(90, 90, 90),
                DropDownStyle = ComboBoxStyle.DropDownList,
                FlatStyle = FlatStyle.Flat,
                ForeColor = Color.White,
                Location = new Point(x, y),
                Size = new Size(59, 24)
            };
            combo.Items.AddRange(items);
            return combo;
        }

        private TextBox CreateExchangeTextBox(string name, int x, int y, bool readOnly = false)
        {
            return new TextBox
            {
                Name = name,
                BackColor = Color.FromArgb(90, 90, 90),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 9.75F),
                ForeColor = Color.White,
                Location = new Point(x, y),
                ReadOnly = readOnly,
                Size = new Size(57, 22)
            };
        }

        /// <summary>
        /// Copies the dialog's settings into this form only when the dialog exists, is not
        /// disposed, and every exchange control here is still blank or unchecked, so values already
        /// entered in preferences are never overwritten.
        /// </summary>
        private void SyncExchangeRateControlsFromDialog()
        {
            if (mainForm?.exchangeRateDialog == null || mainForm.exchangeRateDialog.IsDisposed)
            {
                return;
            }

            if (HasExchangeRateControlValues())
            {
                return;
            }

            var dialog = mainForm.exchangeRateDialog;
            checkBoxConversion.Checked = dialog.checkBoxConversion.Checked;
            checkBoxShowConv1.Checked = dialog.checkBoxShowConv1.Checked;
            checkBoxShowConv2.Checked = dialog.checkBoxShowConv2.Checked;
            comboBoxOffset.Text = dialog.comboBoxOffset.Text;
            comboBoxConversionListP.Text = dialog.comboBoxConversionListP.Text;
            comboBoxConversionList.Text = dialog.comboBoxConversionList.Text;
            comboBoxConversionList1.Text = dialog.comboBoxConversionList1.Text;
            textBoxEXRate.Text = dialog.textBoxEXRate.Text;
            textBoxEXRate1.Text = dialog.textBoxEXRate1.Text;
            textBoxOffset.Text = dialog.textBoxOffset.Text;
            textBoxOffset1.Text = dialog.textBoxOffset1.Text;
        }

        /// <summary>
        /// Returns true as soon as any of the three checkboxes is checked or any of the eight combo
        /// or text fields holds non-whitespace text.
        /// </summary>
        private bool HasExchangeRateControlValues()
        {
            return checkBoxConversion.Checked ||
                checkBoxShowConv1.Checked ||
                checkBoxShowConv2.Checked ||
                !string.IsNullOrWhiteSpace(comboBoxOffset.Text) ||
                !string.IsNullOrWhiteSpace(comboBoxConversionListP.Text) ||
                !string.IsNullOrWhiteSpace(comboBoxConversionList.Text) ||
                !string.IsNullOrWhiteSpace(comboBoxConversionList1.Text) ||
                !string.IsNullOrWhiteSpace(textBoxEXRate.Text) ||
                !string.IsNullOrWhiteSpace(textBoxEXRate1.Text) ||
                !string.IsNullOrWhiteSpace(textBoxOffset.Text) ||
                !string.IsNullOrWhiteSpace(textBoxOffset1.Text);
        }

        /// <summary>
        /// The event handler only awaits the fetch, which reports its failures through the label
        /// and a warning dialog.
        /// </summary>
        private async void buttonFetchExchangeRates_Click(object sender, EventArgs e)
        {
            await FetchLiveExchangeRatesAsync();
        }

        /// <summary>
        /// The rate boxes must be filled before UpdateExchangeOffsetFields runs, and offsets must
        /// be filled before the label is built, because each step reads the text written by the
        /// step before it.
        /// </summary>
        private async Task FetchLiveExchangeRatesAsync()
        {
            // Codes are trimmed and upper-cased so that, for example, " usd" and "USD" compare
            // equal in every later check.
            var primaryCurrency = NormalizeCurrencyCode(comboBoxConversionListP.Text);
            var targetCurrency1 = NormalizeCurrencyCode(comboBoxConversionList.Text);
            var targetCurrency2 = NormalizeCurrencyCode(comboBoxConversionList1.Text);

            // "NONE" is treated the same as an empty selection, and without a primary currency no
            // request is made.
            if (string.IsNullOrWhiteSpace(primaryCurrency) || primaryCurrency == "NONE")
            {
                SetCurrentRateLabel("Select a primary currency before fetching live rates.", true);
                return;
            }

            // Only distinct targets that differ from the primary are requested. With primary EUR
            // and targets USD and USD, the list is ["USD"]. With targets EUR and NONE, it is
            // empty.
            var targetCurrencies = new List<string>();
            AddTargetCurrency(targetCurrencies, targetCurrency1, primaryCurrency);
            AddTargetCurrency(targetCurrencies, targetCurrency2, primaryCurrency);

            // No request is needed here: a target equal to the primary gets a rate of 1, while
            // blank or NONE targets keep their existing text because ApplyFetchedRate skips them.
            if (targetCurrencies.Count == 0)
            {
                ApplyFetchedRate(targetCurrency1, primaryCurrency, 1m, textBoxEXRate);
                ApplyFetchedRate(targetCurrency2, primaryCurrency, 1m, textBoxEXRate1);
                UpdateExchangeOffsetFields();
                SetCurrentRateLabel(primaryCurrency + ": selected targets match primary currency.", false);
                MarkDirty();
                return;
            }

            // The original caption is saved so the finally block can restore it, and the button
            // stays disabled while the request is awaited so a second click cannot start another
            // fetch.
            var previousButtonText = buttonFetchExchangeRates.Text;
            buttonFetchExchangeRates.Enabled = false;
            buttonFetchExchangeRates.Text = "FETCHING...";
            SetCurrentRateLabel("Fetching live exchange rates...", false);

            try
            {
                // The OR adds TLS 1.2 to the process-wide protocol set and keeps any flags already
                // enabled.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                // The endpoint comes from the app setting, or the default Frankfurter URL when the
                // setting is absent. With primary EUR and targets USD and GBP, the query is
                // "?from=EUR&to=USD%2CGBP", because EscapeDataString also escapes the comma.
                var url =
                    (System.Configuration.ConfigurationManager.AppSettings["TVGINDI_ExchangeRateEndpoint"] ?? "https://api.frankfurter.app/latest") + "?from=" +
                    Uri.EscapeDataString(primaryCurrency) +
                    "&to=" +
                    Uri.EscapeDataString(string.Join(",", targetCurrencies));

                // GetStringAsync throws on a non-success HTTP status, so that failure also ends in
                // the catch block below.
                var response = await ExchangeRateHttpClient.GetStringAsync(url);
                var rates = ParseFrankfurterRates(response);

                // A requested target that is absent from the response gets 0 from
                // GetRateForTarget, and its box then shows "0".
                ApplyFetchedRate(
                    targetCurrency1,
                    primaryCurrency,
                    GetRateForTarget(rates, targetCurrency1, primaryCurrency),
                    textBoxEXRate);
                ApplyFetchedRate(
                    targetCurrency2,
                    primaryCurrency,
                    GetRateForTarget(rates, targetCurrency2, primaryCurrency),
                    textBoxEXRate1);

                // Offsets are recalculated from the new rate texts before the dialog copy and the
                // label, since both of those read the offset boxes.
                UpdateExchangeOffsetFields();
                SyncFetchedExchangeRatesToDialog();
                SetCurrentRateLabel(
                    BuildCurrentRateLabel(primaryCurrency, targetCurrency1, targetCurrency2),
                    false);
                MarkDirty();
            }
            catch (Exception ex)
            {
                // Any exception, including invalid JSON or a non-numeric rate value, lands here
                // and is shown in both the label and a warning dialog with the exception message.
                SetCurrentRateLabel("Live rate fetch failed.", true);
                QUARILIXMessageDialog.Show(
                    "Could not fetch live exchange rates.\r\n\r\n" + ex.Message,
                    "Exchange Rate",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    this);
            }
            finally
            {
                // Runs on success and on failure, so the button is always re-enabled with its
                // original caption.
                buttonFetchExchangeRates.Enabled = true;
                buttonFetchExchangeRates.Text = previousButtonText;
            }
        }

        /// <summary>
        /// Skips blank, NONE, primary and already-listed codes, so the list holds at most two
        /// distinct codes, each different from the primary.
        /// </summary>
        private static void AddTargetCurrency(List<string> targets, string targetCurrency, string primaryCurrency)
        {
            if (string.IsNullOrWhiteSpace(targetCurrency) ||
                targetCurrency == "NONE" ||
                targetCurrency == primaryCurrency ||
                targets.Contains(targetCurrency))
            {
                return;
            }

            targets.Add(targetCurrency);
        }

        /// <summary>
        /// Expects a root object with a "rates" object mapping codes to numbers, such as
        /// {"rates":{"USD":1.0845}}. JObject.Parse throws on invalid JSON, and Value&lt;decimal&gt;
        /// throws on a non-numeric value.
        /// </summary>
        private static Dictionary<string, decimal> ParseFrankfurterRates(string response)
        {
            var json = JObject.Parse(response);
            var ratesObject = json["rates"] as JObject;
            var rates = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);

            // When "rates" is missing or is not an object, an empty dictionary is returned, so
            // every requested target later resolves to 0.
            if (ratesObject == null)
            {
                return rates;
            }

            foreach (var property in ratesObject.Properties())
            {
                // Keys are normalized and the dictionary ignores case, so a lookup with an
                // upper-cased target matches whatever case the response used.
                rates[NormalizeCurrencyCode(property.Name)] = property.Value.Value<decimal>();
            }

            return rates;
        }

        private static decimal GetRateForTarget(
            Dictionary<string, decimal> rates,
            string targetCurrency,
            string primaryCurrency)
        {
            // Blank, NONE or same-as-primary targets need no lookup and count as a rate of 1.
            if (string.IsNullOrWhiteSpace(targetCurrency) ||
                targetCurrency == "NONE" ||
                targetCurrency == primaryCurrency)
            {
                return 1m;
            }

            // Returns 0 when the response did not include the target.
            return rates.TryGetValue(targetCurrency, out var rate) ? rate : 0m;
        }

        private static void ApplyFetchedRate(
            string targetCurrency,
            string primaryCurrency,
            decimal rate,
            TextBox targetTextBox)
        {
            // A null box or a blank or NONE target leaves the box's existing text untouched.
            if (targetTextBox == null ||
                string.IsNullOrWhiteSpace(targetCurrency) ||
                targetCurrency == "NONE")
            {
                return;
            }

            // A target equal to the primary always shows "1", whatever rate was passed in.
            targetTextBox.Text = FormatExchangeRate(targetCurrency == primaryCurrency ? 1m : rate);
        }

        /// <summary>
        /// Each offset box is derived only from its own rate box and the shared offset percentage.
        /// Null checks allow either control to be absent.
        /// </summary>
        private void UpdateExchangeOffsetFields()
        {
            if (textBoxOffset != null)
            {
                textBoxOffset.Text = CalculateOffsetRateText(textBoxEXRate?.Text);
            }

            if (textBoxOffset1 != null)
            {
                textBoxOffset1.Text = CalculateOffsetRateText(textBoxEXRate1?.Text);
            }
        }

        /// <summary>
        /// The offset is subtracted as percent/100 rather than multiplied. With rate "1.0845" and
        /// offset "2", the result is 1.0845 − 0.02 = 1.0645. With rate 0.01 and offset 5, −0.04 is
        /// clamped to "0". An unparseable rate gives "", and an unparseable offset leaves the rate
        /// unchanged.
        /// </summary>
        private string CalculateOffsetRateText(string rateText)
        {
            decimal rate;
            if (!TryParseDecimal(rateText, out rate))
            {
                return "";
            }

            decimal offsetPercent;
            if (TryParseDecimal(comboBoxOffset.Text, out offsetPercent))
            {
                rate -= offsetPercent / 100m;
            }

            return FormatExchangeRate(Math.Max(0m, rate));
        }

        /// <summary>
        /// Returns "" for a blank or NONE target, or when there is no rate text. When the final
        /// rate differs, both rates are shown, as in "EUR -&gt; USD live 1.0845 / final 1.0645".
        /// Otherwise it gives "EUR -&gt; USD 1.0845".
        /// </summary>
        private static string BuildRatePart(
            string primaryCurrency,
            string targetCurrency,
            string rateText,
            string finalRateText)
        {
            if (string.IsNullOrWhiteSpace(targetCurrency) ||
                targetCurrency == "NONE" ||
                string.IsNullOrWhiteSpace(rateText))
            {
                return "";
            }

            if (!string.IsNullOrWhiteSpace(finalRateText) && finalRateText != rateText)
            {
                return primaryCurrency + " -> " + targetCurrency + " live " + rateText +
                    " / final " + finalRateText;
            }

            return primaryCurrency + " -> " + targetCurrency + " " + rateText;
        }

        /// <summary>
        /// Empty parts are dropped before joining, so a single target gives one line without a
        /// stray newline. When both parts are empty, a generic success message is used instead.
        /// </summary>
        private string BuildCurrentRateLabel(
            string primaryCurrency,
            string targetCurrency1,
            string targetCurrency2)
        {
            var first = BuildRatePart(primaryCurrency, targetCurrency1, textBoxEXRate.Text, textBoxOffset.Text);
            var second = BuildRatePart(primaryCurrency, targetCurrency2, textBoxEXRate1.Text, textBoxOffset1.Text);
            var text = string.Join(Environment.NewLine, new[] { first, second }
                .Where(part => !string.IsNullOrWhiteSpace(part)));

            return string.IsNullOrWhiteSpace(text)
                ? "Live exchange rates updated."
                : text;
        }

        /// <summary>
        /// Errors are drawn in a light red and other messages in blue. Nothing happens when the
        /// label control is absent.
        /// </summary>
        private void SetCurrentRateLabel(string text, bool isError = false)
        {
            if (labelCurrRate == null)
            {
                return;
            }

            labelCurrRate.Text = text;
            labelCurrRate.ForeColor = isError
                ? Color.FromArgb(255, 120, 120)
                : Color.FromArgb(48, 159, 242);
        }

        /// <summary>
        /// Pushes the currency selections, rates and offsets to the dialog. The three checkboxes
        /// and the offset-percentage combo are not copied, although
        /// SyncExchangeRateControlsFromDialog reads them.
        /// </summary>
        private void SyncFetchedExchangeRatesToDialog()
        {
            if (mainForm?.exchangeRateDialog == null || mainForm.exchangeRateDialog.IsDisposed)
            {
                return;
            }

            var dialog = mainForm.exchangeRateDialog;
            dialog.comboBoxConversionListP.Text = comboBoxConversionListP.Text;
            dialog.comboBoxConversionList.Text = comboBoxConversionList.Text;
            dialog.comboBoxConversionList1.Text = comboBoxConversionList1.Text;
            dialog.textBoxEXRate.Text = textBoxEXRate.Text;
            dialog.textBoxEXRate1.Text = textBoxEXRate1.Text;
            dialog.textBoxOffset.Text = textBoxOffset.Text;
            dialog.textBoxOffset1.Text = textBoxOffset1.Text;
        }

        /// <summary>
        /// Null becomes "", so callers can compare the result without null checks.
        /// </summary>
        private static string NormalizeCurrencyCode(string currencyCode)
        {
            return (currencyCode ?? "")
                .Trim()
                .ToUpperInvariant();
        }

        /// <summary>
        /// The invariant culture is tried first. The current culture is used only when invariant
        /// parsing fails. Signs, spaces and currency symbols are accepted; group separators are
        /// accepted only by the current-culture parse.
        /// </summary>
        private static bool TryParseDecimal(string value, out decimal result)
        {
            // "1.5" parses on the first, invariant attempt. "1,5" fails that attempt because
            // thousands separators are excluded there, and under a culture that uses a comma as
            // its decimal separator it then parses as 1.5.
            return decimal.TryParse(
                value,
                NumberStyles.Any & ~NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture,
                out result) ||
                decimal.TryParse(
                    value,
                    NumberStyles.Any,
                    CultureInfo.CurrentCulture,
                    out result);
        }

        /// <summary>
        /// Formats with at most four decimals, trailing zeros dropped and always a "." separator:
        /// 1.08450 becomes "1.0845", 1.23456 becomes "1.2346", and 2 becomes "2".
        /// </summary>
        private static string FormatExchangeRate(decimal rate)
        {
            return rate.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Assigns the three fields to labels that are found by name or newly created, so the
        /// fields refer to real controls after this call.
        /// </summary>
        private void EnsureAltBackgroundPathLabels()
        {
            labelDescAltPath = EnsureHiddenPathLabel("labelDescAltPath");
            labelPriceAltPath = EnsureHiddenPathLabel("labelPriceAltPath");
            labelDiscountBannerPath = EnsureHiddenPathLabel("labelDiscountBannerPath");
        }

        /// <summary>
        /// Searches the whole control tree by name and reuses a match. Otherwise it adds an empty,
        /// invisible label to panelBackgrounds, or to the form itself when that panel is null.
        /// </summary>
        private Label EnsureHiddenPathLabel(string name)
        {
            var existing = this.Controls.Find(name, true).OfType<Label>().FirstOrDefault();
            if (existing != null)
            {
                return existing;
            }

            var label = new Label
            {
                Name = name,
                Text = "",
                Visible = false,
                AutoSize = true
            };

            (panelBackgrounds != null ? (Control)panelBackgrounds : this).Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Each handler is detached before it is attached, so calling this method more than once
        /// still leaves only one subscription per picture box.
        /// </summary>
        private void WireAltBackgroundPictureBoxes()
        {
            if (pictureBoxDescAltGR != null)
            {
                pictureBoxDescAltGR.DoubleClick -= BtnDescAltGr_Click;
                pictureBoxDescAltGR.DoubleClick += BtnDescAltGr_Click;
            }

            if (pictureBoxPriceAltGR != null)
            {
                pictureBoxPriceAltGR.DoubleClick -= BtnPriceAltGr_Click;
                pictureBoxPriceAltGR.DoubleClick += BtnPriceAltGr_Click;
            }

            if (pictureBoxDiscountBanner != null)
            {
                pictureBoxDiscountBanner.DoubleClick -= BtnDiscountBanner_Click;
                pictureBoxDiscountBanner.DoubleClick += BtnDiscountBanner_Click;
            }
        }

        /// <summary>
        /// Each pin property reads its radio pair and falls back to the given default when neither
        /// button is checked or the controls cannot be found.
        /// </summary>
        public bool L3BackgroundPinTop
        {
            get { return GetBackgroundAnchorTop("radio_L3_top", "radio_L3_bottom", true); }
        }

        public bool WebBackgroundPinTop
        {
            // The bottom button for Web is also looked up under the alternate name
            // "radio_Web_botom". Its default is bottom, as is the Crawl default.
            get { return GetBackgroundAnchorTop("radio_Web_top", "radio_Web_bottom", false, "radio_Web_botom"); }
        }

        public bool TopCrawlBackgroundPinTop
        {
            get { return GetBackgroundAnchorTop("radio_TC_top", "radio_TC_bottom", true); }
        }

        public bool CrawlBackgroundPinTop
        {
            get { return GetBackgroundAnchorTop("radio_Crawl_top", "radio_Crawl_bottom", false); }
        }

        /// <summary>
        /// The defaults passed here match those used by the pin properties: top for L3 and TC,
        /// bottom for Web and Crawl.
        /// </summary>
        private void WireBackgroundAnchorButtons()
        {
            ConfigureBackgroundAnchorPair("radio_L3_top", "radio_L3_bottom", true);
            ConfigureBackgroundAnchorPair("radio_Web_top", "radio_Web_bottom", false, "radio_Web_botom");
            ConfigureBackgroundAnchorPair("radio_TC_top", "radio_TC_bottom", true);
            ConfigureBackgroundAnchorPair("radio_Crawl_top", "radio_Crawl_bottom", false);
        }

        /// <summary>
        /// AutoCheck is turned off, so clicking a button does not toggle it by itself. The click
        /// delegates set both buttons explicitly, which keeps the pair mutually exclusive even when
        /// the two buttons are not in the same container.
        /// </summary>
        private void ConfigureBackgroundAnchorPair(
            string topName,
            string bottomName,
            bool defaultTop,
            params string[] bottomAliases)
        {
            var top = FindRadioButton(topName);
            // The bottom button is taken from the first name, among the main name and its aliases,
            // that resolves to a RadioButton.
            var bottom = FindRadioButton(new[] { bottomName }.Concat(bottomAliases ?? Enumerable.Empty<string>()).ToArray());
            if (top == null || bottom == null)
            {
                return;
            }

            top.AutoCheck = false;
            bottom.AutoCheck = false;

            // When neither button is checked, the default is applied with apply set to false, so
            // setup does not notify the main form or mark dirty.
            if (!top.Checked && !bottom.Checked)
            {
                SetBackgroundAnchorPair(top, bottom, defaultTop, false);
            }

            top.Click += delegate { SetBackgroundAnchorPair(top, bottom, true, true); };
            bottom.Click += delegate { SetBackgroundAnchorPair(top, bottom, false, true); };
        }

        /// <summary>
        /// When both buttons are checked, top wins, because it is tested first.
        /// </summary>
        private bool GetBackgroundAnchorTop(string topName, string bottomName, bool defaultTop, params string[] bottomAliases)
        {
            var top = FindRadioButton(topName);
            var bottom = FindRadioButton(new[] { bottomName }.Concat(bottomAliases ?? Enumerable.Empty<string>()).ToArray());

            if (top?.Checked == true)
            {
                return true;
            }

            if (bottom?.Checked == true)
            {
                return false;
            }

            return defaultTop;
        }

        /// <summary>
        /// Blank names are skipped, and the first name that matches a RadioButton anywhere in the
        /// tree wins. Returns null when no name matches.
        /// </summary>
        private RadioButton FindRadioButton(params string[] names)
        {
            foreach (var name in names.Where(n => !string.IsNullOrWhiteSpace(n)))
            {
                var found = this.Controls.Find(name, true).OfType<RadioButton>().FirstOrDefault();
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing when either button is null, and repaints both buttons on every call.
        /// </summary>
        private void SetBackgroundAnchorPair(RadioButton top, RadioButton bottom, bool pinTop, bool apply)
        {
            if (top == null || bottom == null)
            {
                return;
            }

            // The change is computed before assignment. For example, with top already checked,
            // bottom unchecked and pinTop true, changed is false, so clicking the active button
            // does not re-apply or mark dirty.
            var changed = top.Checked != pinTop || bottom.Checked == pinTop;
            top.Checked = pinTop;
            bottom.Checked = !pinTop;
            ApplyRadioButtonColors(new[] { top, bottom });

            if (apply && changed)
            {
                mainForm?.ApplyBackgroundAnchorFromPreferences(this);
                RefreshBackgroundPreview();
                MarkDirty();
            }
        }

        /// <summary>
        /// Loads all four pairs with apply set to false, so loading states never calls the main
        /// form, refreshes the preview or marks dirty.
        /// </summary>
        public void SetBackgroundAnchorStates(bool l3PinTop, bool webPinTop, bool topCrawlPinTop, bool crawlPinTop)
        {
            SetBackgroundAnchorPair(FindRadioButton("radio_L3_top"), FindRadioButton("radio_L3_bottom"), l3PinTop, false);
            SetBackgroundAnchorPair(FindRadioButton("radio_Web_top"), FindRadioButton("radio_Web_bottom", "radio_Web_botom"), webPinTop, false);
            SetBackgroundAnchorPair(FindRadioButton("radio_TC_top"), FindRadioButton("radio_TC_bottom"), topCrawlPinTop, false);
            SetBackgroundAnchorPair(FindRadioButton("radio_Crawl_top"), FindRadioButton("radio_Crawl_bottom"), crawlPinTop, false);
        }



        /// <summary>
        /// Every justification button shares one handler. The handlers are attached with += only,
        /// and the colours are then refreshed once to match the current checked states.
        /// </summary>
        private void WireJustificationButtons()
        {
            RadioButtonHLeft.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonHCenter.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonAIAlignementL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonAIAlignementC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonL3L.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonL3C.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonMainPriceL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonMainPriceC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonMainPriceR.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonTCAlignementL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonTCAlignementC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonDescAlignL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonDescAlignC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonIncrementAlignL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonIncrementAlignC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonBottomMessageAlignL.CheckedChanged += PreferenceJustification_CheckedChanged;
            RadioButtonBottomMessageAlignC.CheckedChanged += PreferenceJustification_CheckedChanged;
            RefreshJustificationButtonColors();
        }


        /// <summary>
        /// Handlers are detached before being attached so that repeated wiring does not double
        /// them. ApplyStackWidthControlState runs at the end so the controls match their current
        /// values before any change occurs.
        /// </summary>
        private void WireStackWidthControls()
        {
            ConfigureStackWidthComboBox(comboBoxMainStackWidth);
            ConfigureStackWidthComboBox(comboBoxLowerThirdStackWidth);

            comboBoxMainStackWidth.SelectedIndexChanged -= StackWidthPreferenceChanged;
            comboBoxMainStackWidth.SelectedIndexChanged += StackWidthPreferenceChanged;
            comboBoxMainStackWidth.TextChanged -= StackWidthPreferenceChanged;
            comboBoxMainStackWidth.TextChanged += StackWidthPreferenceChanged;

            comboBoxLowerThirdStackWidth.SelectedIndexChanged -= StackWidthPreferenceChanged;
            comboBoxLowerThirdStackWidth.SelectedIndexChanged += StackWidthPreferenceChanged;
            comboBoxLowerThirdStackWidth.TextChanged -= StackWidthPreferenceChanged;
            comboBoxLowerThirdStackWidth.TextChanged += StackWidthPreferenceChanged;

            checkBoxMainStackWidthAuto.CheckedChanged -= StackWidthPreferenceChanged;
            checkBoxMainStackWidthAuto.CheckedChanged += StackWidthPreferenceChanged;
            checkBoxLowerThirdStackWidthAuto.CheckedChanged -= StackWidthPreferenceChanged;
            checkBoxLowerThirdStackWidthAuto.CheckedChanged += StackWidthPreferenceChanged;
            checkBoxStackLink.CheckedChanged -= StackWidthPreferenceChanged;
            checkBoxStackLink.CheckedChanged += StackWidthPreferenceChanged;

            ApplyStackWidthControlState();
        }

        /// <summary>
        /// DropDown style allows typing a custom width in addition to the preset values. Presets
        /// are added only when missing, and a blank combo starts at "285".
        /// </summary>
        private void ConfigureStackWidthComboBox(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            foreach (var width in new[] { "285", "300", "320", "360", "400", "450", "500" })
            {
                if (!comboBox.Items.Contains(width))
                {
                    comboBox.Items.Add(width);
                }
            }

            if (string.IsNullOrWhiteSpace(comboBox.Text))
            {
                comboBox.Text = "285";
            }
        }

        /// <summary>
        /// ApplyStackWidthControlState runs even when suppression is on, so control state follows
        /// loaded values. The text changes made by SyncAutoStackWidthTextFromMain re-enter this
        /// handler, but they return early because that method sets suppression.
        /// </summary>
        private void StackWidthPreferenceChanged(object sender, EventArgs e)
        {
            ApplyStackWidthControlState();
            if (suppressDirtyTracking)
            {
                return;
            }

            mainForm?.ApplyStackWidthFromPreferences(this);
            SyncAutoStackWidthTextFromMain();
            RefreshBackgroundPreview();
            MarkDirty();
        }
        /// <summary>
        /// When both checkboxes are absent there is nothing to wire. Each checkbox that is present
        /// is detached and then attached, so only one subscription remains.
        /// </summary>
        private void WireSingleL3Controls()
        {
            if (checkBoxSingleL3 == null && checkBoxOverSingleL3 == null)
            {
                return;
            }

            if (checkBoxSingleL3 != null)
            {
                checkBoxSingleL3.CheckedChanged -= SingleL3PreferenceChanged;
                checkBoxSingleL3.CheckedChanged += SingleL3PreferenceChanged;
            }

            if (checkBoxOverSingleL3 != null)
            {
                checkBoxOverSingleL3.CheckedChanged -= SingleL3PreferenceChanged;
                checkBoxOverSingleL3.CheckedChanged += SingleL3PreferenceChanged;
            }
        }

        /// <summary>
        /// Only user changes reach the main form. Programmatic loads through SetSingleL3States or
        /// SetTopCrawlOverSingleL3State are filtered out by the suppression flag.
        /// </summary>
        private void SingleL3PreferenceChanged(object sender, EventArgs e)
        {
            if (suppressDirtyTracking)
            {
                return;
            }

            mainForm?.ApplySingleL3FromPreferences(this);
            RefreshBackgroundPreview();
            MarkDirty();
        }
/// <summary>
/// Does nothing when the toggle is absent, and detaches before attaching so repeated calls keep a
/// single handler.
/// </summary>
private void WireTopItemIdleLipControl()
        {
            if (toggleButtonTopItem == null)
            {
                return;
            }

            toggleButtonTopItem.CheckedChanged -= TopItemIdleLipPreferenceChanged;
            toggleButtonTopItem.CheckedChanged += TopItemIdleLipPreferenceChanged;
        }

        /// <summary>
        /// Follows the same pattern as the other preference handlers: skip while loading, otherwise
        /// apply to the main form, refresh the preview and mark dirty.
        /// </summary>
        private void TopItemIdleLipPreferenceChanged(object sender, EventArgs e)
        {
            if (suppressDirtyTracking)
            {
                return;
            }

            mainForm?.ApplyTopItemIdleLipFromPreferences(this);
            RefreshBackgroundPreview();
            MarkDirty();
        }

        /// <summary>
        /// The previous flag value is restored instead of false, so a call made while an outer load
        /// is already suppressing keeps that suppression. The finally block restores it even if
        /// setting Checked throws.
        /// </summary>
        public void SetTopItemIdleLipState(bool enabled)
        {
            if (toggleButtonTopItem == null)
            {
                return;
            }

            bool oldSuppress = suppressDirtyTracking;
            suppressDirtyTracking = true;
            try
            {
                toggleButtonTopItem.Checked = enabled;
            }
            finally
            {
                suppressDirtyTracking = oldSuppress;
            }
        }

        /// <summary>
        /// Sets the checkbox under suppression, so its CheckedChanged handler returns before
        /// touching the main form or the dirty state.
        /// </summary>
        public void SetTopCrawlOverSingleL3State(bool enabled)
        {
            if (checkBoxOverSingleL3 == null)
            {
                return;
            }

            bool oldSuppress = suppressDirtyTracking;
            suppressDirtyTracking = true;
            try
            {
                checkBoxOverSingleL3.Checked = enabled;
            }
            finally
            {
                suppressDirtyTracking = oldSuppress;
            }
        }

        /// <summary>
        /// Each checkbox is set only when present, and both changes share one suppression window.
        /// </summary>
        public void SetSingleL3States(bool combined, bool topCrawlOverSingleL3)
        {
            bool oldSuppress = suppressDirtyTracking;
            suppressDirtyTracking = true;
            try
            {
                if (checkBoxSingleL3 != null)
                {
                    checkBoxSingleL3.Checked = combined;
                }
                if (checkBoxOverSingleL3 != null)
                {
                    checkBoxOverSingleL3.Checked = topCrawlOverSingleL3;
                }
            }
            finally
            {
                suppressDirtyTracking = oldSuppress;
            }
        }


        /// <summary>
        /// Loads the widths, auto flags and link flag from ndiBehaviorInstance under suppression.
        /// Widths are formatted with the invariant culture. Nothing happens when the main form or
        /// that instance is missing.
        /// </summary>
        private void SyncStackWidthControlsFromMain()
        {
            if (mainForm?.ndiBehaviorInstance == null)
            {
                return;
            }

            bool oldSuppress = suppressDirtyTracking;
            suppressDirtyTracking = true;
            try
            {
                comboBoxMainStackWidth.Text = mainForm.ndiBehaviorInstance.MainStackWidth.ToString(CultureInfo.InvariantCulture);
                comboBoxLowerThirdStackWidth.Text = mainForm.ndiBehaviorInstance.LowerThirdStackWidth.ToString(CultureInfo.InvariantCulture);
                checkBoxMainStackWidthAuto.Checked = mainForm.ndiBehaviorInstance.MainStackWidthAuto;
                checkBoxLowerThirdStackWidthAuto.Checked = mainForm.ndiBehaviorInstance.LowerThirdStackWidthAuto;
                checkBoxStackLink.Checked = mainForm.ndiBehaviorInstance.StackWidthsLinkedForAltItem;
                ApplyStackWidthControlState();
            }
            finally
            {
                suppressDirtyTracking = oldSuppress;
            }
        }

        /// <summary>
        /// Only the combos whose Auto checkbox is checked are overwritten with the width the main
        /// form holds. Manually entered widths are left as typed.
        /// </summary>
        public void SyncAutoStackWidthTextFromMain()
        {
            if (mainForm?.ndiBehaviorInstance == null)
            {
                return;
            }

            bool oldSuppress = suppressDirtyTracking;
            suppressDirtyTracking = true;
            try
            {
                if (checkBoxMainStackWidthAuto?.Checked == true && comboBoxMainStackWidth != null)
                {
                    comboBoxMainStackWidth.Text = mainForm.ndiBehaviorInstance.MainStackWidth.ToString(CultureInfo.InvariantCulture);
                }

                if (checkBoxLowerThirdStackWidthAuto?.Checked == true && comboBoxLowerThirdStackWidth != null)
                {
                    comboBoxLowerThirdStackWidth.Text = mainForm.ndiBehaviorInstance.LowerThirdStackWidth.ToString(CultureInfo.InvariantCulture);
                }
            }
            finally
            {
                suppressDirtyTracking = oldSuppress;
            }
        }
    }
}
