/*
 * Runs and supervises routes. Each started route gets one IRouteProcess, either a
 * FfmpegReceiveRouteProcess for Receive or a NdiRawVideoRouteProcess for Send, registered under
 * _sync. Those processes report back through AppendLog, which turns ffmpeg progress lines into
 * route status, and through callbacks that re-raise the public events. Only a route still
 * registered when it completes is treated as failed. Unless a stop was requested or the route is
 * disabled, it is started again three seconds later with its NDI source resolved afresh.
 */
using System.Drawing;
using System.Globalization;
using JalteTec.Models;

namespace JalteTec.Services;

public sealed class RouterEngine
{
    private readonly FfmpegCommandBuilder _commandBuilder = new();
    /// <summary>
    /// Keyed by route instance, since EncoderRoute doesn't override equality; a route rebuilt from
    /// settings is a different key.
    /// </summary>
    private readonly Dictionary<EncoderRoute, IRouteProcess> _runningRoutes = new();
    /// <summary>
    /// Time of the last audio-driven RouteUpdated for each route, used to throttle those events.
    /// </summary>
    private readonly Dictionary<EncoderRoute, long> _audioStatusTicks = new();
    private readonly object _sync = new();
    /// <summary>
    /// Master NDI source name from the latest start call, reused when a failed route is restarted.
    /// </summary>
    private string _activeNdiSourceName = "";
    /// <summary>
    /// Starts true. While it is true, the private StartRoute refuses every start, delayed restarts
    /// included. The public start methods clear it and StopAll sets it.
    /// </summary>
    private bool _stopRequested = true;

    public event EventHandler<string>? LogReceived;
    public event EventHandler<EncoderRoute>? RouteUpdated;
    public event EventHandler<RouteAudioLevelEventArgs>? AudioLevelReceived;
    public event EventHandler<RouteSnapshotEventArgs>? RouteSnapshotReceived;

    public string FfmpegPath
    {
        get => _commandBuilder.FfmpegPath;
        set => _commandBuilder.FfmpegPath = value;
    }

    public bool IsRunning
    {
        get
        {
            lock (_sync) return _runningRoutes.Count > 0;
        }
    }

    public string PreviewCommand(string ndiSourceName, EncoderRoute route) =>
        _commandBuilder.ResolveFfmpegPath() + " " + _commandBuilder.BuildArguments(ndiSourceName, route);

    /// <summary>
    /// Each enabled route uses its own InputSourceName when that is set, otherwise the master name
    /// given here.
    /// </summary>
    public void Start(string ndiSourceName, IEnumerable<EncoderRoute> routes)
    {
        _activeNdiSourceName = ndiSourceName;
        _stopRequested = false;
        foreach (var route in routes.Where(r => r.Enabled))
        {
            StartRoute(route, ResolveRouteNdiSource(route, ndiSourceName));
        }
    }

    /// <summary>
    /// Clears the stop flag like Start, so automatic restarts resume for routes running after this
    /// call.
    /// </summary>
    public void StartRoute(string ndiSourceName, EncoderRoute route)
    {
        _activeNdiSourceName = ndiSourceName;
        _stopRequested = false;
        StartRoute(route, ResolveRouteNdiSource(route, ndiSourceName));
    }

    /// <summary>
    /// The route is removed under the lock before its process is stopped, so the completion
    /// callback finds it unregistered and does not restart it. Status text is reset even when no
    /// process was registered.
    /// </summary>
    public void StopRoute(EncoderRoute route)
    {
        IRouteProcess? routeProcess = null;
        lock (_sync)
        {
            if (_runningRoutes.TryGetValue(route, out routeProcess))
            {
                _runningRoutes.Remove(route);
            }
        }

        if (routeProcess is not null)
        {
            routeProcess.Stop();
            routeProcess.Dispose();
        }

        route.Status = "Idle";
        route.EncoderProgress = "";
        route.AudioProgress = "";
        RouteUpdated?.Invoke(this, route);
    }

