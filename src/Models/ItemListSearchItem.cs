/*
 * Represents a search result for an entry kept by an item list manager; opening it asks that
 * manager to open the entry by its id.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using System;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    ///     Represents an item in a <see cref="IItemListManager"/> collection.
    /// </summary>
    public class ItemListSearchItem : GlobalSearchItemBase
    {
        #region -------------------- FIELDS/PROPERTIES --------------------

        public IItemListManager ItemListManager { get; }

        #endregion

        /// <summary>
        /// The shortcut argument is stored as the base ViewName.
        /// </summary>
        public ItemListSearchItem(IItemListManager itemListManager, string name, int id, KnownViewTypes knownView, string shortcut = "") :
            base(name, id, SearchItemType.ItemListItem, knownView, shortcut)
        {
            ItemListManager = itemListManager ?? throw new ArgumentNullException(nameof(itemListManager));
        }

        public override void Open()
        {
            // The id given at construction selects the entry, and false is passed as the second
            // argument on every open.
            ItemListManager?.OpenItem(Id, false);
        }
    }
}
