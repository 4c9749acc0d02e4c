/*
 * Holds a list of item list managers and reloads them on request: all of them, all but one, or the
 * first whose runtime type matches. Managers are added once through RegisterManager, and each
 * reload is awaited before the next begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALMEZA.UI.Wpf.Interfaces;

namespace GALMEZA.UI.Wpf.Services;

public class ItemManagerHostService : IItemManagerHostService
{
    public readonly List<IItemListManager> ItemManagers;

    public ItemManagerHostService()
    {
        ItemManagers = new();
    }

    public void RegisterManager(IItemListManager itemsListManager)
    {
        if (ItemManagers.Contains(itemsListManager)) return;

        ItemManagers.Add(itemsListManager);
    }

    public async Task RefreshItemsExceptThis(IItemListManager itemsListManager)
    {
        foreach (var mgr in ItemManagers)
            if (itemsListManager == null || !mgr.Equals(itemsListManager))
                await mgr.ReloadItems();
    }

    public async Task<IItemListManager> GetManager(Type type)
    {
        // Compares exact runtime types, so a subclass of the requested type does not match.
        return await Task.Run(() => ItemManagers.FirstOrDefault(x => x.GetType() == type));
    }

    public async Task RefreshAllItems()
    {
        foreach (var item in ItemManagers)
            if (item != null)
                await item.ReloadItems();
    }

    public async Task RefreshItem(Type type)
    {
        var manager = await GetManager(type);
        if (manager != null) await manager.ReloadItems();
    }
}
