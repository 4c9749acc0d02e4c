/*
 * Code-behind for the CustomOptionsDialog view, which only loads its XAML through
 * InitializeComponent; all content and behavior come from the markup.
 */
using System.Windows.Controls;

using System.Windows;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for CustomOptionsDialog.xaml
    /// </summary>
    public partial class CustomOptionsDialog : UserControl
    {
        public CustomOptionsDialog()
        {
            InitializeComponent();
        }
    }
}
