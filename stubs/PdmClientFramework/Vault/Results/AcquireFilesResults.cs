// Stand-in for the PDM client framework's result of a download or check-out.
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public class AcquireFilesResults
    {
        public List<FileAcquisitionResult> FileResults { get; } = new List<FileAcquisitionResult>();
    }
}
