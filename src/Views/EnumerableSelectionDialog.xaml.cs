/*
 * Code-behind for the EnumerableSelectionDialog view, which only loads its XAML through
 * InitializeComponent; all content and behavior come from the markup.
 */
using System.Windows.Controls;

using System.Windows;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for EnumerableSelectionDialog.xaml
    /// </summary>
    public partial class EnumerableSelectionDialog : UserControl
    {
        public EnumerableSelectionDialog()
        {
            InitializeComponent();
        }
    }
}
