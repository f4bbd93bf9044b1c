/*
 * Defines a dark color palette and two helpers that apply it to WinForms controls: StyleButton
 * restyles an existing button in place, picking colors from its primary and danger flags, and
 * Label builds a new auto-sized, transparent label in Segoe UI.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanraVex;

internal static class Theme
{
    public static readonly Color Background = Color.FromArgb(30, 30, 30);
    public static readonly Color Panel = Color.FromArgb(43, 43, 43);
    public static readonly Color PanelAlt = Color.FromArgb(34, 39, 45);
    public static readonly Color Input = Color.FromArgb(22, 25, 28);
    public static readonly Color Border = Color.FromArgb(72, 72, 72);
    public static readonly Color Text = Color.FromArgb(245, 245, 245);
    public static readonly Color Muted = Color.FromArgb(176, 184, 194);
    public static readonly Color Accent = Color.FromArgb(0, 174, 239);
    public static readonly Color AccentDark = Color.FromArgb(0, 96, 150);
    public static readonly Color Success = Color.FromArgb(35, 170, 80);
    public static readonly Color Warning = Color.FromArgb(240, 175, 35);
    public static readonly Color Danger = Color.FromArgb(170, 35, 50);

    public static void StyleButton(Button button, bool primary = false, bool danger = false)
    {
        button.FlatStyle = FlatStyle.Flat;
        // Danger takes precedence over primary, so with both true the button gets Danger; with
        // neither it gets a neutral slate gray.
        button.BackColor = danger ? Danger : primary ? AccentDark : Color.FromArgb(48, 58, 68);
        button.ForeColor = Text;
        // The border depends only on primary, so a danger button keeps the gray border.
        button.FlatAppearance.BorderColor = primary ? Accent : Color.FromArgb(96, 105, 115);
        // Hover and pressed colors ignore primary: every non-danger button shares the same blue
        // shades.
        button.FlatAppearance.MouseOverBackColor = danger ? Color.FromArgb(190, 45, 60) : Color.FromArgb(0, 82, 126);
        button.FlatAppearance.MouseDownBackColor = danger ? Color.FromArgb(120, 20, 30) : Color.FromArgb(0, 62, 96);
        button.FlatAppearance.BorderSize = 1;
        // Without this, visual styles would paint over the BackColor set above.
        button.UseVisualStyleBackColor = false;
    }

    /// <summary>
    /// Each call creates a new Font; muted switches the text color to Muted.
    /// </summary>
    public static Label Label(string text, float size = 10, bool bold = false, bool muted = false) => new()
    {
        Text = text,
        AutoSize = true,
        BackColor = Color.Transparent,
        ForeColor = muted ? Muted : Text,
        Font = new Font("Segoe UI", size, bold ? FontStyle.Bold : FontStyle.Regular)
    };
}
