/*
 * Handles the end of an operating-system session by asking the resolved document host service to
 * save all documents, and cancels the shutdown when that call returns false.
 */
using GALMEZA.UI.Wpf.Services;
using Prism.Ioc;
using System.Windows;

namespace GALMEZA.UI.Wpf.AppEnding;

public static class AppEnding
{
    public static void SessionEndingHandler(IContainerProvider containerProvider, object sender, SessionEndingCancelEventArgs e)
    {
        var docSrv = containerProvider.Resolve<DocumentHostService>();
        if (docSrv is null)
        {
            return;
        }

        e.Cancel = !docSrv.AskSaveAll(string.Empty);
    }
}
