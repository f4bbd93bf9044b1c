/*
 * Provides two flat dark controls: a tab-like button with a selected state, and a tab control with
 * tabs down the left edge that the user can reorder by dragging. Both draw their own fills, a
 * white strip on the selected item and ellipsised text. In the tab control a drag spans four
 * handlers. Mouse-down records the tab under the cursor, and mouse-move with the left button
 * starts dragging that page. Drag-over moves the page to the tab under the pointer, and mouse-up
 * clears the record. Pages are recoloured at creation, when added, when selected and on every
 * resize.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorviRen
{
    // --- FLAT TAB BUTTON ---
    public class PlaylistTabButton : Button
    {
        private bool _isSelected = false;
        /// <summary>
        /// Setting the flag invalidates the button, so it repaints in its selected or normal
        /// colours.
        /// </summary>
        public bool IsSelected { get => _isSelected; set { _isSelected = value; Invalidate(); } }

        public PlaylistTabButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Size = new Size(160, 45);
            Font = new Font("Segoe UI", 10, FontStyle.Bold);
            TextAlign = ContentAlignment.MiddleLeft;
            Padding = new Padding(15, 0, 0, 0);
            BackColor = Color.FromArgb(20, 20, 20);
            ForeColor = Color.FromArgb(160, 160, 160);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // Painting is fully custom and base OnPaint is not called. Text starts 20px in,
            // leaving room for the 5px selection strip.
            Color bg = _isSelected ? Color.FromArgb(0, 150, 255) : Color.FromArgb(20, 20, 20);
            Color fg = _isSelected ? Color.White : Color.FromArgb(160, 160, 160);

            using (SolidBrush b = new SolidBrush(bg))
                pevent.Graphics.FillRectangle(b, ClientRectangle);

            if (_isSelected)
            {
                using (SolidBrush b = new SolidBrush(Color.White))
                    pevent.Graphics.FillRectangle(b, 0, 0, 5, Height);
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            Rectangle r = ClientRectangle;
            r.Offset(20, 0);
            r.Width -= 20;
            TextRenderer.DrawText(pevent.Graphics, Text, Font, r, fg, flags);
        }
    }

    // --- FLAT TAB CONTROL WITH DRAG & DROP ---
    public class StyledTabControl : TabControl
    {
        private TabPage _dragPage = null;

        public StyledTabControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Appearance = TabAppearance.Normal;
            Padding = new Point(0, 0);
            BackColor = Color.FromArgb(30, 30, 30);

            Alignment = TabAlignment.Left;
            SizeMode = TabSizeMode.Fixed;
            // With left alignment, ItemSize.Width is each tab's height and ItemSize.Height the
            // strip width. So tabs are 35px tall in a 120px strip, which matches the strip filled
            // in OnPaintBackground.
            ItemSize = new Size(35, 120);

            this.AllowDrop = true;
            Multiline = true; // Helps with clean edge layouts
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            try
            {
                // Any exception from the theming call is swallowed, so handle creation still
                // completes.
                NativeMethods.SetWindowTheme(this.Handle, "", "");
            }
            catch { }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (TabPage tp in this.TabPages)
            {
                tp.UseVisualStyleBackColor = false;
                tp.BackColor = Color.FromArgb(30, 30, 30);
                tp.ForeColor = Color.White;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // OnCreateControl styles the pages present at creation. This covers pages added later,
            // including pages re-inserted by drag reordering.
            if (e.Control is TabPage page)
            {
                page.BackColor = Color.FromArgb(30, 30, 30);
                page.ForeColor = Color.White;
                page.UseVisualStyleBackColor = false;
                page.Padding = new Padding(0);
                page.Margin = new Padding(0);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(Color.FromArgb(30, 30, 30)))
                g.FillRectangle(b, ClientRectangle);

            // Assumes the tab strip width equals ItemSize.Height, which holds for left alignment
            // with fixed sizing.
            Rectangle tabArea = new Rectangle(0, 0, ItemSize.Height, Height);
            using (SolidBrush b = new SolidBrush(Color.FromArgb(20, 20, 20)))
                g.FillRectangle(b, tabArea);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush b = new SolidBrush(Color.FromArgb(30, 30, 30)))
            {
                Rectangle r = DisplayRectangle;
                // Covers a 2px column straddling the left edge of DisplayRectangle in the page
                // background colour.
                e.Graphics.FillRectangle(b, r.X - 1, r.Y - 1, 2, r.Height + 2);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            DrawTab(e.Graphics, e.Index);
        }

        private void DrawTab(Graphics g, int index)
        {
            Rectangle r = GetTabRect(index);
            bool isSel = SelectedIndex == index;
            TabPage page = TabPages[index];

            Color blue = Color.FromArgb(0, 150, 255);
            Color bg = isSel ? blue : Color.FromArgb(18, 18, 18);
            Color fg = isSel ? Color.White : Color.FromArgb(170, 170, 170);

            using (SolidBrush b = new SolidBrush(bg))
                g.FillRectangle(b, r);

            if (isSel)
            {
                using (SolidBrush b = new SolidBrush(Color.White))
                    g.FillRectangle(b, r.X, r.Y, 5, r.Height);
            }

            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            Rectangle textRect = r;
            textRect.Offset(15, 0);
            textRect.Width -= 20;

            TextRenderer.DrawText(g, page.Text, this.Font, textRect, fg, flags);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < TabCount; i++)
            {
                // Only a press on a tab records a page. A press elsewhere leaves _dragPage as it
                // was, and mouse-up has already set that to null.
                if (GetTabRect(i).Contains(e.Location))
                {
                    _dragPage = TabPages[i];
                    return;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && _dragPage != null)
            {
                // DoDragDrop runs until the drop or cancel, so the drag-over events arrive while
                // this call is still running.
                DoDragDrop(_dragPage, DragDropEffects.Move);
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(TabPage)))
            {
                drgevent.Effect = DragDropEffects.Move;
                Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
                for (int i = 0; i < TabCount; i++)
                {
                    if (GetTabRect(i).Contains(p))
                    {
                        TabPage target = TabPages[i];
                        // Reorders live as the pointer crosses tabs. With pages A,B,C and A
                        // dragged over C, idx is 2; removing A leaves B,C, and inserting at 2
                        // gives B,C,A. Dragging C over A gives C,A,B. Re-selecting keeps the
                        // dragged page on show.
                        if (target != _dragPage)
                        {
                            int idx = TabPages.IndexOf(target);
                            TabPages.Remove(_dragPage);
                            TabPages.Insert(idx, _dragPage);
                            SelectedTab = _dragPage;
                        }
                        break;
                    }
                }
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);

            // Runs for the page about to be shown and applies the dark colours to it again.
            if (e.TabPage != null)
            {
                e.TabPage.BackColor = Color.FromArgb(30, 30, 30);
                e.TabPage.ForeColor = Color.White;
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            foreach (TabPage p in this.TabPages)
            {
                p.BackColor = Color.FromArgb(30, 30, 30);
                p.Padding = new Padding(0);

                foreach (Control c in p.Controls)
                {
                    // Undocked children are anchored to all four sides so they stretch with the
                    // page; docked children keep their docking.
                    if (c.Dock == DockStyle.None)
                    {
                        c.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
                    }
                }
            }

            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clearing here ends the drag candidate, so a later move with no fresh press on a tab
            // starts no drag.
            _dragPage = null;
        }
    }
}
