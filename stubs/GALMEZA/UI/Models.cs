// Stand-in for the maker's UI models (GALMEZA.UI.Models and .Dialog.CustomItems): the known view kinds, search item kinds and custom dialog items.
namespace GALMEZA.UI.Models
{
    /// <summary>
    /// Names that stand for the same document view share one value, so an item opened under one
    /// name is closed and shown under the others.
    /// </summary>
    public enum KnownViewTypes
    {
        Custom,
        Pane,
        State,
        Camera,
        Preset,
        Color,
        ScriptEditor,
        ScriptDocument = ScriptEditor,
        ScriptViewModel = ScriptEditor,
        ExtensionFormViewModel = ScriptEditor,
        Script = ScriptEditor,
        DataTable,
        DataTableViewModel = DataTable,
        Method,
        MethodViewModel = Method,
        VsDocument,
        VisionScriptViewModel = VsDocument,
        VisionScriptTable = VsDocument,
        LightingControllerDocument,
        LightingController = LightingControllerDocument,
        LightingPatternDocument,
        Pattern = LightingPatternDocument,
        LightingSceneDocument,
        SceneViewModel = LightingSceneDocument,
        Scene = LightingSceneDocument
    }

    public enum SearchItemType
    {
        ItemListItem,
        Pane,
        Settings,
        Command
    }
}

namespace GALMEZA.UI.Models.Dialog.CustomItems
{
    public enum CustomDialogItemType
    {
        ToggleSwitch,
        CheckBox,
        TextBox,
        ComboBox,
        Button,
        Label
    }

    /// <summary>
    /// One row of a custom options dialog; ItemType picks its template.
    /// </summary>
    public interface ICustomDialogItem
    {
        CustomDialogItemType ItemType { get; }
    }
}
