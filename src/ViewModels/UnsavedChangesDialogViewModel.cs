/*
 * Asks whether to keep unsaved changes to an item whose name is passed when the dialog opens. The
 * question is that name in quotes followed by a question text from resources.
 */
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;


namespace GALMEZA.UI.Wpf.ViewModels;


public class UnsavedChangesDialogViewModel : DialogViewModelBase
{
    private string _question;

    public string Question
    {
        get => _question;
        set => SetProperty(ref _question, value);
    }

    public UnsavedChangesDialogViewModel() : base("Unsaved changes", "")
    {
        // Placeholder text shown only until the dialog opens and builds the real question.
        Question = "?";
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        var val = parameters.GetValue<string>(DialogParameterStrings.MessageParamName);
        // For a passed name of Report, this gives "Report" in quotes, a space, then the resource
        // question.
        Question = $"\"{val}\" {Resource.UnsavedQuestion}";
        Title = Resource.UnsavedChanges;
    }
}
