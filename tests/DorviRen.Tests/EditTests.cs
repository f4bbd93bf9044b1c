/*
 * Exercises playlist editing on the shared window: renaming, interleaving, reordering tabs and
 * rows, adding and importing files, and copying rows between tabs. Most tests make a tab of their
 * own with Tab, which copies Opening Titles.mp4 under each clip name, and end with Back so the
 * first tab is active again. Changes are checked in the managers' items and, where they persist,
 * by polling Playlists.json. Open, MonoDialog and Accept, also used by ControlTests, start modal
 * windows with BeginInvoke and then reach into them from the test thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace DorviRen.Tests
{
    [Collection("Playout")]
    public class EditTests
    {
        private readonly PlayoutFixture _f;

        public EditTests(PlayoutFixture fixture)
        {
            _f = fixture;
        }

        private List<PlaylistManager> Managers => _f.Get<List<PlaylistManager>>("_playlistManagers");
        private PlaylistTabButton Button(PlaylistManager m) => _f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[m];
        /// <summary>
        /// Reads the file anew on each call, so polling with WaitFor sees later saves.
        /// </summary>
        private string Saved => File.ReadAllText(Path.Combine(_f.SessionDir, "Playlists.json"));
        /// <summary>
        /// Finds private instance fields of the object's runtime type only.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>A new tab of copies of the first clip under the given names, made active.</summary>
        internal static PlaylistManager Tab(PlayoutFixture f, string name, params string[] clips)
        {
            // Each clip name becomes a .mp4 path in the media folder; files already there from
            // earlier tests are reused.
            var files = clips.Select(c => Path.Combine(f.MediaDir, c + ".mp4")).ToList();
            foreach (var file in files) if (!File.Exists(file)) File.Copy(Path.Combine(f.MediaDir, "Opening Titles.mp4"), file);
            // AddNewPlaylist returns a Task; its Result is awaited on the UI thread.
            var m = f.Ui(() => ((Task<PlaylistManager>)f.Call("AddNewPlaylist", name, files)).Result);
            // Clicking the tab's button makes the new playlist the active one.
            f.Ui(() => f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[m].PerformClick());
            return m;
        }

        private PlaylistManager Tab(string name, params string[] clips) => Tab(_f, name, clips);

        /// <summary>Makes the first tab active again.</summary>
        internal static void Back(PlayoutFixture f) => f.Ui(() => f.Get<Dictionary<PlaylistManager, PlaylistTabButton>>("_playlistButtons")[f.Get<List<PlaylistManager>>("_playlistManagers")[0]].PerformClick());

        private string[] Titles(PlaylistManager m) => _f.Ui(() => m.Items.Select(i => i.Title).ToArray());

        private void Back() => Back(_f);

        /// <summary>Starts a menu entry or button that opens a modal window, and returns that window.</summary>
        internal static Form Open(Control owner, Action start, Func<Form, bool> which)
        {
            // BeginInvoke lets start block in its modal loop while this thread polls up to 10 s
            // for the first open form that which accepts.
            owner.BeginInvoke(start);
            return PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(which), 10000);
        }

        private ToolStripItem TabMenu(string text) => _f.Ui(() => _f.Get<ContextMenuStrip>("tabContextMenu").Items.Cast<ToolStripItem>().First(i => i.Text == text));

        /// <summary>Mono's file dialogs: the dialog behind an open DialogForm.</summary>
        internal static T MonoDialog<T>() where T : CommonDialog
        {
            // The open form of type DialogForm has a private owner field that holds the dialog
            // object.
            var form = PlayoutFixture.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm"), 10000);
            return (T)Field<object>(form, "owner");
        }

        internal static void Accept(FileDialog dialog, string text)
        {
            // Reads the dialog's private form, then fills its private file name box and clicks its
            // open or save button on that form's thread.
            var form = Field<Form>(dialog, "form");
            form.Invoke(new Action(() =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = text;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            }));
        }

        [Fact]
        public void RenameTabFromTheTabMenu()
        {
            var m = Tab("Rename Me");
            try
            {
                // The tab menu acts on the active tab, which Tab has just made "Rename Me".
                var box = Open(_f.Form, () => TabMenu("Rename Playlist").PerformClick(), f => f.Text == "Rename Playlist");
                // Types the new name into the first text box and presses OK.
                box.Invoke(new Action(() => { box.Controls.OfType<TextBox>().First().Text = "Late News"; box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); }));
                // Both the manager's name and its tab button's text must change.
                PlayoutFixture.WaitFor(() => _f.Ui(() => m.Name == "Late News" && Button(m).Text == "Late News") ? "renamed" : null, 10000);
                PlayoutFixture.WaitFor(() => Saved.Contains("\"Late News\"") ? "saved" : null, 10000);
            }
            finally { Back(); }
        }

        [Fact]
        public void InterleaveAlternatesClipsWithStillsInAMasterTab()
        {
            var stills = Tab("Stills", "Still");
            // Made last so it is active; the interleave menu then works on the clip tab with
            // Stills picked as the other list.
            var clips = Tab("Clips Show", "Clip1", "Clip2");
            try
            {
                var dialog = Open(_f.Form, () => TabMenu("Interleave with Playlist...").PerformClick(), f => f.Text == "Interleave Playlist");
                dialog.Invoke(new Action(() =>
                {
                    dialog.Controls.OfType<ComboBox>().First().SelectedItem = "Stills";
                    dialog.Controls.OfType<Button>().First(b => b.Text == "GENERATE MASTER").PerformClick();
                }));
                // Waits for the master tab with four items: each of the two clips followed by the
                // still.
                var master = PlayoutFixture.WaitFor(() => _f.Ui(() => Managers.FirstOrDefault(p => p.Name == "CLIPS FINAL SHOW" && p.Items.Count == 4)), 15000);
                Assert.Equal(new[] { "Clip1", "Still", "Clip2", "Still" }, Titles(master));
            }
            finally { Back(); }
        }

        [Fact]
        public void DraggingATabOntoAnotherReordersTheSavedPlaylists()
        {
            var first = Tab("Tab One");
            var second = Tab("Tab Two");
            try
            {
                // Calls the protected OnDragDrop on Tab One's button with Tab Two's button as the
                // dragged data.
                _f.Ui(() => typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Button(first), new object[] { new DragEventArgs(new DataObject(Button(second)), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) }));
                // The pattern binds Tab Two's index, which must be found and come before Tab One's
                // in the saved file.
                PlayoutFixture.WaitFor(() => Saved.IndexOf("\"Tab Two\"") is int i && i >= 0 && i < Saved.IndexOf("\"Tab One\"") ? "reordered" : null, 10000);
            }
            finally { Back(); }
        }

        [Fact]
        public void AddFilesGoBelowTheCurrentRowInTheirOrder()
        {
            var m = Tab("Add Here", "Base1", "Base2");
            try
            {
                // The new files are copies of Closing Credits.mp4, overwritten if they exist.
                foreach (var n in new[] { "New1", "New2" }) File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), Path.Combine(_f.MediaDir, n + ".mp4"), true);
                // Makes row 0 current, so the added files go right below Base1.
                _f.Ui(() => { var g = _f.Get<DataGridView>("ActiveGrid"); g.CurrentCell = g.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible); });
                _f.Form.BeginInvoke(new Action(() => PlayModeTests.Click(_f.Get<PictureBox>("picAdd"))));
                // Two quoted paths in the name box select both files at once.
                Accept(MonoDialog<OpenFileDialog>(), $"\"{Path.Combine(_f.MediaDir, "New1.mp4")}\" \"{Path.Combine(_f.MediaDir, "New2.mp4")}\"");
                PlayoutFixture.WaitFor(() => Titles(m).Length == 4 ? "added" : null, 15000);
                // Both new files land after Base1 in the order given, and Base2 follows them.
                Assert.Equal(new[] { "Base1", "New1", "New2", "Base2" }, Titles(m));
            }
            finally { Back(); }
        }

        [Fact]
        public void ImportFolderMakesATabOfItsMediaFiles()
        {
            string folder = Path.Combine(_f.Root, "Import Me");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(_f.MediaDir, "Opening Titles.mp4"), Path.Combine(folder, "One.mp4"));
            File.Copy(Path.Combine(_f.MediaDir, "Closing Credits.mp4"), Path.Combine(folder, "Two.mp4"));
            // A non-media file in the folder that must not become an item.
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not media");
            _f.Form.BeginInvoke(new Action(() => PlayModeTests.Click(_f.Get<PictureBox>("picImportFolder"))));
            var dialog = MonoDialog<FolderBrowserDialog>();
            Field<Form>(dialog, "form").Invoke(new Action(() =>
            {
                dialog.SelectedPath = folder;
                // Sets the path and calls the private OK handler by reflection on the dialog's
                // form thread.
                typeof(FolderBrowserDialog).GetMethod("OnClickOKButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
            }));
            // The imported tab takes the folder's name.
            var m = PlayoutFixture.WaitFor(() => _f.Ui(() => Managers.FirstOrDefault(p => p.Name == "Import Me")), 15000);
            // Sorted, since the test does not fix the import order.
            Assert.Equal(new[] { "One", "Two" }, Titles(m).OrderBy(t => t));
            PlayoutFixture.WaitFor(() => Saved.Contains("\"Import Me\"") ? "saved" : null, 10000);
        }

        [Fact]
        public void DraggingARowBelowAnotherMovesIt()
        {
            var m = Tab("Drag Rows", "R1", "R2", "R3");
            try
            {
                _f.Ui(() =>
                {
                    var control = _f.Get<PlaylistUserControl>("_activeControl");
                    var grid = control.Grid;
                    // Drops 3 pixels above the bottom of row 2, in screen coordinates, so the
                    // handler puts the dragged row after R3.
                    Rectangle target = grid.GetRowDisplayRectangle(2, false);
                    Point drop = grid.PointToScreen(new Point(target.X + 10, target.Bottom - 3));
                    // Calls the grid's drop handler directly with row 0 as the dragged data.
                    typeof(PlaylistUserControl).GetMethod("Grid_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(control, new object[] { grid, new DragEventArgs(new DataObject(grid.Rows[0]), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
                });
                Assert.Equal(new[] { "R2", "R3", "R1" }, Titles(m));
                // ENTRY follows the new order: each start is the sum of the durations above it.
                var entries = _f.Ui(() => _f.Get<PlaylistUserControl>("_activeControl").Grid.Rows.Cast<DataGridViewRow>().Select(r => TimeSpan.Parse((string)r.Cells["Entry"].Value)).ToArray());
                var lengths = _f.Ui(() => m.Items.Select(i => TimeSpan.Parse(i.PlayDuration)).ToArray());
                Assert.True(lengths[0] > TimeSpan.Zero);
                // Each ENTRY is the sum of the durations above it; e.g. with 10 s clips, the
                // entries are 0, 10 s and 20 s.
                Assert.Equal(new[] { TimeSpan.Zero, lengths[0], lengths[0] + lengths[1] }, entries);
                // R3 must come before R1 in the saved file.
                PlayoutFixture.WaitFor(() => Saved.Contains("R3.mp4\"") && Saved.IndexOf("R3.mp4\"") < Saved.IndexOf("R1.mp4\"") ? "saved" : null, 10000);
            }
            finally { Back(); }
        }

        [Fact]
        public void CopyToFromTheGridMenuCopiesTheSelectionToAnotherTab()
        {
            var target = Tab("Copy Target");
            var source = Tab("Copy Source", "Copy1", "Copy2");
            try
            {
                ToolStripMenuItem copyTo = _f.Ui(() =>
                {
                    var grid = _f.Get<DataGridView>("ActiveGrid");
                    // Makes row 1 (Copy2) current, which is the selection that is copied.
                    grid.CurrentCell = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                    // The menu is shown once and closed again so its Copy to Playlist submenu
                    // lists the other tabs.
                    grid.ContextMenuStrip.Show(grid, new Point(20, 20));
                    var item = grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Copy to Playlist");
                    grid.ContextMenuStrip.Close();
                    return item;
                });
                var names = _f.Ui(() => copyTo.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList());
                // The source tab is not offered as a target.
                Assert.DoesNotContain("Copy Source", names);
                _f.Ui(() => copyTo.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Copy Target").PerformClick());
                // Only the current row is copied, and the target tab becomes active afterwards.
                Assert.Equal(new[] { "Copy2" }, Titles(target));
                Assert.Same(target, _f.Get<PlaylistManager>("ActiveManager"));
            }
            finally { Back(); }
        }
    }
}
