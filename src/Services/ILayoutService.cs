/*
 * The docking layout: it opens views by id and type, activates panes by their view type, closes
 * documents and gives a keyword for each view type.
 */
using System;
using GALMEZA.UI.Models;

namespace GALMEZA.UI.Wpf.Services
{
    public interface ILayoutService
    {
        string GetViewKeyword(KnownViewTypes viewType);
        void InjectViewById(int viewId, KnownViewTypes viewType, string viewName = "", object viewContext = null, string title = "");
        void ActivatePane(Type paneViewType);
        void CloseDocumentById(KnownViewTypes viewType, int id, string regionName = "DockingRegion");
    }
}
