/*
 * Describes one toolbar button for binding: content, header, tooltip, access key and a command
 * with an optional parameter. Only Content, Header and Tooltip raise change notifications.
 */
using Prism.Mvvm;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Models
{
    public class ToolbarItemModel : BindableBase
    {
        private string _tooltip;
        private string _header;
        private object _content;

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public string Tooltip
        {
            get => _tooltip;
            set => SetProperty(ref _tooltip, value);
        }

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);

        }

        public object Content
        {
            get => _content;
            set => SetProperty(ref _content, value);

        }

        public string AccessKey { get; set; }

        /// <summary>
        /// CommandParameter is not set here and stays null until assigned.
        /// </summary>
        public ToolbarItemModel(object content, string header, ICommand cmd, string tooltip = "", string accessKey = "")
        {
            Content = content;
            Command = cmd;
            Tooltip = tooltip;
            Header = header;
            AccessKey = accessKey;
        }
    }
}
