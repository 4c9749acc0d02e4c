/*
 * Opens the document with a given id from an item list manager.
 */
namespace GALMEZA.UI.Wpf.Interfaces
{
    public interface IDocumentOpenerService
    {
        void OpenDocument(IItemListManager manager, int docId);
    }
}
