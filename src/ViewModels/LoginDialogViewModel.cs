/*
 * Login dialog with a fixed list of two users, where the first user is selected when the dialog
 * opens. LoginCommand writes a line to the console and closes the dialog with OK, with no
 * parameters. The selected user and the password stay on the view model.
 */
using System.Collections.ObjectModel;
using GALMEZA.MVVM;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Commands;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;

public class LoginDialogViewModel : DialogViewModelBase
{
    private ObservableCollection<ObjectWrapperModel> _userCol;
    private ObjectWrapperModel _selectedUser;
    private string _unsafePassword;

    public ObservableCollection<ObjectWrapperModel> UserCol
    {
        get => _userCol;
        set => SetProperty(ref _userCol, value);
    }

    public ObjectWrapperModel SelectedUser
    {
        get => _selectedUser;
        set => SetProperty(ref _selectedUser, value);
    }

    public string UnsafePassword
    {
        get => _unsafePassword;
        set => SetProperty(ref _unsafePassword, value);
    }

    public DelegateCommand LoginCommand { get; set; }


    public LoginDialogViewModel() : base("Dialog", "")
    {
        // Set after the base constructor, so this title replaces the "Dialog" title passed to it.
        Title = "User Login";
        UnsafePassword = string.Empty;
        LoginCommand = new DelegateCommand(Login);
    }

    private void Login()
    {
        Console.WriteLine("Password");
        // Returns only OK; nothing the user entered goes into the result.
        Close(new DialogResult(ButtonResult.OK));
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        // The list is rebuilt on every open, so a reused instance starts each time with the first
        // user selected.
        UserCol =
        [
            new ObjectWrapperModel("Admin", "Admin"),
            new ObjectWrapperModel("demouser", "SuperAdmin")
        ];
        SelectedUser = UserCol.First();
    }
}
