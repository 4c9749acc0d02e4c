/*
 * Base for docked panes reached through Prism region navigation. The first navigation applies the
 * optional "title", "Context" and "docId" parameters and calls a hook; later navigations only make
 * the pane visible and active.
 */
using GALMEZA.UI.Docking.ViewModel;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Wpf.ViewModels {
    public class NavigatablePaneViewModelBase : PaneViewModelBase, INavigationAware, IRegionAware {
        protected bool IsOpened;

        /// <summary>
        /// allows any pane to have an aditional context object 
        /// and to make an individual identification
        /// </summary>
        protected object PaneContext { get; set; }

        public NavigatablePaneViewModelBase(string title, string contentId) : base(title, contentId) {
            SetDocumentProperties(title, false);
            IsOpened = false;
        }

        protected virtual void OnNavigatedToCompleted(NavigationContext navigationContext) {
            //do nothing
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext) {
            if (IsOpened == true) {
                IsVisible = true;
                IsActive = true;
            }
            else {
                if (navigationContext.Parameters.ContainsKey("title")) {
                    Title = navigationContext.Parameters.GetValue<string>("title");
                }
                if (navigationContext.Parameters.ContainsKey("Context")) {
                    PaneContext = navigationContext.Parameters.GetValue<object>("Context");
                    // The context's ToString becomes the ContentId, so the same view opened with
                    // different contexts gets distinct ids; a null context leaves ContentId
                    // unchanged.
                    if (PaneContext != null) ContentId = PaneContext.ToString();

                }
                if (navigationContext.Parameters.ContainsKey("docId")) {
                    Id = navigationContext.Parameters.GetValue<int>("docId");
                }
                // Runs after the parameters are applied and before IsOpened is set, so overrides
                // see the new Title, ContentId and Id.
                OnNavigatedToCompleted(navigationContext);
                IsOpened = true;
            }
        }
        public virtual bool IsNavigationTarget(NavigationContext navigationContext) {
            // Id -1 accepts every request; otherwise "docId" must be present and equal, e.g. Id 5
            // matches only docId 5.
            if (Id == -1) return true;
            if (!navigationContext.Parameters.ContainsKey("docId")) return false;
            return navigationContext.Parameters.GetValue<int>("docId") == Id;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext) {
            //do nothing
        }
    }
}
