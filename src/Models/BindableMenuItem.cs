/*
 * Holds one menu entry for binding: a header, a command and optional child entries, so menus of
 * any depth are built from nested instances. Header and SubItems raise change notifications
 * through SetProperty, while Command is a plain property.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    ///     Represents an item in a Window Menu bar item.
    /// </summary>
    public class BindableMenuItem : BindableBase
    {
        #region -------------------- FIELDS / PROPERTIES --------------------

        private string _header;
        private ObservableCollection<BindableMenuItem> _subItems;

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public DelegateCommand Command { get; set; }

        public ObservableCollection<BindableMenuItem> SubItems
        {
            get => _subItems;
            set => SetProperty(ref _subItems, value);
        }

        #endregion
    }
}
