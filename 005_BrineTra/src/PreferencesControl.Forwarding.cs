/*
 * Routes mouse, click and list-view drawing events raised on this preferences form's controls to
 * the handlers of the same name on mainForm, and loads logo previews from image folders. Each
 * forwarder first checks that mainForm is set and ignores the event otherwise, so the form can run
 * without a main form attached. Two forwarders also refresh this form's own previews once the main
 * handler has returned. The logo preview methods fill a picture box with a randomly chosen PNG
 * from a folder and clear it whenever no image can be loaded.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace BrineTra
{
    public partial class PreferencesControl : Form
    {
        /// <summary>
        /// Each one-line handler passes its sender and event args through unchanged, so the main
        /// handler sees this form's control as the sender.
        /// </summary>
        private void PanelTIc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelTIc_MouseDoubleClick(sender, e); }
        private void PanelTCc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelTCc_MouseDoubleClick(sender, e); }
        private void PanelSPHc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelSPHc_MouseDoubleClick(sender, e); }
        private void PanelSPc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelSPc_MouseDoubleClick(sender, e); }
        private void PanelPRHc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelPRHc_MouseDoubleClick(sender, e); }
        private void PanelPHc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelPHc_MouseDoubleClick(sender, e); }
        private void PanelPc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelPc_MouseDoubleClick(sender, e); }
        private void PanelLHc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelLHc_MouseDoubleClick(sender, e); }
        private void PanelLc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelLc_MouseDoubleClick(sender, e); }
        private void PanelL3c_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelL3c_MouseDoubleClick(sender, e); }
        private void PanelSingleL3c_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (mainForm != null)
            {
                mainForm.PanelSingleL3c_MouseDoubleClick(sender, e);
                // Runs after the main handler so that the background preview shows whatever that
                // handler just changed; calling it first would show the old state.
                RefreshBackgroundPreview();
            }
        }
        private void PanelINc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelINc_MouseDoubleClick(sender, e); }
        private void PanelINAltc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelINAltc_MouseDoubleClick(sender, e); }
        private void PanelI2c_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelI2c_MouseDoubleClick(sender, e); }
        private void PanelI1c_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelI1c_MouseDoubleClick(sender, e); }
        private void PanelDSCc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelDSCc_MouseDoubleClick(sender, e); }
        private void PanelCRLc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelCRLc_MouseDoubleClick(sender, e); }
        private void PanelCLKc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelCLKc_MouseDoubleClick(sender, e); }
        private void PanelBotMessc_MouseDoubleClick(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.PanelBotMessc_MouseDoubleClick(sender, e); }
        private void panelBackgrounds_MouseMove(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.panelBackgrounds_MouseMove(sender, e); }
        private void panelBackgrounds_MouseDown(object sender, MouseEventArgs e) { if (mainForm != null) mainForm.panelBackgrounds_MouseDown(sender, e); }
        private void pictureBoxTopStack_DoubleClick(object sender, EventArgs e) { if (mainForm != null) mainForm.pictureBoxTopStack_DoubleClick(sender, e); }

        private void pictureBoxDescB_Click(object sender, EventArgs e)
        {
            // Call existing handler in MDIParent1
            if (mainForm != null)
            {
                mainForm.pictureBoxDescB_Click(sender, e);

                // Also sync/refresh the preview for all description backgrounds in this form.
                SyncDescBackgroundsFromMain();
            }
        }

        /// <summary>
        /// Owner-draw callback shared by list views; when mainForm is null this handler draws
        /// nothing for the item.
        /// </summary>
        private void CommonDrawListViewItem(object sender, DrawListViewItemEventArgs e)
        {
            if (mainForm != null) mainForm.CommonDrawListViewItem(sender, e);
        }

        /// <summary>
        /// Shows one PNG from folderPath in pb, or clears pb when the path is null, empty or
        /// missing, when it holds no PNGs, or when loading fails.
        /// </summary>
        private void UpdateLogoPreview(string folderPath, PictureBox pb)
        {
            if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            {
                pb.Image = null;
                return;
            }

            try
            {
                // Select PNG files, sorted by name
                var pngFiles = Directory.GetFiles(folderPath, "*.png")
                                        .OrderBy(f => f)
                                        .ToArray();

                // The image is picked by index into the sorted array, so a folder with a single
                // PNG always shows that file.
                if (pngFiles.Length > 0)
                {
                    // Pick one at random
                    var randomFile = pngFiles[new Random().Next(pngFiles.Length)];

                    // Dispose loaded image to avoid locking the file
                    using (var img = Image.FromFile(randomFile))
                    {
                        // The clone stays valid after the using block disposes the file-backed
                        // original, so the picture box no longer depends on the file.
                        pb.Image = (Image)img.Clone();
                    }

                    // Stretch mode is set only when an image was loaded; the cleared branches
                    // leave SizeMode as it was.
                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    pb.Image = null; // folder exists but no PNGs
                }
            }
            catch
            {
                // Any exception ends in an empty preview, including a file removed between listing
                // and loading or a file that is not a valid image.
                pb.Image = null; // file locked or deleted
            }
        }

        // Public wrappers for MDIParent1
        public void UpdateMainLogoPreview(string path)
        {
            // Public so the main form can push a new logo folder path into this form's main logo
            // preview.
            UpdateLogoPreview(path, pictureBoxMainLogo);
        }

        public void UpdateClockLogoPreview(string path)
        {
            // Same as the main logo wrapper, but fills the clock logo picture box.
            UpdateLogoPreview(path, pictureBoxClockLogo);
        }

        private void panelBackgrounds_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// components is released only on an explicit dispose; base.Dispose runs in both cases so
        /// the form's own resources are freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
