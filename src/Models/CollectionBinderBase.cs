/*
 * Keeps items in an ObservableCollection and exposes the WPF default collection view over it as
 * ItemsSource. The view's current item drives SelectedItem and the OnSelectionChanged callback;
 * each subclass turns a collection item into a TObj through ToObjectItem. LoadCollection must run
 * before sorting, filtering or refreshing; until then ItemsSource is null, and those methods throw
 * InvalidOperationException.
 */
using GALMEZA.MVVM;
using GALMEZA.UI.Wpf.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Models;

public abstract class CollectionBinderBase<TObj, UColItem> : BindableBase, IEnumerableSelection<TObj, UColItem>
{
    /// <summary>
    /// Receives the converted selection on each current-item change after loading. Each
    /// LoadCollection call replaces it, and null disables it.
    /// </summary>
    protected Action<TObj> OnSelectionChanged { get; set; }

    #region Bindable Properties
    /// <summary>
    /// LoadCollection replaces this instance. Setting it raises no change notification; only
    /// ItemsSource does.
    /// </summary>
    public ObservableCollection<UColItem> Collection { get; set; }

    private ICollectionView _itemsSource;
    public ICollectionView ItemsSource
    {
        get => _itemsSource;
        set => SetProperty(ref _itemsSource, value, nameof(ItemsSource));
    }

    private UColItem _selectedItem;
    public UColItem SelectedItem
    {
        get => _selectedItem;
        set => SetProperty(ref _selectedItem, value);
    }
    #endregion

    /// <summary>
    /// Leaves Collection and ItemsSource null until LoadCollection is called.
    /// </summary>
    public CollectionBinderBase() { }

    public CollectionBinderBase(
        IEnumerable<UColItem> list,
        TObj initialSelection = default,
        Action<TObj> onSelectedItemChanged = null
    )
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        LoadCollection(list, initialSelection, onSelectedItemChanged);
    }

    public virtual void LoadCollection(
        IEnumerable<UColItem> list,
        TObj initialSelection = default,
        Action<TObj> onSelectionChanged = null
    )
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        OnSelectionChanged = onSelectionChanged;

        Collection = new ObservableCollection<UColItem>(list);
        ItemsSource = CollectionViewSource.GetDefaultView(Collection);

        // Finds the first item whose converted value equals initialSelection. With the default
        // initialSelection, an item whose converted value is that default also matches.
        UColItem defaultItem = Collection.FirstOrDefault(obj => Equals(ToObjectItem(obj), initialSelection));

        if (defaultItem is not null)
        {
            // The view is positioned before the handler is attached below. As a result, the
            // initial position neither sets SelectedItem nor calls OnSelectionChanged.
            ItemsSource.MoveCurrentTo(defaultItem);
        }
        else
        {
            ItemsSource.MoveCurrentToFirst();
        }

        ItemsSource.CurrentChanged += SelectionChanged;
    }

    public virtual void AddItem(UColItem item)
    {
        Collection.Add(item);
        // GetDefaultView hands back the view already made for this collection, so this normally
        // changes nothing. The collection's change notifications update the view.
        ItemsSource = CollectionViewSource.GetDefaultView(Collection);
    }

    public virtual void RemoveItem(UColItem item)
    {
        Collection.Remove(item);
        ItemsSource = CollectionViewSource.GetDefaultView(Collection);
    }

    public void AddSortDescription(SortDescription description)
    {
        ValidateCollectionExistence();

        ItemsSource.SortDescriptions.Add(description);
    }

    public void SetFilterHandler(Predicate<object> filter)
    {
        ValidateCollectionExistence();

        ItemsSource.Filter = filter;
    }

    public void RefreshItems()
    {
        ValidateCollectionExistence();

        ItemsSource.Refresh();
    }

    protected void ValidateCollectionExistence()
    {
        if (ItemsSource is null)
        {
            throw new InvalidOperationException("Collection view is null.");
        }
    }

    private void SelectionChanged(object sender, EventArgs e)
    {
        // Events from views that are not CollectionView instances are ignored.
        if (sender is not CollectionView collection)
        {
            return;
        }

        UpdateSelectedItem((UColItem)collection.CurrentItem);
    }

    protected void UpdateSelectedItem(UColItem selectedItemObj)
    {
        SelectedItem = selectedItemObj;
        OnSelectionChanged?.Invoke(ToObjectItem(selectedItemObj));
    }

    /// <summary>
    /// Subclasses map a collection item to the object passed to OnSelectionChanged and used to
    /// match initialSelection.
    /// </summary>
    protected abstract TObj ToObjectItem(UColItem collectionItem);
}
