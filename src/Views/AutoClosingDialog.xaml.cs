using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for AutoClosingDialog.xaml
    /// </summary>
    public partial class AutoClosingDialog : UserControl
    {
        public AutoClosingDialog()
        {
            // Builds the controls declared in the XAML; no further setup happens here.
            InitializeComponent();
        }
    }
}
