/*
 * A modal dialog that reads a spreadsheet-style file into sheets of string cells and lets the user
 * pick a sheet, a header row and a vendor number. The user then maps source columns to seven item
 * fields and previews the mapped rows. Choosing a sheet fills the header-row list, choosing a
 * header row rebuilds the field combos and auto-selects matches, and any field change rebuilds the
 * preview. On import the chosen header names and the raw data rows go into Result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DrabeTec
{
    /// <summary>
    /// Output of the dialog; the header strings are keys into each dictionary in Rows.
    /// </summary>
    public class ImportMappingResult
    {
        public string VendorNumber { get; set; }
        public string DescriptionHeader { get; set; }
        public string TargetPriceHeader { get; set; }
        public string ListPriceHeader { get; set; }
        public string VendorSkuHeader { get; set; }
        public string QuantityHeader { get; set; }
        public string AddedOnHeader { get; set; }
        public string ShowDateHeader { get; set; }
        /// <summary>
        /// One dictionary per data row below the header, keyed by the unique names that GetHeaders
        /// produces.
        /// </summary>
        public List<Dictionary<string, string>> Rows { get; set; } = new List<Dictionary<string, string>>();
    }

    public class ImportMappingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by a successful import; after Cancel it is never assigned.
        /// </summary>
        public ImportMappingResult Result { get; private set; }

        private readonly string filePath;
        /// <summary>
        /// Indexed by comboSheet position, so both must be filled in the same order.
        /// </summary>
        private readonly List<ImportSheet> sheets;
        private readonly ComboBox comboSheet = new ComboBox();
        private readonly ComboBox comboHeaderRow = new ComboBox();
        private readonly ComboBox comboVendorNumber = new ComboBox();
        private readonly DataGridView previewGrid = new DataGridView();
        /// <summary>
        /// Maps field keys such as "Description" to their combo; every combo keeps a blank item at
        /// index 0 that means "not mapped".
        /// </summary>
        private readonly Dictionary<string, ComboBox> fieldCombos = new Dictionary<string, ComboBox>();

        /// <summary>
        /// LoadSheets has to run after the controls exist, because selecting the first sheet
        /// triggers the whole header, mapping and preview chain.
        /// </summary>
        public ImportMappingForm(string filePath, string defaultVendorNumber, IEnumerable<string> vendorNumbers = null)
        {
            this.filePath = filePath;
            sheets = ImportFileReader.Read(filePath);
            InitializeComponent(defaultVendorNumber, vendorNumbers);
            LoadSheets();
        }

        /// <summary>
        /// Builds the layout. The vendor combo is editable, and its list holds only the non-blank,
        /// trimmed, distinct and sorted vendor numbers. Field combos are placed two per row at
        /// columns 0 and 2.
        /// </summary>
        private void InitializeComponent(string defaultVendorNumber, IEnumerable<string> vendorNumbers)
        {
            Text = "Import Mapping";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Size = new Size(980, 680);
            BackColor = QUARILIXTheme.BackgroundCharcoal;
            ForeColor = QUARILIXTheme.TextPrimary;
            Font = new Font("Microsoft Sans Serif", 9.75F);

            TableLayoutPanel layout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 1,
                RowCount = 4,
                Padding = new Padding(14),
                BackColor = QUARILIXTheme.BackgroundCharcoal
            };
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 74));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 218));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 48));
            Controls.Add(layout);

            TableLayoutPanel top = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 6 };
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 86));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            layout.Controls.Add(top, 0, 0);

            AddLabel(top, "Sheet", 0, 0);
            SetupCombo(comboSheet);
            comboSheet.SelectedIndexChanged += delegate { LoadHeaderRows(); };
            top.Controls.Add(comboSheet, 1, 0);
            AddLabel(top, "Header Row", 2, 0);
            SetupCombo(comboHeaderRow);
            comboHeaderRow.SelectedIndexChanged += delegate { RefreshHeaders(); };
            top.Controls.Add(comboHeaderRow, 3, 0);
            AddLabel(top, "Vendor #", 4, 0);
            SetupCombo(comboVendorNumber);
            comboVendorNumber.DropDownStyle = ComboBoxStyle.DropDown;
            comboVendorNumber.Items.Clear();
            foreach (string vendor in (vendorNumbers ?? Enumerable.Empty<string>()).Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim()).Distinct().OrderBy(v => v)) comboVendorNumber.Items.Add(vendor);
            comboVendorNumber.Text = defaultVendorNumber;
            top.Controls.Add(comboVendorNumber, 5, 0);

            Label fileLabel = new Label
            {
                Dock = DockStyle.Fill,
                ForeColor = QUARILIXTheme.TextSecondary,
                TextAlign = ContentAlignment.BottomLeft,
                Text = Path.GetFileName(filePath)
            };
            top.SetColumnSpan(fileLabel, 6);
            top.Controls.Add(fileLabel, 0, 1);

            TableLayoutPanel mapping = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 4,
                RowCount = 4,
                Padding = new Padding(0, 8, 0, 8)
            };
            mapping.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            mapping.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            mapping.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            mapping.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.Controls.Add(mapping, 0, 1);

            AddFieldMapping(mapping, "Description", "Description", 0, 0);
            AddFieldMapping(mapping, "Target Price", "TargetPrice", 2, 0);
            AddFieldMapping(mapping, "List Price", "ListPrice", 0, 1);
            AddFieldMapping(mapping, "Vendor SKU / CA #", "VendorSKU", 2, 1);
            AddFieldMapping(mapping, "Quantity", "Quantity", 0, 2);
            AddFieldMapping(mapping, "Added On", "AddedOn", 2, 2);
            AddFieldMapping(mapping, "Show Date", "ShowDate", 0, 3);

            previewGrid.Dock = DockStyle.Fill;
            previewGrid.AllowUserToAddRows = false;
            previewGrid.AllowUserToDeleteRows = false;
            previewGrid.ReadOnly = true;
            previewGrid.RowHeadersVisible = false;
            previewGrid.BackgroundColor = Color.Black;
            previewGrid.GridColor = QUARILIXTheme.DividerGray;
            previewGrid.ForeColor = QUARILIXTheme.TextPrimary;
            previewGrid.DefaultCellStyle.BackColor = Color.Black;
            previewGrid.DefaultCellStyle.ForeColor = QUARILIXTheme.TextPrimary;
            previewGrid.DefaultCellStyle.SelectionBackColor = QUARILIXTheme.BrandBlue;
            previewGrid.DefaultCellStyle.SelectionForeColor = Color.Black;
            previewGrid.ColumnHeadersDefaultCellStyle.BackColor = QUARILIXTheme.BrandBlue;
            previewGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            previewGrid.EnableHeadersVisualStyles = false;
            layout.Controls.Add(previewGrid, 0, 2);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            Button importButton = CreateButton("IMPORT");
            Button cancelButton = CreateButton("CANCEL");

            importButton.Click += ButtonImport_Click;
            cancelButton.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };

            buttons.Controls.Add(importButton);
            buttons.Controls.Add(cancelButton);
            layout.Controls.Add(buttons, 0, 3);
            QUARILIXTheme.ApplyTheme(this);
        }

        /// <summary>
        /// Registers the combo under key and places it in the cell right of its label.
        /// </summary>
        private void AddFieldMapping(TableLayoutPanel panel, string label, string key, int column, int row)
        {
            AddLabel(panel, label, column, row);
            ComboBox combo = new ComboBox();
            SetupCombo(combo);
            combo.SelectedIndexChanged += delegate { RefreshPreview(); };
            fieldCombos[key] = combo;
            panel.Controls.Add(combo, column + 1, row);
        }

        private void AddLabel(TableLayoutPanel panel, string text, int column, int row)
        {
            panel.Controls.Add(new Label
            {
                Text = text,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = QUARILIXTheme.TextPrimary
            }, column, row);
        }

        /// <summary>
        /// DropDownList style limits the combo to listed items; the vendor combo switches back to
        /// DropDown after this call.
        /// </summary>
        private void SetupCombo(ComboBox combo)
        {
            combo.Dock = DockStyle.Fill;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.FlatStyle = FlatStyle.Flat;
            combo.BackColor = QUARILIXTheme.ControlCharcoal;
            combo.ForeColor = QUARILIXTheme.TextPrimary;
        }

        private void StyleTextBox(TextBox textBox)
        {
            textBox.Dock = DockStyle.Fill;
            textBox.BackColor = QUARILIXTheme.ControlCharcoal;
            textBox.ForeColor = QUARILIXTheme.TextPrimary;
            textBox.BorderStyle = BorderStyle.FixedSingle;
        }

        private Button CreateButton(string text)
        {
            return new Button
            {
                Text = text,
                Width = 108,
                Height = 30,
                FlatStyle = FlatStyle.Flat,
                BackColor = QUARILIXTheme.ControlCharcoal,
                ForeColor = QUARILIXTheme.TextPrimary,
                Margin = new Padding(8)
            };
        }

        /// <summary>
        /// Setting SelectedIndex to 0 fires LoadHeaderRows; if there are no sheets, nothing is
        /// selected and the form stays empty.
        /// </summary>
        private void LoadSheets()
        {
            comboSheet.Items.Clear();
            foreach (ImportSheet sheet in sheets)
            {
                comboSheet.Items.Add(sheet.Name);
            }
            if (comboSheet.Items.Count > 0)
            {
                comboSheet.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each item shows the 1-based row number and up to four non-blank cells, e.g. "3: Product
        /// | Price | Qty".
        /// </summary>
        private void LoadHeaderRows()
        {
            comboHeaderRow.Items.Clear();
            ImportSheet sheet = SelectedSheet;
            if (sheet == null) return;

            // Only the first 25 rows are offered as header candidates.
            int rows = Math.Min(sheet.Rows.Count, 25);
            for (int i = 0; i < rows; i++)
            {
                var values = sheet.Rows[i].Where(v => !string.IsNullOrWhiteSpace(v)).Take(4);
                comboHeaderRow.Items.Add(string.Format("{0}: {1}", i + 1, string.Join(" | ", values)));
            }

            int bestRow = DetectHeaderRow(sheet);
            // An empty sheet has no rows to select, so the field combos are refreshed directly.
            if (comboHeaderRow.Items.Count > 0)
                comboHeaderRow.SelectedIndex = Math.Max(0, Math.Min(bestRow, comboHeaderRow.Items.Count - 1));
            else
                RefreshHeaders();
        }

        /// <summary>
        /// Returns null when no sheet is selected.
        /// </summary>
        private ImportSheet SelectedSheet
        {
            get
            {
                if (comboSheet.SelectedIndex < 0 || comboSheet.SelectedIndex >= sheets.Count)
                    return null;
                return sheets[comboSheet.SelectedIndex];
            }
        }

        /// <summary>
        /// Maps "no selection" (-1) to row 0.
        /// </summary>
        private int HeaderRowIndex
        {
            get
            {
                return Math.Max(0, comboHeaderRow.SelectedIndex);
            }
        }

        /// <summary>
        /// Each row's score is its keyword-matching cells plus its non-blank cells. Strict &gt;
        /// keeps the earliest row on ties. Example: ["Product","Price","","Qty"] scores 2 + 3 = 5.
        /// Matching is by substring, so "Location" also counts because it contains "ca".
        /// </summary>
        private int DetectHeaderRow(ImportSheet sheet)
        {
            string[] likely = new[] { "product", "description", "price", "ca", "item", "sku", "date" };
            int bestIndex = 0;
            int bestScore = -1;
            for (int i = 0; i < Math.Min(sheet.Rows.Count, 25); i++)
            {
                int score = sheet.Rows[i].Count(v => likely.Any(k => (v ?? "").Trim().ToLower().Contains(k)));
                score += sheet.Rows[i].Count(v => !string.IsNullOrWhiteSpace(v));
                if (score > bestScore)
                {
                    bestScore = score;
                    bestIndex = i;
                }
            }
            return bestIndex;
        }

        /// <summary>
        /// Index 0 stays blank in every combo. Each AutoSelect that changes a selection also fires
        /// RefreshPreview, and the final call covers the case where nothing changed.
        /// </summary>
        private void RefreshHeaders()
        {
            var headers = GetHeaders();
            foreach (ComboBox combo in fieldCombos.Values)
            {
                combo.Items.Clear();
                combo.Items.Add("");
                foreach (string header in headers)
                {
                    combo.Items.Add(header);
                }
            }

            AutoSelect("Description", "product", "description");
            AutoSelect("TargetPrice", "price", "target");
            AutoSelect("ListPrice", "list");
            AutoSelect("VendorSKU", "ca #", "ca", "vendor sku", "sku");
            AutoSelect("Quantity", "qty", "quantity");
            AutoSelect("AddedOn", "added");
            AutoSelect("ShowDate", "date", "show date");
            RefreshPreview();
        }

        /// <summary>
        /// Starts at 1 to skip the blank item and picks the first header that contains any of the
        /// terms, otherwise the blank. Example: with ["Item","Product Description","Unit Price"],
        /// Description gets index 2 and TargetPrice gets index 3. Two fields can end up on the same
        /// header.
        /// </summary>
        private void AutoSelect(string key, params string[] terms)
        {
            if (!fieldCombos.ContainsKey(key)) return;
            ComboBox combo = fieldCombos[key];
            for (int i = 1; i < combo.Items.Count; i++)
            {
                string item = combo.Items[i].ToString().Trim().ToLower();
                if (terms.Any(t => item == t || item.Contains(t)))
                {
                    combo.SelectedIndex = i;
                    return;
                }
            }
            combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Names must be unique because they become dictionary keys. Blank cells become "Column n",
        /// and repeats get their 1-based position added, so ["Price","","Price"] gives
        /// "Price","Column 2","Price 3".
        /// </summary>
        private List<string> GetHeaders()
        {
            ImportSheet sheet = SelectedSheet;
            if (sheet == null || HeaderRowIndex >= sheet.Rows.Count) return new List<string>();
            List<string> raw = sheet.Rows[HeaderRowIndex];
            List<string> headers = new List<string>();
            for (int i = 0; i < raw.Count; i++)
            {
                string header = raw[i] == null ? "" : raw[i].Trim();
                if (string.IsNullOrWhiteSpace(header)) header = string.Format("Column {0}", i + 1);
                if (headers.Contains(header)) header = string.Format("{0} {1}", header, i + 1);
                headers.Add(header);
            }
            return headers;
        }

        /// <summary>
        /// Takes every row after the header row. Short rows are padded with "", cells beyond the
        /// header count are dropped, and rows with no non-blank cell are skipped.
        /// </summary>
        private List<Dictionary<string, string>> BuildRows()
        {
            ImportSheet sheet = SelectedSheet;
            List<string> headers = GetHeaders();
            var rows = new List<Dictionary<string, string>>();
            if (sheet == null || headers.Count == 0) return rows;

            for (int r = HeaderRowIndex + 1; r < sheet.Rows.Count; r++)
            {
                List<string> source = sheet.Rows[r];
                Dictionary<string, string> row = new Dictionary<string, string>();
                bool hasValue = false;
                for (int c = 0; c < headers.Count; c++)
                {
                    string value = c < source.Count ? source[c] : "";
                    row[headers[c]] = value;
                    if (!string.IsNullOrWhiteSpace(value)) hasValue = true;
                }
                if (hasValue) rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Columns are recreated on every call, and only the first 50 mapped rows are shown.
        /// </summary>
        private void RefreshPreview()
        {
            previewGrid.Columns.Clear();
            previewGrid.Rows.Clear();
            var mappedRows = BuildMappedPreviewRows().Take(50).ToList();
            string[] columns = new[] { "Description", "TargetPrice", "ListPrice", "VendorSKU", "Quantity", "AddedOn", "ShowDate" };
            foreach (string column in columns)
            {
                previewGrid.Columns.Add(column, column);
            }
            foreach (var row in mappedRows)
            {
                previewGrid.Rows.Add(columns.Select(key => row.ContainsKey(key) ? row[key] : "").ToArray());
            }
            previewGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// A source row can expand into several preview rows when its cells hold slash-separated
        /// lists. Example: Description "Red / Blue", TargetPrice "10/12", Quantity "5" gives
        /// Red/10/5 and Blue/12/5. AddedOn and ShowDate are copied unchanged to each part.
        /// </summary>
        private List<Dictionary<string, string>> BuildMappedPreviewRows()
        {
            var mappedRows = new List<Dictionary<string, string>>();
            foreach (var row in BuildRows())
            {
                string description = GetMappedValue(row, "Description");
                string targetPrice = GetMappedValue(row, "TargetPrice");
                string listPrice = GetMappedValue(row, "ListPrice");
                string vendorSku = GetMappedValue(row, "VendorSKU");
                string quantity = GetMappedValue(row, "Quantity");
                string addedOn = GetMappedValue(row, "AddedOn");
                string showDate = GetMappedValue(row, "ShowDate");

                List<string> descriptionParts = SplitImportParts(description, false);
                List<string> targetPriceParts = SplitImportParts(targetPrice, true);
                List<string> listPriceParts = SplitImportParts(listPrice, true);
                List<string> vendorSkuParts = SplitImportParts(vendorSku, true);
                List<string> quantityParts = SplitImportParts(quantity, true);

                int rowCount = new[] { descriptionParts.Count, targetPriceParts.Count, listPriceParts.Count, vendorSkuParts.Count, quantityParts.Count }.Max();
                for (int i = 0; i < rowCount; i++)
                {
                    mappedRows.Add(new Dictionary<string, string>
                    {
                        ["Description"] = PickImportPart(descriptionParts, i),
                        ["TargetPrice"] = PickImportPart(targetPriceParts, i),
                        ["ListPrice"] = PickImportPart(listPriceParts, i),
                        ["VendorSKU"] = PickImportPart(vendorSkuParts, i),
                        ["Quantity"] = PickImportPart(quantityParts, i),
                        ["AddedOn"] = addedOn,
                        ["ShowDate"] = showDate
                    });
                }
            }
            return mappedRows;
        }

        /// <summary>
        /// " / " is tried first; a bare "/" counts only when allowBareSlash is true, so a
        /// description like "A/B" stays whole. Blank input returns [""], so every list has at least
        /// one entry and rowCount is at least 1.
        /// </summary>
        private static List<string> SplitImportParts(string value, bool allowBareSlash)
        {
            if (string.IsNullOrWhiteSpace(value)) return new List<string> { "" };
            string separator = value.Contains(" / ") ? " / " : ((allowBareSlash && value.Contains("/")) ? "/" : null);
            return (separator == null ? new[] { value } : value.Split(new[] { separator }, StringSplitOptions.None))
                .Select(part => part.Trim()).ToList();
        }

        /// <summary>
        /// A single part repeats on every expanded row; in a longer list, an index past its end
        /// yields "".
        /// </summary>
        private static string PickImportPart(List<string> parts, int index)
        {
            if (parts == null || parts.Count == 0) return "";
            if (parts.Count == 1) return parts[0];
            return index < parts.Count ? parts[index] : "";
        }

        /// <summary>
        /// A blank selection, or a header missing from the row, yields "".
        /// </summary>
        private string GetMappedValue(Dictionary<string, string> row, string key)
        {
            if (!fieldCombos.ContainsKey(key)) return "";
            string header = fieldCombos[key].SelectedItem?.ToString();
            if (string.IsNullOrWhiteSpace(header)) return "";
            return row.ContainsKey(header) ? row[header] : "";
        }

        /// <summary>
        /// Checks run in order: vendor present, vendor exactly three digits, Description mapped
        /// (SelectedIndex &lt;= 0 covers both blank and no selection). Result gets the raw
        /// BuildRows data, not the split preview rows.
        /// </summary>
        private void ButtonImport_Click(object sender, EventArgs e)
        {
            string vendorNumber = comboVendorNumber.Text?.Trim();
            if (string.IsNullOrWhiteSpace(vendorNumber))
            {
                QUARILIXMessageDialog.Show("Enter the vendor number to use for generated item numbers.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }
            if (!vendorNumber.All(char.IsDigit) || vendorNumber.Length != 3)
            {
                QUARILIXMessageDialog.Show("Vendor # must be a 3-digit number, such as 105 or 303.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }
            if (fieldCombos["Description"].SelectedIndex <= 0)
            {
                QUARILIXMessageDialog.Show("Map a source column to Description before importing.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
                return;
            }

            Result = new ImportMappingResult
            {
                VendorNumber = vendorNumber,
                DescriptionHeader = fieldCombos["Description"].SelectedItem?.ToString(),
                TargetPriceHeader = fieldCombos["TargetPrice"].SelectedItem?.ToString(),
                ListPriceHeader = fieldCombos["ListPrice"].SelectedItem?.ToString(),
                VendorSkuHeader = fieldCombos["VendorSKU"].SelectedItem?.ToString(),
                QuantityHeader = fieldCombos["Quantity"].SelectedItem?.ToString(),
                AddedOnHeader = fieldCombos["AddedOn"].SelectedItem?.ToString(),
                ShowDateHeader = fieldCombos["ShowDate"].SelectedItem?.ToString(),
                Rows = BuildRows()
            };
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Rows can differ in length, and cells can be null; GetHeaders and DetectHeaderRow both handle
    /// null cells.
    /// </summary>
    internal class ImportSheet
    {
        public string Name { get; set; }
        public List<List<string>> Rows { get; set; } = new List<List<string>>();
    }
}
