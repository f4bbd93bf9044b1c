/*
 * Builds FFmpeg command lines for two directions of a route: receiving SRT into raw BGRA video on
 * standard output, and encoding raw BGRA video plus float audio from pipes into SRT, UDP, RTMP or
 * a file. ResolveFfmpegPath picks the executable first, and the argument builders fill in the
 * rest. BuildRawAvArguments gathers separate pieces for the destination URL, container, encoder,
 * filter chain and bitstream filter, each chosen from the same EncoderRoute. For SRT endpoints,
 * defaults are appended only for query options the configured URL does not already set. Every
 * string value placed on the command line goes through Quote.
 */
namespace JalteTec.Services;

using System.Globalization;
using System.IO;
using JalteTec.Models;

public sealed class FfmpegCommandBuilder
{
    /// <summary>
    /// Seven 188-byte MPEG-TS packets. Used as the default pkt_size for both SRT source and
    /// destination URLs.
    /// </summary>
    private const int SrtPacketSize = 1316;
    /// <summary>
    /// Boundary used by ToSrtLatencyMicroseconds: latencies above it are taken to be in
    /// microseconds already.
    /// </summary>
    private const int MaxReasonableLatencyMs = 60000;
    /// <summary>
    /// A blank or whitespace value is treated as "ffmpeg" by ResolveFfmpegPath. The receive process
    /// compares the resolved path with this value to decide whether to log that a bundled copy is
    /// in use.
    /// </summary>
    public string FfmpegPath { get; set; } = "ffmpeg";

    /// <summary>
    /// A configured value that already looks like a path is returned without any file check. A bare
    /// name is replaced by the first bundled candidate that exists on disk. If none exists, the
    /// bare name is returned so that process start resolves it through the system search path.
    /// </summary>
    public string ResolveFfmpegPath()
    {
        string configured = string.IsNullOrWhiteSpace(FfmpegPath) ? "ffmpeg" : FfmpegPath.Trim();
        if (IsExplicitPath(configured))
        {
            return configured;
        }

        // The candidates are produced lazily, so probing stops at the first file found.
        foreach (string candidate in GetBundledFfmpegCandidates())
        {
            if (File.Exists(candidate))
            {
                return candidate;
            }
        }

        // Example: with the default "ffmpeg" and no bundled copy present, this returns "ffmpeg"
        // unchanged.
        return configured;
    }

    /// <summary>
    /// Gives the same Program Files location that GetBundledFfmpegCandidates probes. The receive
    /// process uses it only in its "not found" log message.
    /// </summary>
    public string GetExpectedBundledFfmpegPath()
    {
        string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        return Path.Combine(programFiles, "QUARILIX", "Tools", "ffmpeg", "ffmpeg.exe");
    }

    /// <summary>
    /// True for rooted paths and for relative ones that contain either separator, such as
    /// "tools/ffmpeg.exe". Only a bare file name counts as not explicit.
    /// </summary>
    private static bool IsExplicitPath(string value)
    {
        return Path.IsPathRooted(value) ||
            value.Contains(Path.DirectorySeparatorChar) ||
            value.Contains(Path.AltDirectorySeparatorChar);
    }

    /// <summary>
    /// The search order is: next to the app, then two subfolders of it, then Tools folders one and
    /// two levels up, then Program Files, then Program Files (x86).
    /// </summary>
    private static IEnumerable<string> GetBundledFfmpegCandidates()
    {
        string baseDirectory = AppContext.BaseDirectory;
        yield return Path.Combine(baseDirectory, "ffmpeg.exe");
        yield return Path.Combine(baseDirectory, "ffmpeg", "ffmpeg.exe");
        yield return Path.Combine(baseDirectory, "Tools", "ffmpeg", "ffmpeg.exe");
        // GetFullPath collapses the ".." segments, so the yielded path is absolute.
        yield return Path.GetFullPath(Path.Combine(baseDirectory, "..", "Tools", "ffmpeg", "ffmpeg.exe"));
        yield return Path.GetFullPath(Path.Combine(baseDirectory, "..", "..", "Tools", "ffmpeg", "ffmpeg.exe"));

        // GetFolderPath can return an empty string when the folder is not defined, so that case is
        // skipped instead of combining onto an empty root.
        string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        if (!string.IsNullOrWhiteSpace(programFiles))
        {
            yield return Path.Combine(programFiles, "QUARILIX", "Tools", "ffmpeg", "ffmpeg.exe");
        }

        string programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        if (!string.IsNullOrWhiteSpace(programFilesX86))
        {
            yield return Path.Combine(programFilesX86, "QUARILIX", "Tools", "ffmpeg", "ffmpeg.exe");
        }
    }

