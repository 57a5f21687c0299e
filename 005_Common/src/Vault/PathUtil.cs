/*
 * Splits slash-separated Vault paths at their last '/' into a folder part and a name part. The
 * public methods share one helper, which also reports where the slash was found.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Common.Vault
{
    [ExcludeFromCodeCoverage]
    public static class PathUtil
    {
        /// <summary>
        /// Splits a Vault Path to Filename and Path using the last occurrence of the slash "/" character.
        /// </summary>
        /// <param name="fileNamePath">The Vault Path</param>
        /// <param name="strFolder">the folder name.</param>
        public static void SplitPath(string fileNamePath, out string strFolder, out string fileName)
        {
            if (fileNamePath == null)
                throw new ArgumentNullException("fileNamePath");

            int nLastSlashIndex;
            fileName = GetFileNameFromPathHelper(fileNamePath, out nLastSlashIndex);
            // For "$/Designs/a.ipt" the slash is at index 9, which gives folder "$/Designs" and
            // file "a.ipt". With no slash the index is -1, so the folder is empty and the whole
            // string is the file name.
            strFolder = nLastSlashIndex >= 0 ? fileNamePath.Remove(nLastSlashIndex) : string.Empty;

        }

        public static string GetFilenameFromPath(string fileNamePath)
        {
            if (fileNamePath == null)
                throw new ArgumentNullException("fileNamePath");

            int nLastSlashIndex;
            return GetFileNameFromPathHelper(fileNamePath, out nLastSlashIndex);
        }


        public static string RemoveToLastSlash(string strPath)
        {
            // "$/A/b" gives "$/A". A trailing slash, as in "$/A/", removes only that slash and
            // returns "$/A".
            var index = strPath.LastIndexOf('/');
            if (index < 0)
                return string.Empty;
            return strPath.Remove(index);
        }

        private static string GetFileNameFromPathHelper(string strFilenamePath, out int nLastSlashIndex)
        {
            nLastSlashIndex = strFilenamePath.LastIndexOf('/');
            // When no slash is found, -1 + 1 = 0, so the whole string comes back. For "$/A/" the
            // result is the empty string.
            return strFilenamePath.Substring(nLastSlashIndex + 1);
        }
    }

}
