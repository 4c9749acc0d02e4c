/*
 * Code-behind for the ProcessDialog view, which only loads its XAML through InitializeComponent;
 * all of its content and behavior come from the markup.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ProcessDialog.xaml
    /// </summary>
    public partial class ProcessDialog : UserControl
    {
        public ProcessDialog()
        {
            InitializeComponent();
        }
    }
}
