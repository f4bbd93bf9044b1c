/*
 * Lays out controls in a single column. Each control is placed at the current position, and the
 * cursor then moves down by that control's height.
 */
using System.Windows.Forms;

namespace BrineTra
{
    class VSpacer
    {
        int xpos;
        int ypos;

        public VSpacer()
        {
            xpos = 0;
            ypos = 0;
        }

        public VSpacer(int x, int y)
        {
            xpos = x;
            ypos = y;
        }


        public int Ypos
        {
          get { return ypos; }
        }

        public void SetPos(int x, int y)
        {
            xpos = x;
            ypos = y;
        }

        public void VBump(int y) { ypos += y; }

        /// <summary>
        /// The order of calls sets the vertical order. For example, at ypos 10, a 25-high control
        /// lands at 10 and the next one lands at 35.
        /// </summary>
        public void NextControlVis(Control c)
        {
            c.Left = xpos;
            c.Top = ypos;
            c.Visible = true;
            ypos += c.Height;
        }

        /// <summary>
        /// Same placement as NextControlVis, but the control's current visibility is left
        /// unchanged.
        /// </summary>
        public void NextControlAsis(Control c)
        {
            c.Left = xpos;
            c.Top = ypos;
            ypos += c.Height;
        }

        public void HideControl(Control c) { c.Visible = false; } // never need to show, since it will be done when spacer positions the control

    }
}
