/*
 * Describes one installable suite component: its display and grouping data, licensing links,
 * dependency ids, and the executable path, relative to the install root, that shows whether it is
 * present.
 */
using System.IO;

namespace LanraVex;

internal sealed class SuiteComponent
{
    public required string Name { get; init; }
    public required string ComponentId { get; init; }
    public string GroupDescription { get; init; } = string.Empty;
    public string LicenseModuleId { get; init; } = string.Empty;
    public string LicenseDisplayName { get; init; } = string.Empty;
    public string LicenseNote { get; init; } = string.Empty;
    public string[] RequiresComponentIds { get; init; } = [];
    public bool IsLaunchable { get; init; } = true;
    public bool TrackUpdates { get; init; } = true;
    public required string RelativeExePath { get; init; }
    public required string Version { get; init; }
    public required string Description { get; init; }
    public required string Category { get; init; }
    public required string GroupName { get; init; }
    public int IndentLevel { get; init; }
    public required string SizeLabel { get; init; }
    /// <summary>
    /// The only settable property, so selection can be toggled after construction; it starts as
    /// selected.
    /// </summary>
    public bool Selected { get; set; } = true;

    /// <summary>
    /// Installed means only that the executable file exists under the install root; no version is
    /// checked here.
    /// </summary>
    public bool IsInstalled(string installRoot) => File.Exists(Path.Combine(installRoot, RelativeExePath));
}
