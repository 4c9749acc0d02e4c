/*
 * Keeps a ListBox's newest or selected item in view. It scrolls to the first added item of each
 * Add notification from the Items collection, and to the selected item on each selection change.
 */
using System.Collections.Specialized;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace GALMEZA.UI.Wpf.Behaviors
{
    /// <summary>
    /// Scrolls a ListBox to an item when it is added or selected
    /// </summary>
    public class ScrollIntoView : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged += OnListBox_CollectionChanged;
            AssociatedObject.SelectionChanged += SelectionChanged;
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared selection has a null SelectedItem and causes no scroll.
            if (sender is ListBox lb && lb.SelectedItem != null)
            {
                lb.ScrollIntoView(lb.SelectedItem);
            }
        }

        protected override void OnDetaching()
        {
            ((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged -= OnListBox_CollectionChanged;
            AssociatedObject.SelectionChanged -= SelectionChanged;
        }

        void OnListBox_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var listBox = AssociatedObject;
            // Only the first of several added items is scrolled to, and Remove, Replace, Move and
            // Reset notifications are ignored.
            if (e.Action == NotifyCollectionChangedAction.Add)
                listBox.ScrollIntoView(e.NewItems[0]);
        }
    }
}
