/*
 * Represents a search result for a pane; opening it hands the item back to the provider that
 * created it, which decides how the pane is shown.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using System;

namespace GALMEZA.UI.Wpf.Models
{
    public class PaneSearchItem : GlobalSearchItemBase
    {
        private readonly IPaneSearchProvider _owner;

        /// <summary>
        ///     Type of the view associated with this item.
        /// </summary>
        public Type PaneViewType { get; set; }

        /// <summary>
        /// The item type comes from the caller, but the view type is Pane for every instance.
        /// </summary>
        public PaneSearchItem(IPaneSearchProvider owner, string name, SearchItemType itemType, string viewName, int id = -1, Type type = null) :
            base(name, id, itemType, KnownViewTypes.Pane, viewName)
        {
            _owner = owner;
            PaneViewType = type;
        }

        public override void Open()
        {
            _owner?.OpenItem(this);
        }
    }
}
