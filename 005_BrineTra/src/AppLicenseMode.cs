namespace BrineTra
{
    /// <summary>
    /// Licence state of the program. Stored and parsed by name (Enum.TryParse in AppLicenseManager).
    /// </summary>
    public enum AppLicenseMode
    {
        Demo,
        Trial,
        Licensed,
        Expired,
        Invalid
    }
}
