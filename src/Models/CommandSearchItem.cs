/*
 * Wraps a command as a search result, so opening the result runs that command with the parameter
 * stored at construction.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    ///     Represents a Item which described a <see cref="ICommand"/> to execute.
    /// </summary>
    public class CommandSearchItem : GlobalSearchItemBase
    {
        #region -------------------- FIELDS/PROPERTIES --------------------

        private readonly ICommand Command;
        private readonly object parameter;

        #endregion

        /// <summary>
        /// The id -1, the Pane view type and an empty view name are fixed; only the name, command
        /// and parameter vary per item.
        /// </summary>
        public CommandSearchItem(string name, ICommand command, object parameter = null) :
            base(name, -1, SearchItemType.Command, KnownViewTypes.Pane, "")
        {
            Command = command;
            this.parameter = parameter;
        }

        public override void Open()
        {
            // A null command makes opening do nothing.
            Command?.Execute(parameter);
        }
    }
}
