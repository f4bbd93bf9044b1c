/*
 * Holds the licence state the rest of the program checks: a mode, where the state came from, a
 * user message and a set of enabled module codes. The constructor fills in a blank source or
 * message and normalizes the module codes. After that, the read-only properties derive display
 * text and feature checks from those four values with no further validation. Friendly module names
 * come from matching the fixed codes declared as constants, and unknown codes are shown as stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineTra
{
    public sealed class AppLicense
    {
        /// <summary>
        /// Module codes as they are matched against Modules. Modules are upper-cased on
        /// construction and HasModule compares case-insensitively, so a code given as
        /// "quarilix_ndi" still matches ModuleQuarilixNdi.
        /// </summary>
        public const string ModuleQuarilixNdi = "QUARILIX_NDI";
        public const string ModuleDorviRen = "QUARILIX_PLAYOUT";
        public const string ModuleQuarilixSrt = "QUARILIX_SRT";
        public const string ModuleDrabeTec = "QUARILIX_DB_MANAGEMENT";
        public const string ModuleHostMessaging = "QUARILIX_HOST_MESSAGING";
        public const string ModuleItemView = "QUARILIX_ITEMVIEW";

        public AppLicense(AppLicenseMode mode, string source, string message)
            : this(mode, source, message, null)
        {
        }

        /// <summary>
        /// A blank or whitespace source becomes "Unknown", and a blank message takes the mode's
        /// default text, so Source and Message are never null after construction. Modules are
        /// normalized once here; e.g. [" quarilix_srt", "QUARILIX_SRT", "", null] becomes the
        /// single entry "QUARILIX_SRT".
        /// </summary>
        public AppLicense(AppLicenseMode mode, string source, string message, IEnumerable<string> modules)
        {
            Mode = mode;
            Source = string.IsNullOrWhiteSpace(source) ? "Unknown" : source;
            Message = string.IsNullOrWhiteSpace(message) ? DefaultMessage(mode) : message;
            Modules = NormalizeModules(mode, modules);
        }

        public AppLicenseMode Mode { get; }

        public string Source { get; }

        public string Message { get; }

        public List<string> Modules { get; }

        public string DisplayName
        {
            get { return GetDisplayName(Mode); }
        }

        public bool IsDemo
        {
            get { return Mode == AppLicenseMode.Demo; }
        }

        /// <summary>
        /// Live output needs both an active mode (Trial or Licensed) and the NDI module. A Licensed
        /// state whose module list lacks QUARILIX_NDI returns false, and so does Expired even when
        /// the module is present.
        /// </summary>
        public bool AllowsLiveOutput
        {
            get { return (Mode == AppLicenseMode.Trial || Mode == AppLicenseMode.Licensed) && HasModule(ModuleQuarilixNdi); }
        }

        /// <summary>
        /// Only Expired and Invalid ask for activation; Demo is a usable state and does not.
        /// </summary>
        public bool RequiresActivation
        {
            get { return Mode == AppLicenseMode.Expired || Mode == AppLicenseMode.Invalid; }
        }

        public bool HasModule(string module)
        {
            return Modules.Any(item => string.Equals(item, module, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Shows "None" for an empty list, otherwise the friendly names joined by commas in stored
        /// order; e.g. QUARILIX_NDI and QUARILIX_SRT give "QUARILIX NDI, QUARILIX SRT".
        /// </summary>
        public string ModulesDisplay
        {
            get { return Modules.Count == 0 ? "None" : string.Join(", ", Modules.Select(GetModuleDisplayName)); }
        }

        public static AppLicense Demo()
        {
            return new AppLicense(AppLicenseMode.Demo, "Default", "Demo mode is active.");
        }

        /// <summary>
        /// Any mode not listed, including Demo, falls through to the demo text.
        /// </summary>
        private static string DefaultMessage(AppLicenseMode mode)
        {
            switch (mode)
            {
                case AppLicenseMode.Trial:
                    return "Trial license is active.";
                case AppLicenseMode.Licensed:
                    return "Licensed mode is active.";
                case AppLicenseMode.Expired:
                    return "License has expired.";
                case AppLicenseMode.Invalid:
                    return "License is invalid.";
                default:
                    return "Demo mode is active.";
            }
        }

        private static string GetDisplayName(AppLicenseMode mode)
        {
            switch (mode)
            {
                case AppLicenseMode.Trial:
                    return "Trial";
                case AppLicenseMode.Licensed:
                    return "Licensed";
                case AppLicenseMode.Expired:
                    return "Expired";
                case AppLicenseMode.Invalid:
                    return "Invalid License";
                default:
                    return "Demo Mode";
            }
        }

        /// <summary>
        /// Drops null and whitespace entries, trims and upper-cases the rest, then removes
        /// duplicates while keeping first-occurrence order. A null input yields an empty list,
        /// never null.
        /// </summary>
        private static List<string> NormalizeModules(AppLicenseMode mode, IEnumerable<string> modules)
        {
            return (modules ?? new string[0])
                .Where(item => !string.IsNullOrWhiteSpace(item))
                .Select(item => item.Trim().ToUpperInvariant())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Upper-cases the code before the switch so lower-case codes still map. Unknown codes are
        /// returned unchanged in their original case, and null becomes an empty string.
        /// </summary>
        private static string GetModuleDisplayName(string module)
        {
            switch ((module ?? string.Empty).ToUpperInvariant())
            {
                case ModuleQuarilixNdi:
                    return "QUARILIX NDI";
                case ModuleDorviRen:
                    return "QUARILIX Playout";
                case ModuleQuarilixSrt:
                    return "QUARILIX SRT";
                case ModuleDrabeTec:
                    return "QUARILIX DB Management";
                case ModuleHostMessaging:
                    return "Host Messaging";
                case ModuleItemView:
                    return "ItemView";
                default:
                    return module ?? string.Empty;
            }
        }
    }
}
