// Stand-in for MWindowLib's tree helper (GALMEZA.UI.MWindowLib.Controls): finds a visual child by type and name
using System.Windows;
using System.Windows.Media;

namespace GALMEZA.UI.MWindowLib.Controls
{
    public static class TreeHelper
    {
        /// <summary>
        /// Depth-first search for the first visual child of type <typeparamref name="T"/>, named
        /// <paramref name="childName"/> unless that is null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (childName == null || (child as FrameworkElement)?.Name == childName))
                    return found;
                found = FindChild<T>(child, childName);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
