/*
 * Resolves keys prefixed with _XLTN_ through the shared property translation table, e.g.
 * "_XLTN_Title" looks up "Title"; unprefixed keys and missing entries return the key unchanged.
 */
using Common.Localization;

namespace Common
 {
    public static class TranslationExtensions
    {
        public static string Translate(this string key)
        {
            if (!key.StartsWith("_XLTN_"))
                return key;
            string value;
            var status = DataStandardLocalization.Instance.PropertyTranslations.TryGetValue(
                key.Substring("_XLTN_".Length), out value);
            if (!status)
                return key;
            return value;
        }
    }
}
