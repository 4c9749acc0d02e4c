namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// Keeps the item list managers (ItemManagerHostService).
    /// </summary>
    public interface IItemManagerHostService
    {
    }
}
