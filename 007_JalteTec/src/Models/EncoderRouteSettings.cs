/*
 * Serializable copy of a route's settings, without its run-time status text. FromRoute copies a
 * live route field for field and normalizes only the framing label. ToRoute builds a fresh route
 * and repairs values on the way: negative sizes, non-positive frame rates, blank receive names and
 * placements, negative muxrates and out-of-range latencies get fallbacks. The route built by
 * ToRoute always starts with Status Idle.
 */
using JalteTec.Models;

namespace JalteTec.Models;

public sealed class EncoderRouteSettings
{
    public RouteDirection Direction { get; set; } = RouteDirection.Send;
    public bool Enabled { get; set; } = true;
    public string Name { get; set; } = "Program";
    public string InputSourceName { get; set; } = "";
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
    public string VideoFraming { get; set; } = VideoFramingMode.Letterbox;
    public int AudioBitrateKbps { get; set; } = 128;
    public double AudioGainDb { get; set; } = -12;
    public int LatencyMs { get; set; } = 1000;
    public string Preset { get; set; } = "veryfast";

    /// <summary>
    /// Latencies above this are integer-divided by 1000 in NormalizeLatencyMs instead of being
    /// kept.
    /// </summary>
    private const int MaxReasonableLatencyMs = 60000;

    /// <summary>
    /// Status, EncoderProgress and AudioProgress have no counterpart here, so they are dropped. A
    /// differently cased or unknown VideoFraming is replaced by its canonical label or by
    /// Letterbox.
    /// </summary>
    public static EncoderRouteSettings FromRoute(EncoderRoute route) => new()
    {
        Enabled = route.Enabled,
        Direction = route.Direction,
        Name = route.Name,
        InputSourceName = route.InputSourceName,
        ReceiveOutputName = route.ReceiveOutputName,
        Kind = route.Kind,
        Address = route.Address,
        PhoneOverlayEnabled = route.PhoneOverlayEnabled,
        PhoneNumber = route.PhoneNumber,
        PhoneFontFamily = route.PhoneFontFamily,
        PhoneFontSize = route.PhoneFontSize,
        PhoneFontColorArgb = route.PhoneFontColorArgb,
        PhoneOverlayPlacement = route.PhoneOverlayPlacement,
        PhoneOverlayX = route.PhoneOverlayX,
        PhoneOverlayY = route.PhoneOverlayY,
        PhoneOverlayWidth = route.PhoneOverlayWidth,
        PhoneOverlayHeight = route.PhoneOverlayHeight,
        PhoneOverlayImagePath = route.PhoneOverlayImagePath,
        Port = route.Port,
        Mode = route.Mode,
        Path = route.Path,
        FilePath = route.FilePath,
        UdpPacketSize = route.UdpPacketSize,
        VideoCodec = route.VideoCodec,
        AudioCodec = route.AudioCodec,
        VideoBitrateKbps = route.VideoBitrateKbps,
        MpegTsMuxrateKbps = route.MpegTsMuxrateKbps,
        OutputWidth = route.OutputWidth,
        OutputHeight = route.OutputHeight,
        OutputFrameRate = route.OutputFrameRate,
        OutputInterlaced = route.OutputInterlaced,
        VideoFraming = VideoFramingMode.Normalize(route.VideoFraming),
        AudioBitrateKbps = route.AudioBitrateKbps,
        AudioGainDb = route.AudioGainDb,
        LatencyMs = route.LatencyMs,
        Preset = route.Preset
    };

    /// <summary>
    /// Each call gives a new EncoderRoute instance; RouterEngine keys running routes by instance,
    /// so a route built here never matches a running one, even with equal settings.
    /// </summary>
    public EncoderRoute ToRoute()
    {
        // Zero passes through unchanged; only negative values fall back, to 1280 by 720.
        var outputWidth = OutputWidth >= 0 ? OutputWidth : 1280;
        var outputHeight = OutputHeight >= 0 ? OutputHeight : 720;
        // A frame rate of zero, below zero, or NaN (which fails the > 0 test) is replaced by
        // OutputStandard's default for the repaired size and the interlaced flag.
        var outputFrameRate = OutputFrameRate > 0
            ? OutputFrameRate
            : OutputStandard.DefaultFrameRate(outputWidth, outputHeight, OutputInterlaced);

        // A null InputSourceName becomes empty and surrounding spaces are trimmed, so a
        // whitespace-only name counts as unset and RouterEngine falls back to the master NDI
        // source. A negative MpegTsMuxrateKbps is clamped to 0.
        return new EncoderRoute
        {
            Enabled = Enabled,
            Direction = Direction,
            Name = Name,
            InputSourceName = InputSourceName?.Trim() ?? "",
            ReceiveOutputName = string.IsNullOrWhiteSpace(ReceiveOutputName) ? "QUARILIX SRT Receive" : ReceiveOutputName,
            Kind = Kind,
            Address = Address,
            PhoneOverlayEnabled = PhoneOverlayEnabled,
            PhoneNumber = PhoneNumber,
            PhoneFontFamily = PhoneFontFamily,
            PhoneFontSize = PhoneFontSize,
            PhoneFontColorArgb = PhoneFontColorArgb,
            PhoneOverlayPlacement = string.IsNullOrWhiteSpace(PhoneOverlayPlacement) ? "16:9" : PhoneOverlayPlacement,
            PhoneOverlayX = PhoneOverlayX,
            PhoneOverlayY = PhoneOverlayY,
            PhoneOverlayWidth = PhoneOverlayWidth,
            PhoneOverlayHeight = PhoneOverlayHeight,
            PhoneOverlayImagePath = PhoneOverlayImagePath,
            Port = Port,
            Mode = Mode,
            Path = Path,
            FilePath = FilePath,
            UdpPacketSize = UdpPacketSize,
            VideoCodec = VideoCodec,
            AudioCodec = AudioCodec,
            VideoBitrateKbps = VideoBitrateKbps,
            MpegTsMuxrateKbps = Math.Max(0, MpegTsMuxrateKbps),
            OutputWidth = outputWidth,
            OutputHeight = outputHeight,
            OutputFrameRate = outputFrameRate,
            OutputInterlaced = OutputInterlaced,
            VideoFraming = VideoFramingMode.Normalize(VideoFraming),
            AudioBitrateKbps = AudioBitrateKbps,
            AudioGainDb = AudioGainDb,
            LatencyMs = NormalizeLatencyMs(LatencyMs),
            Preset = Preset,
            Status = "Idle"
        };
    }

    /// <summary>
    /// Maps stored latency values: 0 stays 0, any negative value becomes 1000, and 1 to 60000 is
    /// kept. Larger values are integer-divided by 1000, so 75000 becomes 75 and 120500 becomes 120.
    /// </summary>
    private static int NormalizeLatencyMs(int latencyMs)
    {
        if (latencyMs == 0) return 0;
        if (latencyMs < 0) return 1000;

        return latencyMs > MaxReasonableLatencyMs
            ? Math.Max(1, latencyMs / 1000)
            : latencyMs;
    }
}
