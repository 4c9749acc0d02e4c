/*
 * Lets the user choose one wrapped object from a list passed in when the dialog opens. The item
 * shown as selected at first is found by comparing each item's Context with the Context of a
 * passed selected item. On close, the chosen item goes back under the same selected-item key.
 */
using GALMEZA.MVVM;
using System.Collections.ObjectModel;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;


public class GenericOptionDialogViewModel : DialogViewModelBase
{
    private ObservableCollection<ObjectWrapperModel> _items;
    private ObjectWrapperModel _selectedItem;

    public ObservableCollection<ObjectWrapperModel> Items
    {
        get => _items;
        set => SetProperty(ref _items, value);
    }

    public ObjectWrapperModel SelectedItem
    {
        get => _selectedItem;
        set => SetProperty(ref _selectedItem, value);
    }


    public GenericOptionDialogViewModel() : base("GenericOption", "")
    {
        // Null means nothing is chosen until the dialog opens and finds a match.
        SelectedItem = null;
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        Items = new ObservableCollection<ObjectWrapperModel>(parameters.GetValue<IEnumerable<ObjectWrapperModel>>(DialogParameterStrings.ListParamName));
        // Items are matched by Context, not by reference, so a caller can pass a new wrapper
        // around the same object. The selected-item parameter must be present, because its Context
        // is read. If no Context matches, nothing is selected.
        SelectedItem = Items.FirstOrDefault(x => Equals(x.Context, parameters.GetValue<ObjectWrapperModel>(DialogParameterStrings.SelectedItemParamName).Context));
    }

    public override void CloseDelegate(string param)
    {
        DialogResult dialogResult = new(Enum.Parse<ButtonResult>(param));
        // SelectedItem can be null here if no item matched and the user picked none.
        dialogResult.Parameters.Add(DialogParameterStrings.SelectedItemParamName, SelectedItem);
        Close(dialogResult);
    }
}
