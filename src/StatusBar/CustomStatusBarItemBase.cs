/*
 * Base for status bar entries: a fixed type tag that CustomStatusItemTemplateSelector switches on,
 * plus a visibility flag that notifies bindings when it changes.
 */
using GALMEZA.UI.Wpf.Enums;
using GALMEZA.UI.Wpf.Interfaces;

using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.StatusBar;

public class CustomStatusBarItemBase : BindableBase,ICustomStatusItem {
    private bool _isVisible;

    // Common base
    public bool IsVisible {
        get => _isVisible;
        // SetProperty raises PropertyChanged only when the new value differs from the stored one.
        set => SetProperty(ref _isVisible, value);
    }

    public CustomStatusItemType ItemType {
        get;
        set;
    }

    public CustomStatusBarItemBase(bool isVisible, CustomStatusItemType type) {
        ItemType = type;
        IsVisible = isVisible;
    }
}
