/*
 * Draws a custom-painted status tile made of several parts: a gradient panel coloured by
 * RouteHealthState, a health fill that rises from the bottom, a title, and metric lines built from
 * Value and Detail. When there is room it also shows send and receive bar meters at the right
 * edge. Setters only store values and call Invalidate, and some skip that call when the value is
 * unchanged, so all drawing happens in OnPaint. OnPaint picks the state or neutral palette and
 * sets out the text and meter areas. It then passes line building to BuildMetricLines and the
 * meters to DrawNetworkMeters and DrawSingleMeter. All percent inputs are clamped to 0–100.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace JalteTec.Controls;

public sealed class RouteHealthTile : Control
{
    private string _title = "SOURCE";
    private string _value = "Idle";
    private string _detail = string.Empty;
    private int _healthPercent;
    private bool _showNetworkMeters;
    private bool _useNeutralPalette;
    private int _sendPercent;
    private int _receivePercent;
    private RouteHealthState _state = RouteHealthState.Idle;

    public RouteHealthTile()
    {
        // The control paints itself in full, with double buffering, and ResizeRedraw repaints the
        // whole tile on every resize, so the layout in OnPaint is always recomputed.
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        BackColor = Color.FromArgb(18, 22, 25);
        ForeColor = Color.White;
        Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
        Size = new Size(140, 56);
    }

    [Category("QUARILIX")]
    public string Title
    {
        get => _title;
        set
        {
            _title = value;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public string Value
    {
        get => _value;
        set
        {
            _value = value;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public string Detail
    {
        get => _detail;
        set
        {
            _detail = value;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public int HealthPercent
    {
        get => _healthPercent;
        set
        {
            // Out-of-range input is clamped, so 150 becomes 100 and -5 becomes 0, and that value
            // drives the fill height in OnPaint.
            _healthPercent = Math.Clamp(value, 0, 100);
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public bool ShowNetworkMeters
    {
        get => _showNetworkMeters;
        set
        {
            // An unchanged value returns early, so repeated sets cause no extra repaint.
            if (_showNetworkMeters == value)
            {
                return;
            }

            _showNetworkMeters = value;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public bool UseNeutralPalette
    {
        get => _useNeutralPalette;
        set
        {
            if (_useNeutralPalette == value)
            {
                return;
            }

            _useNeutralPalette = value;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public int SendPercent
    {
        get => _sendPercent;
        set
        {
            // Clamping happens before the comparison, so setting 120 while the value is already
            // 100 counts as unchanged and does not repaint.
            var clamped = Math.Clamp(value, 0, 100);
            if (_sendPercent == clamped)
            {
                return;
            }

            _sendPercent = clamped;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public int ReceivePercent
    {
        get => _receivePercent;
        set
        {
            var clamped = Math.Clamp(value, 0, 100);
            if (_receivePercent == clamped)
            {
                return;
            }

            _receivePercent = clamped;
            Invalidate();
        }
    }

    [Category("QUARILIX")]
    public RouteHealthState State
    {
        get => _state;
        set
        {
            _state = value;
            Invalidate();
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.Clear(BackColor);

        var bounds = ClientRectangle;
        // A 1px inset panel needs at least 3px per side. Below that the panel would be empty, and
        // LinearGradientBrush cannot be built from an empty rectangle.
        if (bounds.Width <= 2 || bounds.Height <= 2)
        {
            return;
        }

        var panel = new Rectangle(1, 1, bounds.Width - 2, bounds.Height - 2);
        // UseNeutralPalette swaps in a grey panel where only the border colour follows the state.
        var palette = _useNeutralPalette ? GetNeutralPalette(_state) : GetPalette(_state);
        using (var baseBrush = new LinearGradientBrush(panel, palette.BaseTop, palette.BaseBottom, LinearGradientMode.Vertical))
        {
            e.Graphics.FillRectangle(baseBrush, panel);
        }

        // The health fill is hidden while network meters are on, even if the meters end up too
        // small to draw. Its height is at least 2px, so with a 54px panel, 1% gives round(0.54)=0
        // raised to 2, and 50% gives 27.
        if (_healthPercent > 0 && !_showNetworkMeters)
        {
            var fillHeight = Math.Max(2, (int)Math.Round(panel.Height * (_healthPercent / 100.0)));
            var fill = new Rectangle(panel.Left, panel.Bottom - fillHeight, panel.Width, fillHeight);
            using (var fillBrush = new LinearGradientBrush(fill, palette.FillTop, palette.FillBottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(fillBrush, fill);
            }
        }

        using (var borderPen = new Pen(palette.Border, 1F))
        {
            // The border is drawn after the fills so that it sits on top of them. Width and height
            // are reduced by 1 because DrawRectangle covers one pixel past the given size.
            e.Graphics.DrawRectangle(borderPen, 0, 0, bounds.Width - 1, bounds.Height - 1);
        }

        var contentBounds = new Rectangle(
            bounds.Left + 1,
            bounds.Top + 1,
            Math.Max(1, bounds.Width - 2),
            Math.Max(1, bounds.Height - 2));
        var metricsBounds = contentBounds;
        Rectangle? meterBounds = null;
        // Meters appear only when the content area is at least 210 by 44. For a 300px-wide tile,
        // the content is 298 wide, 298/5=59 is capped at 56, the meter sits 7px from the right,
        // and the text area shrinks to 298-56-12=230.
        if (_showNetworkMeters && contentBounds.Width >= 210 && contentBounds.Height >= 44)
        {
            var meterWidth = Math.Min(56, Math.Max(44, contentBounds.Width / 5));
            meterBounds = new Rectangle(
                contentBounds.Right - meterWidth - 7,
                contentBounds.Top + 5,
                meterWidth,
                Math.Max(1, contentBounds.Height - 10));
            metricsBounds.Width = Math.Max(1, metricsBounds.Width - meterWidth - 12);
        }

        // An idle title is dimmed to grey, and any other state gets a slightly translucent
        // near-white.
        var titleColor = _state == RouteHealthState.Idle
            ? Color.FromArgb(185, 190, 196)
            : Color.FromArgb(235, 245, 250, 255);
        var detailColor = palette.Text;
        // The font size is the control font clamped between 7.8 and a cap, which is 8.5 for tiles
        // 34px or shorter and 10 otherwise. With the default 8.5pt font, both cases give 8.5.
        var contentFontSize = Math.Max(7.8F, Math.Min(Font.Size, bounds.Height <= 34 ? 8.5F : 10F));
        using var titleFont = new Font(Font.FontFamily, contentFontSize, FontStyle.Bold);
        using var detailFont = new Font(Font.FontFamily, contentFontSize, FontStyle.Bold);
        // Tiles 34px or shorter use a compact layout with tighter padding, rows and offsets.
        var horizontalPadding = bounds.Height <= 34 ? 5 : 8;
        var valueHeight = bounds.Height <= 34 ? 13 : 17;
        var detailLineHeight = bounds.Height <= 34 ? 14 : 17;
        var titleTop = bounds.Height <= 34 ? 3 : 6;
        // The compact layout pins the metric row near the bottom, so a 30px tile gives 30-14-4=12.
        // Taller tiles start at a fixed 25.
        var valueTop = bounds.Height <= 34 ? bounds.Height - detailLineHeight - 4 : 25;
        var textWidth = Math.Max(1, metricsBounds.Width - horizontalPadding * 2);
        // This counts how many metric lines fit below valueTop, never fewer than one. A 56px tile
        // gives (56-25-4)/17=1, and an 80px tile gives 3. Extra lines from BuildMetricLines are
        // dropped.
        var maxLines = Math.Max(1, (bounds.Height - valueTop - 4) / detailLineHeight);
        var lines = BuildMetricLines(e.Graphics, _value, _detail, textWidth, detailFont)
            .Take(maxLines)
            .ToList();

        TextRenderer.DrawText(
            e.Graphics,
            _title,
            titleFont,
            new Rectangle(metricsBounds.Left + horizontalPadding, titleTop, textWidth, valueHeight),
            titleColor,
            TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);

        for (var index = 0; index < lines.Count; index += 1)
        {
            TextRenderer.DrawText(
                e.Graphics,
                lines[index],
                detailFont,
                new Rectangle(metricsBounds.Left + horizontalPadding, valueTop + (index * detailLineHeight), textWidth, detailLineHeight),
                detailColor,
                TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
        }

        if (meterBounds.HasValue)
        {
            DrawNetworkMeters(e.Graphics, meterBounds.Value, palette, detailFont);
        }
    }

    /// <summary>
    /// Returns no lines, one line or several. Lines may still be wider than the given width,
    /// because OnPaint draws each one with an end ellipsis.
    /// </summary>
    private static IReadOnlyList<string> BuildMetricLines(Graphics graphics, string value, string detail, int width, Font font)
    {
        // Value and Detail are each split on line breaks, and blank parts are removed. If this
        // yields more than one line, those lines are returned as they are, with no width fitting.
        var explicitLines = new[] { value, detail }
            .Where(part => !string.IsNullOrWhiteSpace(part))
            .SelectMany(part => part.Replace("\r\n", "\n").Split('\n', StringSplitOptions.RemoveEmptyEntries))
            .Select(part => part.Trim())
            .Where(part => part.Length > 0)
            .ToList();
        if (explicitLines.Count > 1)
        {
            return explicitLines;
        }

        // With at most one explicit line, that line is split on '|' into parts. For example, "12
        // fps|3 ms" yields two parts, which are rejoined with a wider "  |  " separator.
        var parts = explicitLines
            .SelectMany(part => part.Split('|', StringSplitOptions.RemoveEmptyEntries))
            .Select(part => part.Trim())
            .Where(part => part.Length > 0)
            .ToList();
        if (parts.Count == 0)
        {
            return Array.Empty<string>();
        }

        var combined = string.Join("  |  ", parts);
        var combinedSize = TextRenderer.MeasureText(graphics, combined, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
        // If the rejoined text fits the width, it is returned as a single line.
        if (combinedSize.Width <= width)
        {
            return new[] { combined };
        }

        var lines = new List<string>();
        var first = new List<string>();
        var overflow = new List<string>();
        // Parts are packed greedily. The first part always goes on line one, and each later part
        // joins line one only if the joined text still fits. Every part that does not fit goes to
        // one overflow line, so the order can change. With parts A, B and C, where A+B is too wide
        // but A+C fits, the result is "A | C" followed by "B".
        foreach (var part in parts)
        {
            var candidate = first.Count == 0 ? part : string.Join("  |  ", first.Concat(new[] { part }));
            var candidateSize = TextRenderer.MeasureText(graphics, candidate, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
            if (candidateSize.Width <= width || first.Count == 0)
            {
                first.Add(part);
            }
            else
            {
                overflow.Add(part);
            }
        }

        lines.Add(string.Join("  |  ", first));
        if (overflow.Count > 0)
        {
            // The overflow line is not measured, so it may be cut short with an ellipsis.
            lines.Add(string.Join("  |  ", overflow));
        }

        return lines;
    }

    private void DrawNetworkMeters(Graphics graphics, Rectangle bounds, HealthPalette palette, Font font)
    {
        // The meters are skipped when the area is too small to hold two bars and their labels.
        if (bounds.Width <= 20 || bounds.Height <= 24)
        {
            return;
        }

        var spacing = 8;
        // Each bar is 6 to 12px wide, and the pair with an 8px gap is centred in the area. For a
        // 56px area, (56-8)/2=24 is capped at 12, the total width is 32, and the pair starts 12px
        // from the left.
        var meterWidth = Math.Max(6, Math.Min(12, (bounds.Width - spacing) / 2));
        var totalWidth = (meterWidth * 2) + spacing;
        var startLeft = bounds.Left + Math.Max(0, (bounds.Width - totalWidth) / 2);
        // The send meter fills upward from the bottom, and the receive meter fills downward from
        // the top.
        DrawSingleMeter(
            graphics,
            new Rectangle(startLeft, bounds.Top, meterWidth, bounds.Height),
            "S",
            _sendPercent,
            palette,
            font,
            fillFromBottom: true);
        DrawSingleMeter(
            graphics,
            new Rectangle(startLeft + meterWidth + spacing, bounds.Top, meterWidth, bounds.Height),
            "R",
            _receivePercent,
            palette,
            font,
            fillFromBottom: false);
    }

    private static void DrawSingleMeter(Graphics graphics, Rectangle bounds, string label, int percent, HealthPalette palette, Font font, bool fillFromBottom)
    {
        // The label row is the font height plus 1, clamped to 13–16px, and the bar starts 2px
        // below it.
        var labelHeight = Math.Min(16, Math.Max(13, (int)Math.Ceiling(font.GetHeight(graphics)) + 1));
        var meterBounds = new Rectangle(
            bounds.Left,
            bounds.Top + labelHeight + 2,
            bounds.Width,
            Math.Max(1, bounds.Height - labelHeight - 2));
        using (var backBrush = new LinearGradientBrush(meterBounds, Color.FromArgb(18, 22, 25), Color.FromArgb(28, 34, 40), LinearGradientMode.Vertical))
        {
            graphics.FillRectangle(backBrush, meterBounds);
        }

        // The fill leaves room for the 1px border at the top and bottom. For a 40px bar at 50%,
        // round(38*0.5)=19.
        var fillHeight = Math.Max(0, (int)Math.Round((meterBounds.Height - 2) * (Math.Clamp(percent, 0, 100) / 100.0)));
        if (fillHeight > 0)
        {
            // An offset of 1px keeps the fill inside the border at whichever end it grows from.
            var fillTop = fillFromBottom ? meterBounds.Bottom - fillHeight - 1 : meterBounds.Top + 1;
            var fillBounds = new Rectangle(meterBounds.Left + 1, fillTop, Math.Max(1, meterBounds.Width - 2), fillHeight);
            var meterPalette = GetNetworkMeterPalette(percent);
            using var fillBrush = new LinearGradientBrush(fillBounds, meterPalette.Top, meterPalette.Bottom, LinearGradientMode.Vertical);
            graphics.FillRectangle(fillBrush, fillBounds);
        }

        using var borderPen = new Pen(Color.FromArgb(105, 120, 134), 1F);
        // The border and the label are drawn after the fill so that neither is covered.
        graphics.DrawRectangle(borderPen, meterBounds);

        var labelBounds = new Rectangle(bounds.Left, bounds.Top, bounds.Width, labelHeight);
        TextRenderer.DrawText(
            graphics,
            label,
            font,
            labelBounds,
            palette.Text,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
    }

    /// <summary>
    /// Picks the fill gradient by load band: 90 and above, 75–89, 45–74, 12–44, and a grey for
    /// anything below 12. For example, 80 falls in the second band.
    /// </summary>
    private static (Color Top, Color Bottom) GetNetworkMeterPalette(int percent)
    {
        var clamped = Math.Clamp(percent, 0, 100);
        if (clamped >= 90)
        {
            return (Color.FromArgb(92, 18, 26), Color.FromArgb(235, 48, 58));
        }

        if (clamped >= 75)
        {
            return (Color.FromArgb(92, 58, 18), Color.FromArgb(245, 161, 42));
        }

        if (clamped >= 45)
        {
            return (Color.FromArgb(22, 84, 48), Color.FromArgb(42, 210, 112));
        }

        return clamped >= 12
            ? (Color.FromArgb(20, 62, 92), Color.FromArgb(48, 159, 242))
            : (Color.FromArgb(70, 76, 84), Color.FromArgb(110, 118, 128));
    }

    /// <summary>
    /// The base gradient colours the panel, the fill gradient colours the health bar, Border
    /// colours the outline, and Text colours detail lines and meter labels.
    /// </summary>
    private readonly record struct HealthPalette(
        Color BaseTop,
        Color BaseBottom,
        Color FillTop,
        Color FillBottom,
        Color Border,
        Color Text);

    /// <summary>
    /// Gives each state its own panel, fill, border and text colours. Idle, and any state not
    /// listed, falls to the default grey arm.
    /// </summary>
    private static HealthPalette GetPalette(RouteHealthState state)
    {
        return state switch
        {
            RouteHealthState.Good => new HealthPalette(
                Color.FromArgb(17, 24, 22),
                Color.FromArgb(22, 32, 28),
                Color.FromArgb(22, 84, 48),
                Color.FromArgb(38, 178, 94),
                Color.FromArgb(42, 210, 112),
                Color.White),
            RouteHealthState.Starting => new HealthPalette(
                Color.FromArgb(17, 24, 34),
                Color.FromArgb(22, 35, 50),
                Color.FromArgb(18, 52, 112),
                Color.FromArgb(48, 159, 242),
                Color.FromArgb(48, 159, 242),
                Color.White),
            RouteHealthState.Warning => new HealthPalette(
                Color.FromArgb(30, 26, 18),
                Color.FromArgb(46, 34, 20),
                Color.FromArgb(92, 58, 18),
                Color.FromArgb(245, 161, 42),
                Color.FromArgb(250, 190, 80),
                Color.White),
            RouteHealthState.Error => new HealthPalette(
                Color.FromArgb(32, 18, 20),
                Color.FromArgb(48, 22, 26),
                Color.FromArgb(92, 18, 26),
                Color.FromArgb(235, 48, 58),
                Color.FromArgb(245, 70, 78),
                Color.White),
            RouteHealthState.Disabled => new HealthPalette(
                Color.FromArgb(17, 20, 23),
                Color.FromArgb(21, 25, 29),
                Color.FromArgb(34, 38, 43),
                Color.FromArgb(70, 76, 84),
                Color.FromArgb(92, 100, 110),
                Color.FromArgb(165, 170, 176)),
            _ => new HealthPalette(
                Color.FromArgb(17, 20, 23),
                Color.FromArgb(21, 25, 29),
                Color.FromArgb(30, 35, 42),
                Color.FromArgb(62, 70, 80),
                Color.FromArgb(105, 114, 124),
                Color.FromArgb(210, 216, 222))
        };
    }

    /// <summary>
    /// The panel and fill greys are the same for every state. Only the border marks Error, Warning
    /// or Starting, with every other state getting grey, and the text is always white.
    /// </summary>
    private static HealthPalette GetNeutralPalette(RouteHealthState state)
    {
        var topColor = state switch
        {
            RouteHealthState.Error => Color.FromArgb(235, 80, 80),
            RouteHealthState.Warning => Color.FromArgb(240, 177, 72),
            RouteHealthState.Starting => Color.FromArgb(48, 159, 242),
            _ => Color.FromArgb(120, 132, 144)
        };

        return new HealthPalette(
            Color.FromArgb(29, 32, 36),
            Color.FromArgb(48, 53, 59),
            Color.FromArgb(52, 58, 64),
            Color.FromArgb(86, 94, 104),
            topColor,
            Color.White);
    }
}
