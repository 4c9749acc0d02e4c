/*
 * Keyboard behaviour for a search box made of a text input, a popup and a result list. The
 * StartSearch attached property lets a binding push focus into a TextBox. Down in the input moves
 * focus to the first result, while Up on the first result or Escape in the list sends focus back
 * to the input. Escape closes the popup, closing clears the typed text, and opening the popup
 * selects and focuses the first result when there is one.
 */
using Serilog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for SearchBox.xaml
    /// </summary>
    public partial class SearchBox : UserControl
    {
        /// <summary>
        /// The change callback runs on every change of the value, so switching it back to false
        /// also focuses the target; it does nothing on objects that are not a TextBox.
        /// </summary>
        public static readonly DependencyProperty StartSearchProperty =
        DependencyProperty.RegisterAttached("StartSearch", typeof(bool), typeof(SearchBox),
          new PropertyMetadata(false, OnStartSearch));

        public static bool GetStartSearch(DependencyObject obj)
        {
            return (bool)obj.GetValue(StartSearchProperty);
        }

        public static void SetStartSearch(DependencyObject obj, bool value)
        {
            obj.SetValue(StartSearchProperty, value);
        }

        public SearchBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when the list refuses focus or is empty; otherwise selects index 0 and
        /// focuses its container, and still returns true if that container has not been generated
        /// yet.
        /// </summary>
        private bool FocusFirstListBoxItem()
        {
            if (!PART_ListBoxResults.Focus())
                return false;

            if (PART_ListBoxResults.Items.Count == 0)
                return false;
            PART_ListBoxResults.SelectedIndex = 0;
            (PART_ListBoxResults.ItemContainerGenerator.ContainerFromItem(PART_ListBoxResults.SelectedItem) as ListBoxItem)?.Focus();

            return true;
        }

        private void PART_TextBoxInput_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                PART_Popup.IsOpen = false;
                e.Handled = true;
                return;
            }

            // Handled takes the result, so if focusing the list fails the Down key still reaches
            // the input.
            if (e.Key == Key.Down && PART_ListBoxResults.Items.Count > 0 && !e.Handled)
            {
                e.Handled = FocusFirstListBoxItem();
            }
        }

        private void PART_Popup_Opened(object sender, System.EventArgs e)
        {
            if (PART_ListBoxResults.Items.Count == 0)
                return;

            FocusFirstListBoxItem();
        }

        private void PART_ListBoxResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                PART_Popup.IsOpen = false;
                e.Handled = true;
                FocusTextBox();
                return;
            }

            if (e.Key == Key.Up && PART_ListBoxResults.SelectedIndex == 0)
            {
                FocusTextBox();
                e.Handled = true;
            }
        }

        private static void OnStartSearch(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TextBox tb))
                return;

            Log.Verbose("Starting search, focusing textbox");
            tb.Focus();
            Keyboard.Focus(tb);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FocusTextBox();
        }

        private void PART_Popup_Closed(object sender, System.EventArgs e)
        {
            PART_TextBoxInput.Clear();
        }

        private void FocusTextBox()
        {
            PART_TextBoxInput.Focus();
            Keyboard.Focus(PART_TextBoxInput);
        }
    }
}
