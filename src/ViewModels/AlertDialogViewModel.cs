/*
 * Dialog view model that passes "Dialog" and an empty string to its base and adds nothing else.
 */
using GALMEZA.UI.Wpf.ViewModels.Base;
using GALMEZA.UI.Wpf.Services.Dialog;
using Prism.Dialogs;
using System.Timers;
using System.Windows;

namespace GALMEZA.UI.Wpf.ViewModels
{
  public class AlertDialogViewModel : DialogViewModelBase
  {
    public AlertDialogViewModel() : base("Dialog", "")
    {
    }
  }
}
