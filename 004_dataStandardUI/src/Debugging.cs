namespace dataStandard.UI
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Debugging only
    /// https://stackoverflow.com/questions/10308419/debug-giving-error-regarding-conditional-methods-being-tail-calls-or-referenced
    /// http://www.netframeworkdev.com/net-performance-and-debugging/how-to-break-into-debug-mode-using-c-2836.shtml
    /// </summary>
    public static class Debugging
    {
        /// <summary>
        /// DEBUGGING ONLY
        /// Cleans up unused COM DLLs.
        /// </summary>
        [DllImport("ole32.dll")]
        [Conditional("DEBUG")]
        public static extern void CoFreeUnusedLibraries();

        /// <summary>
        /// Returns TRUE if a debugger is attached to this process.
        /// </summary>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern bool IsDebuggerPresent();

        /// <summary>
        /// DEBUGGING ONLY
        /// Issues a debugging breakpoint.
        /// </summary>
        [DllImport("kernel32.dll")]
        [Conditional("DEBUG")]
        public static extern void DebugBreak();

        /// <summary>
        /// DEBUGGING ONLY
        /// Collects unused memory and frees unused DLLs.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Collect()
        {
            // Finalizers run before the libraries are freed, so wrappers that release COM
            // references in a finalizer let go first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Because of Conditional("DEBUG") this call and calls to Collect are dropped from
            // release builds.
            CoFreeUnusedLibraries();
        }

        /// <summary>
        /// Releases a COM reference to an object, and sets the specified
        /// reference to NULL.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cleanMe"></param>
        public static void ComCleanup<T>(ref T cleanMe)
            where T : class
        {
            // A null reference does nothing, so a second cleanup of the same field is a no-op.
            if (cleanMe == null) return;

            // This lowers the runtime callable wrapper's count by one. The reference is then
            // cleared so the caller can't touch the released wrapper.
            Marshal.ReleaseComObject(cleanMe);
            cleanMe = null;
        }

        ///<summary>
        /// Get the underlying managed iEnumerator
        /// </summary>
        /// <param name="cleanMe"></param>
        public static void ComCleanup(ref IEnumerator cleanMe)
        {
            if (cleanMe == null) return;
            // Only enumerators that wrap a COM object through ICustomAdapter are released. The
            // caller's reference is left as it is.
            if (cleanMe is ICustomAdapter customAdapter)
            {
                Marshal.ReleaseComObject(customAdapter.GetUnderlyingObject());
            }
        }
    }
}
