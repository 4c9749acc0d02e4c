/*
 * Tests LayoutService, ViewNavigator.ParseTokens and ItemManagerHostService using two fakes.
 * RegionManager records each RequestNavigate call. Manager counts its ReloadItems calls, and
 * SubManager is a separate subtype used to check type matching.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Services;
using Prism.Navigation;
using Prism.Navigation.Regions;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class DockingTests
    {
        /// <summary>The host's region manager: records what it is asked to navigate to.</summary>
        public class RegionManager : IRegionManager
        {
            public readonly List<(string Region, string Target, NavigationParameters Parameters)> Navigated = new();
            /// <summary>
            /// Only RequestNavigate records anything; these members return null or throw.
            /// </summary>
            public IRegionCollection Regions => null;
            public void RegisterViewWithRegion(string regionName, Type viewType) => throw new NotImplementedException();
            public void RegisterViewWithRegion(string regionName, string viewName) => throw new NotImplementedException();
            public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters = null) => Navigated.Add((regionName, target, navigationParameters));
        }

        public class Manager : IItemListManager
        {
            public int Reloads;
            public void OpenItem(int id, bool checkExists = true) { }
            public Task ReloadItems() { Reloads++; return Task.CompletedTask; }
        }

        /// <summary>
        /// A distinct type derived from Manager, used to show that refreshing by type ignores
        /// subtypes.
        /// </summary>
        public class SubManager : Manager
        {
        }

        [Fact]
        public void InjectViewByIdOpensTheKindsDocumentInTheDockingRegion()
        {
            var regions = new RegionManager();

            // The closing side's name of the kind opens the same document view.
            new LayoutService(regions).InjectViewById(3, KnownViewTypes.DataTableViewModel, title: "Table");

            var (region, target, parameters) = Assert.Single(regions.Navigated);
            Assert.Equal(("DockingRegion", "DataTableDocument", 3, "Table", true),
                (region, target, parameters.GetValue<int>("docId"), parameters.GetValue<string>("title"), parameters.GetValue<bool>("openById")));
        }

        [Fact]
        public void ParseTokensGivesKeywordAndIdOrNothingToRestore()
        {
            Assert.Equal(new ViewNavigator.NavigationTokens("DataTableDocument", 3), ViewNavigator.ParseTokens("DataTableDocument,3"));
            // Input without a comma yields an empty keyword and id -1, meaning there is nothing to
            // restore.
            Assert.Equal(new ViewNavigator.NavigationTokens("", -1), ViewNavigator.ParseTokens("DataTableDocument3"));
            // A comma with no id after it throws a FormatException, and an empty string throws an
            // ArgumentException.
            Assert.Throws<FormatException>(() => ViewNavigator.ParseTokens("DataTableDocument,"));
            Assert.Throws<ArgumentException>(() => ViewNavigator.ParseTokens(""));
        }

        [Fact]
        public async Task ManagersAreKeptOnceAndTheCallerIsNotRefreshed()
        {
            var host = new ItemManagerHostService();
            var caller = new Manager();
            var other = new Manager();
            host.RegisterManager(caller);
            host.RegisterManager(other);
            // Registering the same manager twice keeps it only once, otherwise other would end
            // with 3 reloads.
            host.RegisterManager(other);

            await host.RefreshItemsExceptThis(caller);
            await host.RefreshAllItems();

            // RefreshItemsExceptThis skips the caller, so the caller reloads only in
            // RefreshAllItems: 1 against other's 2.
            Assert.Equal((1, 2), (caller.Reloads, other.Reloads));
        }

        [Fact]
        public async Task RefreshItemFindsTheManagerOfExactlyThatType()
        {
            var host = new ItemManagerHostService();
            var sub = new SubManager();
            var manager = new Manager();
            host.RegisterManager(sub);
            host.RegisterManager(manager);

            await host.RefreshItem(typeof(Manager));

            // Only the manager whose type is exactly Manager reloads; the SubManager, though
            // assignable to Manager, does not.
            Assert.Equal((1, 0), (manager.Reloads, sub.Reloads));
        }
    }
}
