/*
 * Keeps the machine's license state in JSON files and syncs it with a licensing server. Every save
 * writes to both a shared suite directory and a legacy NDI directory, and reads try the shared
 * copy first, so both locations stay in step. The usual order is SaveActivationRequest to store a
 * request, ActivateAsync to post it and save the returned license, SoftRefreshAsync to re-check
 * the status later, and LoadSummary to read what is displayed. Network failures and unreadable
 * files turn into skipped results or missing data rather than exceptions, apart from file writes
 * and deletes.
 */
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace LanraVex;

internal static partial class SuiteLicenseManager
{
    private const string ActivationEndpoint = "https://licensing.example/license/activate.php";
    private const string StatusEndpoint = "https://licensing.example/license/status.php";
    private const string ActivationRequestFileName = "activation-request.json";
    private const string LicenseStateFileName = "license-state.json";

    public static string SharedLicenseDirectory =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "QUARILIX",
            "Suite");

    public static string LegacyNdiLicenseDirectory =>
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "QUARILIX",
            "QUARILIX NDI");

    /// <summary>
    /// Hashes the machine name and user domain with SHA-256 and keeps the first 24 of the 64
    /// upper-case hex digits, so the id stays the same on one machine and domain but changes if
    /// either is renamed.
    /// </summary>
    public static string GetMachineId()
    {
        var seed = $"{Environment.MachineName}|{Environment.UserDomainName}";
        using var sha = SHA256.Create();
        var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
        return BitConverter.ToString(bytes).Replace("-", string.Empty)[..24];
    }

    /// <summary>
    /// Reads the shared license and falls back to the legacy one; a file whose mode is blank counts
    /// as absent.
    /// </summary>
    public static LocalLicenseSummary LoadSummary()
    {
        var license =
            TryReadLicense(GetSharedLicenseStatePath()) ??
            TryReadLicense(GetLegacyNdiLicenseStatePath(), assumeNdiModuleForLegacyLicense: true);

        if (license is null)
        {
            return LocalLicenseSummary.NotFound;
        }

        // Migrates a legacy-only license by writing it to both locations, which also stores any
        // NDI module added while it was read.
        if (File.Exists(GetLegacyNdiLicenseStatePath()) && !File.Exists(GetSharedLicenseStatePath()))
        {
            SaveLicenseState(license);
        }

        return LocalLicenseSummary.FromLicense(license);
    }

    /// <summary>
    /// Returns false only when neither location holds a readable request; the out value is null in
    /// that case.
    /// </summary>
    public static bool TryLoadActivationRequest(out ActivationRequest request)
    {
        request = TryReadJson<ActivationRequest>(GetSharedActivationRequestPath())
            ?? TryReadJson<ActivationRequest>(GetLegacyNdiActivationRequestPath())!;
        return request is not null;
    }

    /// <summary>
    /// Stores only a masked serial and a SHA-256 hash of it, not the raw key. The hash is taken
    /// from the trimmed, upper-cased serial, so "abc-123 " and "ABC-123" give the same hash.
    /// </summary>
    public static void SaveActivationRequest(string customerName, string email, string serialKey)
    {
        var normalizedSerial = (serialKey ?? string.Empty).Trim().ToUpperInvariant();
        var request = new ActivationRequest
        {
            CustomerName = (customerName ?? string.Empty).Trim(),
            Email = (email ?? string.Empty).Trim(),
            MachineId = GetMachineId(),
            MaskedSerialKey = MaskSerial(serialKey),
            SerialKeyHash = HashValue(normalizedSerial),
            RequestedUtc = DateTime.UtcNow
        };

        WriteJson(GetSharedActivationRequestPath(), request);
        WriteJson(GetLegacyNdiActivationRequestPath(), request);
    }

    /// <summary>
    /// Posts the stored request and saves the license only when the server confirms success; failed
    /// or skipped results leave local files untouched.
    /// </summary>
    public static async Task<LicenseActivationResult> ActivateAsync(ActivationRequest request)
    {
        if (request is null)
        {
            return LicenseActivationResult.CreateSkipped("No activation request is available.");
        }

        var result = await PostAsync(ActivationEndpointSetting, request);
        if (result.Success)
        {
            SaveActivatedLicense(request, result);
        }

        return result;
    }

    /// <summary>
    /// Re-checks an existing license against the status endpoint; a license without a serial hash
    /// is skipped with no network call.
    /// </summary>
    public static async Task<LicenseActivationResult> SoftRefreshAsync()
    {
        var license = TryReadLicense(GetSharedLicenseStatePath()) ?? TryReadLicense(GetLegacyNdiLicenseStatePath(), assumeNdiModuleForLegacyLicense: true);
        if (license is null || string.IsNullOrWhiteSpace(license.SerialKeyHash))
        {
            return LicenseActivationResult.CreateSkipped("No local license is available.");
        }

        var payload = new LicenseStatusRequest
        {
            MachineId = string.IsNullOrWhiteSpace(license.MachineId) ? GetMachineId() : license.MachineId,
            SerialKeyHash = license.SerialKeyHash,
            LicenseToken = license.LicenseToken ?? string.Empty
        };

        var result = await PostAsync(StatusEndpointSetting, payload);
        if (result.Success)
        {
            // A blank server mode keeps the local one, and the token keeps its old value when the
            // server sends none.
            license.LicenseMode = string.IsNullOrWhiteSpace(result.LicenseMode) ? license.LicenseMode : result.LicenseMode;
            license.LicenseToken = EnsureLicenseToken(result.LicenseToken, license.SerialKeyHash, license.LicenseMode, result.Modules, license.LicenseToken);
            // Modules are replaced wholesale, so an empty server list clears them.
            license.Modules = NormalizeModules(result.Modules);
            license.LastSyncedUtc = DateTime.UtcNow;
            license.LastSyncMessage = result.Message;
            SaveLicenseState(license);
        }

        return result;
    }

    /// <summary>
    /// Removes the state and request files in both directories; a missing file is ignored, but a
    /// delete that fails throws.
    /// </summary>
    public static void ClearLocalActivation()
    {
        DeleteIfExists(GetSharedLicenseStatePath());
        DeleteIfExists(GetSharedActivationRequestPath());
        DeleteIfExists(GetLegacyNdiLicenseStatePath());
        DeleteIfExists(GetLegacyNdiActivationRequestPath());
    }

    /// <summary>
    /// A blank server mode defaults to Licensed. The token comes from the server, or is derived
    /// locally because no fallback token is passed here.
    /// </summary>
    private static void SaveActivatedLicense(ActivationRequest request, LicenseActivationResult result)
    {
        var mode = string.IsNullOrWhiteSpace(result.LicenseMode) ? "Licensed" : result.LicenseMode;
        var modules = NormalizeModules(result.Modules);
        var license = new ActivatedLicense
        {
            CustomerName = request.CustomerName ?? string.Empty,
            Email = request.Email ?? string.Empty,
            MachineId = GetMachineId(),
            MaskedSerialKey = request.MaskedSerialKey ?? string.Empty,
            SerialKeyHash = request.SerialKeyHash ?? string.Empty,
            LicenseMode = mode,
            LicenseToken = EnsureLicenseToken(result.LicenseToken, request.SerialKeyHash, mode, modules),
            Modules = modules,
            ActivatedUtc = DateTime.UtcNow,
            LastSyncedUtc = DateTime.UtcNow,
            LastSyncMessage = result.Message
        };

        SaveLicenseState(license);
    }

    /// <summary>
    /// Writes the shared copy first; if that throws, the legacy copy is not written.
    /// </summary>
    private static void SaveLicenseState(ActivatedLicense license)
    {
        WriteJson(GetSharedLicenseStatePath(), license);
        WriteJson(GetLegacyNdiLicenseStatePath(), license);
    }

    /// <summary>
    /// The HTTP status is not checked: the body is parsed either way, and only its success flag
    /// decides the outcome. Any exception becomes a skipped result carrying the exception message,
    /// including a timeout after 10 seconds or a body that is not JSON. A literal null body gives
    /// the empty-response skip.
    /// </summary>
    private static async Task<LicenseActivationResult> PostAsync(string endpoint, object payload)
    {
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            var json = JsonSerializer.Serialize(payload);
            using var content = new StringContent(json, Encoding.UTF8, "application/json");
            using var response = await client.PostAsync(endpoint, content);
            var body = await response.Content.ReadAsStringAsync();
            var parsed = JsonSerializer.Deserialize<LicenseActivationResponse>(body, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });

            if (parsed is null)
            {
                return LicenseActivationResult.CreateSkipped("License server response was empty.");
            }

            return parsed.Success
                ? LicenseActivationResult.Ok(
                    parsed.Message,
                    parsed.LicenseMode,
                    parsed.LicenseToken,
                    parsed.Modules)
                : LicenseActivationResult.Failed(parsed.Message);
        }
        catch (Exception ex)
        {
            return LicenseActivationResult.CreateSkipped("License sync skipped: " + ex.Message);
        }
    }

    private static string GetSharedLicenseStatePath() => Path.Combine(SharedLicenseDirectory, LicenseStateFileName);

    private static string GetSharedActivationRequestPath() => Path.Combine(SharedLicenseDirectory, ActivationRequestFileName);

    private static string GetLegacyNdiLicenseStatePath() => Path.Combine(LegacyNdiLicenseDirectory, LicenseStateFileName);

    private static string GetLegacyNdiActivationRequestPath() => Path.Combine(LegacyNdiLicenseDirectory, ActivationRequestFileName);

    /// <summary>
    /// Returns default for a missing, unreadable or malformed file, so callers cannot tell these
    /// cases apart.
    /// </summary>
    private static T? TryReadJson<T>(string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                return default;
            }

            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });
        }
        catch
        {
            return default;
        }
    }

    /// <summary>
    /// When reading the legacy location, an active Licensed or Trial license with no modules is
    /// given the NDI module id in memory.
    /// </summary>
    private static ActivatedLicense? TryReadLicense(string path, bool assumeNdiModuleForLegacyLicense = false)
    {
        var license = TryReadJson<ActivatedLicense>(path);
        if (license is null || string.IsNullOrWhiteSpace(license.LicenseMode))
        {
            return null;
        }

        if (assumeNdiModuleForLegacyLicense &&
            IsActiveMode(license.LicenseMode) &&
            (license.Modules is null || license.Modules.Count == 0))
        {
            license.Modules = ["QUARILIX_NDI"];
        }

        return license;
    }

    /// <summary>
    /// Creates the directory if needed and overwrites any existing file with indented JSON.
    /// </summary>
    private static void WriteJson<T>(string path, T value)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path) ?? SharedLicenseDirectory);
        File.WriteAllText(path, JsonSerializer.Serialize(value, new JsonSerializerOptions { WriteIndented = true }));
    }

    private static void DeleteIfExists(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    private static string HashValue(string value)
    {
        using var sha = SHA256.Create();
        var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
        return BitConverter.ToString(bytes).Replace("-", string.Empty);
    }

    /// <summary>
    /// Keeps the last four characters and replaces the rest with stars: ABCD-1234-WXYZ (14
    /// characters) becomes ten stars plus WXYZ. Keys of four or fewer characters are fully starred.
    /// </summary>
    private static string MaskSerial(string? serialKey)
    {
        var trimmed = (serialKey ?? string.Empty).Trim();
        return trimmed.Length <= 4
            ? new string('*', trimmed.Length)
            : new string('*', trimmed.Length - 4) + trimmed[^4..];
    }

    /// <summary>
    /// Drops blank entries, trims and upper-cases the rest, and removes duplicates: ndi with a
    /// trailing space, NDI, an empty entry and srt become NDI and SRT.
    /// </summary>
    private static List<string> NormalizeModules(IEnumerable<string>? modules)
    {
        return (modules ?? [])
            .Where(item => !string.IsNullOrWhiteSpace(item))
            .Select(item => item.Trim().ToUpperInvariant())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Prefers the server token, then the fallback. Only when both are blank does it derive one by
    /// hashing the upper-cased serial hash, machine id, mode and comma-joined normalized modules,
    /// joined with pipes, so a derived token is tied to this machine.
    /// </summary>
    private static string EnsureLicenseToken(string? token, string? serialKeyHash, string? licenseMode, IEnumerable<string>? modules, string? fallbackToken = "")
    {
        if (!string.IsNullOrWhiteSpace(token))
        {
            return token!;
        }

        if (!string.IsNullOrWhiteSpace(fallbackToken))
        {
            return fallbackToken!;
        }

        var normalizedModules = NormalizeModules(modules);
        return HashValue((serialKeyHash ?? string.Empty).ToUpperInvariant() + "|" + GetMachineId() + "|" + licenseMode + "|" + string.Join(",", normalizedModules));
    }

    /// <summary>
    /// Only Licensed and Trial, in any letter case, count as active.
    /// </summary>
    private static bool IsActiveMode(string? mode)
    {
        return string.Equals(mode, "Licensed", StringComparison.OrdinalIgnoreCase)
            || string.Equals(mode, "Trial", StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>
/// Serialized as-is to the request files and posted as the activation payload.
/// </summary>
internal sealed class ActivationRequest
{
    public string? CustomerName { get; set; }
    public string? Email { get; set; }
    public string? MachineId { get; set; }
    public string? MaskedSerialKey { get; set; }
    public string? SerialKeyHash { get; set; }
    public DateTime RequestedUtc { get; set; }
}

/// <summary>
/// Persisted license state, written identically to both directories.
/// </summary>
internal sealed class ActivatedLicense
{
    public string? CustomerName { get; set; }
    public string? Email { get; set; }
    public string? MachineId { get; set; }
    public string? MaskedSerialKey { get; set; }
    public string? SerialKeyHash { get; set; }
    public string? LicenseMode { get; set; }
    public string? LicenseToken { get; set; }
    public List<string>? Modules { get; set; }
    public DateTime ActivatedUtc { get; set; }
    public DateTime LastSyncedUtc { get; set; }
    public string? LastSyncMessage { get; set; }
}

/// <summary>
/// Payload posted to the status endpoint during a soft refresh.
/// </summary>
internal sealed class LicenseStatusRequest
{
    public string? MachineId { get; set; }
    public string? SerialKeyHash { get; set; }
    public string? LicenseToken { get; set; }
}

/// <summary>
/// Shape of the server reply; property names are matched case-insensitively when it is parsed.
/// </summary>
internal sealed class LicenseActivationResponse
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public string? LicenseMode { get; set; }
    public string? LicenseToken { get; set; }
    public List<string>? Modules { get; set; }
}

/// <summary>
/// Three outcomes come from the factories: Success, Failed when the server refuses, and Skipped
/// when nothing was sent or the exchange broke. Skipped and Success are never both true.
/// </summary>
internal sealed class LicenseActivationResult
{
    private LicenseActivationResult(bool success, bool skipped, string message, string? licenseMode, string? licenseToken, IEnumerable<string>? modules)
    {
        Success = success;
        Skipped = skipped;
        // A blank message is replaced, so there is always text to show.
        Message = string.IsNullOrWhiteSpace(message) ? "No license message returned." : message;
        LicenseMode = licenseMode ?? string.Empty;
        LicenseToken = licenseToken ?? string.Empty;
        Modules = new List<string>(modules ?? []);
    }

    public bool Success { get; }
    public bool Skipped { get; }
    public string Message { get; }
    public string LicenseMode { get; }
    public string LicenseToken { get; }
    public List<string> Modules { get; }

    public static LicenseActivationResult Ok(string? message, string? licenseMode, string? licenseToken, IEnumerable<string>? modules) =>
        new(true, false, message!, licenseMode, licenseToken, modules);

    public static LicenseActivationResult Failed(string? message) =>
        new(false, false, message!, string.Empty, string.Empty, null);

    public static LicenseActivationResult CreateSkipped(string message) =>
        new(false, true, message, string.Empty, string.Empty, null);
}

/// <summary>
/// Read-only view of the local license for display; Found is false for the NotFound and Invalid
/// instances.
/// </summary>
internal sealed class LocalLicenseSummary
{
    public LocalLicenseSummary(bool found, string customerName, string email, string machineId, string licenseMode, string lastSyncText, string lastSyncMessage, IEnumerable<string> modules)
    {
        Found = found;
        CustomerName = customerName;
        Email = email;
        MachineId = machineId;
        LicenseMode = licenseMode;
        LastSyncText = lastSyncText;
        LastSyncMessage = lastSyncMessage;
        // A sorted, case-insensitive set, so HasModule matches ids in any letter case and entries
        // that differ only in case collapse into one.
        Modules = new SortedSet<string>(modules, StringComparer.OrdinalIgnoreCase);
    }

    public bool Found { get; }
    public string CustomerName { get; }
    public string Email { get; }
    public string MachineId { get; }
    public string LicenseMode { get; }
    public string LastSyncText { get; }
    public string LastSyncMessage { get; }
    public SortedSet<string> Modules { get; }
    /// <summary>
    /// Shows a single None entry when no modules are present.
    /// </summary>
    public IEnumerable<string> ModuleDisplayNames => Modules.Count == 0
        ? ["None"]
        : Modules.Select(GetFriendlyModuleName);

    public bool HasModule(string moduleId) => !string.IsNullOrWhiteSpace(moduleId) && Modules.Contains(moduleId);

    public static LocalLicenseSummary NotFound { get; } =
        new(false, "", "", "", "", "", "", []);

    public static LocalLicenseSummary Invalid { get; } =
        new(false, "", "", "", "", "", "Local license file could not be read.", []);

    /// <summary>
    /// A default LastSyncedUtc gives empty sync text. Otherwise the time is round-tripped through
    /// ISO 8601 text and shown in local time, using the current culture's short date and time
    /// pattern.
    /// </summary>
    public static LocalLicenseSummary FromLicense(ActivatedLicense license)
    {
        return new LocalLicenseSummary
        (
            found: true,
            customerName: license.CustomerName ?? string.Empty,
            email: license.Email ?? string.Empty,
            machineId: license.MachineId ?? string.Empty,
            licenseMode: license.LicenseMode ?? string.Empty,
            lastSyncText: FormatLicenseDate(license.LastSyncedUtc == default ? "" : license.LastSyncedUtc.ToString("O")),
            lastSyncMessage: license.LastSyncMessage ?? string.Empty,
            modules: NormalizeDisplayModules(license.Modules, license.LicenseMode)
        );
    }

    private static IEnumerable<string> NormalizeDisplayModules(IEnumerable<string>? modules, string? mode)
    {
        var normalized = (modules ?? [])
            .Where(item => !string.IsNullOrWhiteSpace(item))
            .ToList();

        return normalized;
    }

    /// <summary>
    /// Returns an empty string for empty or unparsable input.
    /// </summary>
    private static string FormatLicenseDate(string? value)
    {
        if (!DateTimeOffset.TryParse(value, out var parsed))
        {
            return string.Empty;
        }

        return parsed.ToLocalTime().ToString("g");
    }

    /// <summary>
    /// Known module ids map to display names; unknown ids are shown unchanged.
    /// </summary>
    private static string GetFriendlyModuleName(string moduleId)
    {
        return moduleId.ToUpperInvariant() switch
        {
            "QUARILIX_NDI" => "QUARILIX NDI",
            "QUARILIX_PLAYOUT" => "QUARILIX Playout",
            "QUARILIX_SRT" => "QUARILIX SRT",
            "QUARILIX_DB_MANAGEMENT" => "QUARILIX DB Management",
            "QUARILIX_HOST_MESSAGING" => "Host Message Companion",
            "QUARILIX_ITEMVIEW" => "QUARILIX Item View",
            _ => moduleId
        };
    }
}
