/*
 * Thin file-system wrapper behind IFsUtils, with a lazily created shared Instance that callers can
 * replace through its setter; assigning null makes the next read create a new FsUtils.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Common
{
    [ExcludeFromCodeCoverage]
    public class FsUtils : IFsUtils
    {
        private static IFsUtils _fsUtils;

        public static IFsUtils Instance
        {
            get { return _fsUtils ?? (_fsUtils = new FsUtils()); }
            set { _fsUtils = value; }
        }

        public bool Exists(string name)
        {
            // True for a directory or a file of that name, so a check meant for a directory also
            // accepts a plain file.
            return Directory.Exists(name) || File.Exists(name);
        }


        public DateTime GetLastWriteTime(string filename)
        {
            return File.GetLastWriteTime(filename);
        }


        public string ReadAllText(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        public byte[] ReadAllBytes(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }
    }
}
