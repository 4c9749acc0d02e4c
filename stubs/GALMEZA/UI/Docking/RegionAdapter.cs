// Stand-in for the maker's docking library (GALMEZA.UI.Docking.Regions): the region adapter that shows a Prism region's views in a DockingManager.
using System;
using System.Linq;
using System.Windows;
using AvalonDock;
using AvalonDock.Layout;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Docking.ViewModel;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Docking.Regions
{
    /// <summary>
    /// Each view of the region becomes a LayoutDocument (its view model an IDocument) or a
    /// LayoutAnchorable carrying its view model's ContentId and Title; the selected element is the
    /// region's active view and its view model IsActive, and a view model set IsActive is selected.
    /// </summary>
    public class DockingManagerRegionAdapter : RegionAdapterBase<DockingManager>
    {
        public DockingManagerRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, DockingManager regionTarget)
        {
            // Looked up each time: loading a layout replaces the elements.
            LayoutContent Find(object view) => regionTarget.Layout.FirstOrDefault(c => c.Content == view);
            region.Views.CollectionChanged += (s, e) =>
            {
                foreach (var view in e.OldItems ?? Array.Empty<object>())
                    regionTarget.Layout.Remove(Find(view));
                foreach (var view in e.NewItems ?? Array.Empty<object>())
                {
                    var vm = ViewModel(view);
                    regionTarget.Layout.Add(vm is IDocument ? new LayoutDocument { Content = view } : new LayoutAnchorable { Content = view });
                    void Sync()
                    {
                        if (Find(view) is not LayoutContent content)
                            return;
                        content.ContentId = vm.ContentId;
                        content.Title = vm.Title;
                        if (vm.IsActive)
                            regionTarget.SelectedItem = content;
                    }

                    vm.PropertyChanged += (_, _) => Sync();
                    Sync();
                }
            };
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (region.ActiveViews.FirstOrDefault() is object active)
                    regionTarget.SelectedItem = Find(active);
            };
            regionTarget.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource != regionTarget)
                    return;
                foreach (LayoutContent content in e.RemovedItems)
                    ViewModel(content.Content).IsActive = false;
                if (regionTarget.SelectedItem is LayoutContent selected)
                {
                    region.Activate(selected.Content);
                    ViewModel(selected.Content).IsActive = true;
                }
            };
        }

        private static DockingViewModelBase ViewModel(object view) => (DockingViewModelBase)((FrameworkElement)view).DataContext;

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }
}
