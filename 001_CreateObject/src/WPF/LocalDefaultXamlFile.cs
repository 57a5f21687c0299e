/*
 * Implements IXamlFile by deriving everything from the current Name: FileName asks the
 * configuration-path service for the file that matches that name, and Xaml reads that file's text.
 */
using System.IO;
using Common;

namespace CreateObject.WPF
{
    public class LocalDefaultXamlFile : IXamlFile
    {
        private readonly IVdsConfigurationPath _vdsConfigurationPath;
        private string _name;
        private readonly string _fileName;

        public LocalDefaultXamlFile(IVdsConfigurationPath vdsConfigurationPath)
        {
            _vdsConfigurationPath = vdsConfigurationPath;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get
            {
                // The path is resolved again on every read, so changing Name later changes the
                // path; set Name before reading FileName or Xaml.
                return _vdsConfigurationPath.GetConfigurationFile(_name);
            }
        }

        public string Xaml
        {
            get { return FsUtils.Instance.ReadAllText(FileName); }
        }
    }
}
