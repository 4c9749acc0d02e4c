// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors): Behavior and Behavior<T>, attached to an element by Interaction.Behaviors.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Freezable
    {
        internal DependencyObject Target { get; private set; }

        internal void Attach(DependencyObject obj)
        {
            Target = obj;
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            Target = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected T AssociatedObject => (T)Target;
    }
}
