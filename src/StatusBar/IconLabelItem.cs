/*
 * Status bar entry showing a label and an optional icon of any object type, tagged IconLabel so
 * the status template selector gives it the icon-label template.
 */
namespace GALMEZA.UI.Wpf.StatusBar;


using GALMEZA.UI.Wpf.Enums;

public class IconLabelItem : CustomStatusBarItemBase {
    private string _label;
    private object? _icon;

    public string Label {
        get => _label;
        set => SetProperty(ref _label, value);
    }

    public object? Icon {
        get => _icon;
        set => SetProperty(ref _icon, value);
    }

    public IconLabelItem(string label, object? icon, bool isVisible = true)
        :base(isVisible, CustomStatusItemType.IconLabel) {
        Label = label;
        Icon = icon;
    }
}
