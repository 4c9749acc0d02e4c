namespace GALMEZA.UI.Wpf.Rules
{
    /// <summary>
    /// Picks the validation rule (src/Validation) that an input dialog applies to its text.
    /// </summary>
    public enum InputValidationRule
    {
        Any,
        None,
        NoValidation,
        NotEmpty,
        NoSpaces,
        TrailingSpace,
        FileName,
        FileExists,
        DiskPath,
        HexMessage,
        MethodName
    }
}
