/*
 * Shows a list of custom dialog items that the caller passes when it opens the dialog. On open,
 * the passed list is copied into an observable collection so the view can bind to it.
 */
using System.Collections.ObjectModel;
using GALMEZA.UI.Models.Dialog.CustomItems;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;

public class CustomOptionsDialogViewModel : DialogViewModelBase
{
    private ObservableCollection<ICustomDialogItem> _customItems;

    public ObservableCollection<ICustomDialogItem> CustomItems
    {
        get => _customItems;
        set => SetProperty(ref _customItems, value);
    }

    public CustomOptionsDialogViewModel() : base("Dialog", "")
    { }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // The passed list must not be null, because the ObservableCollection constructor throws on
        // a null source.
        var res = DialogServiceWrapper.GetPassedObject<List<ICustomDialogItem>>(parameters);
        CustomItems = new ObservableCollection<ICustomDialogItem>(res);
    }
}
