/*
 * Asks the user for one text value and validates it with a rule passed in when the dialog opens.
 * The typed text is sent back whichever button closes the dialog.
 */
using GALMEZA.UI.Wpf.Rules;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;


public class GenericInputDialogViewModel : DialogViewModelBase
{
    private string _input;
    private InputValidationRule _rule;
    
    public string Input
    {
        get => _input;
        set => SetProperty(ref _input, value);
    }

    public InputValidationRule Rule
    {
        get => _rule;
        set => SetProperty(ref _rule, value);
    }
    
    public GenericInputDialogViewModel() : base("Enter value", "")
    {   
        Input = string.Empty;
        // Without validation by default, so the dialog accepts any input until the caller passes a
        // rule.
        Rule = InputValidationRule.NoValidation;
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // Replaces the default rule with the caller's rule, so the view validates the input
        // against it.
        Rule = parameters.GetValue<InputValidationRule>(DialogParameterStrings.ValidationRuleParamName);
    }

    public override void CloseDelegate(string param)
    {
        // The button name must parse as a ButtonResult, or Enum.Parse throws.
        DialogResult dialogResult = new(Enum.Parse<ButtonResult>(param));
        // The typed text goes back under the object parameter name, where GetPassedObject reads it.
        dialogResult.Parameters.Add(DialogParameterStrings.ObjectParamName, Input);
        Close(dialogResult);
    }
}
