/*
 * Moves an existing control into a resizable, always-on-top tool window that is not shown in the
 * taskbar. When that window closes, the control goes back to the parent it had when the window was
 * built. The constructor saves the parent and location first, because adding the control to this
 * form's Controls detaches it from that parent. The closing handler uses those saved values to
 * return the control, undocked and hidden.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BrineTra
{
    public class FloatingToolWindow : Form
    {
        private Control hostedControl;
        private Control originalParent;
        private Point originalLocation;
        private string originalTitle;

        // Constructor to create a floating window for a control
        public FloatingToolWindow(Control control, string title)
        {
            hostedControl = control;
            originalParent = control.Parent;
            originalLocation = control.Location;
            originalTitle = title;

            InitializeWindow();
            QUARILIXTheme.ApplyTheme(this);
        }

        private void InitializeWindow()
        {
            // Set window properties
            Text = originalTitle;
            // The window is the control's size plus 20 wide and 45 high. For example, a 300x200
            // control gives a 320x245 window.
            Size = new Size(hostedControl.Width + 20, hostedControl.Height + 45);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = QUARILIXTheme.BackgroundCharcoal;
            ShowInTaskbar = false;
            TopMost = true;

            // Position hosted control
            hostedControl.Dock = DockStyle.Fill;
            hostedControl.Visible = true;

            // Add control to this form
            Controls.Add(hostedControl);

            // Handle form closing to restore control to original parent
            this.FormClosing += FloatingToolWindow_FormClosing;
        }

        private void FloatingToolWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Return control to original parent
            Controls.Remove(hostedControl);
            hostedControl.Dock = DockStyle.None;
            // The control is returned hidden, at its saved location, with Dock left at None rather
            // than any earlier value.
            hostedControl.Visible = false;
            hostedControl.Location = originalLocation;

            // With no original parent, the control is simply removed from this form and left
            // without a parent.
            if (originalParent != null)
            {
                originalParent.Controls.Add(hostedControl);
            }
        }
    }
}
