/*
 * Declares Win32 functions for path handling, environment-variable expansion and debugging,
 * reached through the wrappers in PathHelpers. Calls to members marked Conditional("DEBUG") are
 * dropped from builds without the DEBUG symbol, so in release builds calling them does nothing.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;

namespace Common
 {
 [ExcludeFromCodeCoverage]
internal static class NativeMethods
  {


  // Takes directory name, returns name with trailing backslash added if needed
  [DllImport("shlwapi.dll", 
  CharSet = CharSet.Auto, SetLastError = true)]
  internal static extern System.IntPtr PathAddBackslash(
      [In, Out] StringBuilder destination);

  /// <summary>
  /// The result is written into pszBuf, whose capacity in characters is passed as cchBuf.
  /// </summary>
  [DllImport("shlwapi.dll", EntryPoint = "PathUnExpandEnvStrings", CharSet = CharSet.Auto)]
  internal static extern bool PathUnExpandEnvStrings(string pszPath, [Out] StringBuilder pszBuf, int cchBuf);


  /// <summary>
  /// Returns the number of characters the expanded text needs; destination receives the text only
  /// when size is large enough.
  /// </summary>
  [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
  public static extern int ExpandEnvironmentStrings(
            [MarshalAs(UnmanagedType.LPTStr)] string source, 
            [Out] StringBuilder destination, 
            int size);



            [DllImport("ole32.dll")]
            [Conditional("DEBUG")]
            internal static extern
            void CoFreeUnusedLibraries();

            [DllImport("kernel32.dll")]
            internal static extern
            bool IsDebuggerPresent();

            [DllImport("kernel32.dll")]
            [Conditional("DEBUG")]
            internal static extern
            void DebugBreak();

            /// <summary>
            /// Collects, waits for finalizers, then collects again so that objects released by
            /// finalizers are reclaimed too.
            /// </summary>
            [Conditional("DEBUG")]
            internal static void Collect()
            {
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
            }

  }
}
