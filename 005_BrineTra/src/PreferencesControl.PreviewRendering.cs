/*
 * Draws a half-size (960x540) mock of a 1920x1080 graphics layout, using placeholder labels with
 * the fonts, colors, alignments and background images set on this form or on the main form's
 * NDIBehavior instance. Positions are written in 1920x1080 source units and converted with
 * ScalePreview. The main stack is laid out top-down in a left column: each DrawPreviewBlock
 * returns its bottom edge, and the next block starts one pixel below it. The CTA/phone/web group
 * is built bottom-up from a fixed baseline, with the crawls beside and above it and the logo to
 * the right. Block backgrounds are stretched by a three-slice or nine-slice scheme, so their end
 * caps and corners keep their source size.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using NPOI.HPSF;
using NPOI.SS.Formula.Functions;
using WelteVan;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;
using button = System.Windows.Forms.Button;
using ColorDialog = System.Windows.Forms.ColorDialog;
using Font = System.Drawing.Font;
using PictureBox = System.Windows.Forms.PictureBox;

namespace BrineTra
{
	public partial class PreferencesControl : Form
	{
		/// <summary>
		/// Returns a new bitmap that the caller owns and must dispose. The canvas is exactly half
		/// of 1920x1080, so scale and layoutScale are both 0.5. Placeholder text is drawn in place
		/// of live values, and every optional block is switched on, so the preview shows each
		/// element at once.
		/// </summary>
		private Bitmap RenderBackgroundPreviewBitmap()
		{
			// The comparison ignores case but not surrounding spaces. GetCurrentAspectFormat trims
			// only the combo box text, not the override.
			bool isFourByThree = string.Equals(GetCurrentAspectFormat(), "4:3", StringComparison.OrdinalIgnoreCase);
			int canvasWidth = 960;
			int canvasHeight = 540;
			float scale = canvasWidth / 1920f;
			float layoutScale = canvasHeight / 1080f;
			Bitmap bitmap = new Bitmap(canvasWidth, canvasHeight);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				graphics.Clear(Color.Black);

				// May be null when there is no main form or no NDI instance yet. Each font size
				// then falls back to the literal after ??.
				NDIBehavior ndi = mainForm?.ndiBehaviorInstance;
				// The left edge of the stack in source units is 345 for 4:3 and 105 otherwise. The
				// 240-unit difference matches the offset used for the lower third. ScalePreview
				// rounds to even, so 105 * 0.5 = 52.5 becomes 52 and 345 * 0.5 = 172.5 becomes
				// 172.
				int x = ScalePreview((isFourByThree ? 345 : 105), scale);
				// Stack widths below 285 are raised to 285, so the preview column is at least 142
				// pixels wide (285 * 0.5 = 142.5, rounded to even).
				int width = ScalePreview(GetPreviewMainStackSourceWidth(), scale);
				int y = ScalePreview(50, layoutScale);
				string itemText = "Item Number";
				string descText = "Description";
				string priceHeaderText = "Price Header";
				string priceText = "Price";
				string specialHeaderText = "Special Price Header";
				string specialText = "Special Price";
				string addItemHeaderText = "Add Item Header";
				string addItemText = "Add Item Price";
				string bottomMessageText = "Bottom Message";
				string topItemText = "Top Item";
				string topClockText = "Top Clock";
				string increment1Text = "Increment 1";
				string increment2Text = "Increment 2";
				bool priceHeaderEnabled = true;
				bool specialPriceEnabled = true;
				bool addItemEnabled = true;
				bool bottomMessageEnabled = true;
				bool clockEnabled = true;
				bool increment1Enabled = true;
				bool increment2Enabled = true;

				// Each font is the NDI size times a fixed per-field factor, with a floor of 7
				// points. For example, the default item size gives 35 * 0.42 = 14.7 pt and the
				// default clock size gives 65 * 0.28 = 18.2 pt.
				using (Font itemFont = PreviewFont(ndi?.ItemNumFontSize ?? 35f, 0.42f, FontStyle.Bold))
				using (Font descFont = PreviewFont(ndi?.DescFontSize ?? 27.5f, 0.36f, FontStyle.Bold))
				using (Font topItemFont = PreviewFont(ndi?.CTIFontSize ?? 25f, 0.36f, FontStyle.Bold))
				using (Font topClockFont = PreviewFont(ndi?.ClockFontSize ?? 65f, 0.28f, FontStyle.Bold))
				using (Font priceHeaderFont = PreviewFont(ndi?.PriceHeaderFontSize ?? 30f, 0.36f, FontStyle.Bold))
				using (Font priceFont = PreviewFont(ndi?.PriceFontSize ?? 35f, 0.38f, FontStyle.Bold))
				using (Font specialHeaderFont = PreviewFont(ndi?.SpecialHeaderFontSize ?? 30f, 0.36f, FontStyle.Bold))
				using (Font specialPriceFont = PreviewFont(ndi?.SpecialPriceFontSize ?? 35f, 0.38f, FontStyle.Bold))
				using (Font increment1Font = PreviewFont(ndi?.Increment1FontSize ?? 25f, 0.36f, FontStyle.Bold))
				using (Font increment2Font = PreviewFont(ndi?.Increment2FontSize ?? 25f, 0.36f, FontStyle.Bold))
				using (Font addItemHeaderFont = PreviewFont(ndi?.AddItemHeaderFontSize ?? 30f, 0.34f, FontStyle.Bold))
				using (Font addItemPriceFont = PreviewFont(ndi?.AddItemPriceFontSize ?? 35f, 0.34f, FontStyle.Bold))
				{
					// A color string from FontColors wins when it parses. Otherwise the back color
					// of the matching swatch panel on this form is used.
					Color topColor = ColorFromPreference(FontColors.FontColorTopItem, panelTopItemc.BackColor);
					Color topClockColor = ColorFromPreference(FontColors.FontColorClock, panelClockc.BackColor);
					Color itemColor = ColorFromPreference(FontColors.FontColorItem, panelItemc.BackColor);
					Color descColor = ColorFromPreference(FontColors.FontColorDesc, panelDescc.BackColor);
					Color priceHeaderColor = ColorFromPreference(FontColors.FontColorPriceH, panelPriceHc.BackColor);
					Color priceColor = ColorFromPreference(FontColors.FontColorPrice, panelPricec.BackColor);
					Color specialHeaderColor = ColorFromPreference(FontColors.FontColorSpecialH, panelSpecialHc.BackColor);
					Color specialColor = ColorFromPreference(FontColors.FontColorSpecial, panelSpecialc.BackColor);
					Color increment1Color = ColorFromPreference(FontColors.FontColorIncrement1, panelIncrement1c.BackColor);
					Color increment2Color = ColorFromPreference(FontColors.FontColorIncrement2, panelIncrement2c.BackColor);
					Color addItemHeaderColor = ColorFromPreference(FontColors.FontColorAddItemH, panelAddItemHc.BackColor);
					Color addItemColor = ColorFromPreference(FontColors.FontColorAddItem, panelAddItemc.BackColor);
					// Only the price alignment has a right option. Only the description is
					// top-aligned, so wrapped lines start at its top instead of being centered.
					ContentAlignment titleAlignment = GetPreviewAlignment(RadioButtonHLeft, RadioButtonHCenter, null, false);
					ContentAlignment descAlignment = GetPreviewAlignment(RadioButtonDescAlignL, RadioButtonDescAlignC, null, true);
					ContentAlignment priceAlignment = GetPreviewAlignment(RadioButtonMainPriceL, RadioButtonMainPriceC, RadioButtonMainPriceR);
					ContentAlignment addItemAlignment = GetPreviewAlignment(RadioButtonAIAlignementL, RadioButtonAIAlignementC, null, false);
					ContentAlignment middleAlignment = GetPreviewAlignment(RadioButtonIncrementAlignL, RadioButtonIncrementAlignC, null, false);
					ContentAlignment bottomAlignment = GetPreviewAlignment(RadioButtonBottomMessageAlignL, RadioButtonBottomMessageAlignC, null, false);

					int currentY = y;
					// The + 1 leaves a one-pixel gap between stacked blocks. Heights passed
					// through ScalePreview are in source units, while bare numbers such as 30 or
					// 26 are already preview pixels.
					currentY = DrawPreviewBlock(graphics, pictureBoxTopItemGR.Image, new Rectangle(x, currentY, width, ScalePreview(40, layoutScale)), topItemText, topItemFont, topColor, titleAlignment, true) + 1;
					if (clockEnabled)
						currentY = DrawPreviewBlock(graphics, pictureBoxTopStackGR.Image, new Rectangle(x, currentY, width, ScalePreview(42, layoutScale)), topClockText, topClockFont, topClockColor, ContentAlignment.MiddleCenter, true) + 1;
					currentY = DrawPreviewBlock(graphics, pictureBoxItemGR.Image, new Rectangle(x, currentY, width, 30), itemText, itemFont, itemColor, titleAlignment, true) + 1;
					// The alternate description background is used only while the price header is
					// shown and an alternate image has been loaded. Otherwise the normal
					// description background is used.
					PictureBox descriptionBackground = priceHeaderEnabled && pictureBoxDescAltGR?.Image != null ? pictureBoxDescAltGR : pictureBoxDescGR;
					// Measured at width - 12 because DrawPreviewBlock insets its text by 6 pixels
					// on each side. The block grows for wrapped text but is never shorter than 34
					// pixels.
					int descriptionHeight = MeasurePreviewTextHeight(graphics, descText, descFont, width - 12, 34);
					currentY = DrawPreviewBlock(graphics, descriptionBackground?.Image, new Rectangle(x, currentY, width, descriptionHeight), descText, descFont, descColor, descAlignment, true) + 1;
					if (priceHeaderEnabled)
					{
						currentY = DrawPreviewBlock(graphics, pictureBoxPriceHGR.Image, new Rectangle(x, currentY, width, 26), priceHeaderText, priceHeaderFont, priceHeaderColor, priceAlignment, true) + 1;
						// When the special price block is shown, the regular price is drawn in red
						// instead of its configured color. The alternate price background is
						// chosen only when the bottom message is on and an alternate image exists.
						currentY = DrawPreviewBlock(graphics, bottomMessageEnabled && pictureBoxPriceAltGR?.Image != null ? pictureBoxPriceAltGR.Image : pictureBoxPriceGR.Image, new Rectangle(x, currentY, width, 36), priceText, priceFont, specialPriceEnabled ? Color.Red : priceColor, priceAlignment, true) + 1;
					}
					if (specialPriceEnabled)
					{
						// The special block holds two text rows in one background, so it is drawn
						// piecewise instead of with DrawPreviewBlock. The header sits at offset 3
						// with height 24 and the price at offset 29 with height 27, which fills
						// the 58-pixel height.
						int specialHeight = 58;
						Rectangle specialRect = new Rectangle(x, currentY, width, specialHeight);
						DrawPreviewBackground(graphics, pictureBoxSpecialGR.Image, specialRect, true);
						DrawPreviewText(graphics, specialHeaderText, specialHeaderFont, specialHeaderColor, new Rectangle(specialRect.X + 6, specialRect.Y + 3, specialRect.Width - 12, 24), addItemAlignment);
						DrawPreviewText(graphics, specialText, specialPriceFont, specialColor, new Rectangle(specialRect.X + 6, specialRect.Y + 29, specialRect.Width - 12, 27), addItemAlignment);
						// Advances the same way DrawPreviewBlock does, to the block's bottom plus
						// one pixel.
						currentY = specialRect.Bottom + 1;
					}
					if (increment1Enabled)
						currentY = DrawPreviewBlock(graphics, pictureBoxIncrement1GR.Image, new Rectangle(x, currentY, width, ScalePreview(40, layoutScale)), increment1Text, increment1Font, increment1Color, middleAlignment, true) + 1;
					if (increment2Enabled)
						currentY = DrawPreviewBlock(graphics, pictureBoxIncrement2GR.Image, new Rectangle(x, currentY, width, ScalePreview(40, layoutScale)), increment2Text, increment2Font, increment2Color, middleAlignment, true) + 1;
					if (addItemEnabled)
					{
						currentY = DrawPreviewBlock(graphics, pictureBoxAddItemHGR.Image, new Rectangle(x, currentY, width, 25), addItemHeaderText, addItemHeaderFont, addItemHeaderColor, addItemAlignment, true) + 1;
						currentY = DrawPreviewBlock(graphics, pictureBoxAddItemGR.Image, new Rectangle(x, currentY, width, 28), addItemText, addItemPriceFont, addItemColor, addItemAlignment, true) + 1;
					}
					// This is the last main-stack block, so its returned bottom edge is not
					// needed.
					if (bottomMessageEnabled)
						DrawPreviewBlock(graphics, pictureBoxBottomMessageGR.Image, new Rectangle(x, currentY, width, 26), bottomMessageText, PreviewFont(ndi?.BottomMessageFontSize ?? 30f, 0.34f, FontStyle.Bold), ColorFromPreference(FontColors.FontColorBottomMessage, panelBottomMessagec.BackColor), bottomAlignment, true);

					// Drawn after the main stack, so any overlap with the stack is painted over by
					// the lower third, crawls and logo.
					DrawPreviewLowerThirdCrawlsAndLogo(graphics, ndi, canvasWidth, canvasHeight, isFourByThree);
				}

				// The right and bottom edges are inset by one because a one-pixel pen drawn at x +
				// width would fall outside the bitmap.
				using (Pen borderPen = new Pen(Color.FromArgb(70, 70, 70)))
					graphics.DrawRectangle(borderPen, 0, 0, canvasWidth - 1, canvasHeight - 1);
			}
			return bitmap;
		}

		/// <summary>
		/// When an NDI instance exists, its MainStackWidth is used as is. Only without one is the
		/// combo box text parsed. Either way the result is raised to at least 285 source units.
		/// </summary>
		private int GetPreviewMainStackSourceWidth()
		{
			const int DefaultSourceWidth = 285;
			int stackWidth = mainForm?.ndiBehaviorInstance?.MainStackWidth ?? ParsePreviewStackWidth(comboBoxMainStackWidth?.Text);
			return Math.Max(DefaultSourceWidth, stackWidth);
		}

		/// <summary>
		/// Same rule as the main stack width, applied to the lower-third stack width setting.
		/// </summary>
		private int GetPreviewLowerThirdStackSourceWidth()
		{
			const int DefaultSourceWidth = 285;
			int stackWidth = mainForm?.ndiBehaviorInstance?.LowerThirdStackWidth ?? ParsePreviewStackWidth(comboBoxLowerThirdStackWidth?.Text);
			return Math.Max(DefaultSourceWidth, stackWidth);
		}

		/// <summary>
		/// Text that does not parse as an integer, including null, yields 285. Parsed values below
		/// 285 are raised to 285.
		/// </summary>
		private static int ParsePreviewStackWidth(string text)
			=> int.TryParse(text, out int stackWidth) ? Math.Max(285, stackWidth) : 285;

		/// <summary>
		/// The precedence is a non-blank override, then the trimmed general-format combo text, then
		/// the main form's preview format, and finally "16:9".
		/// </summary>
		private string GetCurrentAspectFormat()
		{
			if (!string.IsNullOrWhiteSpace(previewAspectFormatOverride))
				return previewAspectFormatOverride;
			if (ComboBoxGeneralFormat != null && !string.IsNullOrWhiteSpace(ComboBoxGeneralFormat.Text))
				return ComboBoxGeneralFormat.Text.Trim();
			return mainForm?.CurrentPreviewFormatText ?? "16:9";
		}

		private static bool HasPreviewText(string value)
			=> !string.IsNullOrWhiteSpace(value);

		/// <summary>
		/// Returns the fallback for null, empty or whitespace-only values, and otherwise returns
		/// the value unchanged, without trimming.
		/// </summary>
		private static string FirstPreviewText(string value, string fallback)
			=> string.IsNullOrWhiteSpace(value) ? fallback : value;

		/// <summary>
		/// The 7-point floor keeps small configured sizes legible at preview scale. For example, 10
		/// * 0.36 = 3.6 is drawn at 7 pt.
		/// </summary>
		private static Font PreviewFont(float ndiFontSize, float scale, FontStyle style)
		{
			float size = Math.Max(7f, ndiFontSize * scale);
			return new Font(NDIBehavior.fontFamily, size, style, GraphicsUnit.Point);
		}

		/// <summary>
		/// Text is measured wrapped at no less than 20 pixels wide. Eight pixels are added to cover
		/// the 2-pixel top and bottom insets of DrawPreviewBlock plus some spacing, and the result
		/// is never below minimumHeight.
		/// </summary>
		private int MeasurePreviewTextHeight(Graphics graphics, string text, Font font, int width, int minimumHeight)
		{
			SizeF size = graphics.MeasureString(text ?? string.Empty, font, Math.Max(20, width));
			return Math.Max(minimumHeight, (int)Math.Ceiling(size.Height) + 8);
		}

		/// <summary>
		/// Sizes here are multiplied by layoutScale (0.5) instead of the per-field factors of the
		/// main stack, so a 25-point default becomes 12.5 pt.
		/// </summary>
		private void DrawPreviewLowerThirdCrawlsAndLogo(Graphics graphics, NDIBehavior ndi, int canvasWidth, int canvasHeight, bool isFourByThree)
		{
			float scale = canvasWidth / 1920f;
			float layoutScale = canvasHeight / 1080f;
			// With the default width in 16:9, stackX is 105 and the group spans source x 105 to
			// 390. In 4:3 it shifts right to 345 to match the main stack column.
			int horizontalOffset = isFourByThree ? 240 : 0;
			int stackX = 105 + horizontalOffset;
			int stackWidth = GetPreviewLowerThirdStackSourceWidth();
			// This is the source y of the bottom edge of the web line. At 0.5 scale it becomes
			// 515, and the group is stacked upward from there.
			int groupBottomSource = 1030;

			int contentX = ScalePreview(stackX, scale);
			int contentWidth = ScalePreview(stackWidth, scale);
			float phoneFontSize = ndi?.PhoneFontSize ?? 25f;
			float l3FontSize = ndi?.L3FontSize ?? 25f;
			float webFontSize = ndi?.WebFontSize ?? 25f;
			float crawlFontSize = ndi?.CrawlFontSize ?? 25f;
			float topCrawlFontSize = ndi?.TopCrawlFontSize ?? 25f;

			using (Font phoneFont = PreviewFont(phoneFontSize, layoutScale, FontStyle.Bold))
			using (Font l3Font = PreviewFont(l3FontSize, layoutScale, FontStyle.Bold))
			using (Font webFont = PreviewFont(webFontSize, layoutScale, FontStyle.Bold))
			using (Font crawlFont = PreviewFont(crawlFontSize, layoutScale, FontStyle.Bold))
			using (Font topCrawlFont = PreviewFont(topCrawlFontSize, layoutScale, FontStyle.Bold))
			{
				const string phoneText = "Phone";
				const string l3Text = "CTA";
				const string webText = "Web";
				const string crawlText = "Crawl";
				const string topCrawlText = "Top Crawl";

				// Text is measured 20 source units narrower than the block so that wrapping
				// roughly matches the space left inside DrawPreviewBlock. The width is never below
				// 20 pixels.
				int textWidth = Math.Max(20, contentWidth - ScalePreview(20, scale));
				// ScalePreview(1, 0.5) rounds 0.5 to 0 and is then raised to 1, so the web and
				// phone lines get one pixel of padding.
				int webHeight = GetPreviewSectionHeight(graphics, webText, webFont, textWidth, ScalePreview(1, layoutScale));
				int phoneHeight = GetPreviewSectionHeight(graphics, phoneText, phoneFont, textWidth, ScalePreview(1, layoutScale));
				int l3Height = GetPreviewSectionHeight(graphics, l3Text, l3Font, textWidth, ScalePreview(PreferencesPreviewGap, layoutScale));
				int groupBottom = ScalePreview(groupBottomSource, layoutScale);
				// The order is fixed: web sits on the baseline, phone directly above it, and CTA
				// above phone, with each y taken from the height of the line below.
				int webY = groupBottom - webHeight;
				int phoneY = webY - phoneHeight;
				int l3Y = phoneY - l3Height;

				Rectangle webRect = new Rectangle(contentX, webY, contentWidth, webHeight);
				Rectangle phoneRect = new Rectangle(contentX, phoneY, contentWidth, phoneHeight);
				Rectangle l3Rect = new Rectangle(contentX, l3Y, contentWidth, l3Height);

				Color phoneColor = ColorFromPreference(FontColors.FontColorPhone, panelPhonec.BackColor);
				Color l3Color = ColorFromPreference(FontColors.FontColorL3, panelL3c.BackColor);
				Color webColor = ColorFromPreference(FontColors.FontColorWeb, panelWebc.BackColor);
				Color singleL3Color = ColorFromPreference(FontColors.FontColorSingleL3, panelSingleL3c.BackColor);
				Color crawlColor = ColorFromPreference(FontColors.FontColorCrawl, panelCrawlc.BackColor);
				Color topCrawlColor = ColorFromPreference(FontColors.FontColorTopCrawl, panelTopCrawlc.BackColor);
				ContentAlignment l3Alignment = GetPreviewAlignment(RadioButtonL3L, RadioButtonL3C);
				ContentAlignment crawlAlignment = GetPreviewAlignment(RadioButtonTCAlignementL, RadioButtonTCAlignementC);

				// In combined mode one block covers the whole CTA-to-web span, with the three
				// labels on separate lines and the single lower-third color. If no combined
				// background image is set, the CTA background is used.
				if (SingleL3Combined)
				{
					Rectangle combinedRect = new Rectangle(contentX, l3Y, contentWidth, webRect.Bottom - l3Y);
					// The pin-top choice comes from the NDI instance when present, else from this
					// form's own L3BackgroundPinTop value.
					DrawPreviewBlock(graphics, pictureBoxSingleL3GR.Image ?? pictureBoxL3GR.Image, combinedRect, "CTA\r\nPhone\r\nWeb", l3Font, singleL3Color, l3Alignment, ndi?.L3BackgroundPinTop ?? L3BackgroundPinTop);
				}
				else
				{
					DrawPreviewBlock(graphics, pictureBoxWebGR.Image, webRect, webText, webFont, webColor, l3Alignment, ndi?.WebBackgroundPinTop ?? WebBackgroundPinTop);
					// Phone always pins its background to the top when the image is cropped, while
					// CTA and web follow their configurable settings.
					DrawPreviewBlock(graphics, pictureBoxPhoneGR.Image, phoneRect, phoneText, phoneFont, phoneColor, l3Alignment, true);
					DrawPreviewBlock(graphics, pictureBoxL3GR.Image, l3Rect, l3Text, l3Font, l3Color, l3Alignment, ndi?.L3BackgroundPinTop ?? L3BackgroundPinTop);
				}

				// For 16:9 at the default width: crawlX = 105 + 285 + 5 = 395,
				// crawlBackgroundRight = 1920 - 105 - 247 = 1568, crawlY = 1030 - 139 = 891, and
				// crawlWidth = 1568 - 395 - 5 = 1168 source units.
				int crawlX = stackX + stackWidth + 5;
				int crawlBackgroundRight = 1920 - stackX - 247;
				int crawlY = groupBottomSource - 139;
				int crawlWidth = crawlBackgroundRight - crawlX - 5;
				// In that 16:9 case the logo box becomes 784, 446, 124 x 70 pixels. The values
				// come from 1568, 891, 247 and 139 halved with round-to-even.
				Rectangle logoRect = new Rectangle(
					ScalePreview(crawlBackgroundRight, scale),
					ScalePreview(crawlY, layoutScale),
					ScalePreview(247, scale),
					ScalePreview(139, layoutScale));
				// The crawl takes its y and height from the web row, so it lines up with the
				// bottom line of the group rather than with crawlY. Its width is kept at least 1
				// pixel.
				Rectangle crawlRect = new Rectangle(ScalePreview(crawlX, scale), webRect.Y, Math.Max(1, ScalePreview(crawlWidth, scale)), webRect.Height);
				DrawPreviewBlock(graphics, pictureBoxCrawlGR.Image, crawlRect, crawlText, crawlFont, crawlColor, crawlAlignment, ndi?.CrawlBackgroundPinTop ?? CrawlBackgroundPinTop);

				// By default the top crawl sits directly above the crawl with the same size.
				Rectangle topCrawlRect = new Rectangle(crawlRect.X, crawlRect.Y - crawlRect.Height, crawlRect.Width, crawlRect.Height);
				// When the group is combined and TopCrawlOverSingleL3 is set, the top crawl moves
				// over the combined block. It keeps the crawl's height but takes the block's x and
				// width.
				if (SingleL3Combined && TopCrawlOverSingleL3)
				{
					Rectangle combinedCrawlRect = SingleL3Combined ? new Rectangle(contentX, l3Y, contentWidth, webRect.Bottom - l3Y) : l3Rect;
					topCrawlRect = new Rectangle(combinedCrawlRect.X, combinedCrawlRect.Y - crawlRect.Height, combinedCrawlRect.Width, crawlRect.Height);
				}
				DrawPreviewBlock(graphics, pictureBoxTopCrawlGR.Image, topCrawlRect, topCrawlText, topCrawlFont, topCrawlColor, crawlAlignment, ndi?.TopCrawlBackgroundPinTop ?? TopCrawlBackgroundPinTop);
				// The logo is drawn last, so it paints over anything beneath its box.
				DrawPreviewLogo(graphics, logoRect, ndi);
			}
		}

		/// <summary>
		/// Rounds with Math.Round's default round-half-to-even (52.5 becomes 52, 445.5 becomes 446)
		/// and never returns less than 1. Zero or negative inputs therefore still give a 1-pixel
		/// value.
		/// </summary>
		private static int ScalePreview(int value, float scale) => Math.Max(1, (int)Math.Round(value * scale));

		/// <summary>
		/// Like MeasurePreviewTextHeight, but adds the caller's padding and has a floor of 1
		/// instead of a caller-given minimum.
		/// </summary>
		private int GetPreviewSectionHeight(Graphics graphics, string text, Font font, int width, int padding)
		{
			SizeF size = graphics.MeasureString(text ?? string.Empty, font, Math.Max(20, width));
			return Math.Max(1, (int)Math.Ceiling(size.Height) + padding);
		}

		/// <summary>
		/// The NDI instance's MainLogoPath wins when it is non-blank. Otherwise the text of the
		/// main form's logo path box is tried. The loaded image is disposed right after drawing,
		/// and nothing is drawn when loading fails.
		/// </summary>
		private void DrawPreviewLogo(Graphics graphics, Rectangle logoRect, NDIBehavior ndi)
		{
			string logoPath = ndi?.MainLogoPath;
			if (string.IsNullOrWhiteSpace(logoPath))
				logoPath = mainForm?.MainLogoPath?.Text;
			using (Image logo = LoadPreviewImageFromPath(logoPath))
			{
				if (logo != null)
					graphics.DrawImage(logo, logoRect);
			}
		}

		/// <summary>
		/// A directory path resolves to its first *.png by case-insensitive name order, and an
		/// empty directory gives null. Any exception, such as an unreadable or non-image file, is
		/// swallowed and returns null.
		/// </summary>
		private Image LoadPreviewImageFromPath(string path)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(path))
					return null;

				string imagePath = path;
				if (Directory.Exists(path))
					imagePath = Directory.GetFiles(path, "*.png").OrderBy(file => file, StringComparer.OrdinalIgnoreCase).FirstOrDefault();

				if (string.IsNullOrWhiteSpace(imagePath) || !File.Exists(imagePath))
					return null;

				// Copying into a new Bitmap and disposing the FromFile image releases the file
				// handle that Image.FromFile keeps open for the image's lifetime.
				using (Image source = Image.FromFile(imagePath))
					return new Bitmap(source);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Draws the background before the text so the text lands on top. Text is inset 6 pixels
		/// horizontally and 2 vertically, and its box is at least 1 x 1. The return value is
		/// rect.Bottom, which callers use to place the next block.
		/// </summary>
		private int DrawPreviewBlock(Graphics graphics, Image background, Rectangle rect, string text, Font font, Color textColor, ContentAlignment alignment, bool pinTopWhenCropped = true)
		{
			DrawPreviewBackground(graphics, background, rect, true, pinTopWhenCropped);
			Rectangle textRect = new Rectangle(rect.X + 6, rect.Y + 2, Math.Max(1, rect.Width - 12), Math.Max(1, rect.Height - 4));
			DrawPreviewText(graphics, text, font, textColor, textRect, alignment);
			return rect.Bottom;
		}

		/// <summary>
		/// Checks right, then center, with left as the fallback when neither is checked or either
		/// button is null. topAligned selects the Top row of ContentAlignment instead of the Middle
		/// row.
		/// </summary>
		private ContentAlignment GetPreviewAlignment(RadioButton leftButton, RadioButton centerButton, RadioButton rightButton = null, bool topAligned = false)
		{
			if (rightButton?.Checked == true) return topAligned ? ContentAlignment.TopRight : ContentAlignment.MiddleRight;
			if (centerButton?.Checked == true) return topAligned ? ContentAlignment.TopCenter : ContentAlignment.MiddleCenter;
			return topAligned ? ContentAlignment.TopLeft : ContentAlignment.MiddleLeft;
		}

		/// <summary>
		/// With no image, the area is filled white when fillWhenEmpty is set. A destination no
		/// taller than the source uses one horizontal strip of the image. A taller destination uses
		/// a nine-slice stretch in which the corners keep their pixel size and the edges and center
		/// stretch.
		/// </summary>
		private void DrawPreviewBackground(Graphics graphics, Image image, Rectangle destination, bool fillWhenEmpty, bool pinTopWhenCropped = true)
		{
			if (destination.Width <= 0 || destination.Height <= 0) return;
			if (image == null)
			{
				if (fillWhenEmpty)
					using (SolidBrush brush = new SolidBrush(Color.White))
						graphics.FillRectangle(brush, destination);
				return;
			}

			int sourceWidth = image.Width;
			int sourceHeight = image.Height;
			if (sourceWidth <= 0 || sourceHeight <= 0) return;

			if (destination.Height <= sourceHeight)
			{
				int sourceRectHeight = Math.Min(destination.Height, sourceHeight);
				// pinTopWhenCropped keeps the top rows of the image. Otherwise the strip is cut
				// from the bottom. For a 60-pixel source and a 26-pixel block, the strip starts at
				// y 0 or y 34.
				int sourceY = pinTopWhenCropped ? 0 : sourceHeight - sourceRectHeight;
				DrawPreviewHorizontalSlicedBackground(graphics, image, new Rectangle(0, sourceY, sourceWidth, sourceRectHeight), destination);
				return;
			}

			// Corners are capped by the source height, a third of the source width, and half the
			// destination width. For a 300x60 source and a 142x80 destination, cornerWidth is 60
			// and cornerHeight is min(20, 40) = 20.
			int cornerWidth = Math.Min(sourceHeight, sourceWidth / 3);
			cornerWidth = Math.Min(cornerWidth, destination.Width / 2);
			int cornerHeight = Math.Min(sourceHeight / 3, destination.Height / 2);
			if (cornerWidth <= 0 || cornerHeight <= 0)
			{
				graphics.DrawImage(image, destination);
				return;
			}

			// Continuing that example: rightWidth 60, bottomHeight 20, source middle 180x20, and
			// destination middle 22x40. The Max(1, ...) keeps source slices non-empty, while
			// destination slices may shrink to 0 and are then skipped by DrawPreviewImagePart.
			int rightWidth = Math.Min(cornerWidth, destination.Width - cornerWidth);
			int bottomHeight = Math.Min(cornerHeight, destination.Height - cornerHeight);
			int middleWidthSource = Math.Max(1, sourceWidth - cornerWidth - rightWidth);
			int middleHeightSource = Math.Max(1, sourceHeight - cornerHeight - bottomHeight);
			int middleWidth = Math.Max(0, destination.Width - cornerWidth - rightWidth);
			int middleHeight = Math.Max(0, destination.Height - cornerHeight - bottomHeight);
			int rightX = sourceWidth - rightWidth;
			int bottomY = sourceHeight - bottomHeight;
			int middleX = destination.X + cornerWidth;
			int rightDestinationX = destination.Right - rightWidth;
			int middleY = destination.Y + cornerHeight;
			int bottomDestinationY = destination.Bottom - bottomHeight;

			// The nine calls cover top-left, top, top-right, then the middle row, then the bottom
			// row. Each source slice is scaled into its destination slice.
			DrawPreviewImagePart(graphics, image, new Rectangle(0, 0, cornerWidth, cornerHeight), new Rectangle(destination.X, destination.Y, cornerWidth, cornerHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(cornerWidth, 0, middleWidthSource, cornerHeight), new Rectangle(middleX, destination.Y, middleWidth, cornerHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(rightX, 0, rightWidth, cornerHeight), new Rectangle(rightDestinationX, destination.Y, rightWidth, cornerHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(0, cornerHeight, cornerWidth, middleHeightSource), new Rectangle(destination.X, middleY, cornerWidth, middleHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(cornerWidth, cornerHeight, middleWidthSource, middleHeightSource), new Rectangle(middleX, middleY, middleWidth, middleHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(rightX, cornerHeight, rightWidth, middleHeightSource), new Rectangle(rightDestinationX, middleY, rightWidth, middleHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(0, bottomY, cornerWidth, bottomHeight), new Rectangle(destination.X, bottomDestinationY, cornerWidth, bottomHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(cornerWidth, bottomY, middleWidthSource, bottomHeight), new Rectangle(middleX, bottomDestinationY, middleWidth, bottomHeight));
			DrawPreviewImagePart(graphics, image, new Rectangle(rightX, bottomY, rightWidth, bottomHeight), new Rectangle(rightDestinationX, bottomDestinationY, rightWidth, bottomHeight));
		}

		/// <summary>
		/// This is the three-slice form for a strip no taller than the source. The caps are as wide
		/// as the strip is tall, capped by a third of its width and half the destination width. For
		/// a 300x26 strip into 142 pixels, the caps are 26 each and the 248-pixel middle becomes 90
		/// pixels.
		/// </summary>
		private void DrawPreviewHorizontalSlicedBackground(Graphics graphics, Image image, Rectangle sourceRect, Rectangle destination)
		{
			int cornerWidth = Math.Min(sourceRect.Height, sourceRect.Width / 3);
			cornerWidth = Math.Min(cornerWidth, destination.Width / 2);
			if (cornerWidth <= 0)
			{
				DrawPreviewImagePart(graphics, image, sourceRect, destination);
				return;
			}

			int rightWidth = Math.Min(cornerWidth, destination.Width - cornerWidth);
			int middleWidthSource = Math.Max(1, sourceRect.Width - cornerWidth - rightWidth);
			int middleWidth = Math.Max(0, destination.Width - cornerWidth - rightWidth);
			int rightX = sourceRect.Right - rightWidth;
			int middleX = destination.X + cornerWidth;
			int rightDestinationX = destination.Right - rightWidth;

			DrawPreviewImagePart(graphics, image, new Rectangle(sourceRect.X, sourceRect.Y, cornerWidth, sourceRect.Height), new Rectangle(destination.X, destination.Y, cornerWidth, destination.Height));
			DrawPreviewImagePart(graphics, image, new Rectangle(sourceRect.X + cornerWidth, sourceRect.Y, middleWidthSource, sourceRect.Height), new Rectangle(middleX, destination.Y, middleWidth, destination.Height));
			DrawPreviewImagePart(graphics, image, new Rectangle(rightX, sourceRect.Y, rightWidth, sourceRect.Height), new Rectangle(rightDestinationX, destination.Y, rightWidth, destination.Height));
		}

		/// <summary>
		/// Zero or negative sizes occur when a destination is narrower than its two caps, so these
		/// parts are skipped instead of being passed to DrawImage.
		/// </summary>
		private void DrawPreviewImagePart(Graphics graphics, Image image, Rectangle sourceRect, Rectangle destination)
		{
			if (sourceRect.Width <= 0 || sourceRect.Height <= 0 || destination.Width <= 0 || destination.Height <= 0) return;
			graphics.DrawImage(image, destination, sourceRect, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Overflowing text ends in an ellipsis, and LineLimit drops a final line that would be
		/// only partly visible. Bottom alignments are not mapped and fall to the default top-left.
		/// </summary>
		private void DrawPreviewText(Graphics graphics, string text, Font font, Color color, Rectangle rect, ContentAlignment alignment)
		{
			using (SolidBrush brush = new SolidBrush(color))
			using (StringFormat format = new StringFormat())
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.LineLimit;
				switch (alignment)
				{
					case ContentAlignment.TopCenter:
						format.Alignment = StringAlignment.Center; format.LineAlignment = StringAlignment.Near; break;
					case ContentAlignment.TopRight:
						format.Alignment = StringAlignment.Far; format.LineAlignment = StringAlignment.Near; break;
					case ContentAlignment.TopLeft:
						format.Alignment = StringAlignment.Near; format.LineAlignment = StringAlignment.Near; break;
					case ContentAlignment.MiddleCenter:
						format.Alignment = StringAlignment.Center; format.LineAlignment = StringAlignment.Center; break;
					case ContentAlignment.MiddleRight:
						format.Alignment = StringAlignment.Far; format.LineAlignment = StringAlignment.Center; break;
					case ContentAlignment.MiddleLeft:
						format.Alignment = StringAlignment.Near; format.LineAlignment = StringAlignment.Center; break;
					default:
						format.Alignment = StringAlignment.Near; format.LineAlignment = StringAlignment.Near; break;
				}
				// A null text draws nothing visible.
				graphics.DrawString(text ?? string.Empty, font, brush, rect, format);
			}
		}

		/// <summary>
		/// Accepts any string that ColorTranslator.FromHtml understands, such as "#RRGGBB" or a
		/// known color name. Blank or unparsable values return the fallback instead of throwing.
		/// </summary>
		private static Color ColorFromPreference(string colorValue, Color fallback)
		{
			if (!string.IsNullOrWhiteSpace(colorValue))
			{
				try { return ColorTranslator.FromHtml(colorValue); } catch { }
			}
			return fallback;
		}
	}
}
