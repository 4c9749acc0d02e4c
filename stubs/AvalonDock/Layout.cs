// Stand-in for AvalonDock's layout model (AvalonDock.Layout): the documents and anchorables a DockingManager holds
using System.ComponentModel;

namespace AvalonDock.Layout
{
    /// <summary>
    /// Raises PropertyChanged for Title, so a tab header follows it.
    /// </summary>
    public abstract class LayoutContent : INotifyPropertyChanged
    {
        private string _title;
        public event PropertyChangedEventHandler PropertyChanged;
        public string ContentId { get; set; }
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
            }
        }
        public object Content { get; set; }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public class LayoutAnchorable : LayoutContent
    {
    }
}
