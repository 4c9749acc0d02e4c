namespace GALMEZA.UI.Wpf.Interfaces.Obsolete
{
    /// <summary>
    /// Text search over searchable items (ItemSearcherBase).
    /// </summary>
    public interface IItemSearcher
    {
    }
}
