/*
 * A WPF user control whose content comes from its XAML. Its attribute marks it as a docking
 * anchorable with BottomLeft placement that is not hidden.
 */
using GALMEZA.UI.Docking.Model;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    [AvalonDockAnchorableAttribute(Strategy = AnchorableStrategy.BottomLeft, IsHidden = false)]
    /// <summary>
    /// Interaction logic for DeviceConnectionPane.xaml
    /// </summary>
    public partial class DeviceConnectionPane : UserControl
    {
        public DeviceConnectionPane()
        {
            InitializeComponent();
        }
    }
}
