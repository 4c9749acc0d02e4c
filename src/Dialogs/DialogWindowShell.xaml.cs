/*
 * Window that Prism's dialog service can host as its dialog window. Every IDialogWindow member is
 * implemented explicitly and forwards to the matching base Window member, so the interface and the
 * window share one content, owner, data context, style and set of events. Result is a plain
 * settable property with no logic of its own.
 */
using GALMEZA.UI.Wpf.Behaviors;
using Prism.Dialogs;
using System.ComponentModel;
using System.Windows;

namespace GALMEZA.UI.Wpf.Dialogs
{
    /// <summary>
    /// Interaction logic for DialogWindowShell.xaml
    /// </summary>
    public partial class DialogWindowShell : ThemeableRestorableWindow,IDialogWindow
    {
        public IDialogResult Result { get; set; }

        public DialogWindowShell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The explicit implementations are reachable only through an IDialogWindow reference, and
        /// each reads and writes the same base value a direct Window caller sees.
        /// </summary>
        object IDialogWindow.Content { 
            
            get=> base.Content; 
            set=>base.Content = value;
        }

        void IDialogWindow.Close()
        {
            base.Close();
        }

        Window IDialogWindow.Owner
        {
            get => base.Owner; 
            set => base.Owner = value;
        }

        void IDialogWindow.Show()
        {
            base.Show();
        }

        bool? IDialogWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        object IDialogWindow.DataContext
        {
            get => base.DataContext; 
            set => base.DataContext = value;
        }

        /// <summary>
        /// The accessors pass handlers straight to the window's own events, so removing a handler
        /// through the interface detaches the one it added.
        /// </summary>
        event RoutedEventHandler IDialogWindow.Loaded
        {
            add => base.Loaded += value;
            remove => base.Loaded -= value;
        }
        event System.EventHandler IDialogWindow.Closed
        {
            add => base.Closed += value;
            remove => base.Closed -= value;
        }

        event CancelEventHandler IDialogWindow.Closing
        {
            add => base.Closing += value;
            remove => base.Closing -= value;
        }

        Style IDialogWindow.Style
        {
            get => base.Style;
            set => base.Style = value;
        }
    }
}
