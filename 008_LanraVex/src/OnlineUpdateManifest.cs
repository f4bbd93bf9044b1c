/*
 * Fetches a JSON update feed over HTTP and exposes the suite version, release details and
 * per-component versions it lists. LoadAsync returns an instance whenever it completes. Found is
 * true only when the whole document was read; on a failure status or a caught exception,
 * ErrorMessage holds the status or exception text instead. Component versions come either from an
 * array of id/version objects or from an object keyed by feed key. Both forms go through
 * AddComponent, so blank entries are dropped and ids are trimmed. Callers then ask
 * GetAvailableVersion for each component.
 */
using System.Net.Http;
using System.Text.Json;

namespace LanraVex;

internal sealed class OnlineUpdateManifest
{
    public string SuiteVersion { get; private set; } = string.Empty;
    public string ReleaseDate { get; private set; } = string.Empty;
    public string DownloadUrl { get; private set; } = string.Empty;
    public string NotesUrl { get; private set; } = string.Empty;
    /// <summary>
    /// Keys match case-insensitively, so ids that differ only in case share one entry, and a later
    /// duplicate overwrites the earlier version.
    /// </summary>
    public Dictionary<string, string> ComponentVersions { get; } = new(StringComparer.OrdinalIgnoreCase);
    public string SourceUrl { get; private set; } = string.Empty;
    public string ErrorMessage { get; private set; } = string.Empty;
    public bool Found { get; private set; }

    /// <summary>
    /// Builds a not-found result without any network call; Found stays false.
    /// </summary>
    public static OnlineUpdateManifest Unavailable(string sourceUrl, string errorMessage)
    {
        return new OnlineUpdateManifest
        {
            SourceUrl = sourceUrl,
            ErrorMessage = errorMessage
        };
    }

    public static async Task<OnlineUpdateManifest> LoadAsync(string url, CancellationToken cancellationToken = default)
    {
        var manifest = new OnlineUpdateManifest { SourceUrl = url };
        try
        {
            // A new client is made per call with an 8-second timeout; a timeout surfaces as
            // TaskCanceledException and lands in the catch below.
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(8) };
            using var response = await client.GetAsync(url, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                // Non-2xx responses are not parsed; the status number, for example 404, becomes
                // the error text.
                manifest.ErrorMessage = $"Update feed returned {(int)response.StatusCode}.";
                return manifest;
            }

            using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
            using var document = await JsonDocument.ParseAsync(stream, cancellationToken: cancellationToken);
            var root = document.RootElement;
            manifest.SuiteVersion = ReadString(root, "suiteVersion");
            manifest.ReleaseDate = ReadString(root, "releaseDate");
            manifest.DownloadUrl = ReadString(root, "downloadUrl");
            manifest.NotesUrl = ReadString(root, "notesUrl");
            manifest.ReadComponents(root);
            // Set last so that any parse failure above leaves Found false.
            manifest.Found = true;
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or JsonException or IOException)
        {
            // Only the four exception types in the filter become an error message; any other
            // exception propagates to the caller.
            manifest.ErrorMessage = ex.Message;
        }

        return manifest;
    }

    /// <summary>
    /// Returns the trimmed feed version for the component's id, or an empty string when the feed
    /// has no usable entry, unlike SuiteManifest.GetAvailableVersion, which falls back to the
    /// built-in version.
    /// </summary>
    public string GetAvailableVersion(SuiteComponent component)
    {
        if (ComponentVersions.TryGetValue(component.ComponentId, out var version) && !string.IsNullOrWhiteSpace(version))
        {
            return version.Trim();
        }

        return string.Empty;
    }

    private void ReadComponents(JsonElement root)
    {
        if (!root.TryGetProperty("components", out var components))
        {
            return;
        }

        // Array form: each element supplies id and version properties, used as given apart from
        // trimming.
        if (components.ValueKind == JsonValueKind.Array)
        {
            foreach (var component in components.EnumerateArray())
            {
                var id = ReadString(component, "id");
                var version = ReadString(component, "version");
                AddComponent(id, version);
            }

            return;
        }

        if (components.ValueKind != JsonValueKind.Object)
        {
            return;
        }

        // Object form: property names are feed keys turned into install-style ids, so a key such
        // as apps/srt becomes apps\srt.
        foreach (var property in components.EnumerateObject())
        {
            AddComponent(NormalizeComponentId(property.Name), property.Value.GetString() ?? string.Empty);
        }
    }

    private void AddComponent(string id, string version)
    {
        if (string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(version))
        {
            return;
        }

        ComponentVersions[id.Trim()] = version.Trim();
    }

    /// <summary>
    /// Yields an empty string when the property is missing or is not a JSON string, so a numeric
    /// version such as 2 reads as empty and is later skipped.
    /// </summary>
    private static string ReadString(JsonElement root, string propertyName)
    {
        return root.TryGetProperty(propertyName, out var pValue) && pValue.ValueKind == JsonValueKind.String
            ? pValue.GetString() ?? string.Empty
            : string.Empty;
    }

    /// <summary>
    /// Matches after trimming and upper-casing, so the eight known keys are case-insensitive; any
    /// other value keeps its text, with forward slashes turned into backslashes.
    /// </summary>
    private static string NormalizeComponentId(string value)
    {
        return value.Trim().ToUpperInvariant() switch
        {
            "QUARILIX_NDI" => @"apps\ndi",
            "QUARILIX_ITEM_VIEW" => @"apps\ndi\itemview",
            "QUARILIX_HOST_COMPANION" => @"apps\ndi\hostcompanion",
            "QUARILIX_PLAYOUT" => @"apps\playout",
            "QUARILIX_MACRO_REMOTE" => @"apps\playout\macroremote",
            "QUARILIX_SRT" => @"apps\srt",
            "QUARILIX_DB_MANAGEMENT" => @"apps\dbmanagement",
            "QUARILIX_SUITE_MANAGER" => @"apps\suitemanager",
            _ => value.Replace('/', '\\')
        };
    }
}
