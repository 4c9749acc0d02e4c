using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class UnsafePasswordBehavior : Behavior<PasswordBox>
    {
        /// <summary>
        /// Keeps the plain-text password in a bindable property, because PasswordBox.Password is
        /// not a dependency property. It binds two-way by default, and a value set from the view
        /// model is written to the box.
        /// </summary>
        public static readonly DependencyProperty UnsafePasswordProperty =
            DependencyProperty.RegisterAttached("UnsafePassword", typeof(string), typeof(UnsafePasswordBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnUnsafePasswordChanged));

        private static void OnUnsafePasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The box's own edits come back equal and are not written again.
            if (d is PasswordBox passwordBox && passwordBox.Password != (string)e.NewValue)
                passwordBox.Password = (string)e.NewValue;
        }

        public static string GetUnsafePassword(DependencyObject obj)
        {
            return (string)obj.GetValue(UnsafePasswordProperty);
        }

        public static void SetUnsafePassword(DependencyObject obj, string value)
        {
            obj.SetValue(UnsafePasswordProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Removing before adding stops a second attach from doubling the handlers.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.PasswordChanged -= AssociatedObject_PasswordChanged;
            AssociatedObject.PasswordChanged += AssociatedObject_PasswordChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PasswordChanged -= AssociatedObject_PasswordChanged;
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox == null)
                return;

            // Workaround for loading
            passwordBox.Password = GetUnsafePassword(passwordBox);
        }

        private void AssociatedObject_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;
            if (passwordBox == null)
                return;

            // Every keystroke copies the full password into the attached property.
            SetUnsafePassword(passwordBox, passwordBox.Password);
        }
    }
}
