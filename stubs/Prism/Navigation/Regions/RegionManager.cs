// Stand-in for Prism (Prism.Navigation.Regions): the region manager, the RegionName attached property and navigation.
using System.Windows;
using System.Windows.Markup;
using Prism.Common;
using Prism.Ioc;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Navigation.Regions")]

namespace Prism.Navigation.Regions
{
    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }

        /// <summary>
        /// Adds the region, replacing one of the same name, and fills it with the views registered for it.
        /// </summary>
        void Add(IRegion region);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, string viewName);

        void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters = null);
    }

    public class RegionManager : IRegionManager
    {
        /// <summary>
        /// Makes the element a region of that name (through its adapter in RegionAdapterMappings) in the
        /// region manager of ContainerLocator.Container.
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject element) => (string)element.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject element, string value) => element.SetValue(RegionNameProperty, value);

        /// <summary>
        /// The region is created as soon as the name is set, unlike Prism, which defers creation
        /// until the element is loaded.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var container = ContainerLocator.Container;
            var adapter = container.Resolve<RegionAdapterMappings>().GetMapping(d.GetType());
            container.Resolve<IRegionManager>().Regions.Add(adapter.Initialize(d, (string)e.NewValue));
        }

        private readonly IContainerProvider _containerProvider;
        private readonly List<(string RegionName, Func<object> CreateView)> _registeredViews = new();
        private readonly RegionCollection _regions;

        public RegionManager(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;
            _regions = new RegionCollection(this);
        }

        public IRegionCollection Regions => _regions;

        public void RegisterViewWithRegion(string regionName, Type viewType) => RegisterViewWithRegion(regionName, () => _containerProvider.Resolve(viewType));

        public void RegisterViewWithRegion(string regionName, string viewName) => RegisterViewWithRegion(regionName, () => _containerProvider.Resolve(typeof(object), viewName));

        /// <summary>
        /// Each region of that name, now or later, gets a new view made by createView.
        /// </summary>
        private void RegisterViewWithRegion(string regionName, Func<object> createView)
        {
            _registeredViews.Add((regionName, createView));
            if (_regions.TryGetValue(regionName, out var region)) region.Add(CreateView(createView));
        }

        /// <summary>
        /// Reuses a view of that name whose view or view model accepts IsNavigationTarget, else adds a
        /// new one; activates it and calls OnNavigatedTo. Runs on the UI thread.
        /// </summary>
        public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters = null)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(() => RequestNavigate(regionName, target, navigationParameters));
                return;
            }

            // Navigation here is synchronous, with no confirmation step, journal or result
            // callback; a missing region throws from the indexer, while Prism reports it as a
            // failed navigation result.
            var region = Regions[regionName];
            var context = new NavigationContext(navigationParameters ?? new NavigationParameters());
            var registeredType = (_containerProvider as IContainerInfo)?.GetRegistrationType(target);
            foreach (var active in region.ActiveViews.ToList())
                MvvmHelpers.ViewAndViewModelAction<INavigationAware>(active, a => a.OnNavigatedFrom(context));

            var view = region.Views.FirstOrDefault(v => (v.GetType().Name == target || v.GetType() == registeredType) && IsNavigationTarget(v, context));
            if (view == null) region.Add(view = CreateView(() => _containerProvider.Resolve(typeof(object), target)));
            region.Activate(view);
            MvvmHelpers.ViewAndViewModelAction<INavigationAware>(view, a => a.OnNavigatedTo(context));
        }

        /// <summary>
        /// When neither the view nor its view model is INavigationAware this gives false, so such a
        /// view is never reused, and one accepting side is enough; Prism reuses such views and
        /// needs every INavigationAware side to accept.
        /// </summary>
        private static bool IsNavigationTarget(object view, NavigationContext context)
        {
            var isTarget = false;
            MvvmHelpers.ViewAndViewModelAction<INavigationAware>(view, a => isTarget |= a.IsNavigationTarget(context));
            return isTarget;
        }

        private static object CreateView(Func<object> createView)
        {
            var view = createView();
            MvvmHelpers.AutowireViewModel(view);
            return view;
        }

        private class RegionCollection(RegionManager manager) : Dictionary<string, IRegion>, IRegionCollection
        {
            public void Add(IRegion region)
            {
                this[region.Name] = region;
                foreach (var registered in manager._registeredViews.Where(r => r.RegionName == region.Name))
                    region.Add(CreateView(registered.CreateView));
            }
        }
    }
}
