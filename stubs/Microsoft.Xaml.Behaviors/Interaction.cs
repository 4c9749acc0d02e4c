// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors): the attached Interaction.Behaviors collection, attaching each behavior added to it.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        // Registered under another name so that XAML goes through GetBehaviors, which creates the collection.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnChanged;
        }

        /// <summary>
        /// Only NewItems and OldItems are handled, so behaviors removed by Clear (a Reset) stay
        /// attached here; the library's collection detaches each one it held.
        /// </summary>
        private void OnChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior b in e.OldItems)
                    b.Detach();
            if (e.NewItems != null)
                foreach (Behavior b in e.NewItems)
                    b.Attach(_owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection(null);
    }
}
