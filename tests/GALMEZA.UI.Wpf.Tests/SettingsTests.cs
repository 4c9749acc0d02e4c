/*
 * Tests for settings persistence and startup, closing the start page, the users page and the
 * statistics pane. Each test gets a fresh temporary folder that serves as both the app-data folder
 * and the working directory, seeded with settings.json from the test output folder. Dispose puts
 * back the app-data folder, working directory and UI culture and deletes the temporary folder. The
 * language test runs startup twice, so the second start reads what the first run saved.
 */
using System.Globalization;
using GALMEZA.Settings;
using GALMEZA.Settings.Manager;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Startup.Models;
using GALMEZA.UI.Wpf.ViewModels;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    /// <summary>Runs alone: points the app-data folder and the working directory at a temporary folder.</summary>
    [CollectionDefinition(nameof(SettingsTests), DisableParallelization = true)]
    [Collection(nameof(SettingsTests))]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these keep the original values
        /// that Dispose restores.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        private readonly string _appData = AppDataPath.Folder;
        private readonly string _directory = Directory.GetCurrentDirectory();
        private readonly CultureInfo _culture = CultureInfo.CurrentUICulture;

        public SettingsTests()
        {
            AppDataPath.Folder = Path.Combine(_folder, "appdata");
            Directory.SetCurrentDirectory(_folder);
            // The relative target resolves into the temporary folder only because the working
            // directory was changed on the line before.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "settings.json"), "settings.json");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_directory);
            AppDataPath.Folder = _appData;
            // Restored because the tests assign CurrentUICulture directly.
            CultureInfo.CurrentUICulture = _culture;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void StartCopiesTheDefaultSettingsAndTheLanguageSavedByTheGeneralPageIsUsedAtTheNextStart()
        {
            // es-MX is set both in memory and on the thread. The later assertion expects en-US
            // after the first start, so this in-memory value must not survive it.
            SettingsManager.Instance.Language = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("es-MX");

            AppStartup.AppStartup.Create(initializeSerilog: false);

            Assert.True(File.Exists(AppDataPath.GetFilename("settings.json")));
            Assert.Equal("en-US", CultureInfo.CurrentUICulture.Name);

            // The language is set through the general page's SettingsManager and saved through
            // SettingsManager.Instance. The second start is expected to come up in es-MX from that
            // saved file.
            new GeneralSettingsViewModel().SettingsManager.Language = CultureInfo.GetCultureInfo("es-MX");
            SettingsManager.Instance.Save(true);
            AppStartup.AppStartup.Create(initializeSerilog: false);
            Assert.Equal("es-MX", CultureInfo.CurrentUICulture.Name);
        }

        /// <summary>
        /// A minimal context that meets the generic parameter of the start page base class.
        /// </summary>
        private class Db : IDbContextBase, IDisposable { public void Dispose() { } }

        /// <summary>
        /// Only RecentItems and closing are exercised, so the abstract members just throw if
        /// called.
        /// </summary>
        private class StartPage() : StartPageViewModelBase<Db>(new ItemManagerHostService(), new DocumentHostService(), null, null, null, new StatusService())
        {
            protected override Task<IItemListManager> GetItemManagerAsync(string keyword) => throw new NotImplementedException();
            protected override bool GetValidDocument(IDocument e, out DocumentViewModelBase validDocVM) => throw new NotImplementedException();
            protected override INameData GetItemFromContext(Db ctx, string keyword, int id) => throw new NotImplementedException();
        }

        [Fact]
        public void ClosingTheStartPageDocumentSavesItsServicesRecentItems()
        {
            var startPage = new StartPage { RecentItems = [new RecentItem(3, "Script", "Pump")] };
            var document = new StartPageDocumentViewModel(startPage, null, null, new DocumentHostService());

            // Closing is expected to write the recent items to recents.json in the app-data
            // folder. The checked text includes the space after the colon, so the output is
            // expected to be indented JSON.
            document.Closed();

            Assert.Contains("\"ViewKeyword\": \"Script\"", File.ReadAllText(AppDataPath.GetFilename("recents.json")));
        }

        [Fact]
        public void UsersPageAddsUsersAndDeletesTheSelectedOne()
        {
            var page = new UserSettingsViewModel(null);
            // The expected result means the page starts with User 0 to User 4. Deleting User 1 and
            // adding twice gives User 5 and User 6, so new names keep counting instead of reusing
            // the deleted number.
            page.SelectedUser = page.Users[1];
            page.DeleteUserCommand.Execute();
            page.AddUserCommand.Execute();
            page.AddUserCommand.Execute();

            Assert.Equal(["User 0", "User 2", "User 3", "User 4", "User 5", "User 6"], page.Users.Select(u => u.Name));
            Assert.All(page.Users, u => Assert.Null(u.Password));
        }

        [Fact]
        public void StatisticsCountPassedAndFailedWithTotalAndEfficiencyAndReset()
        {
            var stats = new StatisticsPaneViewModel();
            stats.AddPassedResultCommand.Execute();
            stats.AddPassedResultCommand.Execute();
            stats.AddPassedResultCommand.Execute();
            stats.AddFailedResultCommand.Execute();
            // Efficiency is passed over total as a percentage: 3 of 4 gives 75.
            Assert.Equal("Passed 3 Failed 1 Total 4 Efficiency 75", string.Join(" ", stats.StatsTest.Select(s => $"{s.Type} {s.Value}")));

            stats.ResetStatsCommand.Execute();
            // After a reset the total is 0 and efficiency is expected to read 0, not fail.
            Assert.Equal("Passed 0 Failed 0 Total 0 Efficiency 0", string.Join(" ", stats.StatsTest.Select(s => $"{s.Type} {s.Value}")));
        }
    }
}
