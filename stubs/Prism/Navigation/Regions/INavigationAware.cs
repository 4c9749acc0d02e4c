// Stand-in for Prism (Prism.Navigation.Regions): the navigation contract of views and view models, and its context.
namespace Prism.Navigation.Regions
{
    public interface INavigationAware
    {
        /// <summary>
        /// True lets a request reuse this view instead of creating a new one.
        /// </summary>
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IRegionAware : INavigationAware
    {
    }

    public class NavigationContext
    {
        public NavigationContext(NavigationParameters parameters) => Parameters = parameters;

        public NavigationParameters Parameters { get; }
    }
}