    /// <summary>
    /// Returns early for a route already registered, while a stop is requested, or when the route
    /// is disabled. A Send route without a source is marked Idle with a hint and never registered,
    /// so it is not restarted.
    /// </summary>
    private void StartRoute(EncoderRoute route, string ndiSourceName)
    {
        lock (_sync)
        {
            if (_runningRoutes.ContainsKey(route) || _stopRequested || !route.Enabled) return;
            if (route.Direction == RouteDirection.Send && string.IsNullOrWhiteSpace(ndiSourceName))
            {
                route.Status = "Idle";
                route.EncoderProgress = "Select an NDI source first";
                RouteUpdated?.Invoke(this, route);
                AppendLog(route, "Send route skipped. Assign a route NDI source or select a master NDI source first.");
                return;
            }

            route.Status = "Starting";
            route.EncoderProgress = "Starting...";
            route.AudioProgress = "audio=waiting";
            // Creating and storing the process while holding the lock means a concurrent call for
            // the same route finds it registered and returns.
            IRouteProcess routeProcess = route.Direction == RouteDirection.Receive
                ? new FfmpegReceiveRouteProcess(
                    route,
                    _commandBuilder,
                    AppendLog,
                    OnRouteUpdated,
                    OnRouteSnapshotReceived,
                    RouteCompleted)
                : new NdiRawVideoRouteProcess(
                    route,
                    ndiSourceName,
                    _commandBuilder,
                    AppendLog,
                    OnAudioLevelReceived,
                    OnRouteUpdated,
                    OnRouteSnapshotReceived,
                    RouteCompleted);

            _runningRoutes[route] = routeProcess;
        }

        RouteUpdated?.Invoke(this, route);
        AppendLog(
            route,
            route.Direction == RouteDirection.Receive
                ? $"Started SRT receive route for NDI output {route.ReceiveOutputName}"
                : $"Started NDI receiver -> raw video pipe from {ndiSourceName}");
    }

    /// <summary>
    /// Receive routes take no NDI input and get an empty name. For Send, a non-blank
    /// InputSourceName wins over the master name, and both are trimmed: " Cam 2 " gives "Cam 2".
    /// </summary>
    private static string ResolveRouteNdiSource(EncoderRoute route, string masterNdiSourceName)
    {
        if (route.Direction == RouteDirection.Receive)
        {
            return "";
        }

        return !string.IsNullOrWhiteSpace(route.InputSourceName)
            ? route.InputSourceName.Trim()
            : masterNdiSourceName.Trim();
    }

    /// <summary>
    /// The flag is set first so that routes completing during shutdown are not restarted. Routes
    /// are snapshotted and cleared under the lock, then stopped outside it. Unlike StopRoute,
    /// status text is left as the processes set it.
    /// </summary>
    public void StopAll()
    {
        _stopRequested = true;
        IRouteProcess[] processes;
        lock (_sync)
        {
            processes = _runningRoutes.Values.ToArray();
            _runningRoutes.Clear();
        }

        foreach (var process in processes)
        {
            process.Stop();
            process.Dispose();
        }
    }

    /// <summary>
    /// Every non-blank message goes to LogReceived with a local time stamp and the route name. A
    /// progress-looking line also updates EncoderProgress and Status first.
    /// </summary>
    private void AppendLog(EncoderRoute route, string message)
    {
        if (string.IsNullOrWhiteSpace(message)) return;

        if (IsFfmpegProgressLine(message))
        {
            route.EncoderProgress = CompactFfmpegProgress(message);
            // Positive fps and bitrate mean Running. Otherwise the status becomes Connecting,
            // except that Reconnecting, Stopped and Idle are kept so a zero-rate line cannot
            // overwrite them.
            if (HasPositiveFfmpegProgress(message))
            {
                route.Status = "Running";
            }
            else if (!string.Equals(route.Status, "Reconnecting", StringComparison.OrdinalIgnoreCase)
                     && !string.Equals(route.Status, "Stopped", StringComparison.OrdinalIgnoreCase)
                     && !string.Equals(route.Status, "Idle", StringComparison.OrdinalIgnoreCase))
            {
                route.Status = "Connecting";
            }

            RouteUpdated?.Invoke(this, route);
        }

        LogReceived?.Invoke(this, $"[{DateTime.Now:HH:mm:ss}] {route.Name}: {message}");
    }

    private void OnAudioLevelReceived(EncoderRoute route, float left, float right)
    {
        AudioLevelReceived?.Invoke(this, new RouteAudioLevelEventArgs(route, left, right));

        // The level event fires for every sample, but RouteUpdated fires at most once per 250 ms
        // per route: samples at 0, 100 and 300 ms raise it at 0 and 300.
        var now = Environment.TickCount64;
        if (_audioStatusTicks.TryGetValue(route, out var lastStatusTick)
            && now - lastStatusTick < 250)
        {
            return;
        }

        _audioStatusTicks[route] = now;
        RouteUpdated?.Invoke(this, route);
    }

    private void OnRouteUpdated(EncoderRoute route) => RouteUpdated?.Invoke(this, route);

    private void OnRouteSnapshotReceived(EncoderRoute route, Bitmap snapshot, DateTime capturedAt) =>
        RouteSnapshotReceived?.Invoke(this, new RouteSnapshotEventArgs(route, snapshot, capturedAt));

    private static bool IsFfmpegProgressLine(string message)
    {
        return message.Contains("frame=", StringComparison.Ordinal)
            && message.Contains("fps=", StringComparison.Ordinal);
    }

