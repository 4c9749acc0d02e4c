/*
 * Three searcher options: toggling whole-word matching, toggling case matching, and showing
 * advanced settings.
 */
namespace GALMEZA.UI.Wpf.ItemSearcher;

public enum SearcherOption
{
    ToggleMatchWholeWord,
    ToggleMatchCase,
    ShowAdvanced
}
