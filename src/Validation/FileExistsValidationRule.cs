/*
 * Validates in WPF bindings that a string names an existing file. An empty string counts as valid,
 * and any non-string value, null included, throws as a usage error.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Validation;

/// <summary>
/// Valida que que el archivo exista, espera una cadena como esta "C:\Users\User\ejemplo.txt"
/// </summary>
public class FileExistsValidationRule : ValidationRule
{
    /// <inheritdoc />
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        var stringValue = value as string;

        if (stringValue == null)
        {
            throw new InvalidOperationException("Must be used on string types only");
        }

        // Empty input passes, so a field left blank is not flagged; only filled-in text is checked
        // against the disk.
        if (string.IsNullOrEmpty(stringValue))
        {
            return ValidationResult.ValidResult;
        }

        try
        {
            return File.Exists(stringValue) ? ValidationResult.ValidResult : new ValidationResult(false, "Invalid path");
        }
        catch(Exception e)
        {
            return new ValidationResult(false, e.Message);
        }
    }
}
