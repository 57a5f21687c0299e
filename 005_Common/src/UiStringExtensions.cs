/*
 * Looks up UI strings written as $UIString[key] in the shared localization table, returning the
 * text found there.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common.Localization;

namespace Common
{
    public static class UiStringExtensions
    {
        public static string Localize(this string key)
        {
            // The prefix check is case-sensitive, and any string without the prefix, such as plain
            // text, is returned unchanged.
            if (!key.StartsWith("$UIString"))
                return key;
            string value;
            // Captures the text inside the first pair of square brackets, e.g. "$UIString[LBL12]"
            // gives "LBL12".
            var match = Regex.Match(key, @"\[([^]]*)\]");
            var s = match.Groups[1].Value;
            var status = DataStandardLocalization.Instance.UIString.TryGetValue(s, out value);
            
            if (!status)
                return key;
            return value;
        }

        /// <summary>
        /// Does the same lookup, but an unprefixed key or a missing entry yields customValue
        /// instead of the key itself.
        /// </summary>
        public static string Localize(this string key, string customValue)
        {
            if (!key.StartsWith("$UIString"))
                return customValue;
            string value;
            var match = Regex.Match(key, @"\[([^]]*)\]");
            string s = match.Groups[1].Value;
            var status = DataStandardLocalization.Instance.UIString.TryGetValue(s, out value);
            if (!status)
                return customValue;
            return value;
        }

        /// <summary>
        /// Returns null for a missing key rather than throwing.
        /// </summary>
        public static string TryGetUiString(this Dictionary<string, string> uiStrings, string key)
        {
            string value;
            return uiStrings.TryGetValue(key, out value) ? value : null;
        }
    }
}
