/*
 * Sends memory-checkpoint markers to the debugger's output, each preceded by a full forced garbage
 * collection so memory reflects only live objects. Whether a debugger is attached is checked once,
 * when the class is first used; without one, every call does nothing. MemCheckScope emits the same
 * marker when the scope opens and again on dispose, bracketing a block of code.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Common
{
    [ExcludeFromCodeCoverage]
    public static class DbgCommand
    {
        /// <summary>
        /// Set once in the static constructor, so attaching a debugger later does not enable the
        /// checks.
        /// </summary>
        private static readonly bool _debuggerPresent;

        [DllImport("kernel32.dll")]
        private static extern bool IsDebuggerPresent();

        [DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);

        static DbgCommand()
        {
            _debuggerPresent = Debugger.IsAttached || IsDebuggerPresent();
        }

        public static void MemCheck(string cmd)
        {
            if (!_debuggerPresent)
                return;
            GarbageCollect();
            var s = "MemCheck " + cmd;
            OutputDebugString(s);
        }

        public static IDisposable MemCheckScope(string cmd)
        {
            return new ScopedMemCheck(cmd);
        }

        private class ScopedMemCheck : IDisposable
        {
            private readonly string _cmd;

            public ScopedMemCheck(string cmd)
            {
                _cmd = cmd;
                MemCheck(cmd);
            }

            public void Dispose()
            {
                MemCheck(_cmd);
            }
        }

        private static void GarbageCollect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A second collect-and-wait reclaims objects whose finalizers ran during the first
            // pass.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
