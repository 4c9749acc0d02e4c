/*
 * Runs a global text search across registered providers and exposes the query, the results and the
 * popup state for binding. Providers sit in a list sorted by priority key. SearchCommand clears
 * the results, then queries the providers in ascending key order and appends what each returns.
 * OpenItemCommand opens a chosen result, then clears the query and closes the popup. A run counter
 * lets a newer search make an older one that is still awaiting drop its results.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using Prism.Mvvm;
using GALMEZA.UI.Wpf.Interfaces;

namespace GALMEZA.UI.Wpf.Services
{
    public class SearchService : BindableBase
    {
        private string _searchText;
        private bool _isSearchOpen;
        private bool _isReady;
        private ObservableCollection<INavigatableSearchItem> _items;
        private bool _startSearch;

        /// <summary>
        /// Keys are unique, so each registration takes its own priority slot, and lower keys are
        /// queried first.
        /// </summary>
        private SortedList<int, IGlobalSearchProvider> _searchProviders;
        /// <summary>
        /// Incremented at the start of every search; each run compares its own number after each
        /// await to detect that a newer search has replaced it.
        /// </summary>
        private int _searchRun;

        public string SearchText { get => _searchText; set => SetProperty(ref _searchText, value); }
        public bool IsSearchOpen { get => _isSearchOpen; set => SetProperty(ref _isSearchOpen, value); }
        public bool IsReady { get => _isReady; set => SetProperty(ref _isReady, value); }
        public ObservableCollection<INavigatableSearchItem> Items { get => _items; set => SetProperty(ref _items, value); }
        public bool StartSearch { get => _startSearch; set => SetProperty(ref _startSearch, value); }

        public DelegateCommand SearchCommand { get; set; }
        public DelegateCommand StartSearchCommand { get; set; }
        public DelegateCommand<object> OpenItemCommand { get; set; }

        public SearchService()
        {
            _searchText = string.Empty;
            _isSearchOpen = false;
            _startSearch = false;
            IsReady = false;
            SearchCommand = new DelegateCommand(DoSearch);
            OpenItemCommand = new DelegateCommand<object>(OpenItem);
            StartSearchCommand = new DelegateCommand(ToggleSearch);
            Items = new ObservableCollection<INavigatableSearchItem>();
            IsReady = true;
            _searchProviders = new SortedList<int, IGlobalSearchProvider>();
        }

        public void AddSearchProvider(IGlobalSearchProvider provider, int priority = 0)
        {
            if (provider is null)
            {
                throw new ArgumentNullException(nameof(provider));
            }
            var success = false;
            // Probes upward from the requested priority until it finds a free key. For example,
            // with keys 0 and 1 taken, priority 0 tries 0, then 1, then stores the provider at 2.
            // The same provider can be added more than once under different keys.
            while (!success)
            {
                success = _searchProviders.TryAdd(priority++, provider);
            }
        }

        public void RemoveSearchProvider(IGlobalSearchProvider provider)
        {
            if (provider is null)
            {
                throw new ArgumentNullException(nameof(provider));
            }
            // IndexOf returns the first match in key order, so for a provider added twice only its
            // lowest-key entry is removed.
            var index = _searchProviders.Values.IndexOf(provider);
            if (index >= 0)
            {
                _searchProviders.RemoveAt(index);
            }
        }

        /// <summary>
        /// Only flips StartSearch; the search command does not read this flag.
        /// </summary>
        private void ToggleSearch()
        {
            StartSearch = !StartSearch;
        }

        /// <summary>
        /// async void: the command returns before providers finish. Providers are awaited one at a
        /// time in priority order, so results append grouped by priority. A provider that throws is
        /// logged and skipped without stopping the rest. A run that a newer search has replaced
        /// stops, adding nothing and leaving the popup as the newer search set it.
        /// </summary>
        private async void DoSearch()
        {
            var run = ++_searchRun;
            // The list is cleared before the empty check, so an empty query both empties the
            // results and closes the popup.
            _items.Clear();
            if (string.IsNullOrEmpty(SearchText))
            {
                IsSearchOpen = false;
                return;
            }
            foreach (var provider in _searchProviders)
            {
                var queryProvider = provider.Value;
                try
                {
                    var found = await provider.Value.QueryAsync(SearchText);
                    if (run != _searchRun)
                        return;
                    Items.AddRange(found);
                }
                catch (Exception exc)
                {
                    Log.Error(exc, "Cannot add items from provider: {Provider}", queryProvider);
                }
            }

            // The popup opens even when no provider returned anything.
            IsSearchOpen = true;
        }

        private void OpenItem(object obj)
        {
            if (obj is not INavigatableSearchItem item)
            {
                return;
            }

            Log.Debug("opening navigatable search item: {Name}, {Id}, {ViewName}", item.Name, item.Id, item.ViewName);
            try
            {
                item.Open();
            }
            catch (Exception exc)
            {
                Log.Error(exc, "cannot open item: {@Item}", item);
            }
            // Reached whether or not Open threw, so the query is cleared and the popup closed
            // either way. Clearing SearchText starts no new search, because its setter only raises
            // a notification.
            SearchText = string.Empty;
            IsSearchOpen = false;
        }
    }
}
