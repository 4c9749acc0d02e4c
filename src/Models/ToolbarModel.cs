/*
 * Groups a named set of toolbar item models for binding; replacing the name or the whole item
 * collection raises a change notification.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace GALMEZA.UI.Wpf.Models
{
    public class ToolbarModel : BindableBase
    {
        private string _name;
        private ObservableCollection<ToolbarItemModel> _items;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public ObservableCollection<ToolbarItemModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        /// <summary>
        /// The collection passed in is kept as given, not copied.
        /// </summary>
        public ToolbarModel(string name, ObservableCollection<ToolbarItemModel> items)
        {
            Name = name;
            Items = items;
        }
    }
}
