// Stand-in for the PDM desktop client's performance log.
using System.Diagnostics;

namespace Connectivity.Explorer.Framework
{
    public static class PerformanceLoggingUtil
    {
        public static void LogPerformanceMessage(string message)
        {
            Trace.WriteLine(message, "Performance");
        }
    }
}
