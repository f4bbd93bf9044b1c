/*
 * Positions and shows forms, and returns paths picked in file dialogs. CenterFormOnOwnerScreen
 * computes a centered location inside the working area of the owner's screen, or of the primary
 * screen when there is no owner, and clamps it there. Both show methods first detach the form from
 * any parent control and make it top-level, then use that centering, and show the form either
 * non-modally (owned) or modally. The pickers return null when the user cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    public class DialogHelper
    {
        public static void CenterFormOnOwnerScreen(Form owner, Form dialog)
        {
            if (dialog == null)
            {
                return;
            }

            Screen screen = owner != null ? Screen.FromControl(owner) : Screen.PrimaryScreen;
            Rectangle workArea = screen.WorkingArea;

            // A zero size is replaced by the preferred size, so the centering math below has real
            // dimensions.
            if (dialog.Width <= 0 || dialog.Height <= 0)
            {
                dialog.Size = dialog.GetPreferredSize(Size.Empty);
            }

            // Centers with integer division. For a 1920 by 1040 working area and a 786 by 462
            // dialog, x = (1920 - 786) / 2 = 567 and y = (1040 - 462) / 2 = 289.
            int x = workArea.Left + ((workArea.Width - dialog.Width) / 2);
            int y = workArea.Top + ((workArea.Height - dialog.Height) / 2);

            // Clamps the position so that the top-left corner stays inside the area. For a
            // 2000-wide dialog in a 1920 area, x = -40, Min(-40, -80) = -80 and Max(0, -80) = 0,
            // which pins the left edge.
            int clampedX = Math.Max(workArea.Left, Math.Min(x, workArea.Right - dialog.Width));
            int clampedY = Math.Max(workArea.Top, Math.Min(y, workArea.Bottom - dialog.Height));

            // Manual start position makes Show keep this Location instead of applying the form's
            // own start-position rule.
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = new Point(clampedX, clampedY);
        }

        /// <summary>
        /// Show a form as an owned tool window while keeping owner interaction usable.
        /// This avoids modal lockups when the owner still needs to accept keyboard input.
        /// </summary>
        public static void ShowOwnedToolWindow(Form owner, Form dialog, bool recenter = true)
        {
            if (dialog == null)
            {
                return;
            }

            // A form hosted as a child control is removed from its container before it is turned
            // back into a top-level window.
            if (dialog.Parent != null)
            {
                dialog.Parent.Controls.Remove(dialog);
            }

            if (!dialog.TopLevel)
            {
                dialog.TopLevel = true;
            }

            dialog.Dock = DockStyle.None;
            dialog.StartPosition = FormStartPosition.Manual;

            // With recenter false, an already visible window keeps its current position; a hidden
            // one is always centered.
            if (recenter || !dialog.Visible)
            {
                CenterFormOnOwnerScreen(owner, dialog);
            }

            // An already visible window is only brought forward and activated, so Show is not
            // called a second time.
            if (dialog.Visible)
            {
                dialog.BringToFront();
                dialog.Activate();
                return;
            }

            if (owner != null)
            {
                dialog.Show(owner);
            }
            else
            {
                dialog.Show();
            }

            dialog.BringToFront();
            dialog.Activate();
        }

        /// <summary>
        /// Center and show a form on screen with all controls visible
        /// </summary>
        public static DialogResult ShowCenteredDialog(Form owner, Form dialog)
        {
            if (dialog == null)
            {
                return DialogResult.None;
            }

            if (dialog.Parent != null)
            {
                dialog.Parent.Controls.Remove(dialog);
            }

            if (!dialog.TopLevel)
            {
                dialog.TopLevel = true;
            }

            dialog.Dock = DockStyle.None;

            CenterFormOnOwnerScreen(owner, dialog);

            if (owner == null)
            {
                // Returns None without showing anything when dialog is null; otherwise returns
                // whatever the modal dialog returns.
                return dialog.ShowDialog();
            }

            return dialog.ShowDialog(owner);
        }

        /// <summary>
        /// Returns the chosen file, or null if the user cancels.
        /// </summary>
        public static string ShowOpenFileDialog(Form owner)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            Screen screen = Screen.FromControl(owner);
            // Starts the dialog in the user's Personal folder; the chosen file name is returned
            // only when the result is OK.
            openFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return openFileDlg.ShowDialog(owner) == DialogResult.OK ? openFileDlg.FileName : null;
        }

        /// <summary>
        /// Browse for a folder using an OpenFileDialog.
        /// Returns selected folder or null if user cancels.
        /// </summary>
        public static string BrowseForFolderModern(Form owner, string seedPath, string lastPath)
        {
            // Determine initial directory from seed or last saved
            string initialDir = null;
            // A seed path takes priority over the last path, and each is used only when it is an
            // existing directory; if neither qualifies, the Personal folder is used.
            if (!string.IsNullOrWhiteSpace(seedPath) && System.IO.Directory.Exists(seedPath))
            {
                initialDir = seedPath;
            }
            else if (!string.IsNullOrWhiteSpace(lastPath) && System.IO.Directory.Exists(lastPath))
            {
                initialDir = lastPath;
            }
            else
            {
                initialDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            // Use OpenFileDialog with folder selection
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select Folder";
                openFileDialog.Filter = "Folders|*.folder"; // Dummy filter for folder selection
                openFileDialog.CheckFileExists = false;
                openFileDialog.CheckPathExists = true;
                openFileDialog.ValidateNames = false;
                // The placeholder name, together with CheckFileExists and ValidateNames set to
                // false, lets the user click Open while inside a folder without picking a real
                // file.
                openFileDialog.FileName = "Select this folder";
                openFileDialog.InitialDirectory = initialDir;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    // Removes the placeholder again: a result such as …\Clips\Select this folder
                    // gives …\Clips, which is returned only if that directory exists.
                    string selectedPath = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                    if (!string.IsNullOrWhiteSpace(selectedPath) && System.IO.Directory.Exists(selectedPath))
                    {
                        return selectedPath;
                    }
                }
            }

            return null;
        }
    }
}
