using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views {
  /// <summary>
  /// Interaction logic for ThemeSettings.xaml
  /// </summary>
  public partial class ThemeSettings : UserControl {
    public ThemeSettings() {
      InitializeComponent();
    }
  }
}
