namespace GALMEZA.UI.Wpf.Models.Vim;

/// <summary>
/// Describes the result of a match operation.
/// </summary>
public enum VimMatch
{
    /// <summary>
    /// There was no match.
    /// </summary>
    None = 0,
    /// <summary>
    /// The match operation determined a partial match. Use this to suppress superfluous input.
    /// </summary>
    Partial = 1,
    /// <summary>
    /// The match operation determined a full match.
    /// </summary>
    Full = 2
}
