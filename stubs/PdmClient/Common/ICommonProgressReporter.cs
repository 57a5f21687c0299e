// Stand-in for the PDM desktop client's common controls: progress reporting of a background job.
namespace Connectivity.Common
{
    public interface ICommonProgressReporter
    {
        void ReportProgress(int percent, string message);
    }
}
