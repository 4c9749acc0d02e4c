using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views {
  /// <summary>
  /// Interaction logic for GeneralSettings.xaml
  /// </summary>
  public partial class GeneralSettings : UserControl {
    public GeneralSettings() {
      InitializeComponent();
    }
  }
}
