// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class FileAssoc
    {
        public File ParFile { get; set; }
        public File CldFile { get; set; }
        public string ExpectedVaultPath { get; set; }
        public string RefId { get; set; }
        public string Source { get; set; }
        public AssociationType Typ { get; set; }
    }
}
