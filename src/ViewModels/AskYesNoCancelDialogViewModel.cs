/*
 * Dialog view model that, when the dialog opens, reads three booleans from the dialog parameters
 * into ShowYes, ShowNo and ShowCancel, raising change notifications through SetProperty.
 */
using GALMEZA.UI.Wpf.ViewModels.Base;
using GALMEZA.UI.Wpf.Services.Dialog;
using Prism.Dialogs;
using System.Timers;
using System.Windows;

namespace GALMEZA.UI.Wpf.ViewModels {
  public class AskYesNoCancelDialogViewModel : DialogViewModelBase {

    private bool _showYes;
    private bool _showNo;
    private bool _showCancel;

    public bool ShowYes {
      get { return _showYes; }
      set { SetProperty(ref _showYes, value); }
    }

    public bool ShowNo {
      get { return _showNo; }
      set { SetProperty(ref _showNo, value); }
    }

    public bool ShowCancel {
      get { return _showCancel; }
      set { SetProperty(ref _showCancel, value); }
    }



    public AskYesNoCancelDialogViewModel() : base(":V", "")
    {

    }

    /// <summary>
    /// Runs the base handling first and then sets each flag from its named parameter. The flags are
    /// read only here, so an instance keeps its last values until it is opened again.
    /// </summary>
    public override void OnDialogOpened(IDialogParameters parameters) {
      base.OnDialogOpened(parameters);
      ShowYes = parameters.GetValue<bool>(DialogParameterStrings.ShowYesParamName);
      ShowNo = parameters.GetValue<bool>(DialogParameterStrings.ShowNoParamName);
      ShowCancel = parameters.GetValue<bool>(DialogParameterStrings.ShowCancelParamName);
    }
  }
}
