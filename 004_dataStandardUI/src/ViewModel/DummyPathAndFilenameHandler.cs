/*
 * Implements the path and file name handler with fixed values: every string property reads
 * "Varies" and every mode flag reads false. Setters take a value and discard it. PropertyChanged
 * is declared but never raised, so a bound view keeps showing the same text.
 */
using System.ComponentModel;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI.ViewModel
{
    internal class DummyPathAndFilenameHandler : IPathAndFileNameHandler, INotifyPropertyChanged
    {
        private const string Varies = "Varies";
        public string Path
        {
            get { return Varies; }
            set { }
        }

        public string FileName
        {
            get { return Varies; }
            set { }
        }

        /// <summary>
        /// Forwards to FileName, so it also reads "Varies".
        /// </summary>
        public string OriginalFileName { get { return FileName; } }

        public string EXT
        {
            get { return Varies; }
        }

        public string FileNameNoExtension
        {
            get { return Varies; }
        }

        public string FullFileName
        {
            get { return Varies; }
        }

        public string OriginalFullFileName
        {
            get { return FullFileName; }
            // Setting has no effect; reads still return FullFileName.
            set { }
        }

        public string WorkSpacePath
        {
            get { return Varies; }
        }

        public string VaultVirtualPath
        {
            get { return Varies; }
        }

        public bool EditMode
        {
            get { return false; }
        }

        public bool CopyMode
        {
            get { return false; }
        }

        public bool SaveCopyAsMode
        {
            get { return false; }
        }

        public bool IsGeneratedFileName
        {
            get { return false; }
        }

        /// <summary>
        /// Nothing in this class assigns it, so it stays null.
        /// </summary>
        public string SuggestedVaultPath { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
