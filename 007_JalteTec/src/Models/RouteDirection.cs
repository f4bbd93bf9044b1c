namespace JalteTec.Models;

/// <summary>
/// Send takes an NDI source out through FFmpeg; Receive turns an SRT feed into an NDI source.
/// settings.json stores the number, so the order must stay as the designer lists it.
/// </summary>
public enum RouteDirection
{
    Send,
    Receive
}
