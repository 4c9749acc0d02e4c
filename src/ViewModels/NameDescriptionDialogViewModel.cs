/*
 * Edits a name and an optional list of user options passed in a NameDescriptionOptions object, and
 * validates the name with the rule that object holds. On close, a new NameDescriptionOptions
 * holding the edited name and a copy of the options is returned for any button. The rule is not
 * sent back.
 */
using Prism.Dialogs;
using System.Collections.ObjectModel;
using System.Linq;
using GALMEZA.UI.Wpf.Rules;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;

namespace GALMEZA.UI.Wpf.ViewModels;


public class NameDescriptionDialogViewModel : DialogViewModelBase
{
    private string _name;

    private ObservableCollection<ICustomDialogOption> _options;
    private InputValidationRule _rule;

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public ObservableCollection<ICustomDialogOption> Options
    {
        get => _options;
        set => SetProperty(ref _options, value);
    }

    public InputValidationRule Rule
    {
        get => _rule;
        set => SetProperty(ref _rule, value);
    }


    public NameDescriptionDialogViewModel() : base("NameDescriptionDialogViewModel", "")
    {
        // Starts empty so the name field is bound to a non-null value before the dialog opens.
        Name = string.Empty;
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // The options object must be present, because its members are read without a null check.
        var res = parameters.GetValue<NameDescriptionOptions>(DialogParameterStrings.NameDescriptionOptions);
        Name = res.Name;
        Rule = res.Rule;
        // With no user options, Options keeps its earlier value, which is null on a new instance.
        if(res.UserOptions == null)
            return;
        Options = new ObservableCollection<ICustomDialogOption>(res.UserOptions);
    }

    public override void CloseDelegate(string param)
    {
        DialogResult dialogResult = new(Enum.Parse<ButtonResult>(param));
        // Options is copied to a new list, or passed as null if no options were set. The returned
        // object carries the name and options but no rule.
        dialogResult.Parameters.Add(DialogParameterStrings.NameDescriptionOptions, new NameDescriptionOptions(Name, Options?.ToList()));
        Close(dialogResult);
    }
}
