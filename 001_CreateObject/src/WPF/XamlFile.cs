/*
 * Implements IXamlFile for a path fixed at construction: either a file name placed under the
 * shared configuration folder in common application data, or a path given by the caller with
 * environment variables expanded; Xaml rereads the file on every access.
 */
using System;
using System.IO;
using Common;

namespace CreateObject.WPF
{
    public class XamlFile : IXamlFile
    {
        private string _name;
        private readonly string _fileName;

        public XamlFile(string fileName)
        {
            string commonApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string vdsCommonConfigurationPath = Path.Combine(commonApplicationDataFolder, PathHelpers.VDSCommonAppDataPath, @"Vault\Configuration");
            _fileName = Path.Combine(vdsCommonConfigurationPath, fileName);
            // Name defaults to the last path segment, e.g. "Form.xaml" for a fileName of
            // "Forms\Form.xaml".
            _name = Path.GetFileName(_fileName);
        }

        public XamlFile(string name, string fileName)
        {
            _name = name;
            _fileName = PathHelpers.ExpandEnvironmentStrings(fileName);
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string Xaml
        {
            get { return FsUtils.Instance.ReadAllText(_fileName); }
        }
    }
}
