namespace LanraVex;

/// <summary>
/// What the .NET 6 WinForms generator emits as ApplicationConfiguration.Initialize, limited to what
/// net48 has (no SetHighDpiMode or SetDefaultFont). Public so 007 uses the same one.
/// </summary>
public static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
