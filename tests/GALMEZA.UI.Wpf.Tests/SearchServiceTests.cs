/*
 * Tests for a search service that merges results from registered providers. Each test registers
 * providers with priorities, sets the search text and runs the search command. It then waits until
 * the popup flag turns on and checks the listed items, the command each item runs, and how text
 * and popup are reset. One test covers priority order and a provider that throws. The other covers
 * an empty query, including one that replaces a search still waiting on a slow provider.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Models;
using GALMEZA.UI.Wpf.Services;
using Prism.Commands;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class SearchServiceTests
    {
        /// <summary>
        /// Throws as soon as it is queried, so the test can show that the other providers' results
        /// still arrive.
        /// </summary>
        private class ThrowingProvider : IGlobalSearchProvider
        {
            public Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query) => throw new InvalidOperationException();
        }

        private class SlowProvider : IGlobalSearchProvider
        {
            /// <summary>
            /// The returned task stays pending until the test calls SetResult, which leaves a
            /// search in flight for as long as the test needs.
            /// </summary>
            public readonly TaskCompletionSource<IEnumerable<INavigatableSearchItem>> Answer = new();
            public Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query) => Answer.Task;
        }

        /// <summary>
        /// Turns IsSearchOpen off before running so that its coming back on marks a finished
        /// search. It polls up to 200 times at 10 ms, about 2 s. For empty text it does not wait,
        /// because the popup is expected to stay closed.
        /// </summary>
        private static async Task SearchAsync(SearchService search, string text)
        {
            search.SearchText = text;
            search.IsSearchOpen = false;
            search.SearchCommand.Execute();
            for (var i = 0; i < 200 && !search.IsSearchOpen && text != ""; i++) await Task.Delay(10);
        }

        [Fact]
        public async Task ProvidersAreQueriedInPriorityOrderAndAThrowingOneIsSkipped()
        {
            var opened = new List<string>();
            var low = new CommandSearchItemProvider();
            low.Add("Save layout", new DelegateCommand(() => opened.Add("layout")));
            var high = new CommandSearchItemProvider();
            high.Add("Save all", new DelegateCommand(() => opened.Add("all")));
            high.Add("Open", new DelegateCommand(() => opened.Add("open")));
            var search = new SearchService();
            // The lower priority number is expected first: "Save all" from the provider at 1 comes
            // before "Save layout" from the one at 5. "Open" is left out because it does not match
            // "save".
            search.AddSearchProvider(low, 5);
            search.AddSearchProvider(new ThrowingProvider(), 1);
            search.AddSearchProvider(high, 1);

            await SearchAsync(search, "save");

            Assert.True(search.IsSearchOpen);
            Assert.Equal(new[] { "Save all", "Save layout" }, search.Items.Select(x => x.Name));

            // Items[1] is "Save layout", so only that provider's command runs. Opening an item is
            // expected to clear the text and close the popup.
            search.OpenItemCommand.Execute(search.Items[1]);
            Assert.Equal(new[] { "layout" }, opened);
            Assert.Equal("", search.SearchText);
            Assert.False(search.IsSearchOpen);
        }

        [Fact]
        public async Task AnEmptyQueryClearsTheResultsAndClosesThePopup()
        {
            var provider = new CommandSearchItemProvider();
            provider.Add("Settings", new DelegateCommand(() => { }));
            var search = new SearchService();
            search.AddSearchProvider(provider);
            await SearchAsync(search, "set");
            Assert.Single(search.Items);

            await SearchAsync(search, "");

            Assert.Empty(search.Items);
            Assert.False(search.IsSearchOpen);

            // A search still waiting for its provider is replaced by the empty one.
            var slow = new SlowProvider();
            search.AddSearchProvider(slow, -1);
            search.SearchText = "set";
            // No wait here, so this search is still pending on the slow provider when the empty
            // search runs.
            search.SearchCommand.Execute();
            await SearchAsync(search, "");
            slow.Answer.SetResult([new CommandSearchItem("Set up", null)]);
            // Gives any late continuation from the slow answer time to run before the assertions
            // check that it added nothing.
            await Task.Delay(100);

            Assert.Empty(search.Items);
            Assert.False(search.IsSearchOpen);
        }
    }
}
