/*
 * Settings page for users that holds an editable user list, the selectable access levels and the
 * settings manager's access-zone minimum levels. Commands add a user with the next free id, remove
 * the selected user, and set a password through the new-login dialog. All changes stay in the
 * in-memory collection.
 */
using GALMEZA.UI.Wpf.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GALMEZA.CommonModels;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.Settings;
using GALMEZA.Settings.Manager;
using GALMEZA.Settings.Models;
using Prism.Commands;

namespace GALMEZA.UI.Wpf.ViewModels;

public class UserSettingsViewModel : SettingsModuleBase
{
    private readonly DialogServiceWrapper _dialogServiceWrapper;
    private readonly SettingsManager _settingsManager = SettingsManager.Instance;
    private List<WorkerUserLevel> _userLevels;
    private ObservableCollection<IUser> _users;
    private Dictionary<string, AccessZoneSettings> _minLevels;

    #region Properties

    public List<WorkerUserLevel> UserLevels
    {
        get => _userLevels;
        set => SetProperty(ref _userLevels, value);
    }

    public ObservableCollection<IUser> Users
    {
        get => _users;
        set => SetProperty(ref _users, value);
    }

    public Dictionary<string, AccessZoneSettings> MinLevels
    {
        get => _minLevels;
        set => SetProperty(ref _minLevels, value);
    }

    public IUser SelectedUser { get; set; }

    #endregion

    #region Commands

    public DelegateCommand AddUserCommand { get; }
    public DelegateCommand DeleteUserCommand { get; }
    public DelegateCommand<object> SetNewPasswordCommand { get; set; }

    #endregion

    #region Constructor

    public UserSettingsViewModel(DialogServiceWrapper dialogServiceWrapper) : base("Users")
    {
        _dialogServiceWrapper = dialogServiceWrapper;
        // DisabledUser is left out of the choices, even though the seeded User 4 holds that level.
        UserLevels = Enum.GetValues<WorkerUserLevel>().Where(x => x != WorkerUserLevel.DisabledUser).ToList();
        // The user list is built in memory here and is not read from the settings manager. No
        // password is built in; each one is set through SetNewPasswordCommand.
        Users = new ObservableCollection<IUser>
        {
            new ImpostorAmongUs { Id = 0, Name = "User 0", AccessLevel = WorkerUserLevel.Operator },
            new ImpostorAmongUs { Id = 1, Name = "User 1", AccessLevel = WorkerUserLevel.Technician },
            new ImpostorAmongUs { Id = 2, Name = "User 2", AccessLevel = WorkerUserLevel.Owner },
            new ImpostorAmongUs { Id = 3, Name = "User 3", AccessLevel = WorkerUserLevel.Manager },
            new ImpostorAmongUs { Id = 4, Name = "User 4", AccessLevel = WorkerUserLevel.DisabledUser }
        };
        // MinLevels is the settings manager's access-zone dictionary, keyed by zone name string.
        MinLevels = _settingsManager.AccessZonesSettings;
        AddUserCommand = new DelegateCommand(AddUser);
        DeleteUserCommand = new DelegateCommand(DeleteUser);
        SetNewPasswordCommand = new DelegateCommand<object>(SetNewPassword);
    }

    #endregion

    #region Commands Callbacks

    private void AddUser()
    {
        // The next id is the highest ImpostorAmongUs id plus one, or 0 when there are none; seeded
        // ids 0–4 give 5. Users of other IUser types are not counted.
        var id = Users.OfType<ImpostorAmongUs>().Select(u => u.Id).DefaultIfEmpty(-1).Max() + 1;
        // A new user starts as Operator, with no password set.
        Users.Add(new ImpostorAmongUs { Id = id, Name = $"User {id}", AccessLevel = WorkerUserLevel.Operator });
    }

    private void DeleteUser()
    {
        // Removes by reference. A null or absent SelectedUser leaves the list unchanged.
        Users.Remove(SelectedUser);
    }

    private void SetNewPassword(object obj)
    {
        // The command parameter must be the user itself; anything else throws instead of being
        // ignored.
        if (obj is not IUser user)
            throw new ArgumentException("Object is not a valid user.", nameof(obj));
        // The result is read as soon as Raise returns, with a caption naming the user.
        var res = _dialogServiceWrapper.Raise(SupportedDialogs.NewLoginInfo, new DialogRaiseParameters($"Change password for \"{user.Name}\"", ""));
        if (res.Accepted)
        {
            // The new password is read from the dialog's parameters. A blank value throws and
            // keeps the old password, while a dialog that is not accepted changes nothing.
            var newPassword = res.DialogResult.Parameters.GetValue<string>(DialogParameterStrings.NewPasswordParamName);
            if (string.IsNullOrWhiteSpace(newPassword))
                throw new InvalidOperationException("New password is empty.");
            user.Password = newPassword;
        }
    }
    #endregion
}
