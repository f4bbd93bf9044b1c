using System.Configuration;

namespace LanraVex;

/// <summary>
/// The suite licence as the other programs see it (004 and 007 reference this assembly): a module
/// counts only when the local state is an active mode for this machine, with a token and that module.
/// </summary>
public static class SuiteLicense
{
    public static bool IsModuleLicensed(string moduleId) => SuiteLicenseManager.IsModuleActiveOnThisMachine(moduleId);

    public static bool IsPlayoutLicensed() => IsModuleLicensed(LicenseModule.DorviRen);

    public static void RefreshInBackground()
    {
        Task.Run(async () =>
        {
            try
            {
                await SuiteLicenseManager.SoftRefreshAsync();
            }
            catch
            {
            }
        });
    }

    public static void ShowNotLicensedMessage(string productName, string moduleName)
    {
        MessageBox.Show(
            $"{productName} is not licensed on this computer.\n\nActivate {moduleName} in QUARILIX Suite Manager.",
            productName,
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning);
    }
}

internal static partial class SuiteLicenseManager
{
    // appSettings of the running exe (the keys 005 reads too); the constants stay the default.
    private static string ActivationEndpointSetting => ReadSetting("TVGINDI_ActivationEndpoint", ActivationEndpoint);

    private static string StatusEndpointSetting => ReadSetting("TVGINDI_LicenseStatusEndpoint", StatusEndpoint);

    internal static string ReadSetting(string key, string defaultValue)
    {
        var value = ConfigurationManager.AppSettings[key];
        return string.IsNullOrWhiteSpace(value) ? defaultValue : value.Trim();
    }

    internal static bool IsModuleActiveOnThisMachine(string moduleId)
    {
        var license = TryReadLicense(GetSharedLicenseStatePath()) ?? TryReadLicense(GetLegacyNdiLicenseStatePath(), assumeNdiModuleForLegacyLicense: true);
        return license is not null &&
            IsActiveMode(license.LicenseMode) &&
            string.Equals(license.MachineId, GetMachineId(), StringComparison.OrdinalIgnoreCase) &&
            !string.IsNullOrWhiteSpace(license.LicenseToken) &&
            (license.Modules ?? []).Contains(moduleId, StringComparer.OrdinalIgnoreCase);
    }
}
