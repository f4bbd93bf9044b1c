/*
 * Two owner-drawn progress bars in the dialog's theme color. QUARILIXProgressBar fills a share of
 * its width from a Value of 0–100. QUARILIXMarqueeProgressBar animates a sliding block on a timer
 * for work of unknown length, and its Dispose stops that timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrineTra
{
    internal sealed class QUARILIXProgressBar : Control
    {
        private int currentValue;

        public int Value
        {
            get { return currentValue; }
            set
            {
                // Values outside 0–100 are clamped rather than rejected; an unchanged value skips
                // the repaint.
                int normalized = Math.Max(0, Math.Min(100, value));
                if (currentValue == normalized)
                {
                    return;
                }

                currentValue = normalized;
                Invalidate();
            }
        }

        public QUARILIXProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.FromArgb(245, 245, 245);
            ForeColor = QUARILIXTheme.BrandBlue;
            Height = 10;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.Clear(BackColor);
            using (var outlinePen = new Pen(Color.FromArgb(210, 210, 218)))
            {
                e.Graphics.DrawRectangle(outlinePen, 0, 0, Width - 1, Height - 1);
            }

            // Fills the interior between the one-pixel borders. For example, a width of 202 at 50
            // gives a fill 100 pixels wide; 0 draws no fill.
            int fillWidth = (int)Math.Round((Width - 2) * (currentValue / 100.0));
            if (fillWidth > 0)
            {
                using (var fillBrush = new SolidBrush(QUARILIXTheme.BrandBlue))
                {
                    e.Graphics.FillRectangle(fillBrush, 1, 1, fillWidth, Math.Max(Height - 2, 1));
                }
            }
        }
    }

    internal sealed class QUARILIXMarqueeProgressBar : Control
    {
        private readonly Timer animationTimer;
        private int marqueeOffset;

        public QUARILIXMarqueeProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Height = 18;
            BackColor = Color.FromArgb(245, 245, 245);
            ForeColor = QUARILIXTheme.BrandBlue;

            // This Windows Forms timer ticks on the UI thread, so the tick handler can touch the
            // control's fields and call Invalidate directly. It starts in the constructor, so the
            // bar animates as soon as it is created.
            animationTimer = new Timer();
            animationTimer.Interval = 30;
            animationTimer.Tick += (sender, e) =>
            {
                marqueeOffset += 8;
                // Once the block has moved 96 pixels past the right edge, it restarts 96 pixels
                // left of the control and so slides in from outside.
                int segmentWidth = Math.Max(Width + 96, 1);
                if (marqueeOffset > segmentWidth)
                {
                    marqueeOffset = -96;
                }
                Invalidate();
            };
            animationTimer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.Clear(BackColor);
            using (var outlinePen = new Pen(Color.FromArgb(210, 210, 218)))
            {
                e.Graphics.DrawRectangle(outlinePen, 0, 0, Width - 1, Height - 1);
            }

            // The block is a quarter of the width but at least 72 pixels wide.
            int segmentWidth = Math.Max(Width / 4, 72);
            var segmentRect = new Rectangle(marqueeOffset, 1, segmentWidth, Math.Max(Height - 2, 1));
            using (var clipRegion = new Region(new Rectangle(1, 1, Math.Max(Width - 2, 1), Math.Max(Height - 2, 1))))
            using (var brush = new SolidBrush(QUARILIXTheme.BrandBlue))
            using (var lighterBrush = new SolidBrush(Color.FromArgb(160, 84, 178, 248)))
            {
                // The clip keeps the block and its 18-pixel lighter trail inside the border. The
                // previous clip is restored afterwards so later painting is not limited.
                Region originalClip = e.Graphics.Clip;
                e.Graphics.Clip = clipRegion;
                e.Graphics.FillRectangle(brush, segmentRect);
                e.Graphics.FillRectangle(lighterBrush, new Rectangle(segmentRect.X - 18, segmentRect.Y, 18, segmentRect.Height));
                e.Graphics.Clip = originalClip;
            }
        }

        /// <summary>
        /// Stops and frees the timer, so no Tick fires after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (animationTimer != null)
                {
                    animationTimer.Stop();
                    animationTimer.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
