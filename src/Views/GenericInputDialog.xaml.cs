/*
 * Code-behind for the GenericInputDialog view, which only loads its XAML through
 * InitializeComponent; content and behavior come from the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for GenericInputDialog.xaml
    /// </summary>
    public partial class GenericInputDialog : UserControl
    {
        public GenericInputDialog()
        {
            InitializeComponent();
        }
    }
}
