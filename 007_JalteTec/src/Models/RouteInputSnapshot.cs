namespace JalteTec.Models;

/// <summary>
/// The master NDI input as the main window shows it when the route dialog opens: the full
/// source name, its display label and the preview's metadata labels ("Waiting" until the first
/// frame).
/// </summary>
public sealed record RouteInputSnapshot(
    string SourceName,
    string SourceLabel,
    string Resolution,
    string FrameRate,
    string Mode,
    string Audio)
{
    public static RouteInputSnapshot Empty { get; } = new("", "", "Waiting", "Waiting", "NDI", "Embedded");

    public bool HasSource => !string.IsNullOrWhiteSpace(SourceName);

    public bool HasVideoMetadata => HasSource && IsKnown(Resolution) && IsKnown(FrameRate);

    public string SourceText => !HasSource
        ? "not selected"
        : string.IsNullOrWhiteSpace(SourceLabel) ? SourceName.Trim() : SourceLabel.Trim();

    public string SignalText => !HasSource
        ? "No source selected"
        : HasVideoMetadata ? "Receiving " + Mode : "Waiting for video";

    public string VideoText => HasVideoMetadata ? Resolution + " @ " + FrameRate : "Waiting for source";

    public string AudioText => HasSource ? Audio : "Waiting";

    private static bool IsKnown(string value)
    {
        return !string.IsNullOrWhiteSpace(value) && !string.Equals(value, "Waiting", StringComparison.OrdinalIgnoreCase);
    }
}
