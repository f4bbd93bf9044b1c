namespace JalteTec.Models;

/// <summary>
/// One output video standard. FrameRate is frames per second; for interlaced standards
/// FilterFrameRate is the field rate, because the fps filter runs before tinterlace halves it.
/// </summary>
public sealed record OutputStandard(
    string Label,
    int Width,
    int Height,
    double FrameRate,
    bool Interlaced,
    string FilterFrameRate)
{
    private const string DefaultLabel = "720p59.94";

    private static readonly OutputStandard[] Standards =
    [
        new("1080p29.97", 1920, 1080, 30000.0 / 1001, false, "30000/1001"),
        new("1080p59.94", 1920, 1080, 60000.0 / 1001, false, "60000/1001"),
        new("1080i59.94", 1920, 1080, 30000.0 / 1001, true, "60000/1001"),
        new("720p59.94", 1280, 720, 60000.0 / 1001, false, "60000/1001"),
        new("720p50", 1280, 720, 50, false, "50"),
        new("576i50", 720, 576, 25, true, "50"),
        new("480i59.94", 720, 480, 30000.0 / 1001, true, "60000/1001")
    ];

    public static string[] Labels => Standards.Select(standard => standard.Label).ToArray();

    /// <summary>
    /// Unknown or blank labels give 720p59.94.
    /// </summary>
    public static OutputStandard FromLabel(string? label)
    {
        return Standards.FirstOrDefault(standard => string.Equals(standard.Label, label?.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? Standards.First(standard => standard.Label == DefaultLabel);
    }

    /// <summary>
    /// Always one of the Labels: the nearest by height, then scan type, then frame rate. A route
    /// rate of zero or less keeps the source rate, so no fps filter is given.
    /// </summary>
    public static OutputStandard FromRoute(EncoderRoute route)
    {
        var nearest = Standards
            .OrderBy(standard => Math.Abs(standard.Height - route.OutputHeight))
            .ThenBy(standard => standard.Interlaced == route.OutputInterlaced ? 0 : 1)
            .ThenBy(standard => route.OutputFrameRate > 0 ? Math.Abs(standard.FrameRate - route.OutputFrameRate) : 0)
            .First();
        return route.OutputFrameRate > 0 ? nearest : nearest with { FilterFrameRate = "" };
    }

    /// <summary>
    /// The highest standard rate for this height and scan type, e.g. 59.94 for 1080p and 25 for
    /// 576i.
    /// </summary>
    public static double DefaultFrameRate(int width, int height, bool interlaced)
    {
        var matches = Standards.Where(standard => standard.Height == height && standard.Interlaced == interlaced).ToArray();
        if (matches.Length > 0)
        {
            return matches.Max(standard => standard.FrameRate);
        }

        return interlaced ? 30000.0 / 1001 : 60000.0 / 1001;
    }
}
