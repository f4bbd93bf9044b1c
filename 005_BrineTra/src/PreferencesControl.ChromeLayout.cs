/*
 * Keeps the borderless preferences window's chrome and layout in step with the main form. It
 * builds the custom title bar and the optional background preview panel, then repositions the
 * content, title-bar buttons and preview whenever the window resizes, is shown or becomes visible.
 * The same flags tie these together: currentTabIndex (only tab 2 may show the preview) and
 * isBackgroundPreviewVisible (widens the window and changes the content width). Programmatic
 * control updates set suppressDirtyTracking so that change handlers skip marking the preferences
 * dirty. Other methods copy lists, text and justification colours from the main form into this
 * dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Linq;
using System.Globalization;

namespace BrineTra
{
	public partial class PreferencesControl : Form
	{
		public void SetStackWidthStates(
			string mainWidthText,
			bool mainAuto,
			string lowerThirdWidthText,
			bool lowerThirdAuto,
			bool stackWidthsLinked)
		{
			// The previous flag is saved and restored in finally rather than reset to false, so a
			// caller that already suppresses tracking keeps it suppressed afterwards, even if an
			// assignment throws.
			bool previous = suppressDirtyTracking;
			suppressDirtyTracking = true;
			try
			{
				if (comboBoxMainStackWidth != null)
				{
					// Null, empty or whitespace text falls back to "285" in invariant culture; any
					// other text is used unparsed.
					comboBoxMainStackWidth.Text = string.IsNullOrWhiteSpace(mainWidthText)
						? 285.ToString(CultureInfo.InvariantCulture)
						: mainWidthText;
				}

				if (comboBoxLowerThirdStackWidth != null)
				{
					comboBoxLowerThirdStackWidth.Text = string.IsNullOrWhiteSpace(lowerThirdWidthText)
						? 285.ToString(CultureInfo.InvariantCulture)
						: lowerThirdWidthText;
				}

				if (checkBoxMainStackWidthAuto != null)
				{
					checkBoxMainStackWidthAuto.Checked = mainAuto;
				}

				if (checkBoxLowerThirdStackWidthAuto != null)
				{
					checkBoxLowerThirdStackWidthAuto.Checked = lowerThirdAuto;
				}

				if (checkBoxStackLink != null)
				{
					checkBoxStackLink.Checked = stackWidthsLinked;
				}

				// Called after the checkboxes change so each combo's Enabled state matches its new
				// Auto value.
				ApplyStackWidthControlState();
			}
			finally
			{
				suppressDirtyTracking = previous;
			}
		}

		private void SyncSingleL3ControlsFromMain()
		{
			// Returns without change when either the main form or its NDI behaviour object is
			// missing.
			if (mainForm?.ndiBehaviorInstance == null)
			{
				return;
			}
			SetSingleL3States(mainForm.ndiBehaviorInstance.SingleL3Combined, mainForm.ndiBehaviorInstance.TopCrawlOverSingleL3);
		}

		private void ApplyStackWidthControlState()
		{
			// Each combo is disabled while its Auto box is checked, and is updated only when both
			// controls of the pair exist.
			if (comboBoxMainStackWidth != null && checkBoxMainStackWidthAuto != null)
			{
				comboBoxMainStackWidth.Enabled = !checkBoxMainStackWidthAuto.Checked;
			}

			if (comboBoxLowerThirdStackWidth != null && checkBoxLowerThirdStackWidthAuto != null)
			{
				comboBoxLowerThirdStackWidth.Enabled = !checkBoxLowerThirdStackWidthAuto.Checked;
			}
		}

		private void PreferenceJustification_CheckedChanged(object sender, EventArgs e)
		{
			// Colours are refreshed before the suppression check, so programmatic changes still
			// update the highlight without pushing the change back or marking the dialog dirty.
			RefreshJustificationButtonColors();
			if (suppressDirtyTracking)
			{
				return;
			}
			mainForm?.ApplyJustificationFromPreferences(this);
			MarkDirty();
		}

		public void RefreshJustificationButtonColors()
		{
			// With no main form the local fallback colours each group; otherwise the main form's
			// own colouring is used so both windows match. Each call covers one alignment group of
			// two or three buttons.
			if (mainForm == null)
			{
				ApplyRadioButtonColors(RadioButtonHLeft, RadioButtonHCenter);
				ApplyRadioButtonColors(RadioButtonAIAlignementL, RadioButtonAIAlignementC);
				ApplyRadioButtonColors(RadioButtonL3L, RadioButtonL3C);
				ApplyRadioButtonColors(RadioButtonMainPriceL, RadioButtonMainPriceC, RadioButtonMainPriceR);
				ApplyRadioButtonColors(RadioButtonTCAlignementL, RadioButtonTCAlignementC);
				ApplyRadioButtonColors(RadioButtonDescAlignL, RadioButtonDescAlignC);
				ApplyRadioButtonColors(RadioButtonIncrementAlignL, RadioButtonIncrementAlignC);
				ApplyRadioButtonColors(RadioButtonBottomMessageAlignL, RadioButtonBottomMessageAlignC);
				return;
			}

			mainForm.UpdateAlignmentButtonColors(RadioButtonHLeft, RadioButtonHCenter);
			mainForm.UpdateAlignmentButtonColors(RadioButtonAIAlignementL, RadioButtonAIAlignementC);
			mainForm.UpdateAlignmentButtonColors(RadioButtonL3L, RadioButtonL3C);
			mainForm.UpdateAlignmentButtonColors(RadioButtonMainPriceL, RadioButtonMainPriceC, RadioButtonMainPriceR);
			mainForm.UpdateAlignmentButtonColors(RadioButtonTCAlignementL, RadioButtonTCAlignementC);
			mainForm.UpdateAlignmentButtonColors(RadioButtonDescAlignL, RadioButtonDescAlignC);
			mainForm.UpdateAlignmentButtonColors(RadioButtonIncrementAlignL, RadioButtonIncrementAlignC);
			mainForm.UpdateAlignmentButtonColors(RadioButtonBottomMessageAlignL, RadioButtonBottomMessageAlignC);
		}

		private void ApplyRadioButtonColors(params RadioButton[] radioButtons)
		{
			foreach (RadioButton radioButton in radioButtons)
			{
				// The checked button in the group gets the accent colour and the rest get dark
				// grey; every button gets light text.
				radioButton.BackColor = radioButton.Checked
					? Color.FromArgb(99, 140, 252)
					: SystemColors.ControlDarkDark;
				radioButton.ForeColor = SystemColors.ControlLightLight;
			}
		}

		private void SyncLowerThirdFromMain()
		{
			if (mainForm == null)
			{
				return;
			}

			// The list is cleared first, so a null selection list on the main form leaves it empty
			// rather than stale.
			listBoxL3Messages.Items.Clear();
			if (mainForm.LowerThirdSelectionList != null)
			{
				foreach (var line in mainForm.LowerThirdSelectionList)
				{
					listBoxL3Messages.Items.Add(line);
				}
			}

			textBoxL3.Text = mainForm.GetDefaultLowerThirdText();
		}

		private void SyncDescBackgroundsFromMain()
		{
			if (mainForm == null)
			{
				return;
			}

			listViewDescBkgrnd.Items.Clear();

			foreach (var imgInfo in mainForm.scaledImagesDescB)
			{
				// Items carry only the image info in Tag and have no text.
				var item = new ListViewItem
				{
					Tag = imgInfo
				};
				listViewDescBkgrnd.Items.Add(item);
			}

			// Max throws on an empty sequence, hence the count check; with no images the tile size
			// stays as it was. Example: tallest scaled height 60 gives 102 x 64 tiles.
			if (mainForm.scaledImagesDescB.Count > 0)
			{
				int maxH = mainForm.scaledImagesDescB.Max(x => x.ScaledHeight);
				listViewDescBkgrnd.TileSize = new System.Drawing.Size(102, maxH + 4);
			}

			// Searches the main form's whole control tree by name; if no match is a text box, the
			// label keeps its current text.
			var found = mainForm.Controls.Find("textBoxDescBkgrndPath", true);
			if (found.Length > 0 && found[0] is TextBoxBase tb)
			{
				labelDescBkgrndPath.Text = tb.Text;
			}
		}

		private void SetupTitleBar()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.BackColor = Color.FromArgb(28, 28, 30);
			var screenBounds = Screen.FromControl(this).WorkingArea;
			// Height is the preferred content height capped to the working area of the screen the
			// form is on.
			this.Size = new Size(
				PreferencesBaseWidth,
				Math.Min(GetPreferredPreferencesHeight(), screenBounds.Height)
			);
			panelContent.Location = new Point(150, 35); // Sidebar 150 wide + Titlebar
			// The height is floored at 0 so a very short client area cannot give a negative
			// height.
			panelContent.Height = Math.Max(0, this.ClientSize.Height - 35);

			// 1. Title Bar Label & Close Button
			this.panelTitleBar = new Panel { Name = "panelTitleBar", Size = new Size(PreferencesBaseWidth, 35), Location = new Point(0, 0) };
			this.panelTitleBar.BackColor = Color.FromArgb(20, 20, 20);
			this.panelTitleBar.Dock = DockStyle.Top;
			// Label and panel share one MouseDown handler, so pressing on the title text acts like
			// pressing on the bar.
			this.panelTitleBar.MouseDown += PanelTitleBar_MouseDown;

			//labelTitle
			this.labelTitle = new Label { Name = "labelTitle" };
			this.labelTitle.Text = "QUARILIX PREFERENCES HUB";
			this.labelTitle.ForeColor = Color.FromArgb(99, 140, 252);
			this.labelTitle.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
			this.labelTitle.AutoSize = true;
			this.labelTitle.Location = new Point(12, 9);
			this.labelTitle.MouseDown += PanelTitleBar_MouseDown;

			//btnClose
			this.btnClose = new Button { Name = "btnClose" };
			this.btnClose.Text = "X";
			this.btnClose.Size = new Size(26, 26);
			// This first position is provisional; LayoutTitleBarControls moves the button to the
			// right edge at the end of this method and on every resize.
			this.btnClose.Location = new Point(this.Width - 32, 4);
			this.btnClose.Anchor = AnchorStyles.Top;
			this.btnClose.FlatStyle = FlatStyle.Flat;
			this.btnClose.FlatAppearance.BorderSize = 1;
			this.btnClose.FlatAppearance.BorderColor = Color.FromArgb(80, 80, 80);
			this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(60, 0, 0);
			this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(180, 40, 40);
			this.btnClose.BackColor = Color.FromArgb(35, 35, 35);
			this.btnClose.ForeColor = Color.LightGray;
			this.btnClose.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
			this.btnClose.Cursor = Cursors.Hand;
			this.btnClose.Click += (s, e) => CloseHub();

			// Add hover effect handlers
			this.btnClose.MouseEnter += (s, e) => this.btnClose.ForeColor = Color.White;
			this.btnClose.MouseLeave += (s, e) => this.btnClose.ForeColor = Color.LightGray;

			// Accent lines are added to both the title bar and the sidebar, so panelSidebar must
			// already exist here.
			QUARILIXTheme.AddTopAccentLine(this.panelTitleBar, 2);
			QUARILIXTheme.AddTopAccentLine(this.panelSidebar, 2);

			this.panelTitleBar.Controls.Add(this.labelTitle);
			this.panelTitleBar.Controls.Add(this.btnClose);
			this.Controls.Add(this.panelTitleBar);
			this.panelTitleBar.BringToFront();
			// Both resize handlers are attached before the first explicit layout calls, so later
			// resizes keep the layout current.
			this.panelTitleBar.Resize += (sender, args) => LayoutTitleBarControls();
			this.Resize += (sender, args) => LayoutPreferencesContent();
			LayoutTitleBarControls();
			LayoutPreferencesContent();
		}

		private void SetupBackgroundPreviewPanel()
		{
			buttonBackgroundPreview = new Button
			{
				Name = "buttonBackgroundPreview",
				Text = "PREVIEW",
				Size = new Size(86, 26),
				Anchor = AnchorStyles.Top,
				FlatStyle = FlatStyle.Flat,
				BackColor = Color.FromArgb(35, 35, 35),
				ForeColor = Color.White,
				Font = new Font("Segoe UI", 8, FontStyle.Bold),
				Cursor = Cursors.Hand
			};
			buttonBackgroundPreview.FlatAppearance.BorderColor = Color.FromArgb(48, 159, 242);
			buttonBackgroundPreview.FlatAppearance.BorderSize = 1;
			// The button toggles by passing the opposite of the current flag;
			// SetBackgroundPreviewVisible still refuses to show the panel off tab 2.
			buttonBackgroundPreview.Click += (sender, args) => SetBackgroundPreviewVisible(!isBackgroundPreviewVisible);

			buttonPreviewAspect43 = CreatePreviewAspectButton("buttonPreviewAspect43", "4:3");
			buttonPreviewAspect43.Click += (sender, args) => SetPreviewAspectFormat("4:3");
			buttonPreviewAspect169 = CreatePreviewAspectButton("buttonPreviewAspect169", "16:9");
			buttonPreviewAspect169.Click += (sender, args) => SetPreviewAspectFormat("16:9");

			labelBackgroundPreviewTitle = new Label
			{
				Name = "labelBackgroundPreviewTitle",
				Text = "NDI BACKGROUND PREVIEW",
				Dock = DockStyle.Top,
				Height = 28,
				TextAlign = ContentAlignment.MiddleLeft,
				Padding = new Padding(10, 0, 0, 0),
				ForeColor = Color.FromArgb(48, 159, 242),
				BackColor = Color.FromArgb(20, 20, 20),
				Font = new Font("Segoe UI", 8.5f, FontStyle.Bold)
			};

			pictureBoxBackgroundPreview = new PictureBox
			{
				Name = "pictureBoxBackgroundPreview",
				Dock = DockStyle.Fill,
				BackColor = Color.Black,
				SizeMode = PictureBoxSizeMode.StretchImage
			};

			panelBackgroundPreview = new Panel
			{
				Name = "panelBackgroundPreview",
				Visible = false,
				BackColor = Color.FromArgb(28, 28, 30),
				BorderStyle = BorderStyle.FixedSingle,
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right
			};
			// The Fill picture box is added before the Top-docked label; docking runs from the
			// back of the z-order, so the label takes the top strip and the picture fills the
			// rest.
			panelBackgroundPreview.Controls.Add(pictureBoxBackgroundPreview);
			panelBackgroundPreview.Controls.Add(labelBackgroundPreviewTitle);
			panelBackgroundPreview.Controls.Add(buttonPreviewAspect43);
			panelBackgroundPreview.Controls.Add(buttonPreviewAspect169);
			// The toggle lives on the title bar, so SetupTitleBar must have run first or
			// panelTitleBar is null here.
			panelTitleBar.Controls.Add(buttonBackgroundPreview);

			this.Controls.Add(panelBackgroundPreview);
			// Bring-to-front order sets the stacking: aspect buttons above the panel's title
			// label, and the title bar above everything.
			panelBackgroundPreview.BringToFront();
			buttonPreviewAspect43.BringToFront();
			buttonPreviewAspect169.BringToFront();
			panelTitleBar.BringToFront();
			this.Resize += (sender, args) => LayoutBackgroundPreviewPanel();
			// BeginInvoke defers the relayout until pending messages are processed, so it uses
			// final sizes. The VisibleChanged path checks IsHandleCreated because BeginInvoke
			// needs a window handle.
			this.Shown += (sender, args) => this.BeginInvoke((System.Action)RefreshPreferencesChromeLayout);
			this.VisibleChanged += (sender, args) =>
			{
				if (this.Visible && this.IsHandleCreated)
				{
					this.BeginInvoke((System.Action)RefreshPreferencesChromeLayout);
				}
			};
			LayoutBackgroundPreviewPanel();
		}

		private void RefreshPreferencesChromeLayout()
		{
			// Content is laid out first, then title-bar buttons, then the preview panel (which
			// lays out the title bar again), and the preview image is redrawn last.
			LayoutPreferencesContent();
			LayoutTitleBarControls();
			LayoutBackgroundPreviewPanel();
			RefreshBackgroundPreview();
		}

		private void LayoutPreferencesContent()
		{
			if (panelContent == null || panelSidebar == null)
			{
				return;
			}

			// Falls back to 35 for the title height and 150 for the sidebar width when either is
			// missing or has zero width.
			int titleHeight = panelTitleBar?.Height ?? 35;
			int sidebarWidth = panelSidebar.Width > 0 ? panelSidebar.Width : 150;
			int contentHeight = Math.Max(120, ClientSize.Height - titleHeight);
			// While the preview is visible the width comes from PreferencesBaseWidth rather than
			// the client width, so content stays clear of the preview on the right. Example:
			// preview hidden, client width 1000, sidebar 150 gives 850. The floors are 120 high
			// and 200 wide.
			int contentWidth = Math.Max(200, (isBackgroundPreviewVisible ? PreferencesBaseWidth : ClientSize.Width) - sidebarWidth);
			panelContent.SetBounds(sidebarWidth, titleHeight, contentWidth, contentHeight);

			// Tab 5 hosts the database editor, whose host needs its own layout after the content
			// bounds change.
			if (currentTabIndex == 5)
			{
				LayoutDatabaseEditorHost();
			}
		}

		private int GetPreferredPreferencesHeight()
		{
			int titleBottom = panelTitleBar?.Height ?? 35;
			// Without panelBackgrounds the content height defaults to 699; the result is the title
			// height plus that bottom edge.
			int contentBottom = panelBackgrounds != null ? panelBackgrounds.Bottom : 699;
			return titleBottom + contentBottom;
		}

		private Button CreatePreviewAspectButton(string name, string text)
		{
			var button = new Button
			{
				Name = name,
				Text = text,
				Size = new Size(44, 22),
				Anchor = AnchorStyles.Top | AnchorStyles.Right,
				FlatStyle = FlatStyle.Flat,
				BackColor = Color.FromArgb(35, 35, 35),
				ForeColor = Color.White,
				Font = new Font("Segoe UI", 7.5f, FontStyle.Bold),
				Cursor = Cursors.Hand
			};
			button.FlatAppearance.BorderColor = Color.FromArgb(48, 159, 242);
			button.FlatAppearance.BorderSize = 1;
			return button;
		}

		private void SetPreviewAspectFormat(string format)
		{
			// The chosen format is stored, then the buttons and preview image are refreshed.
			previewAspectFormatOverride = format;
			UpdatePreviewAspectButtons();
			RefreshBackgroundPreview();
		}

		private void SetBackgroundPreviewVisible(bool visible)
		{
			// Any request to show is forced to false unless the backgrounds tab (index 2) is
			// active.
			visible = visible && currentTabIndex == 2;
			isBackgroundPreviewVisible = visible;
			if (panelBackgroundPreview != null)
			{
				panelBackgroundPreview.Visible = visible;
			}

			if (buttonBackgroundPreview != null)
			{
				buttonBackgroundPreview.Visible = currentTabIndex == 2;
				buttonBackgroundPreview.Text = visible ? "HIDE PREVIEW" : "PREVIEW";
				buttonBackgroundPreview.BackColor = visible ? Color.FromArgb(48, 159, 242) : Color.FromArgb(35, 35, 35);
				buttonBackgroundPreview.ForeColor = visible ? Color.Black : Color.White;
				buttonBackgroundPreview.Size = visible ? new Size(110, 26) : new Size(86, 26);
			}

			var screenBounds = Screen.FromControl(this).WorkingArea;
			int targetHeight = Math.Min(GetPreferredPreferencesHeight(), screenBounds.Height);
			// Showing widens the window by the preview width plus a gap on each side. Hiding
			// returns it to the base width; the height is recomputed either way.
			var targetSize = visible
				? new Size(PreferencesBaseWidth + PreferencesPreviewWidth + PreferencesPreviewGap * 2, targetHeight)
				: new Size(PreferencesBaseWidth, targetHeight);
			if (Size != targetSize)
			{
				this.Size = targetSize;
			}
			// The resize may push the window off screen, so it is clamped before the relayout that
			// follows.
			KeepPreferencesDialogInWorkingArea();
			LayoutPreferencesContent();
			LayoutTitleBarControls();
			LayoutBackgroundPreviewPanel();
			RefreshBackgroundPreview();
		}

		private void UpdateBackgroundPreviewToggleVisibility()
		{
			if (buttonBackgroundPreview == null)
			{
				return;
			}

			buttonBackgroundPreview.Visible = currentTabIndex == 2;
			// Leaving tab 2 with the preview open also shrinks the window back through
			// SetBackgroundPreviewVisible.
			if (currentTabIndex != 2 && isBackgroundPreviewVisible)
			{
				SetBackgroundPreviewVisible(false);
			}
		}

		private void LayoutTitleBarControls()
		{
			if (panelTitleBar == null)
			{
				return;
			}

			int clientWidth = Math.Max(0, panelTitleBar.ClientSize.Width);
			if (btnClose != null)
			{
				// The close button sits 6 px from the right edge, with x never below 4. Example:
				// client width 900 and a 26 px button give x 868.
				btnClose.Location = new Point(Math.Max(4, clientWidth - btnClose.Width - 6), 4);
				btnClose.Visible = true;
			}

			if (buttonBackgroundPreview != null)
			{
				buttonBackgroundPreview.Visible = currentTabIndex == 2;
				// The preview toggle is placed 8 px left of the close button, with x never below
				// 160. Continuing the example: right edge 860, and an 86 px toggle gives x 774.
				int rightEdge = btnClose != null && btnClose.Visible ? btnClose.Left - 8 : clientWidth - 8;
				buttonBackgroundPreview.Location = new Point(Math.Max(160, rightEdge - buttonBackgroundPreview.Width), 4);
				buttonBackgroundPreview.BringToFront();
			}

			if (btnClose != null)
			{
				btnClose.BringToFront();
			}
		}

		private void LayoutBackgroundPreviewPanel()
		{
			// Title-bar buttons are laid out first, even when the preview panel does not exist
			// yet.
			LayoutTitleBarControls();
			if (panelBackgroundPreview == null)
			{
				return;
			}

			int gap = PreferencesPreviewGap;
			// The panel hugs the right edge less one gap but never starts left of x 885.
			int x = Math.Max(885, ClientSize.Width - PreferencesPreviewWidth - gap);
			int y = panelTitleBar != null ? panelTitleBar.Bottom + gap : gap;
			int previewHeight = (int)Math.Round(360.0);
			// With the default 28 px label, the panel height is 28 + 360 + 2 = 390.
			int panelHeight = (labelBackgroundPreviewTitle?.Height ?? 28) + previewHeight + 2;
			panelBackgroundPreview.SetBounds(x, y, PreferencesPreviewWidth, panelHeight);
			LayoutPreviewAspectButtons();
		}

		private void LayoutPreviewAspectButtons()
		{
			if (panelBackgroundPreview == null || buttonPreviewAspect43 == null || buttonPreviewAspect169 == null)
			{
				return;
			}

			// Buttons are centred vertically in the title label: (28 - 22) / 2 = 3, with 3 also
			// the minimum.
			int y = Math.Max(3, ((labelBackgroundPreviewTitle?.Height ?? 28) - buttonPreviewAspect43.Height) / 2);
			int right = panelBackgroundPreview.ClientSize.Width - 8;
			buttonPreviewAspect169.Location = new Point(right - buttonPreviewAspect169.Width, y);
			// The 16:9 button sits 8 px from the panel's right edge, and 4:3 sits 5 px to its
			// left.
			buttonPreviewAspect43.Location = new Point(buttonPreviewAspect169.Left - buttonPreviewAspect43.Width - 5, y);
			buttonPreviewAspect43.BringToFront();
			buttonPreviewAspect169.BringToFront();
			UpdatePreviewAspectButtons();
		}

		private void UpdatePreviewAspectButtons()
		{
			if (buttonPreviewAspect43 == null || buttonPreviewAspect169 == null)
			{
				return;
			}

			// Any format other than a case-insensitive "4:3" highlights the 16:9 button, so
			// exactly one button is active.
			bool is43 = string.Equals(GetCurrentAspectFormat(), "4:3", StringComparison.OrdinalIgnoreCase);
			ApplyPreviewAspectButtonState(buttonPreviewAspect43, is43);
			ApplyPreviewAspectButtonState(buttonPreviewAspect169, !is43);
		}

		private void ApplyPreviewAspectButtonState(Button button, bool active)
		{
			button.BackColor = active ? Color.FromArgb(48, 159, 242) : Color.FromArgb(35, 35, 35);
			button.ForeColor = active ? Color.Black : Color.White;
		}

		private void KeepPreferencesDialogInWorkingArea()
		{
			// Maximised or minimised windows are left alone.
			if (WindowState != FormWindowState.Normal)
			{
				return;
			}

			var screenBounds = Screen.FromControl(this).WorkingArea;
			// The window is first shrunk to fit the working area, then moved. Example: area
			// 0..1920, width 1000, left 1500 gives left 920.
			int width = Math.Min(this.Width, screenBounds.Width);
			int height = Math.Min(this.Height, screenBounds.Height);
			if (width != this.Width || height != this.Height)
			{
				this.Size = new Size(width, height);
			}

			int left = Math.Max(screenBounds.Left, Math.Min(this.Left, screenBounds.Right - this.Width));
			int top = Math.Max(screenBounds.Top, Math.Min(this.Top, screenBounds.Bottom - this.Height));
			if (Location.X != left || Location.Y != top)
			{
				this.Location = new Point(left, top);
			}
		}

		private void RefreshBackgroundPreview()
		{
			// Nothing is rendered while the preview is hidden, so tab changes and resizes stay
			// cheap.
			if (!isBackgroundPreviewVisible || pictureBoxBackgroundPreview == null)
			{
				return;
			}

			UpdatePreviewAspectButtons();

			Image oldImage = pictureBoxBackgroundPreview.Image;
			pictureBoxBackgroundPreview.Image = RenderBackgroundPreviewBitmap();
			// The old bitmap is disposed only after the new one is assigned, so the picture box
			// never holds a disposed image.
			oldImage?.Dispose();
		}
	}
}
