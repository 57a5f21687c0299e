/*
 * Wraps a Vault file record as a template. Its name is the file name, and its contents are
 * downloaded on demand.
 */
using Autodesk.Connectivity.WebServices;

using Common.Vault;

namespace CreateObject
{
    public class VaultFileTemplate : IFileTemplate
    {
        private readonly File _file;

        public VaultFileTemplate(File file)
        {
            _file = file;
        }

        public string Name
        {
            get { return _file.Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        public byte[] Bytes
        {
            // Each access downloads the file again. Nothing is cached.
            get { return ReadFileContentsFromVault(); }
        }

        private byte[] ReadFileContentsFromVault()
        {
            System.Exception ex;
            byte[] buffer = VaultServices.Instance.TryDownloadFile(_file.Id, false, _file.FileSize, out ex);
            // A failed download gives an empty array, not an exception, so callers see zero bytes.
            if (ex != null) buffer = new byte[0];
            return buffer;
        }
    }
}
