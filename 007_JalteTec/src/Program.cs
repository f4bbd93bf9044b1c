/*
 * Runs the main form only when this module passes the suite license check.
 */
using LanraVex;

namespace JalteTec;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        if (!SuiteLicense.IsModuleLicensed("QUARILIX_SRT"))
        {
            SuiteLicense.ShowNotLicensedMessage("QUARILIX SRT", "QUARILIX SRT");
            return;
        }
        SuiteLicense.RefreshInBackground();
        // Ends the whole process once the message loop exits, even if other threads still run.
        Application.ApplicationExit += (_, _) => Environment.Exit(0);
        Application.Run(new Form1());
    }
}
