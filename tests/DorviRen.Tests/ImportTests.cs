using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class ImportTests
    {
        private readonly PlayoutFixture _f;

        public ImportTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private static void Set(object o, string name, object value) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public void ShowSheetCsvIsMatchedToMediaAndBecomesAPlaylist()
        {
            string media = Path.Combine(_f.Root, "show media");
            Directory.CreateDirectory(media);
            File.Copy(Path.Combine(_f.MediaDir, "Opening Titles.mp4"), Path.Combine(media, "12345.mp4"));
            File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), Path.Combine(media, "67890.mp4"));
            string sheet = Path.Combine(_f.Root, "Friday Show.csv");
            File.WriteAllLines(sheet, new[]
            {
                "Hour,,,ITEM #,,,TIME,DATE",
                ",,,12345,,,10:00,12/18/2026",
                ",,,67890,,,10:10,12/18/2026",
                ",,,99999,,,10:20,12/18/2026"
            });

            _f.Form.BeginInvoke(new Action(() => _f.Call("btnImportExcel_Click", null, EventArgs.Empty)));
            var review = PlayoutFixture.WaitFor(() => Application.OpenForms.OfType<ImportReviewForm>().FirstOrDefault(), 10000);
            // The sheet and the search location, as the two browse dialogs would set them.
            review.Invoke(new Action(() =>
            {
                Set(review, "_excelPath", sheet);
                Set(review, "_mediaRoot", media);
                Field<TextBox>(review, "txtPlaylistName").Text = Path.GetFileNameWithoutExtension(sheet);
                typeof(ImportReviewForm).GetMethod("UpdateStartButtonState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(review, null);
                Field<Button>(review, "btnStartSearch").PerformClick();
            }));
            PlayoutFixture.WaitFor(() => (bool)review.Invoke(new Func<bool>(() => Field<Button>(review, "btnImport").Enabled)) ? "searched" : null, 30000);
            var matched = (List<string>)review.Invoke(new Func<List<string>>(() =>
                Field<DataGridView>(review, "dgvReview").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["MatchedFile"].Value?.ToString()).ToList()));
            Assert.Equal(new[] { Path.Combine(media, "12345.mp4"), Path.Combine(media, "67890.mp4"), "NOT FOUND" }, matched);
            review.Invoke(new Action(() => Field<Button>(review, "btnImport").PerformClick()));

            var done = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Import Complete"), 15000);
            done.Invoke(new Action(() => done.Controls.OfType<Button>().First().PerformClick()));
            var playlist = _f.Ui(() => _f.Get<List<PlaylistManager>>("_playlistManagers").FirstOrDefault(m => m.Name == "Friday Pitches"));
            Assert.NotNull(playlist);
            Assert.Equal(new[] { "12345.mp4", "67890.mp4" }, _f.Ui(() => playlist.Items.Select(i => Path.GetFileName(i.FilePath)).ToArray()));
        }
    }
}
