/*
 * Connects the Preferences hub to the main window and to the renderer held in ndiBehaviorInstance:
 * background images, font sizes, font colours, alignment, anchors, stack widths, host-web text,
 * logos, lower-third rotation, message lists, bugs and description backgrounds. Most handlers copy
 * a hub value into a mirror control or field on this window, pass it to the renderer, then call
 * MarkGraphicsDataDirty; many also call AutosaveSessionData. Hub controls are looked up by name
 * through FindInPreferences, which yields null when the hub is missing or disposed, and the
 * dependent step is then skipped. The Backgrounds table ties each background picture box to its
 * path label and to the renderer image it sets. SyncToPreferencesControl works in the other
 * direction, copying this window's mirror state into the hub.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BrineTra
{
    /// <summary>
    /// What Preferences forwards to the main window and the apply/sync methods it calls; also the
    /// bug, description-background and lower-third state.
    /// </summary>
    public partial class MDIParent1
    {
        /// <summary>
        /// Background picture box of the Preferences backgrounds page, its path label and the
        /// renderer image it feeds.
        /// </summary>
        private static readonly Dictionary<string, (string label, Action<NDIBehavior, Bitmap> set)> Backgrounds =
            new Dictionary<string, (string, Action<NDIBehavior, Bitmap>)>
            {
                { "pictureBoxItemGR", ("labelItemPath", (n, b) => n.INImage = b) },
                { "pictureBoxDescGR", ("labelDescPath", (n, b) => n.DSImage = b) },
                { "pictureBoxDescAltGR", ("labelDescAltPath", (n, b) => n.DSAltImage = b) },
                { "pictureBoxPriceHGR", ("labelPriceHPath", (n, b) => n.PHImage = b) },
                { "pictureBoxPriceGR", ("labelPricePath", (n, b) => n.PRImage = b) },
                { "pictureBoxPriceAltGR", ("labelPriceAltPath", (n, b) => n.PRAltImage = b) },
                { "pictureBoxSpecialGR", ("labelSpecialPath", (n, b) => n.SPImage = b) },
                { "pictureBoxDiscountBanner", ("labelDiscountBannerPath", (n, b) => n.DiscountBannerImage = b) },
                { "pictureBoxAddItemHGR", ("labelAIHPath", (n, b) => n.AIHImage = b) },
                { "pictureBoxAddItemGR", ("labelAIPath", (n, b) => n.AIImage = b) },
                { "pictureBoxIncrement1GR", ("labelIncrement1Path", (n, b) => n.IC1Image = b) },
                { "pictureBoxIncrement2GR", ("labelIncrement2Path", (n, b) => n.IC2Image = b) },
                { "pictureBoxWebGR", ("labelWebPath", (n, b) => n.WBImage = b) },
                { "pictureBoxL3GR", ("labelL3Path", (n, b) => n.L3Image = b) },
                { "pictureBoxPhoneGR", ("labelPhonePath", (n, b) => n.FNImage = b) },
                { "pictureBoxSingleL3GR", ("labelSingleL3Path", (n, b) => n.SingleL3Image = b) },
                { "pictureBoxCrawlGR", ("labelCrawlPath", (n, b) => n.CRImage = b) },
                { "pictureBoxTopCrawlGR", ("labelTopCrawlPath", (n, b) => n.TEImage = b) },
                { "pictureBoxBottomMessageGR", ("labelBottomMessagePath", (n, b) => n.BMImage = b) },
                { "pictureBoxTopItemGR", ("labelTopItemPath", (n, b) => n.TIImage = b) },
                { "pictureBoxTopStackGR", ("labelTopStackPath", (n, b) => n.TSImage = b) },
                { "pictureBoxFeaturedGR", ("labelFeaturedPath", (n, b) => n.FHImage = b) },
                { "pictureBoxSpecialHGR", ("labelSpecialHPath", null) },
                { "pictureBoxListGR", (null, null) },
                { "pictureBoxListHGR", (null, null) },
            };

        /// <summary>
        /// Searches the whole Preferences tree (recursive Find) and takes the first control with
        /// this exact name. A null name, a missing hub or a disposed hub all yield null, so
        /// Backgrounds entries whose label is null need no extra check.
        /// </summary>
        private Control FindInPreferences(string name)
        {
            if (name == null || preferencesControl == null || preferencesControl.IsDisposed)
                return null;
            return preferencesControl.Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>A copy, so the file is not kept locked.</summary>
        private static Bitmap LoadBitmap(string path)
        {
            // Image.FromFile keeps its file open for as long as the image lives. Drawing it into a
            // new Bitmap and disposing the source releases the file at once. FromFile throws on a
            // missing file or an unreadable format, so the two label-driven appliers check
            // File.Exists before calling this.
            using (Image image = Image.FromFile(path))
                return new Bitmap(image);
        }

        /// <summary>
        /// Applies one background to the renderer only: the picture box's Name selects the
        /// Backgrounds entry and t is the image path. A null box, a name not in the table, an entry
        /// with no setter (for example pictureBoxListGR) or a path that is not an existing file all
        /// leave the renderer unchanged. Unlike UpdateNDIBarsLogic, this does not call
        /// MarkGraphicsDataDirty.
        /// </summary>
        public void UpdateBarInfoForPictureBox(PictureBox pb, string t)
        {
            if (pb != null && Backgrounds.TryGetValue(pb.Name, out var target) && target.set != null && File.Exists(t))
                target.set(ndiBehaviorInstance, LoadBitmap(t));
        }

        /// <summary>Applies every background path the Preferences labels hold to the renderer.</summary>
        public void UpdateNDIBarsLogic()
        {
            // Each entry is applied on its own, so one missing file skips only that layer.
            // pictureBoxListGR and pictureBoxListHGR have neither a label nor a setter, and
            // pictureBoxSpecialHGR has a label but no setter, so these three are never applied
            // here.
            foreach (var pair in Backgrounds)
            {
                if (pair.Value.set != null && FindInPreferences(pair.Value.label) is Label label && File.Exists(label.Text))
                    pair.Value.set(ndiBehaviorInstance, LoadBitmap(label.Text));
            }
            // Runs even when nothing was applied. With Preferences closed every label lookup
            // fails, and only the dirty flag is raised.
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>Shows a background in its Preferences picture box and label and applies it.</summary>
        public void SetBackgroundImage(string pictureBoxName, string path)
        {
            // The indexer throws KeyNotFoundException for a name that is not in Backgrounds. Every
            // PickBackground call in this file passes a key that is in the table.
            var target = Backgrounds[pictureBoxName];
            PictureBox pictureBox = FindInPreferences(pictureBoxName) as PictureBox;
            if (pictureBox != null)
            {
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox.Image = LoadBitmap(path);
            }
            // The label text is what UpdateNDIBarsLogic later reads back as the path, so the label
            // doubles as the stored setting. For pictureBoxListGR and pictureBoxListHGR the label
            // name is null, and no label is written.
            if (FindInPreferences(target.label) is Label label)
                label.Text = path;
            // The renderer gets its own LoadBitmap copy, separate from the preview's, so the two
            // never share one Bitmap instance. Entries with a null setter skip this step.
            if (target.set != null)
                target.set(ndiBehaviorInstance, LoadBitmap(path));
            // The autosave runs whether or not the entry has a renderer setter.
            AutosaveSessionData();
        }

        /// <summary>
        /// Shared by all the background buttons below. Cancelling the dialog changes nothing; on OK
        /// the whole SetBackgroundImage path runs.
        /// </summary>
        private void PickBackground(string pictureBoxName)
        {
            // The filter offers the same extensions that IsImageFile accepts. The dialog is owned
            // by the Preferences control when one is held, otherwise by this window.
            using (var dialog = new OpenFileDialog { Title = "Background image", Filter = "Image Files|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
            {
                if (dialog.ShowDialog((IWin32Window)preferencesControl ?? this) == DialogResult.OK)
                    SetBackgroundImage(pictureBoxName, dialog.FileName);
            }
        }

        /// <summary>
        /// Each handler names the picture box whose Backgrounds entry is updated. The top-stack box
        /// is picked by double-clicking the box itself rather than a button.
        /// </summary>
        public void BtnItemGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxItemGR"); }
        public void BtnBotMessGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxBottomMessageGR"); }
        public void BtnInc1Gr_Click(object sender, EventArgs e) { PickBackground("pictureBoxIncrement1GR"); }
        public void BtnInc2Gr_Click(object sender, EventArgs e) { PickBackground("pictureBoxIncrement2GR"); }
        public void BtnSpecialGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxSpecialGR"); }
        public void BtnSpecialHGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxSpecialHGR"); }
        public void BtnAddItemGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxAddItemGR"); }
        public void BtnAddItemHGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxAddItemHGR"); }
        public void BtnListGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxListGR"); }
        public void BtnListHGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxListHGR"); }
        public void BtnPriceGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxPriceGR"); }
        public void BtnPriceAltGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxPriceAltGR"); }
        public void BtnPriceHGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxPriceHGR"); }
        public void BtnDiscountBanner_Click(object sender, EventArgs e) { PickBackground("pictureBoxDiscountBanner"); }
        public void BtnCrawlGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxCrawlGR"); }
        public void BtnLL3Gr_Click(object sender, EventArgs e) { PickBackground("pictureBoxL3GR"); }
        public void BtnSingleL3Gr_Click(object sender, EventArgs e) { PickBackground("pictureBoxSingleL3GR"); }
        public void BtnTopCrawlGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxTopCrawlGR"); }
        public void ButtonWebGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxWebGR"); }
        public void BtnPhoneGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxPhoneGR"); }
        public void BtnTopItemGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxTopItemGR"); }
        public void BtnDescGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxDescGR"); }
        public void BtnDescAltGr_Click(object sender, EventArgs e) { PickBackground("pictureBoxDescAltGR"); }
        public void pictureBoxTopStack_DoubleClick(object sender, EventArgs e) { PickBackground("pictureBoxTopStackGR"); }

        #region Font sizes

        /// <summary>
        /// Passes the combo's text to the renderer. Three combos share another's handler, so the
        /// sender decides the property for them.
        /// </summary>
        private void ApplyFontSize(object sender, string property)
        {
            // Senders that are not a ComboBox are ignored.
            if (!(sender is ComboBox combo))
                return;
            // The sender's name overrides the property passed in. CTSSize, CAISize and CAIHSize
            // have no handler of their own below, so whichever shared handler fires still writes
            // TSFontSize, AddItemPriceFontSize or AddItemHeaderFontSize. For example, if CTSSize
            // fired CTISize_SelectedIndexChanged, "CTIFontSize" would arrive and be replaced by
            // "TSFontSize".
            if (combo.Name == "CTSSize") property = "TSFontSize";
            else if (combo.Name == "CAISize") property = "AddItemPriceFontSize";
            else if (combo.Name == "CAIHSize") property = "AddItemHeaderFontSize";
            // The combo's Text is sent as a string, not its selected index. Any conversion of that
            // text is left to SetFontSize.
            ndiBehaviorInstance.SetFontSize(property, combo.Text);
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Each handler supplies the renderer property for its own combo, named after the combo:
        /// CWebSize gives WebFontSize, CINC1Size gives Increment1FontSize.
        /// </summary>
        public void CWebSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "WebFontSize"); }
        public void CTISize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "CTIFontSize"); }
        public void CTCSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "TopCrawlFontSize"); }
        public void CSPSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "SpecialPriceFontSize"); }
        public void CSPHSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "SpecialHeaderFontSize"); }
        public void CPSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "PriceFontSize"); }
        public void CPHSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "PriceHeaderFontSize"); }
        public void CPHONSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "PhoneFontSize"); }
        public void CLPSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "ListPriceFontSize"); }
        public void CLHSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "ListHeaderFontSize"); }
        public void CL3Size_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "L3FontSize"); }
        public void CINSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "ItemNumFontSize"); }
        public void CINC2Size_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "Increment2FontSize"); }
        public void CINC1Size_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "Increment1FontSize"); }
        public void CDSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "DescFontSize"); }
        public void CCrawlSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "CrawlFontSize"); }
        public void CClockSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "ClockFontSize"); }
        public void CBMSize_SelectedIndexChanged(object sender, EventArgs e) { ApplyFontSize(sender, "BottomMessageFontSize"); }

        /// <summary>The Preferences size combos, keyed by the renderer property they show.</summary>
        private void FillSizingComboBoxes()
        {
            // Keys are renderer property names and values are Preferences combo names. The table
            // holds the same pairs as the handlers above, plus the three combos that share a
            // handler.
            var map = new Dictionary<string, string>
            {
                { "TSFontSize", "CTSSize" }, { "ItemNumFontSize", "CINSize" }, { "DescFontSize", "CDSize" },
                { "PriceHeaderFontSize", "CPHSize" }, { "PriceFontSize", "CPSize" }, { "CTIFontSize", "CTISize" },
                { "SpecialHeaderFontSize", "CSPHSize" }, { "SpecialPriceFontSize", "CSPSize" },
                { "AddItemHeaderFontSize", "CAIHSize" }, { "AddItemPriceFontSize", "CAISize" }, { "L3FontSize", "CL3Size" },
                { "PhoneFontSize", "CPHONSize" }, { "WebFontSize", "CWebSize" }, { "TopCrawlFontSize", "CTCSize" },
                { "CrawlFontSize", "CCrawlSize" }, { "ClockFontSize", "CClockSize" }, { "BottomMessageFontSize", "CBMSize" },
                { "Increment1FontSize", "CINC1Size" }, { "Increment2FontSize", "CINC2Size" },
                { "ListHeaderFontSize", "CLHSize" }, { "ListPriceFontSize", "CLPSize" },
            };
            foreach (var pair in map)
            {
                // Combos that are not found (for example when the hub is closed) are skipped, and
                // any earlier entry for that key stays in sizingComboBoxes. Found combos overwrite
                // by key, so repeated calls add no duplicates.
                if (FindInPreferences(pair.Value) is ComboBox combo)
                    sizingComboBoxes[pair.Key] = combo;
            }
        }

        #endregion

        #region Colours

        /// <summary>
        /// Swatch "panel&lt;Element&gt;c" sets FontColors.FontColor&lt;Element&gt; (the map SessionData
        /// restores with).
        /// </summary>
        private static void SetFontColorFromPanel(Panel panel)
        {
            // Accepts only names of the form panel<Element>c with a non-empty element. Length 7 is
            // the shortest, as in "panelXc". The checks are case-sensitive, so a name starting
            // with "Panel" is rejected.
            if (panel.Name.Length < 7 || !panel.Name.StartsWith("panel") || !panel.Name.EndsWith("c"))
                return;
            Color c = panel.BackColor;
            // Substring(5, Length - 6) drops the five-letter "panel" prefix and the trailing "c".
            // For example, "panelCrawlc" (11 characters) gives Substring(5, 5) = "Crawl", so
            // FontColors.FontColorCrawl is set. If no such public property exists, GetProperty
            // returns null and the ?. skips the write. The colour is written as "#RRGGBB" without
            // alpha, so BackColor (255, 128, 0) gives "#FF8000".
            typeof(FontColors).GetProperty("FontColor" + panel.Name.Substring(5, panel.Name.Length - 6))
                ?.SetValue(null, $"#{c.R:X2}{c.G:X2}{c.B:X2}");
        }

        private void PickPanelColor(object sender)
        {
            if (!(sender is Panel panel))
                return;
            // The picker starts from the swatch's current colour and is owned by the swatch's
            // form, or by this window when the panel is not on a form. Cancelling leaves both the
            // swatch and the setting untouched.
            if (!QUARILIXColorPickerForm.PickColor(panel.FindForm() ?? this, panel.BackColor, out Color color, "Font Colour"))
                return;
            // BackColor must be set before SetFontColorFromPanel runs, because that method reads
            // the colour from the panel, not from the picker result.
            panel.BackColor = color;
            SetFontColorFromPanel(panel);
            // Only the crawl swatch also calls RefreshCrawlAppearance; the other swatches just
            // raise the dirty flag.
            if (panel.Name == "panelCrawlc")
                ndiBehaviorInstance.RefreshCrawlAppearance();
            ndiBehaviorInstance.MarkGraphicsDataDirty();
            AutosaveSessionData();
        }

        /// <summary>
        /// Re-reads every swatch in the Preferences tree into FontColors. It then refreshes the
        /// crawl in every case, since any of the swatches may hold the crawl colour.
        /// </summary>
        public void ApplyPreferenceColorPanels(PreferencesControl p)
        {
            ApplyColorPanels(p);
            ndiBehaviorInstance.RefreshCrawlAppearance();
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Recurses through every container (tab pages, group boxes, nested panels), so swatches at
        /// any depth are found. Panels whose names do not fit the pattern are rejected inside
        /// SetFontColorFromPanel.
        /// </summary>
        private static void ApplyColorPanels(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                // panelTabStatic is excluded by name because it fits the swatch pattern: it starts
                // with "panel" and ends in "c". Without this check it would be read as a swatch,
                // with Substring(5, 8) = "TabStati" as its element.
                if (child is Panel panel && panel.Name != "panelTabStatic")
                    SetFontColorFromPanel(panel);
                // A swatch panel that has children is both applied and searched.
                if (child.HasChildren)
                    ApplyColorPanels(child);
            }
        }

        /// <summary>
        /// All swatch handlers share PickPanelColor. The sender's Name, not the handler, decides
        /// which FontColors property changes.
        /// </summary>
        public void PanelWEBc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelTSc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelTIc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelTCc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelSPHc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelSPc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelPRHc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelPHc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelPc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelLHc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelLc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelL3c_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelSingleL3c_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelINc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelINAltc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelI2c_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelI1c_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelDSCc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelCRLc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelCLKc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }
        public void PanelBotMessc_MouseDoubleClick(object sender, MouseEventArgs e) { PickPanelColor(sender); }

        // Forwarded from the backgrounds preview canvas; the preview needs nothing from here.
        public void panelBackgrounds_MouseMove(object sender, MouseEventArgs e) { }
        public void panelBackgrounds_MouseDown(object sender, MouseEventArgs e) { }

        #endregion

        #region Alignment, anchors, stack widths, single L3

        /// <summary>
        /// Copies the hub's radio states into this window's mirrors first, because
        /// ApplyJustificationSettings reads only the mirrors. That apply step therefore works the
        /// same whether or not the hub is open.
        /// </summary>
        public void ApplyJustificationFromPreferences(PreferencesControl p)
        {
            RadioButtonHLeftMdi.Checked = p.RadioButtonHLeft.Checked;
            RadioButtonHCenterMdi.Checked = p.RadioButtonHCenter.Checked;
            RadioButtonAIAlignementLMdi.Checked = p.RadioButtonAIAlignementL.Checked;
            RadioButtonAIAlignementCMdi.Checked = p.RadioButtonAIAlignementC.Checked;
            RadioButtonL3LMdi.Checked = p.RadioButtonL3L.Checked;
            RadioButtonL3CMdi.Checked = p.RadioButtonL3C.Checked;
            RadioButtonMainPriceLMdi.Checked = p.RadioButtonMainPriceL.Checked;
            RadioButtonMainPriceCMdi.Checked = p.RadioButtonMainPriceC.Checked;
            RadioButtonMainPriceRMdi.Checked = p.RadioButtonMainPriceR.Checked;
            RadioButtonTCAlignementLMdi.Checked = p.RadioButtonTCAlignementL.Checked;
            RadioButtonTCAlignementCMdi.Checked = p.RadioButtonTCAlignementC.Checked;
            RadioButtonDescAlignL.Checked = p.RadioButtonDescAlignL.Checked;
            RadioButtonDescAlignC.Checked = p.RadioButtonDescAlignC.Checked;
            RadioButtonIncrementAlignL.Checked = p.RadioButtonIncrementAlignL.Checked;
            RadioButtonIncrementAlignC.Checked = p.RadioButtonIncrementAlignC.Checked;
            RadioButtonBottomMessageAlignL.Checked = p.RadioButtonBottomMessageAlignL.Checked;
            RadioButtonBottomMessageAlignC.Checked = p.RadioButtonBottomMessageAlignC.Checked;
            ApplyJustificationSettings();
        }

        /// <summary>
        /// Each Set*Justification call gets the checked state of every option in its group: two
        /// options, or three for the main price. How a group with no option checked is handled is
        /// up to the renderer.
        /// </summary>
        public void ApplyJustificationSettings()
        {
            NDIBehavior n = ndiBehaviorInstance;
            n.SetHJustification(RadioButtonHLeftMdi.Checked, RadioButtonHCenterMdi.Checked);
            n.SetAIJustification(RadioButtonAIAlignementLMdi.Checked, RadioButtonAIAlignementCMdi.Checked);
            n.SetLJustification(RadioButtonL3LMdi.Checked, RadioButtonL3CMdi.Checked);
            n.SetPJustification(RadioButtonMainPriceLMdi.Checked, RadioButtonMainPriceCMdi.Checked, RadioButtonMainPriceRMdi.Checked);
            n.SetTCJustification(RadioButtonTCAlignementLMdi.Checked, RadioButtonTCAlignementCMdi.Checked);
            n.SetJustification(RadioButtonDescAlignL.Checked, RadioButtonDescAlignC.Checked);
            n.SetIncrementJustification(RadioButtonIncrementAlignL.Checked, RadioButtonIncrementAlignC.Checked);
            n.SetBottomMessageJustification(RadioButtonBottomMessageAlignL.Checked, RadioButtonBottomMessageAlignC.Checked);
            n.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Colours each radio button from its own Checked state: BrandBlue when checked,
        /// ControlCharcoal otherwise, with the text always TextPrimary. The colours reflect the
        /// state only at call time, so call this again after the checks change.
        /// </summary>
        public void UpdateAlignmentButtonColors(params RadioButton[] r)
        {
            foreach (RadioButton radio in r)
            {
                radio.BackColor = radio.Checked ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ControlCharcoal;
                radio.ForeColor = QUARILIXTheme.TextPrimary;
            }
        }

        /// <summary>
        /// Reads the four pin-top flags from the hub in the order ApplyBackgroundAnchorSettings
        /// expects: L3, web, top crawl, crawl.
        /// </summary>
        public void ApplyBackgroundAnchorFromPreferences(PreferencesControl p)
        {
            ApplyBackgroundAnchorSettings(p.L3BackgroundPinTop, p.WebBackgroundPinTop, p.TopCrawlBackgroundPinTop, p.CrawlBackgroundPinTop);
        }

        /// <summary>
        /// a, b, c and d are the pin-top flags for the L3, web, top-crawl and crawl backgrounds, in
        /// that order. The renderer is updated first, and then an open hub is given the same
        /// states, so a call that did not start in the hub still leaves the hub's controls in step.
        /// </summary>
        public void ApplyBackgroundAnchorSettings(bool a, bool b, bool c, bool d)
        {
            ndiBehaviorInstance.L3BackgroundPinTop = a;
            ndiBehaviorInstance.WebBackgroundPinTop = b;
            ndiBehaviorInstance.TopCrawlBackgroundPinTop = c;
            ndiBehaviorInstance.CrawlBackgroundPinTop = d;
            if (preferencesControl != null && !preferencesControl.IsDisposed)
                preferencesControl.SetBackgroundAnchorStates(a, b, c, d);
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Passes the raw width texts with their auto flags and the link flag; interpreting them is
        /// left to ApplyStackWidthPreferences. The hub's auto text is synced only after the
        /// renderer has received the new widths.
        /// </summary>
        public void ApplyStackWidthFromPreferences(PreferencesControl p)
        {
            ndiBehaviorInstance.ApplyStackWidthPreferences(p.MainStackWidthText, p.MainStackWidthAuto, p.LowerThirdStackWidthText, p.LowerThirdStackWidthAuto, p.StackWidthsLinked);
            p.SyncAutoStackWidthTextFromMain();
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        public void ApplyTopItemIdleLipFromPreferences(PreferencesControl p)
        {
            ndiBehaviorInstance.TopItemIdleLipEnabled = p.TopItemIdleLipEnabled;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Both single-L3 flags are copied together, and one dirty flag covers both.
        /// </summary>
        public void ApplySingleL3FromPreferences(PreferencesControl p)
        {
            ndiBehaviorInstance.SingleL3Combined = p.SingleL3Combined;
            ndiBehaviorInstance.TopCrawlOverSingleL3 = p.TopCrawlOverSingleL3;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Pushes this window's state into the hub when it opens: alignment mirrors, host-web,
        /// phone, QR and logo boxes.
        /// </summary>
        public void SyncToPreferencesControl()
        {
            // Does the reverse of the Apply*FromPreferences methods: this window's mirrors are the
            // source and the hub's controls are the target. Nothing reaches the renderer here, and
            // a missing or disposed hub makes the method do nothing.
            PreferencesControl p = preferencesControl;
            if (p == null || p.IsDisposed)
                return;
            p.RadioButtonHLeft.Checked = RadioButtonHLeftMdi.Checked;
            p.RadioButtonHCenter.Checked = RadioButtonHCenterMdi.Checked;
            p.RadioButtonAIAlignementL.Checked = RadioButtonAIAlignementLMdi.Checked;
            p.RadioButtonAIAlignementC.Checked = RadioButtonAIAlignementCMdi.Checked;
            p.RadioButtonL3L.Checked = RadioButtonL3LMdi.Checked;
            p.RadioButtonL3C.Checked = RadioButtonL3CMdi.Checked;
            p.RadioButtonMainPriceL.Checked = RadioButtonMainPriceLMdi.Checked;
            p.RadioButtonMainPriceC.Checked = RadioButtonMainPriceCMdi.Checked;
            p.RadioButtonMainPriceR.Checked = RadioButtonMainPriceRMdi.Checked;
            p.RadioButtonTCAlignementL.Checked = RadioButtonTCAlignementLMdi.Checked;
            p.RadioButtonTCAlignementC.Checked = RadioButtonTCAlignementCMdi.Checked;
            p.RadioButtonDescAlignL.Checked = RadioButtonDescAlignL.Checked;
            p.RadioButtonDescAlignC.Checked = RadioButtonDescAlignC.Checked;
            p.RadioButtonIncrementAlignL.Checked = RadioButtonIncrementAlignL.Checked;
            p.RadioButtonIncrementAlignC.Checked = RadioButtonIncrementAlignC.Checked;
            p.RadioButtonBottomMessageAlignL.Checked = RadioButtonBottomMessageAlignL.Checked;
            p.RadioButtonBottomMessageAlignC.Checked = RadioButtonBottomMessageAlignC.Checked;
            p.textBoxHW1.Text = TextBoxHW1Mdi.Text;
            p.textBoxHW2.Text = TextBoxHW2Mdi.Text;
            p.textBoxHW3.Text = TextBoxHW3Mdi.Text;
            p.checkBoxHW.Checked = CheckBoxHWMdi.Checked;
            p.TrackBarHW.Value = TrackBarHWMdi.Value;
            p.textBoxPhoneNumber.Text = TextBoxPhoneNumberMdi.Text;
            p.textBoxQRStatic.Text = TextBoxQRStaticMdi.Text;
            p.textBoxQRDynamic.Text = TextBoxQRDynamicMdi.Text;
            // The logo paths are copied as text only; the hub's logo previews are not refreshed
            // here.
            p.MainLogoPath.Text = MainLogoPath.Text;
            p.ClockLogoPath.Text = ClockLogoPath.Text;
        }

        #endregion

        #region Host web, phone, logos

        public void TrackBarHW_ValueChanged(object sender, EventArgs e)
        {
            // The hub bar's value is clamped into the mirror's own Minimum..Maximum before
            // assignment, because TrackBar.Value throws outside that range. For example, a mirror
            // with range 0..100 that receives 150 takes 100.
            if (sender is TrackBar bar)
                TrackBarHWMdi.Value = Math.Max(TrackBarHWMdi.Minimum, Math.Min(TrackBarHWMdi.Maximum, bar.Value));
        }

        /// <summary>
        /// Chained assignment: the mirror box and the HostWeb field both receive the sender's text.
        /// The sender is cast to Control, so these handlers must be attached to controls only.
        /// </summary>
        public void TextBoxHW1_TextChanged(object sender, EventArgs e) { HostWeb_Text1 = TextBoxHW1Mdi.Text = ((Control)sender).Text; }
        public void TextBoxHW2_TextChanged(object sender, EventArgs e) { HostWeb_Text2 = TextBoxHW2Mdi.Text = ((Control)sender).Text; }
        public void TextBoxHW3_TextChanged(object sender, EventArgs e) { HostWeb_Text3 = TextBoxHW3Mdi.Text = ((Control)sender).Text; }

        public void CheckBoxHW_CheckedChanged(object sender, EventArgs e)
        {
            // Same chaining: the mirror checkbox and HostWeb_Active both take the hub checkbox's
            // state. Senders that are not checkboxes are ignored.
            if (sender is CheckBox box)
                HostWeb_Active = CheckBoxHWMdi.Checked = box.Checked;
        }

        /// <summary>LL1 is the phone line (Admin's Lower Left 1 text).</summary>
        public void SetPhoneNumberForOutput(string s)
        {
            // A null number becomes "" for the mirror box and for both LL1 fields, so none of the
            // three is set to null.
            TextBoxPhoneNumberMdi.Text = s ?? "";
            Text_LL1 = Text_LL1_Active = s ?? "";
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Returns the chosen folder, or null on cancel, which each caller treats as "change
        /// nothing". A null current path opens the dialog with an empty SelectedPath.
        /// </summary>
        private string PickFolder(string description, string current)
        {
            using (var dialog = new FolderBrowserDialog { Description = description, SelectedPath = current ?? "" })
                return dialog.ShowDialog((IWin32Window)preferencesControl ?? this) == DialogResult.OK ? dialog.SelectedPath : null;
        }

        /// <summary>
        /// When the hub is open, its path texts replace this window's. Either way the renderer gets
        /// both paths, but only the main logo is re-initialised here.
        /// </summary>
        public void ButtonLogoSet_Click(object sender, EventArgs e)
        {
            if (preferencesControl != null && !preferencesControl.IsDisposed)
            {
                MainLogoPath.Text = preferencesControl.MainLogoPath.Text;
                ClockLogoPath.Text = preferencesControl.ClockLogoPath.Text;
            }
            ndiBehaviorInstance.MainLogoPath = MainLogoPath.Text;
            ndiBehaviorInstance.ClockLogoPath = ClockLogoPath.Text;
            ndiBehaviorInstance.InitializeMainLogo();
            AutosaveSessionData();
        }

        public void ButtonMainLogo_Click(object sender, EventArgs e)
        {
            // Cancel returns before anything changes. On OK the path goes to this window, then to
            // the renderer (followed by InitializeMainLogo), then to an open hub's path box and
            // preview, and finally the session is autosaved.
            string folder = PickFolder("Main logo folder (PNG frames)", MainLogoPath.Text);
            if (folder == null)
                return;
            MainLogoPath.Text = folder;
            ndiBehaviorInstance.MainLogoPath = folder;
            ndiBehaviorInstance.InitializeMainLogo();
            if (preferencesControl != null && !preferencesControl.IsDisposed)
            {
                preferencesControl.MainLogoPath.Text = folder;
                preferencesControl.UpdateMainLogoPreview(folder);
            }
            AutosaveSessionData();
        }

        /// <summary>
        /// Same flow as the main logo, except that the renderer only receives the new
        /// ClockLogoPath; no initialise call is made here.
        /// </summary>
        public void ButtonCLockLogo_Click(object sender, EventArgs e)
        {
            string folder = PickFolder("Clock logo folder (PNG frames)", ClockLogoPath.Text);
            if (folder == null)
                return;
            ClockLogoPath.Text = folder;
            ndiBehaviorInstance.ClockLogoPath = folder;
            if (preferencesControl != null && !preferencesControl.IsDisposed)
            {
                preferencesControl.ClockLogoPath.Text = folder;
                preferencesControl.UpdateClockLogoPreview(folder);
            }
            AutosaveSessionData();
        }

        #endregion

        #region Lower third and L3 rotation

        public string GetDefaultLowerThirdText()
        {
            // Null or empty current text falls back to LowerThirdDefault. Whitespace-only text is
            // not empty and is returned unchanged.
            return string.IsNullOrEmpty(LowerThirdCurrentText) ? LowerThirdDefault : LowerThirdCurrentText;
        }

        /// <summary>Loads a text file of lower-third messages, one per line.</summary>
        public void ButtonL3File_Click(object sender, EventArgs e)
        {
            // Cancel returns from inside the using block, so neither the list nor the session
            // changes.
            using (var dialog = new OpenFileDialog { Title = "Lower third messages", Filter = "Text Files|*.txt|All Files|*.*" })
            {
                if (dialog.ShowDialog((IWin32Window)preferencesControl ?? this) != DialogResult.OK)
                    return;
                // The list is replaced, not appended to. Empty or whitespace-only lines are
                // dropped and the rest are trimmed: "  Sale  ", "", "Open" gives "Sale", "Open".
                LowerThirdSelectionList.Clear();
                foreach (string line in File.ReadAllLines(dialog.FileName).Where(l => !string.IsNullOrWhiteSpace(l)))
                    LowerThirdSelectionList.Add(line.Trim());
            }
            AutosaveSessionData();
        }

        /// <summary>Clears the single (combined) lower third: the combined mode and its rotation.</summary>
        public void buttonSLClose_Click(object sender, EventArgs e)
        {
            // The rotation override is cleared before combined mode is switched off. The hub's
            // single-L3 setting is not touched here.
            ndiBehaviorInstance.ClearSingleL3RotationOverride();
            ndiBehaviorInstance.SingleL3Combined = false;
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>Blanks the lower-third text on air.</summary>
        public void buttonL3Close_Click(object sender, EventArgs e)
        {
            // Clears both the stored current text and the input box, so GetDefaultLowerThirdText
            // will then return LowerThirdDefault.
            LowerThirdCurrentText = "";
            textBoxL3.Text = "";
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// State of the single-L3 rotation: root folder, asset folder, selected paths, built list,
        /// a flag choosing the built list, and the interval. It is kept here so the getters below
        /// can report it whether or not a rotation is running.
        /// </summary>
        private string l3RotationRootFolder = "";
        private string l3RotationFolder = "";
        private List<string> l3RotationSelectedPaths = new List<string>();
        private List<string> l3RotationBuildPaths = new List<string>();
        private bool l3RotationUseBuildList;
        /// <summary>
        /// Interval in milliseconds; 5000 holds until RestoreL3RotationSession replaces it.
        /// </summary>
        private int l3RotationIntervalMs = 5000;

        /// <summary>
        /// Restores the fields first, then the renderer. The lists are copied with ToList, so later
        /// changes to the caller's lists do not reach these fields. Null strings and null lists
        /// become empty, and ms is stored and passed on as given.
        /// </summary>
        public void RestoreL3RotationSession(string folder, List<string> sel, int ms, string mode, bool active, string root, List<string> build, bool useBuild)
        {
            l3RotationFolder = folder ?? "";
            l3RotationRootFolder = root ?? "";
            l3RotationSelectedPaths = sel?.ToList() ?? new List<string>();
            l3RotationBuildPaths = build?.ToList() ?? new List<string>();
            l3RotationUseBuildList = useBuild;
            l3RotationIntervalMs = ms;
            // This Enum.TryParse overload is case-sensitive and also accepts numeric strings. A
            // null or unrecognised mode leaves the renderer's current transition mode unchanged.
            if (Enum.TryParse(mode, out SingleL3RotationTransitionMode transition))
                ndiBehaviorInstance.SetSingleL3RotationTransitionMode(transition);
            ndiBehaviorInstance.SetSingleL3RotationInterval(ms);
            // When active, the override uses the built list if useBuild is set, otherwise the
            // selected list, each with interval ms. When inactive, any running override is
            // cleared.
            if (active)
                ndiBehaviorInstance.SetSingleL3RotationOverride(useBuild ? l3RotationBuildPaths : l3RotationSelectedPaths, ms);
            else
                ndiBehaviorInstance.ClearSingleL3RotationOverride();
        }

        /// <summary>
        /// Lists are returned as copies, so callers cannot alter the stored rotation. Strings and
        /// the interval are returned directly.
        /// </summary>
        public string GetL3RotationAssetsRootFolderPath() { return l3RotationRootFolder; }
        public string GetL3RotationAssetsFolderPath() { return l3RotationFolder; }
        public List<string> GetSelectedL3RotationAssetPaths() { return l3RotationSelectedPaths.ToList(); }
        public List<string> GetBuiltL3RotationAssetPaths() { return l3RotationBuildPaths.ToList(); }
        public bool IsL3RotationUsingBuildList() { return l3RotationUseBuildList; }
        public int GetL3RotationIntervalMsForSession() { return l3RotationIntervalMs; }

        #endregion

        #region List editing

        /// <summary>
        /// Gives a message list an edit menu (add, edit, delete, move up/down); changed runs after
        /// every edit.
        /// </summary>
        public void AttachContextMenu(ListBox lb, Action changed)
        {
            // Each call builds a new menu and replaces lb's ContextMenuStrip, so attaching twice
            // leaves only the latest menu and callback.
            var menu = new ContextMenuStrip();
            menu.Items.Add("Add", null, (s, e) =>
            {
                // PromptText returns null on cancel, and IsNullOrWhiteSpace treats null, empty and
                // blank text alike. Cancelling or entering only spaces therefore adds nothing and
                // does not call changed.
                string text = PromptText("Add message", "");
                if (!string.IsNullOrWhiteSpace(text)) { lb.Items.Add(text); changed?.Invoke(); }
            });
            menu.Items.Add("Edit", null, (s, e) =>
            {
                // Edit and Delete need a selection. With none (SelectedIndex -1) they return
                // without calling changed.
                int i = lb.SelectedIndex;
                if (i < 0) return;
                string text = PromptText("Edit message", lb.Items[i].ToString());
                if (!string.IsNullOrWhiteSpace(text)) { lb.Items[i] = text; changed?.Invoke(); }
            });
            menu.Items.Add("Delete", null, (s, e) =>
            {
                if (lb.SelectedIndex < 0) return;
                lb.Items.RemoveAt(lb.SelectedIndex);
                changed?.Invoke();
            });
            // Move Up and Move Down share MoveListItem, with a step of -1 or +1.
            menu.Items.Add("Move Up", null, (s, e) => MoveListItem(lb, -1, changed));
            menu.Items.Add("Move Down", null, (s, e) => MoveListItem(lb, 1, changed));
            lb.ContextMenuStrip = menu;
        }

        /// <summary>
        /// Moves the selected item one place and keeps it selected. The move is refused when
        /// nothing is selected or the target falls outside the list: with 3 items, index 0 and step
        /// -1 give j = -1 and nothing happens. Index 1 with step +1 removes the item, leaving 2,
        /// then inserts at 2, which is the end.
        /// </summary>
        private static void MoveListItem(ListBox lb, int step, Action changed)
        {
            int i = lb.SelectedIndex;
            int j = i + step;
            if (i < 0 || j < 0 || j >= lb.Items.Count) return;
            object item = lb.Items[i];
            lb.Items.RemoveAt(i);
            lb.Items.Insert(j, item);
            // Reselecting j keeps the moved item selected, so repeated Move Up or Move Down steps
            // keep moving the same item.
            lb.SelectedIndex = j;
            changed?.Invoke();
        }

        private string PromptText(string title, string text)
        {
            // A small modal text prompt built in code. Enter triggers OK through AcceptButton and
            // Esc triggers Cancel through CancelButton, and each closes the form with its
            // DialogResult.
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(420, 70), MinimizeBox = false, MaximizeBox = false })
            {
                var box = new TextBox { Text = text, Location = new Point(10, 10), Width = 400 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(250, 38) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 38) };
                form.Controls.AddRange(new Control[] { box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // OK returns the trimmed text; Cancel, Esc or closing the window returns null. The
                // using block disposes the form and its controls after the result is read.
                return form.ShowDialog(this) == DialogResult.OK ? box.Text.Trim() : null;
            }
        }

        #endregion

        #region Bugs and description backgrounds

        /// <summary>
        /// Lists a folder's bug assets: each sub-folder (a PNG frame sequence, played as an
        /// animation) and each image file (drawn still).
        /// </summary>
        public void LoadBugAssetsFromDirectory(string p, ListView lv)
        {
            // The view is cleared first, so a blank or missing folder leaves it empty. Only the
            // folder's direct children are listed.
            lv.Items.Clear();
            if (string.IsNullOrWhiteSpace(p) || !Directory.Exists(p))
                return;
            // Sub-folders come first, shown with a trailing "/" and tagged with their full path;
            // image files follow, filtered by IsImageFile. Each group is sorted by full path using
            // the default string comparison.
            foreach (string dir in Directory.GetDirectories(p).OrderBy(d => d))
                lv.Items.Add(new ListViewItem(Path.GetFileName(dir) + "/") { Tag = dir });
            foreach (string file in Directory.GetFiles(p).Where(IsImageFile).OrderBy(f => f))
                lv.Items.Add(new ListViewItem(Path.GetFileName(file)) { Tag = file });
        }

        /// <summary>
        /// The extension test is case-insensitive, so ".PNG" passes. A name with no extension gives
        /// "" and is rejected.
        /// </summary>
        private static bool IsImageFile(string f)
        {
            string ext = Path.GetExtension(f).ToLowerInvariant();
            return ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".gif";
        }

        /// <summary>
        /// Null is stored as "" in the asset path and the text box, but the renderer's BugAnimPath
        /// receives p unchanged. The animation completion state is reset in every case.
        /// LoadAndInitializeBugImages runs only when p is an existing directory, so choosing an
        /// image file from the list sets the path without calling it.
        /// </summary>
        public void ReloadAnimatedBug(string p)
        {
            CurrentLowerRightAltBugAssetPath = p ?? "";
            textBoxBAAnimPath.Text = CurrentLowerRightAltBugAssetPath;
            ndiBehaviorInstance.BugAnimPath = p;
            ndiBehaviorInstance.ResetAnimationCompletion();
            if (!string.IsNullOrEmpty(p) && Directory.Exists(p))
                ndiBehaviorInstance.LoadAndInitializeBugImages();
        }

        /// <summary>Fills the scaled description-background list (tiles 100 px wide) from a folder.</summary>
        public void LoadImagesFromDirectory(string p, List<ScaledImageInfo> l, ListView lv)
        {
            // Both the info list and the view are cleared first, so an invalid folder leaves both
            // empty.
            l.Clear();
            lv.Items.Clear();
            if (string.IsNullOrWhiteSpace(p) || !Directory.Exists(p))
                return;
            foreach (string file in Directory.GetFiles(p).Where(IsImageFile).OrderBy(f => f))
            {
                using (Image image = Image.FromFile(file))
                {
                    // Keeps the aspect ratio at a width of 100 px using integer division: a
                    // 1920×1080 image gives 1080*100/1920 = 56. The Math.Max(1, …) guards keep the
                    // divisor and the height at least 1; for example, 1000×5 gives 0, which is
                    // raised to 1.
                    int height = Math.Max(1, image.Height * 100 / Math.Max(1, image.Width));
                    // The thumbnail is a scaled copy, so the source image and its file are
                    // released when the using block ends. Path keeps the full file name so the
                    // image can later be loaded at full size.
                    var info = new ScaledImageInfo { Path = file, Image = new Bitmap(image, 100, height), ScaledHeight = height };
                    l.Add(info);
                    lv.Items.Add(new ListViewItem(Path.GetFileName(file)) { Tag = info });
                }
            }
        }

        /// <summary>
        /// Owner-draw handler that list views can share. Items tagged with a ScaledImageInfo are
        /// painted as their thumbnail; every other item falls back to default drawing.
        /// </summary>
        public void CommonDrawListViewItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Tag is ScaledImageInfo info)
            {
                e.DrawBackground();
                // The thumbnail is drawn at its own size, 1 px inside the item bounds, not
                // stretched to fit them.
                e.Graphics.DrawImage(info.Image, e.Bounds.X + 1, e.Bounds.Y + 1, info.Image.Width, info.Image.Height);
                // The selection frame uses Width - 1 and Height - 1 because DrawRectangle covers
                // one pixel beyond the given size; this keeps the frame inside the bounds.
                if (e.Item.Selected)
                    e.Graphics.DrawRectangle(Pens.DeepSkyBlue, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Cancel leaves the path and the list unchanged. Otherwise the path box is updated and the
        /// description list is reloaded from the chosen folder.
        /// </summary>
        public void pictureBoxDescB_Click(object sender, EventArgs e)
        {
            string folder = PickFolder("Description backgrounds folder", textBoxDescBkgrndPath.Text);
            if (folder == null)
                return;
            textBoxDescBkgrndPath.Text = folder;
            LoadImagesFromDirectory(folder, scaledImagesDescB, listViewDescBkgrnd);
        }

        /// <summary>
        /// Enter in an asset path box reloads its list. SuppressKeyPress stops the key from also
        /// being handled by the text box.
        /// </summary>
        private void AssetPath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || !(sender is TextBox box))
                return;
            e.SuppressKeyPress = true;
            // The description path fills the scaled list. Any other box picks a bug list:
            // TextBoxUBPath fills ListViewUBImage, TextBoxSBPath fills ListViewSBImage, and every
            // other box fills listViewBAA.
            if (box == textBoxDescBkgrndPath)
                LoadImagesFromDirectory(box.Text, scaledImagesDescB, listViewDescBkgrnd);
            else
                LoadBugAssetsFromDirectory(box.Text, box == TextBoxUBPath ? ListViewUBImage : box == TextBoxSBPath ? ListViewSBImage : listViewBAA);
        }

        /// <summary>Selecting an asset makes it the slot's asset (its hotkey shows it).</summary>
        private void AssetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when a selection is cleared; with nothing selected
            // the method returns before raising the dirty flag.
            if (!(sender is ListView list) || list.SelectedItems.Count == 0)
                return;
            // Only the first selected item counts. The bug lists hold path strings in Tag (set by
            // LoadBugAssetsFromDirectory), and the string casts below depend on that.
            object tag = list.SelectedItems[0].Tag;
            if (list == ListViewUBImage)
            {
                CurrentUpperRightBugAssetPath = (string)tag;
                ndiBehaviorInstance.UpperBugPath = CurrentUpperRightBugAssetPath;
            }
            else if (list == ListViewSBImage)
            {
                CurrentLowerLeftBugAssetPath = (string)tag;
                ndiBehaviorInstance.BugStaticPath = CurrentLowerLeftBugAssetPath;
            }
            else if (list == listViewBAA)
            {
                ReloadAnimatedBug((string)tag);
            }
            else if (tag is ScaledImageInfo info)
            {
                // The description background is loaded at full size from info.Path, not taken from
                // the 100 px thumbnail.
                ndiBehaviorInstance.DSImage = LoadBitmap(info.Path);
            }
            ndiBehaviorInstance.MarkGraphicsDataDirty();
        }

        /// <summary>
        /// Reads all four checkboxes on every call, so one handler can serve any of them whatever
        /// the sender.
        /// </summary>
        private void LoopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            F7LoopEnabled = CheckBoxF7Loop.Checked;
            CF7LoopEnabled = CheckBoxCF7Loop.Checked;
            F8LoopEnabled = CheckBoxF8Loop.Checked;
            CF8LoopEnabled = CheckBoxCF8Loop.Checked;
        }

        /// <summary>
        /// Each bug slot maps to the key name passed to SetKey with false: upper right uses
        /// Buttonf7, lower left ButtonCF7, lower right Buttonf8 and lower-right alt ButtonCF8.
        /// These match the F7, CF7, F8 and CF8 loop flags above.
        /// </summary>
        public void StopUpperRightBugFromAnimation() { SetKey("Buttonf7", false); }
        public void StopLowerLeftBugFromAnimation() { SetKey("ButtonCF7", false); }
        public void StopLowerRightBugFromAnimation() { SetKey("Buttonf8", false); }
        public void StopLowerRightAltBugFromAnimation() { SetKey("ButtonCF8", false); }

        #endregion
    }
}
