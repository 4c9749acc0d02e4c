// Stand-in for Prism (Prism.Dialogs): the dialog service, showing a registered dialog view in the dialog window.
using System.Reflection;
using System.Windows;
using Prism.Common;
using Prism.Ioc;

namespace Prism.Dialogs
{
    public interface IDialogService
    {
        void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback);

        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public class DialogService : IDialogService
    {
        private readonly IContainerProvider _containerProvider;

        public DialogService(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
        }

        /// <summary>
        /// Shows the dialog and returns at once.
        /// </summary>
        public virtual void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialogInternal(name, parameters, callback, false);

        /// <summary>
        /// Shows the dialog modally; returns after it closed and the callback ran.
        /// </summary>
        public virtual void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback) => ShowDialogInternal(name, parameters, callback, true);

        private void ShowDialogInternal(string name, IDialogParameters parameters, Action<IDialogResult> callback, bool isModal)
        {
            var window = _containerProvider.Resolve<IDialogWindow>();
            var view = _containerProvider.Resolve(typeof(object), name);
            MvvmHelpers.AutowireViewModel(view);
            var viewModel = ((FrameworkElement)view).DataContext as IDialogAware
                ?? throw new InvalidOperationException($"The view model of dialog '{name}' must implement IDialogAware.");

            // Only content, DataContext, a Title binding and the owner are set here; Prism also
            // applies the view's Dialog.WindowStyle and its other Dialog window properties to the
            // window.
            window.Content = view;
            window.DataContext = viewModel;
            if (window is Window shown) shown.SetBinding(Window.TitleProperty, "Title");
            window.Owner ??= Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);

            window.Loaded += (s, e) => SetRequestClose(viewModel, result =>
            {
                window.Result = result;
                window.Close();
            });
            window.Closing += (s, e) => e.Cancel = !viewModel.CanCloseDialog();
            window.Closed += (s, e) =>
            {
                viewModel.OnDialogClosed();
                callback?.Invoke(window.Result ?? new DialogResult());
                window.DataContext = null;
                window.Content = null;
            };

            viewModel.OnDialogOpened(parameters ?? new DialogParameters());
            if (isModal) window.ShowDialog();
            else window.Show();
        }

        /// <summary>
        /// Writes the listener into RequestClose, through its backing field when it has no setter.
        /// </summary>
        private static void SetRequestClose(IDialogAware viewModel, Action<IDialogResult> close)
        {
            var property = viewModel.GetType().GetProperty(nameof(IDialogAware.RequestClose));
            var listener = new DialogCloseListener(close);
            if (property.CanWrite) property.SetValue(viewModel, listener);
            else property.DeclaringType.GetField($"<{property.Name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewModel, listener);
        }
    }
}
