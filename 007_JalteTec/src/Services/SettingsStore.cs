using System.Text.Json;
using JalteTec.Models;

namespace JalteTec.Services;

public sealed class SettingsStore
{
    private static readonly JsonSerializerOptions SerializerOptions = new() { WriteIndented = true };
    private readonly string _settingsPath;

    /// <summary>
    /// Settings are per user under the application data folder; the folder is created up front so
    /// that Save can write.
    /// </summary>
    public SettingsStore()
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "QUARILIX",
            "QUARILIX SRT");
        Directory.CreateDirectory(folder);
        _settingsPath = Path.Combine(folder, "settings.json");
    }

    public string SettingsPath => _settingsPath;

    /// <summary>
    /// A missing, unreadable or invalid file gives default settings, losing saved routes without
    /// any error.
    /// </summary>
    public AppSettings Load()
    {
        if (!File.Exists(_settingsPath)) return new AppSettings();

        try
        {
            var json = File.ReadAllText(_settingsPath);
            return JsonSerializer.Deserialize<AppSettings>(json, SerializerOptions) ?? new AppSettings();
        }
        catch
        {
            return new AppSettings();
        }
    }

    public void Save(AppSettings settings)
    {
        var json = JsonSerializer.Serialize(settings, SerializerOptions);
        // Overwrites the file in place, so a failure during the write can leave it truncated.
        File.WriteAllText(_settingsPath, json);
    }
}