    /// <summary>
    /// For "frame= 120 fps= 59 q=23.0 bitrate=2000.0kbits/s" this gives "fps=59
    /// bitrate=2000.0kbits/s". A negative fps shows as 0 and a missing value as "-". If both values
    /// are missing, the message is returned unchanged.
    /// </summary>
    private static string CompactFfmpegProgress(string message)
    {
        var fps = ExtractFfmpegValue(message, "fps=");
        var bitrate = ExtractFfmpegValue(message, "bitrate=");
        if (double.TryParse(fps, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsedFps) && parsedFps < 0)
        {
            fps = "0";
        }

        if (string.IsNullOrWhiteSpace(fps) && string.IsNullOrWhiteSpace(bitrate))
        {
            return message;
        }

        return $"fps={BlankIfMissing(fps)}  bitrate={BlankIfMissing(bitrate)}";
    }

    /// <summary>
    /// Also true when fps is above 0.1 and the bitrate is unparseable. "bitrate=N/A", for example,
    /// has an empty leading numeric run and parses to NaN.
    /// </summary>
    private static bool HasPositiveFfmpegProgress(string message)
    {
        var fps = ParseLeadingDouble(ExtractFfmpegValue(message, "fps="));
        var bitrate = ParseLeadingDouble(ExtractFfmpegValue(message, "bitrate="));

        if (fps > 0.1 && bitrate > 1) return true;

        return fps > 0.1 && double.IsNaN(bitrate);
    }

    /// <summary>
    /// Keeps the leading run of digits, signs and dots, so "2000.0kbits/s" parses as 2000; blank or
    /// unparseable input gives NaN.
    /// </summary>
    private static double ParseLeadingDouble(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return double.NaN;
        return double.TryParse(
            new string(value.Trim().TakeWhile(character =>
                char.IsDigit(character) || character is '+' or '-' or '.').ToArray()),
            NumberStyles.Float,
            CultureInfo.InvariantCulture,
            out var parsed)
            ? parsed
            : double.NaN;
    }

    /// <summary>
    /// Takes the first space-separated token that starts with the key. The value is the rest of
    /// that token, or the next token when it is empty, as in "fps= 59". No match gives an empty
    /// string.
    /// </summary>
    private static string ExtractFfmpegValue(string message, string key)
    {
        var parts = message.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (var index = 0; index < parts.Length; index++)
        {
            var part = parts[index];
            if (!part.StartsWith(key, StringComparison.Ordinal)) continue;

            var value = part[key.Length..];
            if (!string.IsNullOrWhiteSpace(value)) return value;
            if (index + 1 < parts.Length) return parts[index + 1];
        }

        return string.Empty;
    }

    private static string BlankIfMissing(string value)
    {
        return string.IsNullOrWhiteSpace(value) ? "-" : value;
    }

    private void RouteCompleted(EncoderRoute route)
    {
        // A route no longer registered was stopped on purpose by StopRoute or StopAll.
        lock (_sync)
        {
            if (!_runningRoutes.Remove(route)) return;
        }

        // A route that fails after a stop request or while disabled stays unregistered, and its
        // status is left as the process set it.
        if (_stopRequested || !route.Enabled) return;

        var restartNdiSourceName = ResolveRouteNdiSource(route, _activeNdiSourceName);
        if (route.Direction == RouteDirection.Send && string.IsNullOrWhiteSpace(restartNdiSourceName))
        {
            return;
        }

        route.Status = "Reconnecting";
        route.EncoderProgress = "Reconnecting in 3 seconds";
        RouteUpdated?.Invoke(this, route);
        AppendLog(route, "Route stopped unexpectedly. Reconnecting in 3 seconds.");

        // After three seconds on a pool thread, the private StartRoute rechecks the stop flag,
        // registration and Enabled, so StopAll during the delay cancels the restart. Exceptions
        // are discarded.
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(3)).ConfigureAwait(false);
                StartRoute(route, restartNdiSourceName);
            }
            catch
            {
            }
        });
    }
}

public sealed class RouteAudioLevelEventArgs : EventArgs
{
    public RouteAudioLevelEventArgs(EncoderRoute route, float left, float right)
    {
        Route = route;
        Left = left;
        Right = right;
    }

    public EncoderRoute Route { get; }
    public float Left { get; }
    public float Right { get; }
}

public sealed class RouteSnapshotEventArgs : EventArgs
{
    public RouteSnapshotEventArgs(EncoderRoute route, Bitmap snapshot, DateTime capturedAt)
    {
        Route = route;
        Snapshot = snapshot;
        CapturedAt = capturedAt;
    }

    public EncoderRoute Route { get; }
    public Bitmap Snapshot { get; }
    public DateTime CapturedAt { get; }
}
