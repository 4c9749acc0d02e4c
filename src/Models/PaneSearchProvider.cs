/*
 * Keeps a list of pane search results and answers text queries against their names. Each item is
 * created with this provider as its owner, so opening an item routes back to OpenItem, which
 * either activates a pane by view type or injects a view by id through the layout service. Items
 * added without an id keep -1, which selects the activation path.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALMEZA.UI.Wpf.Models
{
    public class PaneSearchProvider : IPaneSearchProvider
    {
        private readonly List<PaneSearchItem> _panes;

        public ILayoutService LayoutService { get; private set; }

        public PaneSearchProvider(ILayoutService layoutService)
        {
            _panes = new List<PaneSearchItem>();
            LayoutService = layoutService;
        }

        /// <summary>
        ///     Adds a pane to this providers pane collection
        /// </summary>
        /// <param name="name">name of pane</param>
        /// <param name="id">optional ID associated with this pane. This is used only for identified panes</param>
        /// <param name="viewName">optional view keyword associated with this pane. This is used only for identified panes</param>
        public void AddPane(string name, string viewName = "", int id = -1, Type type = null)
        {
            _panes.Add(new PaneSearchItem(this, name, SearchItemType.Pane, viewName, id, type));
        }

        public void AddPane(string name, Type paneType)
        {
            _panes.Add(new PaneSearchItem(this, name, SearchItemType.Pane, "", -1, paneType));
        }

        public void AddPane(string name, string paneViewName, int id)
        {
            _panes.Add(new PaneSearchItem(this, name, SearchItemType.Pane, paneViewName, id, null));
        }

        public void RemovePane(PaneSearchItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // Removing an item that is not in the list returns quietly; a null item throws.
            if (!_panes.Contains(item))
                return;

            _panes.Remove(item);
        }

        public void OpenItem(INavigatableSearchItem item)
        {
            // Any item that is not a PaneSearchItem, null included, throws ArgumentNullException.
            if (!(item is PaneSearchItem pItem))
                throw new ArgumentNullException(nameof(item));

            // Example: AddPane(name, typeof(X)) gives id -1 and activates X; AddPane(name, view,
            // 5) injects that view for id 5.
            if (pItem.Id == -1)
                LayoutService.ActivatePane(pItem.PaneViewType);
            else LayoutService.InjectViewById(pItem.Id, KnownViewTypes.Pane, pItem.ViewName, null, "");
        }

        public async Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query)
        {
            return await Task.Run(() =>
            {
                // Names match as case-insensitive substrings; the Where result is returned
                // unenumerated, so matching runs when the caller iterates it.
                return _panes.Where(x => x.Name.Contains(query, StringComparison.OrdinalIgnoreCase));
            });
        }
    }
}
