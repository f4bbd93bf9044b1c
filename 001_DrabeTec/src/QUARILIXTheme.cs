/*
 * Applies a dark colour scheme to a WinForms control tree. ApplyTheme colours the root, then
 * StyleControl walks every descendant depth-first and picks fonts and colours by control type.
 * CheckBoxes and RadioButtons get one shared static CheckedChanged handler that recolours them
 * whenever their state flips, so the scheme keeps up with later clicks without further calls.
 * AddTopAccentLine adds or reuses a single named accent strip, and it should run after ApplyTheme,
 * because a themed pass repaints that strip like any other Panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrabeTec
{
    /// <summary>
    /// Holds shared, read-only Color and Font instances. Each Font is created once and handed to
    /// every themed control, so disposing one would affect every control using it.
    /// </summary>
    public static class QUARILIXTheme
    {
        // 1. Brand Colors from Style Guide
        public static readonly Color BrandBlue = Color.FromArgb(48, 159, 242);      // #309FF2
        public static readonly Color BackgroundCharcoal = Color.FromArgb(20, 20, 20);  // #141414
        public static readonly Color PanelCharcoal = Color.FromArgb(35, 35, 35);       // #232323
        public static readonly Color ControlCharcoal = Color.FromArgb(45, 45, 45);     // #2D2D2D
        public static readonly Color LiveRed = Color.FromArgb(192, 0, 0);              // #C00000

        // Text and structure colors for the dark UI
        public static readonly Color TextPrimary = Color.FromArgb(240, 240, 240);
        public static readonly Color TextSecondary = Color.FromArgb(180, 180, 180);
        public static readonly Color DividerGray = Color.FromArgb(60, 60, 60);
        public static readonly Color ButtonBase = Color.FromArgb(48, 48, 48);
        public static readonly Color ButtonHover = Color.FromArgb(58, 58, 58);
        public static readonly Color ButtonPressed = Color.FromArgb(40, 40, 40);
        public static readonly Color ButtonBorder = Color.FromArgb(92, 92, 92);

        // 2. Typography ('Century Gothic' for headers)
        public static readonly Font HeaderFont = new Font("Century Gothic", 10, FontStyle.Bold);
        public static readonly Font ButtonFont = new Font("Segoe UI", 8, FontStyle.Bold);
        public static readonly Font LabelFont = new Font("Segoe UI", 9, FontStyle.Regular);
        public static readonly Font SmallLabelFont = new Font("Segoe UI", 8.25f, FontStyle.Regular);

        /// <summary>
        /// Only the root's colours are set here; its own Font is left alone, and each child subtree
        /// is styled by StyleControl. A null root is ignored.
        /// </summary>
        public static void ApplyTheme(Control parent)
        {
            if (parent == null) return;

            parent.BackColor = BackgroundCharcoal;
            parent.ForeColor = TextPrimary;

            foreach (Control control in parent.Controls)
            {
                StyleControl(control);
            }
        }

        /// <summary>
        /// Looks the strip up by the name topAccentLine, so repeated calls restyle and return the
        /// same Panel instead of stacking new ones. It returns null for a null parent. Calling it
        /// again after a later ApplyTheme restores the BrandBlue colour that the theme pass
        /// replaced with charcoal.
        /// </summary>
        public static Panel AddTopAccentLine(Control parent, int height = 2)
        {
            if (parent == null) return null;

            if (parent.Controls["topAccentLine"] is Panel existingLine)
            {
                existingLine.BackColor = BrandBlue;
                existingLine.Height = height;
                existingLine.BringToFront();
                return existingLine;
            }

            var accentLine = new Panel
            {
                Name = "topAccentLine",
                Dock = DockStyle.Top,
                Height = height,
                BackColor = BrandBlue
            };

            parent.Controls.Add(accentLine);
            // BringToFront moves the strip to the front of the parent's z-order, so it is drawn
            // above any sibling that overlaps it.
            accentLine.BringToFront();
            return accentLine;
        }

        private static void StyleControl(Control control)
        {
            // Every control gets LabelFont first, and the cases below override it for groups,
            // buttons and labels. A label with a bold font of its own keeps it until StyleLabel
            // has read its Bold flag; one that only inherits its group's bold font does not.
            if (!(control is Label && control.Font.Bold && !ReferenceEquals(control.Font, control.Parent?.Font))) control.Font = LabelFont;

            switch (control)
            {
                case Panel panel:
                    // A panel placed directly on a Form blends into the window background, while a
                    // nested panel gets the lighter PanelCharcoal. For example, a Panel inside a
                    // Panel on a Form ends up 35,35,35.
                    panel.BackColor = panel.Parent is Form ? BackgroundCharcoal : PanelCharcoal;
                    break;
                case GroupBox group:
                    group.BackColor = BackgroundCharcoal;
                    group.ForeColor = BrandBlue;
                    // HeaderFont is set here, before the loop below visits the children, so it
                    // becomes the font that unstyled child labels inherit and that the reference
                    // check at the top of this method compares against.
                    group.Font = HeaderFont;
                    group.Padding = new Padding(10, 20, 10, 10);
                    break;
                case Button button:
                    StyleButton(button);
                    break;
                case Label label:
                    StyleLabel(label);
                    break;
                case TextBox textBox:
                    textBox.BackColor = Color.FromArgb(30, 30, 30);
                    textBox.ForeColor = TextPrimary;
                    textBox.BorderStyle = BorderStyle.FixedSingle;
                    break;
                case ComboBox comboBox:
                    comboBox.BackColor = Color.FromArgb(30, 30, 30);
                    comboBox.ForeColor = TextPrimary;
                    comboBox.FlatStyle = FlatStyle.Flat;
                    break;
                case CheckBox checkBox:
                    StyleToggle(checkBox);
                    // Removing before adding keeps exactly one subscription when the theme is
                    // applied again to the same controls; removing a handler that was never added
                    // does nothing.
                    checkBox.CheckedChanged -= Toggle_CheckedChanged;
                    checkBox.CheckedChanged += Toggle_CheckedChanged;
                    break;
                case RadioButton radioButton:
                    StyleToggle(radioButton);
                    radioButton.CheckedChanged -= Toggle_CheckedChanged;
                    radioButton.CheckedChanged += Toggle_CheckedChanged;
                    break;
                case ListView listView:
                    listView.BackColor = Color.FromArgb(30, 30, 30);
                    listView.ForeColor = TextPrimary;
                    listView.BorderStyle = BorderStyle.FixedSingle;
                    break;
                case StatusStrip statusStrip:
                    statusStrip.BackColor = PanelCharcoal;
                    statusStrip.ForeColor = TextPrimary;
                    break;
            }

            // Children are styled after their parent, so the parent's font and colours are already
            // final when a child is checked.
            foreach (Control child in control.Controls)
            {
                StyleControl(child);
            }
        }

        private static void StyleButton(Button button)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.BorderColor = ButtonBorder;
            button.FlatAppearance.MouseOverBackColor = ButtonHover;
            button.FlatAppearance.MouseDownBackColor = ButtonPressed;
            button.BackColor = ButtonBase;
            button.ForeColor = TextPrimary;
            button.Font = ButtonFont;
            button.UseVisualStyleBackColor = false;
        }

        /// <summary>
        /// A label counts as a header when its font is still bold at this point. Given the font
        /// rule in StyleControl, that is only a label whose own bold font was kept.
        /// </summary>
        private static void StyleLabel(Label label)
        {
            bool isHeader = label.Font != null && label.Font.Bold;

            label.BackColor = Color.Transparent;
            label.ForeColor = isHeader ? BrandBlue : TextSecondary;
            label.Font = isHeader ? HeaderFont : LabelFont;
        }

        /// <summary>
        /// Applies the state colour straight away, so a toggle that starts checked is highlighted
        /// before any CheckedChanged event fires.
        /// </summary>
        private static void StyleToggle(System.Windows.Forms.ButtonBase toggle)
        {
            toggle.FlatStyle = FlatStyle.Flat;
            toggle.ForeColor = TextPrimary;
            toggle.UseVisualStyleBackColor = false;
            ApplyToggleState(toggle);
        }

        /// <summary>
        /// One static handler serves every toggle; sender tells which control changed.
        /// </summary>
        private static void Toggle_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.ButtonBase toggle)
            {
                ApplyToggleState(toggle);
            }
        }

        /// <summary>
        /// Checked toggles get a BrandBlue background and unchecked ones the window background.
        /// ForeColor is reset in both cases so the text stays light on either.
        /// </summary>
        private static void ApplyToggleState(System.Windows.Forms.ButtonBase toggle)
        {
            bool isChecked = false;

            if (toggle is CheckBox checkBox)
            {
                isChecked = checkBox.Checked;
            }

            if (toggle is RadioButton radioButton)
            {
                isChecked = radioButton.Checked;
            }

            toggle.BackColor = isChecked ? BrandBlue : BackgroundCharcoal;
            toggle.ForeColor = TextPrimary;
        }
    }
}
