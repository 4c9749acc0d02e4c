/*
 * State and commands for a find bar over a fixed set of searchable items: the search text, case
 * and whole-word options, a result count and the index of the current hit. Searches run only while
 * Enabled. PerformSearchAsync clears earlier results, picks a comparison from MatchCase, filters
 * Items by SearchProperty and passes the hits to FlagItemsAsync. Subclasses move between hits and
 * mark items through Match and FlagItemsAsync. GetNewSearchIndex supplies a wrap-around index, and
 * SetResultText keeps the "current/total" text in step with ResultCount and _resultIndex.
 */
using GALMEZA.CommonModels.Enums.Search;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.UI.Wpf.Interfaces.Obsolete;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GALMEZA.UI.Wpf.ItemSearcher
{
    public abstract class ItemSearcherBase:BindableBase,IItemSearcher
    {
        string _searchText;
        string _filterText;
        int _resultCount;
        string _resultText;
        bool _matchCase;
        bool _wholeWord;
        bool _enabled;

        /// <summary>
        /// Zero-based position of the current hit; ResultText shows it one-based.
        /// </summary>
        protected int _resultIndex;
        /// <summary>
        /// Set by PrepareSearch before each search and read by the filter in PerformSearchAsync.
        /// </summary>
        protected StringComparison _comparison;
        bool _displayOptions;

        ObservableCollection<string> _options;
        ObservableCollection<string> _selectedOptions;
        bool _showAdvancedOptions;

        /// <summary>
        /// Called through DoMatch only while enabled and only when there are at least two hits.
        /// </summary>
        public abstract Task Match(SearchMode searchMode);
        public abstract Task FlagItemsAsync(IEnumerable<ISearchableItem> found, bool flagForSelection);

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                SetProperty(ref _searchText, value);
            }
        }
        public string FilterText
        {
            get
            {
                return _filterText;
            }
            set
            {
                SetProperty(ref _filterText, value);
            }
        }

        /// <summary>
        /// Find result.
        /// </summary>
        public int ResultCount
        {
            get
            {
                return _resultCount;
            }
            set
            {
                SetProperty(ref _resultCount, value);
            }
        }
        public string ResultText
        {
            get
            {
                return _resultText;
            }
            set
            {
                SetProperty(ref _resultText, value);
            }
        }
        public bool MatchCase
        {
            get
            {
                return _matchCase;
            }
            set
            {
                SetProperty(ref _matchCase, value);
               
            }
        }
        public bool MatchWholeWord
        {
            get
            {
                return _wholeWord;
            }
            set
            {
                SetProperty(ref _wholeWord, value);
            }
        }
        public bool Enabled
        {
            get=>_enabled;
            set
            {
                SetProperty(ref _enabled, value);
            }
        }
        /// <summary>
        /// Fixed at construction; every search and ClearResults work on this sequence.
        /// </summary>
        public IEnumerable<ISearchableItem> Items { get; private set; }
        public bool DisplayOptions
        {
            get
            {
                return _displayOptions;
            }
            set
            {
                SetProperty(ref _displayOptions, value);
            }
        }
        public ObservableCollection<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                SetProperty(ref _options, value);
            }
        }
        public ObservableCollection<string> SelectedOptions
        {
            get
            {
                return _selectedOptions;
            }
            set
            {
                SetProperty(ref _selectedOptions, value);
            }
        }
        public bool ShowAdvancedOptions
        {
            get
            {
                return _showAdvancedOptions;
            }
            set
            {
                SetProperty(ref _showAdvancedOptions, value);
            }
        }
        public DelegateCommand SearchCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand<object> ToggleOptionCommand { get; set; }
        public DelegateCommand<object> FindCommand { get; set; }

        /// <summary>
        /// Starts with zero results, so ResultText reads "0", and with both match options off.
        /// </summary>
        public ItemSearcherBase(IEnumerable<ISearchableItem > col, bool displayOptions)
		{
            Items = col;
			_resultIndex = 0;
			SetSearchResults(0);
			MatchCase = false;
			MatchWholeWord = false;
            DisplayOptions = displayOptions;

            Options = [];
            SelectedOptions = [];
            SearchCommand = new DelegateCommand(Search);
            CloseCommand = new DelegateCommand(CloseSearcher);
            // Bound to the object overload of Match, which accepts only a SearchMode argument.
            FindCommand = new DelegateCommand<object>(Match);
            ToggleOptionCommand = new DelegateCommand<object>(ToggleOption);
		}
      

        /// <summary>
        /// Ignored while disabled or for values that are not options. After a toggle it calls
        /// DoMatch in CurrentActive mode rather than PerformSearchAsync, so the item list is not
        /// filtered again here.
        /// </summary>
        async void ToggleOption(object obj)
        {
            if(obj is not SearcherOption option)
                return;
            if(!Enabled)
                return;
            switch (option)
            {
                case SearcherOption.ToggleMatchWholeWord:
                    MatchWholeWord = !MatchWholeWord;
                    break;
                case SearcherOption.ToggleMatchCase:
                    MatchCase = !MatchCase;
                    break;
                case SearcherOption.ShowAdvanced:
                    ShowAdvancedOptions = !ShowAdvancedOptions;
                    break;
                default:
                    return;
            }
            await DoMatch(SearchMode.CurrentActive);
            
        }

        async void CloseSearcher()
        {
            await Close();
        }


        /// <summary>
        /// Close searcher. Clean results and set as disabled
        /// </summary>
        /// <returns></returns>
		public async Task Close()
        {
            // Does nothing when already disabled; otherwise results are cleared before the
            // searcher is disabled.
            if (!Enabled) 
                return;
            await ClearResults();
            await Disable();
        }

        /// <summary>
        /// Enable searcher.
        /// </summary>
        public virtual Task Enable()
        {
            Enabled = true;  
            return Task.CompletedTask;
        }
        /// <summary>
        /// Disable searcher.
        /// </summary>
        /// <returns></returns>
        public virtual Task Disable()
        {
            Enabled = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Toggle searcher.
        /// </summary>
        public virtual async Task Toggle()
        {
			
            if (Enabled) 
                await Disable();
            else
            {
                Enabled = true;
                await PerformSearchAsync();
			}
		}

        public async Task ClearResults()
        {
            // Resets the count and hit index and unflags every item, not only the previous hits.
            _resultIndex = 0;
            SetSearchResults(0);
            await FlagItemsAsync(Items, false);
        }
        public async void Match(object obj)
        {
            await DoMatch(obj);
        }

        /// <summary>
        /// Needs a SearchMode and at least two hits, since with zero or one there is nowhere to
        /// move. The text is refreshed after Match, so any index change made there shows up.
        /// </summary>
        private async Task DoMatch(object obj)
        {
            if (obj is not SearchMode searchMode) return;
            if (!Enabled || ResultCount <= 1)
                return;
            await Match(searchMode);
            SetResultText();
        }


        /// <summary>
        /// With ResultCount 5, Next from index 4 wraps to 0 and Previous from 0 wraps to 4.
        /// CurrentActive gives 0, and any mode other than Next or CurrentActive steps backwards.
        /// </summary>
        protected virtual int GetNewSearchIndex(SearchMode mode)
        {
            if (mode == SearchMode.CurrentActive)
                return 0;
            return mode == SearchMode.Next ? _resultIndex == ResultCount - 1 ? 0 : _resultIndex + 1 : _resultIndex == 0 ? ResultCount - 1 : _resultIndex - 1;
        }


        protected virtual async void Search()
        {
            await PerformSearchAsync();
        }

        /// <summary>
        /// Clears old results first, so an empty SearchText still leaves the count at zero with
        /// every item unflagged, and then returns false so no search runs. MatchCase picks a
        /// case-sensitive culture comparison; otherwise case is ignored.
        /// </summary>
        protected virtual async Task<bool>PrepareSearch()
        {
            await ClearResults();
            _comparison = MatchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            return !string.IsNullOrEmpty(SearchText);
        }

		protected virtual void SetSearchResults(int count)
		{
			ResultCount=count;
            SetResultText();
		}
        protected virtual void SetResultText()
        {
            // With index 0 and 3 hits this shows "1/3"; with zero hits it shows "0".
            ResultText = ResultCount > 0 ? $"{_resultIndex + 1}/{ResultCount}" : "0";
        }
        protected virtual async Task PerformSearchAsync()
        {
            if (!Enabled)
                return;
            if (!await PrepareSearch()) 
                return;

            IEnumerable<ISearchableItem> filtered = null;
            await Task.Run(() =>
            {
                // Whole-word mode compares the entire SearchProperty, so with case ignored "cat"
                // matches "Cat" but not "cat food". Otherwise a substring test is used.
                filtered = MatchWholeWord ? Items.Where(x => x.SearchProperty.Equals(SearchText, _comparison)) : Items.Where(x => x.SearchProperty.Contains(SearchText, _comparison));
                // filtered is a deferred query: Count runs it here, and FlagItemsAsync enumerates
                // it again.
                SetSearchResults(filtered.Count());
            });

            await FlagItemsAsync(filtered, true);
        }
    }
}
