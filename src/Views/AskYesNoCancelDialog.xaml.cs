using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for AskYesNoCancelDialog.xaml
    /// </summary>
    public partial class AskYesNoCancelDialog : UserControl
    {
        public AskYesNoCancelDialog()
        {
            // Builds the controls declared in the XAML; the constructor does nothing else.
            InitializeComponent();
        }
    }
}
