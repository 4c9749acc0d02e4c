// Stand-in for the maker's docking library (GALMEZA.UI.Docking.Utilities and .Views): the layout file, and the host documents join.
using System.IO;
using System.Threading.Tasks;
using GALMEZA.UI.Docking.Model;

namespace GALMEZA.UI.Docking.Utilities
{
    public static class LayoutUtilities
    {
        public static string ReadLayoutFile(string path) => File.ReadAllText(path);

        public static Task<string> ReadLayoutFileAsync(string path) => File.ReadAllTextAsync(path);

        public static void WriteLayoutFile(string path, string layout) => File.WriteAllText(path, layout);

        public static Task WriteLayoutFileAsync(string path, string layout) => File.WriteAllTextAsync(path, layout);
    }
}

namespace GALMEZA.UI.Docking.Views
{
    /// <summary>
    /// The host of the open documents, as a DocumentViewModelBase reports to it.
    /// </summary>
    public interface IDocumentRegistry
    {
        void Register(IDocument doc);

        void Deregister(IDocument doc);

        void SetActiveDocument(IDocument doc);
    }
}
