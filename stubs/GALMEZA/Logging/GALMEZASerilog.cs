// Stand-in for the maker's logging library (GALMEZA.Logging): a default Serilog JSON config in the app-data folder, and Log.Logger built from it.
using System.IO;
using GALMEZA.Settings;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Serilog;

namespace GALMEZA.Logging
{
    public static class GALMEZASerilog
    {
        private const string ConfigFilename = "serilog.json";

        /// <summary>
        /// Writes serilog.json unless it exists: everything to the configured sinks, Debug and up to
        /// a daily file in the app-data "logs" folder.
        /// </summary>
        public static void CreateDefaultJson()
        {
            var path = AppDataPath.GetFilename(ConfigFilename);
            if (File.Exists(path))
                return;

            var config = new
            {
                Serilog = new
                {
                    Using = new[] { "Serilog.Sinks.File" },
                    MinimumLevel = "Verbose",
                    WriteTo = new[]
                    {
                        new
                        {
                            Name = "File",
                            Args = new
                            {
                                path = Path.Combine(AppDataPath.GetAppDataDir(), "logs", "log-.txt"),
                                rollingInterval = "Day",
                                restrictedToMinimumLevel = "Debug"
                            }
                        }
                    }
                }
            };
            File.WriteAllText(path, JsonConvert.SerializeObject(config, Formatting.Indented));
        }

        public static IConfiguration GetSerilogConfig() =>
            new ConfigurationBuilder().AddJsonFile(AppDataPath.GetFilename(ConfigFilename)).Build();

        public static void InitializeSerilog()
        {
            CreateDefaultJson();
            Log.Logger = new LoggerConfiguration().ReadFrom.Configuration(GetSerilogConfig()).CreateLogger();
        }
    }
}
