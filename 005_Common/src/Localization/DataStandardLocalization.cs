/*
 * Process-wide singleton that loads localized UI strings and property translations from
 * per-culture XML files. DsLanguagePath reads DSLanguages.xml once to learn the configured
 * cultures. UIString and PropertyTranslations ask it for the UI or database folder, use the en-US
 * folder when the culture's file is absent, and turn the file into a case-insensitive dictionary
 * through Localization. Each dictionary is cached after its first non-empty load, and load
 * failures are logged and leave an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using log4net;

namespace Common.Localization
{
    public class DataStandardLocalization
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly DataStandardLocalization _dataStandardLocalization = new DataStandardLocalization();
        private readonly string commonAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        private IDSLanguagePath _dsLanguagePath;
        private Dictionary<string, string> _propertyTranslationsDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private ILocalization _localization;
        private readonly string _dsDirectory;
        private Dictionary<string, string> _uiStringDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private DataStandardLocalization()
        {
            _dsDirectory = Path.Combine(commonAppData, PathHelpers.VDSCommonAppDataPath);
        }

        public Dictionary<string, string> UIString
        {
            get
            {
                // An empty dictionary counts as not loaded, so a file that yields no entries is
                // read again on every access.
                if (_uiStringDictionary.Count != 0)
                {
                    return _uiStringDictionary;
                }
                
                var xmlLoader = new XmlLoader(DsLanguagePath.GetUiLanguagePath() + "\\UIStrings.xml");

                if (!xmlLoader.Exists())
                {
                    // The loader is reused with a new path; its document is not loaded yet, so the
                    // fallback file is the one read.
                    xmlLoader.Path = Path.Combine(_dsDirectory, "en-US\\UIStrings.xml");
                }

                var localization = GetLocalization(xmlLoader);
                if (localization != null)
                {
                    // Keys are the ID attributes of UIString elements and values are their text;
                    // copying into an OrdinalIgnoreCase dictionary makes "save" and "SAVE" find
                    // the same entry.
                    _uiStringDictionary = new Dictionary<string, string>(localization.ToDictionary("UIString", "ID"), StringComparer.OrdinalIgnoreCase);
                }

                return _uiStringDictionary;
            }
            internal set { _uiStringDictionary = value; }
        }

        public Dictionary<string, string> PropertyTranslations
        {
            get
            {
                if (_propertyTranslationsDictionary.Count != 0)
                {
                    return _propertyTranslationsDictionary;
                }

                var xmlLoader = new XmlLoader(DsLanguagePath.GetDbLanguagePath() + "\\PropertyTranslations.xml");

                if (!xmlLoader.Exists())
                {
                    xmlLoader.Path = Path.Combine(_dsDirectory, "en-US\\PropertyTranslations.xml");
                }

                var localization = GetLocalization(xmlLoader);
                if (localization != null)
                {
                    // Same pattern as UIString, but read from the database-language folder and
                    // keyed by the Name attribute of PropertyTranslation elements.
                    _propertyTranslationsDictionary = new Dictionary<string, string>(localization.ToDictionary("PropertyTranslation", "Name"), StringComparer.OrdinalIgnoreCase);
                }

                return _propertyTranslationsDictionary;
            }
        }

        internal IDSLanguagePath DsLanguagePath
        {
            get
            {
                if (_dsLanguagePath != null)
                {
                    return _dsLanguagePath;
                }

                var xmlLoader = new XmlLoader(Path.Combine(commonAppData, _dsDirectory + "Vault\\DSLanguages.xml"));
                var localization = GetLocalization(xmlLoader);

                // If the languages file can't be read, an empty map is used, so both language
                // paths fall back to the current UI culture.
                _dsLanguagePath = new ConfiguredLanguage(localization != null
                    ? localization.ToDictionary("Language_Code", "ID")
                    : new Dictionary<string, string>());

                return _dsLanguagePath;
            }
            set { _dsLanguagePath = value; }
        }

        public static DataStandardLocalization Instance
        {
            get { return _dataStandardLocalization; }
        }

        private ILocalization GetLocalization(IXmlLoader xmlLoader)
        {
            // Reset first so that a failed load returns null instead of the previous call's
            // result.
            _localization = null;
            try
            {
                var xDocument = xmlLoader.GetXDocument();
                _localization = new Localization(xDocument);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            return _localization;
        }
    }
}
