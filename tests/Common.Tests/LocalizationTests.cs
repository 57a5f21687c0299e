/*
 * Checks that the localization singleton reads UI strings and property translations from whatever
 * folder its language-path object names, here a fresh folder under the temp path.
 */
using System.Collections.Generic;
using System.IO;
using Common.Localization;
using Xunit;

namespace Common.Tests
{
    public class LocalizationTests
    {
        private class TestLanguagePath : IDSLanguagePath
        {
            /// <summary>
            /// Both the database and the UI language path return this one folder, so both XML files
            /// are found.
            /// </summary>
            public string Directory;
            public override string GetDbLanguagePath() => Directory;
            public override string GetUiLanguagePath() => Directory;
        }

        /// <summary>
        /// The files are read from the configured language folder; lookups ignore case, a missing translation keeps the key.
        /// </summary>
        [Fact]
        public void UiStringsAndTranslationsComeFromTheLanguageFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "\\UIStrings.xml", "<UIStrings><UIString ID=\"LBL1\">Title</UIString></UIStrings>");
            File.WriteAllText(dir + "\\PropertyTranslations.xml", "<PropertyTranslations><PropertyTranslation Name=\"Title\">Titel</PropertyTranslation></PropertyTranslations>");
            var localization = DataStandardLocalization.Instance;
            localization.DsLanguagePath = new TestLanguagePath { Directory = dir };
            localization.UIString = new Dictionary<string, string>();

            Assert.Equal("Title", localization.UIString.TryGetUiString("lbl1"));
            Assert.Null(localization.UIString.TryGetUiString("LBL2"));
            // Translate strips _XLTN_ and matches TITLE to the entry Title regardless of case; an
            // unmatched key and a key without the prefix both come back as given.
            Assert.Equal("Titel", "_XLTN_TITLE".Translate());
            Assert.Equal("_XLTN_Author", "_XLTN_Author".Translate());
            Assert.Equal("Title", "Title".Translate());
        }
    }
}
