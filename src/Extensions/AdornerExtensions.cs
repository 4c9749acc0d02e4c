/*
 * Removes every adorner attached to one element. Either the caller supplies the adorner layer, or
 * it is found from the element. The methods return quietly when there is no layer or no adorners.
 */
using System.Windows;
using System.Windows.Documents;

namespace GALMEZA.UI.Wpf.Extensions;

public static class AdornerExtensions
{
    public static void ClearAdorners(this AdornerLayer adornerLayer, FrameworkElement frameworkElement)
    {
        Clear(adornerLayer, frameworkElement);
    }

    public static void ClearAdorners(this FrameworkElement frameworkElement)
    {
        AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(frameworkElement);
        if (adornerLayer is null)
        {
            return;
        }

        Clear(adornerLayer, frameworkElement);
    }

    private static void Clear(AdornerLayer adornerLayer, FrameworkElement frameworkElement)
    {
        // GetAdorners returns null when the element has no adorners. The returned array lets the
        // loop remove from the layer while iterating.
        Adorner[] adorners = adornerLayer.GetAdorners(frameworkElement);
        if (adorners is null)
        {
            return;
        }

        foreach (Adorner adorner in adorners)
        {
            adornerLayer.Remove(adorner);
        }
    }
}
