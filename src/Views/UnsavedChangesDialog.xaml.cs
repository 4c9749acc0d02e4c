using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for UnsavedChangesDialog.xaml
    /// </summary>
    public partial class UnsavedChangesDialog : UserControl
    {
        public UnsavedChangesDialog()
        {
            // Builds the controls declared in the XAML; the constructor does nothing else.
            InitializeComponent();
        }
    }
}
