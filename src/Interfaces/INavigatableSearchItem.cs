using GALMEZA.UI.Models;

namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// A global search result that opens what it names.
    /// </summary>
    public interface INavigatableSearchItem
    {
        string Name { get; }
        int Id { get; }
        SearchItemType ItemType { get; }
        KnownViewTypes ViewType { get; }
        string ViewName { get; }

        void Open();
    }
}
