using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;

namespace dataStandard.UI
{
    /// <summary>
    /// Win32 imports. The methods marked Conditional("DEBUG") are void because the compiler drops
    /// their calls in release builds, and only void methods may carry that attribute.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class NativeMethods
    {
        #region CoFreeUnusedLibraries

        /// <summary>
        /// Asks COM to unload in-process servers no longer in use; in release builds every call to
        /// it disappears.
        /// </summary>
        [DllImport("ole32.dll")]
        [Conditional("DEBUG")]
        internal static extern void CoFreeUnusedLibraries();

        #endregion

        #region Debug

        /// <summary>
        /// Determines whether the calling process is being debugged by a user-mode debugger.
        /// </summary>
        /// <returns>If the current process is running in the context of a debugger, the return value is <c>true</c>.</returns>
        /// <remarks>
        /// For more information, <see href="http://msdn.microsoft.com/en-us/library/ms680345(VS.85).aspx">IsDebuggerPresent</see>.
        /// </remarks>
        [DllImport("kernel32.dll")]
        internal static extern bool IsDebuggerPresent();

        /// <summary>
        /// Causes a breakpoint exception to occur in the current process. This allows the calling thread to signal the debugger.
        /// </summary>
        /// <remarks>
        /// For more information, <see href="http://msdn.microsoft.com/en-us/library/ms679278(VS.85).aspx">DebugBreak</see>
        /// </remarks>
        [DllImport("kernel32.dll")]
        [Conditional("DEBUG")]
        internal static extern void DebugBreak();

        #endregion

        #region Shell Path

        /// <summary>
        /// Appends a backslash to the end of a string to create the correct syntax for a path.
        /// </summary>
        /// <param name="destination">A null-terminated string limited to MAX_PATH characters. The size of this string must be MAX_PATH + 1 to allow for the terminating null character.</param>
        /// <returns>
        ///		<para>Returns a pointer to the character appended, or <c>null</c> if the buffer pointed to by destination is too small to hold the resulting string.</para>
        /// </returns>
        /// <remarks>
        /// For more information, see <see href="http://msdn2.microsoft.com/en-us/library/bb773559.aspx">PathAddBackslash</see>
        /// </remarks>
        internal static string PathAddBackslash([In, Out] StringBuilder destination, int size)
        {
            // The native result points at the terminating null inside the caller's buffer.
            return PathAddBackslashNative(destination) == IntPtr.Zero ? null : string.Empty;
        }

        [DllImport("shlwapi.dll", EntryPoint = "PathAddBackslash", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr PathAddBackslashNative([In, Out] StringBuilder destination);

        /// <summary>
        /// Abbreviates a path for display using environment variables.
        /// </summary>
        /// <param name="pszPath">A pointer buffer containing the path string to abbreviate. On return, the abbreviated result is placed in this string.</param>
        /// <param name="pszBuf">A pointer to the buffer to receive the unexpanded path.</param>
        /// <param name="cchBuf">The size, in characters, of the pszBuf buffer. MAX_PATH is usually sufficient for this parameter.</param>
        /// <returns>Returns true if pszBuf matched part of the path, or false otherwise.</returns>
        /// <remarks>
        ///		<para>For this function to be successful, the caller's environment variables must have been expanded.</para>
        ///		<para>The environment variables that are available vary between platforms and can be modified by your administrator. To see environment variables set for the current session on a Windows XP workstation, select Start, Run; type cmd; press Enter; and type set. For more information, see <see href="http://windowshelp.microsoft.com/Windows/en-US/Help/fb1f0af4-9f15-4039-9766-29e1c3c8690d1033.mspx">Environment Variables</see>.</para>
        /// <para>For more information, see <see href="http://msdn2.microsoft.com/en-us/library/bb773575.aspx">PathUnExpandEnvStrings</see></para>
        /// </remarks>
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        internal static extern bool PathUnExpandEnvStrings(String pszPath, [Out] StringBuilder pszBuf, int cchBuf);

        #endregion

        /// <summary>
        /// Forces a full collection and then waits for finalizers, so objects released by
        /// finalizers are gone before a following CoFreeUnusedLibraries call. Calls are removed
        /// from release builds.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void Collect()
        {
            GC.Collect();
            // Finalizers run on their own thread after the collection; without this wait, objects
            // they release could still be alive when this method returns.
            GC.WaitForPendingFinalizers();
        }
    }
}
