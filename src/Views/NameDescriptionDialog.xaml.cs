/*
 * Code-behind for the NameDescriptionDialog view, which only loads its XAML through
 * InitializeComponent; all content and behavior come from the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for NameDescriptionDialog.xaml
    /// </summary>
    public partial class NameDescriptionDialog : UserControl
    {
        public NameDescriptionDialog()
        {
            InitializeComponent();
        }
    }
}
