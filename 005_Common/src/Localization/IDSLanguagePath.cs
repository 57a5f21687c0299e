/*
 * Abstract source of the database and UI language folder paths.
 */
namespace Common.Localization
{
    public abstract class IDSLanguagePath
    {
        public abstract string GetDbLanguagePath();

        public abstract string GetUiLanguagePath();
    }
}
