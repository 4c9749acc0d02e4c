/*
 * The main window; its settings button asks the DialogServiceWrapper from Prism's ContainerLocator
 * to raise the settings dialog.
 */
using System.Windows;
using GALMEZA.UI.Wpf.Behaviors;
using GALMEZA.UI.Wpf.Services;
using Prism.Ioc;

namespace GALMEZA.UI.Wpf.Example
{
    public partial class MainWindow : ThemeableRestorableWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Settings_Click(object sender, RoutedEventArgs e) => ContainerLocator.Container.Resolve<DialogServiceWrapper>().RaiseSettings();
    }
}
