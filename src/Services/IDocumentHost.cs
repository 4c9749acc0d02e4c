using GALMEZA.UI.Docking.Views;

namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// Host of the open documents (DocumentHostService): documents register with it.
    /// </summary>
    public interface IDocumentHost : IDocumentRegistry
    {
    }
}
