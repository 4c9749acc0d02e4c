using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : UserControl
    {
        public About()
        {
            // Builds the controls declared in the XAML; no further setup happens here.
            InitializeComponent();
        }
    }
}
