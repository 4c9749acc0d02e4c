/*
 * Declares an attached property that stores a collection of ToolbarModel on any dependency object,
 * with typed get and set accessors.
 */
using GALMEZA.UI.Wpf.Models;
using System.Collections.Generic;
using System.Windows;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class DynamicToolbarsBehavior
    {
        public static readonly DependencyProperty CustomToolbarsProperty =
            DependencyProperty.RegisterAttached("CustomToolbars", typeof(ICollection<ToolbarModel>), typeof(DynamicToolbarsBehavior), new PropertyMetadata(null, OnListChanged));

        public static ICollection<ToolbarModel> GetCustomToolbars(DependencyObject obj)
        {
            // The default is null, so an object that never had the property set returns null here.
            return (ICollection<ToolbarModel>)obj.GetValue(CustomToolbarsProperty);
        }

        public static void SetCustomToolbars(DependencyObject obj, ICollection<ToolbarModel> value)
        {
            obj.SetValue(CustomToolbarsProperty, value);
        }

        private static void OnListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
