// Stand-in for the maker's docking library (GALMEZA.UI.Docking.ViewModel): the view-model bases of docked panes.
using GALMEZA.MVVM;
using GALMEZA.UI.Docking.Model;

namespace GALMEZA.UI.Docking.ViewModel
{
    /// <summary>
    /// What panes and documents share: title, content id, item id (-1 for none), active flag.
    /// </summary>
    public abstract class DockingViewModelBase : BindableBase, IDockingBase
    {
        private string _title;
        private string _contentId;
        private int _id = -1;
        private bool _isActive;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string ContentId
        {
            get => _contentId;
            set => SetProperty(ref _contentId, value);
        }

        public int Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (SetProperty(ref _isActive, value) && value)
                    OnActivated();
            }
        }

        protected virtual void OnActivated()
        {
        }
    }

    public abstract class PaneViewModelBase : DockingViewModelBase, IPane
    {
        private bool _isVisible = true;

        protected PaneViewModelBase(string title, string contentId)
        {
            Title = title;
            ContentId = contentId;
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public void SetDocumentProperties(string title, bool isActive)
        {
            Title = title;
            IsActive = isActive;
        }
    }
}
