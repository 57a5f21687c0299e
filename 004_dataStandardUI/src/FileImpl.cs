/*
 * Wraps System.IO existence checks, reads and deletes behind IFile, and logs a warning whenever a
 * path is skipped because it is missing.
 */
using log4net;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace dataStandard.UI
{
    [ExcludeFromCodeCoverage]
    internal class FileImpl : IFile
    {
        private static readonly ILog log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        public bool Exists( string path )
        {
            // True for a directory as well as for a file.
            return Directory.Exists( path ) || File.Exists( path );
        }

        public string ReadAllText( string filename )
        {
            return File.ReadAllText( filename );
        }

        /// <summary>
        /// Returns true after logging when the path is absent, so the caller can skip it, and false
        /// when it exists.
        /// </summary>
        public bool SkipForNotExistingFile( string path )
        {
            if ( Exists( path ) == false )
            {
                log.WarnFormat( "File does not exist {0}", path );
                return true;
            }
            return false;
        }

        public void DeleteFile( string path )
        {
            File.Delete( path );
        }
    }
}
