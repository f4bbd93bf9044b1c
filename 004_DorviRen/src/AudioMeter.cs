/*
 * Draws a vertical level meter: a gradient bar whose height follows Value on a 0–100 scale, and a
 * thin peak line placed on a decibel scale. The colours switch between the muted, monitoring and
 * normal playout states. Every property setter invalidates the control, so the next paint picks up
 * the change. Double-buffered user painting keeps frequent redraws from flickering.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D; // Needed for LinearGradientBrush
using System.Windows.Forms;

namespace DorviRen
{
    public class AudioMeter : Control
    {
        private float _value = 0; // 0 to 100
        /// <summary>
        /// Highest Value set so far; in this class only the Value setter changes it, and only
        /// upward.
        /// </summary>
        private float _peakValue = 0;
        private bool _isMuted = false;
        private bool _isMonitoring = false; // Track if we are listening

        public bool IsMuted
        {
            get => _isMuted;
            set { _isMuted = value; Invalidate(); }
        }

        public bool IsMonitoring
        {
            get => _isMonitoring;
            set { _isMonitoring = value; Invalidate(); }
        }

        public float Value
        {
            get => _value;
            set
            {
                _value = value;
                if (value > _peakValue) _peakValue = value;
                Invalidate();
            }
        }

        public AudioMeter()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int w = this.Width;
            int h = this.Height;

            using (SolidBrush bg = new SolidBrush(Color.FromArgb(20, 20, 20)))
                e.Graphics.FillRectangle(bg, 0, 0, w, h);

            // Bar height is the value's share of the control height: Value 50 on a 200px meter
            // fills 100px, from y=100 down. The clamping keeps values outside 0–100 inside the
            // control.
            float barH = (float)((_value / 100.0) * h);
            float topY = h - barH;
            if (topY < 0) topY = 0;
            if (topY > h) topY = h;

            if (_value > 0)
            {
                Color c1; // Top
                Color c2; // Bottom

                if (_isMuted)
                {
                    // Grey Gradient
                    c1 = Color.White;
                    c2 = Color.FromArgb(60, 60, 60);
                }
                else if (_isMonitoring)
                {
                    // Red/Green Gradient (Monitor Active)
                    c1 = Color.Red;
                    c2 = Color.Lime;
                }
                else
                {
                    // Blue/Orange Gradient (Standard Playout)
                    c1 = Color.Orange;
                    c2 = Color.FromArgb(15, 50, 140);
                }

                using (LinearGradientBrush gradient = new LinearGradientBrush(
                    new Point(0, 0),
                    new Point(0, h),
                    c1,
                    c2))
                {
                    e.Graphics.FillRectangle(gradient, 0, topY, w, h - topY);
                }
            }

            if (_peakValue > 0)
            {
                // Turns the peak from percent into decibels relative to full scale, with a floor
                // of -60. The line sits on a scale from +10 dB at the top to -60 dB at the bottom.
                // So peak 100 (0 dB) lands at 1/7 of the height, and peak 10 (-20 dB) at 3/7.
                double db = 20 * Math.Log10(_peakValue / 100.0);
                if (db < -60) db = -60;
                float peakY = (float)(((10.0 - db) / 70.0) * h);

                Color peakColor = _isMuted ? Color.FromArgb(80, 80, 80) : (_isMonitoring ? Color.White : Color.FromArgb(100, 180, 255));
                using (Pen p = new Pen(peakColor, 2))
                    e.Graphics.DrawLine(p, 0, peakY, w, peakY);
            }
        }
    }
}
