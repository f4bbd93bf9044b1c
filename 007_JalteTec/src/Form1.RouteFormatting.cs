using System.Globalization;
using JalteTec.Models;

namespace JalteTec;

public partial class Form1 : Form
{
    /// <summary>
    /// The route's own NDI input wins over the master source; a receive route has no NDI input.
    /// The same rule as RouterEngine uses when it starts the route.
    /// </summary>
    private string ResolveRouteInputSource(EncoderRoute route)
    {
        if (route.Direction == RouteDirection.Receive)
        {
            return "";
        }

        return !string.IsNullOrWhiteSpace(route.InputSourceName)
            ? route.InputSourceName.Trim()
            : GetSelectedSourceName().Trim();
    }

    /// <summary>
    /// "host:port" for network outputs, the file path for File.
    /// </summary>
    private static string FormatRouteDestination(EncoderRoute route)
    {
        return route.Kind == OutputKind.File ? route.FilePath : $"{route.Address}:{route.Port}";
    }

    private string FormatRouteInputSource(EncoderRoute route)
    {
        if (route.Direction == RouteDirection.Receive)
        {
            return "NDI output: " + (string.IsNullOrWhiteSpace(route.ReceiveOutputName) ? "QUARILIX SRT Receive" : route.ReceiveOutputName.Trim());
        }

        if (!string.IsNullOrWhiteSpace(route.InputSourceName))
        {
            return "Route NDI: " + route.InputSourceName.Trim();
        }

        var master = GetSelectedSourceName();
        return string.IsNullOrWhiteSpace(master) ? "Master NDI: not selected" : "Master NDI: " + master;
    }

    /// <summary>
    /// The bitrate FFmpeg reports for the running route, e.g. "2346 kbit/s"; "-" before it reports
    /// one.
    /// </summary>
    private static string FormatRouteVideoBitrate(EncoderRoute route)
    {
        var bitrate = ReadProgressNumber(route.EncoderProgress, "bitrate=");
        return double.IsNaN(bitrate) ? "-" : $"{bitrate:0} kbit/s";
    }

    /// <summary>
    /// The frame rate FFmpeg reports for the running route, else the configured output rate.
    /// </summary>
    private static string FormatRouteFps(EncoderRoute route)
    {
        var fps = ReadProgressNumber(route.EncoderProgress, "fps=");
        if (!double.IsNaN(fps))
        {
            return $"{Math.Max(0, fps):0.##} fps";
        }

        return route.OutputFrameRate > 0 ? $"{route.OutputFrameRate:0.##} fps" : "source fps";
    }

    /// <summary>
    /// The first word of the audio progress ending in the suffix, e.g. "48kHz" or "2ch"; empty
    /// when there is none.
    /// </summary>
    private static string ExtractAudioToken(string progress, string suffix)
    {
        return (progress ?? "")
            .Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .FirstOrDefault(token => !token.Contains('=')
                && token.Length > suffix.Length
                && token.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)
                && char.IsDigit(token[token.Length - suffix.Length - 1])) ?? "";
    }

    /// <summary>
    /// The level word of the audio progress ("-12.5dB") as "-12.5 dB"; "-" when there is none.
    /// </summary>
    private static string FormatAudioLevel(string progress)
    {
        var token = ExtractAudioToken(progress, "dB");
        return double.TryParse(token.Substring(0, Math.Max(0, token.Length - 2)), NumberStyles.Float, CultureInfo.InvariantCulture, out var level)
            ? $"{level:0.0} dB"
            : "-";
    }

    /// <summary>
    /// Number after a key in FFmpeg progress text ("bitrate=2345.6kbits/s" gives 2345.6); NaN when
    /// the key is missing or has no number ("bitrate=N/A", "bitrate=-").
    /// </summary>
    private static double ReadProgressNumber(string progress, string key)
    {
        var index = (progress ?? "").IndexOf(key, StringComparison.OrdinalIgnoreCase);
        if (index < 0)
        {
            return double.NaN;
        }

        var value = new string(progress.Substring(index + key.Length).TrimStart()
            .TakeWhile(character => char.IsDigit(character) || character is '.' or '-').ToArray());
        return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : double.NaN;
    }

    /// <summary>
    /// Hides the route snapshot over the live preview and drops its image.
    /// </summary>
    private void HideMasterRoutePreview()
    {
        if (_routeSnapshotPreview == null || _routeSnapshotPreviewStatus == null)
        {
            return;
        }

        _routeSnapshotPreview.Visible = false;
        _routeSnapshotPreviewStatus.Visible = false;
        ReplacePictureBoxImage(_routeSnapshotPreview, null);
    }

    /// <summary>
    /// A send route previews the NDI source it sends; a receive route has none to preview.
    /// </summary>
    private bool TryGetRoutePreviewSource(EncoderRoute route, out string sourceName)
    {
        sourceName = ResolveRouteInputSource(route);
        return !string.IsNullOrWhiteSpace(sourceName);
    }
}
