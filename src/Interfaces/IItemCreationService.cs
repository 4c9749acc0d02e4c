namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// Creates new items; held by the main window and start page view models.
    /// </summary>
    public interface IItemCreationService
    {
    }
}
