/*
 * Code-behind for a pane that only loads its XAML; the attribute gives it the left-pane anchoring
 * strategy for docking.
 */
using GALMEZA.UI.Docking.Model;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views {
    /// <summary>
    /// Interaction logic for StatisticsPane.xaml
    /// </summary>
    [AvalonDockAnchorable(Strategy = Docking.Model.AnchorableStrategy.LeftPane)]
    public partial class StatisticsPane : UserControl {
        public StatisticsPane() {
            InitializeComponent();
        }
    }
}
