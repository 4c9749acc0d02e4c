/*
 * Startup contract exposing recent items both as a plain sequence and as a ListCollectionView,
 * with commands to open, clear, pin and remove items and to change the welcome flag.
 * LoadRecentItems and SaveRecentItems are declared separately from the commands.
 */
using GALMEZA.UI.Wpf.Startup.Models;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Interfaces.Services;

public interface IStartupService
{
    bool IsInitialized { get; }
    bool ShowWelcomeOnStartup { get; }
    IEnumerable<RecentItem> RecentItems { get; }
    ListCollectionView RecentItems2 { get; }

    ICommand OpenItemCommand { get; }
    ICommand ClearItemsCommand { get; }
    ICommand PinItemCommand { get; }
    ICommand RemoveItemCommand { get; }
    ICommand ShowWelcomeFlagChangedCommand { get; }

    void LoadRecentItems();
    void SaveRecentItems();
}
