/*
 * Startup code that sets up process-wide state before the UI runs. The mutex overload quits the
 * process when a mutex named after the process already exists; otherwise it runs the same chain as
 * the bool overload. That chain hooks a fatal-error logger for unhandled exceptions, copies a
 * settings file into the app data directory if none is there, loads settings, optionally
 * initializes Serilog, and then sets the UI culture. The language step must come after loading,
 * because it reads SettingsManager.Instance.Language. Cleanup flushes the log at exit.
 */
using GALMEZA.Settings;
using GALMEZA.Settings.Manager;
using GALMEZA.Logging;
using GALMEZA.UI.Wpf.Services;
using Prism.Ioc;
using Serilog;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace GALMEZA.UI.Wpf.AppStartup;

public class AppStartup
{
    /// <summary>
    /// This can use the const declared below because const values are compile-time constants, not
    /// static fields filled in declaration order.
    /// </summary>
    private static readonly string _settingsFilepath = Path.Combine(AppDataPath.GetAppDataDir(), _settingsFilename);

    private const string _settingsFilename = "settings.json";

    public static void Create(ref Mutex mtx)
    {
        // The mutex starts out owned and is named after the process. createdNew is false when any
        // process already made a mutex with that name. The caller keeps the mutex through ref.
        mtx = new Mutex(true, Process.GetCurrentProcess().ProcessName, out bool createdNew);

        if (!createdNew)
        {
            Environment.Exit(0);
        }

        AppStartup.Create(initializeSerilog: true);
    }

    public static void Create(bool initializeSerilog = true)
    {
        InitializeCrashHandler();
        InitializeAppSettingsManager();

        if (initializeSerilog)
        {
            InitializeLogger();
        }

        InitializeAppLanguage();
    }

    public static void Cleanup()
    {
        Log.Verbose("About to close and flush log. BYE");
        Log.CloseAndFlush();
    }

    /// <summary>
    /// Cancels the session end only when AskSaveAll returns false. If DocumentHostService resolves
    /// to null, the session end is left alone.
    /// </summary>
    public static void AppSessionEndingHandler(IContainerProvider containerProvider, object sender, SessionEndingCancelEventArgs e)
    {
        DocumentHostService documentHostService = containerProvider.Resolve<DocumentHostService>();
        if (documentHostService is null)
        {
            return;
        }

        e.Cancel = !documentHostService.AskSaveAll(string.Empty);
    }

    public static void InitializeAppSettingsManager()
    {
        // Check / Add missing settings file
        CheckSettingsFile();

        // Create and cache settings
        SettingsManager.Instance.Load(_settingsFilepath);
    }

    private static void CheckSettingsFile()
    {
        CheckFileExistence(_settingsFilepath, _settingsFilename);
    }

    private static void CheckFileExistence(string filepathToCheck, string backupFile)
    {
        if (File.Exists(filepathToCheck))
        {
            return;
        }

        // backupFile is the bare file name, so the source is looked up relative to the current
        // working directory. File.Copy throws if it is missing there.
        File.Copy(backupFile, filepathToCheck);
    }

    private static void InitializeLogger()
    {
        // Initialize Serilog with the app settings
        GALMEZASerilog.InitializeSerilog();
    }

    private static void InitializeAppLanguage()
    {
        Thread.CurrentThread.CurrentUICulture = SettingsManager.Instance.Language;
    }

    private static void InitializeCrashHandler()
    {
        AppDomain.CurrentDomain.UnhandledException += SomeoneForgotATryCatchBlock_orSomethingReallyBadHappened;
    }

    private static void SomeoneForgotATryCatchBlock_orSomethingReallyBadHappened(object sender, UnhandledExceptionEventArgs args)
    {
        // ExceptionObject is typed as object; when it is not an Exception, the "as" gives null and
        // only the message is logged.
        Log.Fatal(args.ExceptionObject as Exception, "Fatal error");
    }
}
