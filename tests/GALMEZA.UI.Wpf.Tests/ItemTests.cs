/*
 * Tests ItemListManagerBase through Manager, which works over the in-memory Db, the recording
 * Layout and a dialog service whose ShowDialog always answers Yes. Db.Rows and Db.Unreachable are
 * static, so the constructor resets them to Pump (id 1) and Valve (id 2) before building a
 * Manager. That Manager's search list wraps the same Item objects. Later tests cover
 * PaneSearchProvider, RecentItem ageing and pinning, the find bar built on ItemSearcherBase, and
 * SecurePasswordDecoder.
 */
using System.Collections.ObjectModel;
using System.Security;
using GALMEZA.CommonModels.Enums.Search;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.MVVM.Services;
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Helpers;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.ItemManager;
using GALMEZA.UI.Wpf.ItemSearcher;
using GALMEZA.UI.Wpf.Models;
using GALMEZA.UI.Wpf.Models.Startup;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Startup.Models;
using Prism.Dialogs;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class ItemTests
    {
        public class Item : IKeyData, INameData, ISearchableItem
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string SearchProperty => Name;
        }

        /// <summary>The host's database: one shared table, as a new context per step sees it.</summary>
        public class Db : IBasicContext, IDisposable
        {
            /// <summary>
            /// Static, so every Db instance the manager creates sees the same rows.
            /// </summary>
            public static readonly Dictionary<int, Item> Rows = new();
            /// <summary>
            /// When set, RenameItem throws before it changes the name.
            /// </summary>
            public static bool Unreachable;
            /// <summary>
            /// Looks up the first key value as an int id; an unknown id gives null.
            /// </summary>
            public T Find<T>(params object[] keyValues) where T : class => Rows.GetValueOrDefault((int)keyValues[0]) as T;
            public Task RenameItem<T>(T item, string newName, bool dispose = true) where T : class, INameData
            {
                if (Unreachable) throw new TimeoutException();
                item.Name = newName;
                return Task.CompletedTask;
            }
            /// <summary>
            /// Returns true only when a row with the item's id was there to remove.
            /// </summary>
            public Task<bool> DeleteItem<T>(T item) where T : class => Task.FromResult(Rows.Remove(((Item)(object)item).Id));
            public Task<int> SaveChangesAsync(CancellationToken cancellationToken) => Task.FromResult(0);
            public void Dispose() { }
        }

        /// <summary>The host's layout: records what it is asked to open.</summary>
        public class Layout : ILayoutService
        {
            public readonly List<(int, KnownViewTypes, string)> Opened = new();
            public readonly List<int> Closed = new();
            /// <summary>
            /// Every view kind gets the keyword "Script", the keyword TestDocument uses, so opened
            /// documents can be matched by id.
            /// </summary>
            public string GetViewKeyword(KnownViewTypes viewType) => "Script";
            public void InjectViewById(int viewId, KnownViewTypes viewType, string viewName = "", object viewContext = null, string title = "") => Opened.Add((viewId, viewType, viewName));
            /// <summary>
            /// Panes opened by type are recorded with id -1, the Pane kind and the type's name.
            /// </summary>
            public void ActivatePane(Type paneViewType) => Opened.Add((-1, KnownViewTypes.Pane, paneViewType.Name));
            public void CloseDocumentById(KnownViewTypes viewType, int id, string regionName = "DockingRegion") => Closed.Add(id);
        }

        /// <summary>The loaded list without its WPF view.</summary>
        public class Rows : CollectionBinder<object>
        {
            /// <summary>
            /// Removes straight from Collection, with no view involved.
            /// </summary>
            public override void RemoveItem(object item) => Collection.Remove(item);
        }

        /// <summary>The user answers Yes.</summary>
        private class Yes() : DialogService(null)
        {
            /// <summary>
            /// Every modal dialog is answered Yes at once, so delete confirmations always go ahead.
            /// </summary>
            public override void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => callback(new DialogResult(ButtonResult.Yes));
        }

        public class Manager : ItemListManagerBase<Item, Db>
        {
            public string Renamed;
            public List<Item> Deleted;

            public Manager(Layout layout, DocumentHostService host) : base(KnownViewTypes.Script, layout, new DialogServiceWrapper(new Yes()), host)
            {
                // Each row wraps the stored Item itself; Row(0) is Pump and Row(1) is Valve in the
                // tests below.
                Searcher.CollectionBinder = new Rows { Collection = new ObservableCollection<object>(Db.Rows.Values.Select(x => new RenameableItem<Item>(x))) };
            }

            /// <summary>
            /// Records "old&gt;new" so tests can see that the handler ran and with which names.
            /// </summary>
            public override Task OnItemRenamed(Item item, string oldName) { Renamed = oldName + ">" + item.Name; return Task.CompletedTask; }
            /// <summary>
            /// The delay shows whether DeleteItems awaits this handler: Deleted is only filled
            /// after it.
            /// </summary>
            public override async Task OnItemDeleted(IEnumerable<Item> deletedItems) { await Task.Delay(50); Deleted = deletedItems.ToList(); }
            public override Task<IEnumerable<object>> FindUsage() => throw new NotImplementedException();
            public override Task<bool> NewItem() => throw new NotImplementedException();
            public override Task ExportItem(IDocumentHost documentHost, IPropertyService stepPropertyService, IEnumerable<string> itemNames, string filepath) => throw new NotImplementedException();
            public override Task ImportItem(IDocumentHost documentHost, IPropertyService stepPropertyService, IEnumerable<string> filepaths) => throw new NotImplementedException();
            public override Task ReloadItems() => Task.CompletedTask;
        }

        private readonly Layout _layout = new();
        private readonly DocumentHostService _host = new();
        private readonly Manager _manager;

        public ItemTests()
        {
            // Clears the static state left by earlier tests before seeding the two rows.
            Db.Rows.Clear();
            Db.Unreachable = false;
            Db.Rows[1] = new Item { Id = 1, Name = "Pump" };
            Db.Rows[2] = new Item { Id = 2, Name = "Valve" };
            _manager = new Manager(_layout, _host);
        }

        private RenameableItem<Item> Row(int i) => (RenameableItem<Item>)_manager.Searcher.CollectionBinder.Collection[i];

        [Fact]
        public async Task RenameRenamesTheEditedRowItsDocumentAndStoredItem()
        {
            var doc = new DocumentHostServiceTests.TestDocument(_host, 1);
            _host.Register(doc);
            // The selection points at Valve, but the rename acts on the row passed in the tuple.
            _manager.SelectedItem = Row(1);

            // " Tank " is trimmed to "Tank" before it is stored, shown on the row and given to the
            // open document with id 1.
            Assert.True(await _manager.Rename(Tuple.Create<string, object>(" Tank ", Row(0))));

            Assert.Equal(new[] { "Tank", "Valve" }, new[] { Row(0).Name, Row(1).Name });
            Assert.Equal("Tank", Db.Rows[1].Name);
            Assert.Equal("Tank", doc.Title);
            Assert.Equal("Pump>Tank", _manager.Renamed);
        }

        [Theory]
        [InlineData("  ")]
        [InlineData("Valve")]
        public async Task RenameToAnEmptyOrTakenNameIsRefusedWithAMessageOnTheEditedRow(string name)
        {
            var messages = new List<string>();
            Row(0).ShowNotificationMessage += (_, e) => messages.Add(e.Message);

            Assert.False(await _manager.Rename(Tuple.Create<string, object>(name, Row(0))));

            // A blank name yields RenameEmptyName; a name held by another row yields the "already
            // used" message quoting the name. Either message goes only to the edited row, and
            // OnItemRenamed is not called.
            Assert.Equal(name.Trim() == "" ? Resource.RenameEmptyName : $"{Resource.RenameTheName} \"{name}\" {Resource.RenameAlreadyUsed}", Assert.Single(messages));
            Assert.Equal("Pump", Db.Rows[1].Name);
            Assert.Null(_manager.Renamed);
        }

        [Fact]
        public async Task ARenameTheDatabaseFailsToStoreGivesTheOldNameBack()
        {
            var doc = new DocumentHostServiceTests.TestDocument(_host, 1);
            _host.Register(doc);
            var messages = new List<string>();
            Row(0).ShowNotificationMessage += (_, e) => messages.Add(e.Message);
            // The rename then throws in the database, so the row, the stored item and the document
            // title all keep "Pump", and the row gets the generic error message.
            Db.Unreachable = true;

            Assert.False(await _manager.Rename(Tuple.Create<string, object>("Tank", Row(0))));

            Assert.Equal(("Pump", "Pump", "Pump"), (Row(0).Name, Db.Rows[1].Name, doc.Title));
            Assert.Equal(Resource.ErrorSomethingBroke, Assert.Single(messages));
            Assert.Null(_manager.Renamed);
        }

        [Fact]
        public async Task DeletingRemovesTheRowAndItsDocumentAndWaitsForTheDeletedHandler()
        {
            // The Yes dialog confirms the delete. The row, the stored item and document 1 go, and
            // the handler has already finished when the call returns.
            Assert.True(await _manager.DeleteItems(new object[] { Row(0) }));

            Assert.Equal("Valve", ((RenameableItem<Item>)Assert.Single(_manager.Searcher.CollectionBinder.Collection)).Name);
            Assert.Equal(new[] { 2 }, Db.Rows.Keys);
            Assert.Equal(new[] { 1 }, _layout.Closed);
            Assert.Equal("Pump", Assert.Single(_manager.Deleted).Name);
        }

        [Fact]
        public async Task QueryFindsLoadedItemsAndOpensTheOneChosen()
        {
            // The match ignores case: "LV" is found in "Valve" and not in "Pump".
            var found = (await _manager.QueryAsync("LV")).ToList();

            var item = Assert.Single(found);
            Assert.Equal(("Valve", 2, SearchItemType.ItemListItem), (item.Name, item.Id, item.ItemType));
            // Opening a found item opens it by id in its list's view kind, with no view name.
            item.Open();
            Assert.Equal((2, KnownViewTypes.Script, ""), Assert.Single(_layout.Opened));
        }

        [Fact]
        public void OnlyOpeningThroughTheInterfaceChecksThatTheItemExists()
        {
            IItemListManager manager = _manager;

            // Through the interface, opening id 9, which is not in Db, throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => manager.OpenItem(9));
            manager.OpenItem(1);
            // Called on the class itself, the same unknown id is opened without the check.
            _manager.OpenItem(9);

            Assert.Equal(new[] { (1, KnownViewTypes.Script, ""), (9, KnownViewTypes.Script, "") }, _layout.Opened);
        }

        [Fact]
        public async Task PaneProviderFindsPanesAndOpensThemByTypeOrById()
        {
            var provider = new PaneSearchProvider(_layout);
            provider.AddPane("Logger", typeof(PaneView));
            // A pane can be added by type, by view name and id, or by name alone.
            provider.AddPane("Camera view", "CameraPane", 4);
            provider.AddPane("Statistics");

            // "E" matches regardless of case, so "Logger" and "Camera view" are found and
            // "Statistics", which has no e, is not.
            var found = (await provider.QueryAsync("E")).ToList();
            Assert.Equal(new[] { "Logger", "Camera view" }, found.Select(x => x.Name));
            found.ForEach(x => x.Open());

            // The typed pane opens through ActivatePane; the one with an id is injected as a Pane
            // view with its id and view name.
            Assert.Equal(new[] { (-1, KnownViewTypes.Pane, nameof(PaneView)), (4, KnownViewTypes.Pane, "CameraPane") }, _layout.Opened);
            // Opening an item that is not a pane with a view throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => provider.OpenItem(new CommandSearchItem("Save", null)));
        }

        private class PaneView { }

        [Fact]
        public void RecentItemsFallIntoAgeBucketsAndPinningTogglesAboveThem()
        {
            var now = new DateTime(2024, 3, 31, 12, 0, 0);
            var item = new RecentItem(1, "Script", "Pump");
            RecentItemSort SortAt(double daysAgo)
            {
                item.LastActivationTime = now.AddDays(-daysAgo);
                item.CalculateTimeSort(now);
                return item.RecentItemSort;
            }

            // Ages of 7.5 and 8 days fall on either side of the week bucket's end, and 31 and 31.5
            // days on either side of the month bucket's end.
            Assert.Equal(new[] { RecentItemSort.ThisWeek, RecentItemSort.ThisMonth, RecentItemSort.ThisMonth, RecentItemSort.Older },
                new[] { SortAt(7.5), SortAt(8), SortAt(31), SortAt(31.5) });

            item.Pin();
            Assert.Equal(RecentItemSort.Pinned, item.RecentItemSort);
            item.LastActivationTime = DateTime.Now;
            // A second Pin unpins, and the sort falls back to its age bucket, ThisWeek here
            // because the activation time is now.
            item.Pin();
            Assert.Equal((false, RecentItemSort.ThisWeek), (item.IsPinned, item.RecentItemSort));
        }

        [Fact]
        public void RecentItemMatchesOnlyTheSameIdAndKeyword()
        {
            var item = new RecentItem(3, "Script", "Pump");

            Assert.True(item.Matches(3, "Script"));
            // The keyword comparison is case-sensitive, and the id must match as well.
            Assert.False(item.Matches(3, "script"));
            Assert.False(item.Matches(4, "Script"));
        }

        public class FindBar : ItemSearcherBase
        {
            public readonly List<string> Flagged = new();

            public FindBar(IEnumerable<ISearchableItem> items) : base(items, false) { }

            public Task SearchAgain() => PerformSearchAsync();

            public override Task Match(SearchMode searchMode)
            {
                // Only moves the result index; the hits themselves come from the base class's
                // search.
                _resultIndex = GetNewSearchIndex(searchMode);
                return Task.CompletedTask;
            }

            public override Task FlagItemsAsync(IEnumerable<ISearchableItem> found, bool flagForSelection)
            {
                // Records the names of the hits when they are flagged for selection.
                if (flagForSelection) Flagged.AddRange(found.Select(x => x.SearchProperty));
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task FindBarCountsHitsAndStepsThroughThemWrappingBothWays()
        {
            var bar = new FindBar(new[] { "Pump A", "pump b", "Valve", "Pump" }.Select(x => new Item { Name = x }).ToList()) { SearchText = "pump" };
            // Toggle runs the search: without MatchCase, "pump" hits three of the four names, and
            // the first hit is shown as "1/3".
            await bar.Toggle();
            Assert.Equal("1/3", bar.ResultText);
            Assert.Equal(new[] { "Pump A", "pump b", "Pump" }, bar.Flagged);

            var texts = new List<string>();
            foreach (var mode in new[] { SearchMode.Next, SearchMode.Next, SearchMode.Next, SearchMode.Previous, SearchMode.Previous })
            {
                bar.FindCommand.Execute(mode);
                texts.Add(bar.ResultText);
            }
            // Next steps 1 to 2 to 3 and wraps back to 1; Previous wraps from 1 back to 3 and then
            // steps to 2.
            Assert.Equal(new[] { "2/3", "3/3", "1/3", "3/3", "2/3" }, texts);

            bar.SearchText = "Pump ";
            bar.MatchCase = true;
            await bar.SearchAgain();
            // With MatchCase only "Pump A" contains "Pump " with its trailing space: "pump b"
            // differs in case and "Pump" lacks the space.
            Assert.Equal("1/1", bar.ResultText);
        }

        [Fact]
        public void SecurePasswordDecoderReturnsThePlainText()
        {
            var secure = new SecureString();
            foreach (var c in "s3cret") secure.AppendChar(c);

            Assert.Equal("s3cret", SecurePasswordDecoder.ToUnsecureString(secure));
            // A null SecureString gives an empty string, not an exception.
            Assert.Equal("", SecurePasswordDecoder.ToUnsecureString(null));
        }
    }
}
