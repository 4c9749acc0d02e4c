/*
 * Code-behind for the AppInfo view, which only loads its XAML through InitializeComponent; content
 * and behavior come from the markup.
 */
using GALMEZA.UI.Wpf.Extensions;
using Serilog;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for AppInfo.xaml
    /// </summary>
    public partial class AppInfo : UserControl
    {
        public AppInfo()
        {
            InitializeComponent();
        }
    }
}
