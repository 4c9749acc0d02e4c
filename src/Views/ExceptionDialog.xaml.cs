using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ExceptionDialog.xaml
    /// </summary>
    public partial class ExceptionDialog : UserControl
    {
        public ExceptionDialog()
        {
            // Builds the controls declared in the XAML; the constructor does nothing else.
            InitializeComponent();
        }
    }
}
