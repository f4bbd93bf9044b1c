/*
 * Loads the suite's local JSON manifest from the first usable of several candidate locations, and
 * compares the file versions of installed executables against the versions it lists. Load does not
 * throw for missing or broken files; it returns an empty manifest with Found false.
 * GetInstalledVersion produces strings that IsUpdateAvailable understands, including the Not
 * installed and Installed placeholders.
 */
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace LanraVex;

internal sealed class SuiteManifest
{
    private const string ManifestFileName = "suite-manifest.json";

    public int SchemaVersion { get; set; }
    public string SuiteVersion { get; set; } = string.Empty;
    public DateTime BuildDateUtc { get; set; }
    public List<SuiteManifestComponent> Components { get; set; } = [];
    /// <summary>
    /// Has a private setter, so System.Text.Json leaves it unset when reading; Load sets it and
    /// SourcePath after a successful read.
    /// </summary>
    public bool Found { get; private set; }
    public string SourcePath { get; private set; } = string.Empty;

    public static SuiteManifest Load(string suiteManagerDirectory, string installRoot)
    {
        // Searched in order: the Suite Manager's own directory, the install root's Suite Manager
        // folder, the install root, then the app's base directory.
        var candidates = new[]
        {
            Path.Combine(suiteManagerDirectory, ManifestFileName),
            Path.Combine(installRoot, @"Suite Manager", ManifestFileName),
            Path.Combine(installRoot, ManifestFileName),
            Path.Combine(AppContext.BaseDirectory, ManifestFileName)
        };

        // Case-insensitive de-duplication avoids re-reading a path when two candidates coincide,
        // such as when the Suite Manager directory is the install root's Suite Manager folder. A
        // file that exists but is malformed is skipped like a missing one.
        foreach (var candidate in candidates.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            var manifest = TryRead(candidate);
            if (manifest is null)
            {
                continue;
            }

            manifest.Found = true;
            manifest.SourcePath = candidate;
            return manifest;
        }

        return new SuiteManifest();
    }

    public SuiteManifestComponent? FindComponent(string componentId)
    {
        return Components.FirstOrDefault(component =>
            string.Equals(component.Id, componentId, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Falls back to the component's built-in version when the manifest has no entry or a blank
    /// one.
    /// </summary>
    public string GetAvailableVersion(SuiteComponent component)
    {
        var manifestComponent = FindComponent(component.ComponentId);
        if (!string.IsNullOrWhiteSpace(manifestComponent?.Version))
        {
            return manifestComponent.Version.Trim();
        }

        return component.Version;
    }

    /// <summary>
    /// Prefers ProductVersion, then FileVersion; an executable with neither yields Installed.
    /// </summary>
    public static string GetInstalledVersion(SuiteComponent component, string installRoot)
    {
        var fullPath = Path.Combine(installRoot, component.RelativeExePath);
        if (!File.Exists(fullPath))
        {
            return "Not installed";
        }

        var info = FileVersionInfo.GetVersionInfo(fullPath);
        if (!string.IsNullOrWhiteSpace(info.ProductVersion))
        {
            return info.ProductVersion.Trim();
        }

        if (!string.IsNullOrWhiteSpace(info.FileVersion))
        {
            return info.FileVersion.Trim();
        }

        return "Installed";
    }

    /// <summary>
    /// Uses a numeric comparison when both strings parse, so 1.2.10 counts as newer than 1.2.9.
    /// Otherwise any textual difference counts as an update, so an installed value of Installed
    /// reports an update for any non-empty available version. Version.TryParse needs two to four
    /// parts, so a bare 1 takes the text path.
    /// </summary>
    public static bool IsUpdateAvailable(string installedVersion, string availableVersion)
    {
        if (string.IsNullOrWhiteSpace(installedVersion) ||
            string.Equals(installedVersion, "Not installed", StringComparison.OrdinalIgnoreCase) ||
            string.IsNullOrWhiteSpace(availableVersion))
        {
            return false;
        }

        if (Version.TryParse(CleanVersion(installedVersion), out var installed) &&
            Version.TryParse(CleanVersion(availableVersion), out var available))
        {
            return available > installed;
        }

        return !string.Equals(
            installedVersion.Trim(),
            availableVersion.Trim(),
            StringComparison.OrdinalIgnoreCase);
    }

    private static SuiteManifest? TryRead(string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                return null;
            }

            return JsonSerializer.Deserialize<SuiteManifest>(
                File.ReadAllText(path),
                new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                });
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Cuts build metadata and anything after a space, so 1.4.2+abc123 and 1.4.2 beta both become
    /// 1.4.2. A leading plus sign or space is not cut, because the index must be above zero.
    /// </summary>
    private static string CleanVersion(string value)
    {
        var trimmed = (value ?? string.Empty).Trim();
        var build = trimmed.IndexOf('+');
        if (build > 0)
        {
            trimmed = trimmed[..build];
        }

        var space = trimmed.IndexOf(' ');
        if (space > 0)
        {
            trimmed = trimmed[..space];
        }

        return trimmed;
    }
}

/// <summary>
/// Manifest entry matched to a SuiteComponent by Id, ignoring case.
/// </summary>
internal sealed class SuiteManifestComponent
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public string RelativeExePath { get; set; } = string.Empty;
}
