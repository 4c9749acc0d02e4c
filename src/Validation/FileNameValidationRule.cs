/*
 * Validates a bare file name. Non-string values throw, blank or whitespace-only text fails with
 * one message, and text holding a forbidden character fails with another.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using GALMEZA.UI.Wpf.Properties;

namespace GALMEZA.UI.Wpf.Validation;

/// <summary>
/// Regla para validar un nombre de archivo sin extension
/// </summary>
public class FileNameValidationRule : ValidationRule
{
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        var stringValue = value as string;

        if (stringValue == null)
        {
            throw new InvalidOperationException("Must be used on string types only");
        }

        if (string.IsNullOrWhiteSpace(stringValue))
        {
            return new ValidationResult(false, Resource.ValidationEmptyString);
        }

        // The dot is among the forbidden characters, so "informe" passes while "informe.txt"
        // fails, as does any text containing \ / : * ? " < > |.
        if (!Regex.IsMatch(stringValue, @"^[^\\\/\:\*\?""\<\>\|\.]*$"))
        {
            return new ValidationResult(false, Resource.ValidationPathName);
        }

        return ValidationResult.ValidResult;
    }
}
