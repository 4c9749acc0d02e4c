/*
 * Tests DocumentHostService with TestDocument, a DocumentViewModelBase that counts its saves and
 * can refuse to close. Documents tell the host about their own state: setting IsActive makes one
 * the host's current document, and Closed removes it from the host. Saving through the host clears
 * a document's IsDirty.
 */
using System.ComponentModel;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Wpf.Services;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class DocumentHostServiceTests
    {
        /// <summary>A host app's document: counts saves, may refuse to close.</summary>
        public class TestDocument : DocumentViewModelBase
        {
            public int Saves;
            public bool Refuse;
            public Task Saving = Task.CompletedTask;

            /// <summary>
            /// The base gets the title "Doc" plus the id, the host and the keyword "Script".
            /// </summary>
            public TestDocument(DocumentHostService host, int id) : base("Doc" + id, host, "Script")
            {
                Id = id;
                // "Script,1" has the "keyword,id" form that ViewNavigator.ParseTokens reads back.
                ContentId = "Script," + id;
            }

            public override void SaveChanges() => Saves++;
            /// <summary>
            /// Returns Saving, so a test can hold an asynchronous save open until it completes the
            /// task itself.
            /// </summary>
            public override Task SaveChangesAsync() { Saves++; return Saving; }
            protected override void LoadDocumentData(int id, object context) { }

            public override void AskForSave(CancelEventArgs e)
            {
                // Setting Cancel here is how a refusing document blocks AskSaveAll.
                if (Refuse) e.Cancel = true;
                else base.AskForSave(e);
            }
        }

        private readonly DocumentHostService _host = new();

        [Fact]
        public void RegisteringTwiceCountsOnceAndActivatingSetsTheActiveDocument()
        {
            var doc = new TestDocument(_host, 1);
            var registered = 0;
            _host.DocumentRegistered += (_, _) => registered++;

            _host.Register(doc);
            // The second Register is ignored: one entry, one DocumentRegistered event.
            _host.Register(doc);
            doc.IsActive = true;

            Assert.Single(_host.RegisteredDocuments);
            Assert.Equal(1, registered);
            Assert.Same(doc, _host.CurrentActiveDocument);
            Assert.True(_host.IsDocumentOpen("Script", 1));

            // Closing unregisters the document and also clears the host's active document.
            doc.Closed();
            Assert.Empty(_host.RegisteredDocuments);
            Assert.Null(_host.CurrentActiveDocument);
        }

        [Fact]
        public void AskSaveAllIsRefusedWhenOneDocumentRefuses()
        {
            var good = new TestDocument(_host, 1) { IsDirty = true };
            var refusing = new TestDocument(_host, 2) { Refuse = true };
            _host.Register(good);
            _host.Register(refusing);

            // One refusal makes the whole call false; the dirty document was still saved once
            // during the same call.
            Assert.False(_host.AskSaveAll(null));
            Assert.Equal(1, good.Saves);
            refusing.Refuse = false;
            Assert.True(_host.AskSaveAll("Script"));
        }

        [Fact]
        public async Task SavingTheActiveDocumentMarksItCleanEvenWhenAnotherBecomesActiveMeanwhile()
        {
            // Holds the first document's save open until SetResult below.
            var saving = new TaskCompletionSource();
            var first = new TestDocument(_host, 1) { IsDirty = true, Saving = saving.Task };
            var second = new TestDocument(_host, 2) { IsDirty = true };
            _host.SetActiveDocument(first);

            var save = _host.SaveActiveDocumentAsync();
            // Switching the active document while the save is pending does not redirect it: the
            // first document is marked clean and the second stays dirty and unsaved.
            _host.SetActiveDocument(second);
            saving.SetResult();
            await save;

            Assert.Equal((1, false), (first.Saves, first.IsDirty));
            Assert.Equal((0, true), (second.Saves, second.IsDirty));
        }

        [Fact]
        public void SaveAllSkipsCleanDocuments()
        {
            var dirty = new TestDocument(_host, 1) { IsDirty = true };
            var clean = new TestDocument(_host, 2);
            _host.Register(dirty);
            _host.Register(clean);

            // Only dirty documents are saved and then marked clean; a clean document is not saved
            // at all.
            _host.SaveAll();

            Assert.Equal(1, dirty.Saves);
            Assert.False(dirty.IsDirty);
            Assert.Equal(0, clean.Saves);
        }
    }
}
