using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views;

/// <summary>
/// Interaction logic for SpectrumSettings.xaml
/// </summary>
public partial class SpectrumSettings : UserControl
{
    public SpectrumSettings()
    {
        // Builds the XAML layout; named controls stay null until this returns.
        InitializeComponent();
    }
}
