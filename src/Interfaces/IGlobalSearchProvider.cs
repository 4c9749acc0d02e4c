using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALMEZA.UI.Wpf.Interfaces
{
    /// <summary>
    /// Source of global search results for SearchService.
    /// </summary>
    public interface IGlobalSearchProvider
    {
        Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query);
    }

    public interface IPaneSearchProvider : IGlobalSearchProvider
    {
        void OpenItem(INavigatableSearchItem item);
    }
}
