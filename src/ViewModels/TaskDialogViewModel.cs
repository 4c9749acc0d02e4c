/*
 * Shows a ProgressReporter's progress like the progress dialog, and cancels the passed token
 * source on request if the reporter allows it. It records the synchronization context it was
 * opened on, and uses it to close the dialog when the reporter completes.
 */
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using Prism.Dialogs;
using System.Threading;

namespace GALMEZA.UI.Wpf.ViewModels;


public class TaskDialogViewModel : DialogViewModelBase
{
    private ProgressReporter _reporter;
    public ProgressReporter Reporter
    {
        get => _reporter;
        set => SetProperty(ref _reporter, value);
    }

    public DelegateCommand CancelCommand { get; set; }

    public TaskDialogViewModel() : base("Task", "")
    {
        CancelCommand = new DelegateCommand(Cancel);
    }

    private void Cancel()
    {
        if (Reporter is not { CanCancel: true })
            return;
        // Cancel only signals the token. The dialog closes when the reporter reports that it has
        // completed.
        _cancellationTokenSource?.Cancel();
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        Reporter = parameters.GetValue<ProgressReporter>(DialogParameterStrings.ReporterParamName);
        Reporter.OnCompleted += Reporter_OnCompleted;
        _cancellationTokenSource = parameters.GetValue<CancellationTokenSource>(DialogParameterStrings.CancelTokenSourceParamName);
        // A task that cannot be cancelled keeps the dialog from being closed until it completes.
        CanClose = Reporter.CanCancel;
        // Read after the other setup, on the thread that runs OnDialogOpened. Reporter_OnCompleted
        // needs this context.
        _openingContext = SynchronizationContext.Current;
    }

    CancellationTokenSource _cancellationTokenSource;
    SynchronizationContext _openingContext;

    private void Reporter_OnCompleted()
    {
        CanClose = true;
        // OnCompleted can arrive from a worker thread, so the close is sent to the thread that
        // opened the dialog, as the progress dialog sends it to the UI dispatcher.
        _openingContext.Send(_ => Close(new DialogResult()), null);
    }
}
