/*
 * Gives search results a shared shape: a required name, an id, an item type, a view type and a
 * view name, all fixed at construction. Subclasses decide what happens when the result is opened.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using System;
using System.Runtime.CompilerServices;

namespace GALMEZA.UI.Wpf.Models
{
    public abstract class GlobalSearchItemBase : INavigatableSearchItem
    {
        #region -------------------- PROPERTIES --------------------

        public string Name { get; }
        public int Id { get; }
        public SearchItemType ItemType { get; }
        public KnownViewTypes ViewType { get; }
        public string ViewName { get; }

        #endregion

        public GlobalSearchItemBase(string name, int id, SearchItemType itemType, KnownViewTypes knownView, string viewName = "")
        {
            // A null name throws; an empty name is accepted.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Id = id;
            ViewType = knownView;
            ItemType = itemType;
            ViewName = viewName;
        }

        public abstract void Open();
    }
}
