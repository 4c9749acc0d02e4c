/*
 * Code-behind for the HorizontalLoginDialog view, which only loads its XAML through
 * InitializeComponent; all content and behavior come from the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for HorizontalLoginDialog.xaml
    /// </summary>
    public partial class HorizontalLoginDialog : UserControl
    {
        public HorizontalLoginDialog()
        {
            InitializeComponent();
        }
    }
}
