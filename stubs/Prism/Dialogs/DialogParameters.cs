// Stand-in for Prism (Prism.Dialogs): the parameters passed to and returned from a dialog.
using Prism.Common;

namespace Prism.Dialogs
{
    public interface IDialogParameters
    {
        void Add(string key, object value);

        bool ContainsKey(string key);

        T GetValue<T>(string key);
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
        public DialogParameters()
        {
        }

        public DialogParameters(string query) : base(query)
        {
        }
    }
}
