using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>The .NET Core enum that Program passes to Application.SetHighDpiMode.</summary>
    public enum HighDpiMode { DpiUnaware, SystemAware, PerMonitor, PerMonitorV2, DpiUnawareGdiScaled }
}

namespace DorviRen
{
    /// <summary>
    /// .NET Core members that the code calls and net48 lacks, with the same behaviour. net48 has no
    /// per-process DPI switch to call, so SetHighDpiMode reports that no mode was set.
    /// </summary>
    internal static class Net48Compat
    {
        extension(Application)
        {
            public static bool SetHighDpiMode(HighDpiMode mode) => false;
        }

        extension(Math)
        {
            public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
            public static double Clamp(double value, double min, double max) => value < min ? min : value > max ? max : value;
        }

        extension(File)
        {
            public static void Move(string sourceFileName, string destFileName, bool overwrite)
            {
                if (overwrite && File.Exists(destFileName)) File.Delete(destFileName);
                File.Move(sourceFileName, destFileName);
            }
        }

        public static Task WaitForExitAsync(this Process process, CancellationToken cancellationToken = default)
        {
            return Task.Run(() =>
            {
                while (!process.WaitForExit(100)) cancellationToken.ThrowIfCancellationRequested();
            }, cancellationToken);
        }

        public static IEnumerable<T> TakeLast<T>(this IEnumerable<T> source, int count)
        {
            var list = source.ToList();
            return list.Skip(Math.Max(0, list.Count - count));
        }

        public static bool Contains(this string s, string value, StringComparison comparisonType) => s.IndexOf(value, comparisonType) >= 0;
    }
}
