// Stand-in for the maker's extension methods (GALMEZA.Extensions): string parsing and casing.
using System;
using System.Globalization;

namespace GALMEZA.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Parses with the invariant culture; throws on bad input.
        /// </summary>
        public static T Parse<T>(this string value) where T : IParsable<T> =>
            T.Parse(value, CultureInfo.InvariantCulture);

        public static bool TryParse<T>(this string value, out T result) where T : IParsable<T> =>
            T.TryParse(value, CultureInfo.InvariantCulture, out result);

        public static string FirstCharToUpper(this string value) =>
            string.IsNullOrEmpty(value) ? value : char.ToUpperInvariant(value[0]) + value[1..];
    }
}
