using GALMEZA.CommonModels.Interfaces;
using GALMEZA.Extensions;
using GALMEZA.Settings;
using GALMEZA.Settings.Manager;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Wpf.Extensions;
using GALMEZA.UI.Wpf.Interfaces;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Startup.Models;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using GALMEZA.UI.Wpf.Interfaces.Services;

namespace GALMEZA.UI.Wpf.ViewModels.Base
{
    /// <summary>
    /// Inherit this class to show a recents page in <see cref="StartPage"/> upon launch. When an item is attempted 
    /// to open, an implementation of <see cref="IItemListManager"/> will open that item.
    /// </summary>
    /// <typeparam name="TContext">The EF Core Context that will be used</typeparam>
    public abstract class StartPageViewModelBase<TContext> : DocumentViewModelBase, IStartupService
        where TContext : class, IDbContextBase, IDisposable, new()
    {
        /// <summary>
        /// The file name where the list of recent items is saved to and loaded from
        /// </summary>
        protected const string Filename = "recents.json";

        /// <summary>
        /// The filepath to the file where the list of recent items is saved to and loaded from <para>This is the value
        /// of <seealso cref="Filename"/> combined with <see cref="AppDataPath.Folder"/></para>
        /// </summary>
        protected readonly string AppdataFilepath;

        /// <summary>
        /// Gets the item manager that is able to open a recent item with the given keyword
        /// </summary>
        /// <param name="keyword">The value of <see cref="RecentItem.ViewKeyword"/>, the keyword of the recent item to
        /// be opened</param>
        /// <returns></returns>
        protected abstract Task<IItemListManager> GetItemManagerAsync(string keyword);

        /// <summary>
        /// Implement this to return a valid container from the <paramref name="e"/> argument. This method may return
        /// false if the opened document should not be inserted into the list of recent items.
        /// </summary>
        protected abstract bool GetValidDocument(IDocument e, out DocumentViewModelBase validDocVM);

        /// <summary>
        /// Gets an item from the provided <paramref name="ctx"/> using a keyword (most likely to be from
        /// <see cref="DocumentViewModelBase.ContentKeyword"/>) or <paramref name="id"/>
        /// </summary>
        /// <param name="ctx">The EFContext that will allow the item to be grabbed</param>
        /// <param name="keyword">The value of a document's <see cref="DocumentViewModelBase.ContentKeyword"/> </param>
        /// <param name="id">The ID of the object to be grabbed from the context</param>
        /// <returns>A new, or existing entity with the <paramref name="id"/> or <paramref name="keyword"/></returns>
        protected abstract INameData GetItemFromContext(TContext ctx, string keyword, int id);

        /// <summary>
        /// The list of recent items as well as information on them
        /// </summary>
        public List<RecentItem> RecentItems { get; set; }

        /// <summary>
        /// <inheritdoc cref="RecentItems"/> but available for the view
        /// </summary>
        public ListCollectionView RecentItems2 { get; set; }

        #region Fields

        private bool _showWelcomeOnStartup;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Inherit this to show a recents page in <see cref="StartPage"/> upon launch
        /// </summary>
        public StartPageViewModelBase(ItemManagerHostService itemManagerHostService,
            DocumentHostService documentHostService, IItemCreationService itemCreationService,
            IBackupService databaseBackupService, DialogServiceWrapper dialogServiceWrapper,
            StatusService statusService)
            : base(Resource.StartPageTitle, documentHostService)
        {
            AppdataFilepath = AppDataPath.GetFilename(Filename);

            ItemManagerHostService = itemManagerHostService;
            DocumentHostService = documentHostService;
            ItemCreationService = itemCreationService;
            DatabaseBackupService = databaseBackupService;
            DialogServiceWrapper = dialogServiceWrapper;
            StatusService = statusService;

            // Every document registered with the host is offered to OnDocumentRegistered, which
            // decides whether it becomes a recent item.
            DocumentHostService.DocumentRegistered += OnDocumentRegistered;

            ClearItemsCommand = new DelegateCommand(ClearAllItems);
            OpenItemCommand = new DelegateCommand(OpenItem);
            PinItemCommand = new DelegateCommand<object>(PinItem);
            RemoveItemCommand = new DelegateCommand<object>(RemoveItem);
            ShowWelcomeFlagChangedCommand = new DelegateCommand<object>(ShowWelcomeFlagChanged);

            // The initial checkbox state comes from the persisted setting.
            ShowWelcomeOnStartup = SettingsManager.Instance.GetShowWelcomePageOnStartup();
        }

        public void LoadRecentItems()
        {
            try
            {
                if (!System.IO.File.Exists(AppdataFilepath))
                {
                    StatusService.SetStatus(Resource.StartPageCreatedFile + " " + AppdataFilepath);
                    Serilog.Log.Verbose("Created {Filename} at path: {Path}", Filename, AppdataFilepath);

                    RecentItems = new List<RecentItem>();

                    // The view is built before the file is written, so it exists even if the write
                    // below throws.
                    CreateListView(RecentItems);

                    // This writes an empty JSON array so the next launch takes the deserialize
                    // branch.
                    File.WriteAllText(AppdataFilepath, JsonConvert.SerializeObject(RecentItems, Formatting.Indented));
                }
                else
                {
                    Serilog.Log.Verbose("Deserializing file {Filename}", Filename);
                    RecentItems = JsonConvert.DeserializeObject<List<RecentItem>>(System.IO.File
                        .ReadAllText(AppdataFilepath));

                    Serilog.Log.Verbose("Updating items");
                    // Stale entries are pruned before the view is built over the list.
                    UpdateItems();

                    Serilog.Log.Verbose("Creating list view");
                    CreateListView(RecentItems);


                    StatusService.SetStatus(Resource.StartPageOpened);
                }
            }
            catch (Exception e)
            {
                // A failure is logged, and the page keeps the items read so far (none when the file
                // could not be read) with a view over them, unpruned.
                Serilog.Log.Error(e, "Unable to load recent items.");
                RecentItems ??= new List<RecentItem>();
                CreateListView(RecentItems);
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Stores information on the current status bar text
        /// </summary>
        public StatusService StatusService { get; }

        /// <summary>
        /// A service to manage documents and document hosts
        /// </summary>
        public DocumentHostService DocumentHostService { get; }

        /// <inheritdoc cref="IItemCreationService"/>
        public IItemCreationService ItemCreationService { get; }

        /// <summary>
        /// A service to show a dialog or flyout
        /// </summary>
        public DialogServiceWrapper DialogServiceWrapper { get; }

        /// <summary>
        /// A service to allow database backups and restores
        /// </summary>
        public IBackupService DatabaseBackupService { get; }

        /// <summary>
        /// A service to manage documents and document hosts
        /// </summary>
        public ItemManagerHostService ItemManagerHostService { get; }

        /// <summary>
        /// Opens the selected item by keyword and ID. If the item no longer exists, it will inform the user and remove the
        /// recent item. If nothing is selected, nothing will happen.
        /// </summary>
        public DelegateCommand OpenItemCommand { get; set; }

        /// <summary>
        /// <inheritdoc cref="Resource.StartPageClearItems"/>
        /// </summary>
        public DelegateCommand ClearItemsCommand { get; set; }

        /// <summary>
        /// Pins the selected recent item to the first element in the list, does 
        /// nothing if no item is selected
        /// </summary>
        public DelegateCommand<object> PinItemCommand { get; set; }

        /// <summary>
        /// Removes the selected recent item. The parameter is the object to remove, NOT the ID.
        /// </summary>
        public DelegateCommand<object> RemoveItemCommand { get; set; }

        /// <summary>
        /// Updates the value of the <seealso cref="ShowWelcomeOnStartup"/> Flag. Parameter is <see cref="bool"/> containing
        /// the new value.
        /// <para>Will not perform any action if the parameter is not a bool.</para>
        /// </summary>
        public DelegateCommand<object> ShowWelcomeFlagChangedCommand { get; set; }

        /// <summary>
        /// Stores a value on whether the Welcome page should be shown on startup
        /// </summary>
        public bool ShowWelcomeOnStartup
        {
            get { return _showWelcomeOnStartup; }
            set { SetProperty(ref _showWelcomeOnStartup, value); }
        }

        public bool IsInitialized => RecentItems != null;
        IEnumerable<RecentItem> IStartupService.RecentItems => RecentItems;
        ICommand IStartupService.OpenItemCommand => OpenItemCommand;
        ICommand IStartupService.ClearItemsCommand => ClearItemsCommand;
        ICommand IStartupService.PinItemCommand => PinItemCommand;
        ICommand IStartupService.RemoveItemCommand => RemoveItemCommand;
        ICommand IStartupService.ShowWelcomeFlagChangedCommand => ShowWelcomeFlagChangedCommand;

        #endregion Properties

        #region Methods

        private void CreateListView(List<RecentItem> items)
        {
            // The view wraps the same list instance as RecentItems rather than a copy. Removing
            // through the view also removes from RecentItems, and so does what Closed later writes
            // to disk.
            RecentItems2 = new ListCollectionView(items);
            // Items are grouped by RecentItemSort. Within the ascending RecentItemSort order,
            // pinned items come before unpinned ones because IsPinned sorts descending.
            RecentItems2.GroupDescriptions.Add(new PropertyGroupDescription(nameof(RecentItem.RecentItemSort)));
            RecentItems2.SortDescriptions.Add(new SortDescription(nameof(RecentItem.RecentItemSort), ListSortDirection.Ascending));
            RecentItems2.SortDescriptions.Add(new SortDescription(nameof(RecentItem.IsPinned), ListSortDirection.Descending));
        }

        private void ClearAllItems()
        {
            // A plain List raises no change notifications, so the view must be refreshed
            // explicitly after the list is cleared.
            RecentItems.Clear();
            RecentItems2.Refresh();
        }

        private void ShowWelcomeFlagChanged(object obj)
        {
            // Any non-bool parameter is ignored. A bool is written to the settings and saved
            // immediately.
            if (!(obj is bool))
                return;

            SettingsManager.Instance.SetShowWelcomePageOnStartup((bool)obj);
            SettingsManager.Instance.Save();
        }

        private void RemoveItem(object obj)
        {
            // Only RecentItem instances are removed; any other parameter is ignored.
            if (!(obj is RecentItem))
                return;

            // Removing through the view removes from the shared RecentItems list, so the entry is
            // also gone from what Closed saves.
            RecentItems2.Remove(obj);
        }

        /// <summary>
        /// Gets a new valid instance of the TContext, which will be searched for items
        /// </summary>
        /// <returns></returns>
        protected virtual TContext GetSearchableContext()
        {
            // Each call creates a new context. UpdateItems disposes it with a using declaration,
            // so an override must return an instance the caller may dispose.
            return new TContext();
        }

        private void UpdateItems()
        {
            // The time is read once so every item's sort bucket is computed against the same
            // instant.
            DateTime now = DateTime.Now;
            using TContext ctx = GetSearchableContext();

            // The loop walks a snapshot copy because entries are removed from RecentItems during
            // the loop; enumerating the live list would throw.
            foreach (var item in RecentItems.ToList())
            {
                var entity = GetItemFromContext(ctx, item.ViewKeyword, item.Id);
                // No matching entity in the database means the item was deleted, so it is dropped
                // from the recents list. Otherwise its name is refreshed from the stored entity.
                if (entity == null)
                {
                    RecentItems.Remove(item);
                }
                else
                {
                    item.Name = entity.Name;
                    item.CalculateTimeSort(now);
                }
            }
        }

        private async void OnDocumentRegistered(object sender, IDocument e)
        {
            // Documents the subclass rejects are never recorded.
            if (!GetValidDocument(e, out DocumentViewModelBase docVM))
                return;

            // A new item is added straight to RecentItems. Because the list does not notify the
            // view, the Refresh at the end is what shows it.
            var item = await GetExistingOrNewItem(RecentItems, docVM);
            item.Update();
            // The stored name follows the document's current title, even for an existing entry.
            item.Name = e.Title;
            item.CalculateTimeSort(DateTime.Now);
            RecentItems2.Refresh();
        }

        private async Task<RecentItem> GetExistingOrNewItem(ICollection<RecentItem> recentItems, DocumentViewModelBase docVM)
        {
            int id = docVM.Id;
            string name = docVM.Title;
            string viewKeyword = GetDocumentKeyword(docVM);

            // The match is by Id together with the view keyword, so equal Ids under different
            // keywords stay separate entries.
            var result = await Task.Run(() => recentItems.FirstOrDefault(i => i.Matches(id, viewKeyword)));
            if (result != null)
            {
                return result;
            }

            var item = new RecentItem(id, viewKeyword, name);
            recentItems.Add(item);
            return item;
        }

        /// <summary>
        /// Gets the keyword from the document. Do not override if it is valid (<see cref="DocumentViewModelBase.ContentKeyword"/>
        /// is NOT null) or will not be used.
        /// </summary>
        protected virtual string GetDocumentKeyword(IDocument document)
        {
            // A null document is rejected before the keyword is read.
            if (document is null)
            {
                throw new ArgumentNullException(nameof(document));
            }

            return document.ContentKeyword;
        }
        private void PinItem(object obj)
        {
            // Only RecentItem instances are pinned. The refresh re-applies the sort so the pinned
            // item moves.
            if (!(obj is RecentItem))
                return;

            ((RecentItem)obj).Pin();
            RecentItems2.Refresh();
        }

        private async void OpenItem()
        {
            // The view's current item is the selection; with nothing selected this is not a
            // RecentItem and the method returns.
            if (!(RecentItems2.CurrentItem is RecentItem itemToOpen))
                return;

            var mgr = await GetItemManagerAsync(itemToOpen.ViewKeyword);
            // Without a manager for the keyword the item is left in the list, and only an error is
            // logged.
            if (mgr is null)
            {
                Serilog.Log.Error($"Cannot open recent item. Could not get any valid item manager.");
                return;
            }
            try
            {
                mgr.OpenItem(itemToOpen.Id);
            }
            catch (InvalidOperationException e)
            {
                Serilog.Log.Error(e, "Cannot open recent item");
                DialogServiceWrapper.AlertUser(new DialogRaiseParameters(Resource.HeaderError,
                    "\"" + itemToOpen.Name + "\" " + Resource.StartPageNotFound));
                // Going through RemoveItem removes via the view, so the removal is also persisted
                // on close.
                RemoveItem(itemToOpen);
            }
        }

        /// <inheritdoc/>
        public override void SaveChanges()
        {
            // The page has no editable data of its own. The recents file is written in Closed
            // instead.
            return; // Does not need to save anything
        }
        /// <inheritdoc/>
        public override Task SaveChangesAsync()
        {
            return Task.CompletedTask;
        }

        public void SaveRecentItems() => Closed();

        /// <inheritdoc/>
        public override void Closed()
        {
            try
            {
                // The recents list is written to disk only here, so changes made during the
                // session are lost if the page is never closed.
                File.WriteAllText(AppdataFilepath, JsonConvert.SerializeObject(RecentItems, Formatting.Indented));
                Serilog.Log.Verbose("Saved file {Filename} at path: {Path}", Filename, AppdataFilepath);
            }
            catch (Exception e)
            {
                // A failed save is only logged; the in-memory list is left unchanged.
                Serilog.Log.Error(e, "Unable to save recent items list");
            }
        }

        /// <inheritdoc/>
        protected override void LoadDocumentData(int id, object context)
        {
            // These values are fixed and ignore the id and context arguments. The page is
            // read-only, cannot be saved, and always carries Id -1 and the content id "StartPage".
            IsReadOnly = true;
            CanSave = false;

            ContentId = "StartPage";
            Title = Resource.StartPageTitle;
            Id = -1;
        }

        #endregion Methods
    }
}
