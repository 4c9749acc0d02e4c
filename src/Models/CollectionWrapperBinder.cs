/*
 * Specializes the binder for ObjectWrapperModel items whose Context holds the TObj. Both selection
 * conversion and GetItemsCollection cast Context to TObj, so a Context of another type throws
 * InvalidCastException when it is reached.
 */
using GALMEZA.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALMEZA.UI.Wpf.Models;

public class CollectionWrapperBinder<TObj> : CollectionBinderBase<TObj, ObjectWrapperModel>
{
    public CollectionWrapperBinder() { }

    public CollectionWrapperBinder(
        IEnumerable<ObjectWrapperModel> list,
        TObj initialSelection = default,
        Action<TObj> updater = null
    )
        : base(list, initialSelection, updater)
    { }

    public IEnumerable<TObj> GetItemsCollection() =>
        Collection.Select(obj => (TObj)obj.Context);

    protected override TObj ToObjectItem(ObjectWrapperModel collectionItem) => (TObj)collectionItem.Context;
}
