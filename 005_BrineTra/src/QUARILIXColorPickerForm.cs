/*
 * Implements a borderless modal dialog for choosing an RGB color. Five inputs can change the
 * color: a saturation/brightness field, a hue strip, RGB spinners, a hex box and preset swatches.
 * Each change goes through SetSelectedColor. That method stores the color and writes it back to
 * every input while the updating flag is set, so handlers fired by those writes return at once
 * instead of looping. The form keeps hue, saturation and brightness in its own fields, separate
 * from the RGB value, so the field and strip can move without losing hue. ColorFromHsb and
 * ColorToHsb convert between the two models with hue in degrees 0–360 and the other two in 0–1.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrineTra
{
    public sealed class QUARILIXColorPickerForm : Form
    {
        /// <summary>
        /// Alpha-free copy of the starting color, shown in the "current" panel and restored by
        /// Reset.
        /// </summary>
        private readonly Color originalColor;
        private Color selectedColor;
        /// <summary>
        /// Set only inside SetSelectedColor; every input handler returns early while it is true,
        /// because writing Value or Text on the inputs raises their change events.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Kept between edits rather than re-derived from RGB each time, so that picking a gray
        /// (saturation 0) or black does not reset hue to 0 and make the strip marker jump.
        /// </summary>
        private double hue;
        private double saturation;
        private double brightness;
        private ColorFieldControl colorField;
        private HueStripControl hueStrip;
        private Panel panelCurrent;
        private Panel panelNew;
        private TextBox textBoxHex;
        private NumericUpDown numericRed;
        private NumericUpDown numericGreen;
        private NumericUpDown numericBlue;

        public Color SelectedColor
        {
            get { return selectedColor; }
        }

        public QUARILIXColorPickerForm(Color initialColor, string title = "QUARILIX Color Picker")
        {
            // Rebuilding from R, G and B drops any alpha in the caller's color, so the result is
            // always opaque.
            originalColor = Color.FromArgb(initialColor.R, initialColor.G, initialColor.B);
            selectedColor = originalColor;
            ColorToHsb(selectedColor, out hue, out saturation, out brightness);

            // Controls must exist before SetSelectedColor, which writes to the panels, text box
            // and spinners.
            InitializeComponent(title);
            SetSelectedColor(selectedColor, true);
        }

        /// <summary>
        /// Opens the picker modally and reports whether it was accepted. The out color is the last
        /// selected value even when the user cancels, so callers must check the return value before
        /// using it.
        /// </summary>
        public static bool PickColor(IWin32Window owner, Color initialColor, out Color color, string title = "QUARILIX Color Picker")
        {
            using (var picker = new QUARILIXColorPickerForm(initialColor, title))
            {
                var result = picker.ShowDialog(owner);
                color = picker.SelectedColor;
                return result == DialogResult.OK;
            }
        }

        private void InitializeComponent(string title)
        {
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(34, 34, 36);
            ClientSize = new Size(590, 426);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            var header = new Panel
            {
                BackColor = Color.FromArgb(18, 18, 20),
                Dock = DockStyle.Top,
                Height = 40
            };

            var titleLabel = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                Font = new Font("Segoe UI", 10.5f, FontStyle.Bold),
                ForeColor = Color.White,
                Padding = new Padding(16, 0, 0, 0),
                Text = title,
                TextAlign = ContentAlignment.MiddleLeft
            };

            var closeButton = CreateSmallButton("x");
            closeButton.Dock = DockStyle.Right;
            closeButton.Width = 40;
            closeButton.Click += (s, e) => DialogResult = DialogResult.Cancel;

            header.Controls.Add(titleLabel);
            header.Controls.Add(closeButton);
            Controls.Add(header);

            Label presetLabel = CreateSectionLabel("Defaults", 432, 260, 78);
            Controls.Add(presetLabel);

            CreatePresetSwatches();

            colorField = new ColorFieldControl
            {
                Location = new Point(88, 76),
                Size = new Size(262, 262)
            };
            colorField.ColorPicked += ColorField_ColorPicked;
            colorField.ColorAccepted += (s, e) => AcceptColor();
            Controls.Add(colorField);

            hueStrip = new HueStripControl
            {
                Location = new Point(366, 76),
                Size = new Size(24, 262)
            };
            hueStrip.HuePicked += HueStrip_HuePicked;
            hueStrip.HueAccepted += (s, e) => AcceptColor();
            Controls.Add(hueStrip);

            Label newLabel = CreateValueLabel("new", 410, 76, 80);
            Label currentLabel = CreateValueLabel("current", 410, 150, 80);
            Controls.Add(newLabel);
            Controls.Add(currentLabel);

            panelNew = CreateColorPanel(410, 98);
            panelCurrent = CreateColorPanel(410, 172);
            Controls.Add(panelNew);
            Controls.Add(panelCurrent);

            CreateRgbRow("R", 512, 100, out numericRed);
            CreateRgbRow("G", 512, 138, out numericGreen);
            CreateRgbRow("B", 512, 176, out numericBlue);

            Label hexLabel = CreateValueLabel("#", 410, 228, 18);
            Controls.Add(hexLabel);

            textBoxHex = new TextBox
            {
                BackColor = Color.FromArgb(44, 44, 47),
                BorderStyle = BorderStyle.FixedSingle,
                CharacterCasing = CharacterCasing.Upper,
                Font = new Font("Consolas", 10.5f, FontStyle.Regular),
                ForeColor = Color.White,
                Location = new Point(432, 226),
                MaxLength = 7,
                Size = new Size(78, 24)
            };
            textBoxHex.TextChanged += TextBoxHex_TextChanged;
            Controls.Add(textBoxHex);

            Button resetButton = CreateActionButton("Reset", 88, 374, false, 92);
            resetButton.Click += (s, e) => SetSelectedColor(originalColor, true);
            Controls.Add(resetButton);

            Button cancelButton = CreateActionButton("Cancel", 386, 374, false, 92);
            cancelButton.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.Add(cancelButton);

            Button okButton = CreateActionButton("OK", 486, 374, true, 84);
            okButton.Click += (s, e) => AcceptColor();
            Controls.Add(okButton);

            WireDrag(header);
            WireDrag(titleLabel);
        }

        /// <summary>
        /// Adds a caption and a 0–255 spinner for one channel; the spinner is returned through the
        /// out parameter so the form fields can be assigned from InitializeComponent.
        /// </summary>
        private void CreateRgbRow(string label, int x, int y, out NumericUpDown numeric)
        {
            Label label1 = CreateValueLabel(label + ":", x, y + 2, 22);
            Controls.Add(label1);

            numeric = new NumericUpDown
            {
                BackColor = Color.FromArgb(44, 44, 47),
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font("Segoe UI", 9f, FontStyle.Regular),
                ForeColor = Color.White,
                Location = new Point(x + 28, y),
                Maximum = 255,
                Minimum = 0,
                Size = new Size(56, 24)
            };
            // All three spinners share one handler, which reads all three values and so does not
            // need to know which spinner raised the event.
            numeric.ValueChanged += RgbControl_ValueChanged;
            Controls.Add(numeric);
        }

        /// <summary>
        /// Builds 24 clickable swatches in a grid six columns wide, so it fills four rows. Each
        /// step is size plus 6 pixels, which is 23; for example, index 7 lands in column 1, row 1,
        /// at (455, 309).
        /// </summary>
        private void CreatePresetSwatches()
        {
            Color[] presets = new[]
            {
                Color.White, Color.Black, QUARILIXTheme.BrandBlue,
                Color.FromArgb(0, 153, 0), Color.FromArgb(220, 0, 0), Color.FromArgb(255, 210, 0),
                Color.FromArgb(255, 128, 0), Color.FromArgb(160, 80, 255), Color.FromArgb(0, 220, 255),
                Color.FromArgb(255, 0, 180), Color.FromArgb(180, 180, 180), Color.FromArgb(90, 90, 90),
                Color.FromArgb(35, 35, 35), Color.FromArgb(30, 30, 45), Color.FromArgb(50, 50, 55),
                Color.FromArgb(32, 68, 46), Color.FromArgb(32, 52, 68), Color.FromArgb(95, 0, 0),
                Color.FromArgb(0, 64, 128), Color.FromArgb(0, 88, 64), Color.FromArgb(80, 55, 0),
                Color.FromArgb(60, 30, 90), Color.FromArgb(210, 238, 255), Color.FromArgb(245, 245, 245)
            };

            int startX = 432;
            int startY = 286;
            int size = 17;
            int spacingX = 6;
            int spacingY = 6;

            for (int i = 0; i < presets.Length; i++)
            {
                Color presetColor = presets[i];
                var swatch = new Panel
                {
                    BackColor = presetColor,
                    BorderStyle = BorderStyle.FixedSingle,
                    Cursor = Cursors.Hand,
                    Location = new Point(startX + (i % spacingY) * (size + spacingX), startY + (i / spacingY) * (size + spacingX)),
                    Size = new Size(size, size),
                    Tag = presetColor
                };
                // The color is read back from Tag rather than captured, so the handler only acts
                // on a Panel whose Tag holds a Color.
                swatch.Click += (s, e) =>
                {
                    var panel = s as Panel;
                    if ((panel != null) && panel.Tag is Color)
                    {
                        SetSelectedColor((Color)panel.Tag, true);
                    }
                };
                // A double click first applies the swatch and then closes the dialog with OK, so
                // the accepted color is the swatch color.
                swatch.DoubleClick += (s, e) =>
                {
                    var panel = s as Panel;
                    if ((panel != null) && panel.Tag is Color)
                    {
                        SetSelectedColor((Color)panel.Tag, true);
                        AcceptColor();
                    }
                };
                Controls.Add(swatch);
            }
        }

        private Panel CreateColorPanel(int x, int y)
        {
            return new Panel
            {
                BackColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle,
                Location = new Point(x, y),
                Size = new Size(74, 52)
            };
        }

        private Label CreateSectionLabel(string text, int x, int y, int width)
        {
            return new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                ForeColor = QUARILIXTheme.BrandBlue,
                Location = new Point(x, y),
                Size = new Size(width, 20),
                Text = text,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        private Label CreateValueLabel(string text, int x, int y, int width)
        {
            return new Label
            {
                AutoSize = false,
                Font = new Font("Segoe UI", 9f, FontStyle.Regular),
                ForeColor = Color.WhiteSmoke,
                Location = new Point(x, y),
                Size = new Size(width, 22),
                Text = text,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        private Button CreateActionButton(string text, int x, int y, bool primary, int width)
        {
            return new Button
            {
                BackColor = primary ? QUARILIXTheme.BrandBlue : Color.FromArgb(50, 50, 54),
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 9f, FontStyle.Bold),
                ForeColor = primary ? Color.Black : Color.White,
                Location = new Point(x, y),
                Size = new Size(width, 32),
                Text = text,
                UseVisualStyleBackColor = false,
                FlatAppearance =
                {
                    BorderColor = primary ? QUARILIXTheme.BrandBlue : Color.FromArgb(92, 92, 98),
                    MouseOverBackColor = primary ? Color.FromArgb(84, 178, 248) : Color.FromArgb(64, 64, 68),
                    MouseDownBackColor = Color.FromArgb(37, 122, 186)
                }
            };
        }

        private Button CreateSmallButton(string text)
        {
            return new Button
            {
                BackColor = Color.Transparent,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 10f, FontStyle.Bold),
                ForeColor = Color.White,
                Text = text,
                UseVisualStyleBackColor = false,
                FlatAppearance =
                {
                    BorderSize = 0,
                    MouseOverBackColor = Color.FromArgb(52, 52, 56),
                    MouseDownBackColor = Color.FromArgb(40, 40, 44)
                }
            };
        }

        /// <summary>
        /// Central update: normalizes to an opaque color, optionally recomputes
        /// hue/saturation/brightness, then pushes the value to every display. Pass updateHsb false
        /// only when the caller has already set the HSB fields, so that their exact values survive
        /// instead of being rounded through RGB.
        /// </summary>
        private void SetSelectedColor(Color color, bool updateHsb)
        {
            // The try/finally guarantees the flag is cleared even if a control assignment throws;
            // otherwise every input would stay ignored.
            updating = true;
            try
            {
                selectedColor = Color.FromArgb(color.R, color.G, color.B);
                if (updateHsb)
                {
                    ColorToHsb(selectedColor, out hue, out saturation, out brightness);
                }

                panelCurrent.BackColor = originalColor;
                panelNew.BackColor = selectedColor;
                // Writes the six-digit hex form, which fits the box's MaxLength of 7 together with
                // the leading '#'.
                textBoxHex.Text = ColorTranslator.ToHtml(selectedColor);
                numericRed.Value = selectedColor.R;
                numericGreen.Value = selectedColor.G;
                numericBlue.Value = selectedColor.B;
                colorField.SetValues(hue, saturation, brightness);
                hueStrip.SetHue(hue);
            }
            finally
            {
                updating = false;
            }
        }

        /// <summary>
        /// Takes saturation and brightness from the field but keeps the stored hue, then passes
        /// false so HSB is not recomputed from the rounded RGB result.
        /// </summary>
        private void ColorField_ColorPicked(object sender, ColorFieldEventArgs e)
        {
            if (updating)
            {
                return;
            }

            saturation = e.Saturation;
            brightness = e.Brightness;
            SetSelectedColor(ColorFromHsb(hue, saturation, brightness), false);
        }

        private void HueStrip_HuePicked(object sender, HueEventArgs e)
        {
            if (updating)
            {
                return;
            }

            // Only hue changes here; saturation and brightness stay as last picked, so dragging
            // the strip recolors the same spot in the field.
            hue = e.Hue;
            SetSelectedColor(ColorFromHsb(hue, saturation, brightness), false);
        }

        /// <summary>
        /// RGB edits are authoritative, so HSB is recomputed from them (true); the field and strip
        /// then follow.
        /// </summary>
        private void RgbControl_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }

            Color color = Color.FromArgb((int)numericRed.Value, (int)numericGreen.Value, (int)numericBlue.Value);
            SetSelectedColor(color, true);
        }

        /// <summary>
        /// Partial or invalid text is silently ignored until it parses; once it does, the box is
        /// rewritten with the normalized form.
        /// </summary>
        private void TextBoxHex_TextChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }

            string text = textBoxHex.Text.Trim();
            // Lets the user type bare digits such as FF8000, which become #FF8000 before parsing.
            if ((text.Length == 6) && !text.StartsWith("#", StringComparison.Ordinal))
            {
                text = "#" + text;
            }

            Color parsed;
            if (TryParseHexColor(text, out parsed))
            {
                SetSelectedColor(parsed, true);
            }
        }

        private void AcceptColor()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Accepts only the exact shape '#' plus six hex digits, parsed as three two-digit channels
        /// with the invariant culture. Anything else returns false with color set to Color.Empty.
        /// For example, "#FF8000" gives (255, 128, 0).
        /// </summary>
        private static bool TryParseHexColor(string text, out Color color)
        {
            color = Color.Empty;
            if (String.IsNullOrWhiteSpace(text) || !text.StartsWith("#", StringComparison.Ordinal) || (text.Length != 7))
            {
                return false;
            }

            int red, green, blue;
            if (!Int32.TryParse(text.Substring(1, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out red))
            {
                return false;
            }
            if (!Int32.TryParse(text.Substring(3, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out green))
            {
                return false;
            }
            if (!Int32.TryParse(text.Substring(5, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out blue))
            {
                return false;
            }

            color = Color.FromArgb(red, green, blue);
            return true;
        }

        /// <summary>
        /// Standard HSB-to-RGB conversion with hue in degrees. Inputs are clamped first, so hue
        /// never reaches 360 and the sector index stays 0–5. Example: h=30, s=1, b=1 gives sector 0
        /// and fraction 0.5, so p=0 and t=0.5, producing (255, 128, 0) after rounding.
        /// </summary>
        private static Color ColorFromHsb(double h, double s, double b)
        {
            h = Math.Max(0, Math.Min(359.999, h));
            s = Math.Max(0, Math.Min(1, s));
            b = Math.Max(0, Math.Min(1, b));

            // With no saturation the hue is irrelevant, so the result is the gray level b scaled
            // to 0–255.
            if (s <= 0)
            {
                int value = ClampToByte(b * 255.0);
                return Color.FromArgb(value, value, value);
            }

            double hueSector = h / 60.0;
            int sector = (int)Math.Floor(hueSector);
            double fraction = hueSector - sector;

            // p, q and t are the low, falling and rising channel levels within the current
            // 60-degree sector; the switch assigns them to red, green and blue by sector.
            double p = b * (1.0 - s);
            double q = b * (1.0 - (s * fraction));
            double t = b * (1.0 - (s * (1.0 - fraction)));

            double red;
            double green;
            double blue;

            switch (sector)
            {
                case 0:
                    red = b;
                    green = t;
                    blue = p;
                    break;
                case 1:
                    red = q;
                    green = b;
                    blue = p;
                    break;
                case 2:
                    red = p;
                    green = b;
                    blue = t;
                    break;
                case 3:
                    red = p;
                    green = q;
                    blue = b;
                    break;
                case 4:
                    red = t;
                    green = p;
                    blue = b;
                    break;
                // Covers sector 5 (300–360 degrees, magenta back to red); the earlier clamp keeps
                // larger sectors from occurring.
                default:
                    red = b;
                    green = p;
                    blue = q;
                    break;
            }

            return Color.FromArgb(ClampToByte(red * 255.0), ClampToByte(green * 255.0), ClampToByte(blue * 255.0));
        }

        /// <summary>
        /// Inverse of ColorFromHsb: brightness is the largest channel, saturation is the spread
        /// divided by that maximum, and hue comes from which channel is largest. Example: (255,
        /// 128, 0) gives max 1 and delta 1, so h ≈ 30.1, s=1 and b=1.
        /// </summary>
        private static void ColorToHsb(Color color, out double h, out double s, out double b)
        {
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double bl = color.B / 255.0;

            double max = Math.Max(r, Math.Max(g, bl));
            double min = Math.Min(r, Math.Min(g, bl));
            double delta = max - min;

            // Grays have no defined hue, so 0 is used; this is why the form keeps its own hue
            // field instead of relying on this result.
            if (delta <= 0)
            {
                h = 0;
            }
            else if (Math.Abs(max - r) < 0.0001)
            {
                // The C# % operator keeps the sign, so a red-dominant color with blue above green
                // comes out negative. For (255, 0, 128), h ≈ -30.1, which the wrap below turns
                // into 329.9.
                h = 60.0 * (((g - bl) / delta) % 6.0);
            }
            else if (Math.Abs(max - g) < 0.0001)
            {
                h = 60.0 * (((bl - r) / delta) + 2.0);
            }
            else
            {
                h = 60.0 * (((r - g) / delta) + 4.0);
            }

            if (h < 0)
            {
                h += 360;
            }
            // Guards the division for black, where max is 0.
            s = max <= 0 ? 0 : delta / max;
            b = max;
        }

        /// <summary>
        /// Rounds and limits a channel to 0–255 so Color.FromArgb never receives an out-of-range
        /// value.
        /// </summary>
        private static int ClampToByte(double value)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(value)));
        }

        /// <summary>
        /// Lets the borderless form be dragged by the given control. Each call captures its own
        /// press point, and each mouse move shifts the form by the pointer's offset from that
        /// point.
        /// </summary>
        private void WireDrag(Control control)
        {
            Point dragStart = Point.Empty;
            control.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    dragStart = e.Location;
                }
            };
            control.MouseMove += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    Left += (e.X - dragStart.X);
                    Top += (e.Y - dragStart.Y);
                }
            };
        }

        /// <summary>
        /// Carries a field pick: saturation from the x position and brightness from the y position,
        /// each in 0–1.
        /// </summary>
        private sealed class ColorFieldEventArgs : EventArgs
        {
            public ColorFieldEventArgs(double saturation, double brightness)
            {
                Saturation = saturation;
                Brightness = brightness;
            }

            public double Saturation { get; private set; }
            public double Brightness { get; private set; }
        }

        private sealed class HueEventArgs : EventArgs
        {
            public HueEventArgs(double hue)
            {
                Hue = hue;
            }

            public double Hue { get; private set; }
        }

        /// <summary>
        /// Draws a square of every saturation (left to right, 0 to 1) and brightness (top to
        /// bottom, 1 to 0) for the current hue, with a ring at the selected point. It reports
        /// presses and drags through ColorPicked and double clicks through ColorAccepted.
        /// </summary>
        private sealed class ColorFieldControl : Control
        {
            private double hue;
            private double saturation;
            private double brightness;

            public event EventHandler<ColorFieldEventArgs> ColorPicked;
            public event EventHandler ColorAccepted;

            public ColorFieldControl()
            {
                DoubleBuffered = true;
                Cursor = Cursors.Cross;
            }

            /// <summary>
            /// Only stores the values and repaints; it raises no event, so the form can call it
            /// while updating without feedback.
            /// </summary>
            public void SetValues(double newHue, double newSaturation, double newBrightness)
            {
                hue = newHue;
                saturation = newSaturation;
                brightness = newBrightness;
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                // The gradient is rebuilt pixel by pixel on each paint, since it depends on the
                // current hue.
                using (var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
                {
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        // The Math.Max(1, ...) guards keep a 1-pixel-tall or 1-pixel-wide control
                        // from dividing by zero.
                        double b = 1.0 - ((double)y / (double)Math.Max(1, bitmap.Height - 1));
                        for (int x = 0; x < bitmap.Width; x++)
                        {
                            double s = (double)x / (double)Math.Max(1, bitmap.Width - 1);
                            bitmap.SetPixel(x, y, ColorFromHsb(hue, s, b));
                        }
                    }

                    e.Graphics.DrawImageUnscaled(bitmap, 0, 0);
                }

                using (var border = new Pen(Color.FromArgb(85, 85, 90)))
                {
                    e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
                }

                // Maps the selection back to pixels by the same scale as Pick. On a 262-pixel
                // field, saturation 0.5 lands at x=131 after rounding 130.5.
                int cursorX = (int)Math.Round(saturation * (Width - 1));
                int cursorY = (int)Math.Round((1.0 - brightness) * (Height - 1));
                var cursorRect = new Rectangle(cursorX - 5, cursorY - 5, 10, 10);
                using (var shadow = new Pen(Color.Black, 2f))
                using (var highlight = new Pen(Color.White, 1f))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.DrawEllipse(shadow, cursorRect);
                    e.Graphics.DrawEllipse(highlight, cursorRect);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Pick(e.Location);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (e.Button == MouseButtons.Left)
                {
                    Pick(e.Location);
                }
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                Pick(e.Location);
                EventHandler accepted = ColorAccepted;
                if (accepted != null)
                {
                    accepted(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Clamps to 0–1, so dragging past the edges keeps reporting the edge value instead of
            /// going out of range.
            /// </summary>
            private void Pick(Point point)
            {
                double s = Math.Max(0, Math.Min(1, (double)point.X / (double)Math.Max(1, Width - 1)));
                double b = Math.Max(0, Math.Min(1, 1.0 - ((double)point.Y / (double)Math.Max(1, Height - 1))));
                EventHandler<ColorFieldEventArgs> handler = ColorPicked;
                if (handler != null)
                {
                    handler(this, new ColorFieldEventArgs(s, b));
                }
            }
        }

        /// <summary>
        /// Vertical rainbow strip with hue 0 at the top and 359.999 at the bottom, at full
        /// saturation and brightness. It marks the current hue with a triangle on each side.
        /// </summary>
        private sealed class HueStripControl : Control
        {
            private double hue;

            public event EventHandler<HueEventArgs> HuePicked;
            public event EventHandler HueAccepted;

            public HueStripControl()
            {
                DoubleBuffered = true;
                Cursor = Cursors.Hand;
            }

            public void SetHue(double newHue)
            {
                // Uses the same 0–359.999 clamp as ColorFromHsb, so the marker position and the
                // color agree.
                hue = Math.Max(0, Math.Min(359.999, newHue));
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                for (int y = 0; y < Height; y++)
                {
                    double h = ((double)y / (double)Math.Max(1, Height - 1)) * 359.999;
                    using (var pen = new Pen(ColorFromHsb(h, 1.0, 1.0)))
                    {
                        e.Graphics.DrawLine(pen, 0, y, Width - 1, y);
                    }
                }

                using (var border = new Pen(Color.FromArgb(85, 85, 90)))
                {
                    e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
                }

                // Example: hue 180 on a 262-pixel strip gives 180/359.999 × 261 ≈ 130.5, which
                // rounds to y=131.
                int markerY = (int)Math.Round((hue / 359.999) * (Height - 1));
                Point[] left = new[]
                {
                    new Point(-1, markerY),
                    new Point(-8, markerY - 5),
                    new Point(-8, markerY + 5)
                };
                Point[] right = new[]
                {
                    new Point(Width, markerY),
                    new Point(Width + 7, markerY - 5),
                    new Point(Width + 7, markerY + 5)
                };
                using (var brush = new SolidBrush(Color.White))
                using (var outline = new Pen(Color.Black))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.FillPolygon(brush, left);
                    e.Graphics.DrawPolygon(outline, left);
                    e.Graphics.FillPolygon(brush, right);
                    e.Graphics.DrawPolygon(outline, right);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Pick(e.Y);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (e.Button == MouseButtons.Left)
                {
                    Pick(e.Y);
                }
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e)
            {
                base.OnMouseDoubleClick(e);
                Pick(e.Y);
                EventHandler accepted = HueAccepted;
                if (accepted != null)
                {
                    accepted(this, EventArgs.Empty);
                }
            }

            private void Pick(int y)
            {
                // Inverse of the paint mapping; clamping makes drags above or below the strip
                // report 0 or 359.999.
                double h = Math.Max(0, Math.Min(359.999, ((double)y / (double)Math.Max(1, Height - 1)) * 359.999));
                EventHandler<HueEventArgs> handler = HuePicked;
                if (handler != null)
                {
                    handler(this, new HueEventArgs(h));
                }
            }
        }
    }
}
