/*
 * Persists window positions and sizes between runs in an XML session file under the app data
 * folder, keyed by a short window name. A lazily created Profile held in static state is the
 * shared store. LoadConfigOnAppStartup reads the file for Immutable windows, then applies any
 * stored entry through SetCurrentViewData. SaveConfigOnAppClosed refreshes the entry through
 * GetCurrentViewData, then writes the file for Immutable windows. A window seen for the first time
 * gets the DefaultWindowModel placeholder, which is replaced by a new model on save; any
 * placeholder still left is stripped before writing.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Models.ViewRestoring;
using GALMEZA.Settings;
using Serilog;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace GALMEZA.UI.Wpf.Utilities
{
    public static class ViewRestorer
    {
        private const string DefaultSessionName = "Window.session";

        private static IProfile? _sessionData;
        /// <summary>
        /// The getter never returns null because it creates an empty Profile on first access, which
        /// is what the null-forgiving uses below rely on. The setter ignores reassignment of the
        /// same instance.
        /// </summary>
        private static IProfile? SessionData
        {
            get
            {
                if (_sessionData is null)
                    _sessionData = new Profile();
                return _sessionData;
            }
            set
            {
                if (ReferenceEquals(_sessionData, value))
                    return;
                _sessionData = value;
            }
        }

        /// <summary>
        /// Rereads the file even when entries are already held, replacing the in-memory store
        /// whenever the file exists.
        /// </summary>
        public static void UpdateSessionData()
        {
            LoadSessionData(false);
        }

        public static void LoadConfigOnAppStartup(string complexWindowName, IViewSize currentViewData, WindowType windowType = WindowType.Immutable)
        {
            if (windowType == WindowType.Immutable)
                LoadSessionData();
            ManipulateSessionData(complexWindowName, currentViewData, SessionType.Load);
        }

        public static void SaveConfigOnAppClosed(string complexWindowName, IViewSize currentViewData, WindowType windowType = WindowType.Immutable)
        {
            ManipulateSessionData(complexWindowName, currentViewData, SessionType.Save);
            if (windowType == WindowType.Immutable)
                SaveSessionData();
        }

        private static string GetActualWindowName(string complexWindowName)
        {
            // Takes the rightmost run of word characters, so "Shell.Views.MainWindow" yields
            // "MainWindow". Input with no word characters yields an empty string, which the caller
            // rejects.
            return Regex.Match(complexWindowName, @"(\w+)", RegexOptions.RightToLeft).Value;
        }

        private static string GetWindowSessionFilePath()
        {
            return AppDataPath.GetFilename(DefaultSessionName);
        }

        private static void ManipulateSessionData(string complexWindowName, IViewSize currentViewData, SessionType sessionType)
        {
            if (string.IsNullOrWhiteSpace(complexWindowName))
            {
                Log.Error("Loading window name is empty.");
                return;
            }

            if (currentViewData is null)
            {
                Log.Error("current view data is empty.");
                return;
            }

            var windowName = GetActualWindowName(complexWindowName);
            if (string.IsNullOrWhiteSpace(windowName))
            {
                Log.Error("Could not decode actual window name.");
                return;
            }

            // foundViewData stays null when the name has no entry yet.
            SessionData!.WindowPosSizeDictionary.TryGetValue(windowName, out var foundViewData);

            if (sessionType == SessionType.Load)
            {
                if (foundViewData is null)
                {
                    // The first sighting stores the placeholder instead of a new model, so nothing
                    // is applied to the view this time.
                    SessionData.WindowPosSizeDictionary.Add(windowName, ViewRestoringModel.DefaultWindowModel);
                    return;
                }

                // While the entry still points to the placeholder, there is no stored geometry to
                // apply.
                if (ReferenceEquals(foundViewData, ViewRestoringModel.DefaultWindowModel))
                    return;

                foundViewData.SetCurrentViewData(currentViewData);
            }
            else
            {
                // Save only updates names that went through Load first; other names are not
                // recorded.
                if (foundViewData is null)
                    return;

                // Swapping the placeholder for a new model keeps this window's data out of
                // DefaultWindowModel and lets the entry survive the placeholder filter in
                // SaveSessionData.
                if (ReferenceEquals(foundViewData, ViewRestoringModel.DefaultWindowModel))
                    foundViewData = SessionData.WindowPosSizeDictionary[windowName] = new ViewRestoringModel();
                foundViewData.GetCurrentViewData(currentViewData);
            }
        }

        private static void LoadSessionData(bool validateContent = true)
        {
            // With validation on, a store that already has entries is kept and the file is not
            // read. UpdateSessionData passes false to force a reread.
            if (validateContent && SessionData is not null && SessionData.WindowPosSizeDictionary.Count > 0)
                return;

            string filePath = GetWindowSessionFilePath();

            try
            {
                if (File.Exists(filePath))
                {
                    using FileStream fileStream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    XmlSerializer xmlSerializer = new(typeof(Profile));
                    // A successful read replaces the whole store. A missing file leaves the
                    // current store as it is.
                    SessionData = (Profile?)xmlSerializer.Deserialize(fileStream);
                }

                if (SessionData is null)
                {
                    SessionData = new Profile();
                    Log.Error("Couldn't load session view data");
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure resets the store to an empty Profile, so later calls
                // still work on a usable store.
                SessionData = new Profile();
                Log.Error(ex, "An error occured loading session view data");
            }
        }

        private static void SaveSessionData()
        {
            string filePath = GetWindowSessionFilePath();

            XmlWriterSettings settings = new()
            {
                NewLineOnAttributes = true,
                Indent = true,
                IndentChars = "  ",
                Encoding = Encoding.UTF8
            };

            try
            {
                // The keys are copied with ToList so entries can be removed during the loop.
                // Placeholder entries are dropped, so only windows with real saved data are
                // written.
                foreach (string windowName in SessionData!.WindowPosSizeDictionary.Keys.ToList())
                    if (ReferenceEquals(SessionData.WindowPosSizeDictionary[windowName], ViewRestoringModel.DefaultWindowModel))
                        _ = SessionData.WindowPosSizeDictionary.Remove(windowName);

                using XmlWriter writer = XmlWriter.Create(filePath, settings);

                XmlSerializer xmlSerializer = new(typeof(Profile));
                xmlSerializer.Serialize(writer, SessionData);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed write does not interrupt the
                // caller.
                Log.Error(ex, "Could not save data to file");
            }
        }
    }
}
