// Stand-in for Prism (Prism.Dialogs, Prism.Ioc): IDialogWindow, the window hosting a dialog, and RegisterDialogWindow.
using System.ComponentModel;
using System.Windows;
using Prism.Dialogs;

namespace Prism.Dialogs
{
    public interface IDialogWindow
    {
        object Content { get; set; }

        void Close();

        Window Owner { get; set; }

        void Show();

        bool? ShowDialog();

        object DataContext { get; set; }

        event RoutedEventHandler Loaded;

        event EventHandler Closed;

        event CancelEventHandler Closing;

        Style Style { get; set; }

        IDialogResult Result { get; set; }
    }
}

namespace Prism.Ioc
{
    public static class DialogWindowRegistryExtensions
    {
        /// <summary>
        /// The window type the dialog service hosts every dialog in.
        /// </summary>
        public static void RegisterDialogWindow<TWindow>(this IContainerRegistry containerRegistry) where TWindow : IDialogWindow
        {
            containerRegistry.Register(typeof(IDialogWindow), typeof(TWindow));
        }
    }
}
