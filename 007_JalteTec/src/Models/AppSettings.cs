/*
 * Holds the ffmpeg executable path and the saved list of route settings.
 */
namespace JalteTec.Models;

public sealed class AppSettings
{
    public string FfmpegPath { get; set; } = "ffmpeg";
    public List<EncoderRouteSettings> Routes { get; set; } = new();
}
