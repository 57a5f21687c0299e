// Stand-in for the PDM client framework's result for one acquired file.
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    public class FileAcquisitionResult
    {
        public FileIteration File { get; set; }

        public FileIteration NewFileIteration { get; set; }

        public FilePathAbsolute LocalPath { get; set; }
    }
}
