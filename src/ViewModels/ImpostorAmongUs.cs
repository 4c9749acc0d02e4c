/*
 * A bindable in-memory user record implementing IUser. Each property setter goes through Prism's
 * SetProperty, which raises change notification only when the value differs.
 */
using GALMEZA.CommonModels;
using GALMEZA.CommonModels.Interfaces;
using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.ViewModels;
#region ImpostorAmongUs

public class ImpostorAmongUs : BindableBase, IUser
{
    #region Private fields

    private int _id;
    private string _email;
    /// <summary>
    /// Password is the only nullable field. It stays null until assigned, for example by
    /// UserSettingsViewModel.SetNewPassword.
    /// </summary>
    private string? _password;
    private WorkerUserLevel _level;
    private string _name;
    #endregion

    #region Properties

    public int Id 
    { 
        get => _id; 
        set => SetProperty(ref _id, value); 
    }

    public string Email 
    { 
        get => _email; 
        set => SetProperty(ref _email, value); 
    }

    public string? Password 
    { 
        get => _password; 
        set => SetProperty(ref _password, value); 
    }

    public WorkerUserLevel AccessLevel 
    { 
        get => _level; 
        set => SetProperty(ref _level, value); 
    }

    public string Name 
    { 
        get => _name; 
        set => SetProperty(ref _name, value);
    }
    #endregion
}

#endregion
