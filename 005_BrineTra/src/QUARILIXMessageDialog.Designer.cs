using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrineTra
{
    public sealed class QUARILIXMessageDialog : Form
    {
        private readonly FlowLayoutPanel buttonPanel;
        private readonly Label titleLabel;
        private readonly Label messageLabel;
        private readonly Label iconLabel;

        private QUARILIXMessageDialog(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(28, 28, 30);
            ForeColor = QUARILIXTheme.TextPrimary;
            ClientSize = new Size(430, 190);

            Panel accent = new Panel
            {
                Dock = DockStyle.Top,
                Height = 4,
                BackColor = QUARILIXTheme.BrandBlue
            };
            Controls.Add(accent);

            Panel root = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(28, 28, 30),
                Padding = new Padding(18, 14, 18, 18)
            };
            Controls.Add(root);

            Button closeButton = new Button
            {
                Text = "X",
                FlatStyle = FlatStyle.Flat,
                Size = new Size(28, 24),
                Location = new Point(ClientSize.Width - 46, 10),
                BackColor = Color.Transparent,
                ForeColor = QUARILIXTheme.TextPrimary,
                TabStop = false
            };
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(52, 52, 56);
            closeButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 40, 44);
            closeButton.Click += (sender, e) => CloseWithResult(DialogResult.Cancel);
            root.Controls.Add(closeButton);

            titleLabel = new Label
            {
                Text = string.IsNullOrWhiteSpace(caption) ? "QUARILIX Graphics" : caption,
                Font = new Font("Segoe UI", 12f, FontStyle.Bold),
                ForeColor = Color.White,
                AutoSize = false,
                Location = new Point(0, 0),
                Size = new Size(360, 30),
                TextAlign = ContentAlignment.MiddleLeft
            };
            root.Controls.Add(titleLabel);

            iconLabel = new Label
            {
                Font = new Font("Segoe UI Symbol", 24f, FontStyle.Bold),
                ForeColor = ResolveIconColor(icon),
                Text = ResolveIconText(icon),
                AutoSize = false,
                Location = new Point(0, 50),
                Size = new Size(52, 52),
                TextAlign = ContentAlignment.MiddleCenter
            };
            root.Controls.Add(iconLabel);

            messageLabel = new Label
            {
                Text = text ?? string.Empty,
                Font = QUARILIXTheme.LabelFont,
                ForeColor = QUARILIXTheme.TextPrimary,
                AutoSize = false,
                Location = new Point(62, 48),
                Size = new Size(332, 70),
                TextAlign = ContentAlignment.MiddleLeft
            };
            root.Controls.Add(messageLabel);

            buttonPanel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false,
                AutoSize = false,
                Size = new Size(394, 38),
                Location = new Point(0, 120),
                BackColor = Color.Transparent
            };
            root.Controls.Add(buttonPanel);

            AddButtons(buttons);
        }

        public static DialogResult Show(string text, string caption = "", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, IWin32Window owner = null)
        {
            using (QUARILIXMessageDialog dialog = new QUARILIXMessageDialog(text, caption, buttons, icon))
            {
                IWin32Window resolvedOwner = owner ?? Form.ActiveForm ?? Application.OpenForms.OfType<MDIParent1>().FirstOrDefault();
                return resolvedOwner != null ? dialog.ShowDialog(resolvedOwner) : dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Gives another popup (a borderless form or a floating panel) this dialog's frame: the dark
        /// surface, the bold white title and the flat X close button.
        /// </summary>
        public static void ApplyPopupFrame(Control frame, Label title, Button closeButton)
        {
            if (frame is Form form)
            {
                form.FormBorderStyle = FormBorderStyle.None;
            }
            frame.BackColor = Color.FromArgb(28, 28, 30);
            frame.ForeColor = QUARILIXTheme.TextPrimary;

            title.Font = new Font("Segoe UI", 12f, FontStyle.Bold);
            title.ForeColor = Color.White;

            closeButton.Text = "X";
            closeButton.FlatStyle = FlatStyle.Flat;
            closeButton.BackColor = Color.Transparent;
            closeButton.ForeColor = QUARILIXTheme.TextPrimary;
            closeButton.TabStop = false;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(52, 52, 56);
            closeButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(40, 40, 44);
        }

        private void AddButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    AddButton("OK", DialogResult.OK, true);
                    break;
                case MessageBoxButtons.OKCancel:
                    AddButton("Cancel", DialogResult.Cancel);
                    AddButton("OK", DialogResult.OK, true);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButton("No", DialogResult.No);
                    AddButton("Yes", DialogResult.Yes, true);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton("Cancel", DialogResult.Cancel);
                    AddButton("No", DialogResult.No);
                    AddButton("Yes", DialogResult.Yes, true);
                    break;
                default:
                    AddButton("OK", DialogResult.OK, true);
                    break;
            }
        }

        private void AddButton(string text, DialogResult result, bool primary = false)
        {
            Button button = new Button
            {
                Text = text,
                AutoSize = false,
                Size = new Size(96, 32),
                Margin = new Padding(8, 0, 0, 0),
                DialogResult = result,
                FlatStyle = FlatStyle.Flat,
                BackColor = primary ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBase,
                ForeColor = primary ? Color.Black : QUARILIXTheme.TextPrimary,
                Font = QUARILIXTheme.ButtonFont
            };
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.BorderColor = primary ? QUARILIXTheme.BrandBlue : QUARILIXTheme.ButtonBorder;
            button.FlatAppearance.MouseOverBackColor = primary ? Color.FromArgb(84, 178, 248) : QUARILIXTheme.ButtonHover;
            button.FlatAppearance.MouseDownBackColor = primary ? Color.FromArgb(37, 122, 186) : QUARILIXTheme.ButtonPressed;
            button.Click += (sender, e) => CloseWithResult(result);
            buttonPanel.Controls.Add(button);

            if (primary)
            {
                AcceptButton = button;
            }

            if (result == DialogResult.Cancel)
            {
                CancelButton = button;
            }
        }

        private void CloseWithResult(DialogResult result)
        {
            DialogResult = result;
            Close();
        }

        private static string ResolveIconText(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Hand || icon == MessageBoxIcon.Stop)
            {
                return "!";
            }
            if (icon == MessageBoxIcon.Warning || icon == MessageBoxIcon.Exclamation)
            {
                return "!";
            }
            if (icon == MessageBoxIcon.Question)
            {
                return "?";
            }
            return "i";
        }

        private static Color ResolveIconColor(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Hand || icon == MessageBoxIcon.Stop)
            {
                return QUARILIXTheme.LiveRed;
            }
            if (icon == MessageBoxIcon.Warning || icon == MessageBoxIcon.Exclamation)
            {
                return Color.FromArgb(255, 179, 71);
            }
            return QUARILIXTheme.BrandBlue;
        }
    }
}
