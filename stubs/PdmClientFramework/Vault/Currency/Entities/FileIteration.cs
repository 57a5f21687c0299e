// Stand-in for the PDM client framework's file version entity.
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public class FileIteration
    {
        public FileIteration(Connection connection, File file)
        {
            Connection = connection;
            File = file;
        }

        public Connection Connection { get; }

        public File File { get; }

        public long EntityIterationId => File.Id;

        public long EntityMasterId => File.MasterId;

        public string EntityName => File.Name;

        public DateTime LastModifiedDate => File.ModDate;

        public FileClassification FileClassification => File.FileClass;

        public bool IsHidden => File.Hidden;

        public bool IsCheckedOut => File.CheckedOut;

        public bool IsCheckedOutToCurrentUser => File.CheckedOut && File.CkOutUserId == Connection.UserID;

        public static explicit operator File(FileIteration fileIteration)
        {
            return fileIteration?.File;
        }
    }
}
