/*
 * Keeps a list of open documents plus one active document, and passes save, reload, message and
 * rename requests on to them. Documents are added through Register and removed through Deregister
 * or ClearAll. Register and Deregister raise their events inside try blocks, so a failing handler
 * is logged and does not throw to the caller. Most bulk operations select documents by building
 * "keyword,Id" and comparing it ordinally with the document's ContentId. Lookups by keyword and Id
 * compare ContentKeyword and Id directly instead. The active-document save and message methods act
 * on whatever SetActiveDocument or the property last set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Docking.Views;
using Prism.Mvvm;
using Serilog;

namespace GALMEZA.UI.Wpf.Services;

public class DocumentHostService : BindableBase, IDocumentHost
{
    /// <summary>
    /// Backing field for CurrentActiveDocument. SetProperty raises PropertyChanged only when the
    /// new value differs from the stored one.
    /// </summary>
    private IDocument _currentActiveDocument;

    public DocumentHostService()
    {
        RegisteredDocuments = new();
    }

    /// <summary>
    /// Register keeps this list free of duplicates with a Contains check, which relies on the
    /// documents' Equals. Order is registration order, and first-match lookups and renames depend
    /// on it.
    /// </summary>
    public List<IDocument> RegisteredDocuments { get; }

    public IDocument CurrentActiveDocument
    {
        get => _currentActiveDocument;
        // Setting the property alone never raises DocumentChanged; only SetActiveDocument does.
        set => SetProperty(ref _currentActiveDocument, value);
    }

    public event EventHandler<IDocument> DocumentChanged;

    public event EventHandler<IDocument> DocumentRegistered;

    public event EventHandler<IDocument> DocumentDeregistered;

    /// <summary>
    /// When callCloseSequences is true, each document gets Closing(null) and then Closed before the
    /// list is emptied. DocumentDeregistered is not raised for documents cleared here.
    /// </summary>
    public void ClearAll(bool callCloseSequences)
    {
        if (callCloseSequences) CallAllCloseSequences();

        CurrentActiveDocument = null;
        RegisteredDocuments.Clear();
    }

    private void CallAllCloseSequences()
    {
        // Each document has its own try block, so one failure does not stop the others. If Closing
        // throws for a document, Closed is skipped for that document.
        foreach (var doc in RegisteredDocuments)
            try
            {
                doc.Closing(null);
                doc.Closed();
            }
            catch (Exception e)
            {
                Log.Error(e, "Could not close document of type {Type} with id {Id}.", doc.ContentKeyword, doc.ContentId);
            }
    }

    public void Deregister(IDocument doc)
    {
        if (doc == null) throw new ArgumentNullException(nameof(doc));

        try
        {
            // The event is raised before removal, so handlers still find the document in
            // RegisteredDocuments.
            DocumentDeregistered?.Invoke(this, doc);
        }
        catch (Exception e)
        {
            Log.Error(e, "DocumentDeregistered invoke error");
        }

        // List.Remove returns false and changes nothing when the document was never registered;
        // the event has already fired by then.
        RegisteredDocuments.Remove(doc);

        // The active document is matched by Id and keyword, so a document of another kind sharing
        // that Id leaves the active one set.
        if (CurrentActiveDocument != null)
            if (doc.Id.Equals(CurrentActiveDocument.Id) && doc.ContentKeyword == CurrentActiveDocument.ContentKeyword)
                CurrentActiveDocument = null;
    }

    public void Register(IDocument doc)
    {
        // Registering the same document again is a no-op and raises no second event. The document
        // is added before the event, so handlers can look it up.
        if (RegisteredDocuments.Contains(doc)) return;

        RegisteredDocuments.Add(doc);

        try
        {
            DocumentRegistered?.Invoke(this, doc);
        }
        catch (Exception e)
        {
            Log.Error(e, "DocumentRegistered invoke error");
        }
    }

    public bool IsDocumentOpen(string viewKeyword, int id)
    {
        // Matches on ContentKeyword and Id rather than on the combined ContentId; the first match
        // in registration order decides.
        var doc = RegisteredDocuments.FirstOrDefault(x => x.ContentKeyword.Equals(viewKeyword) && x.Id == id);
        return doc != null;
    }

    public IDocument GetRegisteredDocument(string viewKeyword, int id)
    {
        return RegisteredDocuments.FirstOrDefault(x => x.ContentKeyword.Equals(viewKeyword) && x.Id == id);
    }

    public bool AskSaveById(string keywordFilter, int id)
    {
        // A fresh CancelEventArgs starts with Cancel false; the document sets it to veto. The
        // method returns false both when no document matches and when the document cancels.
        var cancelEvent = new CancelEventArgs();
        var doc = RegisteredDocuments.FirstOrDefault(x => x.ContentKeyword.Equals(keywordFilter) && x.Id == id);
        if (doc == null) return false;
        doc.AskForSave(cancelEvent);
        return !cancelEvent.Cancel;
    }

    public bool AskSaveAll(string keywordFilter)
    {
        // One CancelEventArgs is shared by every matching document, so a later document sees an
        // earlier document's cancel. The result reflects Cancel after the last document. A null or
        // empty filter asks every registered document.
        var cancelEvent = new CancelEventArgs();
        foreach (var doc in RegisteredDocuments)
            if (string.IsNullOrEmpty(keywordFilter) || CompareContentId(doc, keywordFilter))
                doc.AskForSave(cancelEvent);

        return !cancelEvent.Cancel;
    }

    private static bool CompareContentId(IDocument doc, string keyword)
    {
        // For keyword "Script" and Id 7, this builds "Script,7", which must equal ContentId
        // exactly and case-sensitively.
        var docToFind = $"{keyword},{doc.Id}";
        return string.CompareOrdinal(docToFind, doc.ContentId) == 0;
    }

    public async Task<bool> AskSaveAllAsync(string keywordFilter)
    {
        var cancelEvent = new CancelEventArgs();
        // Each prompt is awaited before the next starts, so save prompts appear one at a time.
        foreach (var doc in RegisteredDocuments)
            if (string.IsNullOrEmpty(keywordFilter) || CompareContentId(doc, keywordFilter))
                await doc.AskForSaveAsync(cancelEvent);

        return !cancelEvent.Cancel;
    }

    public void ReloadAll(string keywordFilter, bool onlyReloadDirtyDocuments = false)
    {
        // There is no empty-filter shortcut here. With filter "" and Id 7, the built string is
        // ",7", which matches only a ContentId of exactly ",7".
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter))
                if (!onlyReloadDirtyDocuments || doc.IsDirty)
                    doc.ReloadData();
    }

    public async Task ReloadAllAsync(string keywordFilter, bool onlyReloadDirtyDocuments = false)
    {
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter))
                if (!onlyReloadDirtyDocuments || doc.IsDirty)
                    await Task.Run(() =>
                    {
                        doc.ReloadData();
                    });
    }

    public void SaveActiveDocument()
    {
        // Unlike the async variant, this method does not consult CanSave.
        if (CurrentActiveDocument == null) return;

        if (!CurrentActiveDocument.IsDirty)
        {
            Log.Debug("Nothing to save in: {Name}", CurrentActiveDocument.Title);
            return;
        }

        try
        {
            // ClearDirty runs only after SaveChanges returns. If the save throws, the document
            // stays dirty and the exception is logged.
            CurrentActiveDocument.SaveChanges();
            CurrentActiveDocument.ClearDirty();
        }
        catch (Exception e)
        {
            Log.Error(e, "Unable to save document: {Title}", CurrentActiveDocument.Title);
        }
    }

    public async Task SaveActiveDocumentAsync()
    {
        if (CurrentActiveDocument != null && CurrentActiveDocument.CanSave)
        {
            if (!CurrentActiveDocument.IsDirty)
            {
                Log.Debug("Nothing to save in: {Name}", CurrentActiveDocument.Title);
                return;
            }

            try
            {
                // The document is taken before the await, so it is the one saved and marked clean
                // even if the active document changes during the save.
                var doc = CurrentActiveDocument;
                // The save runs on the thread pool. ClearDirty runs only after it completes
                // successfully.
                await Task.Run(async () => { await doc.SaveChangesAsync(); });
                doc.ClearDirty();
            }
            catch (Exception e)
            {
                Log.Error(e, "Unable to save document: {Title}", CurrentActiveDocument.Title);
            }
        }
    }

    public void SaveAll()
    {
        // Documents that are clean or report CanSave false are skipped. The rest save in their own
        // try blocks, so one failure does not stop the loop.
        foreach (var doc in RegisteredDocuments)
            if (!doc.IsDirty || !doc.CanSave)
            {
                Log.Debug("Skip document save for: {Title} as it is not dirty", doc.Title);
            }
            else
            {
                try
                {
                    doc.SaveChanges();
                    doc.ClearDirty();
                }
                catch (Exception e)
                {
                    Log.Error(e, "Unable to save document: {Title}", doc.Title);
                }
            }
    }

    public async Task SaveAllAsync()
    {
        foreach (var doc in RegisteredDocuments)
            if (!doc.IsDirty || !doc.CanSave)
            {
                Log.Verbose("Nothing to save for document: {Title}. IsDirty={IsDirty}. CanSave={CanSave}", doc.Title, doc.IsDirty, doc.CanSave);
            }
            else
            {
                try
                {
                    // Saves are awaited one after another, in registration order.
                    await doc.SaveChangesAsync();
                    doc.ClearDirty();
                }
                catch (Exception e)
                {
                    Log.Error(e, "Unable to save document: {Title}", doc.Title);
                }
            }
    }

    public void SaveAllFiltered(string keywordFilter)
    {
        // Every matching document is saved whatever its IsDirty or CanSave state, and nothing is
        // caught. An exception ends the loop and propagates, leaving later documents unsaved.
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter))
            {
                doc.SaveChanges();
                doc.ClearDirty();
            }
    }

    public async Task SaveAllFilteredAsync(string keywordFilter)
    {
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter))
            {
                // Sequential, as in the sync version; an exception propagates to the awaiting
                // caller.
                await doc.SaveChangesAsync();
                doc.ClearDirty();
            }
    }

    public void SendActiveDocumentMessage(object msg)
    {
        // Reads the field directly; with no active document the message goes nowhere.
        _currentActiveDocument?.ProcessMessage(msg);
    }

    public async Task SendActiveDocumentMessageAsync(object msg)
    {
        // ProcessMessage is invoked on a thread-pool thread, not on the caller's thread.
        await Task.Run(() => SendActiveDocumentMessage(msg));
    }

    public void SendDocumentMessage(string keywordFilter, object msg)
    {
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter))
                doc.ProcessMessage(msg);
    }

    public async Task SendDocumentMessageAsync(string keywordFilter, object msg)
    {
        await Task.Run(() => SendDocumentMessage(keywordFilter, msg));
    }

    public void Rename(string keywordFilter, int id, string newName)
    {
        // Only the first document matching both the keyword and the Id is renamed.
        foreach (var doc in RegisteredDocuments)
            if (CompareContentId(doc, keywordFilter) && doc.Id == id)
            {
                doc.Title = newName;
                return;
            }
    }

    public void Rename(int id, string newName)
    {
        // Matches on Id alone, ignoring the keyword, so the first document with that Id in
        // registration order is renamed.
        foreach (var doc in RegisteredDocuments)
            if (doc.Id == id)
            {
                doc.Title = newName;
                return;
            }
    }

    public void SetActiveDocument(IDocument doc)
    {
        // DocumentChanged fires on every call, even when the document is unchanged or null.
        CurrentActiveDocument = doc;
        DocumentChanged?.Invoke(this, CurrentActiveDocument);
    }
}
