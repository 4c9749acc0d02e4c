/*
 * The view model for a preset edit dialog. When the dialog opens, it takes a
 * ChromaConfigDescriptor from the dialog parameters and exposes it for binding. When it closes, it
 * returns that same object under the same key, together with the chosen button result.
 */
using GALMEZA.Hardware.Models;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;

namespace GALMEZA.UI.Wpf.ViewModels;

[SupportedOSPlatform("windows")]
public class ChromaPresetEditDialogViewModel : DialogViewModelBase
{
    public ChromaConfigDescriptor ChromaConfig { get => _chromaConfig; set => SetProperty(ref _chromaConfig, value); }
    private ChromaConfigDescriptor _chromaConfig;

    public List<ChromaFXType> ChromaFxs { get => _chromaFxs; set => SetProperty(ref _chromaFxs, value); }
    private List<ChromaFXType> _chromaFxs;

    #region Methods
    public ChromaPresetEditDialogViewModel() : base("Preset", "")
    {
        // Built once in the constructor, so the list holds every ChromaFXType member in enum
        // declaration order.
        ChromaFxs = Enum.GetValues(typeof(ChromaFXType)).Cast<ChromaFXType>().ToList();
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        ChromaConfig = parameters.GetValue<ChromaConfigDescriptor>(DialogParameterStrings.ObjectParamName);
    }

    public override void CloseDelegate(string param)
    {
        // Enum.Parse throws unless param exactly names a ButtonResult member, so each close
        // button's parameter string must match a member name.
        DialogResult r = new DialogResult(Enum.Parse<ButtonResult>(param));
        r.Parameters.Add(DialogParameterStrings.ObjectParamName, ChromaConfig);
        base.Close(r);
    }

    #endregion
}
