/*
 * Opens an item by id through a supplied IItemListManager, logging the attempt at verbose level. A
 * null manager throws, but any failure inside OpenItem is logged and swallowed, so callers see no
 * errors from it.
 */
using GALMEZA.UI.Wpf.Interfaces;
using System;
using Serilog;

namespace GALMEZA.UI.Wpf.Services
{
    public class DocumentOpenerServiceBase: IDocumentOpenerService
    {
        public DocumentOpenerServiceBase()
        {
        }


        public virtual void OpenDocument(IItemListManager manager, int docId)
        {
            if(manager is null)
            {
                throw new InvalidOperationException("manager is null");
            }

            try
            {
                Log.Verbose("Opening item with id: {@DocId}", docId);

                manager.OpenItem(docId, false);
            }
            catch(Exception ex)
            {
                Log.Error(ex, "Cannot open item using manager");
            }
        }
    }
}
