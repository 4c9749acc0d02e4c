/*
 * Code-behind for the NewPasswordDialog view, which only loads its XAML through
 * InitializeComponent; content and behavior come from the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for NewPasswordDialog.xaml
    /// </summary>
    public partial class NewPasswordDialog : UserControl
    {
        public NewPasswordDialog()
        {
            InitializeComponent();
        }
    }
}
