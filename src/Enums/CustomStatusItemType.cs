/*
 * Kinds of status item, IconLabel or Separator, read through ICustomStatusItem.ItemType.
 */
namespace GALMEZA.UI.Wpf.Enums
{
    public enum CustomStatusItemType
    {
        IconLabel,
        Separator,
    }
}
