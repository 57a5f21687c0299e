/*
 * Resolves the database and UI language folders from a culture map keyed "DB" and "UI". When a key
 * is missing or empty, it falls back to the current UI culture. Both paths sit directly under the
 * data-standard folder in the common application data directory.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Common;

namespace Common.Localization
{
    internal class ConfiguredLanguage : IDSLanguagePath
    {
        /// <summary>
        /// Culture names by key; only the "DB" and "UI" entries are read.
        /// </summary>
        private readonly Dictionary<string, string> _dictionary;
        private readonly string DsDirectory;
        private readonly string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);

        public ConfiguredLanguage(Dictionary<string, string> dictionary)
        {
            _dictionary = dictionary;
            DsDirectory = Path.Combine(commonAppData, PathHelpers.VDSCommonAppDataPath);
        }

        public override string GetDbLanguagePath()
        {
            string dbCulture;
            var success = _dictionary.TryGetValue("DB", out dbCulture);
            if (!success || string.IsNullOrEmpty(dbCulture))
            {
                dbCulture = CultureInfo.CurrentUICulture.Name;
            }

            // Example: with no "DB" entry and UI culture de-DE, the result is the data-standard
            // folder followed by \de-DE.
            return Path.Combine(DsDirectory, dbCulture);
        }

        public override string GetUiLanguagePath()
        {
            string uiCulture;
            var success = _dictionary.TryGetValue("UI", out uiCulture);
            if (!success || string.IsNullOrEmpty(uiCulture))
            {
                uiCulture = CultureInfo.CurrentUICulture.Name;
            }

            return Path.Combine(DsDirectory, uiCulture);
        }
    }
}
