/*
 * WPF user control whose constructor only loads its XAML-defined layout via InitializeComponent.
 */
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    public partial class UserSettings : UserControl
    {
        public UserSettings()
        {
            InitializeComponent();
        }
    }
}
