/*
 * Shows the start page as a read-only document that never saves anything and exposes the startup,
 * item creation and backup services for binding.
 */
using System.Threading.Tasks;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Wpf.Interfaces.Services;
using GALMEZA.UI.Wpf.Properties;
using Prism.Navigation.Regions;


namespace GALMEZA.UI.Wpf.ViewModels.Base;

public class StartPageDocumentViewModel : DocumentViewModelBase
{
    public IStartupService StartupService { get; }

    public Interfaces.IItemCreationService ItemCreationService { get; }

    public IBackupService BackupService { get; }

    public StartPageDocumentViewModel(
        IStartupService startupService,
        Interfaces.IItemCreationService itemCreationService,
        IBackupService backupService,
        DocumentHostService documentHostService)
        : base(Resource.StartPageTitle, documentHostService) 
    {
        StartupService = startupService;
        BackupService = backupService;
        ItemCreationService = itemCreationService;
    }

    public override void SaveChanges()
    {
    }

    /// <summary>
    /// A completed task lets async save callers proceed with nothing to do.
    /// </summary>
    public override Task SaveChangesAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Saves the startup service's recent items (pins, removals and opened documents), then closes.
    /// </summary>
    public override void Closed()
    {
        StartupService.SaveRecentItems();
        base.Closed();
    }

    /// <summary>
    /// The id and context are ignored, so each load ends in the same fixed state whatever is
    /// passed, with Id -1 and ContentId "StartPage".
    /// </summary>
    protected override void LoadDocumentData(int id, object context)
    {
        IsReadOnly = true;
        CanSave = false;
        ContentId = "StartPage";
        Title = Resource.StartPageTitle;
        Id = -1;
    }

    /// <summary>
    /// Returning true makes Prism region navigation reuse this instance for any request instead of
    /// creating a new one.
    /// </summary>
    public override bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }
}
