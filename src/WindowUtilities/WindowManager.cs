/*
 * Keeps at most one TWindow open per manager, owned by a fixed window. Show creates the window the
 * first time, and later calls reactivate and restore it. If the window closes itself, the
 * reference is cleared and the stored callback runs. If the owner closes, the window is closed
 * without that callback.
 */
using System;
using Serilog;
using System.Windows;

namespace GALMEZA.UI.Wpf.WindowUtilities
{
    public class WindowManager<TWindow> where TWindow : Window, new()
    {
        /// <summary>
        /// This is set only when a new window is created, so an onClosed passed while a window is
        /// open is ignored.
        /// </summary>
        private Action? OnClosed;

        public Window Owner { get; private set; }
        public TWindow? Window { get; private set; }


        public WindowManager(Window? owner)
        {

            Owner = owner ?? throw new ArgumentNullException(nameof(owner));
            Owner.Closed -= Owner_Closed;
            Owner.Closed += Owner_Closed;
            
        }

        private void Owner_Closed(object? sender, EventArgs e)
        {
            if (Window == null)
                return;

            // Detaching first keeps OnWindowClosed from running, so Window is not cleared and
            // OnClosed is not invoked.
            Window.Closed -= OnWindowClosed;
            Window.Close();
        }

        public void Show(bool showModal, Action? onClosed = null, 
                         WindowState initialWindowState = WindowState.Normal,
                         WindowStartupLocation initialStartupLocation = WindowStartupLocation.CenterOwner)
        {

            if (Window != null)
            {
                Window.Activate();
                Window.BringIntoView();

                if (Window.WindowState == WindowState.Minimized)
                {
                    SystemCommands.RestoreWindow(Window);
                }
                
                return;
            }
           
            OnClosed = onClosed;
            Window = new TWindow
            {
                Owner = Owner,
                WindowStartupLocation = initialStartupLocation,
                WindowState = initialWindowState
            };

            Window.Closed -= OnWindowClosed;
            Window.Closed += OnWindowClosed;
            
            if (showModal) {
                // ShowDialog blocks until the window closes, while Show returns at once.
                Window.ShowDialog();
                return;
            }

            Window.Show();
        }

        private void OnWindowClosed(object? sender, EventArgs e)
        {
            // Window is cleared before the callback runs, so a callback that calls Show gets a
            // fresh window instead of reactivating the closed one.
            Window = null;
            try {
                OnClosed?.Invoke();
            }catch(Exception ex) {
                // Callback exceptions are logged and swallowed, so they never reach the close
                // path.
                Log.Error(ex, "Unable to invoke user action");
            }
        }
    }
}
