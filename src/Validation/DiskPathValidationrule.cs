/*
 * Validates in WPF bindings that a string is an absolute path rooted at a drive or a UNC share;
 * any exception while matching becomes a failed result with its message.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using GALMEZA.UI.Wpf.Properties;

namespace GALMEZA.UI.Wpf.Validation;

public class DiskPathValidationrule: ValidationRule
{
    public override ValidationResult Validate(object? value, CultureInfo cultureInfo)
    {
        var stringValue = value as string;

        if (stringValue == null)
        {
            throw new InvalidOperationException("Must be used on string types only");
        }
        
        try
        {
            // Accepts "C:\Users\ejemplo" but rejects "C:" and "\\srv\share" (no trailing
            // backslash), as well as any segment holding \ / : * ? " < > |.
            string pattern = @"^(?:[a-zA-Z]:\\|\\\\[^\\\/:*?""<>|]+\\[^\\\/:*?""<>|]+\\)(?:[^\\\/:*?""<>|]+\\)*[^\\\/:*?""<>|]*$";
            return Regex.IsMatch(stringValue, pattern) ?
                ValidationResult.ValidResult :
                new ValidationResult(false, Resource.InvalidPath);
        }
        catch(Exception e)
        {
            return new ValidationResult(false, e.Message);
        }
    }
}
