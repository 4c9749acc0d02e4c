/*
 * Names the three item operations: create, import and export.
 */
namespace GALMEZA.UI.Wpf.Enums;

public enum ItemAction
{
    Create,
    Import,
    Export
}
