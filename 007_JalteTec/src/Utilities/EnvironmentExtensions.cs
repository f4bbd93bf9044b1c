using System.Diagnostics;

namespace JalteTec.Utilities;

/// <summary>
/// net48 has no Environment.TickCount64; this gives the same milliseconds from a monotonic clock.
/// </summary>
public static class EnvironmentExtensions
{
    extension(Environment)
    {
        public static long TickCount64 => (long)(Stopwatch.GetTimestamp() * 1000.0 / Stopwatch.Frequency);
    }
}
