namespace GALMEZA.UI.Wpf.Models.Vim;

/// <summary>
/// This record class provides a container for metadata around the execution of a command including argument parameterisation and optional parameters
/// </summary>
/// <param name="Mapping">String token for the command or default Id identifier</param>
/// <param name="Count">Provides numeric repeats of the command</param>
/// <param name="Parameter">Object parameter pass to the command manager</param>
public sealed record VimCommandContext(string Mapping, int Count, object Parameter);
