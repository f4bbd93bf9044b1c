/*
 * A borderless tool window that edits the two text lists, text color, font and X/Y position used
 * by the static MDIParent1.artistBump sender, and shows whether that sender is running. Load
 * copies the parent form's saved settings into the sender, fills the controls from it and then
 * starts sending frames; FormClosing writes lists and settings back to the parent, stops sending
 * and autosaves. Each edit handler writes its value into artistBump, sets isNewDataAvailable and
 * mirrors the state to the parent. A 250 ms timer polls IsRunning to paint the status light.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NDILib;
using System.Runtime.InteropServices;

namespace BrineTra
{
    public class ArtistBumpForm : Form
    {
        /// <summary>
        /// Read once when the type is initialised; NdiWidth and NdiHeight are the bounds
        /// SetArtistBumpLocation clamps against.
        /// </summary>
        private static readonly int NdiWidth = NDIArtistBump.xres;
        private static readonly int NdiHeight = NDIArtistBump.yres;
        /// <summary>
        /// May be null; every use below either checks it or goes through ?. so the form still works
        /// without a parent.
        /// </summary>
        private readonly MDIParent1 mainForm;
        /// <summary>
        /// Drag state for the POS button: set on MouseDown, read on MouseMove, cleared on MouseUp.
        /// </summary>
        private bool isMouseDown;
        private Point startPoint;
        /// <summary>
        /// Position that was in the text boxes when the drag began; each move adds the scaled
        /// offset to these, not to the previous move's result.
        /// </summary>
        private int dragStartX;
        private int dragStartY;
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click on the custom title
        /// bar as a click on a real caption, so the system performs the window drag.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// Together with the text block height, reserves 150 px at the bottom of the frame when
        /// clamping Y.
        /// </summary>
        private const int ArtistBumpLineHeight = 50;
        private const int ArtistBumpTextBlockHeight = 100;
        /// <summary>
        /// Mouse pixels per position unit while dragging: a 40 px drag moves the text 10 units.
        /// </summary>
        private const int PositionDragDivisor = 4;

        private Panel panelTitleBar;
        private Label labelTitle;
        private Button btnClose;

        private IContainer components;
        private Panel panelNDIStatus;
        private Label lblNDITally;
        private Label lblNDIStatusText;
        private Label label21;
        private ListBox ListBoxLiveText;
        private PictureBox pictureBox17;
        private Button buttonLTClear1;
        private Label label111;
        private ListBox ListBoxLiveText2;
        private PictureBox pictureBox18;
        private Button buttonLTClear2;
        private GroupBox groupBox7;
        private Label label123;
        private Panel panelArtc;
        private ComboBox comboBoxHCFont;
        private Button ButtonABLocation;
        private Label label113;
        private TextBox TextBoxABX;
        private Label label114;
        private TextBox TextBoxABY;
        private Timer uiTimer;
        private Button buttonABClose;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// InitializeComponent must run before SetupTitleBar, because SetupTitleBar shifts the
        /// controls it creates; both lists get the parent's context menu with LiveTextListsChanged
        /// as the callback.
        /// </summary>
        public ArtistBumpForm(MDIParent1 parent)
        {
            mainForm = parent;
            InitializeComponent();
            SetupTitleBar();
            mainForm?.AttachContextMenu(ListBoxLiveText, LiveTextListsChanged);
            mainForm?.AttachContextMenu(ListBoxLiveText2, LiveTextListsChanged);
        }

        /// <summary>
        /// Only a left press starts a move, and only when the form is top-level or has no parent;
        /// the mouse capture is released first so the synthetic caption click can take over the
        /// drag.
        /// </summary>
        private void PanelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.Parent == null || this.TopLevel)
                {
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
        }

        /// <summary>
        /// Replaces the system frame with a 35 px custom title bar that can drag and close the
        /// window and listens for Escape.
        /// </summary>
        private void SetupTitleBar()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.Size = new Size(338, 445); // Match exact visual width/height of form layout plus the 35px title bar

            // 1. Shift all original controls down by 35 pixels
            foreach (Control c in this.Controls)
            {
                // The loop runs before the title bar is added, so only the designer controls move
                // down and the new panel stays at the top.
                c.Top += 35;
            }

            // 2. Create customized Title Bar Panel (Anchored flush at Top)
            panelTitleBar = new Panel
            {
                Name = "panelTitleBar",
                Dock = DockStyle.Top,
                Height = 35,
                BackColor = Color.FromArgb(20, 20, 20)
            };
            panelTitleBar.MouseDown += PanelTitleBar_MouseDown;

            // Title Label (Accent Blue)
            labelTitle = new Label
            {
                Name = "labelTitle",
                Text = "LIVE TEXT / ARTIST BUMP",
                ForeColor = Color.FromArgb(99, 140, 252),
                Font = new Font("Segoe UI", 9.5F, FontStyle.Bold),
                AutoSize = true,
                Location = new Point(12, 9)
            };
            // The title label forwards its presses to the same handler, so dragging on the text
            // also moves the window.
            labelTitle.MouseDown += PanelTitleBar_MouseDown;

            // Close Button (X)
            btnClose = new Button
            {
                Name = "btnClose",
                Text = "X",
                Size = new Size(34, 26),
                Location = new Point(this.Width - 40, 4),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.FromArgb(35, 35, 35),
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 9.5F, FontStyle.Bold),
                Cursor = Cursors.Hand
            };
            // The button was placed at Width - 40 = 298 using the 338 px width set above, and
            // anchored right so it stays at the edge.
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(60, 0, 0);
            btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(180, 40, 40);
            btnClose.Click += (s, e) => this.Close();
            // ForeColor starts White; after the first MouseLeave it rests at LightGray and turns
            // White on hover.
            btnClose.MouseEnter += (s, e) => btnClose.ForeColor = Color.White;
            btnClose.MouseLeave += (s, e) => btnClose.ForeColor = Color.LightGray;

            // Apply top accent styling
            QUARILIXTheme.AddTopAccentLine(panelTitleBar, 2);

            // 3. Assemble panel and insert into form
            panelTitleBar.Controls.Add(labelTitle);
            panelTitleBar.Controls.Add(btnClose);
            // Docked at the top; it sits over the 35 px band freed by the shift above.
            this.Controls.Add(panelTitleBar);

            // KeyPreview lets the form see Escape even while a list or text box has focus.
            this.KeyPreview = true;
            this.KeyDown += ArtistBumpForm_KeyDown;

            // Raising the panel keeps it above the shifted controls in the z-order.
            btnClose.BringToFront();
            panelTitleBar.BringToFront();
        }

        /// <summary>
        /// Escape closes the form and is marked handled so the focused control does not also act on
        /// it.
        /// </summary>
        private void ArtistBumpForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        private void ButtonABClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Settings are pushed into the sender first, so the X/Y boxes and the font selection below
        /// read back the restored values.
        /// </summary>
        private void ArtistBumpForm_Load(object sender, EventArgs e)
        {
            ApplySavedArtistBumpSettings();

            // Load position
            if (MDIParent1.artistBump != null)
            {
                TextBoxABX.Text = MDIParent1.artistBump.GetBottomMessageX.ToString();
                TextBoxABY.Text = MDIParent1.artistBump.GetBottomMessageY.ToString();
            }

            // Load color
            try
            {
                // FromHtml throws on an unparsable string; the catch then shows white in the
                // swatch without changing the stored color.
                if (!string.IsNullOrEmpty(FontColors.FontColorArt))
                {
                    panelArtc.BackColor = ColorTranslator.FromHtml(FontColors.FontColorArt);
                }
            }
            catch
            {
                panelArtc.BackColor = Color.White; // fallback
            }

            // Load fonts
            comboBoxHCFont.Items.Clear();
            // Fonts are copied from the parent's combo box; with no parent or no fonts the combo
            // stays empty.
            if (mainForm != null && mainForm.ComboBoxFonts != null)
            {
                foreach (var item in mainForm.ComboBoxFonts.Items)
                {
                    comboBoxHCFont.Items.Add(item);
                }

                if (comboBoxHCFont.Items.Count > 0)
                {
                    string selectedFont = MDIParent1.artistBump?.GetBottomMessageFont;
                    int selectedIndex = -1;
                    if (!string.IsNullOrEmpty(selectedFont))
                    {
                        selectedIndex = comboBoxHCFont.FindStringExact(selectedFont);
                    }
                    // Falls back to the first font when the saved name is missing or not found;
                    // assigning the index raises ComboBoxHCFont_SelectedIndexChanged, which writes
                    // the font into the sender and autosaves.
                    comboBoxHCFont.SelectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
                }
            }

            // Load lists
            if (mainForm != null)
            {
                // The bottom values are read first, because restoring the top selection saves both
                // lists back to the parent.
                var savedBottomMessages = mainForm.ArtistBumpBottomMessages?.ToList();
                string savedSelectedBottom = mainForm.ArtistBumpSelectedBottomMessage;
                LoadListBoxItems(ListBoxLiveText, mainForm.ArtistBumpTopMessages, mainForm.ArtistBumpSelectedTopMessage);
                LoadListBoxItems(ListBoxLiveText2, savedBottomMessages, savedSelectedBottom);
            }

            // Start sending automatically
            if (MDIParent1.artistBump != null)
            {
                // Mirrors the close path, which calls ToggleABDetails(0) and StopSendingFrames.
                MDIParent1.artistBump.ToggleABDetails(1);
                MDIParent1.artistBump.StartSendingFrames();
                mainForm?.LogMessage("Started NDI: Sending Art");
            }
        }

        /// <summary>
        /// Lists and settings are written to the parent before sending stops, and the autosave
        /// comes last so it includes them.
        /// </summary>
        private void ArtistBumpForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mainForm != null)
            {
                SaveListsToMainForm();
                SaveArtistBumpSettingsToMainForm();
            }

            // Auto-shutdown video transfer when form is closed
            if (MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.ToggleABDetails(0);
                MDIParent1.artistBump.StopSendingFrames();
                mainForm?.LogMessage("Stopped NDI: Not Sending Art");
            }
            mainForm?.AutosaveSessionData();
        }

        /// <summary>
        /// A null sequence leaves the list empty; the selection is restored only when an equal
        /// string is present, and setting it raises the list's SelectedIndexChanged handler.
        /// </summary>
        private void LoadListBoxItems(ListBox target, IEnumerable<string> items, string selectedItem)
        {
            target.Items.Clear();
            if (items != null)
            {
                foreach (var item in items)
                {
                    target.Items.Add(item);
                }
            }

            if (!string.IsNullOrEmpty(selectedItem) && target.Items.Contains(selectedItem))
            {
                target.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Stores fresh string lists on the parent, so later edits in the list boxes do not change
        /// them; a list with no selection stores null.
        /// </summary>
        private void SaveListsToMainForm()
        {
            if (mainForm == null) return;
            mainForm.ArtistBumpTopMessages = ListBoxLiveText.Items.Cast<object>().Select(item => item.ToString()).ToList();
            mainForm.ArtistBumpBottomMessages = ListBoxLiveText2.Items.Cast<object>().Select(item => item.ToString()).ToList();
            mainForm.ArtistBumpSelectedTopMessage = ListBoxLiveText.SelectedItem?.ToString();
            mainForm.ArtistBumpSelectedBottomMessage = ListBoxLiveText2.SelectedItem?.ToString();
        }

        /// <summary>
        /// Context-menu callback: unlike the selection handlers it writes an empty string when
        /// nothing is selected, so removing the selected line also blanks that output.
        /// </summary>
        private void LiveTextListsChanged()
        {
            if (MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.GetBottomMessage = ListBoxLiveText.SelectedItem?.ToString() ?? string.Empty;
                MDIParent1.artistBump.GetBottomMessage2 = ListBoxLiveText2.SelectedItem?.ToString() ?? string.Empty;
                MDIParent1.artistBump.isNewDataAvailable = true;
            }

            SaveListsToMainForm();
            mainForm?.AutosaveSessionData();
        }

        /// <summary>
        /// Color and font override only when the parent has a non-empty value, while X and Y are
        /// always copied, including the parent's default values.
        /// </summary>
        private void ApplySavedArtistBumpSettings()
        {
            if (mainForm == null || MDIParent1.artistBump == null) return;

            if (!string.IsNullOrEmpty(mainForm.ArtistBumpFontColor))
            {
                FontColors.FontColorArt = mainForm.ArtistBumpFontColor;
            }
            if (!string.IsNullOrEmpty(mainForm.ArtistBumpFontName))
            {
                MDIParent1.artistBump.GetBottomMessageFont = mainForm.ArtistBumpFontName;
            }
            // Sets the sender's position directly without clamping; SetArtistBumpLocation is the
            // only path here that clamps.
            MDIParent1.artistBump.GetBottomMessageX = mainForm.ArtistBumpPositionX;
            MDIParent1.artistBump.GetBottomMessageY = mainForm.ArtistBumpPositionY;
        }

        /// <summary>
        /// Does nothing without a sender, so color, font and position reach the parent only through
        /// the live sender's values.
        /// </summary>
        private void SaveArtistBumpSettingsToMainForm()
        {
            if (mainForm == null || MDIParent1.artistBump == null) return;

            mainForm.ArtistBumpFontColor = FontColors.FontColorArt;
            mainForm.ArtistBumpFontName = MDIParent1.artistBump.GetBottomMessageFont;
            mainForm.ArtistBumpPositionX = MDIParent1.artistBump.GetBottomMessageX;
            mainForm.ArtistBumpPositionY = MDIParent1.artistBump.GetBottomMessageY;
        }

        /// <summary>
        /// A null selection, such as the one left by ClearSelected, is ignored here; the Clear
        /// buttons blank the text themselves.
        /// </summary>
        private void ListBoxLiveText_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListBoxLiveText.SelectedItem != null && MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.isNewDataAvailable = true;
                MDIParent1.artistBump.GetBottomMessage = ListBoxLiveText.SelectedItem.ToString();
                SaveListsToMainForm();
            }
        }

        private void ListBoxLiveText2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListBoxLiveText2.SelectedItem != null && MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.isNewDataAvailable = true;
                MDIParent1.artistBump.GetBottomMessage2 = ListBoxLiveText2.SelectedItem.ToString();
                SaveListsToMainForm();
            }
        }

        /// <summary>
        /// ClearSelected raises SelectedIndexChanged with no item, which the handler ignores, so
        /// the empty string set here remains; without a sender nothing, not even the selection, is
        /// cleared.
        /// </summary>
        private void ButtonLTClear1_Click(object sender, EventArgs e)
        {
            if (MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.isNewDataAvailable = true;
                MDIParent1.artistBump.GetBottomMessage = "";
                ListBoxLiveText.ClearSelected();
                SaveListsToMainForm();
            }
        }

        private void ButtonLTClear2_Click(object sender, EventArgs e)
        {
            if (MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.isNewDataAvailable = true;
                MDIParent1.artistBump.GetBottomMessage2 = "";
                ListBoxLiveText2.ClearSelected();
                SaveListsToMainForm();
            }
        }

        /// <summary>
        /// A double-click opens the picker; on cancel nothing changes.
        /// </summary>
        private void PanelArtc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (QUARILIXColorPickerForm.PickColor(this, panelArtc.BackColor, out var color, "Artist Bump Color"))
            {
                panelArtc.BackColor = color;
                // Stored as an HTML color string, which Load later turns back into a color through
                // FromHtml.
                FontColors.FontColorArt = ColorTranslator.ToHtml(color);
                if (MDIParent1.artistBump != null)
                {
                    MDIParent1.artistBump.isNewDataAvailable = true;
                }
                SaveArtistBumpSettingsToMainForm();
                mainForm?.AutosaveSessionData();
            }
        }

        /// <summary>
        /// Also fires when Load assigns the initial index, so opening the form writes the shown
        /// font into the sender.
        /// </summary>
        private void ComboBoxHCFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxHCFont.SelectedItem != null && MDIParent1.artistBump != null)
            {
                string selectedFont = comboBoxHCFont.SelectedItem.ToString();
                MDIParent1.artistBump.GetBottomMessageFont = selectedFont;
                MDIParent1.artistBump.isNewDataAvailable = true;
                SaveArtistBumpSettingsToMainForm();
                mainForm?.AutosaveSessionData();
            }
        }

        /// <summary>
        /// Unparsable box text counts as 0, so a drag then starts from the origin.
        /// </summary>
        private void ButtonABLocation_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            startPoint = e.Location;
            dragStartX = int.TryParse(TextBoxABX.Text, out int curX) ? curX : 0;
            dragStartY = int.TryParse(TextBoxABY.Text, out int curY) ? curY : 0;
        }

        private void ButtonABLocation_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Checks min first; for min &lt;= max the result always lies in [min, max].
        /// </summary>
        private int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// X stays in 0..NdiWidth-1 and Y in 0..NdiHeight-150; with a 1080 px frame, Y = 2000
        /// becomes 930 and Y = -5 becomes 0. The boxes show the clamped values, so they always
        /// match the sender.
        /// </summary>
        private void SetArtistBumpLocation(int x, int y)
        {
            int clampedX = Clamp(x, 0, NdiWidth - 1);
            int clampedY = Clamp(y, 0, NdiHeight - ArtistBumpTextBlockHeight - ArtistBumpLineHeight);

            TextBoxABX.Text = clampedX.ToString();
            TextBoxABY.Text = clampedY.ToString();

            if (MDIParent1.artistBump != null)
            {
                MDIParent1.artistBump.GetBottomMessageX = clampedX;
                MDIParent1.artistBump.GetBottomMessageY = clampedY;
                MDIParent1.artistBump.isNewDataAvailable = true;
                SaveArtistBumpSettingsToMainForm();
            }
        }

        /// <summary>
        /// Offsets are measured from the press point and divided with truncation toward zero: from
        /// X = 100, a 10 px move gives 100 + 2 = 102, and a -3 px move gives 100 + 0.
        /// </summary>
        private void ButtonABLocation_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                int deltaX = e.Location.X - startPoint.X;
                int deltaY = e.Location.Y - startPoint.Y;

                int newX = dragStartX + (deltaX / PositionDragDivisor);
                int newY = dragStartY + (deltaY / PositionDragDivisor);

                SetArtistBumpLocation(newX, newY);
            }
        }

        /// <summary>
        /// Only control characters, digits and '-' can be typed; Enter is a control character, so
        /// it passes the filter and then applies both boxes, with an unparsable Y taken as 0. A
        /// negative entry is clamped to 0.
        /// </summary>
        private void TextBoxABX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (int.TryParse(TextBoxABX.Text, out int parsedX))
                {
                    int parsedY = int.TryParse(TextBoxABY.Text, out int tmpY) ? tmpY : 0;
                    SetArtistBumpLocation(parsedX, parsedY);
                }
                // Marked handled so the Enter key is not passed on as a character.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter and Enter handling as the X box, with the roles of X and Y swapped.
        /// </summary>
        private void TextBoxABY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (int.TryParse(TextBoxABY.Text, out int parsedY))
                {
                    int parsedX = int.TryParse(TextBoxABX.Text, out int tmpX) ? tmpX : 0;
                    SetArtistBumpLocation(parsedX, parsedY);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the top list with every line of the chosen text file, blank lines included, and
        /// records the path on the parent; lines read before a failure stay in the list, and the
        /// error is shown in a dialog.
        /// </summary>
        private void PictureBox17_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = "TXT Files (*.txt)|*.txt";
                openFile.Title = "Load File Message Top:";

                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        ListBoxLiveText.Items.Clear();
                        using (StreamReader reader = new StreamReader(openFile.FileName))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                ListBoxLiveText.Items.Add(line);
                            }
                        }
                        if (mainForm != null)
                        {
                            mainForm.ArtistBumpTopFilePath = openFile.FileName;
                        }
                        // Loading changes only the list contents; the sender's text changes when a
                        // line is selected.
                        SaveListsToMainForm();
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Error reading file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the top-file loader, but fills the bottom list and records the bottom path.
        /// </summary>
        private void PictureBox18_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = "TXT Files (*.txt)|*.txt";
                openFile.Title = "Load File Message Bottom:";

                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        ListBoxLiveText2.Items.Clear();
                        using (StreamReader reader = new StreamReader(openFile.FileName))
                        {
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                ListBoxLiveText2.Items.Add(line);
                            }
                        }
                        if (mainForm != null)
                        {
                            mainForm.ArtistBumpBottomFilePath = openFile.FileName;
                        }
                        SaveListsToMainForm();
                    }
                    catch (Exception ex)
                    {
                        QUARILIXMessageDialog.Show("Error reading file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 250 ms and reflects only the sender's IsRunning flag; a missing sender shows
        /// as offline.
        /// </summary>
        private void UiTimer_Tick(object sender, EventArgs e)
        {
            if (MDIParent1.artistBump != null && MDIParent1.artistBump.IsRunning)
            {
                lblNDITally.BackColor = Color.LimeGreen;
                lblNDIStatusText.Text = "NDI FEED: LIVE TRANSMITTING";
                lblNDIStatusText.ForeColor = Color.LimeGreen;
            }
            else
            {
                lblNDITally.BackColor = Color.Gray;
                lblNDIStatusText.Text = "NDI FEED: OFFLINE";
                lblNDIStatusText.ForeColor = Color.LightGray;
            }
        }

        /// <summary>
        /// components owns uiTimer, so disposing it stops the status polling.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in a 338 x 410 client area; SetupTitleBar later shifts every control
        /// here 35 px down. uiTimer is enabled at creation, and the event wiring here connects the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelNDIStatus = new Panel();
            this.lblNDITally = new Label();
            this.lblNDIStatusText = new Label();
            this.label21 = new Label();
            this.ListBoxLiveText = new ListBox();
            this.pictureBox17 = new PictureBox();
            this.buttonLTClear1 = new Button();
            this.label111 = new Label();
            this.ListBoxLiveText2 = new ListBox();
            this.pictureBox18 = new PictureBox();
            this.buttonLTClear2 = new Button();
            this.groupBox7 = new GroupBox();
            this.label123 = new Label();
            this.panelArtc = new Panel();
            this.comboBoxHCFont = new ComboBox();
            this.ButtonABLocation = new Button();
            this.label113 = new Label();
            this.TextBoxABX = new TextBox();
            this.label114 = new Label();
            this.TextBoxABY = new TextBox();
            this.uiTimer = new Timer(this.components);
            this.buttonABClose = new Button();
            this.panelNDIStatus.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox17)).BeginInit();
            ((ISupportInitialize)(this.pictureBox18)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelNDIStatus
            // 
            this.panelNDIStatus.BackColor = Color.FromArgb(20, 20, 30);
            this.panelNDIStatus.BorderStyle = BorderStyle.FixedSingle;
            this.panelNDIStatus.Controls.Add(this.lblNDITally);
            this.panelNDIStatus.Controls.Add(this.lblNDIStatusText);
            this.panelNDIStatus.Location = new Point(12, 10);
            this.panelNDIStatus.Name = "panelNDIStatus";
            this.panelNDIStatus.Size = new Size(306, 38);
            this.panelNDIStatus.TabIndex = 0;
            // 
            // lblNDITally
            // 
            this.lblNDITally.BackColor = Color.Gray;
            this.lblNDITally.BorderStyle = BorderStyle.FixedSingle;
            this.lblNDITally.Location = new Point(10, 11);
            this.lblNDITally.Name = "lblNDITally";
            this.lblNDITally.Size = new Size(14, 14);
            this.lblNDITally.TabIndex = 0;
            // 
            // lblNDIStatusText
            // 
            this.lblNDIStatusText.AutoSize = true;
            this.lblNDIStatusText.Font = new Font("Century Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblNDIStatusText.ForeColor = Color.LightGray;
            this.lblNDIStatusText.Location = new Point(30, 10);
            this.lblNDIStatusText.Name = "lblNDIStatusText";
            this.lblNDIStatusText.Size = new Size(137, 16);
            this.lblNDIStatusText.TabIndex = 1;
            this.lblNDIStatusText.Text = "NDI FEED: INITIALIZING";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = SystemColors.ControlLightLight;
            this.label21.Location = new Point(11, 56);
            this.label21.Name = "label21";
            this.label21.Size = new Size(87, 17);
            this.label21.TabIndex = 1;
            this.label21.Text = "Message Top";
            // 
            // ListBoxLiveText
            // 
            this.ListBoxLiveText.BackColor = Color.FromArgb(45, 45, 45);
            this.ListBoxLiveText.BorderStyle = BorderStyle.FixedSingle;
            this.ListBoxLiveText.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxLiveText.ForeColor = SystemColors.ControlLightLight;
            this.ListBoxLiveText.FormattingEnabled = true;
            this.ListBoxLiveText.ItemHeight = 17;
            this.ListBoxLiveText.Location = new Point(14, 75);
            this.ListBoxLiveText.Name = "ListBoxLiveText";
            this.ListBoxLiveText.Size = new Size(256, 87);
            this.ListBoxLiveText.Sorted = false;
            this.ListBoxLiveText.TabIndex = 2;
            this.ListBoxLiveText.SelectedIndexChanged += new EventHandler(this.ListBoxLiveText_SelectedIndexChanged);
            // 
            // pictureBox17
            // 
            this.pictureBox17.BackColor = Color.Transparent;
            this.pictureBox17.Cursor = Cursors.Hand;
            this.pictureBox17.Image = global::BrineTra.Properties.Resources.PlusIconB;
            this.pictureBox17.InitialImage = global::BrineTra.Properties.Resources.Gear_icon1;
            this.pictureBox17.Location = new Point(276, 75);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.Size = new Size(25, 22);
            this.pictureBox17.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox17.TabIndex = 3;
            this.pictureBox17.TabStop = false;
            this.pictureBox17.Click += new EventHandler(this.PictureBox17_Click);
            // 
            // buttonLTClear1
            // 
            this.buttonLTClear1.BackColor = Color.FromArgb(60, 60, 60);
            this.buttonLTClear1.Cursor = Cursors.Hand;
            this.buttonLTClear1.FlatStyle = FlatStyle.Popup;
            this.buttonLTClear1.Font = new Font("Century Gothic", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonLTClear1.ForeColor = Color.White;
            this.buttonLTClear1.Location = new Point(276, 139);
            this.buttonLTClear1.Name = "buttonLTClear1";
            this.buttonLTClear1.Size = new Size(42, 23);
            this.buttonLTClear1.TabIndex = 4;
            this.buttonLTClear1.Text = "Clear";
            this.buttonLTClear1.TextAlign = ContentAlignment.TopCenter;
            this.buttonLTClear1.UseVisualStyleBackColor = false;
            this.buttonLTClear1.Click += new EventHandler(this.ButtonLTClear1_Click);
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label111.ForeColor = SystemColors.ControlLightLight;
            this.label111.Location = new Point(11, 172);
            this.label111.Name = "label111";
            this.label111.Size = new Size(107, 17);
            this.label111.TabIndex = 5;
            this.label111.Text = "Message Bottom";
            // 
            // ListBoxLiveText2
            // 
            this.ListBoxLiveText2.BackColor = Color.FromArgb(45, 45, 45);
            this.ListBoxLiveText2.BorderStyle = BorderStyle.FixedSingle;
            this.ListBoxLiveText2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ListBoxLiveText2.ForeColor = SystemColors.ControlLightLight;
            this.ListBoxLiveText2.FormattingEnabled = true;
            this.ListBoxLiveText2.ItemHeight = 17;
            this.ListBoxLiveText2.Location = new Point(14, 191);
            this.ListBoxLiveText2.Name = "ListBoxLiveText2";
            this.ListBoxLiveText2.Size = new Size(256, 87);
            this.ListBoxLiveText2.Sorted = false;
            this.ListBoxLiveText2.TabIndex = 6;
            this.ListBoxLiveText2.SelectedIndexChanged += new EventHandler(this.ListBoxLiveText2_SelectedIndexChanged);
            // 
            // pictureBox18
            // 
            this.pictureBox18.BackColor = Color.Transparent;
            this.pictureBox18.Cursor = Cursors.Hand;
            this.pictureBox18.Image = global::BrineTra.Properties.Resources.PlusIconB;
            this.pictureBox18.InitialImage = global::BrineTra.Properties.Resources.Gear_icon1;
            this.pictureBox18.Location = new Point(276, 191);
            this.pictureBox18.Name = "pictureBox18";
            this.pictureBox18.Size = new Size(25, 22);
            this.pictureBox18.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox18.TabIndex = 7;
            this.pictureBox18.TabStop = false;
            this.pictureBox18.Click += new EventHandler(this.PictureBox18_Click);
            // 
            // buttonLTClear2
            // 
            this.buttonLTClear2.BackColor = Color.FromArgb(60, 60, 60);
            this.buttonLTClear2.Cursor = Cursors.Hand;
            this.buttonLTClear2.FlatStyle = FlatStyle.Popup;
            this.buttonLTClear2.Font = new Font("Century Gothic", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonLTClear2.ForeColor = Color.White;
            this.buttonLTClear2.Location = new Point(276, 255);
            this.buttonLTClear2.Name = "buttonLTClear2";
            this.buttonLTClear2.Size = new Size(42, 23);
            this.buttonLTClear2.TabIndex = 8;
            this.buttonLTClear2.Text = "Clear";
            this.buttonLTClear2.TextAlign = ContentAlignment.TopCenter;
            this.buttonLTClear2.UseVisualStyleBackColor = false;
            this.buttonLTClear2.Click += new EventHandler(this.ButtonLTClear2_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.BackColor = Color.Transparent;
            this.groupBox7.Controls.Add(this.label123);
            this.groupBox7.Controls.Add(this.panelArtc);
            this.groupBox7.Controls.Add(this.comboBoxHCFont);
            this.groupBox7.Controls.Add(this.ButtonABLocation);
            this.groupBox7.Controls.Add(this.label113);
            this.groupBox7.Controls.Add(this.TextBoxABX);
            this.groupBox7.Controls.Add(this.label114);
            this.groupBox7.Controls.Add(this.TextBoxABY);
            this.groupBox7.Font = new Font("Century Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox7.ForeColor = SystemColors.ControlLightLight;
            this.groupBox7.Location = new Point(12, 288);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(306, 85);
            this.groupBox7.TabIndex = 9;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "FONT & LOCATION";
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label123.Location = new Point(8, 23);
            this.label123.Name = "label123";
            this.label123.Size = new Size(46, 15);
            this.label123.TabIndex = 0;
            this.label123.Text = "COLOR";
            // 
            // panelArtc
            // 
            this.panelArtc.BackColor = Color.White;
            this.panelArtc.BorderStyle = BorderStyle.FixedSingle;
            this.panelArtc.Cursor = Cursors.Hand;
            this.panelArtc.Location = new Point(60, 20);
            this.panelArtc.Name = "panelArtc";
            this.panelArtc.Size = new Size(23, 23);
            this.panelArtc.TabIndex = 1;
            this.panelArtc.MouseDoubleClick += new MouseEventHandler(this.PanelArtc_MouseDoubleClick);
            // 
            // comboBoxHCFont
            // 
            this.comboBoxHCFont.BackColor = Color.FromArgb(45, 45, 45);
            this.comboBoxHCFont.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxHCFont.FlatStyle = FlatStyle.Flat;
            this.comboBoxHCFont.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxHCFont.ForeColor = SystemColors.ControlLightLight;
            this.comboBoxHCFont.FormattingEnabled = true;
            this.comboBoxHCFont.Location = new Point(118, 19);
            this.comboBoxHCFont.Name = "comboBoxHCFont";
            this.comboBoxHCFont.Size = new Size(176, 25);
            this.comboBoxHCFont.TabIndex = 2;
            this.comboBoxHCFont.SelectedIndexChanged += new EventHandler(this.ComboBoxHCFont_SelectedIndexChanged);
            // 
            // ButtonABLocation
            // 
            this.ButtonABLocation.BackColor = Color.FromArgb(60, 60, 60);
            this.ButtonABLocation.Cursor = Cursors.SizeAll;
            this.ButtonABLocation.FlatStyle = FlatStyle.Popup;
            this.ButtonABLocation.Font = new Font("Century Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.ButtonABLocation.ForeColor = Color.White;
            this.ButtonABLocation.Image = global::BrineTra.Properties.Resources.position16;
            this.ButtonABLocation.ImageAlign = ContentAlignment.MiddleRight;
            this.ButtonABLocation.Location = new Point(10, 50);
            this.ButtonABLocation.Margin = new Padding(0);
            this.ButtonABLocation.Name = "ButtonABLocation";
            this.ButtonABLocation.Size = new Size(68, 25);
            this.ButtonABLocation.TabIndex = 3;
            this.ButtonABLocation.Text = "POS";
            this.ButtonABLocation.TextAlign = ContentAlignment.MiddleLeft;
            this.ButtonABLocation.UseVisualStyleBackColor = false;
            this.ButtonABLocation.MouseDown += new MouseEventHandler(this.ButtonABLocation_MouseDown);
            this.ButtonABLocation.MouseMove += new MouseEventHandler(this.ButtonABLocation_MouseMove);
            this.ButtonABLocation.MouseUp += new MouseEventHandler(this.ButtonABLocation_MouseUp);
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label113.Location = new Point(95, 55);
            this.label113.Name = "label113";
            this.label113.Size = new Size(14, 15);
            this.label113.TabIndex = 4;
            this.label113.Text = "X";
            // 
            // TextBoxABX
            // 
            this.TextBoxABX.BackColor = Color.FromArgb(45, 45, 45);
            this.TextBoxABX.BorderStyle = BorderStyle.FixedSingle;
            this.TextBoxABX.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxABX.ForeColor = SystemColors.ControlLightLight;
            this.TextBoxABX.Location = new Point(118, 50);
            this.TextBoxABX.Name = "TextBoxABX";
            this.TextBoxABX.Size = new Size(46, 25);
            this.TextBoxABX.TabIndex = 5;
            this.TextBoxABX.KeyPress += new KeyPressEventHandler(this.TextBoxABX_KeyPress);
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label114.Location = new Point(205, 55);
            this.label114.Name = "label114";
            this.label114.Size = new Size(14, 15);
            this.label114.TabIndex = 6;
            this.label114.Text = "Y";
            // 
            // TextBoxABY
            // 
            this.TextBoxABY.BackColor = Color.FromArgb(45, 45, 45);
            this.TextBoxABY.BorderStyle = BorderStyle.FixedSingle;
            this.TextBoxABY.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TextBoxABY.ForeColor = SystemColors.ControlLightLight;
            this.TextBoxABY.Location = new Point(230, 50);
            this.TextBoxABY.Name = "TextBoxABY";
            this.TextBoxABY.Size = new Size(46, 25);
            this.TextBoxABY.TabIndex = 7;
            this.TextBoxABY.KeyPress += new KeyPressEventHandler(this.TextBoxABY_KeyPress);
            // 
            // uiTimer
            // 
            this.uiTimer.Enabled = true;
            this.uiTimer.Interval = 250;
            this.uiTimer.Tick += new EventHandler(this.UiTimer_Tick);
            // 
            // buttonABClose
            // 
            this.buttonABClose.BackColor = Color.FromArgb(60, 60, 60);
            this.buttonABClose.Cursor = Cursors.Hand;
            this.buttonABClose.FlatStyle = FlatStyle.Popup;
            this.buttonABClose.Font = new Font("Century Gothic", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonABClose.ForeColor = Color.White;
            this.buttonABClose.Location = new Point(268, 379);
            this.buttonABClose.Name = "buttonABClose";
            this.buttonABClose.Size = new Size(50, 23);
            this.buttonABClose.TabIndex = 4;
            this.buttonABClose.Text = "Close";
            this.buttonABClose.TextAlign = ContentAlignment.TopCenter;
            this.buttonABClose.UseVisualStyleBackColor = false;
            this.buttonABClose.Click += new EventHandler(this.ButtonABClose_Click);
            // 
            // ArtistBumpForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(30, 30, 30);
            this.ClientSize = new Size(338, 410);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.buttonLTClear2);
            this.Controls.Add(this.pictureBox18);
            this.Controls.Add(this.ListBoxLiveText2);
            this.Controls.Add(this.label111);
            this.Controls.Add(this.buttonABClose);
            this.Controls.Add(this.buttonLTClear1);
            this.Controls.Add(this.pictureBox17);
            this.Controls.Add(this.ListBoxLiveText);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.panelNDIStatus);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArtistBumpForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Live Text / Artist Bump";
            this.FormClosing += new FormClosingEventHandler(this.ArtistBumpForm_FormClosing);
            this.Load += new EventHandler(this.ArtistBumpForm_Load);
            this.panelNDIStatus.ResumeLayout(false);
            this.panelNDIStatus.PerformLayout();
            ((ISupportInitialize)(this.pictureBox17)).EndInit();
            ((ISupportInitialize)(this.pictureBox18)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
