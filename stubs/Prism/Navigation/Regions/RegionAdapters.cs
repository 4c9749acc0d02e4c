// Stand-in for Prism (Prism.Navigation.Regions): region adapters, which tie a region's views to a control.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Ioc;

namespace Prism.Navigation.Regions
{
    public interface IRegionBehaviorFactory
    {
    }

    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
    }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        /// <summary>
        /// The factory is ignored and Initialize attaches no region behaviors, unlike Prism, whose
        /// adapters attach the default behaviors to each region.
        /// </summary>
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
        }

        public IRegion Initialize(T regionTarget, string regionName)
        {
            var region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName) => Initialize((T)regionTarget, regionName);

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>
    /// The adapter of each control type; a control takes the one of its nearest base type.
    /// </summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new();

        /// <summary>
        /// Only ContentControl and Selector are mapped, so an ItemsControl finds no adapter and
        /// GetMapping throws; Prism also maps ItemsControl.
        /// </summary>
        public RegionAdapterMappings(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter(regionBehaviorFactory));
            RegisterMapping(typeof(Selector), new SelectorRegionAdapter(regionBehaviorFactory));
        }

        public void RegisterMapping(Type controlType, IRegionAdapter adapter) => _mappings[controlType] = adapter;

        public void RegisterMapping<TControl, TAdapter>() where TAdapter : IRegionAdapter => RegisterMapping(typeof(TControl), ContainerLocator.Container.Resolve<TAdapter>());

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
                if (_mappings.TryGetValue(type, out var adapter)) return adapter;
            throw new KeyNotFoundException($"No region adapter is registered for {controlType}.");
        }
    }

    /// <summary>
    /// Shows the active view; the first view added becomes active.
    /// </summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        /// <summary>
        /// Existing Content is simply replaced here, whereas Prism's ContentControl adapter throws
        /// when the control already has Content set or bound.
        /// </summary>
        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (!region.ActiveViews.Any() && region.Views.Any()) region.Activate(region.Views.First());
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }

    /// <summary>
    /// Lists every view (a TabControl: one tab each); the selected view is the active one.
    /// </summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
            regionTarget.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == regionTarget && regionTarget.SelectedItem != null) region.Activate(regionTarget.SelectedItem);
            };
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (region.ActiveViews.FirstOrDefault() is object active) regionTarget.SelectedItem = active;
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }
}
