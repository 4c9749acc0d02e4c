/*
 * An ICommand that also exposes an awaitable ExecuteAsync taking a parameter object.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Models.Vim
{
    public interface IAsyncVimCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
