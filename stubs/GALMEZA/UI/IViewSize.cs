// Stand-in for the maker's UI models (GALMEZA.UI.Models.ViewRestoring): a window's placement as the restorer sees it (the one WPF-typed member).
using System.Windows;

namespace GALMEZA.UI.Models.ViewRestoring
{
    public interface IViewSize
    {
        double Left { get; set; }

        double Top { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        WindowState WindowState { get; set; }
    }
}
