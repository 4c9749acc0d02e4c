// Stand-in for the maker's settings library (GALMEZA.Settings.Models): the theme, printer and access-zone settings.
using System.Drawing;
using GALMEZA.CommonModels;
using Newtonsoft.Json;

namespace GALMEZA.Settings.Models
{
    public class ThemeSettings
    {
        public string Name { get; set; } = "Light";

        public bool UseWindowsAccent { get; set; }

        [JsonIgnore]
        public Color AccentColor { get; set; } = Color.FromArgb(27, 161, 226);

        /// <summary>
        /// The accent is stored as an HTML colour ("#1BA1E2" or a colour name).
        /// </summary>
        [JsonProperty(nameof(AccentColor))]
        private string AccentColorHtml
        {
            get => ColorTranslator.ToHtml(AccentColor);
            set => AccentColor = ColorTranslator.FromHtml(value);
        }
    }

    /// <summary>
    /// Paper sizes are in inches; Margins are four comma-separated device-independent units
    /// (left, top, right, bottom).
    /// </summary>
    public class PrinterSettings
    {
        public string Font { get; set; } = "Consolas";

        public double FontSize { get; set; } = 12;

        public double PaperWidth { get; set; } = 8.5;

        public double PaperHeight { get; set; } = 11;

        public string Margins { get; set; } = "48,48,48,48";

        public PrintMode Mode { get; set; }
    }

    public class AccessZoneSettings
    {
        public WorkerUserLevel MinLevel { get; set; }
    }
}
