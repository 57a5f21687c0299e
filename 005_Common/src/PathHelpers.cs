/*
 * String extension methods for Windows paths that add a trailing backslash or replace environment
 * variables with their values and back. The native variants copy the path into a buffer of MaxPath
 * characters, hand it to shlwapi or kernel32 through NativeMethods, and return the buffer's text.
 */
using System.Text;

namespace Common
 {
    public static class PathHelpers
    {
        public static string VDSCommonAppDataPath = @"Autodesk\Vault 2021\Extensions\DataStandard\";
        public static string VDSAppDataPath = @"Autodesk\DataStandard 2021\";
        public static string VaultAppPath = @"Autodesk\Vault Professional 2021\Explorer\";
        public static string VaultVersion = "26.0";

        /// <summary>
        /// Buffer capacity in characters, shared by every native call in this class.
        /// </summary>
        private const int MaxPath = 1024;

        public static string PathAddBackslashNative(this string pathName)
           {
            var pathString = new StringBuilder( pathName, MaxPath);
            var result = NativeMethods.PathAddBackslash(pathString);
            return pathString.ToString();
           }

        /// <summary>
        /// Managed form: "C:\Temp" becomes "C:\Temp\", while "C:\Temp\" comes back unchanged.
        /// </summary>
        public static string PathAddBackslash(this string pathName)
           {
              if (!pathName.EndsWith(@"\"))
                 pathName += @"\";
              return pathName;
           }

        public static string PathUnexpandEnvStrings(this string pathName)
           {
            var pathString = new StringBuilder(pathName, MaxPath);
            NativeMethods.PathUnExpandEnvStrings(pathName, 
                        pathString, MaxPath);
            return pathString.ToString();
           }

        /// <summary>
        /// For example "%TEMP%\x" becomes the value of the TEMP variable followed by "\x".
        /// </summary>
        public static string ExpandEnvironmentStrings(this string pathName)
           {
            var pathString = new StringBuilder(pathName, MaxPath);
            NativeMethods.ExpandEnvironmentStrings(pathName, 
                        pathString, MaxPath);
            return pathString.ToString();
           }

    }
}
