using GALMEZA.MVVM;
using GALMEZA.UI.Wpf.Services;

namespace GALMEZA.UI.Wpf.Models.DialogOptions
{
    /// <summary>
    ///     Represents a check box option for a dialog.
    /// </summary>
    public class DialogBoolOption : BindableBase, ICustomDialogOption
    {
        private string _description;
        private bool _value;

        /// <summary>
        ///     Our description value displayed for this option.
        /// </summary>
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        ///     Our boolean value.
        /// </summary>
        public bool Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        /// <summary>
        /// Fixed key naming the template used to show this option.
        /// </summary>
        public string TemplateName => "BoolOptionTemplate";

        /// <summary>
        /// Description and initial checked state are set here and stay bindable afterwards.
        /// </summary>
        public DialogBoolOption(string desc, bool value)
        {
            Description = desc;
            Value = value;
        }
    }
}
