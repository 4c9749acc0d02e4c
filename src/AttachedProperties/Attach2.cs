/*
 * Lets a binding or style hand a whole InputBindingCollection to an element, whose own
 * InputBindings are cleared and refilled with the new bindings, so earlier ones are lost.
 */
using System.Windows;
using System.Windows.Input;
namespace GALMEZA.UI.Wpf.AttachedProperties;
public static class Attach2
{
    #region InputBindings
    public static InputBindingCollection GetInputBindings(DependencyObject obj) { return (InputBindingCollection)obj.GetValue(InputBindingsProperty); }
    public static void SetInputBindings(DependencyObject obj, InputBindingCollection value) { obj.SetValue(InputBindingsProperty, value); }
    /// <summary>
    /// The callback runs only on a real change, so the default collection is never copied.
    /// </summary>
    public static readonly DependencyProperty InputBindingsProperty = DependencyProperty.RegisterAttached("InputBindings", typeof(InputBindingCollection), typeof(Attach2), new FrameworkPropertyMetadata(new InputBindingCollection(), (sender, e) => { if (sender is not UIElement target) return; target.InputBindings.Clear(); target.InputBindings.AddRange((InputBindingCollection)e.NewValue); }));
    #endregion
}
