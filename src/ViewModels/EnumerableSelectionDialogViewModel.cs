/*
 * Lets the user pick from a list of objects shown through a CollectionBinder, which filters and
 * sorts the list. On open, the binder loads the passed list, gets the search filter and sorts by
 * "Name". SearchCommand re-runs the binder's refresh so the filter is applied again with the
 * current texts. Closing returns the binder's selected item under the object parameter name,
 * whichever button was pressed.
 */
using System.Collections.Generic;
using GALMEZA.UI.Wpf.Models;
using System.ComponentModel;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;

public class EnumerableSelectionDialogViewModel : DialogViewModelBase
{
    private string _searchText;
    private List<string> _suggestions;
    private string _autoCompletedText;
    private bool _allowMultipleSelection;
    /// <summary>
    /// Created once in the constructor and reused, so SearchCommand can bind directly to its
    /// RefreshItems method.
    /// </summary>
    private CollectionBinder<object> _objColBinder;

    public string SearchText
    {
        get => _searchText;
        set => SetProperty(ref _searchText, value);
    }

    public List<string> Suggestions
    {
        get => _suggestions;
        set => SetProperty(ref _suggestions, value);
    }

    public string AutoCompletedText
    {
        get => _autoCompletedText;
        set => SetProperty(ref _autoCompletedText, value);
    }

    public bool AllowMultipleSelection
    {
        get => _allowMultipleSelection;
        set => SetProperty(ref _allowMultipleSelection, value);
    }

    public CollectionBinder<object> ObjColBinder
    {
        get => _objColBinder;
        set => SetProperty(ref _objColBinder, value);
    }

    public DelegateCommand SearchCommand { get; set; }

    public EnumerableSelectionDialogViewModel()
    {
        ObjColBinder = new CollectionBinder<object>();
        // Searching does not filter on its own; it asks the binder to refresh, and the binder
        // calls CustomFilter for each item.
        SearchCommand = new DelegateCommand(ObjColBinder.RefreshItems);
    }

    public override void CloseDelegate(string param)
    {
        // The button name must parse as a ButtonResult, such as "OK" or "Cancel", or Enum.Parse
        // throws.
        DialogResult dialogResult = new(Enum.Parse<ButtonResult>(param));
        dialogResult.Parameters.Add(DialogParameterStrings.ObjectParamName, ObjColBinder.SelectedItem);
        Close(dialogResult);
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        var list = parameters.GetValue<IEnumerable<object>>(DialogParameterStrings.ListParamName);
        // The list is loaded before the filter and sort are set, so those are applied to the
        // loaded items.
        ObjColBinder.LoadCollection(list);
        ObjColBinder.SetFilterHandler(CustomFilter);
        // Sorting goes by a property named "Name", so items without that property cannot be
        // ordered by it.
        ObjColBinder.AddSortDescription(new SortDescription("Name", ListSortDirection.Ascending));

        AllowMultipleSelection = parameters.GetValue<bool>(DialogParameterStrings.MultipleSelectionParamName);
    }

    private bool CustomFilter(object obj)
    {
        // With both texts empty every item passes. Otherwise only strings whose lowercase form
        // contains the lowercased auto-completed text (an unset one counts as empty) pass, and
        // non-strings are hidden.
        if (string.IsNullOrEmpty(AutoCompletedText) && string.IsNullOrEmpty(SearchText))
            return true;
        if (obj is not string str)
            return false;
        return str.ToLower().Contains((AutoCompletedText ?? string.Empty).ToLower());
    }
}
