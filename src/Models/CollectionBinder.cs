/*
 * Binds a list whose items already are the object type: ToObjectItem maps each item to itself, and
 * both constructors pass everything to the base class.
 */
using System;
using System.Collections.Generic;

namespace GALMEZA.UI.Wpf.Models
{
    public class CollectionBinder<TObj> : CollectionBinderBase<TObj, TObj>
    {
        protected override TObj ToObjectItem(TObj collectionItem)
        {
            return collectionItem;
        }

        public CollectionBinder()
        {

        }

        public CollectionBinder(IEnumerable<TObj> list, TObj initialSelection = default, Action<TObj> updater = null) : base(list, initialSelection, updater)
        {
        }
    }
}
