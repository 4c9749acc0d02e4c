/*
 * Status bar separator carrying only visibility and the Separator type tag.
 */
using GALMEZA.UI.Wpf.Enums;

namespace GALMEZA.UI.Wpf.StatusBar;

public class SeparatorItem : CustomStatusBarItemBase {
    public SeparatorItem(bool isVisible = true)
        :base(isVisible,CustomStatusItemType.Separator) {
    }
}
