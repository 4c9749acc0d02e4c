using System;
using System.Windows;
using GALMEZA.UI.Wpf.Services;
using Prism.Commands;
using Prism.Common;
using Prism.Dialogs;
using Prism.Mvvm;
using GALMEZA.UI.Wpf.Services.Dialog;

namespace GALMEZA.UI.Wpf.ViewModels.Base;

/// <summary>
/// Base de un dialogo para establecer un resultado.
/// </summary>
public class DialogViewModelBase : BindableBase, IDialogViewModel
{
    private string _message;
    private string _title;
    private CharacterCasingWrapper _casing;

    public DelegateCommand<string> CloseDialogCommand { get; set; }

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public CharacterCasingWrapper CharacterCasing
    {
        get => _casing;
        set => SetProperty(ref _casing, value);
    }

    /// <summary>
    /// Returned by CanCloseDialog, which Prism checks before it closes the dialog. False keeps the
    /// dialog open.
    /// </summary>
    public bool CanClose { get; set; }

    public DialogCloseListener RequestClose { get; }

    public DialogViewModelBase(string title = "Dialog", string message = "")
    {
        Title = title;
        Message = message;
        CanClose = true;
        CloseDialogCommand = new DelegateCommand<string>(CloseDelegate);
        // Dialog text defaults to upper case until a subclass or binding changes it.
        CharacterCasing = CharacterCasingWrapper.Upper;
    }

    /// <summary>
    /// Close Specific Dialog with result.
    /// </summary>
    /// <param name="result">Dialog result</param>
    protected virtual void Close(ButtonResult result)
    {
        Close(new DialogResult(result));
    }

    /// <summary>
    /// Close view
    /// </summary>
    /// <param name="dialogResult"></param>
    public virtual void Close(IDialogResult dialogResult)
    {
        // RequestClose has to run on the UI thread. From other threads, Dispatcher.Invoke blocks
        // the caller until the close has run.
        if (Application.Current.Dispatcher.CheckAccess())
        {
            RequestClose.Invoke(dialogResult);
            return;
        }
        Application.Current.Dispatcher.Invoke(() => { RequestClose.Invoke(dialogResult); });
    }

    /// <summary>
    /// Close specific dialog with an especific result
    /// </summary>
    /// <param name="param">String that represents the button that was pressed</param>
    private void Close(string param)
    {
        Close(Enum.Parse<ButtonResult>(param));
    }

    /// <summary>
    /// Hook run before the dialog closes. Accepted is true only for an OK result.
    /// </summary>
    public virtual void OnClosing(bool Accepted)
    {
        return;
    }

    public virtual void Testing()
    {
        return;
    }

    /// <summary>
    /// A null or empty parameter closes with None and skips OnClosing. Any other value must name a
    /// ButtonResult, such as "OK" or "Cancel", or Enum.Parse throws.
    /// </summary>
    public virtual void CloseDelegate(string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            Close(ButtonResult.None);
            return;
        }
        var result = Enum.Parse<ButtonResult>(param);
        OnClosing(result == ButtonResult.OK);
        Close(result);
    }

    /// <summary>
    /// Funcion para habilitar o deshabilitar un boton de cancelar en el dialogo.
    /// </summary>
    /// <returns>!Cancela el resultado del dialogo.</returns>
    public virtual bool CanCloseDialog()
    {
        return CanClose;
    }

    /// <summary>
    /// Funcion llamada cuando el dialogo es cerrado.
    /// </summary>
    public virtual void OnDialogClosed()
    {
        return;
    }

    /// <summary>
    /// Codigo que se ejecuta cuando se invoca a el disparo de este dialogo.
    /// </summary>
    /// <param name="parameters">Parametros enviados desde el disparo del dialogo.</param>
    public virtual void OnDialogOpened(IDialogParameters parameters)
    {
        // Both values are overwritten on every open, replacing whatever the constructor set.
        Title = parameters.GetValue<string>(DialogParameterStrings.TitleParamName);
        Message = parameters.GetValue<string>(DialogParameterStrings.MessageParamName);
    }
}
