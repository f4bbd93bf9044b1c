/*
 * Holds network ports, addresses and the command words for local playout, saved as indented JSON
 * with Newtonsoft.Json. Load first copies any older settings file into the per-user config folder,
 * then reads whichever copy exists, and falls back to defaults on any failure. Save writes through
 * a temp file and keeps the previous file as a .bak, which reading can fall back to. Property
 * initialisers give the defaults, and JSON values override only the properties present in the
 * file.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DorviRen
{
    public class CommsConfig
    {
        // JsonIgnore to prevent this path being saved INSIDE the json file again
        [JsonIgnore] private static string _filePath = AppPaths.ConfigFile("comms_settings.json");
        /// <summary>
        /// Both static paths are set when the type is first used, and resolving _filePath already
        /// creates the per-user config folders on disk. This one points at the settings file beside
        /// the executable.
        /// </summary>
        [JsonIgnore] private static string _legacyFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "comms_settings.json");

        // --- PROPERTIES (Saved to file) ---

        // 1. Optima Macros
        public int MacroPort { get; set; } = 3683;

        // 2. Streamlabs OBS
        public int StreamlabsPort { get; set; } = 3056;

        // 3. ItemView Vizrt Device
        public string ItemViewIp { get; set; } = "172.16.30.91";
        public int ItemViewPort { get; set; } = 21102;

        // 4. Host Companion Countdown (Optional)
        public bool HostCompanionCountdownEnabled { get; set; } = true;
        public string HostCompanionIp { get; set; } = "172.16.30.91";
        public int HostCompanionPort { get; set; } = 21103;

        // 5. Local Playout Commands (Customizable for Software Backends)
        public string CmdPlay { get; set; } = "play";
        public string CmdPause { get; set; } = "pause";
        public string CmdStop { get; set; } = "stop";
        public string CmdNext { get; set; } = "next";
        public string CmdPrev { get; set; } = "prev";

        public string CmdLoopFile { get; set; } = "loop_file";
        public string CmdLoopList { get; set; } = "loop_list";
        public string CmdLoopAll { get; set; } = "loop_all";
        public string CmdLoopToggle { get; set; } = "toggle_loop";

        public string CmdShuffle { get; set; } = "shuffle";
        public string CmdAddNext { get; set; } = "add_next";
        public string CmdDuplicate { get; set; } = "duplicate";
        public string CmdRemove { get; set; } = "remove";

        public string CmdMuteNdi { get; set; } = "mute_ndi";
        public string CmdUnmuteNdi { get; set; } = "unmute_ndi";
        public string CmdMuteMonitor { get; set; } = "mute_monitor";
        public string CmdUnmuteMonitor { get; set; } = "unmute_monitor";
        public string CmdToggleAudio { get; set; } = "toggle_audio";
        public string CmdToggleNdi { get; set; } = "toggle_ndi";
        public string CmdToggleMonitor { get; set; } = "toggle_monitor";

        public string CmdSetIn { get; set; } = "set_in";
        public string CmdSetOut { get; set; } = "set_out";


        public static CommsConfig Load()
        {
            // Migrate legacy files from either the install folder or the app data root into the new Config folder
            AppPaths.TryCopyLegacyFile(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "comms_settings.json"),
                _filePath);

            // TryCopyLegacyFile never overwrites, so when both old locations hold a file, the one
            // in the install's Config subfolder wins.
            AppPaths.TryCopyLegacyFile(
                _legacyFilePath,
                _filePath);

            // The legacy path is used only while the new file is still missing, for example when
            // copying failed. When neither file exists, the check below returns defaults.
            var pathToLoad = File.Exists(_filePath) ? _filePath : _legacyFilePath;

            if (!File.Exists(pathToLoad))
            {
                return new CommsConfig();
            }

            try
            {
                // A null result (the file holds JSON null) and any read or parse exception all
                // give a default instance. A parse error does not fall back to the .bak file.
                return JsonConvert.DeserializeObject<CommsConfig>(ReadTextWithBackup(pathToLoad)) ?? new CommsConfig();
            }
            catch
            {
                return new CommsConfig();
            }
        }

        public void Save()
        {
            // Any serialisation or I/O exception is swallowed, so the caller is not told when a
            // save fails.
            try
            {
                // Always save to the same location derived above
                var json = JsonConvert.SerializeObject(this, Formatting.Indented);
                WriteTextAtomicWithBackup(_filePath, json);
            }
            catch
            {
            }
        }
        private static string ReadTextWithBackup(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch
            {
                // Only an exception while reading the main file leads here. The .bak text is
                // returned if that file exists; otherwise the original exception is rethrown.
                var bak = path + ".bak";
                if (File.Exists(bak)) return File.ReadAllText(bak);
                throw;
            }
        }

        private static void WriteTextAtomicWithBackup(string path, string contents)
        {
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            var tmp = path + ".tmp";
            var bak = path + ".bak";

            // The full text goes to .tmp first, so a crash mid-write harms only the temp file. The
            // current file is then copied to .bak, and the temp file replaces it in one move with
            // overwrite.
            File.WriteAllText(tmp, contents);

            if (File.Exists(path))
            {
                File.Copy(path, bak, true);
            }

            File.Move(tmp, path, true);
        }
    }
}
