using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views {
    /// <summary>
    /// Interaction logic for VerticalLoginDialog.xaml
    /// </summary>
    public partial class VerticalLoginDialog : UserControl {
        /// <summary>
        /// Code-behind only loads the XAML. The layout is defined in VerticalLoginDialog.xaml.
        /// </summary>
        public VerticalLoginDialog() {
            InitializeComponent();
        }
    }
}
