/*
 * Draws a dark tab strip by taking over all painting of a standard tab control. OnPaint fills a
 * band behind the tab row, lets the base class paint, then calls OnDrawItem once per page, and
 * finally outlines the page area. OnDrawItem works out each tab's look from SelectedIndex and the
 * live cursor position rather than from the state it is passed. Pages added at any time get dark
 * colours through OnControlAdded.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrineTra
{
    /// <summary>
    /// A modern TabControl backed by OwnerDraw so Windows visual styles cannot
    /// replace our dark tabs with the white/blue classic tab theme.
    /// </summary>
    public class QUARILIXTabControl : TabControl
    {
        private readonly Color tabStripBack = Color.FromArgb(20, 20, 22);
        private readonly Color tabIdleBack = Color.FromArgb(36, 36, 40);
        private readonly Color tabHoverBack = Color.FromArgb(48, 48, 54);
        private readonly Color tabSelectedBack = QUARILIXTheme.BrandBlue;
        private readonly Color tabIdleBorder = Color.FromArgb(118, 118, 126);
        private readonly Color tabSelectedBorder = Color.FromArgb(165, 214, 255);
        private readonly Color tabTextIdle = Color.FromArgb(238, 238, 242);
        private readonly Color tabTextSelected = Color.Black;

        public QUARILIXTabControl()
        {
            // UserPaint routes all drawing through OnPaint, and with ResizeRedraw and double
            // buffering the whole strip is repainted on resize without flicker.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            DrawMode = TabDrawMode.OwnerDrawFixed;
            SizeMode = TabSizeMode.Normal;
            ItemSize = new Size(124, 28);
            Padding = new Point(16, 6);
            Appearance = TabAppearance.Normal;
            Font = new Font("Segoe UI", 8.25f, FontStyle.Bold);
            HotTrack = true;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is TabPage page)
            {
                // Runs for each page as it is added, so pages created after construction get the
                // same dark surface.
                page.BackColor = Color.FromArgb(28, 28, 30);
                page.ForeColor = QUARILIXTheme.TextPrimary;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index with no matching page draws nothing.
            if (e.Index < 0 || e.Index >= TabPages.Count) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = GetTabRect(e.Index);
            // Insets the tab box so neighbouring tabs have a gap and there is space above the row:
            // a tab at (2, 2, 124, 28) becomes (3, 4, 122, 25).
            rect = new Rectangle(rect.X + 1, rect.Y + 2, rect.Width - 2, rect.Height - 3);

            bool selected = SelectedIndex == e.Index;
            // HotTrack only asks for repaints; whether a tab is hovered is read here by testing
            // the live cursor against the inset box.
            bool hovered = rect.Contains(PointToClient(Cursor.Position));

            Color back = selected ? tabSelectedBack : (hovered ? tabHoverBack : tabIdleBack);
            Color border = selected ? tabSelectedBorder : tabIdleBorder;
            Color text = selected ? tabTextSelected : tabTextIdle;

            using (SolidBrush brush = new SolidBrush(back))
            using (Pen pen = new Pen(border, selected ? 2.0f : 1.0f))
            {
                g.FillRectangle(brush, rect);
                // Subtracting one from width and height keeps the outline inside the filled area.
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }

            // For the box above, the text area is (11, 6, 106, 21), and EndEllipsis trims titles
            // that do not fit.
            Rectangle textRect = Rectangle.Inflate(rect, -8, -2);
            TextRenderer.DrawText(g,
                TabPages[e.Index].Text,
                Font,
                textRect,
                text,
                TextFormatFlags.SingleLine |
                TextFormatFlags.HorizontalCenter |
                TextFormatFlags.VerticalCenter |
                TextFormatFlags.EndEllipsis);

            if (selected)
            {
                // Solid accent badge at the bottom of the selected tab.
                using (SolidBrush accent = new SolidBrush(Color.FromArgb(210, 238, 255)))
                {
                    // Draws a 3-pixel bar along the inner bottom edge; for the box above it starts
                    // at x 4, y 26 and is 120 wide.
                    g.FillRectangle(accent, rect.Left + 1, rect.Bottom - 3, rect.Width - 2, 3);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush background = new SolidBrush(tabStripBack))
            {
                // Fills a band ItemSize.Height + 8 tall (36 with 28-pixel tabs) across the full
                // width first, so the tabs draw over it.
                e.Graphics.FillRectangle(background, 0, 0, Width, ItemSize.Height + 8);
            }

            base.OnPaint(e);

            for (int i = 0; i < TabPages.Count; i++)
            {
                // OnDrawItem ignores the bounds and state passed here and recomputes both from
                // GetTabRect and SelectedIndex.
                OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, GetTabRect(i), i,
                    SelectedIndex == i ? DrawItemState.Selected : DrawItemState.None));
            }

            Rectangle pageRect = DisplayRectangle;
            // Growing DisplayRectangle by one pixel on each side places the outline just outside
            // the page content.
            pageRect.Inflate(1, 1);
            using (Pen borderPen = new Pen(Color.FromArgb(86, 86, 92)))
            {
                e.Graphics.DrawRectangle(borderPen, pageRect);
            }
        }
    }
}
