/*
 * Status item contract: its CustomStatusItemType kind plus a settable visibility flag.
 */
using GALMEZA.UI.Wpf.Enums;

namespace GALMEZA.UI.Wpf.Interfaces
{
    public interface ICustomStatusItem
    {
        CustomStatusItemType ItemType { get; set; }
        bool IsVisible { get; set; }
    }
}