    /// <summary>
    /// Receive routes get the SRT-to-raw-video command. Every other direction goes to the raw
    /// audio/video encode overload, with fixed label text in place of the input size, rate, pipe
    /// and audio format.
    /// </summary>
    public string BuildArguments(string ndiSourceName, EncoderRoute route)
    {
        if (route.Direction == RouteDirection.Receive)
        {
            return BuildReceiveArguments(route);
        }

        return BuildRawAvArguments(
            route,
            "<incoming-width>",
            "<incoming-height>",
            "<incoming-fps>",
            @"\\.\pipe\<audio-pipe>",
            "<sample-rate>",
            "<channels>");
    }

    /// <summary>
    /// Output is fixed-size BGRA frames on pipe:1. PumpRawVideoToNdiAsync reads frames whose size
    /// it computes with the same Math.Max(16, …) clamps, so these clamps and that reader must stay
    /// in step.
    /// </summary>
    public string BuildReceiveArguments(EncoderRoute route)
    {
        string source = BuildSrtSource(route);
        // A width or height of zero or less becomes 16, so the scale and pad filters always get a
        // positive size.
        int width = Math.Max(16, route.OutputWidth);
        int height = Math.Max(16, route.OutputHeight);
        // The picture is scaled down to fit inside the box and padded evenly on both sides.
        // Example: a 1280x720 picture in a 720x576 box scales to 720x405, then gets 85 rows of
        // padding above and 86 below.
        string scaleFilter = string.Join(",",
            $"scale={width}:{height}:force_original_aspect_ratio=decrease",
            $"pad={width}:{height}:(ow-iw)/2:(oh-ih)/2",
            "setsar=1",
            "format=bgra");

        // genpts generates missing timestamps on the SRT input. -an drops audio, and -r forces the
        // output frame rate so the frame count matches the configured rate.
        return string.Join(" ",
            "-hide_banner",
            "-loglevel verbose",
            "-fflags +genpts",
            $"-i {Quote(source)}",
            "-map 0:v:0",
            "-an",
            $"-vf {Quote(scaleFilter)}",
            $"-r {FormatFps(route.OutputFrameRate)}",
            "-f rawvideo",
            "pipe:1").Trim();
    }

