/*
 * Provides a borderless, fixed-size window for managing crawl entries, with its own title bar that
 * drags the window through Win32 messages and a close button that only hides it. When built with
 * the parent form, it routes the start, send and add buttons to the parent's handlers, attaches
 * its own static-crawl and separator handlers, and moves controls below the title bar. The
 * separator image path lives in the hidden labelCRSepPath and is copied to the parent's
 * CrawlSeparatorFileName; every change goes through ApplySeparatorPath, which also runs each time
 * the window is shown. A close by the user only hides the window, so the same instance is reused.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BrineTra
{
    public partial class CrawlDialog : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used; each method here that uses it checks
        /// for null first, and the parent's handlers are attached only when it is set.
        /// </summary>
        private MDIParent1 mainForm;

        private Panel panelTitleBar;
        private Label labelTitle;
        private Button btnClose;

        /// <summary>
        /// Used by PanelTitleBar_MouseDown: releasing mouse capture and then sending
        /// WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the press as one on a caption, so
        /// the borderless window can be dragged.
        /// </summary>
        [DllImport("user32.dll")] public static extern bool ReleaseCapture();
        [DllImport("user32.dll")] public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        /// <summary>
        /// InitializeComponent must run first, because SetupTitleBar replaces the designer's
        /// FixedDialog border with none and adds its panel to the controls already created; the
        /// size lock comes last.
        /// </summary>
        public CrawlDialog()
        {
            InitializeComponent();
            SetupTitleBar();
            QUARILIXTheme.ApplyCleanBroadcastButtons(this);
            LockLayout();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then stores the parent, attaches handlers,
        /// moves controls below the title bar and loads the separator path held by the parent, so
        /// AdjustLayoutForCustomChrome runs only on this path.
        /// </summary>
        public CrawlDialog(MDIParent1 parent) : this()
        {
            mainForm = parent;
            QUARILIXTheme.ApplyCleanBroadcastButtons(this);
            WireMainFormHandlers();
            AdjustLayoutForCustomChrome();
            SyncSeparatorPreviewFromState();
        }

        /// <summary>
        /// Equal minimum and maximum sizes fix the window at 786 by 450 pixels.
        /// </summary>
        private void LockLayout()
        {
            this.MinimumSize = new Size(786, 450);
            this.MaximumSize = new Size(786, 450);
        }

        private void SetupTitleBar()
        {
            this.FormBorderStyle = FormBorderStyle.None;

            panelTitleBar = new Panel()
            {
                Name = "panelTitleBar",
                Dock = DockStyle.Top,
                Height = 32,
                BackColor = Color.FromArgb(20, 20, 20),
                Padding = new Padding(0, 2, 0, 0)
            };
            panelTitleBar.MouseDown += PanelTitleBar_MouseDown;

            labelTitle = new Label()
            {
                Name = "labelTitle",
                Text = "CRAWL MANAGEMENT",
                ForeColor = Color.FromArgb(99, 140, 252),
                Font = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                AutoSize = true,
                Location = new Point(12, 7)
            };
            // Both the panel and its label start a drag, so pressing on the title text also moves
            // the window.
            labelTitle.MouseDown += PanelTitleBar_MouseDown;

            btnClose = new Button()
            {
                Name = "btnClose",
                Text = "X",
                Size = new Size(26, 26),
                Location = new Point(this.Width - 32, 3),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                FlatStyle = FlatStyle.Flat,
                BackColor = Color.Transparent,
                ForeColor = Color.LightGray,
                Font = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                Cursor = Cursors.Hand
            };
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(60, 0, 0);
            btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(180, 40, 40);
            // Hides instead of closing, which keeps the instance and its list contents for the
            // next show.
            btnClose.Click += (s, e) => { this.Hide(); }; 

            QUARILIXTheme.AddTopAccentLine(panelTitleBar, 2);
            panelTitleBar.Controls.Add(labelTitle);
            panelTitleBar.Controls.Add(btnClose);
            this.Controls.Add(panelTitleBar);
            panelTitleBar.BringToFront();
        }

        /// <summary>
        /// Each handler is removed before it is added; removing one that is not attached does
        /// nothing, so repeated calls leave exactly one subscription per button.
        /// </summary>
        private void WireMainFormHandlers()
        {
            if (mainForm == null)
            {
                return;
            }

            buttonCrawlStart.Click -= new System.EventHandler(mainForm.ButtonCrawlStart_Click);
            buttonCrawlStart.Click += new System.EventHandler(mainForm.ButtonCrawlStart_Click);

            ButtonSendToCrawl.Click -= new System.EventHandler(mainForm.ButtonSendToCrawl_Click);
            ButtonSendToCrawl.Click += new System.EventHandler(mainForm.ButtonSendToCrawl_Click);

            pictureBox23.Click -= new System.EventHandler(mainForm.ButtonCFile_Click);
            pictureBox23.Click += new System.EventHandler(mainForm.ButtonCFile_Click);

            buttonStaticCrawl.Click -= new System.EventHandler(ButtonStaticCrawl_Click);
            buttonStaticCrawl.Click += new System.EventHandler(ButtonStaticCrawl_Click);
            // The static-crawl button starts hidden in the designer and becomes visible only once
            // a parent is known.
            buttonStaticCrawl.Visible = true;

            buttonSeparator.Click -= new System.EventHandler(ButtonSeparator_Click);
            buttonSeparator.Click += new System.EventHandler(ButtonSeparator_Click);
            buttonRemoveSeparator.Click -= new System.EventHandler(ButtonRemoveSeparator_Click);
            buttonRemoveSeparator.Click += new System.EventHandler(ButtonRemoveSeparator_Click);
        }

        private void AdjustLayoutForCustomChrome()
        {
            // With the 32-pixel panel the inset is 40, so controls the designer placed at 38, such
            // as listBoxMessages, move down to 40, while lower controls keep their position.
            int topInset = (panelTitleBar?.Bottom ?? 32) + 8;
            foreach (Control control in this.Controls)
            {
                if (control != panelTitleBar && control.Top < topInset)
                {
                    control.Top = topInset;
                }
            }
        }

        /// <summary>
        /// Wired to the KILL button in the designer: it clears the local crawl list and then calls
        /// the parent's UpdateNDICrawlLogic; without a parent, only the list is cleared.
        /// </summary>
        private void PictureBox19_Click(object sender, EventArgs e)
        {
            ListBoxCrawl.Items.Clear();
            mainForm?.UpdateNDICrawlLogic();
        }

        private void ButtonStaticCrawl_Click(object sender, EventArgs e)
        {
            this.Hide(); 
        }

        private void ButtonSeparator_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = "Load Separator Image";
                ofd.Filter = "Image Files|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    ApplySeparatorPath(ofd.FileName);
                }
            }
        }

        private void ButtonRemoveSeparator_Click(object sender, EventArgs e)
        {
            ApplySeparatorPath("---");
        }

        /// <summary>
        /// Stores the raw path in the hidden label even when the file is missing, shows a preview
        /// only for an existing file, then copies the label text to the parent and calls its
        /// refresh methods. For a deleted file, the preview clears but the parent still receives
        /// the old path.
        /// </summary>
        private void ApplySeparatorPath(string path)
        {
            labelCRSepPath.Text = path ?? string.Empty;

            // The "---" value selects the default separator; because of the trim, " --- " also
            // counts.
            if (string.Equals(path?.Trim(), "---", StringComparison.Ordinal))
            {
                pictureBoxSeparator.ImageLocation = null;
                pictureBoxSeparator.Image = null;
            }
            else if (!string.IsNullOrWhiteSpace(path) && System.IO.File.Exists(path))
            {
                // Setting ImageLocation lets the PictureBox load the file from disk itself.
                pictureBoxSeparator.ImageLocation = path;
            }
            else
            {
                pictureBoxSeparator.ImageLocation = null;
                pictureBoxSeparator.Image = null;
            }

            if (mainForm != null)
            {
                mainForm.CrawlSeparatorFileName = labelCRSepPath.Text;
                mainForm.ndiBehaviorInstance?.RefreshCrawlSeparator();
                mainForm.UpdateNDICrawlLogic();
            }
        }

        private void SyncSeparatorPreviewFromState()
        {
            if (mainForm == null)
            {
                return;
            }

            ApplySeparatorPath(mainForm.CrawlSeparatorFileName);
        }

        private void PanelTitleBar_MouseDown(object sender, MouseEventArgs e) 
        { 
            if (e.Button == MouseButtons.Left) { ReleaseCapture(); SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0); } 
        }

        /// <summary>
        /// Public so that code outside this class can reach these controls directly;
        /// InitializeComponent creates and lays out each one.
        /// </summary>
        public System.Windows.Forms.PictureBox pictureBox23;
        public System.Windows.Forms.ListBox ListBoxCrawl;
        public System.Windows.Forms.Button buttonCrawlStart;
        public System.Windows.Forms.ListBox listBoxMessages;
        public System.Windows.Forms.GroupBox groupBoxSeparatorImage;
        private System.Windows.Forms.Label label32;
        public System.Windows.Forms.Label labelCRSepPath;
        public System.Windows.Forms.Button ButtonSendToCrawl;
        public System.Windows.Forms.Button buttonStaticCrawl;
        private System.Windows.Forms.Button buttonSeparator;
        private System.Windows.Forms.PictureBox pictureBoxSeparator;
        private System.Windows.Forms.Button buttonRemoveSeparator;
        public System.Windows.Forms.Button button1;

        /// <summary>
        /// Only closes started by the user become hides; closes for any other reason, such as the
        /// application exiting, go ahead.
        /// </summary>
        private void CrawlDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide(); 
            }
        }

        /// <summary>
        /// Draws a one-pixel accent frame only when the window is borderless; using Width - 1 and
        /// Height - 1 keeps the right and bottom lines inside the window.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.FormBorderStyle == FormBorderStyle.None)
            {
                using (Pen border = new Pen(Color.FromArgb(99, 140, 252), 1f)) 
                { e.Graphics.DrawRectangle(border, 0, 0, this.Width - 1, this.Height - 1); }
            }
        }

        /// <summary>
        /// Re-applies the stored path each time the window is shown, so a file added or deleted
        /// since the last show updates the preview and the parent is notified again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                ApplySeparatorPath(labelCRSepPath.Text);
            }
        }
    }
}
