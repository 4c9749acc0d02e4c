// Stand-in for Prism (Prism.Commands): DelegateCommand and DelegateCommand<T>, ICommands running delegates.
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        /// <summary>
        /// Always executable: no caller gives a condition.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        void ICommand.Execute(object parameter) => Execute(parameter);

        /// <summary>
        /// CanExecute is always true and CanExecuteChanged drops its handlers; Prism's commands
        /// accept a canExecute delegate and raise the event.
        /// </summary>
        bool ICommand.CanExecute(object parameter) => true;

        protected abstract void Execute(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;

        public DelegateCommand(Action executeMethod) => _execute = executeMethod;

        public void Execute() => _execute();

        protected override void Execute(object parameter) => Execute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;

        public DelegateCommand(Action<T> executeMethod) => _execute = executeMethod;

        public void Execute(T parameter) => _execute(parameter);

        protected override void Execute(object parameter) => Execute((T)parameter);
    }
}
