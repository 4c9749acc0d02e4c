/*
 * Holds bindable search state over a CollectionBinder<object>. Load fills the binder, installs a
 * filter and adds a sort. When no filter is given, CustomFilter is used, which reads
 * AutoCompletedText. Changing SearchText or AutoCompletedText does not refresh the view by itself;
 * SearchCommand re-applies the filter by refreshing the binder's items.
 */
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Models;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GALMEZA.UI.Wpf.Helpers;

public class ItemListSearcher : BindableBase, IItemListSearcher
{
    private CollectionBinder<object> _collectionBinder;
    public CollectionBinder<object> CollectionBinder
    {
        get => this._collectionBinder;
        set => SetProperty(ref _collectionBinder, value);
    }

    private string _searchText;
    public string SearchText
    {
        get => _searchText;
        set => SetProperty(ref _searchText, value);
    }

    private string _autoCompletedText;
    public string AutoCompletedText
    {
        get => _autoCompletedText;
        set => SetProperty(ref _autoCompletedText, value);
    }

    public DelegateCommand SearchCommand { get; set; }

    public ItemListSearcher()
    {
        CollectionBinder = new CollectionBinder<object>();
        // The command is bound to this binder instance. If the CollectionBinder property is
        // assigned a new binder later, the command still refreshes this one.
        SearchCommand = new DelegateCommand(CollectionBinder.RefreshItems);
        SearchText = string.Empty;
    }

    public void Load(
        IEnumerable<object> enumerable,
        SortDescription sortDescription,
        Predicate<object> filter = null,
        Action<object> onSelectionChanged = null
    )
    {
        // No initial selection is passed. Only the selection callback is forwarded.
        CollectionBinder.LoadCollection(enumerable, onSelectionChanged: onSelectionChanged);
        CollectionBinder.SetFilterHandler(filter ?? CustomFilter);
        CollectionBinder.AddSortDescription(sortDescription);
    }

    public void AddItem(object item)
    {
        CollectionBinder.AddItem(item);
    }

    public void RemoveItem(object item)
    {
        CollectionBinder.RemoveItem(item);
    }

    /// <summary>
    /// Matches a case-insensitive substring of ToString against AutoCompletedText; with both texts
    /// empty every item passes, and an unset AutoCompletedText matches like an empty one.
    /// </summary>
    private bool CustomFilter(object obj)
    {
        if (string.IsNullOrEmpty(AutoCompletedText) && string.IsNullOrEmpty(SearchText))
            return true;

        // When SearchText is set but AutoCompletedText is empty, everything matches. Example:
        // AutoCompletedText "ab" matches an item whose ToString is "CAB", because "cab" contains
        // "ab".
        return obj.ToString().ToLower().Contains((AutoCompletedText ?? string.Empty).ToLower());
    }
}
