using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views;

/// <summary>
/// Interaction logic for ChromaPresetEditDialog.xaml
/// </summary>
public partial class ChromaPresetEditDialog : UserControl
{
    public ChromaPresetEditDialog()
    {
        // Builds the XAML layout; named elements are null until this runs.
        InitializeComponent();
    }
}
