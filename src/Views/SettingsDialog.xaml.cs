/*
 * Code-behind for the SettingsDialog view, which only loads its XAML through InitializeComponent;
 * all content and behavior come from the markup.
 */
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for SettingsDialog.xaml
    /// </summary>
    public partial class SettingsDialog : UserControl
    {
        public SettingsDialog()
        {
            InitializeComponent();
        }

    }
}
