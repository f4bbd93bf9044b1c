/*
 * Replaces the standard progress bar drawing with a dark track. It shades the in–out selection,
 * fills played progress only inside it, and marks the playhead, in point and out point. InPointPct
 * and OutPointPct are fractions of the width from 0 to 1, and RemainingSeconds picks the fill
 * colour. None of these three setters invalidates the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DorviRen
{
    public class StyledProgressBar : ProgressBar
    {
        public float InPointPct { get; set; } = 0.0f;
        public float OutPointPct { get; set; } = 1.0f;
        public float RemainingSeconds { get; set; } = 999.0f;

        public StyledProgressBar()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(30, 30, 30));

            int w = this.Width;
            int h = this.Height;
            int inX = (int)(w * InPointPct);
            int outX = (int)(w * OutPointPct);

            using (SolidBrush bg = new SolidBrush(Color.FromArgb(45, 45, 45)))
                e.Graphics.FillRectangle(bg, 0, 0, w, h);

            using (SolidBrush selectBg = new SolidBrush(Color.FromArgb(30, 30, 60)))
                e.Graphics.FillRectangle(selectBg, inX, 0, outX - inX, h);

            double percent = (double)(this.Value - this.Minimum) / (this.Maximum - this.Minimum);
            int fillW = (int)(w * percent);
            if (this.Value > 0)
            {
                Color barColor = Color.FromArgb(0, 120, 215);
                // The fill turns red at 10 seconds or less, amber at 15 or less, and is blue
                // otherwise; the default of 999 keeps it blue.
                if (RemainingSeconds <= 10) barColor = Color.FromArgb(200, 0, 0);
                else if (RemainingSeconds <= 15) barColor = Color.FromArgb(200, 160, 0);

                using (SolidBrush fill = new SolidBrush(barColor))
                {
                    // The fill runs from the in point to whichever comes first, progress or the
                    // out point. For width 200, in 0.25, out 0.75 and progress 0.6, inX is 50,
                    // outX 150 and fillW 120, so x 50–120 is filled.
                    int playStart = Math.Max(inX, 0);
                    int playEnd = Math.Min(fillW, outX);
                    if (playEnd > playStart)
                    {
                        e.Graphics.FillRectangle(fill, playStart, 0, playEnd - playStart, h);
                    }
                }

                int indicatorW = 8;
                // The 8px playhead is centred on the progress position and is drawn even outside
                // the selection.
                int indicatorX = fillW - 4;
                using (SolidBrush indicatorBrush = new SolidBrush(Color.FromArgb(48, 159, 242)))
                {
                    e.Graphics.FillRectangle(indicatorBrush, indicatorX, 0, indicatorW, h);
                    using (Pen border = new Pen(Color.White, 1.0f))
                    {
                        e.Graphics.DrawRectangle(border, indicatorX, 0, indicatorW, h - 1);
                    }
                }
            }

            using (Pen inPen = new Pen(Color.FromArgb(0, 200, 255), 4))
            {
                e.Graphics.DrawLine(inPen, inX, 0, inX, h);
            }

            using (Pen outPen = new Pen(Color.FromArgb(255, 0, 0), 4))
            {
                e.Graphics.DrawLine(outPen, outX, 0, outX, h);
            }
        }
    }
}
