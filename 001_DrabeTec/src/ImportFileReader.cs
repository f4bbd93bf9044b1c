/*
 * Turns a spreadsheet or delimited text file into a list of ImportSheet objects, each holding its
 * rows as lists of cell strings. Read chooses the route from the file extension. Delimited files
 * are split line by line with a small quote-aware parser. .xlsx packages are opened as zip
 * archives, and their XML parts are read directly, so Excel is not needed for them. .xls files go
 * through Excel automation, and if Excel is not registered they fall back to delimited-text
 * sniffing. Both spreadsheet routes cap rows at 20000 and columns at 80, and they render
 * date-formatted numbers as short date strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace DrabeTec
{
    static class ImportFileReader
    {
        public static List<ImportSheet> Read(string filePath)
        {
            // The extension is lowercased, so ".XLSX" and ".xlsx" take the same branch. A path
            // with no extension yields an empty string and ends at the NotSupportedException.
            string extension = Path.GetExtension(filePath).ToLowerInvariant();
            if (extension == ".csv" || extension == ".txt")
            {
                return new List<ImportSheet> { ReadDelimited(filePath) };
            }
            if (extension == ".xlsx")
            {
                return ReadXlsx(filePath);
            }
            if (extension == ".xls")
            {
                return ReadExcel(filePath);
            }

            throw new NotSupportedException("Import supports .xls, .xlsx, .csv, and .txt files.");
        }

        private static ImportSheet ReadDelimited(string filePath)
        {
            // Only .txt switches to tab. Every other extension that reaches here is split on
            // commas.
            char delimiter = Path.GetExtension(filePath).Equals(".txt", StringComparison.OrdinalIgnoreCase) ? '\t' : ',';
            return ReadDelimited(filePath, delimiter);
        }

        private static ImportSheet ReadDelimited(string filePath, char delimiter)
        {
            var sheet = new ImportSheet { Name = Path.GetFileName(filePath) };
            // Each physical line becomes one row, so a quoted field cannot span lines. Quote state
            // starts fresh on every line.
            foreach (string line in File.ReadLines(filePath))
            {
                sheet.Rows.Add(ParseDelimitedLine(line, delimiter));
            }

            return sheet;
        }

        /// <summary>
        /// Splits one line into fields, honouring double quotes. A quote toggles quoted mode and is
        /// dropped, and a doubled quote inside quoted mode adds one literal quote. Example:
        /// a,"b,""c""",d gives a, then b,"c", then d. An empty line yields one empty field, and a
        /// trailing delimiter yields a trailing empty field.
        /// </summary>
        private static List<string> ParseDelimitedLine(string line, char delimiter)
        {
            var fields = new List<string>();
            var current = new System.Text.StringBuilder();
            bool inQuotes = false;

            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"')
                {
                    // The lookahead at i + 1 is what tells an escaped quote from a closing quote.
                    // Skipping that character with i++ stops it from toggling quoted mode back on.
                    if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = !inQuotes;
                    }
                    continue;
                }

                if (c == delimiter && !inQuotes)
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }

            // The last field has no delimiter after it, so it is flushed here. This means every
            // line produces at least one field.
            fields.Add(current.ToString());
            return fields;
        }

        private static List<ImportSheet> ReadExcel(string filePath)
        {
            // Returns null when Excel is not registered on the machine. In that case the file gets
            // a text fallback instead of a COM call.
            Type excelType = Type.GetTypeFromProgID("Excel.Application");
            if (excelType == null)
            {
                List<ImportSheet> textSheets;
                if (TryReadDelimitedText(filePath, out textSheets))
                {
                    return textSheets;
                }
                throw new InvalidOperationException("Excel is required to import .xls/.xlsx files on this workstation. If this is a CSV file, save it with a .csv or .txt extension and try again.");
            }

            dynamic excel = null;
            dynamic workbook = null;
            dynamic workbooks = null;
            var sheets = new List<ImportSheet>();

            try
            {
                excel = Activator.CreateInstance(excelType);
                excel.Visible = false;
                excel.DisplayAlerts = false;
                workbooks = excel.Workbooks;
                // The 0 and true arguments open the workbook without updating links and in
                // read-only mode.
                workbook = workbooks.Open(filePath, 0, true);
                dynamic worksheets = workbook.Worksheets;
                int count = Convert.ToInt32(worksheets.Count);
                // Excel worksheet collections are 1-based, so the loop runs from 1 to Count
                // inclusive.
                for (int index = 1; index <= count; index++)
                {
                    dynamic worksheet = worksheets[index];
                    sheets.Add(ReadWorksheet(worksheet));
                }

                return sheets;
            }
            finally
            {
                if (workbook != null)
                {
                    try { workbook.Close(false); } catch (COMException) { } catch (InvalidComObjectException) { }
                }
                if (excel != null)
                {
                    try { excel.Quit(); } catch (COMException) { } catch (InvalidComObjectException) { }
                }
            }
        }

        /// <summary>
        /// Fallback used only when Excel is missing. It returns false, leaving sheets null, when
        /// the bytes carry a spreadsheet signature, when the file cannot be read, or when no known
        /// delimiter shows up in the sample.
        /// </summary>
        private static bool TryReadDelimitedText(string filePath, out List<ImportSheet> sheets)
        {
            sheets = null;

            // Runs outside the try below, so a failure to open the file here propagates to the
            // caller instead of returning false.
            if (LooksLikeBinaryExcel(filePath))
            {
                return false;
            }

            string sample;
            try
            {
                // The true argument lets StreamReader detect the encoding from a byte order mark.
                // Only the first 4096 characters are sampled to choose a delimiter.
                using (var reader = new StreamReader(filePath, true))
                {
                    char[] buffer = new char[4096];
                    int read = reader.Read(buffer, 0, buffer.Length);
                    sample = new string(buffer, 0, read);
                }
            }
            catch
            {
                return false;
            }

            // Delimiters are tried in a fixed priority: tab, then comma, then semicolon. For a
            // sample such as a;b,c, comma wins even though semicolon appears first.
            char delimiter;
            if (sample.Contains("\t"))
            {
                delimiter = '\t';
            }
            else if (sample.Contains(","))
            {
                delimiter = ',';
            }
            else if (sample.Contains(";"))
            {
                delimiter = ';';
            }
            else
            {
                return false;
            }

            // The whole file is then parsed with the chosen delimiter, not just the sample.
            sheets = new List<ImportSheet> { ReadDelimited(filePath, delimiter) };
            return true;
        }

        /// <summary>
        /// Reads at most 8 leading bytes and compares them with two fixed signatures. A file
        /// shorter than a signature cannot match it.
        /// </summary>
        private static bool LooksLikeBinaryExcel(string filePath)
        {
            byte[] header = new byte[8];
            int bytesRead;
            using (var stream = File.OpenRead(filePath))
            {
                bytesRead = stream.Read(header, 0, header.Length);
            }

            bool zip = bytesRead >= 2 && header[0] == 0x50 && header[1] == 0x4B;
            bool ole = bytesRead >= 8 && header[0] == 0xD0 && header[1] == 0xCF && header[2] == 0x11 && header[3] == 0xE0
                && header[4] == 0xA1 && header[5] == 0xB1 && header[6] == 0x1A && header[7] == 0xE1;
            return zip || ole;
        }

        /// <summary>
        /// Shared strings and date styles are loaded once and reused for every sheet. Sheets come
        /// out in the order the workbook lists them. Sheets whose relationship id or zip entry
        /// cannot be found are skipped silently. Missing workbook.xml or its rels part throws
        /// through ReadXmlEntry.
        /// </summary>
        private static List<ImportSheet> ReadXlsx(string filePath)
        {
            using (ZipArchive archive = ZipFile.OpenRead(filePath))
            {
                var sharedStrings = ReadSharedStrings(archive);
                var dateStyleIndexes = ReadDateStyleIndexes(archive);
                var sheets = new List<ImportSheet>();
                XDocument workbook = ReadXmlEntry(archive, "xl/workbook.xml");
                XDocument relationships = ReadXmlEntry(archive, "xl/_rels/workbook.xml.rels");
                XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
                XNamespace relNs = "http://schemas.openxmlformats.org/package/2006/relationships";
                XNamespace officeRel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

                // ToDictionary throws if two relationships share the same Id.
                var targetsById = relationships.Root.Elements(relNs + "Relationship")
                    .ToDictionary(element => (string)element.Attribute("Id") ?? "", element => (string)element.Attribute("Target") ?? "");

                foreach (XElement sheetElement in workbook.Root.Descendants(main + "sheet"))
                {
                    string sheetName = (string)sheetElement.Attribute("name") ?? "Sheet";
                    string relationshipId = (string)sheetElement.Attribute(officeRel + "id") ?? "";
                    string target;
                    if (!targetsById.TryGetValue(relationshipId, out target) || string.IsNullOrWhiteSpace(target))
                    {
                        continue;
                    }

                    string entryPath = NormalizeWorkbookTarget(target);
                    ZipArchiveEntry sheetEntry = archive.GetEntry(entryPath);
                    if (sheetEntry == null)
                    {
                        continue;
                    }

                    sheets.Add(ReadXlsxSheet(sheetEntry, sheetName, sharedStrings, dateStyleIndexes));
                }

                return sheets;
            }
        }

        /// <summary>
        /// Unlike the optional parts read elsewhere, a missing entry here is an error, because the
        /// workbook cannot be walked without it.
        /// </summary>
        private static XDocument ReadXmlEntry(ZipArchive archive, string path)
        {
            ZipArchiveEntry entry = archive.GetEntry(path);
            if (entry == null)
            {
                throw new InvalidOperationException("The workbook is missing " + path + ".");
            }

            using (Stream stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// Relationship targets are relative to the xl folder. Example: worksheets/sheet1.xml
        /// becomes xl/worksheets/sheet1.xml, and /xl/worksheets/sheet1.xml is trimmed to the same
        /// path. Backslashes are turned into forward slashes first.
        /// </summary>
        private static string NormalizeWorkbookTarget(string target)
        {
            string normalized = target.Replace('\\', '/').TrimStart('/');
            if (!normalized.StartsWith("xl/", StringComparison.OrdinalIgnoreCase))
            {
                normalized = "xl/" + normalized;
            }

            return normalized;
        }

        /// <summary>
        /// List position equals the shared-string index that cells of type s store. Joining every t
        /// descendant flattens rich-text runs into one string. Without the part the list stays
        /// empty, so every s cell later reads as "".
        /// </summary>
        private static List<string> ReadSharedStrings(ZipArchive archive)
        {
            var strings = new List<string>();
            ZipArchiveEntry entry = archive.GetEntry("xl/sharedStrings.xml");
            if (entry == null)
            {
                return strings;
            }

            XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            using (Stream stream = entry.Open())
            {
                foreach (XElement item in XDocument.Load(stream).Root.Elements(main + "si"))
                {
                    strings.Add(string.Concat(item.Descendants(main + "t").Select(text => text.Value)));
                }
            }

            return strings;
        }

        /// <summary>
        /// Returns the positions within cellXfs whose number format counts as a date. A cell's s
        /// attribute is such a position. Example: if the third xf uses a date format, index 2 is
        /// added.
        /// </summary>
        private static HashSet<int> ReadDateStyleIndexes(ZipArchive archive)
        {
            ZipArchiveEntry entry = archive.GetEntry("xl/styles.xml");
            var dateStyleIndexes = new HashSet<int>();
            if (entry == null)
            {
                return dateStyleIndexes;
            }

            XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var customFormats = new Dictionary<int, string>();
            using (Stream stream = entry.Open())
            {
                XDocument styles = XDocument.Load(stream);
                XElement numFormats = styles.Root.Element(main + "numFmts");
                if (numFormats != null)
                {
                    foreach (XElement format in numFormats.Elements(main + "numFmt"))
                    {
                        int id;
                        if (int.TryParse((string)format.Attribute("numFmtId"), out id))
                        {
                            customFormats[id] = (string)format.Attribute("formatCode") ?? "";
                        }
                    }
                }

                XElement cellXfs = styles.Root.Element(main + "cellXfs");
                if (cellXfs == null)
                {
                    return dateStyleIndexes;
                }

                // The index advances for every xf, even those whose numFmtId does not parse. This
                // keeps positions aligned with the s values that cells carry.
                int xfIndex = 0;
                foreach (XElement xf in cellXfs.Elements(main + "xf"))
                {
                    int numFmtId;
                    if (int.TryParse((string)xf.Attribute("numFmtId"), out numFmtId) && IsDateNumberFormat(numFmtId, customFormats))
                    {
                        dateStyleIndexes.Add(xfIndex);
                    }
                    xfIndex++;
                }
            }

            return dateStyleIndexes;
        }

        /// <summary>
        /// Ids in the fixed built-in list count as dates outright. Any other id must have a custom
        /// format code, and that code must pass the IsExcelDateFormat text test.
        /// </summary>
        private static bool IsDateNumberFormat(int numberFormatId, Dictionary<int, string> customFormats)
        {
            int[] builtInDateFormats = new[] { 14, 15, 16, 17, 22, 27, 30, 36, 50, 57 };
            if (builtInDateFormats.Contains(numberFormatId))
            {
                return true;
            }

            string formatCode;
            return customFormats.TryGetValue(numberFormatId, out formatCode) && IsExcelDateFormat(formatCode);
        }

        private static ImportSheet ReadXlsxSheet(ZipArchiveEntry sheetEntry, string sheetName, List<string> sharedStrings, HashSet<int> dateStyleIndexes)
        {
            XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            var sheet = new ImportSheet { Name = sheetName };
            using (Stream stream = sheetEntry.Open())
            {
                foreach (XElement rowElement in XDocument.Load(stream).Root.Descendants(main + "row"))
                {
                    // Stops after 20000 rows, matching the cap in the Excel automation route.
                    if (sheet.Rows.Count >= 20000)
                    {
                        break;
                    }

                    var row = new List<string>();
                    foreach (XElement cell in rowElement.Elements(main + "c"))
                    {
                        // The column comes from the cell reference, not from the cell's position
                        // among its siblings. A cell with no reference gives 0 and is dropped, as
                        // are columns beyond 80. The row's own number is not consulted, so rows
                        // absent from the XML leave no blank row behind.
                        int columnIndex = GetColumnIndex((string)cell.Attribute("r"));
                        if (columnIndex < 1 || columnIndex > 80)
                        {
                            continue;
                        }

                        // Pads skipped columns with empty strings. Example: cells A1 and C1 give
                        // x, then an empty string, then z.
                        while (row.Count < columnIndex - 1)
                        {
                            row.Add("");
                        }

                        row.Add(ReadXlsxCell(cell, sharedStrings, dateStyleIndexes, main));
                    }

                    sheet.Rows.Add(row);
                }
            }

            return sheet;
        }

        /// <summary>
        /// Reads the leading letters as a base-26 number with A as 1. Example: AB12 gives 1 * 26 +
        /// 2 = 28. Reading stops at the first non-letter, and lowercase letters are accepted.
        /// </summary>
        private static int GetColumnIndex(string cellReference)
        {
            if (string.IsNullOrWhiteSpace(cellReference))
            {
                return 0;
            }

            int index = 0;
            foreach (char c in cellReference)
            {
                if (!char.IsLetter(c))
                {
                    break;
                }

                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }

            return index;
        }

        /// <summary>
        /// Checks run in order: inline string, shared string, date style, plain number, and finally
        /// the raw text. A shared-string index that does not parse or is out of range gives "".
        /// </summary>
        private static string ReadXlsxCell(XElement cell, List<string> sharedStrings, HashSet<int> dateStyleIndexes, XNamespace main)
        {
            string type = (string)cell.Attribute("t") ?? "";
            XElement valueElement = cell.Element(main + "v");
            if (type == "inlineStr")
            {
                return string.Concat(cell.Descendants(main + "t").Select(text => text.Value));
            }

            string value = valueElement == null ? "" : valueElement.Value;
            if (type == "s")
            {
                int index;
                if (!int.TryParse(value, out index) || index < 0 || index >= sharedStrings.Count)
                {
                    return "";
                }

                return sharedStrings[index];
            }

            int styleIndex;
            // Only cells whose style index was collected as a date style are tried as OLE
            // Automation dates. FromOADate throws ArgumentException for values outside its range,
            // and such a value then falls through to the number formatting below.
            if (int.TryParse((string)cell.Attribute("s"), out styleIndex) && dateStyleIndexes.Contains(styleIndex))
            {
                double oaDate;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out oaDate))
                {
                    try
                    {
                        DateTime date = DateTime.FromOADate(oaDate);
                        // ToShortDateString uses the current culture, so the date text depends on
                        // the workstation settings.
                        return date.ToShortDateString();
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }

            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                // Normalises numbers with the invariant culture and up to 12 decimals. Example:
                // 1.50 becomes 1.5, and 3E2 becomes 300. Text that does not parse as a number is
                // returned unchanged.
                return number.ToString("0.############", CultureInfo.InvariantCulture);
            }

            return value;
        }

        private static ImportSheet ReadWorksheet(dynamic worksheet)
        {
            string name = worksheet.Name.ToString();
            dynamic usedRange = worksheet.UsedRange;
            // The count is the last used row number, not the size of the used range. This is
            // because reading always starts at A1. Example: a used range starting at row 3 with 5
            // rows gives 7.
            int rowCount = Convert.ToInt32(usedRange.Row) + Convert.ToInt32(usedRange.Rows.Count) - 1;
            int columnCount = Convert.ToInt32(usedRange.Column) + Convert.ToInt32(usedRange.Columns.Count) - 1;
            int maxRows = Math.Min(rowCount, 20000);
            int maxColumns = Math.Min(columnCount, 80);
            var sheet = new ImportSheet { Name = name };
            dynamic firstCell = null;
            dynamic lastCell = null;
            dynamic range = null;
            firstCell = worksheet.Cells[1, 1];
            lastCell = worksheet.Cells[maxRows, maxColumns];
            range = worksheet.Range[firstCell, lastCell];
            // Value2 returns dates as raw doubles, so the number format is read alongside it to
            // recognise dates.
            object value = range.Value2;
            object formats = range.NumberFormat;

            // A single-cell range returns a scalar instead of an array. That case becomes one row
            // holding one cell.
            var values = value as object[,];
            if (values != null)
            {
                var numberFormats = formats as object[,];
                // Arrays returned by Excel are 1-based, so both loops run from 1 to the capped
                // bounds inclusive.
                for (int r = 1; r <= maxRows; r++)
                {
                    var row = new List<string>();
                    for (int c = 1; c <= maxColumns; c++)
                    {
                        // When NumberFormat does not come back as a 2D array, its single value is
                        // applied to every cell.
                        object cellFormat = numberFormats != null ? numberFormats[r, c] : formats;
                        row.Add(ConvertImportCell(values[r, c], cellFormat));
                    }
                    sheet.Rows.Add(row);
                }
            }
            else
            {
                sheet.Rows.Add(new List<string> { ConvertImportCell(value, formats) });
            }

            return sheet;
        }

        /// <summary>
        /// A null value becomes "". A double whose format passes the date test becomes a short
        /// date. Other doubles and all remaining values are converted to text.
        /// </summary>
        private static string ConvertImportCell(object value, object format)
        {
            if (value == null)
            {
                return "";
            }

            if (value is double)
            {
                double number = (double)value;
                if (IsExcelDateFormat(format == null ? null : format.ToString()))
                {
                    try
                    {
                        DateTime date = DateTime.FromOADate(number);
                        return date.ToShortDateString();
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                // No culture is passed here, so the decimal separator follows the current culture.
                // The .xlsx path, by contrast, formats with the invariant culture.
                return number.ToString("0.############");
            }

            return value.ToString();
        }

        /// <summary>
        /// A text heuristic that needs d or y together with m, and rejects codes containing $ or
        /// 0.00. Example: yyyy-mm-dd passes, while h:mm fails because it has no d or y. A null or
        /// blank format is never treated as a date.
        /// </summary>
        private static bool IsExcelDateFormat(string format)
        {
            if (string.IsNullOrWhiteSpace(format))
            {
                return false;
            }

            string lower = format.ToLowerInvariant();
            return (lower.Contains("d") || lower.Contains("y")) && lower.Contains("m") && !lower.Contains("$") && !lower.Contains("0.00");
        }
    }
}
