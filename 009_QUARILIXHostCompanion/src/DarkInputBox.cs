/*
 * Shows a modal, borderless, dark-themed prompt with a label, a text box and OK/Cancel buttons,
 * and hands back what the user typed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QUARILIX.HostCompanion;

public static class DarkInputBox
{
    /// <summary>
    /// The text box starts with defaultValue; the result is its text on OK, and null when the
    /// dialog ends any other way.
    /// </summary>
    public static string Show(string title, string promptText, string defaultValue = "")
    {
        Form form = new Form();
        Label label = new Label();
        TextBox textBox = new TextBox();
        Button okBtn = new Button();
        Button cancelBtn = new Button();

        form.Text = title;
        label.Text = promptText;
        textBox.Text = defaultValue;
        okBtn.Text = "OK";
        cancelBtn.Text = "Cancel";

        // Giving each button a DialogResult makes a click close the modal form with that result,
        // so no click handlers are needed.
        okBtn.DialogResult = DialogResult.OK;
        cancelBtn.DialogResult = DialogResult.Cancel;

        // Layout (Client Size 396x115)
        label.SetBounds(12, 16, 372, 18);
        textBox.SetBounds(12, 38, 372, 24);
        okBtn.SetBounds(228, 76, 75, 26);
        cancelBtn.SetBounds(309, 76, 75, 26);

        // Anchors for responsiveness
        label.AutoSize = true;
        // The default anchor is Top|Left, so adding Right stretches the text box's width with the
        // form.
        textBox.Anchor |= AnchorStyles.Right;
        okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

        form.ClientSize = new Size(396, 115);
        form.Controls.AddRange(new Control[] { label, textBox, okBtn, cancelBtn });
        // With no border the form has no title bar, so the title is not drawn on the form itself.
        form.FormBorderStyle = FormBorderStyle.None; // Borderless
        form.StartPosition = FormStartPosition.CenterParent;
        form.MinimizeBox = false;
        form.MaximizeBox = false;
        // Enter presses OK and Escape presses Cancel.
        form.AcceptButton = okBtn;
        form.CancelButton = cancelBtn;

        // Dark Mode Theming
        form.BackColor = Color.FromArgb(25, 25, 25);
        label.ForeColor = Color.White;
        label.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);

        textBox.BackColor = Color.FromArgb(45, 45, 45);
        textBox.ForeColor = Color.White;
        textBox.BorderStyle = BorderStyle.FixedSingle;
        textBox.Font = new Font("Segoe UI", 9.5f);

        okBtn.BackColor = Color.FromArgb(99, 140, 252);
        okBtn.FlatStyle = FlatStyle.Flat;
        okBtn.FlatAppearance.BorderSize = 0;
        okBtn.ForeColor = Color.Black;
        okBtn.Font = new Font("Segoe UI", 8.5f, FontStyle.Bold);

        cancelBtn.BackColor = Color.FromArgb(45, 45, 45);
        cancelBtn.FlatStyle = FlatStyle.Flat;
        cancelBtn.FlatAppearance.BorderSize = 0;
        cancelBtn.ForeColor = Color.White;
        cancelBtn.Font = new Font("Segoe UI", 8.5f);

        form.Paint += (sender, e) =>
        {
            // DrawRectangle covers width+1 pixels, so Width-1 keeps the line inside: on a
            // 396-pixel-wide form it spans x 0 to 395.
            using var pen = new Pen(Color.FromArgb(99, 140, 252), 1f); // Soft Indigo border
            e.Graphics.DrawRectangle(pen, 0, 0, form.Width - 1, form.Height - 1);
        };

        // ShowDialog blocks until a button, Enter or Escape closes the form.
        return form.ShowDialog() == DialogResult.OK ? textBox.Text : null;
    }
}
