/*
 * WPF validation rules for string input, each returning a failure message from Resource or
 * ValidResult. They differ on non-string values: the hex, method-name and trailing-space rules
 * throw InvalidOperationException, while the other two report a failed result.
 */
using GALMEZA.UI.Wpf.Properties;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Validation
{
    public class HexMessageValidationRule : ValidationRule
    {
        public HexMessageValidationRule()
        { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is string str))
                throw new InvalidOperationException("Must be used on string types only");

            try
            {
                // Only ordinary spaces are removed, so tabs fail as non-hex; the character check
                // runs before the length check. Example: "0A 1" becomes "0A1", passes the first
                // test and fails on odd length 3. An empty string passes both.
                string s = str.Replace(" ", "");
                if (!string.IsNullOrEmpty(Regex.Match(s, "[^a-fA-F0-9]+").Value))
                    return new ValidationResult(false, Resource.ValidationHexNumbersOnly);
                if ((s.Length % 2) != 0)
                    return new ValidationResult(false, Resource.ValidationHexMessage);
            }
            catch (Exception ex)
            {
                // Turns any exception from the checks into a failed result carrying its message.
                return new ValidationResult(false, ex.Message);
            }

            return ValidationResult.ValidResult;
        }
    }

    public class MethodNameValidationRule : ValidationRule
    {
        /// <summary>
        /// Fails on any non-word character anywhere or on a leading digit: "1abc" and "my name"
        /// fail, "a_b1" passes.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is string stringValue))
                throw new InvalidOperationException("Must be used on string types only.");
            else if (string.IsNullOrEmpty(stringValue))
                return new ValidationResult(false, Resource.ValidationEmptyString);
            else if (Regex.IsMatch(stringValue, @"(^(\W|\d))|(\W)", RegexOptions.IgnoreCase))
                return new ValidationResult(false, Resource.ValidationMethodName);
            else
                return ValidationResult.ValidResult;
        }
    }

    public class NoSpacesValidation : ValidationRule
    {
        /// <summary>
        /// Empty is accepted before trimming, but a whitespace-only value such as "   " trims to
        /// empty and fails; inner spaces, as in "a b", pass.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is string stringValue))
                return new ValidationResult(false, Resource.ValidationEmptyString);
            else if (string.IsNullOrEmpty(stringValue))
                return ValidationResult.ValidResult;
            stringValue = stringValue.Trim();
            if (!string.IsNullOrWhiteSpace(stringValue))
                return ValidationResult.ValidResult;
            else
                return new ValidationResult(false, Resource.ValidationEmptyString);
        }
    }

    public class NotEmptyStringValidationRule : ValidationRule
    {
        public NotEmptyStringValidationRule()
        { }

        /// <summary>
        /// Null or non-string fails; only the empty string is rejected, so whitespace such as " "
        /// passes.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is string stringValue))
                return new ValidationResult(false, Resource.ValidationEmptyString);
            else if (!string.IsNullOrEmpty(stringValue))
                return ValidationResult.ValidResult;
            else
                return new ValidationResult(false, Resource.ValidationEmptyString);
        }
    }

    public class TraillingSpaceValidationRule : ValidationRule
    {
        /// <summary>
        /// \s also matches tabs and line breaks; only whitespace at the end is rejected, leading
        /// whitespace passes.
        /// </summary>
        private Regex TrailingSpaceRegex = new Regex(@"\s+$", RegexOptions.Compiled);
        
        public TraillingSpaceValidationRule()
        { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!(value is string str))
                throw new InvalidOperationException("Must be used on string types only");

            if (TrailingSpaceRegex.IsMatch(str))
            {
                return new ValidationResult(false, Resource.ValidationTrailingSpace);
            }

            return ValidationResult.ValidResult;
        }
    }
}
