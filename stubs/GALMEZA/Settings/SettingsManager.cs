// Stand-in for the maker's settings library (GALMEZA.Settings.Manager): loads, saves and reloads the JSON settings file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GALMEZA.Settings.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog.Events;

namespace GALMEZA.Settings.Manager
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SettingsManager
    {
        private static readonly JsonSerializerSettings JsonSettings = new()
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() }
        };

        private string _path;

        [JsonProperty("ShowWelcomePageOnStartup")]
        private bool _showWelcomePageOnStartup = true;

        [JsonProperty("MinimumLogLevel")]
        private LogEventLevel _minimumLogLevel = LogEventLevel.Information;

        public static SettingsManager Instance { get; } = new();

        [JsonProperty]
        public CultureInfo Language { get; set; } = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// The settings objects below stay the same instances for the manager's life: Reload fills
        /// them in place, so view models holding them see the reloaded values.
        /// </summary>
        [JsonProperty]
        public ThemeSettings ThemeSettings { get; } = new();

        [JsonProperty]
        public PrinterSettings PrinterSettings { get; } = new();

        /// <summary>
        /// Minimum user level per access zone, keyed by zone name.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, AccessZoneSettings> AccessZonesSettings { get; } = new();

        public void Load(string path)
        {
            _path = path;
            Reload();
        }

        /// <summary>
        /// Reads the loaded file again, dropping unsaved changes.
        /// </summary>
        public void Reload() => JsonConvert.PopulateObject(File.ReadAllText(_path), this, JsonSettings);

        /// <summary>
        /// Writes the settings to the loaded file; with backup, the previous file is kept as
        /// "&lt;file&gt;.bak" first.
        /// </summary>
        public void Save(bool backup = false)
        {
            if (backup && File.Exists(_path))
                File.Copy(_path, _path + ".bak", true);
            File.WriteAllText(_path, JsonConvert.SerializeObject(this, JsonSettings));
        }

        public LogEventLevel GetMinLogLevel() => _minimumLogLevel;

        public void SetMinLogLevel(LogEventLevel level) => _minimumLogLevel = level;

        public bool GetShowWelcomePageOnStartup() => _showWelcomePageOnStartup;

        public void SetShowWelcomePageOnStartup(bool show) => _showWelcomePageOnStartup = show;
    }
}
