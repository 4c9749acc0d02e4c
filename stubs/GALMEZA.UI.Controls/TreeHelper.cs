// Stand-in for GALMEZA.UI.Controls' tree helper (GALMEZA.UI.Controls): finds the first visual child of a type
using System.Windows;
using System.Windows.Media;

namespace GALMEZA.UI.Controls
{
    public static class TreeHelper
    {
        /// <summary>
        /// Depth-first search for the first visual child of type <typeparamref name="T"/>.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? FindChild<T>(child);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
