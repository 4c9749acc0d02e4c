/*
 * Code-behind for the GenericOptionDialog view, which only loads its XAML through
 * InitializeComponent; all content and behavior come from the markup.
 */
using System.Windows.Controls;

using System.Windows;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for GenericOptionDialog.xaml
    /// </summary>
    public partial class GenericOptionDialog : UserControl
    {
        public GenericOptionDialog()
        {
            InitializeComponent();
        }
    }
}
