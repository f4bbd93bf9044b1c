/*
 * Lists NDI sources by opening a Finder, waiting half a second, then reading its Sources sorted by
 * name. Any exception yields an empty list.
 */
using NewTek.NDI;
using JalteTec.Models;

namespace JalteTec.Services;

public sealed class NdiSourceProvider
{
    public IReadOnlyList<NdiSourceInfo> GetSources()
    {
        try
        {
            using var finder = new Finder(true, null, null);
            Thread.Sleep(500);
            return finder.Sources
                .Select(source => new NdiSourceInfo(source.Name))
                .OrderBy(source => source.Name)
                .ToList();
        }
        catch
        {
            return Array.Empty<NdiSourceInfo>();
        }
    }
}
