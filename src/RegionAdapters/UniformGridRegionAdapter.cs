/*
 * Lets a Prism region target a UniformGrid by mirroring the region's view additions and removals
 * into the grid's children and keeping all views side by side in one row.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Navigation.Regions;

namespace GALMEZA.UI.Wpf.RegionAdapters;
public class UniformGridRegionAdapter : RegionAdapterBase<UniformGrid>
{
	public UniformGridRegionAdapter(IRegionBehaviorFactory factory)
			: base(factory)
	{
	}

	protected override void Adapt(IRegion region, UniformGrid regionTarget)
	{
		region.Views.CollectionChanged += (s, e) =>
		{
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
			{
				foreach (FrameworkElement item in e.NewItems)
					regionTarget.Children.Add(item);
			}
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
			{
				foreach (FrameworkElement item in e.OldItems)
					regionTarget.Children.Remove(item);
			}
			// Setting Columns to the child count after each add or remove keeps every view in a
			// single row.
			regionTarget.Columns = regionTarget.Children.Count;
		};
	}

	protected override IRegion CreateRegion()
	{
		// AllActiveRegion treats every added view as active, which fits a grid that shows them all
		// at once.
		return new AllActiveRegion();
	}
}
