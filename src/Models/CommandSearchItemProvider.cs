using GALMEZA.UI.Wpf.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    ///     Represents A <see cref="IGlobalSearchProvider"/> which contains a collection of command items.
    /// </summary>
    public class CommandSearchItemProvider : IGlobalSearchProvider
    {
        private readonly List<CommandSearchItem> _commands;

        public CommandSearchItemProvider()
        {
            _commands = new List<CommandSearchItem>();
        }

        /// <summary>
        ///     Adds a command to this providers command collection.
        /// </summary>
        /// <param name="name">name of command</param>
        /// <param name="command"><see cref="ICommand"/> instance.</param>
        /// <param name="parameter">optional parameter to pass to command.</param>
        public void Add(string name, ICommand command, object parameter = null)
        {
            // Queries match against Name, so an empty name is rejected.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException($"'{nameof(name)}' cannot be null or empty.", nameof(name));
            if (command == null)
                throw new ArgumentNullException(nameof(command));

            _commands.Add(new CommandSearchItem(name, command, parameter));
        }

        public void Remove(CommandSearchItem commandSearchItem)
        {
            // Removes by reference; an item not in the list is ignored.
            _commands.Remove(commandSearchItem);
        }

        /// <summary>
        /// Where is deferred, so filtering happens when the caller enumerates the result, against
        /// the list as it is then. An empty query matches every command.
        /// </summary>
        public async Task<IEnumerable<INavigatableSearchItem>> QueryAsync(string query)
        {
            return await Task.Run(() =>
            {
                return _commands.Where(x => x.Name.Contains(query, StringComparison.OrdinalIgnoreCase));
            });
        }
    }
}
