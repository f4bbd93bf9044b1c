/*
 * Defines the four video framing labels and maps any string onto one of them.
 */
namespace JalteTec.Models;

public static class VideoFramingMode
{
    public const string Letterbox = "Letterbox";
    public const string CenterCut = "Center Cut";
    public const string LeftCut = "Left Cut";
    public const string RightCut = "Right Cut";

    public static string[] Labels =>
    [
        Letterbox,
        CenterCut,
        LeftCut,
        RightCut
    ];

    /// <summary>
    /// Matches case-insensitively and returns the canonical label, so "center cut" gives "Center
    /// Cut". Null, blank or unknown values give Letterbox.
    /// </summary>
    public static string Normalize(string? value)
    {
        foreach (var label in Labels)
        {
            if (string.Equals(label, value, StringComparison.OrdinalIgnoreCase)) return label;
        }

        return Letterbox;
    }
}
