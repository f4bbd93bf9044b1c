/*
 * Runs one SRT receive route. It opens an NDI sender, starts FFmpeg with the receive arguments,
 * reads fixed-size BGRA frames from its standard output and passes each one to NDI. A background
 * task started by the constructor does all the work, and it reports progress through the route
 * fields and the routeUpdated callback, plus a small thumbnail at most every five seconds. Stop
 * and Dispose can run on other threads. The _stopRequested flag, the cancellation token and the
 * _sync lock around _process let them end FFmpeg whether or not it has started. The completed
 * callback runs exactly once, when the worker finishes.
 */
namespace JalteTec.Services;

using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using BrineTra;
using JalteTec.Models;

public sealed class FfmpegReceiveRouteProcess : IRouteProcess
{
    private readonly EncoderRoute _route;
    private readonly FfmpegCommandBuilder _commandBuilder;
    private readonly Action<EncoderRoute, string> _log;
    private readonly Action<EncoderRoute> _routeUpdated;
    private readonly Action<EncoderRoute, Bitmap, DateTime> _routeSnapshotReceived;
    private readonly Action<EncoderRoute> _completed;
    /// <summary>
    /// Started in the constructor, so the route begins running as soon as the object exists.
    /// </summary>
    private readonly Task _worker;
    private readonly CancellationTokenSource _stopToken = new();
    /// <summary>
    /// Guards _process between the worker that publishes it and Stop or Dispose that end or release
    /// it.
    /// </summary>
    private readonly object _sync = new();
    private Process? _process;
    /// <summary>
    /// Set by the worker. Cleared atomically by DestroyNdiSender so only one caller destroys it.
    /// </summary>
    private IntPtr _ndiSender;
    /// <summary>
    /// Set only in RunAsync's finally block, after the NDI sender has been destroyed.
    /// </summary>
    private volatile bool _hasExited;
    /// <summary>
    /// Holds 0 or 1 and is changed through Interlocked. Once set to 1 it is never reset.
    /// </summary>
    private int _stopRequested;
    /// <summary>
    /// Tick count of the last snapshot. It starts at 0, so the first frame qualifies once the
    /// system has been up more than five seconds.
    /// </summary>
    private long _lastSnapshotTicks;

    public FfmpegReceiveRouteProcess(
        EncoderRoute route,
        FfmpegCommandBuilder commandBuilder,
        Action<EncoderRoute, string> log,
        Action<EncoderRoute> routeUpdated,
        Action<EncoderRoute, Bitmap, DateTime> routeSnapshotReceived,
        Action<EncoderRoute> completed)
    {
        _route = route;
        _commandBuilder = commandBuilder;
        _log = log;
        _routeUpdated = routeUpdated;
        _routeSnapshotReceived = routeSnapshotReceived;
        _completed = completed;
        _worker = Task.Run(RunAsync);
    }

    public bool HasExited => _hasExited;

    /// <summary>
    /// Only the first call does any work. Cancelling first ends the pending stdout read in the
    /// pump, and then FFmpeg is ended if it has already been published.
    /// </summary>
    public void Stop()
    {
        if (Interlocked.Exchange(ref _stopRequested, 1) == 1)
        {
            return;
        }

        try
        {
            _stopToken.Cancel();
        }
        catch
        {
        }

        StopFfmpegProcess();

        _route.Status = "Stopped";
    }

    /// <summary>
    /// Waits at most three seconds for the worker before releasing the token and the process, and
    /// swallows errors from both steps.
    /// </summary>
    public void Dispose()
    {
        Stop();
        try
        {
            _worker.Wait(TimeSpan.FromSeconds(3));
        }
        catch
        {
        }

        try
        {
            _stopToken.Dispose();
        }
        catch
        {
        }

        lock (_sync)
        {
            _process?.Dispose();
            _process = null;
        }
    }

