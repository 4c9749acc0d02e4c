// Stand-in for AvalonDock's layout model (AvalonDock.Layout): the documents and anchorables a DockingManager holds
namespace AvalonDock.Layout
{
    public abstract class LayoutContent
    {
        public string ContentId { get; set; }
        public string Title { get; set; }
        public object Content { get; set; }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public class LayoutAnchorable : LayoutContent
    {
    }
}
