/*
 * Backs a dialog drop-down: a list of text options and the selected one, with TemplateName naming
 * the template that renders it.
 */
using GALMEZA.MVVM;
using GALMEZA.UI.Wpf.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALMEZA.UI.Wpf.Models.DialogOptions
{
    /// <summary>
    ///     Represents a drop down list to select an option.
    /// </summary>
    public class DialogItemListOption : BindableBase, ICustomDialogOption
    {
        private ObservableCollection<string> _options;
        private string _selectedOption;

        public ObservableCollection<string> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        public string SelectedOption
        {
            get => _selectedOption;
            set => SetProperty(ref _selectedOption, value);
        }

        public string TemplateName => "ItemListOptionTemplate";

        public DialogItemListOption(IEnumerable<string> items, int selectedIndex = 0)
        {
            // Starts empty so SelectedOption is not null when no items are given or the index is
            // too large.
            SelectedOption = "";
            Options = new ObservableCollection<string>(items);

            // Example: three items with selectedIndex 5 leave SelectedOption empty; with
            // selectedIndex 1 it becomes the second item.
            if (Options.Count > 0 && selectedIndex < Options.Count)
            {
                SelectedOption = Options[selectedIndex];
            }
        }
    }
}
