/*
 * Asks for a new password twice and records whether the first entry is non-blank and whether both
 * entries match. The view runs UpdatePasswordsStatesCommand to refresh those two flags. Cancel
 * closes without a result. Any other button returns the first entry.
 */
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;


public class NewPasswordDialogViewModel : DialogViewModelBase
{
    private string _newPassword1;
    private string _newPassword2;
    private bool _isPasswordValid;
    private bool _newPasswordsMatch;

    public string NewPassword1
    {
        get => _newPassword1;
        set => SetProperty(ref _newPassword1, value);
    }

    public string NewPassword2
    {
        get => _newPassword2;
        set => SetProperty(ref _newPassword2, value);
    }

    public bool IsPasswordValid
    {
        get => _isPasswordValid;
        set => SetProperty(ref _isPasswordValid, value);
    }

    public bool NewPasswordsMatch
    {
        get => _newPasswordsMatch;
        set => SetProperty(ref _newPasswordsMatch, value);
    }

    
    public DelegateCommand UpdateRequestConditionCommand { get; set; }
    public DelegateCommand UpdatePasswordsStatesCommand { get; set; }

    public NewPasswordDialogViewModel() : base("Confirm Password", "")
    {
        // Both entries start empty, so they match but are not valid until the user types.
        NewPassword1 = NewPassword2 = string.Empty;
        UpdatePasswordsStatesCommand = new DelegateCommand(UpdatePasswordsStates);
    }

    /// <summary>
    /// For example, "abc" and "abc " is valid but does not match, and two spaces in both is a match
    /// but not valid. The flags change only when this command runs, not when a password property is
    /// set.
    /// </summary>
    private void UpdatePasswordsStates()
    {
        IsPasswordValid = !string.IsNullOrWhiteSpace(NewPassword1);
        // Uses object.Equals, which compares the string contents and handles null.
        NewPasswordsMatch = Equals(NewPassword1, NewPassword2);
    }

    public override void CloseDelegate(string param)
    {
        ButtonResult buttonResult = Enum.Parse<ButtonResult>(param);
        if (buttonResult == ButtonResult.Cancel)
        {
            // Closes with just the button result, so no password is returned on Cancel.
            base.Close(buttonResult);
            return;
        }

        
        DialogResult dialogResult = new(buttonResult);
        // CloseDelegate does not check the flags itself, so the first entry is returned as it
        // stands.
        dialogResult.Parameters.Add(DialogParameterStrings.NewPasswordParamName, NewPassword1);
        Close(dialogResult);
    }
}
