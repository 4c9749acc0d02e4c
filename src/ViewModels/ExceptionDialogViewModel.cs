/*
 * Shows an exception's text, taken from the dialog parameters when the dialog opens. If no message
 * is set once the base class has opened, a generic error message from resources is used.
 */
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;


namespace GALMEZA.UI.Wpf.ViewModels;


public class ExceptionDialogViewModel : DialogViewModelBase
{
    private string _errorText;

    public string ErrorText
    {
        get => _errorText;
        set => SetProperty(ref _errorText, value);
    }

    public ExceptionDialogViewModel() : base("Dialog", "")
    {
        // Starts empty so the view has a value to show before the dialog opens.
        ErrorText = "";
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        ErrorText = parameters.GetValue<string>(DialogParameterStrings.ExceptionMessage);
        // Checked after the base call, so any message the base class set from the parameters is
        // kept.
        if (string.IsNullOrEmpty(Message))
            Message = Resource.ErrorSomethingBroke;
    }
}
