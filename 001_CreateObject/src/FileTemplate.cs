/*
 * Represents a file template on the local file system, with a display name and contents read from
 * a file path.
 */
using Common;

namespace CreateObject
{
    public class FileTemplate : IFileTemplate
    {
        private readonly string _name;
        private readonly string _fileName;

        public FileTemplate(string name, string fileName)
        {
            _name = name;
            _fileName = fileName;
        }

        public string Name
        {
            get { return _name; }
        }

        public override string ToString()
        {
            return Name;
        }

        public byte[] Bytes
        {
            // Reads the file again through the shared FsUtils instance each time it is accessed.
            get { return FsUtils.Instance.ReadAllBytes(_fileName); }
        }
    }
}
