using System.Threading.Tasks;

namespace GALMEZA.UI.Wpf.Interfaces
{
    public interface IItemListManager
    {
        /// <summary>
        /// With checkExists, a missing id throws InvalidOperationException.
        /// </summary>
        void OpenItem(int id, bool checkExists = true);

        Task ReloadItems();
    }
}
