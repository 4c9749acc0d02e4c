/*
 * A WPF window base class that, when IsRestorable is set, hands itself to ViewRestorer to load a
 * saved layout once the native window exists and to save the layout when closing. The IViewSize
 * members forward to the Window's own position, size and state, so ViewRestorer reads and writes
 * the live window. WindowType picks the key: the window's own ToString for SingleWindow, its
 * Content's ToString for ContainerWin.
 */
using GALMEZA.UI.Models.ViewRestoring;
using GALMEZA.UI.Wpf.Utilities;
using System.ComponentModel;
using System.Windows;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class RestorableWindow : Window, IViewSize
    {
        /// <summary>
        /// Defaults to false, so a window is neither loaded nor saved unless it opts in.
        /// </summary>
        public static readonly DependencyProperty IsRestorableProperty
            = DependencyProperty.Register(nameof(IsRestorable), typeof(bool),
                                          typeof(RestorableWindow), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to ContainerWin, so the key comes from Content unless a window sets
        /// SingleWindow.
        /// </summary>
        public static readonly DependencyProperty WindowTypeProperty
            = DependencyProperty.Register(nameof(WindowType), typeof(WindowType),
                                          typeof(RestorableWindow),
                                          new PropertyMetadata(WindowType.ContainerWin));

        #region Some properties

        /// <summary>
        /// Explicit implementations keep these off the public surface, while writes through
        /// IViewSize move or resize the real window.
        /// </summary>
        double IViewSize.Left
        {
            get => base.Left;
            set => base.Left = value;
        }

        double IViewSize.Top
        {
            get => base.Top;
            set => base.Top = value;
        }

        double IViewSize.Width
        {
            get => base.Width;
            set => base.Width = value;
        }

        double IViewSize.Height
        {
            get => base.Height;
            set => base.Height = value;
        }

        WindowState IViewSize.WindowState
        {
            get => base.WindowState;
            set => base.WindowState = value;
        }

        public bool IsRestorable
        {
            get => (bool)GetValue(IsRestorableProperty);
            set => SetValue(IsRestorableProperty, value);
        }

        public WindowType WindowType
        {
            get => (WindowType)GetValue(WindowTypeProperty);
            set => SetValue(WindowTypeProperty, value);
        }

        #endregion Some properties

        /// <summary>
        /// Restoring runs after base processing, once the native window has been created.
        /// </summary>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            switch (WindowType)
            {
                case WindowType.SingleWindow:
                    if (IsRestorable)
                        ViewRestorer.LoadConfigOnAppStartup(ToString(), this, WindowType);
                    break;
                case WindowType.ContainerWin:
                    if (IsRestorable)
                        ViewRestorer.LoadConfigOnAppStartup(Content?.ToString(), this, WindowType);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saving runs after base raises Closing handlers, and it does not check e.Cancel.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            switch (WindowType)
            {
                case WindowType.SingleWindow:
                    if (IsRestorable)
                        ViewRestorer.SaveConfigOnAppClosed(ToString(), this, WindowType);
                    break;
                case WindowType.ContainerWin:
                    if (IsRestorable)
                        ViewRestorer.SaveConfigOnAppClosed(Content?.ToString(), this, WindowType);
                    break;
                // Any other WindowType neither saves nor loads.
                default:
                    break;
            }
        }
    }
}
