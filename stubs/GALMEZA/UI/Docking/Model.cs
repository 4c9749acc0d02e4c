// Stand-in for the maker's docking library (GALMEZA.UI.Docking.Model): the document and pane contracts, the document view-model base, the anchorable attribute.
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using GALMEZA.UI.Docking.ViewModel;
using GALMEZA.UI.Docking.Views;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Docking.Model
{
    public interface IDockingBase
    {
        string ContentId { get; }

        int Id { get; }
    }

    public interface IPane : IDockingBase
    {
    }

    public interface IDocument : IDockingBase
    {
        string ContentKeyword { get; }

        string Title { get; set; }

        bool IsDirty { get; }

        bool CanSave { get; }

        void SaveChanges();

        Task SaveChangesAsync();

        void ClearDirty();

        void ReloadData();

        void ProcessMessage(object message);

        void AskForSave(CancelEventArgs e);

        Task AskForSaveAsync(CancelEventArgs e);

        void Closing(CancelEventArgs e);

        void Closed();
    }

    public enum AnchorableStrategy
    {
        LeftPane,
        BottomPane,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Where a pane view docks, and whether it starts hidden.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AvalonDockAnchorableAttribute : Attribute
    {
        public AnchorableStrategy Strategy { get; set; }

        public bool IsHidden { get; set; }
    }

    /// <summary>
    /// A document opened by navigation: its ContentId is "keyword,id" and it joins the document
    /// host on its first navigation, leaves it when closed, and becomes its active document when
    /// activated.
    /// </summary>
    public abstract class DocumentViewModelBase : DockingViewModelBase, IDocument, INavigationAware
    {
        private readonly IDocumentRegistry _documentHost;
        private string _contentKeyword;
        private object _context;
        private bool _isLoaded;
        private bool _isDirty;
        private bool _canSave = true;
        private bool _isReadOnly;

        /// <summary>
        /// The keyword is the view name documents of this kind are opened by; without one it is
        /// taken from the ContentId.
        /// </summary>
        protected DocumentViewModelBase(string title, IDocumentRegistry documentHost, string contentKeyword = null)
        {
            Title = title;
            _documentHost = documentHost;
            _contentKeyword = contentKeyword;
        }

        public string ContentKeyword => _contentKeyword ?? ContentId?.Split(',')[0];

        public bool IsDirty
        {
            get => _isDirty;
            set => SetProperty(ref _isDirty, value);
        }

        public bool CanSave
        {
            get => _canSave;
            set => SetProperty(ref _canSave, value);
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        public abstract void SaveChanges();

        public abstract Task SaveChangesAsync();

        protected abstract void LoadDocumentData(int id, object context);

        public void ClearDirty() => IsDirty = false;

        public virtual void ReloadData() => LoadDocumentData(Id, _context);

        public virtual void ProcessMessage(object message)
        {
        }

        /// <summary>
        /// Saves a dirty document that can be saved; override to ask the user first.
        /// </summary>
        public virtual void AskForSave(CancelEventArgs e)
        {
            if (!IsDirty || !CanSave)
                return;
            SaveChanges();
            ClearDirty();
        }

        public virtual async Task AskForSaveAsync(CancelEventArgs e)
        {
            if (!IsDirty || !CanSave)
                return;
            await SaveChangesAsync();
            ClearDirty();
        }

        /// <summary>
        /// A null argument (a forced close) skips the save question.
        /// </summary>
        public virtual void Closing(CancelEventArgs e)
        {
            if (e != null)
                AskForSave(e);
        }

        public virtual void Closed() => _documentHost.Deregister(this);

        protected override void OnActivated() => _documentHost.SetActiveDocument(this);

        public virtual bool IsNavigationTarget(NavigationContext navigationContext) =>
            navigationContext.Parameters.ContainsKey("docId") && navigationContext.Parameters.GetValue<int>("docId") == Id;

        /// <summary>
        /// The first navigation reads docId, title, Context and contentId, loads the data and
        /// registers the document; later ones only activate it.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (_isLoaded)
            {
                IsActive = true;
                return;
            }

            var parameters = navigationContext.Parameters;
            if (parameters.ContainsKey("docId"))
                Id = parameters.GetValue<int>("docId");
            if (!string.IsNullOrEmpty(parameters.GetValue<string>("title")))
                Title = parameters.GetValue<string>("title");
            _context = parameters.GetValue<object>("Context");
            ContentId = parameters.GetValue<string>("contentId") ?? $"{ContentKeyword},{Id}";
            LoadDocumentData(Id, _context);
            _isLoaded = true;
            _documentHost.Register(this);
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
