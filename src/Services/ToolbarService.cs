namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// Toolbar service held by the main window view model.
    /// </summary>
    public class ToolbarService
    {
    }
}
