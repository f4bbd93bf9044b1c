/*
 * Drives the show-sheet import end to end through the running playout window. Each test writes a
 * sheet and a folder of renamed copies of the fixture clips, then opens the import review form
 * through the main window's handler. It fills the form's private fields as its browse dialogs
 * would, runs the media search, imports, and checks the playlists the main window then holds. The
 * review form and the completion box are found by polling the open forms, and every touch of their
 * controls goes through Invoke on the form's own thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DorviRen.Tests
{
    /// <summary>
    /// Joins the shared collection, so the fixture's single running program is reused and these
    /// tests run one at a time with the others.
    /// </summary>
    [Collection("Playout")]
    public class ImportTests
    {
        private readonly PlayoutFixture _f;

        public ImportTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Writes a private instance field by name through reflection. A misspelt name makes
        /// GetField return null, so the call throws and the test fails at this step.
        /// </summary>
        private static void Set(object o, string name, object value) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        /// <summary>
        /// Reads a private instance field by name and casts it to T; the tests use it to reach the
        /// review form's controls.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public void ShowSheetCsvIsMatchedToMediaAndBecomesAPlaylist()
        {
            // Each copy is named after an item number in the sheet, and the assertion below
            // expects the row with that number to match that file.
            string media = Path.Combine(_f.Root, "show media");
            Directory.CreateDirectory(media);
            File.Copy(Path.Combine(_f.MediaDir, "Opening Titles.mp4"), Path.Combine(media, "12345.mp4"));
            File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), Path.Combine(media, "67890.mp4"));
            string sheet = Path.Combine(_f.Root, "Friday Show.csv");
            // The header is in the first row and the item numbers sit under ITEM # in the fourth
            // column. Item 99999 has no file, so it should come back as NOT FOUND and add nothing
            // to the playlist.
            File.WriteAllLines(sheet, new[]
            {
                "Hour,,,ITEM #,,,TIME,DATE",
                ",,,12345,,,10:00,12/18/2026",
                ",,,67890,,,10:10,12/18/2026",
                ",,,99999,,,10:20,12/18/2026"
            });

            // BeginInvoke posts the click to the UI thread and returns at once, so the test thread
            // is free to poll for the review form the handler opens.
            _f.Form.BeginInvoke(new Action(() => _f.Call("btnImportExcel_Click", null, EventArgs.Empty)));
            var review = PlayoutFixture.WaitFor(() => Application.OpenForms.OfType<ImportReviewForm>().FirstOrDefault(), 10000);
            // The sheet and the search location, as the two browse dialogs would set them.
            review.Invoke(new Action(() =>
            {
                Set(review, "_excelPath", sheet);
                Set(review, "_mediaRoot", media);
                Field<TextBox>(review, "txtPlaylistName").Text = Path.GetFileNameWithoutExtension(sheet);
                // Fields set by reflection raise no events, so the start button's state is
                // recomputed through its private update method before the click.
                typeof(ImportReviewForm).GetMethod("UpdateStartButtonState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(review, null);
                Field<Button>(review, "btnStartSearch").PerformClick();
            }));
            // The import button becoming enabled marks the end of the search. Invoke reads it on
            // the form's thread, and "searched" is only the non-null marker WaitFor needs.
            PlayoutFixture.WaitFor(() => (bool)review.Invoke(new Func<bool>(() => Field<Button>(review, "btnImport").Enabled)) ? "searched" : null, 30000);
            // Collects the MatchedFile cell of every grid row in row order: a full path for a
            // match, the NOT FOUND text otherwise, or null for an empty cell.
            var matched = (List<string>)review.Invoke(new Func<List<string>>(() =>
                Field<DataGridView>(review, "dgvReview").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["MatchedFile"].Value?.ToString()).ToList()));
            Assert.Equal(new[] { Path.Combine(media, "12345.mp4"), Path.Combine(media, "67890.mp4"), "NOT FOUND" }, matched);
            review.Invoke(new Action(() => Field<Button>(review, "btnImport").PerformClick()));

            // The completion box is found by its title and dismissed with its first button before
            // the playlists are read.
            var done = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Import Complete"), 15000);
            done.Invoke(new Action(() => done.Controls.OfType<Button>().First().PerformClick()));
            // The name box was set to "Friday Show", yet the import is expected to produce a
            // playlist named "Friday Pitches".
            var playlist = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").FirstOrDefault(m => m.Name == "Friday Pitches"));
            Assert.NotNull(playlist);
            // Only the two matched rows become items, in sheet order; the unmatched row adds none.
            Assert.Equal(new[] { "12345.mp4", "67890.mp4" }, _f.Ui(() => playlist.Items.Select(i => Path.GetFileName(i.FilePath)).ToArray()));
        }

        /// <summary>A minimal .xlsx (inline strings, one sheet) written with the zip classes.</summary>
        private static void WriteXlsx(string path, string sheetName, string[][] rows)
        {
            // Builds the single worksheet part. Each row gets a 1-based r attribute and each
            // non-empty value becomes an inline-string cell.
            var sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            for (int r = 0; r < rows.Length; r++)
            {
                sheet.Append($"<row r=\"{r + 1}\">");
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Empty strings are left out entirely, so a row carries only the cells that
                    // hold text.
                    if (rows[r][c].Length == 0) continue;
                    // Cell references are one letter plus the row number; for example, row index 1
                    // and column 3 give D2. This holds only up to 26 columns, and the text goes in
                    // unescaped, so callers pass plain values.
                    sheet.Append($"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{rows[r][c]}</t></is></c>");
                }
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");
            // The smallest package that works: the content types, the root relationship to the
            // workbook, the workbook naming its one sheet, and the workbook's relationship to
            // sheet1.xml. The sheet name given here is the one the sheet picker should list.
            var parts = new Dictionary<string, string>
            {
                ["[Content_Types].xml"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
                ["_rels/.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
                ["xl/workbook.xml"] = $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"{sheetName}\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
                ["xl/_rels/workbook.xml.rels"] = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
                ["xl/worksheets/sheet1.xml"] = sheet.ToString()
            };
            // ZipArchiveMode.Create allows one open entry at a time, so each entry's writer is
            // disposed, flushing and closing it, before the next entry is created.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var part in parts)
                    using (var w = new StreamWriter(zip.CreateEntry(part.Key).Open())) w.Write(part.Value);
            }
        }

        [Fact]
        public void ShowSheetXlsxSplitsPitchesAndStillsIntoTwoPlaylists()
        {
            string media = Path.Combine(_f.Root, "sheet media");
            Directory.CreateDirectory(media);
            File.Copy(Path.Combine(_f.MediaDir, "Opening Titles.mp4"), Path.Combine(media, "24680.mp4"));
            File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), Path.Combine(media, "13579.mp4"));
            string sheet = Path.Combine(_f.Root, "Monday Show.xlsx");
            // Row 1 is a title row, and the header with ITEM # and CAT is on row 2. Only the
            // second item has a CAT value, Still.
            WriteXlsx(sheet, "Minutes", new[]
            {
                new[] { "SHOW", "", "", "", "", "", "", "" },
                new[] { "", "", "", "ITEM #", "", "CAT", "TIME", "DATE" },
                new[] { "", "", "", "24680", "", "", "10:00", "12/21/2026" },
                new[] { "", "", "", "13579", "", "Still", "10:05", "12/21/2026" }
            });

            _f.Form.BeginInvoke(new Action(() => _f.Call("btnImportExcel_Click", null, EventArgs.Empty)));
            var review = PlayoutFixture.WaitFor(() => Application.OpenForms.OfType<ImportReviewForm>().FirstOrDefault(), 10000);
            // Loads the workbook through the private async loader instead of the browse dialog.
            // Invoke hands back the Task so the test thread can watch it.
            var load = (System.Threading.Tasks.Task)review.Invoke(new Func<object>(() =>
            {
                Set(review, "_excelPath", sheet);
                Field<TextBox>(review, "txtPlaylistName").Text = Path.GetFileNameWithoutExtension(sheet);
                return typeof(ImportReviewForm).GetMethod("LoadWorkbookAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(review, null);
            }));
            // IsCompleted turns true whether the load succeeded or failed, so the assertion below
            // checks what was actually loaded.
            PlayoutFixture.WaitFor(() => load.IsCompleted ? "loaded" : null, 15000);
            // The package's only sheet, "Minutes", should be the selected one.
            Assert.Equal("Minutes", review.Invoke(new Func<object>(() => Field<ComboBox>(review, "cmbSheets").SelectedItem)));
            review.Invoke(new Action(() =>
            {
                // The media folder is set only after the workbook has loaded, and the start button
                // is recomputed for the same reason as in the CSV test.
                Set(review, "_mediaRoot", media);
                typeof(ImportReviewForm).GetMethod("UpdateStartButtonState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(review, null);
                Field<Button>(review, "btnStartSearch").PerformClick();
            }));
            PlayoutFixture.WaitFor(() => (bool)review.Invoke(new Func<bool>(() => Field<Button>(review, "btnImport").Enabled)) ? "searched" : null, 30000);
            review.Invoke(new Action(() => Field<Button>(review, "btnImport").PerformClick()));

            var done = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Import Complete"), 15000);
            done.Invoke(new Action(() => done.Controls.OfType<Button>().First().PerformClick()));
            // Copies the manager list on the UI thread, so the lookups below work on a snapshot.
            var managers = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").ToList());
            // The row with no CAT value goes to "Monday Pitches" and the row marked Still goes to
            // "Monday Stills"; each playlist holds exactly its own file.
            Assert.Equal(new[] { "24680.mp4" }, _f.Ui(() => managers.Single(m => m.Name == "Monday Pitches").Items.Select(i => Path.GetFileName(i.FilePath)).ToArray()));
            Assert.Equal(new[] { "13579.mp4" }, _f.Ui(() => managers.Single(m => m.Name == "Monday Stills").Items.Select(i => Path.GetFileName(i.FilePath)).ToArray()));
        }
    }
}
