/*
 * A WPF user control whose content comes from its XAML. Its attribute marks it as a docking
 * anchorable with BottomRight placement that is not hidden.
 */
using GALMEZA.UI.Docking.Model;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    [AvalonDockAnchorableAttribute(Strategy = AnchorableStrategy.BottomRight, IsHidden = false)]
    /// <summary>
    /// Interaction logic for PowerMonitor.xaml
    /// </summary>
    public partial class PowerMonitorPane : UserControl
    {
        public PowerMonitorPane()
        {
            InitializeComponent();
        }
    }
}
