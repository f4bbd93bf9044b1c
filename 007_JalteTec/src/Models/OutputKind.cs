namespace JalteTec.Models;

/// <summary>
/// settings.json stores the number, so the order must stay as the designer lists it.
/// </summary>
public enum OutputKind
{
    Srt,
    Udp,
    Rtmp,
    File,
    Ndi
}
