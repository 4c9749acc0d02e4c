// Stand-in for the maker's settings library (GALMEZA.Settings): the one app-data folder, created on demand.
using System;
using System.IO;
using System.Reflection;

namespace GALMEZA.Settings
{
    public static class AppDataPath
    {
        /// <summary>
        /// The app-data folder: the entry program's name under the user's application data, unless
        /// set otherwise (tests point it at a temporary folder).
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "GALMEZA");

        public static string GetAppDataDir() => Directory.CreateDirectory(Folder).FullName;

        public static string GetFilename(string filename) => Path.Combine(GetAppDataDir(), filename);
    }
}
