/*
 * Adds a case-insensitive wildcard match on strings where "*" matches any run and "?" one
 * character, so "Boss*" matches "boss-extrude1".
 */
using System;
using System.Text.RegularExpressions;

namespace SW_API
{
    public static class StringExtensions
    {
        public static bool Like(this string str, string pattern)
        {
            return new Regex(
                "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline
            ).IsMatch(str);
        }
    }
}
