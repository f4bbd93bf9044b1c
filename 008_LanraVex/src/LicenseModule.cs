/*
 * Holds string constants, each a QUARILIX-prefixed license identifier, kept in one static class
 * for reference by name.
 */
namespace LanraVex;

internal static class LicenseModule
{
    public const string QuarilixNdi = "QUARILIX_NDI";
    public const string DorviRen = "QUARILIX_PLAYOUT";
    public const string QuarilixSrt = "QUARILIX_SRT";
    public const string DrabeTec = "QUARILIX_DB_MANAGEMENT";
    public const string HostMessaging = "QUARILIX_HOST_MESSAGING";
    public const string ItemView = "QUARILIX_ITEMVIEW";
}
