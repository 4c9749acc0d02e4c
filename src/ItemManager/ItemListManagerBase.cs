/*
 * Shared list logic for one kind of keyed, named item stored through a database context type: it
 * loads items into a searcher, renames and deletes them, opens and closes their documents, and
 * answers global search queries. Items are wrapped in RenameableItem entries held in Searcher's
 * collection, and the rename, delete and query paths all read that collection. SelectedItem is set
 * only through the selection callback handed to Searcher.Load. Each database step opens its own
 * fresh TDatabase and disposes it afterwards. Subclasses supply creation, import, export, reload
 * and usage lookup, and can hook into renames and deletes through OnItemRenamed, DeletingItem and
 * OnItemDeleted.
 */
using GALMEZA.CommonModels.Importing;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.Extensions;
using GALMEZA.MVVM.Services;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Helpers;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Models;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services;
using Prism.Commands;
using Prism.Mvvm;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace GALMEZA.UI.Wpf.ItemManager
{
    /// <summary>
    /// TItem must expose Id and Name for lookups and display; TDatabase needs a parameterless
    /// constructor because every operation creates its own short-lived context.
    /// </summary>
    public abstract class ItemListManagerBase<TItem,TDatabase>:BindableBase, IItemListManager, IGlobalSearchProvider 
        where TItem : class,IKeyData, INameData
        where TDatabase:class, IBasicContext, IDisposable, new()
    {
        protected const string FilesParameterString = "files";
        protected const string ExportableModelsParameterString = "toExport";
        protected const string ResultsParameterString = "results";
        /// <summary>
        /// Names in this set load as read-only, and DeleteItemsFromDb skips read-only entries; it
        /// starts empty and matches exact, case-sensitive name strings.
        /// </summary>
        protected HashSet<string> InmutableItems;

        protected readonly KnownViewTypes _docType;
        protected readonly DocumentHostService _documentHostService;

        public abstract Task<IEnumerable<object>> FindUsage();
        public abstract Task<bool> NewItem();
        public abstract Task ExportItem(IDocumentHost documentHost, IPropertyService stepPropertyService, IEnumerable<string> itemNames, string filepath);
        public abstract Task ImportItem(IDocumentHost documentHost, IPropertyService stepPropertyService, IEnumerable<string> filepaths);
        public abstract Task ReloadItems();

        public IItemListSearcher Searcher { get; set; }
        public ILayoutService LayoutService { get; set; }
        public IDialogServiceWrapper DialogServiceWrapper { get; set; }

        public DelegateCommand StartItemRenameCommand { get; set; }
        public DelegateCommand<object> OnItemRenamedCommand { get; set; }

        /// <summary>
        /// When false, DeleteItems only removes list entries and does not try to close a document
        /// for each deleted item.
        /// </summary>
        protected virtual bool HasDocument => true;

        public RenameableItem<TItem> SelectedItem { get; set; }

        public ItemListManagerBase(KnownViewTypes docType, ILayoutService layoutService, IDialogServiceWrapper dialogServiceWrapper, DocumentHostService documentHostService)
        {
            _docType = docType;
            LayoutService = layoutService;
            DialogServiceWrapper = dialogServiceWrapper;
            _documentHostService= documentHostService;
            SelectedItem = null;
            Searcher = new ItemListSearcher();
            StartItemRenameCommand = new DelegateCommand(StartItemRename);
            // The command goes through the async void wrapper, so the bool from Rename is
            // discarded by the command.
            OnItemRenamedCommand=new DelegateCommand<object>(OnItemRenamedAsyncVoid);
            InmutableItems = [];
        }

        /// <summary>
        /// Used as the searcher's selection callback; null or any other type leaves the previous
        /// SelectedItem in place.
        /// </summary>
        protected virtual void SelectionChanged(object obj)
        {
            if (obj is not RenameableItem<TItem> renameableItem)
                return;
            SelectedItem = renameableItem;
        }

        public virtual async void OnItemRenamedAsyncVoid(object obj)
        {
            await Rename(obj);
        }

        public virtual Task OnItemRenamed(TItem item, string oldName)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Expects a Tuple of (typed name, RenameableItem); any other shape returns false with no
        /// message. The name is trimmed first, so "  Foo " is checked and stored as "Foo".
        /// </summary>
        public virtual async Task<bool> Rename(object obj)
        {
            if (obj is not Tuple<string, object> tuple)
                return false;
            var newName = tuple.Item1.Trim();
            if (tuple.Item2 is not RenameableItem<TItem> renameable)
                return false;
            if (string.IsNullOrEmpty(newName))
            {
                renameable.ShowMessage(Resource.HeaderError, Resource.RenameEmptyName);
                return false;
            }
            //Check if item with duplicate name
            if (Searcher.CollectionBinder.Collection.Cast<RenameableItem<TItem>>().FirstOrDefault(x => x.Name.Equals(newName, StringComparison.Ordinal)) != null)
            {
                renameable.ShowMessage(Resource.HeaderError, $"{Resource.RenameTheName} \"{newName}\" {Resource.RenameAlreadyUsed}");
                return false;
            }

            // rename instance
            var oldName = renameable.Context.Name;
            // The order is open document, then list entry, then database. OnItemRenamed runs only
            // after the save completes; a failed save gives the old name back to all three.
            _documentHostService.Rename(LayoutService.GetViewKeyword(_docType), renameable.Context.Id,newName);

            // The model and the list entry both take the new name before the database is touched.
            renameable.Context.Name = renameable.Name = newName;

            // The using declaration keeps this context alive until the method returns, after
            // OnItemRenamed has run.
            using var renamer = new TDatabase();
            try
            {
                // rename objects in the database
                await renamer.RenameItem<TItem>(renameable.Context, newName, dispose: false);
                await renamer.SaveChangesAsync(CancellationToken.None);
            }
            catch (Exception e)
            {
                Log.Error(e, "Cannot rename {Name}", oldName);
                _documentHostService.Rename(LayoutService.GetViewKeyword(_docType), renameable.Context.Id, oldName);
                renameable.Context.Name = renameable.Name = oldName;
                renameable.ShowMessage(Resource.HeaderError, Resource.ErrorSomethingBroke);
                return false;
            }

            // The hook receives the model already carrying the new name, along with the name it
            // had before.
            await OnItemRenamed(renameable.Context, oldName);
            return true;
        }

        private void StartItemRename()
        {
            if (SelectedItem == null) return;
            SelectedItem.RequestEditMode();
        }
        
        /// <summary>
        /// Opens the current selection through the id overload, without an existence check.
        /// </summary>
        public virtual void OpenItem()
        {
            if (SelectedItem == null)
                return;
            IKeyData ctx = SelectedItem?.Context;
            if (ctx == null)
            {
                Log.Debug($"Cannot open a {nameof(IKeyData)}, object was null");
                return;
            }
            OpenItem(ctx.Id);
        }
        /// <summary>
        /// Acts only on the model itself, not on its RenameableItem wrapper. The document is found
        /// by view type and Id in the "DockingRegion" region.
        /// </summary>
        public virtual void CloseItem(object item)
        {
            if (item is not TItem keyData)
                return;
            LayoutService.CloseDocumentById(_docType, keyData.Id,"DockingRegion");
        }
        /// <summary>
        /// With checkExists, a missing id throws InvalidOperationException before the try block, so
        /// the caller sees it. Failures to inject the view are only logged.
        /// </summary>
        public virtual void OpenItem(int id, bool checkExists = false)
        {
            if (checkExists)
            {
                using var db = new TDatabase();
                if (db.Find<TItem>(id) == null)
                    throw new InvalidOperationException($"{typeof(TItem)} with id: {id} was not found");
            }
            try
            {
                LayoutService.InjectViewById(id, _docType);
            }
            catch (Exception e)
            {
                Log.Error(e,"Cannot open document with ID: {@Id}",id);
            }
        }
        protected virtual void ClearItems()
        {
            Searcher.CollectionBinder.Collection.Clear();
            SelectedItem = null;
        }

        public virtual Task OnItemDeleted(IEnumerable<TItem> deletedItems)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs after the user confirms and before any database change; returning false cancels the
        /// deletion. The default lets it proceed.
        /// </summary>
        public virtual Task<bool> DeletingItem() => Task.FromResult(true);

        /// <summary>
        /// Throws on a null list and returns false on an empty one. One entry is named in the
        /// prompt, while several are counted, so three entries give a message containing "3".
        /// </summary>
        public virtual async Task<bool> DeleteItems(IEnumerable<object> list, bool softMode = true)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
            var count = list.Count();
            if (count == 0)
                return false;
            var desc = "";
            if (count == 1)
            {
                var item = list.FirstOrDefault() as RenameableItem<TItem>;
                desc = $"{Resource.DeleteItem} \"{item.Name}\"? {Resource.DeleteActionUndone}";
            }
            else
            {
                desc = $"{Resource.DeleteItem} {count} {Resource.DeleteItems}?" + $"  {Resource.DeleteActionUndone}";
            }

            var result =
                    DialogServiceWrapper.AskYesNoCancel(
                        new DialogRaiseParameters(Resource.DeleteItemsTitle, desc),
                        true, true);
            // Anything not accepted ends the deletion with nothing changed.
            if (!result.Accepted)
                return false;

            if (!await Task.Run(() => DeletingItem()))
                return false;
            var success = false;
            try
            {
                var deletedItems = new List<RenameableItem<TItem>>();
                // DeleteItemsFromDb fills deletedItems. A false result returns before any list
                // entry is removed or document closed.
                success = await DeleteItemsFromDb(list, deletedItems);
                if (!success)
                    return false;
                foreach (var item in deletedItems)
                {
                    Searcher.RemoveItem(item);
                    if (HasDocument)
                        CloseItem(item.Context);
                }
                // OnItemDeleted receives the underlying models of the removed entries and runs off
                // the calling thread.
                await Task.Run(async () => await OnItemDeleted(await Task.Run(() => deletedItems.Select(x => x.Context))));

            }
            catch (Exception e)
            {
                Log.Error(e,"Cannot delete items");
                return false;
            }
            return success;
        }

        /// <summary>
        /// Skips anything that is not a writable RenameableItem with a model and reloads each
        /// remaining one by Id in a single new context. Each DeleteItem result is ANDed into
        /// success, so one failure makes the result false while the others still go ahead. A record
        /// that is not found is logged and leaves success unchanged. All changes are saved together
        /// at the end.
        /// </summary>
        private static async Task<bool> DeleteItemsFromDb(IEnumerable<object> list,List<RenameableItem<TItem>> deletedItems)
        {
            using var ctx = new TDatabase();
            var success = true;
            foreach (var o in list)
            {
                if (o is not RenameableItem<TItem> { Context: not null, IsReadOnly: false } renameable)
                    continue;
                deletedItems.Add(renameable);
                var dbItem = ctx.Find<TItem>(renameable.Context.Id);
                if (dbItem == null)
                {
                    Log.Error("Could not get item of type {@Type} with id {@Id} from new database context.", typeof(TItem).Name, renameable.Context.Id);
                    continue;
                }
                success &= await ctx.DeleteItem(dbItem);
            }
            await ctx.SaveChangesAsync(CancellationToken.None);
            return success;
        }
        
        /// <summary>
        /// Wraps each TItem off the UI thread and marks names found in InmutableItems as read-only;
        /// other objects are logged and dropped. The searcher then receives the entries sorted by
        /// propertyName (Name ascending by default), with SelectionChanged as its callback.
        /// </summary>
        public virtual async Task LoadItems(IEnumerable<object> list, string propertyName = "Name", ListSortDirection listSortDirection = ListSortDirection.Ascending)
        {
            var items = new List<RenameableItem<TItem>>();

            await Task.Run(() =>
            {
                foreach (var o in list)
                {
                    if (o is not TItem item)
                    {
                        Log.Warning("Unable to cast item:{@Unboxed} to type: {@Type}", o, typeof(TItem));
                        continue;
                    }
                    items.Add(new RenameableItem<TItem>(item) { IsReadOnly = InmutableItems.Contains(item.Name) });
                }
            });

            Searcher.Load(items, new SortDescription(propertyName, listSortDirection), null, SelectionChanged);
        }
        /// <summary>
        /// Only NewItem adds a list entry; merged and already-present items are only logged. An
        /// unknown result value is logged as an error.
        /// </summary>
        protected void ReportImportChanges(TItem importedItem, ImportResult importResult,string filepath)
        {
            var typeName = typeof(TItem).Name;
            switch (importResult)
            {
                case ImportResult.NewItem:
                    AddItemToSearcher(importedItem);
                    Log.Debug("{@TypeName} '{@Name}' has been imported from file with path '{@Filepath}'.", typeName, importedItem.Name, filepath);
                    break;
                case ImportResult.MergedWithExistingItem:
                    Log.Debug("{@TypeName} '{@Name}' has been merged with file: {@Filepath}", typeName, importedItem.Name, filepath);
                    break;
                case ImportResult.PresentInDatabase:
                    Log.Debug("{@TypeName} '{@Name}' already present", typeName, importedItem.Name);
                    break;
                default:
                    Log.Error("Import result is not supported.");
                    break;
            }
        }

        /// <summary>
        /// Wraps the item without consulting InmutableItems, so the new entry is writable.
        /// </summary>
        protected void AddItemToSearcher(TItem item)
        {
            Searcher.AddItem(new RenameableItem<TItem>(item));
        }

        /// <summary>
        /// Case-insensitive substring match on each model's name, so "ab" matches both "Tab1" and
        /// "ABC". Only the query is built inside Task.Run; LINQ defers the filtering until the
        /// caller enumerates the result. Each hit points back to this manager with its Id and view
        /// type.
        /// </summary>
        public virtual async Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query)
        {
            IEnumerable<ItemListSearchItem> ret = null;
            await Task.Run(() =>
            {
                var items = Searcher.CollectionBinder.Collection.Cast<RenameableItem<TItem>>();
                ret = items.Where(x => x.Context.Name.Contains(query, StringComparison.OrdinalIgnoreCase))
                    .Select(x =>
                        new ItemListSearchItem(this, x.Name, x.Context.Id, _docType));
            });
            return ret;
        }
    }
}
