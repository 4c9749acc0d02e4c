/*
 * A searchable item list: Load takes the items, a sort, an optional filter and an optional
 * selection callback, and AddItem and RemoveItem change the list afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALMEZA.UI.Wpf.Models;

namespace GALMEZA.UI.Wpf.Interfaces
{
    public interface IItemListSearcher
    {
        CollectionBinder<object> CollectionBinder { get; set; }

        void Load(IEnumerable<object> enumerable, SortDescription sortDescription, Predicate<object> filter = null, Action<object> onSelectionChanged = null);
        void AddItem(object item);
        void RemoveItem(object item);
    }
}