    /// <summary>
    /// Converts numeric inputs to text in the invariant culture where decimals could occur. A frame
    /// rate of zero or less becomes 30000/1001 through FormatFps.
    /// </summary>
    public string BuildRawAvArguments(
        EncoderRoute route,
        int width,
        int height,
        double fps,
        string audioPipePath,
        int sampleRate,
        int audioChannels)
    {
        return BuildRawAvArguments(
            route,
            width.ToString(),
            height.ToString(),
            FormatFps(fps),
            audioPipePath,
            sampleRate.ToString(CultureInfo.InvariantCulture),
            audioChannels.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Input 0 is raw BGRA video read from standard input. Input 1 is 32-bit float little-endian
    /// PCM read from the audio pipe path. Only the first stream of each input is mapped.
    /// </summary>
    private string BuildRawAvArguments(
        EncoderRoute route,
        string width,
        string height,
        string fps,
        string audioPipePath,
        string sampleRate,
        string audioChannels)
    {
        string destination = BuildDestination(route);
        string outputFormat = BuildOutputFormat(route);
        string encoderArguments = BuildVideoEncoderArguments(route);
        string videoFilterArguments = BuildVideoFilterArguments(route);
        string outputBitstreamFilterArguments = BuildOutputBitstreamFilterArguments(route);

        // Empty pieces, such as the bitstream filter for non-TS outputs, leave extra spaces inside
        // the string. Trim only removes spaces at the two ends.
        return string.Join(" ",
            "-hide_banner",
            "-loglevel info",
            "-y",
            "-f rawvideo",
            "-pix_fmt bgra",
            $"-video_size {width}x{height}",
            $"-framerate {fps}",
            "-i pipe:0",
            "-f f32le",
            $"-ar {sampleRate}",
            $"-ac {audioChannels}",
            $"-i {Quote(audioPipePath)}",
            "-map 0:v:0",
            "-map 1:a:0",
            videoFilterArguments,
            encoderArguments,
            "-pix_fmt yuv420p",
            $"-c:a {route.AudioCodec}",
            $"-b:a {route.AudioBitrateKbps}k",
            "-ar 48000",
            outputBitstreamFilterArguments,
            outputFormat,
            Quote(destination)).Trim();
    }

    /// <summary>
    /// Routes with no valid output size get only SAR and pixel format set. Otherwise the chain also
    /// sets the display aspect ratio, an optional frame rate and interlacing. No scaling is done in
    /// either chain.
    /// </summary>
    private static string BuildVideoFilterArguments(EncoderRoute route)
    {
        List<string> filters = new();

        // Checking the size first also skips the OutputStandard lookup for such routes.
        if (route.OutputWidth <= 0 || route.OutputHeight <= 0)
        {
            return string.Join(" ", "-vf", Quote("setsar=1,format=yuv420p"));
        }

        // The fps filter is added only when OutputStandard gives a non-blank FilterFrameRate.
        var standard = OutputStandard.FromRoute(route);
        filters.Add("setdar=" + GetDisplayAspectRatio(route));

        if (!string.IsNullOrWhiteSpace(standard.FilterFrameRate))
        {
            filters.Add("fps=" + standard.FilterFrameRate);
        }

        // Weaves pairs of progressive frames into top-field-first interlaced frames. The encoder's
        // field flags and tff=1 in BuildX264Params match this.
        if (route.OutputInterlaced)
        {
            filters.Add("tinterlace=interleave_top");
            filters.Add("setfield=tff");
        }

        filters.Add("format=yuv420p");

        return string.Join(" ", "-vf", Quote(string.Join(",", filters)));
    }

    /// <summary>
    /// Only 720x480 and 720x576 are flagged as 4/3. Every other size, including non-widescreen
    /// ones, is flagged as 16/9.
    /// </summary>
    private static string GetDisplayAspectRatio(EncoderRoute route)
    {
        if (route.OutputWidth == 720 && route.OutputHeight is 480 or 576)
        {
            return "4/3";
        }

        return "16/9";
    }

    /// <summary>
    /// Both branches use constant bitrate with bufsize equal to the bitrate (about one second of
    /// buffer), a 30-frame GOP and no B-frames. The NVENC branch leaves out the interlace flags and
    /// x264-params.
    /// </summary>
    private static string BuildVideoEncoderArguments(EncoderRoute route)
    {
        string bitrate = $"{route.VideoBitrateKbps}k";
        string codec = ResolveVideoCodec(route);
        // Adds the main profile for any codec name containing "264", including NVENC H.264.
        string profileArguments = IsH264Codec(codec) ? "-profile:v main" : "";
        string fieldCodecArguments = route.OutputInterlaced ? "-flags +ildct+ilme -top 1" : "";

        // A case-insensitive match on "nvenc" selects the NVENC option set. Example: "hevc_nvenc"
        // takes this branch but gets no profile.
        if (codec.Contains("nvenc", StringComparison.OrdinalIgnoreCase))
        {
            return string.Join(" ",
                "-c:v", codec,
                profileArguments,
                "-preset p1",
                "-tune ull",
                "-g 30",
                "-bf 0",
                "-forced-idr 1",
                "-rc cbr",
                "-b:v", bitrate,
                "-minrate", bitrate,
                "-maxrate", bitrate,
                "-bufsize", bitrate);
        }

        // A blank route preset falls back to veryfast.
        return string.Join(" ",
            "-c:v", codec,
            profileArguments,
            fieldCodecArguments,
            "-preset", string.IsNullOrWhiteSpace(route.Preset) ? "veryfast" : route.Preset,
            "-tune zerolatency",
            "-g 30",
            "-bf 0",
            "-b:v", bitrate,
            "-minrate", bitrate,
            "-maxrate", bitrate,
            "-bufsize", bitrate,
            "-x264-params", Quote(BuildX264Params(route)));
    }

    /// <summary>
    /// SRT, UDP and files ending .ts, .m2ts or .mts are muxed as MPEG-TS, and RTMP as FLV. Any
    /// other file gets no -f, so FFmpeg chooses the container from the file extension.
    /// </summary>
    private static string BuildOutputFormat(EncoderRoute route)
    {
        return route.Kind switch
        {
            OutputKind.Srt => BuildMpegTsOutputArguments(route),
            OutputKind.Udp => BuildMpegTsOutputArguments(route),
            OutputKind.Rtmp => "-f flv",
            OutputKind.File when IsTransportStreamFile(route.FilePath) => BuildMpegTsOutputArguments(route),
            _ => ""
        };
    }

    /// <summary>
    /// Compares extensions case-insensitively, so "OUT.TS" counts as transport stream.
    /// </summary>
    private static bool IsTransportStreamFile(string filePath)
    {
        string extension = Path.GetExtension(filePath);
        return extension.Equals(".ts", StringComparison.OrdinalIgnoreCase) ||
            extension.Equals(".m2ts", StringComparison.OrdinalIgnoreCase) ||
            extension.Equals(".mts", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Video and audio get fixed PIDs 256 and 257 under service id 1. PAT, SDT and PCR are repeated
    /// at short intervals, and mux delay and preload are zero. The muxrate sets a constant overall
    /// TS bitrate.
    /// </summary>
    private static string BuildMpegTsOutputArguments(EncoderRoute route)
    {
        return string.Join(" ",
            "-streamid 0:256",
            "-streamid 1:257",
            "-metadata service_provider=QUARILIX",
            "-metadata service_name=QUARILIX-SRT",
            "-mpegts_service_id 1",
            "-mpegts_service_type digital_tv",
            "-mpegts_flags +resend_headers",
            $"-muxrate {CalculateMpegTsMuxrate(route).ToString(CultureInfo.InvariantCulture)}",
            "-pcr_period 20",
            "-pat_period 0.1",
            "-sdt_period 0.5",
            "-muxdelay 0",
            "-muxpreload 0",
            "-flush_packets 1",
            "-f mpegts");
    }

    /// <summary>
    /// Each payload bitrate is raised to at least 1 kbps. A configured muxrate is kept only if it
    /// leaves at least 512 kbps above the payload. Example: 4000 video + 128 audio = 4128; a
    /// configured 5000 stays 5000, and a configured 4000 becomes 4640. Either way the result is
    /// returned in bits per second.
    /// </summary>
    private static int CalculateMpegTsMuxrate(EncoderRoute route)
    {
        int payloadKbps = Math.Max(1, route.VideoBitrateKbps) + Math.Max(1, route.AudioBitrateKbps);
        int muxrateKbps = route.MpegTsMuxrateKbps > 0
            ? Math.Max(route.MpegTsMuxrateKbps, payloadKbps + 512)
            : CalculateAutomaticMpegTsMuxrateKbps(payloadKbps);
        return muxrateKbps * 1000;
    }

    /// <summary>
    /// Adds 30% plus 512 kbps and rounds up to the next 100 kbps. Example: 4128 gives ceil(5366.4)
    /// = 5367, plus 512 = 5879, rounded up to 5900 kbps.
    /// </summary>
    private static int CalculateAutomaticMpegTsMuxrateKbps(int payloadKbps)
    {
        int roundedMuxrate = (int)(Math.Ceiling(((int)Math.Ceiling(payloadKbps * 1.30) + 512) / 100.0) * 100);
        return Math.Max(payloadKbps + 512, roundedMuxrate);
    }

    /// <summary>
    /// Uses the same transport-stream test as BuildOutputFormat, and applies only to H.264 codecs.
    /// </summary>
    private static string BuildOutputBitstreamFilterArguments(EncoderRoute route)
    {
        bool isTsOutput = route.Kind is OutputKind.Srt or OutputKind.Udp ||
            (route.Kind == OutputKind.File && IsTransportStreamFile(route.FilePath));
        if (!isTsOutput)
        {
            return "";
        }

        if (!IsH264Codec(ResolveVideoCodec(route)))
        {
            return "";
        }

        // Repeats the stream's extra data (the H.264 parameter sets) on every keyframe, so a
        // receiver that joins mid-stream can start decoding at the next keyframe.
        return string.Join(" ",
            "-bsf:v dump_extra=freq=keyframe");
    }

    /// <summary>
    /// Formats with up to three decimals in the invariant culture. Example: 29.97 gives "29.97",
    /// and 59.94006 gives "59.94". Zero or negative values give "30000/1001".
    /// </summary>
    private static string FormatFps(double fps)
    {
        return fps > 0
            ? fps.ToString("0.###", CultureInfo.InvariantCulture)
            : "30000/1001";
    }

    /// <summary>
    /// Non-SRT destinations are used exactly as configured. For SRT, every default below is added
    /// only when the URL does not already name that option.
    /// </summary>
    private static string BuildDestination(EncoderRoute route)
    {
        if (route.Kind != OutputKind.Srt)
        {
            return route.Destination;
        }

        // Listener SRT routes get a URL built from the port; other routes use the configured
        // destination.
        string destination = BuildSrtEndpoint(route);
        destination = AppendSrtOptionIfMissing(destination, "transtype", "live");
        destination = AppendSrtOptionIfMissing(destination, "pkt_size", SrtPacketSize.ToString(CultureInfo.InvariantCulture));
        destination = AppendSrtOptionIfMissing(destination, "sndbuf", "4000000");
        destination = AppendSrtOptionIfMissing(destination, "tlpktdrop", "0");

        // Latency is added only for a positive LatencyMs, converted by ToSrtLatencyMicroseconds.
        if (route.LatencyMs > 0 && !destination.Contains("latency=", StringComparison.OrdinalIgnoreCase))
        {
            destination = AppendSrtOptionIfMissing(destination, "latency", ToSrtLatencyMicroseconds(route.LatencyMs).ToString(CultureInfo.InvariantCulture));
        }

        // This appends with "&" directly, relying on the mode=caller match meaning a query string
        // is already present.
        if (destination.Contains("mode=caller", StringComparison.OrdinalIgnoreCase) &&
            !destination.Contains("connect_timeout=", StringComparison.OrdinalIgnoreCase))
        {
            destination += "&connect_timeout=10000";
        }

        // Listener URLs get listen_timeout=-1 unless one is already configured.
        if (destination.Contains("mode=listener", StringComparison.OrdinalIgnoreCase) &&
            !destination.Contains("listen_timeout=", StringComparison.OrdinalIgnoreCase))
        {
            destination = AppendSrtOptionIfMissing(destination, "listen_timeout", "-1");
        }

        return destination;
    }

    /// <summary>
    /// Follows the same steps as BuildDestination, but sets the receive buffer (rcvbuf) instead of
    /// the send buffer.
    /// </summary>
    private static string BuildSrtSource(EncoderRoute route)
    {
        string source = BuildSrtEndpoint(route);
        source = AppendSrtOptionIfMissing(source, "transtype", "live");
        source = AppendSrtOptionIfMissing(source, "pkt_size", SrtPacketSize.ToString(CultureInfo.InvariantCulture));
        source = AppendSrtOptionIfMissing(source, "rcvbuf", "4000000");
        source = AppendSrtOptionIfMissing(source, "tlpktdrop", "0");

        if (route.LatencyMs > 0 && !source.Contains("latency=", StringComparison.OrdinalIgnoreCase))
        {
            source = AppendSrtOptionIfMissing(source, "latency", ToSrtLatencyMicroseconds(route.LatencyMs).ToString(CultureInfo.InvariantCulture));
        }

        if (source.Contains("mode=caller", StringComparison.OrdinalIgnoreCase) &&
            !source.Contains("connect_timeout=", StringComparison.OrdinalIgnoreCase))
        {
            source += "&connect_timeout=10000";
        }

        if (source.Contains("mode=listener", StringComparison.OrdinalIgnoreCase) &&
            !source.Contains("listen_timeout=", StringComparison.OrdinalIgnoreCase))
        {
            source = AppendSrtOptionIfMissing(source, "listen_timeout", "-1");
        }

        return source;
    }

    private static string AppendSrtOptionIfMissing(string destination, string key, string value)
    {
        if (destination.Contains(key + "=", StringComparison.OrdinalIgnoreCase))
        {
            return destination;
        }

        string separator = destination.Contains('?') ? "&" : "?";
        return $"{destination}{separator}{key}={value}";
    }

    /// <summary>
    /// Example: 120 gives 120000. 200000 exceeds the boundary and is passed through unchanged. Zero
    /// or negative values give 0.
    /// </summary>
    private static long ToSrtLatencyMicroseconds(int latencyMs)
    {
        if (latencyMs <= 0)
        {
            return 0;
        }

        return latencyMs > MaxReasonableLatencyMs
            ? latencyMs
            : latencyMs * 1000L;
    }

    /// <summary>
    /// Any codec name containing "264" counts, such as libx264 or h264_nvenc.
    /// </summary>
    private static bool IsH264Codec(string codec)
    {
        return codec.Contains("264", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A blank codec falls back to h264_nvenc, so the NVENC branch is the default.
    /// </summary>
    private static string ResolveVideoCodec(EncoderRoute route)
    {
        return string.IsNullOrWhiteSpace(route.VideoCodec)
            ? "h264_nvenc"
            : route.VideoCodec.Trim();
    }

    /// <summary>
    /// Keyframes are placed every 30 frames with no scene-cut keyframes, matching -g 30. Headers
    /// are repeated, and the HRD is signalled as CBR.
    /// </summary>
    private static string BuildX264Params(EncoderRoute route)
    {
        string baseParams = "nal-hrd=cbr:force-cfr=1:repeat-headers=1:keyint=30:min-keyint=30:scenecut=0";

        return route.OutputInterlaced
            ? baseParams + ":tff=1"
            : baseParams;
    }

    /// <summary>
    /// Only SRT-kind routes in Listener mode build their URL from the port and bind to all
    /// interfaces. All other routes start from the configured Destination.
    /// </summary>
    private static string BuildSrtEndpoint(EncoderRoute route)
    {
        if (route.Kind == OutputKind.Srt && route.Mode == SrtConnectionMode.Listener)
        {
            return $"srt://0.0.0.0:{route.Port}?mode=listener";
        }

        return NormalizeSrtListenerHost(route.Destination);
    }

    private static string NormalizeSrtListenerHost(string destination)
    {
        if (!destination.Contains("mode=listener", StringComparison.OrdinalIgnoreCase))
        {
            return destination;
        }

        return destination
            .Replace("srt://127.0.0.1:", "srt://0.0.0.0:", StringComparison.OrdinalIgnoreCase)
            .Replace("srt://localhost:", "srt://0.0.0.0:", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Wraps the value in double quotes and escapes embedded quotes with a backslash, so values
    /// containing spaces, such as filter chains, pipe paths or URLs, stay one argument.
    /// </summary>
    private static string Quote(string value)
    {
        return "\"" + value.Replace("\"", "\\\"") + "\"";
    }
}
