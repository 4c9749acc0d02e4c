using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for TaskDialog.xaml
    /// </summary>
    public partial class TaskDialog : UserControl
    {
        public TaskDialog()
        {
            // Builds the controls declared in the XAML; no further setup happens here.
            InitializeComponent();
        }
    }
}
