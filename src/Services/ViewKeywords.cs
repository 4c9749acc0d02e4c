/*
 * String constants naming document view kinds, each value ending in Document. Being const, the
 * values are compiled into every referencing assembly, so a change needs those assemblies rebuilt.
 */
namespace GALMEZA.UI.Wpf.Services;

public static class ViewKeywords
{
    public const string ScriptViewName = "ScriptDocument";
    public const string DataTableViewName = "DataTableDocument";
    public const string MethodViewName = "MethodDocument";
    public const string VisionScriptViewName = "VisionScriptDocument";
    /// <summary>
    /// These names drop the ViewName suffix used above, but the values follow the same Document
    /// pattern.
    /// </summary>
    public const string VisionLightingController = "LightingControllerDocument";
    public const string VisionLightingScene = "SceneDocument";
    public const string VisionLightingPattern = "PatternDocument";
    public const string ScriptCompareViewName = "ScriptCompareDocument";
    public const string StateDocumentKeyword = "StateDocument";
}
