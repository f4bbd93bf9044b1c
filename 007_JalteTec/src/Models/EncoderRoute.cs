/*
 * Holds one route's editable settings plus its live Status and progress text, and builds the
 * output destination string from Kind and the address fields. OutputSizeLabel ties one label to
 * four fields through OutputStandard, so setting it overwrites width, height, frame rate and
 * interlacing at once. AudioProgress is left out of JSON serialization, while the other status
 * strings are not.
 */
using System.Text.Json.Serialization;

namespace JalteTec.Models;

public sealed class EncoderRoute
{
    public bool Enabled { get; set; } = true;
    public RouteDirection Direction { get; set; } = RouteDirection.Send;
    public string Name { get; set; } = "Program";

    /// <summary>
    /// Per-route NDI iNPUT. Blank uses the global NDI source chooser.
    /// Ignored when Direction is Receive.
    /// </summary>
    public string InputSourceName { get; set; } = "";

    /// <summary>
    /// Name advertised as the NDI source created from an SRT feed.
    /// Only used when Direction is Receive.
    /// </summary>
    public string ReceiveOutputName { get; set; } = "QUARILIX SRT Receive";
    public OutputKind Kind { get; set; }
    public string Address { get; set; } = "0.0.0.0";
    public bool PhoneOverlayEnabled { get; set; }
    public string PhoneNumber { get; set; } = "";
    public string PhoneFontFamily { get; set; } = "Arial";
    public int PhoneFontSize { get; set; } = 24;
    public int PhoneFontColorArgb { get; set; } = unchecked((int)0xFF0A1826);
    public string PhoneOverlayPlacement { get; set; } = "16:9";
    public int PhoneOverlayX { get; set; } = 110;
    public int PhoneOverlayY { get; set; } = 945;
    public int PhoneOverlayWidth { get; set; } = 278;
    public int PhoneOverlayHeight { get; set; } = 45;
    public string PhoneOverlayImagePath { get; set; } = "";
    public int Port { get; set; } = 9000;
    public SrtConnectionMode Mode { get; set; }
    public string Path { get; set; } = "/live/program";
    public string FilePath { get; set; } = "output.ts";
    public int UdpPacketSize { get; set; } = 1316;
    public string VideoCodec { get; set; } = "h264_nvenc";
    public string AudioCodec { get; set; } = "aac";
    public int VideoBitrateKbps { get; set; } = 2000;
    public int MpegTsMuxrateKbps { get; set; } = 0;
    public int OutputWidth { get; set; } = 1280;
    public int OutputHeight { get; set; } = 720;
    public double OutputFrameRate { get; set; } = 60000.0 / 1001;
    public bool OutputInterlaced { get; set; }

    /// <summary>
    /// The getter derives the label from the current four output fields, so it also reflects values
    /// that were set directly rather than through this setter.
    /// </summary>
    public string OutputSizeLabel
    {
        get => OutputStandard.FromRoute(this).Label;
        set
        {
            var standard = OutputStandard.FromLabel(value);
            OutputWidth = standard.Width;
            OutputHeight = standard.Height;
            OutputFrameRate = standard.FrameRate;
            OutputInterlaced = standard.Interlaced;
        }
    }

    public string VideoFraming { get; set; } = VideoFramingMode.Letterbox;
    public int AudioBitrateKbps { get; set; } = 128;
    public double AudioGainDb { get; set; } = -12;
    public int LatencyMs { get; set; } = 1000;
    public string Preset { get; set; } = "veryfast";
    public string Status { get; set; } = "Idle";
    public string EncoderProgress { get; set; } = "";

    /// <summary>
    /// Excluded from JSON, so it is never written or read back with the route; RouterEngine sets it
    /// to "audio=waiting" on start and clears it on stop.
    /// </summary>
    [JsonIgnore]
    public string AudioProgress { get; set; } = "";

    /// <summary>
    /// Same string as Destination, under a second name.
    /// </summary>
    public string CompiledDestination => Destination;

    public string Destination => Kind switch
    {
        OutputKind.Srt => $"srt://{Address}:{Port}?mode={Mode.ToString().ToLowerInvariant()}",
        OutputKind.Udp => $"udp://{Address}:{Port}?pkt_size={UdpPacketSize}",
        OutputKind.Rtmp => $"rtmp://{Address}:{Port}{NormalizePath(Path)}",
        OutputKind.File => FilePath,
        _ => ""
    };

    /// <summary>
    /// A blank path becomes empty, so the RTMP URL ends at the port; otherwise a missing leading
    /// slash is added.
    /// </summary>
    private static string NormalizePath(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return "";
        return path.StartsWith('/') ? path : "/" + path;
    }
}
