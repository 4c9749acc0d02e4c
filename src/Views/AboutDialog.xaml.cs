/*
 * Code-behind for the AboutDialog view, which only loads its XAML through InitializeComponent; all
 * content and behavior come from the markup.
 */
using GALMEZA.UI.Wpf.Extensions;
using Serilog;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for AboutDialog.xaml
    /// </summary>
    public partial class AboutDialog : UserControl
    {
        public AboutDialog()
        {
            InitializeComponent();
        }
    }
}
