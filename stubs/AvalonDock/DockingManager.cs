// Stand-in for AvalonDock's DockingManager (AvalonDock): a control showing a layout of documents and anchorables as tabs
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AvalonDock.Layout;

namespace AvalonDock
{
    /// <summary>
    /// Shows each element of <see cref="Layout"/> as a tab: its Title as header, its Content as page.
    /// </summary>
    public class DockingManager : TabControl
    {
        public ObservableCollection<LayoutContent> Layout { get; } = new();

        public DockingManager()
        {
            var page = new FrameworkElementFactory(typeof(ContentPresenter));
            page.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(LayoutContent.Content)));
            ContentTemplate = new DataTemplate { VisualTree = page };
            DisplayMemberPath = nameof(LayoutContent.Title);
            ItemsSource = Layout;
            SetResourceReference(BackgroundProperty, "AvalonDock_Background");
            SetResourceReference(ForegroundProperty, "AvalonDock_Foreground");
        }
    }
}
