// Stand-in for Prism (Prism.Navigation.Regions): regions, each holding views of which some are active.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Prism.Navigation.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
    }

    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        void Add(object view);

        void Remove(object view);

        void RemoveAll();

        void Activate(object view);
    }

    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new();
        private readonly ViewsCollection _activeViews = new();

        public string Name { get; set; }

        public IViewsCollection Views => _views;

        public IViewsCollection ActiveViews => _activeViews;

        /// <summary>
        /// Adding the same view twice keeps two entries here; Prism's Region throws for a view it
        /// already holds.
        /// </summary>
        public virtual void Add(object view) => _views.Add(view);

        public void Remove(object view)
        {
            _activeViews.Remove(view);
            _views.Remove(view);
        }

        public void RemoveAll()
        {
            foreach (var view in _views.ToList()) Remove(view);
        }

        /// <summary>
        /// A view that is not in Views still becomes active here, where Prism throws.
        /// </summary>
        public virtual void Activate(object view)
        {
            if (!_activeViews.Contains(view)) _activeViews.Add(view);
        }

        public void Deactivate(object view) => _activeViews.Remove(view);

        private class ViewsCollection : ObservableCollection<object>, IViewsCollection
        {
        }
    }

    /// <summary>
    /// Activating a view deactivates the others.
    /// </summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            foreach (var active in ActiveViews.Where(v => v != view).ToList()) Deactivate(active);
            base.Activate(view);
        }
    }

    /// <summary>
    /// Every added view is active.
    /// </summary>
    public class AllActiveRegion : Region
    {
        public override void Add(object view)
        {
            base.Add(view);
            Activate(view);
        }
    }
}
