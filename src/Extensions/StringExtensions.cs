/*
 * Upper- or lower-cases only the first character of a string, returning an empty string for both
 * null and empty input, so callers never receive null.
 */
using System;
using System.Linq;

namespace Norrador.Core.Analyzers.Extensions
{
    public static class StringExtensions
    {
        public static string FirstToUpper(this string text)
        {
            if (String.IsNullOrEmpty(text))
                return string.Empty;
            // Char.ToUpper uses the current culture, and Substring(1) keeps the rest as is, e.g.
            // "name" becomes "Name".
            return Char.ToUpper(text.First()) + text.Substring(1);
        }
        
        public static string FirstToLower(this string text)
        {
            if (String.IsNullOrEmpty(text))
                return string.Empty;
            return Char.ToLower(text.First()) + text.Substring(1);
        }
    }
}
