using GALMEZA.UI.Wpf.ViewModels.Base;
using GALMEZA.UI.Wpf.Services.Dialog;
using Prism.Dialogs;
using System.Timers;
using System.Windows;
using System.Windows.Threading;

namespace GALMEZA.UI.Wpf.ViewModels
{

  public class AutoClosingDialogViewModel : DialogViewModelBase
  {
    private System.Timers.Timer Timer;

    public AutoClosingDialogViewModel(): base("AutoClose", "")
    {
      CanClose = false;
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
      base.OnDialogOpened(parameters);
      int mseconds = parameters.GetValue<int>(DialogParameterStrings.TimeoutParamName);
      // A missing or zero timeout closes at once with Abort and starts no timer. The close is queued
      // until the dialog window has loaded and set the close listener. A negative value makes the
      // Timer constructor throw.
      if (mseconds == 0)
      {
        CanClose = true;
        Application.Current.Dispatcher.InvokeAsync(() => Close(ButtonResult.Abort), DispatcherPriority.ApplicationIdle);
        return;
      }
      Timer = new System.Timers.Timer(mseconds);
      Timer.Elapsed += Timer_Elapsed;
      // A one-shot timer: Elapsed fires once.
      Timer.AutoReset = false;
      Timer.Enabled = true;
    }

    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      // CanClose becomes true only here, once the timeout has passed.
      CanClose = true;
      // Elapsed runs on a thread-pool thread, so the close is marshalled to the UI dispatcher.
      Application.Current.Dispatcher.Invoke(() => 
      {
        Close(ButtonResult.None);
      });
    }
  }
}
