using AvalonDock.Core;
using GALMEZA.Extensions;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Docking.ViewModel;
using GALMEZA.UI.Models;
using Prism.Common;
using Prism.Navigation;
using Prism.Navigation.Regions;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Services
{

    /// <summary>
    /// Provides navigation to and closing of registered views using tokenized content IDs (e.g. "DataTableViewModel,3").  
    /// Maintains mappings from keywords to view type names and their CLR types.
    /// </summary>
    public class ViewNavigator
    {
        /// <summary>
        /// Keyword maps to view name, used by Open for navigation. View name maps to CLR type, used
        /// by CloseViewById to find views.
        /// </summary>
        private readonly Dictionary<string, string> _keywordIdentifiers;
        private readonly Dictionary<string, Type> _viewTypes;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// Initializes a new instance of <see cref="ViewNavigator"/>.
        /// </summary>
        /// <param name="regionManager">
        /// The region manager used to perform navigation and view queries.
        /// </param>
        public ViewNavigator(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            _keywordIdentifiers = [];
            _viewTypes = [];
        }

        /// <summary>
        /// Registers a mapping from a token keyword to a view type name and its CLR type.
        /// </summary>
        /// <param name="identifier">The keyword (first token) in the content ID.</param>
        /// <param name="docViewName">The view type name used for Prism navigation (e.g. "DataTableDocument").</param>
        /// <param name="type">The CLR <see cref="Type"/> of the document view.</param>
        public void AddViewContentId(string identifier, string docViewName, Type type)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key. If this line succeeds
            // and the next throws, the keyword stays mapped to a view name that has no type.
            _keywordIdentifiers.Add(identifier, docViewName);
            _viewTypes.Add(docViewName, type);
        }

        /// <summary>
        /// Opens a view in the specified region based on the content ID tokens in the layout serialization args.
        /// Ignores views with ID = int.MinValue (untouched).
        /// </summary>
        /// <param name="regionName">The region name into which the view should be navigated.</param>
        /// <param name="args">Event args from AvalonDock containing the view's model and ContentId.</param>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if the keyword extracted from the ContentId is not recognized.
        /// </exception>
        public void Open(string regionName, LayoutSerializationCallbackEventArgs args)
        {
            // Parse "Keyword,Id"
            var (Keyword, Id) = ParseTokens(args.Model.ContentId);

            // The keyword is checked before the int.MinValue test, so an unknown keyword throws
            // even for a view that would be skipped. A ContentId without exactly one comma parses
            // to an empty keyword and throws here unless "" was registered.
            if (!_keywordIdentifiers.TryGetValue(Keyword, out string? viewName))
            {
                Log.Error("Keyword: {Keyword} extracted from content id: {ContentId} was not recognized as a navigatable view type", Keyword, args.Model.ContentId);
                throw new InvalidOperationException();
            }

            // Skip navigation for un-touched views (Id == int.MinValue)
            if (Id == int.MinValue)
            {
                // The view is neither navigated nor added to the region.
                Log.Verbose("ignoring view with id: {Id}", Id);
                return;
            }

            // Navigate by passing parameters
            _regionManager.RequestNavigate(regionName, viewName, new NavigationParameters
            {
                { "openById", false },
                { "title", args.Model.Title },
                { "docId", Id },
                { "contentId", args.Model.ContentId },
            });
        }

        /// <summary>
        /// Opens a view by explicit ID, bypassing content-ID parsing.
        /// </summary>
        /// <param name="regionName">The region in which to open the view.</param>
        /// <param name="docId">The unique ID of the view's data context item.</param>
        /// <param name="viewName">The registered view type name (key in region manager).</param>
        /// <param name="paneContext">Optional context object to pass as navigation parameter.</param>
        /// <param name="title">The document title to display for the view.</param>
        public void OpenById(string regionName, int docId, string viewName, object paneContext, string title)
        {
            // openById is true here and false in Open, so the target view can tell an explicit
            // open from a layout restore. The key names, including the capitalised "Context", must
            // match what the view reads.
            _regionManager.RequestNavigate(regionName, viewName, new NavigationParameters
                {
                    { "openById", true },
                    { "docId", docId },
                    { "Context", paneContext },
                    { "title", title }
                });
        }

        /// <summary>
        /// Activates the first view in the specified region whose CLR type matches <paramref name="paneViewType"/>.
        /// </summary>
        /// <param name="regionName">The region containing the view.</param>
        /// <param name="paneViewType">The CLR type of the pane view to activate.</param>
        public void ActivatePane(string regionName, Type paneViewType)
        {
            // Every view of exactly this type is activated, not only the first. No ToList is
            // needed because the loop changes only view-model flags, not the collection.
            foreach (UserControl v in _regionManager.Regions[regionName].Views.Where(v => v.GetType().Equals(paneViewType)).Cast<UserControl>())
            {
                if (v.DataContext is PaneViewModelBase vm)
                {
                    // Both flags are set so a pane that was hidden is shown as well as activated.
                    vm.IsActive = true;
                    vm.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Opens the specified document view asynchronously by its unique ID.
        /// </summary>
        /// <param name="regionName">The region in which to open the view.</param>
        /// <param name="docId">
        /// The unique ID of the document's data context item (e.g. DataTable.Id or Method.Id).
        /// </param>
        /// <param name="viewName">
        /// The registered view type name used for navigation (the key under which the view is registered in the region manager).
        /// </param>
        /// <param name="paneContext">
        /// An optional context object to pass as a navigation parameter. Use this if the view requires application state not in the ViewModel.
        /// </param>
        /// <param name="title">
        /// The title to display for the document in the region (shown as the tab header or viewZmodel.Title).
        /// </param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        public async Task OpenByIdAsync(string regionName, int docId, string viewName, object paneContext, string title)
        {
            // Navigation creates views, so the request is issued on the UI thread through the
            // dispatcher. The returned task completes once RequestNavigate returns.
            await System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
                _regionManager.RequestNavigate(regionName, viewName, new NavigationParameters
                {
                    { "openById", true },
                    { "docId", docId },
                    { "Context", paneContext },
                    { "title", title }
                });
            });
        }

        /// <summary>
        /// Closes a known view by its KnownViewTypes enum and ID.
        /// Maps the known view type to its registered view name and closes the matching view(s) in the specified region.
        /// </summary>
        /// <param name="knownViewType">The known view type enum (e.g. DataTableViewModel).</param>
        /// <param name="id">The unique ID of the document to close.</param>
        /// <param name="regionName">The region containing the view.</param>
        /// <exception cref="InvalidOperationException">Thrown if the known view type is not recognized.</exception>
        public void CloseKnownViewById(KnownViewTypes knownViewType, int id, string regionName)
        {
            // Script and ExtensionForm share one document view, so closing either closes
            // ScriptDocument views with that id. A newly added KnownViewTypes value throws until
            // it is mapped here, and each mapped name must also be registered through
            // AddViewContentId.
            string viewName = knownViewType switch
            {
                KnownViewTypes.ScriptViewModel or KnownViewTypes.ExtensionFormViewModel => ViewKeywords.ScriptViewName,
                KnownViewTypes.DataTableViewModel => ViewKeywords.DataTableViewName,
                KnownViewTypes.MethodViewModel => ViewKeywords.MethodViewName,
                KnownViewTypes.VisionScriptViewModel => ViewKeywords.VisionScriptViewName,
                KnownViewTypes.SceneViewModel => ViewKeywords.VisionLightingScene,
                KnownViewTypes.LightingControllerDocument => ViewKeywords.VisionLightingController,
                KnownViewTypes.LightingPatternDocument => ViewKeywords.VisionLightingPattern,
                _ => throw new InvalidOperationException("Unknown view type. Add in ViewNavigator.CloseKnownById")
            };
            CloseViewById(id, regionName, viewName);
        }

        /// <summary>
        /// Closes all views in the specified region whose DataContext implements <see cref="IDockingBase"/>
        /// and matches the provided view type and ID.
        /// </summary>
        /// <param name="id">The unique ID of the view's data context item to close.</param>
        /// <param name="regionName">The region in which to close the view.</param>
        /// <param name="viewName">The registered view type name; must have been previously added via <see cref="AddViewContentId"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="regionName"/> is null.</exception>
        public void CloseViewById(int id, string regionName, string viewName)
        {
            // This check sits outside the try so a null regionName reaches the caller instead of
            // being logged.
            if (regionName == null) { throw new ArgumentNullException(nameof(regionName)); }

            try
            {
                // An unregistered viewName throws KeyNotFoundException here, and a missing region
                // throws from the indexer below. Both are caught and logged, so the call closes
                // nothing and does not throw.
                Type t = _viewTypes[viewName];

                // The region's view collection is copied with ToList before any removal, since
                // removing from it while enumerating would change the collection mid-loop. Only
                // views of exactly type t match; subclasses do not.
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Where(x => x.GetType() == t).Cast<UserControl>().ToList())
                {
                    if (v.DataContext is IDockingBase vm)
                    {
                        // All views with a matching Id are removed, not only the first. Views
                        // whose DataContext is not IDockingBase are never removed.
                        if (vm.Id == id)
                            _regionManager.Regions[regionName].Remove(v);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close view:{0} with id:{1} in region:{2}", viewName, id, regionName);
            }
        }

        /// <summary>
        /// Closes all views (documents and panes) currently in the specified region.
        /// </summary>
        /// <param name="regionName">The name of the region whose views should all be closed.</param>
        public void CloseAllViews(string regionName)
        {
            try
            {
                // RemoveAll drops documents too, but it does not call their Closing or Closed,
                // unlike CloseAllDocuments.
                _regionManager.Regions[regionName].RemoveAll();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all views in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Closes all document views currently in the specified region, invoking
        /// each document's <c>Closing</c> and <c>Closed</c> methods.
        /// </summary>
        /// <param name="regionName">The name of the region whose documents should all be closed.</param>
        public void CloseAllDocuments(string regionName)
        {
            try
            {
                // Each document gets Closing before it leaves the region and Closed after. If one
                // of these calls throws, the loop stops and later documents stay open, with only
                // the log entry to show it.
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Cast<UserControl>().Where(x => x.DataContext is IDocument).ToList())
                {
                    (v.DataContext as IDocument)!.Closing(null);
                    _regionManager.Regions[regionName].Remove(v);
                    (v.DataContext as IDocument)!.Closed();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all documents in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Closes document views in the specified region whose <see cref="IDocument.ContentKeyword"/>
        /// matches <paramref name="contentKeyword"/>, invoking each document's <c>Closing</c> and <c>Closed</c> methods.
        /// </summary>
        /// <param name="contentKeyword">The keyword that identifies which document type(s) to close (e.g. "ScriptDocument").</param>
        /// <param name="regionName">The name of the region whose documents should be considered for closing.</param>
        public void CloseAllDocuments(string contentKeyword, string regionName)
        {
            try
            {
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Cast<UserControl>().Where(x => x.DataContext is IDocument).ToList())
                {
                    // string.Equals is an ordinal, case-sensitive comparison.
                    if ((v.DataContext as IDocument)!.ContentKeyword.Equals(contentKeyword))
                    {
                        (v.DataContext as IDocument)!.Closing(null);
                        _regionManager.Regions[regionName].Remove(v);
                        (v.DataContext as IDocument)!.Closed();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all documents in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Closes all document views in the specified region whose DataContext is of type <typeparamref name="TDocument"/>,
        /// invoking each document's <c>Closing</c> and <c>Closed</c> methods.
        /// </summary>
        /// <typeparam name="TDocument">
        /// The document type to target; only documents whose DataContext matches this type will be closed.
        /// </typeparam>
        /// <param name="regionName">The name of the region whose documents should be considered for closing.</param>
        public void CloseAllDocumentsByType<TDocument>(string regionName) where TDocument : class, IDocument
        {
            try
            {
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Cast<UserControl>().Where(x => x.DataContext is IDocument).ToList())
                {
                    // The is test also matches types derived from TDocument.
                    if (v.DataContext is TDocument)
                    {
                        (v.DataContext as IDocument)!.Closing(null);
                        _regionManager.Regions[regionName].Remove(v);
                        (v.DataContext as IDocument)!.Closed();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all documents in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Closes all document views in the specified region whose DataContext is NOT of type <typeparamref name="TDocument"/>,
        /// invoking each document's <c>Closing</c> and <c>Closed</c> methods.
        /// </summary>
        /// <typeparam name="TDocument">
        /// The document type to exclude; only documents whose DataContext does not match this type will be closed.
        /// </typeparam>
        /// <param name="regionName">The name of the region whose documents should be considered for closing.</param>
        public void CloseAllDocumentsExceptType<TDocument>(string regionName) where TDocument : class, IDocument
        {
            try
            {
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Cast<UserControl>().Where(x => x.DataContext is IDocument).ToList())
                {
                    // Every IDocument that is not a TDocument or a derived type is closed,
                    // whatever its keyword.
                    if (v.DataContext is not TDocument)
                    {
                        (v.DataContext as IDocument)!.Closing(null);
                        _regionManager.Regions[regionName].Remove(v);
                        (v.DataContext as IDocument)!.Closed();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all documents in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Closes all pane views currently in the specified region.
        /// </summary>
        /// <param name="regionName">The name of the region whose panes should all be closed.</param>
        public void CloseAllPanes(string regionName)
        {
            try
            {
                // Panes are removed without any closing calls on their view models.
                foreach (UserControl v in _regionManager.Regions[regionName].Views.Cast<UserControl>().Where(x => x.DataContext is IPane).ToList())
                {
                    _regionManager.Regions[regionName].Remove(v);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot close all panes in the region:{@RegionName}", regionName);
            }
        }

        /// <summary>
        /// Parses a ContentId of the form "Keyword,Id" into its two components.
        /// </summary>
        /// <param name="contentId">A non-empty ContentId containing exactly one comma.</param>
        /// <returns>A tuple <c>(Keyword, Id)</c>; Keyword is empty and Id is <c>-1</c> if the ContentId does not contain exactly one comma.</returns>
        public static NavigationTokens ParseTokens(string contentId)
        {
            // Null or empty fails fast, so Open throws on a layout item with no ContentId.
            if (string.IsNullOrEmpty(contentId))
            {
                throw new ArgumentException($"'{nameof(contentId)}' cannot be null or empty.", nameof(contentId));
            }

            string[] tokens = contentId.Split(',');
            // Examples: "DataTableViewModel,3" gives ("DataTableViewModel", 3), while "A" and
            // "A,3,4" both give ("", -1). The second token is converted by Parse<int> only when
            // there are exactly two tokens.
            return tokens.Length == 2
                ? new NavigationTokens(tokens[0], tokens[1].Parse<int>())
                : new NavigationTokens("", -1);
        }

        public record NavigationTokens(string Keyword, int Id);

    }

}
