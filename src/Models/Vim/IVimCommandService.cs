/*
 * Registers and unregisters commands by mapping string, each with an optional parameter that
 * defaults to null. Matches input to a VimMatch result and runs it asynchronously, returning a
 * bool.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Models.Vim
{
    public interface IVimCommandService
    {
        void Register(string mapping, ICommand command, object parameter = null);
        void Unregister(string mapping);

        VimMatch Match(string input);
        Task<bool> ExecuteAsync(string input);
    }
}
