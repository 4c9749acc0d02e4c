/*
 * Shows a ProgressReporter's progress for a task the caller runs. The reporter and a cancellation
 * token source come in the dialog parameters. If the reporter allows cancelling, CancelCommand
 * cancels that source. The dialog closes itself when the reporter says it has completed.
 */
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using Prism.Dialogs;
using System.Threading;
using System.Windows;

namespace GALMEZA.UI.Wpf.ViewModels;


public class ProgressDialogViewModel : DialogViewModelBase
{
    private ProgressReporter _reporter;
    public ProgressReporter Reporter
    {
        get => _reporter;
        set => SetProperty(ref _reporter, value);
    }

    public DelegateCommand CancelCommand { get; set; }

    public ProgressDialogViewModel() : base("Progress", "")
    {
        CancelCommand = new DelegateCommand(Cancel);
    }

    private void Cancel()
    {
        // Cancel only signals the token. The dialog closes later, when the reporter completes.
        if (Reporter is not { CanCancel: true })
            return;
        _cancellationTokenSource?.Cancel();
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        Reporter = parameters.GetValue<ProgressReporter>(DialogParameterStrings.ReporterParamName);
        Reporter.OnCompleted += Reporter_OnCompleted;
        _cancellationTokenSource = parameters.GetValue<CancellationTokenSource>(DialogParameterStrings.CancelTokenSourceParamName);
        // A task that cannot be cancelled also cannot be closed until it completes.
        CanClose = Reporter.CanCancel;
    }

    CancellationTokenSource _cancellationTokenSource;

    private void Reporter_OnCompleted()
    {
        CanClose = true;
        // OnCompleted can come from a worker thread, so the close is invoked on the UI dispatcher.
        Application.Current.Dispatcher.Invoke(() => Close(new DialogResult()));
    }
}
