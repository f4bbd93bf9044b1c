/*
 * Decides the program's licence at startup and maintains the local activation files it depends on.
 * Load first trusts a saved activation state that matches this machine and carries a token, then
 * falls back to a licence mode read from the application config file, and otherwise reports demo
 * mode. Activation requests and activation state are stored as JSON, and every write goes to two
 * folders under local application data. Reads prefer the Suite folder and fall back to the other
 * one. The machine identity that binds state to a device is a truncated SHA-256 of the machine and
 * domain names.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace BrineTra
{
    /// <summary>
    /// Data written by SaveActivationRequest; it stores only a hash and a masked form of the serial
    /// key, not the key as entered.
    /// </summary>
    public sealed class ActivationRequest
    {
        public string CustomerName { get; set; }
        public string Email { get; set; }
        public string MachineId { get; set; }
        public string MaskedSerialKey { get; set; }
        public string SerialKeyHash { get; set; }
        public DateTime RequestedUtc { get; set; }
    }

    /// <summary>
    /// Persisted activation state. TryLoadActivatedLicense treats it as active only when MachineId
    /// equals the current GetMachineId value and LicenseToken is not blank. LicenseMode is kept as
    /// text and parsed later by Load.
    /// </summary>
    public sealed class ActivatedLicense
    {
        public string CustomerName { get; set; }
        public string Email { get; set; }
        public string MachineId { get; set; }
        public string MaskedSerialKey { get; set; }
        public string SerialKeyHash { get; set; }
        public string LicenseMode { get; set; }
        public string LicenseToken { get; set; }
        public System.Collections.Generic.List<string> Modules { get; set; }
        public DateTime ActivatedUtc { get; set; }
        public DateTime LastSyncedUtc { get; set; }
        public string LastSyncMessage { get; set; }
    }

    public static class AppLicenseManager
    {
        private const string LicenseModeSettingName = "TVGINDI_LicenseMode";
        private const string ActivationEndpointSettingName = "TVGINDI_ActivationEndpoint";
        private const string LicenseStatusEndpointSettingName = "TVGINDI_LicenseStatusEndpoint";
        private const string LicenseFolderName = "QUARILIX\\Suite";
        private const string LegacyLicenseFolderName = "QUARILIX\\QUARILIX NDI";
        private const string ActivationRequestFileName = "activation-request.json";
        private const string LicenseStateFileName = "license-state.json";

        /// <summary>
        /// An active local activation whose mode parses case-insensitively to Licensed or Trial
        /// wins; an activation in any other mode is ignored and the config setting decides. A blank
        /// setting or "Demo" gives demo, with a different message if an activation request is
        /// saved, and an unparseable value gives Invalid. Any other mode, e.g. "Expired", is used
        /// with only the NDI module, so AllowsLiveOutput still stays false for it.
        /// </summary>
        public static AppLicense Load()
        {
            ActivatedLicense activatedLicense;
            if (TryLoadActivatedLicense(out activatedLicense))
            {
                AppLicenseMode activatedMode;
                if (Enum.TryParse(activatedLicense.LicenseMode, true, out activatedMode) &&
                    (activatedMode == AppLicenseMode.Licensed || activatedMode == AppLicenseMode.Trial))
                {
                    return new AppLicense(
                        activatedMode,
                        "Local activation",
                        "License activated for this device.",
                        activatedLicense.Modules);
                }
            }

            var configuredMode = ReadAppSetting(LicenseModeSettingName);
            if (string.IsNullOrWhiteSpace(configuredMode))
            {
                return LoadDemoWithRegistrationStatus();
            }

            AppLicenseMode mode;
            if (!Enum.TryParse(configuredMode.Trim(), true, out mode))
            {
                return new AppLicense(AppLicenseMode.Invalid, "AppConfig", "Configured license mode is not recognized.");
            }

            if (mode == AppLicenseMode.Demo)
            {
                return LoadDemoWithRegistrationStatus();
            }

            return new AppLicense(mode, "AppConfig", string.Empty, new[] { AppLicense.ModuleQuarilixNdi });
        }

        /// <summary>
        /// The hash is 32 bytes, i.e. 64 uppercase hex characters once BitConverter's dashes are
        /// removed, and only the first 24 are kept. Renaming the machine or changing the domain
        /// changes this value, and saved activation state then stops matching.
        /// </summary>
        public static string GetMachineId()
        {
            var rawValue = Environment.MachineName + "|" + Environment.UserDomainName;
            using (var sha256 = SHA256.Create())
            {
                var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(rawValue));
                return BitConverter.ToString(bytes).Replace("-", string.Empty).Substring(0, 24);
            }
        }

        public static string GetActivationEndpoint()
        {
            return ReadAppSetting(ActivationEndpointSettingName);
        }

        public static string GetLicenseStatusEndpoint()
        {
            return ReadAppSetting(LicenseStatusEndpointSettingName);
        }

        /// <summary>
        /// The serial is trimmed and upper-cased before hashing, so " abcd-1234 " and "ABCD-1234"
        /// give the same SerialKeyHash, while the masked copy keeps the entered case. The request
        /// file is overwritten in both folders.
        /// </summary>
        public static void SaveActivationRequest(string customerName, string email, string serialKey)
        {
            var normalizedSerialKey = (serialKey ?? string.Empty).Trim().ToUpperInvariant();
            var request = new ActivationRequest
            {
                CustomerName = customerName?.Trim() ?? string.Empty,
                Email = email?.Trim() ?? string.Empty,
                MachineId = GetMachineId(),
                SerialKeyHash = HashValue(normalizedSerialKey),
                MaskedSerialKey = MaskSerial(serialKey?.Trim() ?? string.Empty),
                RequestedUtc = DateTime.UtcNow
            };

            Directory.CreateDirectory(GetLicenseDirectory());
            var json = JsonConvert.SerializeObject(request, Formatting.Indented);
            WriteAllLicenseCopies(ActivationRequestFileName, json);
        }

        /// <summary>
        /// Reads the Suite folder's file first and the other folder's file only when the first is
        /// missing. Unreadable or malformed JSON, or a file holding JSON null, returns false
        /// instead of throwing.
        /// </summary>
        public static bool TryLoadActivationRequest(out ActivationRequest request)
        {
            request = null;

            try
            {
                var path = GetActivationRequestPath();
                if (!File.Exists(path))
                {
                    path = GetLegacyActivationRequestPath();
                }
                if (!File.Exists(path))
                {
                    return false;
                }

                request = JsonConvert.DeserializeObject<ActivationRequest>(File.ReadAllText(path));
                return request != null;
            }
            catch
            {
                request = null;
                return false;
            }
        }

        /// <summary>
        /// Does nothing unless both arguments exist and the result reports success. A blank result
        /// mode is stored as Licensed, and when the result brings no token one is derived from the
        /// serial hash, machine id and modules. LastSyncedUtc and LastSyncMessage are left at their
        /// defaults.
        /// </summary>
        public static void SaveActivatedLicense(ActivationRequest request, LicenseActivationResult result)
        {
            if (request == null || result == null || !result.Success)
            {
                return;
            }

            var activated = new ActivatedLicense
            {
                CustomerName = request.CustomerName ?? string.Empty,
                Email = request.Email ?? string.Empty,
                MachineId = GetMachineId(),
                MaskedSerialKey = request.MaskedSerialKey ?? string.Empty,
                SerialKeyHash = request.SerialKeyHash ?? string.Empty,
                LicenseMode = string.IsNullOrWhiteSpace(result.LicenseMode) ? AppLicenseMode.Licensed.ToString() : result.LicenseMode,
                LicenseToken = EnsureLicenseToken(result.LicenseToken, request.SerialKeyHash, result.LicenseMode, result.Modules),
                Modules = NormalizeActivatedModules(result.Modules),
                ActivatedUtc = DateTime.UtcNow
            };

            Directory.CreateDirectory(GetLicenseDirectory());
            var json = JsonConvert.SerializeObject(activated, Formatting.Indented);
            WriteAllLicenseCopies(LicenseStateFileName, json);
        }

        /// <summary>
        /// Updates the caller's object in place before writing it. A blank result mode keeps the
        /// stored mode and a blank result token keeps the stored token, but the module list is
        /// always replaced by the result's, so a success with no modules leaves an empty list.
        /// </summary>
        public static void SaveSyncedLicense(ActivatedLicense currentLicense, LicenseActivationResult result)
        {
            if (currentLicense == null || result == null || !result.Success)
            {
                return;
            }

            currentLicense.LicenseMode = string.IsNullOrWhiteSpace(result.LicenseMode) ? currentLicense.LicenseMode : result.LicenseMode;
            currentLicense.LicenseToken = EnsureLicenseToken(result.LicenseToken, currentLicense.SerialKeyHash, currentLicense.LicenseMode, result.Modules, currentLicense.LicenseToken);
            currentLicense.Modules = NormalizeActivatedModules(result.Modules);
            currentLicense.LastSyncedUtc = DateTime.UtcNow;

            Directory.CreateDirectory(GetLicenseDirectory());
            var json = JsonConvert.SerializeObject(currentLicense, Formatting.Indented);
            WriteAllLicenseCopies(LicenseStateFileName, json);
        }

        /// <summary>
        /// Clearing the token is what makes TryLoadActivatedLicense report this state as inactive
        /// afterwards, so Load falls back to the config setting. The file itself is kept, with mode
        /// Invalid and the message.
        /// </summary>
        public static void MarkLocalActivationInvalid(ActivatedLicense currentLicense, string message)
        {
            if (currentLicense == null)
            {
                return;
            }

            currentLicense.LicenseMode = AppLicenseMode.Invalid.ToString();
            currentLicense.LicenseToken = string.Empty;
            currentLicense.Modules = new System.Collections.Generic.List<string>();
            currentLicense.LastSyncedUtc = DateTime.UtcNow;
            currentLicense.LastSyncMessage = string.IsNullOrWhiteSpace(message)
                ? "License is no longer active."
                : message;

            Directory.CreateDirectory(GetLicenseDirectory());
            var json = JsonConvert.SerializeObject(currentLicense, Formatting.Indented);
            WriteAllLicenseCopies(LicenseStateFileName, json);
        }

        /// <summary>
        /// Removes both files from both folders, skipping any that are missing; the folders
        /// themselves remain.
        /// </summary>
        public static void ClearLocalActivation()
        {
            DeleteFileIfExists(GetLicenseStatePath());
            DeleteFileIfExists(GetActivationRequestPath());
            DeleteFileIfExists(GetLegacyLicenseStatePath());
            DeleteFileIfExists(GetLegacyActivationRequestPath());
        }

        public static string GetLicenseStorageDirectory()
        {
            return GetLicenseDirectory();
        }

        /// <summary>
        /// Parses the config file as plain XML rather than through a configuration API: the first
        /// appSettings/add element whose key matches case-insensitively supplies its value. A
        /// missing file, key or value attribute, or any parse error, yields an empty string, which
        /// callers treat as not configured.
        /// </summary>
        private static string ReadAppSetting(string key)
        {
            try
            {
                var configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                if (string.IsNullOrWhiteSpace(configPath) || !File.Exists(configPath))
                {
                    return string.Empty;
                }

                var xml = XDocument.Load(configPath);
                var element = xml
                    .Descendants("appSettings")
                    .Elements("add")
                    .FirstOrDefault(item => string.Equals((string)item.Attribute("key"), key, StringComparison.OrdinalIgnoreCase));

                return (string)element?.Attribute("value") ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Stays in demo mode either way; a saved activation request only changes the source and
        /// message.
        /// </summary>
        private static AppLicense LoadDemoWithRegistrationStatus()
        {
            ActivationRequest request;
            if (TryLoadActivationRequest(out request))
            {
                return new AppLicense(
                    AppLicenseMode.Demo,
                    "Local activation request",
                    "Activation request saved locally. Demo mode remains active until online validation completes.");
            }

            return AppLicense.Demo();
        }

        private static string GetLicenseDirectory()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                LicenseFolderName);
        }

        private static string GetLegacyLicenseDirectory()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                LegacyLicenseFolderName);
        }

        private static string GetActivationRequestPath()
        {
            return Path.Combine(GetLicenseDirectory(), ActivationRequestFileName);
        }

        private static string GetLegacyActivationRequestPath()
        {
            return Path.Combine(GetLegacyLicenseDirectory(), ActivationRequestFileName);
        }

        private static string GetLicenseStatePath()
        {
            return Path.Combine(GetLicenseDirectory(), LicenseStateFileName);
        }

        private static string GetLegacyLicenseStatePath()
        {
            return Path.Combine(GetLegacyLicenseDirectory(), LicenseStateFileName);
        }

        /// <summary>
        /// Writes identical JSON into both folders, creating them first, so either location can be
        /// read back by the loaders.
        /// </summary>
        private static void WriteAllLicenseCopies(string fileName, string json)
        {
            Directory.CreateDirectory(GetLicenseDirectory());
            Directory.CreateDirectory(GetLegacyLicenseDirectory());
            File.WriteAllText(Path.Combine(GetLicenseDirectory(), fileName), json);
            File.WriteAllText(Path.Combine(GetLegacyLicenseDirectory(), fileName), json);
        }

        private static void DeleteFileIfExists(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Reads the Suite file, or the other folder's file when that is missing. State read from
        /// the other folder with an active mode and no modules gets the NDI module added. State
        /// counts as active only when the machine id matches and a token is present; active state
        /// from the other folder is then copied to both folders so later loads find it in Suite. On
        /// a false result the out value still holds the deserialized object, and it is null only
        /// after an exception.
        /// </summary>
        public static bool TryLoadActivatedLicense(out ActivatedLicense activatedLicense)
        {
            activatedLicense = null;

            try
            {
                var path = GetLicenseStatePath();
                var legacyPath = false;
                if (!File.Exists(path))
                {
                    path = GetLegacyLicenseStatePath();
                    legacyPath = true;
                }
                if (!File.Exists(path))
                {
                    return false;
                }

                var json = File.ReadAllText(path);
                activatedLicense = JsonConvert.DeserializeObject<ActivatedLicense>(json);
                if (legacyPath && activatedLicense != null && IsActiveLicenseMode(activatedLicense.LicenseMode))
                {
                    if (activatedLicense.Modules == null || activatedLicense.Modules.Count == 0)
                    {
                        activatedLicense.Modules = new System.Collections.Generic.List<string>(new[] { AppLicense.ModuleQuarilixNdi });
                        json = JsonConvert.SerializeObject(activatedLicense, Formatting.Indented);
                    }
                }
                var isActive = activatedLicense != null &&
                               string.Equals(activatedLicense.MachineId, GetMachineId(), StringComparison.OrdinalIgnoreCase) &&
                               !string.IsNullOrWhiteSpace(activatedLicense.LicenseToken);

                if (isActive && !File.Exists(GetLicenseStatePath()))
                {
                    WriteAllLicenseCopies(LicenseStateFileName, json);
                }

                return isActive;
            }
            catch
            {
                activatedLicense = null;
                return false;
            }
        }

        private static bool IsActiveLicenseMode(string mode)
        {
            return string.Equals(mode, AppLicenseMode.Licensed.ToString(), StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(mode, AppLicenseMode.Trial.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes as 64 uppercase hex characters.
        /// </summary>
        private static string HashValue(string value)
        {
            using (var sha256 = SHA256.Create())
            {
                var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(value));
                return BitConverter.ToString(bytes).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Keeps only the last four characters, so "ABCD-1234" (9 characters) becomes "*****1234".
        /// A key of four or fewer characters is starred in full.
        /// </summary>
        private static string MaskSerial(string serialKey)
        {
            if (string.IsNullOrWhiteSpace(serialKey))
            {
                return string.Empty;
            }

            var normalized = serialKey.Trim();
            if (normalized.Length <= 4)
            {
                return new string('*', normalized.Length);
            }

            return new string('*', Math.Max(0, normalized.Length - 4)) + normalized.Substring(normalized.Length - 4);
        }

        /// <summary>
        /// Uses the same normalization as AppLicense: blanks dropped, entries trimmed and
        /// upper-cased, duplicates removed, and null input gives an empty list.
        /// </summary>
        private static System.Collections.Generic.List<string> NormalizeActivatedModules(System.Collections.Generic.IEnumerable<string> modules)
        {
            return (modules ?? new string[0])
                .Where(item => !string.IsNullOrWhiteSpace(item))
                .Select(item => item.Trim().ToUpperInvariant())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Precedence is the server token, then the existing token, then a derived one. The derived
        /// token hashes the upper-cased serial hash, machine id, mode (blank counts as Licensed)
        /// and normalized modules in the form "serialHash|machineId|Licensed|QUARILIX_NDI". It
        /// therefore changes whenever any of these inputs change.
        /// </summary>
        private static string EnsureLicenseToken(string token, string serialKeyHash, string licenseMode, System.Collections.Generic.IEnumerable<string> modules, string fallbackToken = "")
        {
            if (!string.IsNullOrWhiteSpace(token))
            {
                return token;
            }

            if (!string.IsNullOrWhiteSpace(fallbackToken))
            {
                return fallbackToken;
            }

            var normalizedMode = string.IsNullOrWhiteSpace(licenseMode) ? AppLicenseMode.Licensed.ToString() : licenseMode;
            var normalizedModules = NormalizeActivatedModules(modules);
            return HashValue((serialKeyHash ?? string.Empty).ToUpperInvariant() + "|" + GetMachineId() + "|" + normalizedMode + "|" + string.Join(",", normalizedModules));
        }
    }
}
