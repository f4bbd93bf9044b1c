/*
 * Holds the shared dark palette and fonts and applies them to WinForms control trees. ApplyTheme
 * colours the root, then StyleControl walks every descendant depth first, setting a font and
 * choosing colours by control type and by name. A later pass colours check boxes and radio buttons
 * from their checked state and keeps them in step through a CheckedChanged handler. Tool strips
 * and menus are themed separately, item by item down their drop-downs, and drawn by a nested
 * renderer and colour table. ApplyTypography repeats only the font rules and leaves colours alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Newtonsoft.Json;


namespace BrineTra
{
    public static class QUARILIXTheme
    {
        // Primary Branding Colors
        public static readonly Color BrandBlue = Color.FromArgb(48, 159, 242);
        public static readonly Color BackgroundCharcoal = Color.FromArgb(20, 20, 20);
        public static readonly Color PanelCharcoal = Color.FromArgb(35, 35, 35);
        public static readonly Color ControlCharcoal = Color.FromArgb(45, 45, 45);
        
        // Status Indicator Colors
        public static readonly Color LiveRed = Color.FromArgb(192, 0, 0); // #C00000
        public static readonly Color DangerRed = Color.FromArgb(217, 19, 21); // #D91315
        public static readonly Color DangerRedHover = Color.FromArgb(235, 35, 38);
        public static readonly Color DangerRedPressed = Color.FromArgb(165, 10, 12);
        public static readonly Color PreviewGreen = Color.FromArgb(0, 160, 0);   // #00A000

        // Text and Divider Colors
        public static readonly Color TextPrimary = Color.FromArgb(240, 240, 240);
        public static readonly Color TextSecondary = Color.FromArgb(180, 180, 180);
        public static readonly Color DividerGray = Color.FromArgb(60, 60, 60);
        
        // Clean broadcast-style action buttons
        public static readonly Color ButtonBase = Color.FromArgb(48, 48, 48);
        public static readonly Color ButtonHover = Color.FromArgb(58, 58, 58);
        public static readonly Color ButtonPressed = Color.FromArgb(40, 40, 40);
        public static readonly Color ButtonBorder = Color.FromArgb(92, 92, 92);

        public static readonly Font ButtonFontCompact = new Font("Segoe UI", 7.25f, FontStyle.Bold);
        public static readonly Font ButtonFontRegular = new Font("Segoe UI", 8.0f, FontStyle.Bold);

        // Typography
        public static readonly Font HeaderFont = new Font("Century Gothic", 10f, FontStyle.Bold);
        public static readonly Font ButtonFont = new Font("Century Gothic", 9.5f, FontStyle.Bold);
        public static readonly Font LabelFont = new Font("Segoe UI", 9.5f, FontStyle.Regular);
        public static readonly Font SmallLabelFont = new Font("Segoe UI", 8.5f, FontStyle.Regular);

        // Application entry point for theme styling
        public static void ApplyTheme(Control parent)
        {
            // Only the root's colours are set here and its own font is left unchanged; the loop
            // below styles each child together with its descendants.
            parent.BackColor = BackgroundCharcoal;
            parent.ForeColor = TextPrimary;

            foreach (Control ctrl in parent.Controls)
            {
                StyleControl(ctrl);
            }

            // Runs after the StyleControl walk, so toggle backgrounds are set last.
            StyleButtonsRecursive(parent);
            StyleTogglesRecursive(parent); // Fix ON/OFF toggle states
        }

        public static void ApplyCleanBroadcastButtons(Control parent)
        {
            // Only the button and toggle passes run, so fonts and the colours of other controls
            // stay as they are. A null parent does nothing.
            if (parent == null) return;
            StyleButtonsRecursive(parent);
            StyleTogglesRecursive(parent);
        }

        public static void ApplyDangerButton(Button button)
        {
            if (button == null) return;
            // Flat style is needed for the FlatAppearance colours to be used. Hover is brighter
            // and pressed is darker than the DangerRed fill, and UseVisualStyleBackColor false
            // lets BackColor show.
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 1;
            button.FlatAppearance.BorderColor = DangerRed;
            button.FlatAppearance.MouseOverBackColor = DangerRedHover;
            button.FlatAppearance.MouseDownBackColor = DangerRedPressed;
            button.BackColor = DangerRed;
            button.ForeColor = Color.White;
            button.UseVisualStyleBackColor = false;
        }

        public static void ApplyToolStripTheme(params ToolStrip[] toolStrips)
        {
            // Takes any number of strips; a null array or null entries are skipped.
            if (toolStrips == null) return;
            foreach (ToolStrip toolStrip in toolStrips)
            {
                if (toolStrip != null)
                {
                    StyleToolStrip(toolStrip);
                }
            }
        }

        private static void StyleToolStrip(ToolStrip toolStrip)
        {
            toolStrip.BackColor = BackgroundCharcoal;
            toolStrip.ForeColor = TextPrimary;
            toolStrip.Font = LabelFont;
            toolStrip.RenderMode = ToolStripRenderMode.Professional;
            // Each strip gets its own renderer instance, and every instance draws from the nested
            // colour table.
            toolStrip.Renderer = new QUARILIXToolStripRenderer();

            // Context menus hide both margins, so no image or check gutter is reserved beside the
            // items.
            if (toolStrip is ContextMenuStrip ctx)
            {
                ctx.ShowImageMargin = false;
                ctx.ShowCheckMargin = false;
            }

            foreach (ToolStripItem item in toolStrip.Items)
            {
                StyleToolStripItem(item);
            }
        }

        private static void StyleToolStripItem(ToolStripItem item)
        {
            if (item == null) return;

            // Every item first gets the base colours and font; separators and menu items then
            // override parts of them.
            item.BackColor = BackgroundCharcoal;
            item.ForeColor = TextPrimary;
            item.Font = LabelFont;

            if (item is ToolStripSeparator separator)
            {
                separator.BackColor = PanelCharcoal;
                separator.ForeColor = DividerGray;
                // Separators have no drop-down items, so styling stops here.
                return;
            }

            if (item is ToolStripMenuItem menuItem)
            {
                menuItem.BackColor = BackgroundCharcoal;
                menuItem.ForeColor = TextPrimary;
                // Each drop-down is a strip of its own, so it gets the lighter panel tone and its
                // own renderer here, item by item.
                menuItem.DropDown.BackColor = PanelCharcoal;
                menuItem.DropDown.ForeColor = TextPrimary;
                menuItem.DropDown.Font = LabelFont;
                menuItem.DropDown.RenderMode = ToolStripRenderMode.Professional;
                menuItem.DropDown.Renderer = new QUARILIXToolStripRenderer();
                if (menuItem.DropDown is ToolStripDropDownMenu dropDown)
                {
                    dropDown.ShowImageMargin = false;
                    dropDown.ShowCheckMargin = false;
                }

                // The recursion goes down through nested submenus to any depth.
                foreach (ToolStripItem child in menuItem.DropDownItems)
                {
                    StyleToolStripItem(child);
                }
            }
        }

        private static void StyleButtonsRecursive(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl.HasChildren)
                {
                    StyleButtonsRecursive(ctrl);
                }
            }
        }

        private static bool IsCompactButton(Button btn)
        {
            return btn.Height <= 24 || btn.Width <= 46 || btn.Name.StartsWith("Buttonf") || btn.Name.StartsWith("ButtonCF");
        }

        private static void StyleTogglesRecursive(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is CheckBox chk)
                {
                    chk.FlatStyle = FlatStyle.Flat;
                    chk.ForeColor = TextPrimary;
                    chk.UseVisualStyleBackColor = false;
                    // Removing the handler before adding it keeps exactly one subscription when
                    // the theme is applied to the same controls more than once.
                    chk.CheckedChanged -= Toggle_CheckedChanged;
                    chk.CheckedChanged += Toggle_CheckedChanged;
                    // Applies the current state now, because the handler only fires on later
                    // changes.
                    ApplyToggleState(chk);
                }
                else if (ctrl is RadioButton rb)
                {
                    rb.FlatStyle = FlatStyle.Flat;
                    rb.ForeColor = TextPrimary;
                    rb.UseVisualStyleBackColor = false;
                    rb.CheckedChanged -= Toggle_CheckedChanged;
                    rb.CheckedChanged += Toggle_CheckedChanged;
                    ApplyToggleState(rb);
                }

                // The walk continues into every container, including GroupBox and Panel, so nested
                // toggles are styled too.
                if (ctrl.HasChildren)
                {
                    StyleTogglesRecursive(ctrl);
                }
            }
        }

        /// <summary>
        /// A static handler shared by all toggles; it reapplies the colour for whichever control
        /// raised the event.
        /// </summary>
        private static void Toggle_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox chk) ApplyToggleState(chk);
            else if (sender is RadioButton rb) ApplyToggleState(rb);
        }

        private static void ApplyToggleState(CheckBox checkBox)
        {
            // QUARILIXCheckBox paints itself; don't clobber it.
            if (checkBox is QUARILIXCheckBox quarilix)
            {
                // Only the text colour is set and a repaint is requested; BackColor is left alone.
                quarilix.ForeColor = TextPrimary;
                quarilix.Invalidate();
                return;
            }

            // Adapt to its surface: on a GroupBox/Panel let the container show through.
            Color off = GetToggleUncheckedColor(checkBox);
            // Checked shows BrandBlue. Unchecked shows Transparent inside a GroupBox or Panel and
            // BackgroundCharcoal elsewhere.
            checkBox.BackColor = checkBox.Checked ? BrandBlue : off;
            checkBox.ForeColor = TextPrimary;
        }

        private static void ApplyToggleState(RadioButton radioButton)
        {
            // Same rule as for check boxes, but without the QUARILIXCheckBox exception.
            Color off = GetToggleUncheckedColor(radioButton);
            radioButton.BackColor = radioButton.Checked ? BrandBlue : off;
            radioButton.ForeColor = TextPrimary;
        }

        // Flat toggles must NOT have their background painted over a GroupBox/Panel.
        private static Color GetToggleUncheckedColor(Control ctrl)
        {
            // Only the direct parent is tested. TabPage derives from Panel, so toggles on tab
            // pages also get Transparent, while a toggle placed straight on a form gets
            // BackgroundCharcoal.
            if (ctrl.Parent is GroupBox || ctrl.Parent is Panel)
            {
                return Color.Transparent;
            }
            return BackgroundCharcoal;
        }

        private static void StyleControl(Control ctrl)
        {
            // Every control gets LabelFont first; the type branches below replace it for group
            // boxes, buttons and labels.
            ctrl.Font = LabelFont;

            if (ctrl is Panel panel)
            {
                // Standardize panel backgrounds unless excluded by name
                if (!panel.Name.EndsWith("c") && !panel.Name.Contains("Status"))
                {
                    // Panels whose names end in "c" or contain "Status" keep their own colour.
                    // Panels placed directly on a form get the darkest tone and all other panels
                    // get the panel tone, tab pages included because TabPage derives from Panel.
                    panel.BackColor = panel.Parent is Form ? BackgroundCharcoal : PanelCharcoal;
                }
            }
            else if (ctrl is GroupBox group)
            {
                group.ForeColor = BrandBlue;
                group.Font = HeaderFont;
                group.BackColor = BackgroundCharcoal;
                // A top padding of 20 pushes docked children below the caption area.
                group.Padding = new Padding(10, 20, 10, 10);
            }
            else if (ctrl is Button btn)
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.Font = ButtonFont;
                btn.Margin = new Padding(2);
                
                // Custom colors for specific buttons
                if (btn.Name.StartsWith("Buttonf") || btn.Name.StartsWith("ButtonCF"))
                {
                    btn.BackColor = ControlCharcoal;
                    // These are the same name prefixes that IsCompactButton tests: such buttons
                    // sit on a lighter base and turn BrandBlue on hover.
                    btn.FlatAppearance.MouseOverBackColor = BrandBlue;
                }
                else
                {
                    btn.BackColor = PanelCharcoal;
                    btn.FlatAppearance.MouseOverBackColor = Color.FromArgb(60, 60, 60);
                }
            }
            else if (ctrl is Label lbl)
            {
                // Compress standard labels down to small-secondary if they aren't special headers
                bool isSmall = lbl.Height < 15 || lbl.Name.StartsWith("Label4") || lbl.Name.StartsWith("Label5");
                
                // By this point the font is the Regular LabelFont set at the top of this method,
                // so the Bold test is false and headers are picked by name. A name starting
                // "labelHeader" or containing "Status" wins even when the label also counts as
                // small; for example, "Label5Status" becomes a header.
                if (lbl.Name.StartsWith("labelHeader") || (lbl.Font.Bold && !isSmall) || lbl.Name.Contains("Status"))
                {
                    lbl.ForeColor = QUARILIXTheme.BrandBlue;
                    lbl.Font = QUARILIXTheme.HeaderFont;
                }
                else if (isSmall)
                {
                    lbl.ForeColor = TextSecondary;
                    lbl.Font = QUARILIXTheme.SmallLabelFont;
                }
                else
                {
                    lbl.ForeColor = TextSecondary;
                    lbl.Font = QUARILIXTheme.LabelFont;
                }
            }
            // The name is checked on the child but the change is made on its parent panel. The
            // parent was styled before its children, so this colour replaces the one from the
            // panel branch, and a padding of 2 insets docked children so a 2-pixel LiveRed band
            // shows around them.
            if (ctrl.Name == "compositeGMW")
            {
                Panel parentPanel = ctrl.Parent as Panel;
                if (parentPanel != null)
                {
                    parentPanel.BackColor = QUARILIXTheme.LiveRed;
                    parentPanel.Padding = new Padding(2);
                }
            }
            // Same framing as above, in PreviewGreen.
            if (ctrl.Name == "compositePreviewPRV")
            {
                Panel parentPanel = ctrl.Parent as Panel;
                if (parentPanel != null)
                {
                    parentPanel.BackColor = QUARILIXTheme.PreviewGreen;
                    parentPanel.Padding = new Padding(2);
                }
            }
            // A separate if chain, so these checks run whichever branch above matched.
            if (ctrl is TextBox || ctrl is ComboBox || ctrl is ListBox || ctrl is RichTextBox)
            {
                ctrl.BackColor = Color.FromArgb(30, 30, 30);
                ctrl.ForeColor = TextPrimary;
                ctrl.Font = LabelFont;
                if (ctrl is ListBox lb) lb.BorderStyle = BorderStyle.None;
                if (ctrl is TextBox tb) tb.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (ctrl is QUARILIXTrackBar quarilixTrack)
            {
                // QUARILIXTrackBar paints itself; just make sure its text stays light.
                quarilixTrack.ForeColor = TextPrimary;
                quarilixTrack.Invalidate();
            }
            else if (ctrl is DataGridView dgv)
            {
                dgv.BackgroundColor = BackgroundCharcoal;
                dgv.DefaultCellStyle.BackColor = Color.FromArgb(30, 30, 30);
                dgv.DefaultCellStyle.ForeColor = TextPrimary;
                dgv.DefaultCellStyle.SelectionBackColor = BrandBlue;
                dgv.DefaultCellStyle.SelectionForeColor = Color.White;
                dgv.GridColor = DividerGray;
                dgv.BorderStyle = BorderStyle.None;
                dgv.RowHeadersVisible = false;
                dgv.ColumnHeadersDefaultCellStyle.BackColor = ControlCharcoal;
                dgv.ColumnHeadersDefaultCellStyle.ForeColor = BrandBlue;
                dgv.ColumnHeadersDefaultCellStyle.Font = HeaderFont;
                // Turning off header visual styles is required for the header colours above to be
                // used instead of the system theme.
                dgv.EnableHeadersVisualStyles = false;
                dgv.RowTemplate.Height = 24;
            }

            // Depth first: a container is fully styled before its children, so child rules such as
            // the composite frames can override it.
            if (ctrl.HasChildren)
            {
                foreach (Control child in ctrl.Controls)
                {
                    StyleControl(child);
                }
            }
        }

        public static Panel AddTopAccentLine(Control parent, int height = 2)
        {
            if (parent == null) return null;
            // Finds the strip by Name, so repeated calls reuse one panel and only update its
            // colour and height.
            if (parent.Controls["topAccentLine"] is Panel existing)
            {
                existing.BackColor = Color.FromArgb(99, 140, 252);
                existing.Height = height;
                existing.BringToFront();
                return existing;
            }

            // Docked to the top at the given height, 2 by default.
            Panel accent = new Panel
            {
                Name = "topAccentLine",
                Dock = DockStyle.Top,
                Height = height,
                BackColor = Color.FromArgb(99, 140, 252)
            };
            parent.Controls.Add(accent);
            accent.BringToFront();
            return accent;
        }

        public static void ApplyTypography(Control parent)
        {
            // Sets fonts only; colours, padding and handlers are untouched, and the parent's own
            // font is not changed.
            foreach (Control ctrl in parent.Controls)
            {
                StyleControlTypography(ctrl);
            }
        }

        private static void StyleControlTypography(Control ctrl)
        {
            if (ctrl is Button)
            {
                ctrl.Font = ButtonFont;
            }
            else if (ctrl is GroupBox)
            {
                ctrl.Font = HeaderFont;
            }
            else if (ctrl is Label lbl)
            {
                bool isSmall = lbl.Height < 15 || lbl.Name.StartsWith("Label4") || lbl.Name.StartsWith("Label5");
                // Unlike StyleControl, this path does not reset the font first, so a label that is
                // currently bold and not small becomes a header.
                if (lbl.Name.StartsWith("labelHeader") || (lbl.Font != null && lbl.Font.Bold && !isSmall) || lbl.Name.Contains("Status"))
                {
                    lbl.Font = HeaderFont;
                }
                else if (isSmall)
                {
                    lbl.Font = SmallLabelFont;
                }
                else
                {
                    lbl.Font = LabelFont;
                }
            }
            else if (ctrl is TextBox || ctrl is ComboBox || ctrl is ListBox || ctrl is RichTextBox || ctrl is CheckBox || ctrl is RadioButton || ctrl is TrackBar)
            {
                ctrl.Font = LabelFont;
            }
            else if (ctrl is DataGridView dgv)
            {
                dgv.DefaultCellStyle.Font = LabelFont;
                dgv.ColumnHeadersDefaultCellStyle.Font = HeaderFont;
            }

            if (ctrl.HasChildren)
            {
                foreach (Control child in ctrl.Controls)
                {
                    StyleControlTypography(child);
                }
            }
        }

        /// <summary>
        /// Custom toolstrip renderer for the dark charcoal theme so menu strips and
        /// dropdowns don't fall back to the default Windows blue rendering.
        /// </summary>
        private sealed class QUARILIXToolStripRenderer : ToolStripProfessionalRenderer
        {
            /// <summary>
            /// All Professional-renderer colours come from the nested table; the overrides below
            /// redraw specific parts.
            /// </summary>
            public QUARILIXToolStripRenderer() : base(new QUARILIXToolStripColorTable())
            {
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                // An item stays highlighted while its drop-down is open, not only while it is
                // under the mouse.
                bool hot = e.Item.Selected || (e.Item is ToolStripMenuItem mi && mi.DropDown.Visible);
                using (SolidBrush brush = new SolidBrush(hot ? ButtonHover : BackgroundCharcoal))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                // Top-level menu strips blend with the form background; drop-downs, context menus
                // and other strips use the lighter panel tone.
                using (SolidBrush brush = new SolidBrush(e.ToolStrip is MenuStrip ? BackgroundCharcoal : PanelCharcoal))
                {
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
                }
            }

            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                // No border — the strip blends with the surrounding form.
            }

            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                // Draws a horizontal line at half the item height, inset 6 pixels on each side: a
                // 120 by 7 separator draws from (6, 3) to (114, 3).
                int y = e.Item.Height / 2;
                using (Pen pen = new Pen(DividerGray))
                {
                    e.Graphics.DrawLine(pen, 6, y, e.Item.Width - 6, y);
                }
            }

            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                // The colour is set before the base call, which then draws the arrow with it.
                e.ArrowColor = TextPrimary;
                base.OnRenderArrow(e);
            }
        }

        /// <summary>
        /// Supplies colours for the parts still drawn through the base renderer, such as
        /// selected-item borders, pressed gradients and drop-down backgrounds.
        /// </summary>
        private sealed class QUARILIXToolStripColorTable : ProfessionalColorTable
        {
            public override Color ToolStripDropDownBackground => PanelCharcoal;
            public override Color ImageMarginGradientBegin => PanelCharcoal;
            public override Color ImageMarginGradientMiddle => PanelCharcoal;
            public override Color ImageMarginGradientEnd => PanelCharcoal;
            public override Color MenuBorder => PanelCharcoal;
            public override Color MenuItemBorder => ButtonHover;
            public override Color MenuItemSelected => ButtonHover;
            public override Color MenuItemSelectedGradientBegin => ButtonHover;
            public override Color MenuItemSelectedGradientEnd => ButtonHover;
            public override Color MenuItemPressedGradientBegin => ControlCharcoal;
            public override Color MenuItemPressedGradientMiddle => ControlCharcoal;
            public override Color MenuItemPressedGradientEnd => ControlCharcoal;
            public override Color ToolStripBorder => BackgroundCharcoal;
        }
    }
}
