/*
 * Shows a borderless dark dialog that reads a show sheet, either an Excel workbook through
 * ExcelDataReader or a CSV file, and lists its rows in a grid. It scans a chosen media folder
 * recursively for video and image files and picks the best file for each item row, by matching
 * item-number digits in file names and weighing file dates. The user picks the sheet file and
 * folder, starts a search, can replace any match through a Browse button, and can page through
 * thumbnails in a modal viewer. Each matched file is probed through one shared LibVLC instance, at
 * most two at a time, to fill its length and two snapshot thumbnails, reusing PNGs in an optional
 * cache folder. On import, rows whose file exists become ConfirmedItems and the dialog returns OK
 * with PlaylistName set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using LibVLCSharp.Shared;
using ExcelDataReader;
using System.Linq;

namespace DorviRen
{
    public class ImportReviewForm : Form
    {
        /// <summary>
        /// Set while LoadWorkbookAsync refills the sheet list, so the SelectedIndexChanged handler
        /// does not mistake that refill for a user's choice of sheet.
        /// </summary>
        private bool _isInternalChange = false;
        /// <summary>
        /// Holds the whole workbook read by LoadWorkbookAsync; ParseExcel takes the selected sheet
        /// from it. It is null for CSV input, before a workbook loads, and after a new file is
        /// chosen.
        /// </summary>
        private System.Data.DataSet _currentDataSet;
        public string PlaylistName { get; private set; }
        private string _excelPath;
        private string _mediaRoot;
        /// <summary>
        /// Folder for thumbnail PNGs; when null or empty, LoadMediaInfoAsync neither reads nor
        /// writes cache files.
        /// </summary>
        private string _cachePath;
        /// <summary>
        /// Belongs to the current search. ProcessExcelAsync cancels the previous source before
        /// creating a new one, and every probe started by that search carries its token, so a new
        /// search, an import or closing the form stops the old work.
        /// </summary>
        private CancellationTokenSource _cts;
        
        // UI Components
        private DataGridView dgvReview = null!;
        private System.Windows.Forms.Button btnImport = null!;
        private System.Windows.Forms.Button btnCancel = null!;
        private System.Windows.Forms.Label lblStatus = null!;
        private ProgressBar pbProgress = null!;
        private ComboBox cmbSheets = null!;
        private System.Windows.Forms.Label lblSheetSelect = null!;
        private System.Windows.Forms.Label lblSourceFile = null!;
        private System.Windows.Forms.Label lblImportFile = null!;
        private TextBox txtImportFile = null!;
        private System.Windows.Forms.Button btnBrowseFile = null!;
        private System.Windows.Forms.Label lblSearchLocation = null!;
        private TextBox txtSearchLocation = null!;
        private System.Windows.Forms.Button btnBrowseFolder = null!;
        private System.Windows.Forms.Button btnStartSearch = null!;
        private System.Windows.Forms.Panel titleBar = null!;
        private System.Windows.Forms.Label lblTitle = null!;
        private System.Windows.Forms.Button btnTitleClose = null!;
        private System.Windows.Forms.Button btnTitleMinimize = null!;
        private TextBox txtPlaylistName = null!;
        private System.Windows.Forms.Label lblPlaylistName = null!;
        /// <summary>
        /// Created in the constructor and disposed in FormClosing; every MediaPlayer and Media
        /// built in LoadMediaInfoAsync uses this one instance.
        /// </summary>
        private LibVLC _probeVLC = null!;
        /// <summary>
        /// Two slots, so at most two LoadMediaInfoAsync probes hold a player at the same time;
        /// FormClosing takes both slots before it disposes the LibVLC instance.
        /// </summary>
        private SemaphoreSlim _mediaLock = new SemaphoreSlim(2, 2);

        // Theme Colors
        private Color _backColor = Color.FromArgb(25, 25, 25);
        private Color _panelColor = Color.FromArgb(28, 28, 28);
        private Color _panelAltColor = Color.FromArgb(34, 34, 34);
        private Color _borderColor = Color.FromArgb(68, 68, 68);
        private Color _accentColor = Color.FromArgb(48, 159, 242);
        private Color _textColor = Color.FromArgb(220, 220, 220);
        private Color _successColor = Color.FromArgb(40, 167, 69);
        private Color _warningColor = Color.FromArgb(255, 193, 7);
        private Color _errorColor = Color.FromArgb(220, 53, 69);
        /// <summary>
        /// Snapshot size requested from LibVLC for both thumbnails; the width also sets the preview
        /// window's starting width.
        /// </summary>
        private const int ReviewThumbWidth = 960;
        private const int ReviewThumbHeight = 540;
        /// <summary>
        /// Cached thumbnails narrower than this are ignored and taken again, so small images from
        /// older cache files are replaced by full-size ones.
        /// </summary>
        private const int MinimumUsableReviewThumbWidth = 640;
        /// <summary>
        /// Height of the custom title strip; ApplyTitleBarOffset moves every other top-level
        /// control down by this amount.
        /// </summary>
        private const int CustomTitleBarHeight = 28;
        /// <summary>
        /// These two values are passed to SendMessage so that a mouse press on the strip acts like
        /// a press on the native caption.
        /// </summary>
        private const int WmNclButtonDown = 0xA1;
        private const int HtCaption = 0x2;

        /// <summary>
        /// ReleaseCapture and SendMessage are used only by TitleBar_MouseDown to start a window
        /// drag.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Filled only by BtnImport_Click; the caller reads it after the dialog returns OK.
        /// </summary>
        public List<ConfirmedItem> ConfirmedItems { get; private set; } = new List<ConfirmedItem>();

        /// <summary>
        /// Category is copied from the grid row's Tag, which holds ExcelRowData.Category; rows
        /// parsed from CSV carry no category, so it is null for them.
        /// </summary>
        public struct ConfirmedItem
        {
            public string FilePath;
            public string Category;
        }

        /// <summary>
        /// One parsed sheet row: either a section header, with IsHeader set and only
        /// ItemNumberDisplay filled, or an item row. ExcelDateTime stays DateTime.MinValue when no
        /// date could be parsed, and the matching code treats that value as "no date".
        /// </summary>
        private class ExcelRowData
        {
            public List<string> ItemIds { get; set; }
            public string ItemNumberDisplay { get; set; }
            public string TimeStr { get; set; }
            public string DateStr { get; set; }
            public DateTime ExcelDateTime { get; set; }
            public bool IsHeader { get; set; }
            public string Category { get; set; }
            public string DayName { get; set; }
            /// <summary>
            /// Stays -1 until ProcessExcelAsync adds the row to the grid; the later matching pass
            /// uses it to find that grid row again.
            /// </summary>
            public int GridRowIndex { get; set; } = -1;
        }

        /// <summary>
        /// Score is the file-name score minus the date penalty; Status is the label that
        /// BuildMatchStatus derives from that score and from the date check.
        /// </summary>
        private class MatchResult
        {
            public FileInfo File { get; set; }
            public int Score { get; set; }
            public bool IsDateMismatch { get; set; }
            public string Status { get; set; }
        }

        /// <summary>
        /// Order matters. InitializeComponent places controls at their authored positions,
        /// ApplyTitleBarOffset then shifts them below the strip exactly once, and WireRuntimeEvents
        /// attaches the handlers. Either path may be null or empty; the Load handler and the browse
        /// buttons deal with that case.
        /// </summary>
        public ImportReviewForm(string excelPath, string mediaRoot, string cachePath = null)
        {
            _excelPath = excelPath;
            _mediaRoot = mediaRoot;
            _cachePath = cachePath;
            InitializeComponent();
            ApplyTitleBarOffset();
            ApplyStyling();
            WireRuntimeEvents();

            // Initialize LibVLC for probing purposes
            _probeVLC = new LibVLC(new[] { "--no-osd", "--vout=dummy", "--intf", "dummy" });
        }

        /// <summary>
        /// Builds every control at coordinates measured as if the title strip were absent;
        /// ApplyTitleBarOffset adds the strip height afterwards. Anchors let the grid and the path
        /// boxes stretch with the form. Import starts disabled, and the sheet picker stays hidden
        /// until a workbook loads. The playlist name defaults to the sheet's file name without
        /// extension, or to "Imported Playlist" when no path was given.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvReview = new DataGridView();
            this.btnImport = new Button();
            this.btnCancel = new Button();
            this.lblStatus = new Label();
            this.pbProgress = new ProgressBar();
            this.cmbSheets = new ComboBox();
            this.lblSheetSelect = new Label();
            this.lblSourceFile = new Label();
            this.lblImportFile = new Label();
            this.txtImportFile = new TextBox();
            this.btnBrowseFile = new Button();
            this.lblSearchLocation = new Label();
            this.txtSearchLocation = new TextBox();
            this.btnBrowseFolder = new Button();
            this.btnStartSearch = new Button();
            this.titleBar = new Panel();
            this.lblTitle = new Label();
            this.btnTitleClose = new Button();
            this.btnTitleMinimize = new Button();
            this.txtPlaylistName = new TextBox();
            this.lblPlaylistName = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReview)).BeginInit();
            this.SuspendLayout();

            // dgvReview
            this.dgvReview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvReview.BackgroundColor = _panelColor;
            this.dgvReview.BorderStyle = BorderStyle.FixedSingle;
            this.dgvReview.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvReview.Location = new System.Drawing.Point(14, 104);
            this.dgvReview.Name = "dgvReview";
            this.dgvReview.RowTemplate.Height = 42;
            this.dgvReview.Size = new System.Drawing.Size(1222, 634);
            this.dgvReview.TabIndex = 0;
            this.dgvReview.AllowUserToAddRows = false;

            // lblStatus
            this.lblStatus.AutoSize = false;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblStatus.ForeColor = _textColor;
            this.lblStatus.Location = new System.Drawing.Point(14, 70);
            this.lblStatus.Size = new System.Drawing.Size(770, 22);
            this.lblStatus.Text = "Select a show sheet and search location.";

            // pbProgress
            this.pbProgress.Location = new System.Drawing.Point(14, 94);
            this.pbProgress.Size = new System.Drawing.Size(1222, 4);
            this.pbProgress.Style = ProgressBarStyle.Continuous;

            this.lblImportFile.AutoSize = true;
            this.lblImportFile.ForeColor = _textColor;
            this.lblImportFile.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblImportFile.Location = new System.Drawing.Point(14, 14);
            this.lblImportFile.Text = "IMPORT FILE:";

            this.txtImportFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtImportFile.BackColor = _panelColor;
            this.txtImportFile.ForeColor = Color.White;
            this.txtImportFile.BorderStyle = BorderStyle.FixedSingle;
            this.txtImportFile.ReadOnly = true;
            this.txtImportFile.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.txtImportFile.Location = new System.Drawing.Point(120, 11);
            this.txtImportFile.Size = new System.Drawing.Size(835, 23);
            this.txtImportFile.Text = string.IsNullOrWhiteSpace(_excelPath) ? "" : _excelPath;

            this.btnBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFile.FlatStyle = FlatStyle.Flat;
            this.btnBrowseFile.BackColor = Color.FromArgb(45, 45, 45);
            this.btnBrowseFile.ForeColor = Color.White;
            this.btnBrowseFile.Location = new System.Drawing.Point(964, 10);
            this.btnBrowseFile.Size = new System.Drawing.Size(70, 24);
            this.btnBrowseFile.Text = "SELECT";

            this.lblSearchLocation.AutoSize = true;
            this.lblSearchLocation.ForeColor = _textColor;
            this.lblSearchLocation.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblSearchLocation.Location = new System.Drawing.Point(14, 40);
            this.lblSearchLocation.Text = "SEARCH LOCATION:";

            this.txtSearchLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchLocation.BackColor = _panelColor;
            this.txtSearchLocation.ForeColor = Color.White;
            this.txtSearchLocation.BorderStyle = BorderStyle.FixedSingle;
            this.txtSearchLocation.ReadOnly = true;
            this.txtSearchLocation.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.txtSearchLocation.Location = new System.Drawing.Point(148, 37);
            this.txtSearchLocation.Size = new System.Drawing.Size(807, 23);
            this.txtSearchLocation.Text = string.IsNullOrWhiteSpace(_mediaRoot) ? "" : _mediaRoot;

            this.btnBrowseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseFolder.FlatStyle = FlatStyle.Flat;
            this.btnBrowseFolder.BackColor = Color.FromArgb(45, 45, 45);
            this.btnBrowseFolder.ForeColor = Color.White;
            this.btnBrowseFolder.Location = new System.Drawing.Point(964, 36);
            this.btnBrowseFolder.Size = new System.Drawing.Size(70, 24);
            this.btnBrowseFolder.Text = "SELECT";

            this.btnStartSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartSearch.FlatStyle = FlatStyle.Flat;
            this.btnStartSearch.BackColor = _accentColor;
            this.btnStartSearch.ForeColor = Color.White;
            this.btnStartSearch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnStartSearch.Location = new System.Drawing.Point(1044, 10);
            this.btnStartSearch.Size = new System.Drawing.Size(192, 50);
            this.btnStartSearch.Text = "SEARCH";

            // cmbSheets
            this.cmbSheets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSheets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSheets.BackColor = _panelColor;
            this.cmbSheets.ForeColor = Color.White;
            this.cmbSheets.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbSheets.Location = new System.Drawing.Point(1004, 66);
            this.cmbSheets.Size = new System.Drawing.Size(232, 23);
            this.cmbSheets.Visible = false; // Hidden until a workbook has been loaded

            // lblSheetSelect
            this.lblSheetSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSheetSelect.AutoSize = true;
            this.lblSheetSelect.ForeColor = _textColor;
            this.lblSheetSelect.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblSheetSelect.Location = new System.Drawing.Point(918, 70);
            this.lblSheetSelect.Text = "SELECT TAB:";
            this.lblSheetSelect.Visible = false;

            // lblSourceFile
            this.lblSourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSourceFile.AutoSize = true;
            this.lblSourceFile.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Italic);
            this.lblSourceFile.ForeColor = Color.Gray;
            this.lblSourceFile.Location = new System.Drawing.Point(14, 748);
            this.lblSourceFile.Text = string.IsNullOrWhiteSpace(_excelPath) ? "Source: Not selected" : "Source: " + _excelPath;

            this.lblPlaylistName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlaylistName.AutoSize = true;
            this.lblPlaylistName.ForeColor = _textColor;
            this.lblPlaylistName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblPlaylistName.Location = new System.Drawing.Point(14, 773);
            this.lblPlaylistName.Text = "PLAYLIST NAME:";

            this.txtPlaylistName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPlaylistName.BackColor = _panelColor;
            this.txtPlaylistName.ForeColor = Color.White;
            this.txtPlaylistName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtPlaylistName.Location = new System.Drawing.Point(124, 770);
            this.txtPlaylistName.Size = new System.Drawing.Size(330, 23);
            this.txtPlaylistName.Text = string.IsNullOrWhiteSpace(_excelPath) ? "Imported Playlist" : Path.GetFileNameWithoutExtension(_excelPath);

            // btnImport
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.FlatStyle = FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnImport.Location = new System.Drawing.Point(1104, 760);
            this.btnImport.Size = new System.Drawing.Size(132, 36);
            this.btnImport.Text = "IMPORT ALL";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Enabled = false;

            // btnCancel
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(962, 760);
            this.btnCancel.Size = new System.Drawing.Size(132, 36);
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;

            // titleBar
            this.titleBar.BackColor = Color.FromArgb(18, 18, 18);
            this.titleBar.Dock = DockStyle.Top;
            this.titleBar.Height = CustomTitleBarHeight;

            // lblTitle
            this.lblTitle.AutoSize = false;
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.ForeColor = Color.FromArgb(225, 225, 225);
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.Padding = new Padding(10, 0, 0, 0);
            this.lblTitle.Text = "QUARILIX SHOW SHEET IMPORT";

            // btnTitleClose
            this.btnTitleClose.Dock = DockStyle.Right;
            this.btnTitleClose.FlatStyle = FlatStyle.Flat;
            this.btnTitleClose.FlatAppearance.BorderSize = 0;
            this.btnTitleClose.BackColor = Color.FromArgb(18, 18, 18);
            this.btnTitleClose.ForeColor = Color.White;
            this.btnTitleClose.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnTitleClose.Size = new System.Drawing.Size(38, CustomTitleBarHeight);
            this.btnTitleClose.Text = "X";

            // btnTitleMinimize
            this.btnTitleMinimize.Dock = DockStyle.Right;
            this.btnTitleMinimize.FlatStyle = FlatStyle.Flat;
            this.btnTitleMinimize.FlatAppearance.BorderSize = 0;
            this.btnTitleMinimize.BackColor = Color.FromArgb(18, 18, 18);
            this.btnTitleMinimize.ForeColor = Color.White;
            this.btnTitleMinimize.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnTitleMinimize.Size = new System.Drawing.Size(38, CustomTitleBarHeight);
            this.btnTitleMinimize.Text = "-";

            this.titleBar.Controls.Add(this.lblTitle);
            this.titleBar.Controls.Add(this.btnTitleMinimize);
            this.titleBar.Controls.Add(this.btnTitleClose);

            // ImportReviewForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = _backColor;
            this.ClientSize = new System.Drawing.Size(1250, 824);
            this.FormBorderStyle = FormBorderStyle.None;

            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lblImportFile);
            this.Controls.Add(this.txtImportFile);
            this.Controls.Add(this.btnBrowseFile);
            this.Controls.Add(this.lblSearchLocation);
            this.Controls.Add(this.txtSearchLocation);
            this.Controls.Add(this.btnBrowseFolder);
            this.Controls.Add(this.btnStartSearch);
            this.Controls.Add(this.cmbSheets);
            this.Controls.Add(this.lblSheetSelect);
            this.Controls.Add(this.txtPlaylistName);
            this.Controls.Add(this.lblPlaylistName);
            this.Controls.Add(this.lblSourceFile);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.dgvReview);
            this.Controls.Add(this.titleBar);
            this.Name = "ImportReviewForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Show Sheet Import Resolver";
            ((System.ComponentModel.ISupportInitialize)(this.dgvReview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs after InitializeComponent and overrides its grid and button colours.
        /// EnableHeadersVisualStyles must be false and UseVisualStyleBackColor off, otherwise
        /// WinForms draws themed headers and buttons and ignores the BackColor values set here.
        /// </summary>
        private void ApplyStyling()
        {
            dgvReview.EnableHeadersVisualStyles = false;
            dgvReview.ColumnHeadersDefaultCellStyle.BackColor = _panelAltColor;
            dgvReview.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgvReview.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            dgvReview.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
            dgvReview.ColumnHeadersHeight = 26;

            dgvReview.DefaultCellStyle.BackColor = _panelColor;
            dgvReview.DefaultCellStyle.ForeColor = _textColor;
            dgvReview.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular);
            dgvReview.DefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
            dgvReview.DefaultCellStyle.SelectionBackColor = _accentColor;
            dgvReview.DefaultCellStyle.SelectionForeColor = Color.White;
            
            dgvReview.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(31, 31, 31);
            dgvReview.GridColor = _borderColor;
            dgvReview.RowHeadersWidth = 22;
            dgvReview.RowTemplate.Height = 42;

            // Accent styling for primary Buttons
            this.btnImport.BackColor = _accentColor;
            this.btnImport.ForeColor = Color.White;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.UseVisualStyleBackColor = false;

            this.btnCancel.BackColor = Color.FromArgb(45, 45, 45);
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.UseVisualStyleBackColor = false;

            // The three top-row buttons lose their flat border, so only their fill colour and
            // hover colour show.
            foreach (var button in new[] { btnBrowseFile, btnBrowseFolder, btnStartSearch })
            {
                button.FlatAppearance.BorderSize = 0;
                button.UseVisualStyleBackColor = false;
            }

            this.btnBrowseFile.FlatAppearance.MouseOverBackColor = Color.FromArgb(65, 65, 65);
            this.btnBrowseFolder.FlatAppearance.MouseOverBackColor = Color.FromArgb(65, 65, 65);
            this.btnStartSearch.FlatAppearance.MouseOverBackColor = Color.FromArgb(68, 172, 245);
            this.btnTitleClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(198, 64, 64);
            this.btnTitleMinimize.FlatAppearance.MouseOverBackColor = Color.FromArgb(55, 55, 55);
        }

        /// <summary>
        /// Lets the borderless form be dragged. Releasing mouse capture and then sending a
        /// non-client left-button-down with the caption hit-test makes Windows run its normal move
        /// loop. Only the left button starts a drag.
        /// </summary>
        private void TitleBar_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            ReleaseCapture();
            SendMessage(this.Handle, WmNclButtonDown, HtCaption, 0);
        }

        /// <summary>
        /// This window uses its own dark title strip, so we shift the authored
        /// content down once after InitializeComponent while leaving the strip at y=0.
        /// </summary>
        private void ApplyTitleBarOffset()
        {
            // Only direct children are moved. The strip is skipped because it is docked to the
            // top, and its buttons move with it. For example, the grid goes from y=104 to y=132.
            foreach (Control control in Controls)
            {
                if (!ReferenceEquals(control, titleBar))
                {
                    control.Top += CustomTitleBarHeight;
                }
            }
        }

        /// <summary>
        /// Both the Cancel button and the strip's X call BtnClose_Click, which closes without
        /// setting DialogResult to OK, so ConfirmedItems stays empty. The title label forwards its
        /// MouseDown too, because it fills the strip and would otherwise swallow the drag.
        /// </summary>
        private void WireRuntimeEvents()
        {
            this.Load += ImportReviewForm_Load;
            this.FormClosing += ImportReviewForm_FormClosing;
            this.dgvReview.CellContentClick += DgvReview_CellContentClick;
            this.dgvReview.CellPainting += DgvReview_CellPainting;
            this.dgvReview.DataError += DgvReview_DataError;
            this.btnBrowseFile.Click += BtnBrowseFile_Click;
            this.btnBrowseFolder.Click += BtnBrowseFolder_Click;
            this.btnStartSearch.Click += BtnStartSearch_Click;
            this.cmbSheets.SelectedIndexChanged += CmbSheets_SelectedIndexChanged;
            this.btnImport.Click += BtnImport_Click;
            this.btnCancel.Click += BtnClose_Click;
            this.titleBar.MouseDown += TitleBar_MouseDown;
            this.lblTitle.MouseDown += TitleBar_MouseDown;
            this.btnTitleClose.Click += BtnClose_Click;
            this.btnTitleMinimize.Click += BtnTitleMinimize_Click;
        }

        private void ImportReviewForm_FormClosing(object? sender, FormClosingEventArgs e)
        {
            // Pending probes are cancelled and both player slots are taken back before the shared
            // LibVLC instance is disposed.
            _cts?.Cancel();
            // Each Wait returns only when a slot is free, so a probe that still holds a player
            // must reach its finally block and release before disposal goes on.
            _mediaLock.Wait();
            _mediaLock.Wait();
            _probeVLC?.Dispose();
        }

        /// <summary>
        /// Sets ThrowException to false, so formatting errors in grid cells are dropped instead of
        /// raised as exceptions.
        /// </summary>
        private void DgvReview_DataError(object? sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// The async void handlers only await the Task-returning methods, which keep the actual
        /// logic.
        /// </summary>
        private async void BtnBrowseFile_Click(object? sender, EventArgs e)
        {
            await BrowseImportFileAsync();
        }

        private void BtnBrowseFolder_Click(object? sender, EventArgs e)
        {
            BrowseSearchLocation();
        }

        private async void BtnStartSearch_Click(object? sender, EventArgs e)
        {
            await StartSearchAsync();
        }

        /// <summary>
        /// After a finished search, shown by Import being enabled, a user change of sheet relabels
        /// the button as a prompt to search again. The grid keeps the old matches until the next
        /// search.
        /// </summary>
        private void CmbSheets_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (!_isInternalChange && btnImport.Enabled)
            {
                btnStartSearch.Text = "SEARCH AGAIN";
            }
        }

        private void BtnClose_Click(object? sender, EventArgs e)
        {
            Close();
        }

        private void BtnTitleMinimize_Click(object? sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// When a non-CSV path was passed in, workbook metadata is loaded at once, so the sheet
        /// picker is filled before the first search. CSV files have no sheets and are only read
        /// during a search. The "Ready" text checks only that both paths are non-empty, not that
        /// they exist.
        /// </summary>
        private async void ImportReviewForm_Load(object? sender, EventArgs e)
        {
            UpdateStartButtonState();
            if (!string.IsNullOrWhiteSpace(_excelPath) && Path.GetExtension(_excelPath).ToLower() != ".csv")
            {
                await LoadWorkbookAsync();
            }

            if (!string.IsNullOrWhiteSpace(_excelPath) && !string.IsNullOrWhiteSpace(_mediaRoot))
            {
                lblStatus.Text = "Ready to search.";
            }
        }

        /// <summary>
        /// Choosing a new file resets everything derived from the previous one: grid, DataSet,
        /// sheet list, Import button and playlist name. Closing the dialog without choosing leaves
        /// all state unchanged.
        /// </summary>
        private async Task BrowseImportFileAsync()
        {
            using var ofd = new OpenFileDialog { Filter = "Show Sheets|*.xlsx;*.xls;*.csv|Excel Files|*.xlsx;*.xls|CSV Files|*.csv" };
            if (!string.IsNullOrWhiteSpace(_excelPath) && File.Exists(_excelPath))
            {
                ofd.InitialDirectory = Path.GetDirectoryName(_excelPath);
                ofd.FileName = Path.GetFileName(_excelPath);
            }

            if (ofd.ShowDialog(this) != DialogResult.OK) return;

            _excelPath = ofd.FileName;
            this.txtImportFile.Text = _excelPath;
            this.lblSourceFile.Text = "Source: " + _excelPath;
            this.txtPlaylistName.Text = Path.GetFileNameWithoutExtension(_excelPath);
            this.btnImport.Enabled = false;
            dgvReview.Rows.Clear();
            dgvReview.Columns.Clear();
            _currentDataSet = null;
            this.cmbSheets.Items.Clear();
            this.cmbSheets.Visible = false;
            this.lblSheetSelect.Visible = false;

            // The extension is lower-cased before the comparison, so ".CSV" also skips workbook
            // loading.
            if (Path.GetExtension(_excelPath).ToLower() != ".csv")
            {
                await LoadWorkbookAsync();
            }

            this.lblStatus.Text = "Show sheet selected. Choose a search location, then search.";
            UpdateStartButtonState();
        }

        /// <summary>
        /// A new folder clears the grid and disables Import, because the old matches came from a
        /// different folder; the loaded workbook and its sheet list are kept.
        /// </summary>
        private void BrowseSearchLocation()
        {
            using var fbd = new FolderBrowserDialog
            {
                Description = "Select the media folder to search for these items"
            };

            if (!string.IsNullOrWhiteSpace(_mediaRoot) && Directory.Exists(_mediaRoot))
            {
                fbd.SelectedPath = _mediaRoot;
            }

            if (fbd.ShowDialog(this) != DialogResult.OK) return;

            _mediaRoot = fbd.SelectedPath;
            this.txtSearchLocation.Text = _mediaRoot;
            this.btnImport.Enabled = false;
            dgvReview.Rows.Clear();
            dgvReview.Columns.Clear();
            this.lblStatus.Text = "Search location selected. Press Search.";
            UpdateStartButtonState();
        }

        /// <summary>
        /// Checks that both paths exist on disk before doing any work. The search and browse
        /// buttons stay disabled while ProcessExcelAsync runs, so neither path can change
        /// mid-search. The finally block turns them back on, and UpdateStartButtonState then sets
        /// Search again from the current paths.
        /// </summary>
        private async Task StartSearchAsync()
        {
            if (string.IsNullOrWhiteSpace(_excelPath) || !File.Exists(_excelPath))
            {
                MessageBox.Show("Select a valid show sheet first.", "Import File Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (string.IsNullOrWhiteSpace(_mediaRoot) || !Directory.Exists(_mediaRoot))
            {
                MessageBox.Show("Select a valid search location first.", "Search Location Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            btnStartSearch.Enabled = false;
            btnBrowseFile.Enabled = false;
            btnBrowseFolder.Enabled = false;
            try
            {
                await ProcessExcelAsync();
                btnStartSearch.Text = "SEARCH AGAIN";
            }
            finally
            {
                btnStartSearch.Enabled = true;
                btnBrowseFile.Enabled = true;
                btnBrowseFolder.Enabled = true;
                UpdateStartButtonState();
            }
        }

        /// <summary>
        /// Search is enabled only when both the sheet file and the media folder exist on disk at
        /// the moment of the call.
        /// </summary>
        private void UpdateStartButtonState()
        {
            btnStartSearch.Enabled =
                !string.IsNullOrWhiteSpace(_excelPath) && File.Exists(_excelPath) &&
                !string.IsNullOrWhiteSpace(_mediaRoot) && Directory.Exists(_mediaRoot);
        }

        /// <summary>
        /// Reads the whole workbook into a DataSet on a worker thread, then fills the sheet picker
        /// back on the UI thread after the await. On .NET Core, registering the code-pages provider
        /// is needed for ExcelDataReader to decode legacy .xls encodings. Any failure is shown in a
        /// message box and leaves the picker hidden.
        /// </summary>
        private async Task LoadWorkbookAsync()
        {
            try
            {
                lblStatus.Text = "Loading Workbook Metadata...";
                await Task.Run(() =>
                {
                    System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                    using var stream = File.Open(_excelPath, FileMode.Open, FileAccess.Read);
                    using var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream);
                    // AsDataSet with no configuration does not treat any row as a header, so
                    // heading rows become data rows and columns are reached by position;
                    // ParseExcel depends on both.
                    _currentDataSet = reader.AsDataSet();
                });

                if (_currentDataSet != null && _currentDataSet.Tables.Count > 0)
                {
                    // Raised around the refill so that assigning SelectedIndex below does not
                    // relabel the search button.
                    _isInternalChange = true;
                    cmbSheets.Items.Clear();
                    foreach (System.Data.DataTable dt in _currentDataSet.Tables)
                    {
                        cmbSheets.Items.Add(dt.TableName);
                    }
                    
                    // Specifically select the "Minutes" tab if it exists, otherwise default to index 0
                    int defaultIndex = 0;
                    // Picks the first sheet named "Minutes" in any letter case. For example,
                    // sheets "Summary" and "minutes" select index 1; with no such sheet, index 0
                    // is selected.
                    for (int i = 0; i < cmbSheets.Items.Count; i++)
                    {
                        if (cmbSheets.Items[i].ToString().Equals("Minutes", StringComparison.OrdinalIgnoreCase))
                        {
                            defaultIndex = i;
                            break;
                        }
                    }
                    cmbSheets.SelectedIndex = defaultIndex;
                    lblSheetSelect.Visible = true;
                    cmbSheets.Visible = true;
                    _isInternalChange = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading workbook: " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the grid columns, parses rows off the UI thread, and adds one grid row per
        /// parsed row. It then scans the media folder on a worker thread, scores each item row
        /// against every file on the UI thread, and starts a background probe for each match. Every
        /// stage checks the token, so a newer search or closing the form stops it quietly. An
        /// exception not caused by cancellation is shown and closes the dialog.
        /// </summary>
        private async Task ProcessExcelAsync()
        {
            // The previous search and its probes are cancelled before the source is replaced, so
            // their late UI updates are dropped.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            try
            {
                btnImport.Enabled = false;
                dgvReview.Rows.Clear();
                dgvReview.Columns.Clear();
                
                dgvReview.Columns.Add("ItemNumber", "Item #");
                dgvReview.Columns.Add("ExcelDateTime", "Date");
                dgvReview.Columns.Add("MatchedFile", "Matched File Path");
                // The Zoom layout scales the 960x540 snapshots to fit the 58-pixel columns while
                // keeping their aspect ratio.
                dgvReview.Columns.Add(new DataGridViewImageColumn { Name = "ThumbStart", HeaderText = "Start", ImageLayout = DataGridViewImageCellLayout.Zoom, Width = 58 });
                dgvReview.Columns.Add(new DataGridViewImageColumn { Name = "Thumb2Min", HeaderText = "2 Min", ImageLayout = DataGridViewImageCellLayout.Zoom, Width = 58 });
                dgvReview.Columns.Add("Duration", "Length");
                dgvReview.Columns.Add("Status", "Status");
                // UseColumnTextForButtonValue makes every row show "Browse"; header rows later
                // replace this cell with a plain text cell.
                var browseCol = new DataGridViewButtonColumn
                {
                    HeaderText = "Action",
                    Text = "Browse",
                    UseColumnTextForButtonValue = true,
                    Name = "Browse",
                    FlatStyle = FlatStyle.Flat
                };
                dgvReview.Columns.Add(browseCol);
                dgvReview.Columns["MatchedFile"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgvReview.Columns["ItemNumber"].Width = 88;
                dgvReview.Columns["ExcelDateTime"].Width = 88;
                dgvReview.Columns["Duration"].Width = 64;
                dgvReview.Columns["Status"].Width = 96;
                dgvReview.Columns["Browse"].Width = 66;

                // Filled on a worker thread and read only after the await, so the list is complete
                // before the grid uses it.
                var rows = new List<ExcelRowData>();
                string ext = Path.GetExtension(_excelPath).ToLower();

                // ParseExcel uses Invoke to read the combo box. That works here because the UI
                // thread is awaiting, not blocked, and can run the call.
                await Task.Run(() =>
                {
                    if (ext == ".csv")
                        ParseCsv(rows);
                    else
                        ParseExcel(rows);
                });

                if (token.IsCancellationRequested) return;
                
                lblStatus.Text = $"Loaded {rows.Count} show sheet rows. Searching {_mediaRoot}...";
                pbProgress.Style = ProgressBarStyle.Marquee;
                pbProgress.Value = 0;

                foreach (var row in rows)
                {
                    if (token.IsCancellationRequested) return;
                    // Header rows are tagged "HEADER". CellPainting, the click handler, the
                    // preview navigation and the import all check this tag to skip them. Their
                    // Browse and thumbnail cells are replaced, so nothing in the row can be
                    // clicked.
                    if (row.IsHeader)
                    {
                        int idx = dgvReview.Rows.Add(row.ItemNumberDisplay, "", "", null, null, "", "");
                        row.GridRowIndex = idx;
                        dgvReview.Rows[idx].DefaultCellStyle.BackColor = Color.FromArgb(54, 54, 54);
                        dgvReview.Rows[idx].DefaultCellStyle.ForeColor = Color.White;
                        dgvReview.Rows[idx].DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold | FontStyle.Italic);
                        dgvReview.Rows[idx].Tag = "HEADER";
                        dgvReview.Rows[idx].Cells["Browse"] = new DataGridViewTextBoxCell { Value = "" };
                        dgvReview.Rows[idx].Cells["ThumbStart"] = new DataGridViewImageCell { Value = null };
                        dgvReview.Rows[idx].Cells["Thumb2Min"] = new DataGridViewImageCell { Value = null };
                        dgvReview.Rows[idx].ReadOnly = true;
                    }
                    else
                    {
                        // Item rows start as "SEARCHING..." and "PENDING". The date column shows
                        // "N/A" when ExcelDateTime is MinValue. The Tag holds the category so the
                        // import can pass it on.
                        int idx = dgvReview.Rows.Add(
                            row.ItemNumberDisplay,
                            row.ExcelDateTime == DateTime.MinValue ? "N/A" : row.ExcelDateTime.ToString("MM/dd/yyyy"),
                            "SEARCHING...",
                            null, null,
                            "",
                            "PENDING"
                        );
                        row.GridRowIndex = idx;
                        dgvReview.Rows[idx].Tag = row.Category;
                        
                        dgvReview.Rows[idx].DefaultCellStyle.ForeColor = Color.FromArgb(180, 180, 180);
                        var actionCell = dgvReview.Rows[idx].Cells["Browse"];
                        actionCell.Style.BackColor = Color.FromArgb(45, 45, 45);
                        actionCell.Style.ForeColor = Color.White;
                        actionCell.Style.SelectionBackColor = Color.FromArgb(65, 65, 65);
                        actionCell.Style.SelectionForeColor = Color.White;
                    }
                }
                dgvReview.Refresh();

                // Extensions are compared after ToLower, so "CLIP.MP4" is collected.
                string[] validExts = { ".mp4", ".mkv", ".mov", ".avi", ".mxf", ".mpg", ".mpeg", ".ts", ".wmv", ".m4v", ".jpg", ".jpeg", ".png", ".bmp", ".gif" };
                var allFiles = new List<FileInfo>();
                // Scans recursively on a worker thread. A folder that throws, for example because
                // access is denied, is skipped together with its subfolders, and the scan
                // continues with its siblings.
                await Task.Run(() => 
                {
                    int scanCount = 0;
                    void ScanDir(string dir)
                    {
                        if (token.IsCancellationRequested) return;
                        try
                        {
                            // BeginInvoke posts the status text without waiting; the count shown
                            // is the number of matching files found so far.
                            this.BeginInvoke(new Action(() => lblStatus.Text = $"Searching: {dir}... ({scanCount} files)"));
                            foreach (var file in Directory.GetFiles(dir))
                            {
                                if (validExts.Contains(Path.GetExtension(file).ToLower()))
                                {
                                    allFiles.Add(new FileInfo(file));
                                    scanCount++;
                                }
                            }
                            foreach (var subDir in Directory.GetDirectories(dir))
                            {
                                if (token.IsCancellationRequested) return;
                                ScanDir(subDir);
                            }
                        }
                        catch { }
                    }
                    ScanDir(_mediaRoot);
                }, token);

                if (token.IsCancellationRequested) return;

                int matchedCount = 0;
                int processedRows = 0;
                // Only item rows count toward progress. Maximum is at least 1, so a sheet with no
                // item rows never sets a zero maximum.
                int totalRows = rows.Count(r => !r.IsHeader);

                pbProgress.Style = ProgressBarStyle.Continuous;
                pbProgress.Maximum = Math.Max(1, totalRows);
                pbProgress.Value = 0;

                foreach (var row in rows)
                {
                    if (token.IsCancellationRequested) return;
                    if (row.IsHeader) continue;

                    // Runs on the UI thread, scoring every collected file against this row; a null
                    // result means no file scored above zero.
                    var bestMatch = FindBestMatch(row, allFiles);
                    if (bestMatch?.File != null) matchedCount++;
                    
                    processedRows++;
                    lblStatus.Text = $"Analyzing: Row {processedRows} of {totalRows} ({matchedCount} matched)...";

                    int idx = row.GridRowIndex;
                    if (idx >= 0 && idx < dgvReview.Rows.Count)
                    {
                        // Without a match, the row shows "NOT FOUND" and "MISSING" and turns red.
                        dgvReview.Rows[idx].Cells["MatchedFile"].Value = bestMatch?.File?.FullName ?? "NOT FOUND";
                        dgvReview.Rows[idx].Cells["Status"].Value = bestMatch?.Status ?? "MISSING";
                        dgvReview.Rows[idx].Cells["Duration"].Value = "";
                        
                        if (bestMatch?.File == null)
                        {
                            dgvReview.Rows[idx].DefaultCellStyle.ForeColor = _errorColor;
                        }
                        else
                        {
                            dgvReview.Rows[idx].Cells["Browse"].Style.BackColor = _accentColor;
                            dgvReview.Rows[idx].Cells["Browse"].Style.ForeColor = Color.White;
                            dgvReview.Rows[idx].Cells["Browse"].Style.SelectionBackColor = Color.FromArgb(68, 172, 245);
                            dgvReview.Rows[idx].Cells["Browse"].Style.SelectionForeColor = Color.White;
                            
                            // A date mismatch or a score under 700 gives a yellow row; anything
                            // else is green. For example, an exact digit match (1000) on a file
                            // modified three hours after the sheet time on the same day scores
                            // 997: "MATCHED", green.
                            if (bestMatch.IsDateMismatch)
                            {
                                dgvReview.Rows[idx].DefaultCellStyle.ForeColor = _warningColor;
                                dgvReview.Rows[idx].Cells["Status"].Value = bestMatch.Status;
                            }
                            else if (bestMatch.Score < 700)
                            {
                                dgvReview.Rows[idx].DefaultCellStyle.ForeColor = _warningColor;
                            }
                            else
                            {
                                dgvReview.Rows[idx].DefaultCellStyle.ForeColor = _successColor;
                            }
                            
                            // The probe task is deliberately not awaited; it catches its own
                            // exceptions and posts its results back through BeginInvoke.
                            _ = LoadMediaInfoAsync(bestMatch.File.FullName, idx, token);
                        }
                        
                        pbProgress.Value = Math.Min(pbProgress.Maximum, processedRows);
                    }
                }

                if (token.IsCancellationRequested) return;

                lblStatus.Text = "Analysis Complete. Please review matches below.";
                btnImport.Enabled = true;
                
                // Final dynamic Playlist Name check
                var fileBase = Path.GetFileNameWithoutExtension(_excelPath);
                // The name is changed only while it still equals the file's base name, so a name
                // the user typed is kept. The first non-empty day-name cell wins. Otherwise the
                // file name is searched for a weekday, Monday first. For example, "wk12_friday_v2"
                // gives "Friday Pitches".
                if (txtPlaylistName.Text == fileBase)
                {
                    // Check for a day name in the parsed rows (taken from the day column)
                    var foundDay = rows.FirstOrDefault(r => !string.IsNullOrEmpty(r.DayName))?.DayName;
                    
                    // Fallback to filename search
                    if (string.IsNullOrEmpty(foundDay))
                    {
                        string[] days = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
                        foreach (var d in days) { if (fileBase.Contains(d, StringComparison.OrdinalIgnoreCase)) { foundDay = d; break; } }
                    }
                    
                    if (!string.IsNullOrEmpty(foundDay)) txtPlaylistName.Text = foundDay + " Pitches";
                }
            }
            catch (Exception ex)
            {
                // Exceptions that follow a cancellation are dropped, because a newer search or the
                // closing form already owns the dialog.
                if (token.IsCancellationRequested) return;
                MessageBox.Show("Error processing show sheet: " + ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Reads the selected sheet by fixed column positions: 1 section text, 3 item number, 5
        /// category, 6 time, 7 date and the optional 8 day name. The first two rows are skipped,
        /// and a sheet with fewer than 8 columns yields no rows. When no sheet name matches, the
        /// first sheet is used.
        /// </summary>
        private void ParseExcel(List<ExcelRowData> rows)
        {
            if (_currentDataSet == null) return;

            string selectedSheet = "";
            // Runs on a worker thread, so the combo box is read through Invoke on the UI thread.
            this.Invoke(new Action(() => {
                selectedSheet = cmbSheets.SelectedItem?.ToString();
            }));

            var table = _currentDataSet.Tables.Cast<System.Data.DataTable>().FirstOrDefault(t => t.TableName == selectedSheet) ?? _currentDataSet.Tables[0];

            // Starting at 2 skips the first two sheet rows.
            for (int r = 2; r < table.Rows.Count; r++)
            {
                var rowObj = table.Rows[r];
                if (table.Columns.Count < 8) continue;

                string colItem = rowObj[3]?.ToString();
                string colDay = rowObj[1]?.ToString();
                string colCat = rowObj[5]?.ToString();
                string colTime = rowObj[6]?.ToString();
                string colDate = rowObj[7]?.ToString();
                string colDayName = table.Columns.Count > 8 ? rowObj[8]?.ToString() : "";

                // A row with an empty item cell whose column 1 contains "Hour", "Stills" or
                // "Upsell" (case-sensitive) becomes a header showing that text in upper case.
                if (string.IsNullOrWhiteSpace(colItem) && (colDay?.Contains("Hour") == true || colDay?.Contains("Stills") == true || colDay?.Contains("Upsell") == true))
                {
                    rows.Add(new ExcelRowData { IsHeader = true, ItemNumberDisplay = colDay.ToUpper() });
                    continue;
                }

                // Rows that repeat the column headings, containing "ITEM #" or "Hour" in the item
                // cell, are skipped.
                if (!string.IsNullOrWhiteSpace(colItem) && !colItem.Contains("ITEM #") && !colItem.Contains("Hour"))
                {
                    // Combined items split on slash, comma or ampersand. For example, "12345 /
                    // 905067890 & 777" gives ["12345", "905067890", "777"].
                    var ids = colItem.Split(new[] { '/', ',', '&' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
                    var rd = new ExcelRowData
                    {
                        ItemIds = ids,
                        ItemNumberDisplay = colItem,
                        TimeStr = colTime,
                        DateStr = colDate,
                        Category = colCat,
                        DayName = colDayName
                    };

                    // Date and time are parsed together first, then the date alone, both with the
                    // current culture. If both fail, ExcelDateTime stays MinValue.
                    if (DateTime.TryParse(colDate + " " + colTime, out DateTime dt)) rd.ExcelDateTime = dt;
                    else if (DateTime.TryParse(colDate, out DateTime dDate)) rd.ExcelDateTime = dDate;

                    rows.Add(rd);
                }
            }
        }

        /// <summary>
        /// Uses the same fixed columns (3 item, 6 time, 7 date) on every line, the first one
        /// included. It detects no header rows and fills no category or day name.
        /// </summary>
        private void ParseCsv(List<ExcelRowData> rows)
        {
            var lines = File.ReadAllLines(_excelPath);
            for (int r = 0; r < lines.Length; r++)
            {
                List<string> Cols = SplitCsvLine(lines[r]);
                if (Cols.Count < 8) continue;

                string colItem = Cols[3];
                string colTime = Cols[6];
                string colDate = Cols[7];

                if (!string.IsNullOrWhiteSpace(colItem) && !colItem.Contains("ITEM #") && !colItem.Contains("Hour"))
                {
                    var ids = colItem.Split(new[] { '/', ',', '&' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
                    var rd = new ExcelRowData
                    {
                        ItemIds = ids,
                        ItemNumberDisplay = colItem,
                        TimeStr = colTime,
                        DateStr = colDate
                    };

                    if (DateTime.TryParse(colDate + " " + colTime, out DateTime dt)) rd.ExcelDateTime = dt;
                    else if (DateTime.TryParse(colDate, out DateTime dDate)) rd.ExcelDateTime = dDate;

                    rows.Add(rd);
                }
            }
        }

        /// <summary>
        /// A double quote toggles quoting and is never kept, commas inside quotes stay in the
        /// field, and each field is trimmed of spaces. For example, a,"b,c", d gives ["a", "b,c",
        /// "d"], and "x""y" gives "xy" because the doubled quote toggles twice.
        /// </summary>
        private List<string> SplitCsvLine(string line)
        {
            var result = new List<string>();
            bool inQuotes = false;
            var current = "";
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"') inQuotes = !inQuotes;
                else if (c == ',' && !inQuotes)
                {
                    result.Add(current.Trim(' ', '"'));
                    current = "";
                }
                else current += c;
            }
            result.Add(current.Trim(' ', '"'));
            return result;
        }

        /// <summary>
        /// Builds digit variants of every item id, keeps those with at least three characters, and
        /// removes duplicates ignoring case. Each file is scored, and the date penalty is
        /// subtracted. Ties go to the smaller date penalty, then to the most recently written file.
        /// Returns null when there are no ids, no usable variants or no file scoring above zero.
        /// </summary>
        private MatchResult FindBestMatch(ExcelRowData row, List<FileInfo> files)
        {
            if (row.ItemIds == null || !row.ItemIds.Any()) return null;

            var searchTerms = row.ItemIds
                .SelectMany(GetItemIdVariants)
                .Where(id => id.Length >= 3)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            if (!searchTerms.Any()) return null;

            var candidates = new List<MatchResult>();

            foreach (var file in files)
            {
                int score = ScoreFileMatch(file, searchTerms);
                if (score <= 0) continue;

                double datePenalty = GetBestDatePenaltySeconds(file, row.ExcelDateTime);
                int adjustedScore = score;

                if (row.ExcelDateTime != DateTime.MinValue)
                {
                    // One point is subtracted per hour of distance, truncated and capped at 250. A
                    // file 10 hours off loses 10; a file 20 days off (480 hours) loses 250, so
                    // 1000 becomes 750.
                    adjustedScore -= (int)Math.Min(250, datePenalty / 3600.0);
                }

                // A mismatch is flagged only when neither the creation date nor the last-write
                // date falls on the sheet's calendar date.
                bool isDateMismatch = row.ExcelDateTime != DateTime.MinValue &&
                                       file.CreationTime.Date != row.ExcelDateTime.Date &&
                                       file.LastWriteTime.Date != row.ExcelDateTime.Date;

                candidates.Add(new MatchResult
                {
                    File = file,
                    Score = adjustedScore,
                    IsDateMismatch = isDateMismatch,
                    Status = BuildMatchStatus(adjustedScore, isDateMismatch)
                });
            }

            if (!candidates.Any()) return null;

            return candidates
                .OrderByDescending(c => c.Score)
                .ThenBy(c => GetBestDatePenaltySeconds(c.File, row.ExcelDateTime))
                .ThenByDescending(c => c.File.LastWriteTimeUtc)
                .FirstOrDefault();
        }

        /// <summary>
        /// Reduces an id to its digits and yields up to three variants: all the digits; the digits
        /// without a leading "905"; and that stripped form without leading zeros. For example,
        /// "905-01234" yields "90501234", "01234" and "1234"; "0905" yields "0905" and "905"; "ABC"
        /// yields nothing.
        /// </summary>
        private IEnumerable<string> GetItemIdVariants(string rawId)
        {
            var digits = new string((rawId ?? "").Where(char.IsDigit).ToArray());
            if (string.IsNullOrWhiteSpace(digits)) yield break;

            yield return digits;
            if (digits.StartsWith("905") && digits.Length > 3)
                yield return digits.Substring(3);

            var stripped = digits.StartsWith("905") && digits.Length > 3 ? digits.Substring(3) : digits;
            var withoutLeadingZeros = stripped.TrimStart('0');
            if (!string.IsNullOrEmpty(withoutLeadingZeros) && withoutLeadingZeros != stripped)
                yield return withoutLeadingZeros;
        }

        /// <summary>
        /// Keeps the best tier over all variants. 1000 means the name's digits, taken together,
        /// equal the variant. 850 means the variant appears with no digit directly before or after
        /// it. 550 means it appears anywhere in the name's letters and digits, ignoring case. For
        /// example, "Promo_01234_final2" scores 850 for "01234" but only 550 for "1234", so it
        /// scores 850.
        /// </summary>
        private int ScoreFileMatch(FileInfo file, List<string> idVariants)
        {
            var name = Path.GetFileNameWithoutExtension(file.Name);
            var digitsOnly = new string(name.Where(char.IsDigit).ToArray());
            var alphaNumericName = NormalizeAlphaNumeric(name);
            int best = 0;

            foreach (var id in idVariants)
            {
                if (digitsOnly == id)
                {
                    best = Math.Max(best, 1000);
                }
                else if (HasDigitBoundaryMatch(name, id))
                {
                    best = Math.Max(best, 850);
                }
                else if (alphaNumericName.Contains(id, StringComparison.OrdinalIgnoreCase))
                {
                    best = Math.Max(best, 550);
                }
            }

            return best;
        }

        private bool HasDigitBoundaryMatch(string text, string digits)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(digits)) return false;

            // The lookbehind and lookahead reject a digit next to the match, and Escape is applied
            // to the id before it goes into the pattern.
            var pattern = @"(?<!\d)" + System.Text.RegularExpressions.Regex.Escape(digits) + @"(?!\d)";
            return System.Text.RegularExpressions.Regex.IsMatch(text, pattern);
        }

        private string NormalizeAlphaNumeric(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return "";
            // Keeps only letters and digits in upper case, so "Spot-0123a" becomes "SPOT0123A".
            return new string(value.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        /// <summary>
        /// Uses whichever of the creation time or last-write time is closer to the sheet time, both
        /// in local time; it returns 0 when the row has no date.
        /// </summary>
        private double GetBestDatePenaltySeconds(FileInfo file, DateTime target)
        {
            if (target == DateTime.MinValue) return 0;
            var createdPenalty = Math.Abs((file.CreationTime - target).TotalSeconds);
            var modifiedPenalty = Math.Abs((file.LastWriteTime - target).TotalSeconds);
            return Math.Min(createdPenalty, modifiedPenalty);
        }

        private string BuildMatchStatus(int score, bool dateMismatch)
        {
            // 700 divides strong from weak: a date mismatch gives "DATE MISMATCH" or "WEAK +
            // DATE", and otherwise the result is "WEAK MATCH" or "MATCHED".
            if (dateMismatch) return score >= 700 ? "DATE MISMATCH" : "WEAK + DATE";
            if (score < 700) return "WEAK MATCH";
            return "MATCHED";
        }

        /// <summary>
        /// Header rows are ignored. Clicking a thumbnail cell that holds an image opens the preview
        /// at that row and column. The Browse cell opens a file picker; the chosen path replaces
        /// the match, the row is marked "MANUAL", and its thumbnails and length are cleared and
        /// probed again.
        /// </summary>
        private void DgvReview_CellContentClick(object? sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (e.RowIndex >= 0 && dgvReview.Rows[e.RowIndex].Tag?.ToString() == "HEADER") return;

            if (e.RowIndex >= 0 && (dgvReview.Columns[e.ColumnIndex].Name == "ThumbStart" || dgvReview.Columns[e.ColumnIndex].Name == "Thumb2Min"))
            {
                var imgCell = dgvReview.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (imgCell.Value is Image) { ShowImagePreview(e.RowIndex, dgvReview.Columns[e.ColumnIndex].Name); return; }
            }

            if (e.ColumnIndex == dgvReview.Columns["Browse"].Index && e.RowIndex >= 0)
            {
                using var ofd = new OpenFileDialog { Filter = "Media Files|*.mp4;*.mov;*.mkv;*.mxf;*.avi;*.jpg;*.jpeg;*.png;*.bmp;*.gif|All Files|*.*" };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    dgvReview.Rows[e.RowIndex].Cells["MatchedFile"].Value = ofd.FileName;
                    dgvReview.Rows[e.RowIndex].Cells["Status"].Value = "MANUAL";
                    dgvReview.Rows[e.RowIndex].DefaultCellStyle.ForeColor = _accentColor;
                    dgvReview.Rows[e.RowIndex].Cells["ThumbStart"].Value = null;
                    dgvReview.Rows[e.RowIndex].Cells["Thumb2Min"].Value = null;
                    dgvReview.Rows[e.RowIndex].Cells["Duration"].Value = "";
                    // The probe uses the current search's token, so a later search or an import
                    // cancels it like the automatic probes.
                    _ = LoadMediaInfoAsync(ofd.FileName, e.RowIndex, _cts?.Token ?? CancellationToken.None);
                }
            }
        }

        /// <summary>
        /// For header rows, every cell's default painting is suppressed. Only the first visible
        /// column, by display order, draws a band across the full client width with the header
        /// text, so the row reads as one merged line. The other cells paint nothing over it.
        /// </summary>
        private void DgvReview_CellPainting(object? sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (dgvReview.Rows[e.RowIndex].Tag?.ToString() != "HEADER") return;

            e.Handled = true;

            int itemColumnIndex = dgvReview.Columns
                .Cast<DataGridViewColumn>()
                .Where(c => c.Visible)
                .OrderBy(c => c.DisplayIndex)
                .Select(c => c.Index)
                .FirstOrDefault();

            if (e.ColumnIndex != itemColumnIndex) return;

            // The band starts at x=0, so it also covers the row-header area, and it spans the
            // whole visible width rather than the cell.
            var fullRow = new Rectangle(0, e.CellBounds.Top, dgvReview.ClientSize.Width, e.CellBounds.Height);
            using var rowBrush = new SolidBrush(Color.FromArgb(48, 48, 48));
            using var rowLinePen = new Pen(Color.FromArgb(66, 66, 66));
            using var font = new Font("Segoe UI", 9F, FontStyle.Bold | FontStyle.Italic);

            e.Graphics.FillRectangle(rowBrush, fullRow);
            e.Graphics.DrawLine(rowLinePen, fullRow.Left, fullRow.Top, fullRow.Right, fullRow.Top);
            e.Graphics.DrawLine(rowLinePen, fullRow.Left, fullRow.Bottom - 1, fullRow.Right, fullRow.Bottom - 1);

            var title = Convert.ToString(dgvReview.Rows[e.RowIndex].Cells["ItemNumber"].Value);
            var bounds = new Rectangle(fullRow.Left + 24, fullRow.Top, fullRow.Width - 34, fullRow.Height);
            TextRenderer.DrawText(e.Graphics, title, font, bounds, Color.White,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Opens a modal borderless viewer. currentRowIndex and currentThumbColumn are captured by
        /// the local function and the handlers, so paging keeps the chosen thumbnail column. Paging
        /// skips header rows and rows whose matched file does not exist; Left, Right and Escape
        /// keys map to the buttons and to Close. The using statement disposes the form after
        /// ShowDialog returns.
        /// </summary>
        private void ShowImagePreview(int startRowIndex, string startThumbColumn)
        {
            using var preview = new Form();
            preview.StartPosition = FormStartPosition.CenterParent;
            preview.BackColor = _backColor;
            preview.ForeColor = _textColor;
            preview.Size = new Size(ReviewThumbWidth, 700);
            preview.MinimumSize = new Size(720, 520);
            preview.FormBorderStyle = FormBorderStyle.None;

            var frame = new Panel { Dock = DockStyle.Fill, BackColor = _accentColor, Padding = new Padding(2) };
            var inner = new Panel { Dock = DockStyle.Fill, BackColor = _backColor };
            var titleBar = new Panel { Dock = DockStyle.Top, Height = CustomTitleBarHeight, BackColor = Color.FromArgb(18, 18, 18) };
            titleBar.MouseDown += TitleBar_MouseDown;
            var lblPreviewTitle = new Label { Dock = DockStyle.Fill, ForeColor = Color.White, Font = new Font("Segoe UI", 8.5F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(10, 0, 0, 0) };
            lblPreviewTitle.MouseDown += TitleBar_MouseDown;
            var btnClose = new Button { Dock = DockStyle.Right, Text = "X", FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(18, 18, 18), ForeColor = Color.White, Font = new Font("Segoe UI", 8.5F, FontStyle.Bold), Width = 38, UseVisualStyleBackColor = false };
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(198, 64, 64);
            btnClose.Click += (s, e) => preview.Close();

            var pic = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
            var lblDetails = new Label { Dock = DockStyle.Fill, ForeColor = Color.FromArgb(220, 220, 220), Font = new Font("Consolas", 9F), AutoEllipsis = true };
            var footer = new Panel { Dock = DockStyle.Bottom, Height = 138, BackColor = Color.FromArgb(20, 20, 20), Padding = new Padding(12, 8, 12, 8) };
            var controlsPanel = new Panel { Dock = DockStyle.Right, Width = 150, BackColor = Color.FromArgb(20, 20, 20) };
            var lblCounter = new Label { AutoSize = false, ForeColor = Color.FromArgb(190, 190, 190), Font = new Font("Segoe UI", 8.5F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter, Location = new Point(8, 8), Size = new Size(132, 24) };
            var btnPrev = new Button { Text = "<", FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(45, 45, 45), ForeColor = Color.White, Font = new Font("Segoe UI", 18F, FontStyle.Bold), Size = new Size(54, 42), Location = new Point(10, 48), UseVisualStyleBackColor = false };
            btnPrev.FlatAppearance.BorderSize = 0;
            var btnNext = new Button { Text = ">", FlatStyle = FlatStyle.Flat, BackColor = _accentColor, ForeColor = Color.White, Font = new Font("Segoe UI", 18F, FontStyle.Bold), Size = new Size(54, 42), Location = new Point(76, 48), UseVisualStyleBackColor = false };
            btnNext.FlatAppearance.BorderSize = 0;
            var btnClosePreview = new Button { Text = "CLOSE", FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(45, 45, 45), ForeColor = Color.White, Font = new Font("Segoe UI", 8.5F, FontStyle.Bold), Size = new Size(120, CustomTitleBarHeight), Location = new Point(15, 100), UseVisualStyleBackColor = false };
            btnClosePreview.FlatAppearance.BorderSize = 0;

            int currentRowIndex = startRowIndex;
            string currentThumbColumn = string.IsNullOrWhiteSpace(startThumbColumn) ? "ThumbStart" : startThumbColumn;

            void UpdatePreview()
            {
                if (currentRowIndex < 0 || currentRowIndex >= dgvReview.Rows.Count)
                {
                    return;
                }

                var row = dgvReview.Rows[currentRowIndex];
                var img = GetPreviewImage(row, currentThumbColumn);
                pic.Image = img;

                var matchedFile = Convert.ToString(row.Cells["MatchedFile"].Value);
                preview.Text = string.IsNullOrWhiteSpace(matchedFile) ? "Preview" : Path.GetFileName(matchedFile);
                lblPreviewTitle.Text = string.IsNullOrWhiteSpace(matchedFile) ? "QUARILIX REVIEW PREVIEW" : "QUARILIX REVIEW PREVIEW  |  " + Path.GetFileName(matchedFile);
                lblDetails.Text = BuildPreviewMetadata(row, currentRowIndex);

                // The counter shows the position among the rows that can be previewed. For
                // example, with rows 1, 3 and 4 previewable and row 3 shown, it reads "2 / 3"; it
                // is blank when the current row is not in the list.
                var previewRows = GetPreviewRowIndexes();
                var currentPosition = previewRows.IndexOf(currentRowIndex);
                lblCounter.Text = currentPosition >= 0 ? $"{currentPosition + 1} / {previewRows.Count}" : "";
                btnPrev.Enabled = FindPreviewRow(currentRowIndex, -1) >= 0;
                btnNext.Enabled = FindPreviewRow(currentRowIndex, 1) >= 0;
            }

            btnPrev.Click += (s, e) =>
            {
                var prevRow = FindPreviewRow(currentRowIndex, -1);
                if (prevRow >= 0)
                {
                    currentRowIndex = prevRow;
                    UpdatePreview();
                }
            };

            btnNext.Click += (s, e) =>
            {
                var nextRow = FindPreviewRow(currentRowIndex, 1);
                if (nextRow >= 0)
                {
                    currentRowIndex = nextRow;
                    UpdatePreview();
                }
            };

            // KeyPreview sends key presses to the form's KeyDown handler before the focused
            // control receives them.
            preview.KeyPreview = true;
            preview.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Left)
                {
                    btnPrev.PerformClick();
                }
                else if (e.KeyCode == Keys.Right)
                {
                    btnNext.PerformClick();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    preview.Close();
                }
            };

            btnClosePreview.Click += (s, e) => preview.Close();
            controlsPanel.Controls.Add(lblCounter);
            controlsPanel.Controls.Add(btnPrev);
            controlsPanel.Controls.Add(btnNext);
            controlsPanel.Controls.Add(btnClosePreview);
            footer.Controls.Add(lblDetails);
            footer.Controls.Add(controlsPanel);
            titleBar.Controls.Add(lblPreviewTitle);
            titleBar.Controls.Add(btnClose);
            // The Fill picture box is added before the bottom and top panels, so it docks last and
            // takes only the space they leave.
            inner.Controls.Add(pic);
            inner.Controls.Add(footer);
            inner.Controls.Add(titleBar);
            frame.Controls.Add(inner);
            preview.Controls.Add(frame);
            // Filled once before ShowDialog, so the first image, details and counter are in place
            // when the window opens.
            UpdatePreview();
            preview.ShowDialog(this);
        }

        /// <summary>
        /// Falls back from the preferred column to the 2-minute image, then to the start image, and
        /// returns null when the row has neither.
        /// </summary>
        private Image? GetPreviewImage(DataGridViewRow row, string preferredColumn)
        {
            if (!string.IsNullOrWhiteSpace(preferredColumn) && row.Cells[preferredColumn].Value is Image preferredImage)
            {
                return preferredImage;
            }

            if (row.Cells["Thumb2Min"].Value is Image middleImage)
            {
                return middleImage;
            }

            if (row.Cells["ThumbStart"].Value is Image startImage)
            {
                return startImage;
            }

            return null;
        }

        /// <summary>
        /// Lists non-header rows whose matched path exists on disk right now; the list is rebuilt
        /// on each preview update.
        /// </summary>
        private List<int> GetPreviewRowIndexes()
        {
            var rows = new List<int>();
            for (int i = 0; i < dgvReview.Rows.Count; i++)
            {
                var row = dgvReview.Rows[i];
                if (row.Tag?.ToString() == "HEADER") continue;

                var matchedFile = Convert.ToString(row.Cells["MatchedFile"].Value);
                if (!string.IsNullOrWhiteSpace(matchedFile) && File.Exists(matchedFile))
                {
                    rows.Add(i);
                }
            }
            return rows;
        }

        /// <summary>
        /// Walks one row at a time in the given direction (-1 or 1) and returns the first
        /// non-header row whose file exists, or -1 when the edge of the grid is reached.
        /// </summary>
        private int FindPreviewRow(int currentRowIndex, int direction)
        {
            for (int i = currentRowIndex + direction; i >= 0 && i < dgvReview.Rows.Count; i += direction)
            {
                var row = dgvReview.Rows[i];
                var matchedFile = Convert.ToString(row.Cells["MatchedFile"].Value);
                if (row.Tag?.ToString() != "HEADER" && !string.IsNullOrWhiteSpace(matchedFile) && File.Exists(matchedFile))
                {
                    return i;
                }
            }
            return -1;
        }

        private string BuildPreviewMetadata(DataGridViewRow row, int rowIndex)
        {
            var matchedFile = Convert.ToString(row.Cells["MatchedFile"].Value);
            var item = Convert.ToString(row.Cells["ItemNumber"].Value);
            var excelDateTime = Convert.ToString(row.Cells["ExcelDateTime"].Value);
            var duration = Convert.ToString(row.Cells["Duration"].Value);
            var status = Convert.ToString(row.Cells["Status"].Value);
            // The row's Tag holds the category for item rows and "HEADER" for headers, which is
            // why "HEADER" is excluded below.
            var category = Convert.ToString(row.Tag);

            var lines = new List<string>
            {
                "Path: " + matchedFile,
                $"Item: {item}    Date: {excelDateTime}    Length: {duration}    Status: {status}"
            };

            if (!string.IsNullOrWhiteSpace(category) && category != "HEADER")
            {
                lines.Add("Category: " + category);
            }

            if (!string.IsNullOrWhiteSpace(matchedFile) && File.Exists(matchedFile))
            {
                var fileInfo = new FileInfo(matchedFile);
                lines.Add($"File: {fileInfo.Name}    Size: {FormatFileSize(fileInfo.Length)}    Type: {fileInfo.Extension.TrimStart('.').ToUpperInvariant()}");
                lines.Add($"Created: {fileInfo.CreationTime:g}    Modified: {fileInfo.LastWriteTime:g}");
                lines.Add("Folder: " + fileInfo.DirectoryName);
            }
            else
            {
                lines.Add("File metadata unavailable.");
            }

            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Divides by 1024 until the value drops below 1024 or TB is reached. For example,
        /// 1,572,864 bytes gives "1.5 MB", and 1023 gives "1023 B".
        /// </summary>
        private string FormatFileSize(long bytes)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            double len = bytes;
            int order = 0;
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }
            return $"{len:0.##} {sizes[order]}";
        }

        /// <summary>
        /// Cancels any running probes, then collects every non-header row whose path exists,
        /// automatic and manual matches alike; a file matched by two rows is added twice. Category
        /// comes from the row's Tag.
        /// </summary>
        private void BtnImport_Click(object? sender, EventArgs e)
        {
            _cts?.Cancel();
            this.PlaylistName = txtPlaylistName.Text;

            foreach (DataGridViewRow row in dgvReview.Rows)
            {
                if (row.Tag?.ToString() == "HEADER") continue;

                var filePath = row.Cells["MatchedFile"].Value?.ToString();
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    this.ConfirmedItems.Add(new ConfirmedItem
                    {
                        FilePath = filePath,
                        Category = row.Tag?.ToString()
                    });
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// On a worker thread it takes a slot, opens the file muted and polls up to 20 times, 100
        /// ms apart, for a length. It then posts the duration and tries the cached thumbnails. When
        /// either is missing, it seeks, snapshots to temp PNGs, copies them into Bitmaps, writes
        /// the cache and posts the Bitmaps to the grid. The finally block deletes temp files and
        /// releases the slot.
        /// </summary>
        private async Task LoadMediaInfoAsync(string path, int rowIndex, CancellationToken token)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

            await Task.Run(async () =>
            {
                // The slot is taken before the try, so the Release in finally runs only when a
                // slot was actually acquired; a cancelled wait throws out of the task instead.
                await _mediaLock.WaitAsync(token);
                string tempMiddle = null;
                string tempStart = null;
                try
                {
                    if (token.IsCancellationRequested) return;

                    using var probePlayer = new MediaPlayer(_probeVLC);
                    using var media = new Media(_probeVLC, path, FromType.FromPath);
                    
                    probePlayer.Mute = true;
                    probePlayer.Media = media;
                    probePlayer.Play();

                    for (int i = 0; probePlayer.Length <= 0 && i < 20; i++)
                    {
                        if (token.IsCancellationRequested) return;
                        Thread.Sleep(100);
                    }

                    if (probePlayer.Length > 0 && !token.IsCancellationRequested)
                    {
                        long lengthMs = probePlayer.Length;
                        // Formatted as hours, minutes and seconds; for example, 95,000 ms gives
                        // "00:01:35".
                        string durationStr = TimeSpan.FromMilliseconds(lengthMs).ToString(@"hh\:mm\:ss");
                        
                        this.BeginInvoke(new Action(() => {
                            if (token.IsCancellationRequested) return;
                            if (rowIndex < dgvReview.Rows.Count)
                            {
                                dgvReview.Rows[rowIndex].Cells["Duration"].Value = durationStr;
                            }
                        }));

                        // Check Cache
                        string cacheStart = !string.IsNullOrEmpty(_cachePath) ? Path.Combine(_cachePath, GetCacheFileName(path, "start")) : "";
                        string cacheMiddle = !string.IsNullOrEmpty(_cachePath) ? Path.Combine(_cachePath, GetCacheFileName(path, "2min")) : "";

                        bool startLoaded = false;
                        bool middleLoaded = false;

                        if (!string.IsNullOrEmpty(cacheStart) && File.Exists(cacheStart))
                        {
                            try
                            {
                                // Image.FromFile keeps the file locked; copying into a new Bitmap
                                // and disposing the original frees the file and gives the grid an
                                // image independent of it.
                                using var img = Image.FromFile(cacheStart);
                                if (img.Width >= MinimumUsableReviewThumbWidth)
                                {
                                    var bmp = new Bitmap(img);
                                    startLoaded = true;
                                    this.BeginInvoke(new Action(() => {
                                        if (rowIndex < dgvReview.Rows.Count) dgvReview.Rows[rowIndex].Cells["ThumbStart"].Value = bmp;
                                    }));
                                }
                            }
                            catch { }
                        }

                        if (!string.IsNullOrEmpty(cacheMiddle) && File.Exists(cacheMiddle))
                        {
                            try
                            {
                                using var img = Image.FromFile(cacheMiddle);
                                if (img.Width >= MinimumUsableReviewThumbWidth)
                                {
                                    var bmp = new Bitmap(img);
                                    middleLoaded = true;
                                    this.BeginInvoke(new Action(() => {
                                        if (rowIndex < dgvReview.Rows.Count) dgvReview.Rows[rowIndex].Cells["Thumb2Min"].Value = bmp;
                                    }));
                                }
                            }
                            catch { }
                        }

                        bool needsStart = !startLoaded;
                        bool needsMiddle = !middleLoaded;

                        if (!needsStart && !needsMiddle)
                        {
                            probePlayer.Stop();
                            return;
                        }

                        // Names are unique per probe, so two concurrent probes never write the
                        // same temp file.
                        tempStart = Path.Combine(Path.GetTempPath(), $"thumb1_{Guid.NewGuid()}.png");
                        tempMiddle = Path.Combine(Path.GetTempPath(), $"thumb2_{Guid.NewGuid()}.png");

                        // Seeks to 200 ms and waits 500 ms for a decoded frame before the first
                        // snapshot.
                        probePlayer.Time = 200;
                        Thread.Sleep(500); 
                        if (token.IsCancellationRequested) return;
                        
                        bool startSuccess = false;
                        for (int i = 0; i < 3 && !startSuccess && !token.IsCancellationRequested; i++)
                        {
                            // Snapshots the first video output at 960x540, retrying up to three
                            // times 300 ms apart.
                            if (probePlayer.TakeSnapshot(0, tempStart, (uint)ReviewThumbWidth, (uint)ReviewThumbHeight))
                                startSuccess = true;
                            else
                                Thread.Sleep(300);
                        }

                        // The start snapshot is used only when the cache did not already supply
                        // one.
                        if (needsStart && startSuccess && !token.IsCancellationRequested)
                        {
                            Thread.Sleep(100);
                            if (File.Exists(tempStart))
                            {
                                using var img = Image.FromFile(tempStart);
                                var bmp = new Bitmap(img);
                                // The cache file is written from the copy, not from the temp file,
                                // before the Bitmap is handed to the UI thread.
                                try { if (!string.IsNullOrEmpty(cacheStart)) bmp.Save(cacheStart, System.Drawing.Imaging.ImageFormat.Png); } catch { }
                                this.BeginInvoke(new Action(() => {
                                    if (token.IsCancellationRequested) return;
                                    if (rowIndex < dgvReview.Rows.Count) dgvReview.Rows[rowIndex].Cells["ThumbStart"].Value = bmp;
                                }));
                            }
                        }

                        // Targets two minutes, or half the length for shorter files; a 10-minute
                        // file gives 120,000 ms and a 90-second clip gives 45,000 ms.
                        long targetMs = Math.Min(120_000, lengthMs / 2);
                        probePlayer.Time = targetMs;
                        Thread.Sleep(800);
                        if (token.IsCancellationRequested) return;

                        bool middleSuccess = false;
                        for (int i = 0; i < 3 && !middleSuccess && !token.IsCancellationRequested; i++)
                        {
                            if (probePlayer.TakeSnapshot(0, tempMiddle, (uint)ReviewThumbWidth, (uint)ReviewThumbHeight))
                                middleSuccess = true;
                            else
                                Thread.Sleep(300);
                        }

                        if (needsMiddle && middleSuccess && !token.IsCancellationRequested)
                        {
                            Thread.Sleep(100);
                            if (File.Exists(tempMiddle))
                            {
                                using var img = Image.FromFile(tempMiddle);
                                var bmp = new Bitmap(img);
                                try { if (!string.IsNullOrEmpty(cacheMiddle)) bmp.Save(cacheMiddle, System.Drawing.Imaging.ImageFormat.Png); } catch { }
                                this.BeginInvoke(new Action(() => {
                                    if (token.IsCancellationRequested) return;
                                    if (rowIndex < dgvReview.Rows.Count) dgvReview.Rows[rowIndex].Cells["Thumb2Min"].Value = bmp;
                                }));
                            }
                        }
                    }
                    probePlayer.Stop();
                }
                catch { }
                finally
                {
                    try { 
                        if (!string.IsNullOrEmpty(tempStart) && File.Exists(tempStart)) File.Delete(tempStart); 
                        if (!string.IsNullOrEmpty(tempMiddle) && File.Exists(tempMiddle)) File.Delete(tempMiddle); 
                    }
                    catch { }
                    _mediaLock.Release();
                }
            }, token);
        }

        /// <summary>
        /// Names a cache PNG as core_type_hash. The core is the first run of at least four digits
        /// standing as a whole word, with a leading "905" dropped; otherwise it is the whole file
        /// name. The hash is the first six hex characters of the SHA-256 of the full path, so equal
        /// names in different folders get different files. For example, "Spot 90512345.mp4" gives
        /// core "12345".
        /// </summary>
        private string GetCacheFileName(string filePath, string type)
        {
            var name = Path.GetFileNameWithoutExtension(filePath);
            var match = System.Text.RegularExpressions.Regex.Match(name, @"\b(905)?(\d{4,})\b");
            var core = match.Success ? match.Groups[2].Value : name;
            
            using var sha = System.Security.Cryptography.SHA256.Create();
            var hashBytes = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(filePath));
            var hash = BitConverter.ToString(hashBytes).Replace("-", "").Substring(0, 6);
            
            return $"{core}_{type}_{hash}.png";
        }
    }
}