    /// <summary>
    /// Steps run in a fixed order: status, NDI sender, FFmpeg path, process start, publishing the
    /// process, the stop re-check, then the frame pump. Every exit path ends in the finally block.
    /// </summary>
    private async Task RunAsync()
    {
        try
        {
            _route.Status = "Starting";
            _route.EncoderProgress = FormatReceiveProgress();
            _route.AudioProgress = "audio=receive-video-only";
            _routeUpdated(_route);

            // If the sender cannot be created, the method returns before FFmpeg is ever started.
            // The finally block still runs.
            NDIlib.initialize();
            _ndiSender = CreateNdiSender();
            if (_ndiSender == IntPtr.Zero)
            {
                _route.Status = "NDI sender failed";
                _route.EncoderProgress = "NDI out failed: " + GetNdiOutputName();
                _routeUpdated(_route);
                _log(_route, "NDI sender failed: " + GetNdiOutputName());
                return;
            }

            string ffmpeg = _commandBuilder.ResolveFfmpegPath();
            if (!string.Equals(ffmpeg, _commandBuilder.FfmpegPath, StringComparison.OrdinalIgnoreCase))
            {
                _log(_route, "Using bundled FFmpeg: " + ffmpeg);
            }

            ProcessStartInfo start = new()
            {
                FileName = ffmpeg,
                Arguments = _commandBuilder.BuildReceiveArguments(_route),
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            // The full command line is logged before start, so it is visible even if the launch
            // fails.
            _log(_route, "Receive FFmpeg command: " + ffmpeg + " " + start.Arguments);

            Process process = new()
            {
                StartInfo = start,
                EnableRaisingEvents = true
            };
            process.ErrorDataReceived += (_, e) => HandleFfmpegError(e.Data);
            // An exit caused by Stop is ignored here, so Stop's "Stopped" status is not
            // overwritten with the exit code.
            process.Exited += (_, _) =>
            {
                if (Interlocked.CompareExchange(ref _stopRequested, 0, 0) == 1)
                {
                    return;
                }

                _route.Status = $"Exited ({process.ExitCode})";
                _route.EncoderProgress = FormatReceiveProgress();
                _routeUpdated(_route);
                _log(_route, _route.Status);
            };

            try
            {
                process.Start();
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.NativeErrorCode is 2 or 3)
            {
                string expectedFfmpeg = _commandBuilder.GetExpectedBundledFfmpegPath();
                _route.Status = "FFmpeg missing";
                _route.EncoderProgress = "FFmpeg not found";
                _routeUpdated(_route);
                _log(_route, "FFmpeg was not found. Expected bundled path: " + expectedFfmpeg);
                _log(_route, "Reinstall with FFmpeg Tools selected, or install FFmpeg on PATH.");
                throw;
            }

            // Publishing under the lock lets StopFfmpegProcess find the process from another
            // thread.
            lock (_sync)
            {
                _process = process;
            }

            // A Stop that ran before publication found no process, so the process is ended here.
            if (Interlocked.CompareExchange(ref _stopRequested, 0, 0) == 1)
            {
                StopFfmpegProcess();
                return;
            }

            _route.Status = _route.Mode == SrtConnectionMode.Listener ? "Waiting for caller" : "Connecting";
            _route.EncoderProgress = _route.Mode == SrtConnectionMode.Listener
                ? FormatReceiveProgress() + " | listening " + FormatListenEndpoint()
                : FormatReceiveProgress() + " | calling " + FormatListenEndpoint();
            _routeUpdated(_route);
            _log(_route, "Started SRT receive video on " + FormatListenEndpoint() + " -> NDI output: " + GetNdiOutputName());
            // Only stderr is read by event, and its lines go to the log. Stdout stays a binary
            // stream read by the pump.
            process.BeginErrorReadLine();

            await PumpRawVideoToNdiAsync(process, _stopToken.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            _route.Status = "Stopped";
        }
        catch (Exception ex)
        {
            // Failures caused by stopping, such as a read on a killed process, are reported as
            // Stopped rather than Error.
            if (Interlocked.CompareExchange(ref _stopRequested, 0, 0) == 1)
            {
                _route.Status = "Stopped";
                return;
            }

            _route.Status = "Error";
            _route.EncoderProgress = ex.Message;
            _routeUpdated(_route);
            _log(_route, ex.Message);
        }
        finally
        {
            DestroyNdiSender();
            _hasExited = true;
            _completed(_route);
        }
    }

    /// <summary>
    /// A zero return means creation failed, which RunAsync checks. The native name string is freed
    /// whether or not creation succeeds.
    /// </summary>
    private IntPtr CreateNdiSender()
    {
        IntPtr sourceName = NDIlib.StringToNative(GetNdiOutputName());
        try
        {
            NDIlib.send_create_t createSettings = new()
            {
                p_ndi_name = sourceName,
                p_groups = IntPtr.Zero,
                clock_video = true,
                clock_audio = true
            };
            return NDIlib.send_create_v3(ref createSettings);
        }
        finally
        {
            NDIlib.FreeNativeString(sourceName);
        }
    }

    private void DestroyNdiSender()
    {
        IntPtr sender = Interlocked.Exchange(ref _ndiSender, IntPtr.Zero);
        if (sender != IntPtr.Zero)
        {
            try
            {
                NDIlib.send_destroy(sender);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// The frame size must match the FFmpeg receive output, which uses the same clamps. Example:
    /// 1920x1080 gives a stride of 7680 and 8,294,400 bytes per frame. One buffer is reused for
    /// every frame.
    /// </summary>
    private async Task PumpRawVideoToNdiAsync(Process process, CancellationToken token)
    {
        int width = Math.Max(16, _route.OutputWidth);
        int height = Math.Max(16, _route.OutputHeight);
        int stride = width * 4;
        int frameSize = stride * height;
        byte[] frame = new byte[frameSize];
        int framesSent = 0;
        long lastReportTicks = Environment.TickCount64;

        while (!token.IsCancellationRequested && !process.HasExited)
        {
            int read = await ReadExactAsync(process.StandardOutput.BaseStream, frame, frameSize, token).ConfigureAwait(false);
            if (read == 0)
            {
                break;
            }

            // A partial frame can only occur at end of stream. It is logged and ends the loop
            // rather than being sent.
            if (read < frameSize)
            {
                _log(_route, $"Incomplete receive video frame: {read}/{frameSize} bytes.");
                break;
            }

            SendVideoFrame(frame, width, height, stride);
            TryPublishSnapshot(frame, width, height);
            framesSent++;

            long now = Environment.TickCount64;
            // Status updates go out about once a second. Example: 60 frames over 1200 ms reports
            // "50 fps". The counter and timer then restart.
            if (now - lastReportTicks >= 1000)
            {
                double fpsStatus = Math.Max(0.001, (now - lastReportTicks) / 1000.0);
                _route.Status = "Running";
                _route.EncoderProgress = $"{FormatReceiveProgress()} | {framesSent / fpsStatus:0.#} fps";
                _route.AudioProgress = "audio=receive-video-only";
                _routeUpdated(_route);
                framesSent = 0;
                lastReportTicks = now;
            }
        }
    }

    /// <summary>
    /// The sender is read once, so a sender destroyed concurrently is either used as captured or
    /// skipped when zero. The buffer is pinned only for the duration of the send call.
    /// </summary>
    private void SendVideoFrame(byte[] frame, int width, int height, int stride)
    {
        IntPtr sender = _ndiSender;
        if (sender == IntPtr.Zero)
        {
            return;
        }

        GCHandle pinned = GCHandle.Alloc(frame, GCHandleType.Pinned);
        try
        {
            NDIlib.video_frame_v2_t ndiFrame = new()
            {
                xres = width,
                yres = height,
                FourCC = NDIlib.FourCC_type_e.FourCC_type_BGRA,
                frame_rate_N = GetFrameRateNumerator(_route.OutputFrameRate),
                frame_rate_D = GetFrameRateDenominator(_route.OutputFrameRate),
                picture_aspect_ratio = GetPictureAspectRatio(width, height),
                frame_format_type = NDIlib.frame_format_type_e.frame_format_type_progressive,
                timecode = NDIlib.send_timecode_synthesize,
                p_data = pinned.AddrOfPinnedObject(),
                line_stride_in_bytes = stride,
                p_metadata = IntPtr.Zero,
                timestamp = 0
            };
            NDIlib.send_send_video_v2(sender, ref ndiFrame);
        }
        finally
        {
            pinned.Free();
        }
    }

    /// <summary>
    /// Returns count unless the stream ends first. In that case it returns the bytes read so far,
    /// which may be 0.
    /// </summary>
    private static async Task<int> ReadExactAsync(Stream stream, byte[] buffer, int count, CancellationToken token)
    {
        int offset = 0;
        while (offset < count)
        {
            int read = await stream.ReadAsync(buffer.AsMemory(offset, count - offset), token).ConfigureAwait(false);
            if (read == 0)
            {
                break;
            }

            offset += read;
        }

        return offset;
    }

    /// <summary>
    /// Rate-limits snapshots to one per 5000 ms. The bitmap is handed to the callback and is not
    /// disposed here.
    /// </summary>
    private void TryPublishSnapshot(byte[] bgraFrame, int width, int height)
    {
        long now = Environment.TickCount64;
        if (now - Interlocked.Read(ref _lastSnapshotTicks) < 5000)
        {
            return;
        }

        Interlocked.Exchange(ref _lastSnapshotTicks, now);
        Bitmap? snapshot = CreateRouteSnapshot(bgraFrame, width, height);
        if (snapshot is not null)
        {
            _routeSnapshotReceived(_route, snapshot, DateTime.Now);
        }
    }

    /// <summary>
    /// The source bitmap wraps the pinned BGRA bytes directly, so it is disposed before the handle
    /// is freed. Example: 720x576 gives scale min(0.222, 0.156) = 0.15625, so it draws at 112x90,
    /// offset 24 pixels from the left, on a black 160x90 canvas. Any drawing error returns null.
    /// </summary>
    private static Bitmap? CreateRouteSnapshot(byte[] bgraFrame, int width, int height)
    {
        GCHandle pinned = GCHandle.Alloc(bgraFrame, GCHandleType.Pinned);
        try
        {
            using Bitmap source = new(width, height, width * 4, PixelFormat.Format32bppArgb, pinned.AddrOfPinnedObject());
            Bitmap snapshot = new(160, 90, PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(snapshot))
            {
                graphics.Clear(Color.Black);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                double scale = Math.Min(160.0 / width, 90.0 / height);
                int drawWidth = Math.Max(1, (int)Math.Round(width * scale));
                int drawHeight = Math.Max(1, (int)Math.Round(height * scale));
                graphics.DrawImage(source, new Rectangle((160 - drawWidth) / 2, (90 - drawHeight) / 2, drawWidth, drawHeight));
            }

            return snapshot;
        }
        catch
        {
            return null;
        }
        finally
        {
            pinned.Free();
        }
    }

    private void HandleFfmpegError(string? message)
    {
        if (!string.IsNullOrWhiteSpace(message))
        {
            _log(_route, message);
        }
    }

    private string FormatReceiveProgress()
    {
        return "NDI out: " + GetNdiOutputName();
    }

    /// <summary>
    /// Listener mode shows the all-interfaces bind address; caller mode shows the remote address.
    /// </summary>
    private string FormatListenEndpoint()
    {
        return _route.Mode == SrtConnectionMode.Listener
            ? $"0.0.0.0:{_route.Port}"
            : $"{_route.Address}:{_route.Port}";
    }

    /// <summary>
    /// Falls back to a fixed default name when ReceiveOutputName is blank.
    /// </summary>
    private string GetNdiOutputName()
    {
        return string.IsNullOrWhiteSpace(_route.ReceiveOutputName)
            ? "QUARILIX SRT Receive"
            : _route.ReceiveOutputName.Trim();
    }

    /// <summary>
    /// Rates within 0.02 of 59.94 or 29.97 map to 60000/1001 or 30000/1001. Other rates round to a
    /// whole number over 1. Example: 23.976 gives 24/1, 25 gives 25/1, and zero or less gives 30/1.
    /// </summary>
    private static int GetFrameRateNumerator(double fps)
    {
        if (Math.Abs(fps - (60000.0 / 1001.0)) < 0.02)
        {
            return 60000;
        }

        if (Math.Abs(fps - (30000.0 / 1001.0)) < 0.02)
        {
            return 30000;
        }

        return Math.Max(1, (int)Math.Round(fps <= 0 ? 30.0 : fps));
    }

    /// <summary>
    /// Must use the same tolerance tests as GetFrameRateNumerator, so each numerator is paired with
    /// the right denominator.
    /// </summary>
    private static int GetFrameRateDenominator(double fps)
    {
        return Math.Abs(fps - (60000.0 / 1001.0)) < 0.02 ||
            Math.Abs(fps - (30000.0 / 1001.0)) < 0.02
                ? 1001
                : 1;
    }

    /// <summary>
    /// Treats 720x480 and 720x576 as 4:3, matching GetDisplayAspectRatio in the command builder.
    /// Any other size uses its pixel ratio, for example 1920/1080 ≈ 1.778.
    /// </summary>
    private static float GetPictureAspectRatio(int width, int height)
    {
        if (width == 720 && height is 480 or 576)
        {
            return 4.0f / 3.0f;
        }

        return width / (float)Math.Max(1, height);
    }

    /// <summary>
    /// Runs under the lock, so a concurrent Dispose waits. It first waits up to waitMilliseconds
    /// for FFmpeg to exit on its own, then kills the whole process tree and waits up to one more
    /// second. Every error is swallowed.
    /// </summary>
    private void StopFfmpegProcess(int waitMilliseconds = 1500)
    {
        lock (_sync)
        {
            Process? process = _process;
            if (process is null)
            {
                return;
            }

            try
            {
                if (!process.HasExited && !process.WaitForExit(waitMilliseconds))
                {
                    try
                    {
                        process.Kill(entireProcessTree: true);
                    }
                    catch
                    {
                    }

                    try
                    {
                        process.WaitForExit(Math.Min(waitMilliseconds, 1000));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }

}
