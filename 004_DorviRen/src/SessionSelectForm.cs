using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DorviRen
{
    /// <summary>
    /// The session picker shown before the main window. Each show session is a folder under
    /// AppPaths.UserDataRoot/Sessions holding session.json (SessionInfo), Playlists.json, Cache
    /// and Reports. Opening a session stamps LastAccessed and saves it.
    /// </summary>
    public class SessionSelectForm : Form
    {
        private readonly Rectangle _workingArea;
        internal ListBox lstSessions;
        internal TextBox txtNewName;
        internal ComboBox cmbFormat;
        internal Button btnCreate;
        internal Button btnBrowse;
        internal Button btnOpen;
        internal Button btnCancel;

        public SessionInfo SelectedSession { get; private set; }
        public Rectangle? LaunchWorkingArea { get; private set; }

        public static string SessionsRoot
        {
            get
            {
                // The folder is created on every read, so listing and the file dialog never meet a
                // missing root.
                string root = Path.Combine(AppPaths.UserDataRoot, "Sessions");
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public SessionSelectForm(Rectangle workingArea)
        {
            _workingArea = workingArea;
            Text = "QUARILIX Playout - Select Session";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // Manual start position is needed for the Location below to be honoured.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(520, 420);
            // Centres the outer size, set after ClientSize, in the given area; a 536-wide form in
            // a 1920-wide area gets Left 692.
            Location = new Point(workingArea.Left + (workingArea.Width - Width) / 2, workingArea.Top + (workingArea.Height - Height) / 2);
            BackColor = Color.FromArgb(25, 25, 25);
            ForeColor = Color.FromArgb(220, 220, 220);
            Font = new Font("Segoe UI", 9F);

            var lblTitle = new Label { Text = "QUARILIX PLAYOUT - SHOW SESSIONS", Left = 15, Top = 12, Width = 490, Height = 25, ForeColor = Color.FromArgb(48, 159, 242), Font = new Font("Segoe UI", 11F, FontStyle.Bold) };
            lstSessions = new ListBox { Left = 15, Top = 45, Width = 490, Height = 250, BackColor = Color.FromArgb(35, 35, 35), ForeColor = Color.White, BorderStyle = BorderStyle.FixedSingle, DisplayMember = "Name" };
            lstSessions.Format += (s, e) =>
            {
                // Replaces the DisplayMember text, so Name alone shows only if an item is not a
                // SessionInfo.
                if (e.ListItem is SessionInfo si) e.Value = $"{si.Name}   ({si.Format}, last opened {si.LastAccessed:yyyy-MM-dd HH:mm})";
            };
            lstSessions.DoubleClick += (s, e) => OpenSelected();

            var lblNew = new Label { Text = "NEW SESSION:", Left = 15, Top = 308, Width = 95, Height = 22 };
            txtNewName = new TextBox { Left = 110, Top = 305, Width = 200, BackColor = Color.FromArgb(40, 40, 40), ForeColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
            cmbFormat = new ComboBox { Left = 318, Top = 305, Width = 70, DropDownStyle = ComboBoxStyle.DropDownList, BackColor = Color.FromArgb(40, 40, 40), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
            cmbFormat.Items.AddRange(new object[] { "16:9", "4:3" });
            cmbFormat.SelectedIndex = 0;
            btnCreate = MakeButton("CREATE", 395, 303, 110, Color.FromArgb(45, 45, 45), Color.White);
            btnCreate.Click += (s, e) => CreateSession(txtNewName.Text);

            btnBrowse = MakeButton("OPEN FILE...", 15, 370, 120, Color.FromArgb(45, 45, 45), Color.White);
            btnBrowse.Click += (s, e) => BrowseSession();
            btnOpen = MakeButton("OPEN", 285, 370, 110, Color.FromArgb(48, 159, 242), Color.Black);
            btnOpen.Click += (s, e) => OpenSelected();
            btnCancel = MakeButton("CANCEL", 405, 370, 100, Color.FromArgb(45, 45, 45), Color.White);
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; };
            // Enter opens the selected session.
            AcceptButton = btnOpen;
            CancelButton = btnCancel;

            Controls.AddRange(new Control[] { lblTitle, lstSessions, lblNew, txtNewName, cmbFormat, btnCreate, btnBrowse, btnOpen, btnCancel });
            LoadSessions();
        }

        private static Button MakeButton(string text, int left, int top, int width, Color back, Color fore)
        {
            var btn = new Button { Text = text, Left = left, Top = top, Width = width, Height = 30, FlatStyle = FlatStyle.Flat, BackColor = back, ForeColor = fore, Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
            btn.FlatAppearance.BorderColor = Color.FromArgb(68, 68, 68);
            return btn;
        }

        /// <summary>
        /// Lists every Sessions/*/session.json that loads, most recently opened first.
        /// </summary>
        internal void LoadSessions()
        {
            var sessions = new List<SessionInfo>();
            foreach (string dir in Directory.GetDirectories(SessionsRoot))
            {
                string file = Path.Combine(dir, "session.json");
                var si = SessionInfo.LoadFromFile(file);
                // Folders without a loadable session.json are skipped silently.
                if (si == null) continue;
                // The file is the session's location, wherever the folder was moved from.
                si.Path = file;
                sessions.Add(si);
            }
            lstSessions.Items.Clear();
            foreach (var si in sessions.OrderByDescending(x => x.LastAccessed)) lstSessions.Items.Add(si);
            // Preselect the most recent session so OPEN and Enter work at once; an empty list
            // leaves nothing selected.
            if (lstSessions.Items.Count > 0) lstSessions.SelectedIndex = 0;
        }

        internal void CreateSession(string name)
        {
            name = (name ?? "").Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("Enter a name for the new session.", "New Session", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Invalid file-name characters become '_', so "A/B" and "A:B" share one folder and the
            // second is rejected below.
            string folderName = string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            string dir = Path.Combine(SessionsRoot, folderName);
            string file = Path.Combine(dir, "session.json");
            // Duplicates are judged by folder, not by the entered name.
            if (File.Exists(file))
            {
                MessageBox.Show("A session with this name already exists.", "New Session", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Directory.CreateDirectory(dir);
            // Falls back to "16:9" when no format is selected.
            var si = new SessionInfo { Name = name, Path = file, Format = cmbFormat.SelectedItem as string ?? "16:9", LastAccessed = DateTime.Now };
            si.Save();
            txtNewName.Text = "";
            LoadSessions();
            // The reload creates new instances, so the new session is found again by Path rather
            // than by reference.
            foreach (SessionInfo item in lstSessions.Items)
            {
                if (item.Path == file) { lstSessions.SelectedItem = item; break; }
            }
        }

        private void BrowseSession()
        {
            using (var dlg = new OpenFileDialog { Filter = "Session (session.json)|session.json|JSON files (*.json)|*.json", InitialDirectory = SessionsRoot })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                var si = SessionInfo.LoadFromFile(dlg.FileName);
                if (si == null)
                {
                    MessageBox.Show("This file is not a playout session.", "Open Session", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The chosen file becomes the session's location, even outside SessionsRoot.
                si.Path = dlg.FileName;
                Open(si);
            }
        }

        internal void OpenSelected()
        {
            // Does nothing when the list is empty or nothing is selected.
            if (lstSessions.SelectedItem is SessionInfo si) Open(si);
        }

        private void Open(SessionInfo si)
        {
            // Stamped and saved before closing, so the next LoadSessions lists this session first.
            si.LastAccessed = DateTime.Now;
            si.Save();
            SelectedSession = si;
            // Set only on open; on cancel both results stay null.
            LaunchWorkingArea = _workingArea;
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
