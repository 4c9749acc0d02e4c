/*
 * Backs up and restores a MySQL database reached through Docker connection data, driven by two
 * commands. Each command asks the user for a .sql file and hands the work to a progress dialog.
 * The dialog's worker callback raises the starting event, runs the operation on the thread pool
 * and raises the completed event. An error dialog follows if the returned parameters report
 * failure. SetDbInfo supplies the connection that later commands use, and SetMigrationAction
 * supplies the callback that runs after each restore attempt; exceptions from that callback and
 * from event handlers are logged, not passed on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using GALMEZA.CommonModels.Database;
using GALMEZA.CommonModels.Interfaces.Progress;
using GALMEZA.Databases.Backup.Docker;
using GALMEZA.Settings.Database;
using GALMEZA.UI.Wpf.Enums;
using GALMEZA.UI.Wpf.Interfaces.Services;
using GALMEZA.UI.Wpf.Models.Delegates;

using Prism.Commands;
using Prism.Mvvm;

using Serilog;

using Properties = GALMEZA.UI.Wpf.Properties;

namespace GALMEZA.UI.Wpf.Services;

public class DatabaseBackupService : BindableBase, IBackupService {
    private readonly DialogServiceWrapper _dialogServiceWrapper;
    /// <summary>
    /// Replaced by each SetDbInfo call; RaiseDialog copies the current value into the task
    /// parameters, so an operation already started keeps the connection it was given.
    /// </summary>
    private DockerDatabaseConnectionData _connectionData;
    /// <summary>
    /// Null until SetMigrationAction is called; while null, the restore paths run no migration
    /// step.
    /// </summary>
    private Action? _migrationUpdateAction;

    public ICommand RestoreDataCommand {
        get;
        set;
    }

    public ICommand BackupDataCommand {
        get;
        set;
    }

    public event DatabaseOperationStartEvent? OnOperationStarting;
    public event DatabaseOperationCompletedEvent? OnOperationCompleted;

    public DatabaseBackupService(DialogServiceWrapper dialogServiceWrapper) {
        _dialogServiceWrapper = dialogServiceWrapper;
        _migrationUpdateAction = null;

        RestoreDataCommand = new DelegateCommand(RestoreDatabase);
        BackupDataCommand = new DelegateCommand(BackupDatabase);
    }

    public void SetDbInfo(string connectionName) {
        _connectionData = DatabaseConnectionsManager.Instance.GetDockerConnectionData(connectionName);
    }

    public void SetMigrationAction(Action migrationUpdateAction) {
        _migrationUpdateAction = migrationUpdateAction;
    }

    private async void RestoreDatabase() {
        await RaiseDialog(DBOperationType.Restore);
    }

    private async void BackupDatabase() {
        await RaiseDialog(DBOperationType.Backup);
    }

    private async Task RaiseDialog(DBOperationType option) {
        var title = option == DBOperationType.Restore ? Properties.Resource.HeaderDBRestore : Properties.Resource.HeaderDBBackup;

        using var cancellationTokenSource = new CancellationTokenSource();

        var progReporter = new ProgressReporter(false, 0, 100, true, title);

        var open = option == DBOperationType.Restore;
        var filePath = option == DBOperationType.Restore
            ? DialogServiceWrapper.RaiseOpenFileDialog(Properties.Resource.OpenFileTitle, "sql", open, open)
            : DialogServiceWrapper.RaiseSaveFileDialog(Properties.Resource.SaveFileTitle, "sql", "backup", false);

        Log.Debug("Selected DB path: {0}", filePath);

        // A null, empty or whitespace-only path ends the call before any progress dialog, event or
        // database work.
        if (string.IsNullOrEmpty(filePath) || string.IsNullOrWhiteSpace(filePath)) {
            return;
        }

        var dialogParams = new DialogRaiseParameters(Properties.Resource.WorkingTitle, title);


        // These keys are read back by ApplyDBOperationAndEvents; "export" carries the operation
        // type for restores too, so a key renamed here must be renamed there.
        var parameters = new ProgressTaskParameters();
        parameters.Add("path", filePath);
        parameters.Add("export", option);
        parameters.Add("connection", _connectionData);
        var resultParameters = await _dialogServiceWrapper.RaiseProgressAsync(
            dialogParams,
            progReporter,
            ApplyDBOperationAndEvents,
            cancellationTokenSource,
            parameters
        );


        // If reading "passed" throws or its value is not a bool, the catch only logs it and no
        // error dialog is shown.
        try {
            var passed = (bool)resultParameters["passed"];
            if (!passed) {
                // A failure result without a stored exception still produces a dialog, using a
                // generic exception that names the operation.
                var ex = resultParameters["ex"] as Exception ?? new InvalidOperationException($"Could not apply Db operation '{option}'.");
                _dialogServiceWrapper.ShowExceptionSimple(new DialogRaiseParameters("ERROR", ""), ex);
            }
        }
        catch (Exception ex) {
            Log.Error(ex, "An error occurred while applying Db action validation.");
        }
    }
    /// <summary>
    /// Progress dialog worker: the three parameters are read outside the try, so errors there
    /// escape, while any failure of the operation itself becomes a passed=false result carrying the
    /// exception instead of being thrown.
    /// </summary>
    private async Task<ProgressTaskParameters> ApplyDBOperationAndEvents(IProgressReporter reporter, ProgressTaskParameters parameters, CancellationToken cancellation) {
        var filePath = parameters.GetValue<string>("path");
        var connectionData = parameters.GetValue<DockerDatabaseConnectionData>("connection");
        var option = parameters.GetValue<DBOperationType>("export");

        try {
            RaiseOnOperationStarting(option);

            var output = await RunDbOperation(connectionData, option, filePath, cancellation);

            RaiseOnOperationCompleted(option, true);

            return output;
        }
        catch (Exception ex) {
            Log.Error(ex, "An error occurred applying Db operation.");

            // A restore reaches this catch only when the restore call fails or its task is
            // cancelled before starting, because a successful restore already ran the migration
            // inside RunDbOperation; each restore attempt therefore runs the callback once.
            if (option == DBOperationType.Restore) {
                Log.Warning("Attempting to run migrations/catalog after restore error.");
                RaiseOnMigrationAction();
            }

            RaiseOnOperationCompleted(option, false);

            var output = new ProgressTaskParameters();
            output.Add("passed", false);
            output.Add("ex", ex);
            return output;
        }
    }

    /// <summary>
    /// The MySQL utilities run synchronously inside Task.Run; the token only stops the delegate
    /// from starting if it is already cancelled and cannot interrupt a backup or restore in
    /// progress.
    /// </summary>
    private async Task<ProgressTaskParameters>  RunDbOperation(DockerDatabaseConnectionData connData, DBOperationType operation, string path, CancellationToken cancellation) {
        switch (operation) {
            case DBOperationType.Backup:
                await Task.Run(() => {
                    MySqlProcessUtilities.Backup(connData, path, MySqlDatabaseBackupOptions.Default);
                }, cancellation);
                break;

            case DBOperationType.Restore:
                await Task.Run(() => {
                    MySqlProcessUtilities.Restore(connData, path);
                    RaiseOnMigrationAction();
                }, cancellation);
                break;

            default:
                // An unknown operation type throws here, and ApplyDBOperationAndEvents turns that
                // into a passed=false result.
                throw new ArgumentException($"Database operation type {operation} is not recognized", nameof(operation));
        }

        // RaiseDialog reads "passed" from this result to decide whether to show the error dialog.
        var output = new ProgressTaskParameters();
        output.Add("passed", true);
        output.Add("ex", null);

        return output;
    }

    /// <summary>
    /// Exceptions from the callback are logged here, so a failing migration never turns a
    /// successful restore into a failed one.
    /// </summary>
    public void RaiseOnMigrationAction() {
        try {
            _migrationUpdateAction?.Invoke();
        }
        catch (Exception ex) {
            Log.Error(ex, "Something broke while calling migrations.");
        }
    }

    /// <summary>
    /// If one of several subscribers throws, the rest of the invocation list is skipped; the
    /// exception is logged and the operation still proceeds.
    /// </summary>
    private void RaiseOnOperationStarting(DBOperationType option) {
        try {
            OnOperationStarting?.Invoke(option);
        } catch (Exception ex) {
            Log.Error(ex, "Something broke while invoking the operation starting event with the operation: {Operation}'.", option);
        }
    }

    /// <summary>
    /// As with the starting event, handler failures are logged and leave the returned result
    /// unchanged.
    /// </summary>
    private void RaiseOnOperationCompleted(DBOperationType option, bool finishedCorrectly) {
        try {
            OnOperationCompleted?.Invoke(option, finishedCorrectly);
        }
        catch (Exception ex) {
            Log.Error(ex, "Something broke while invoking the operation finished event with the operation: {Operation}.", option);
        }
    }
}
