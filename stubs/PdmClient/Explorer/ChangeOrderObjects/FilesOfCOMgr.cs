// Stand-in for the PDM desktop client's change-order objects: the files of the items of a change order.
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FilesOfCOMgr
    {
        private static readonly FilesOfCOMgr s_instance = new FilesOfCOMgr();

        public static FilesOfCOMgr Instance
        {
            get { return s_instance; }
        }

        /// <summary>The files the items stand for and have attached, by file master id.</summary>
        public Dictionary<long, List<FileAssociateOfCO>> GetAllFilesOfAllItem(List<ItemRevision> itemRevisions)
        {
            var connection = ConnectionManager.Instance.Connection;
            Dictionary<long, List<FileAssociateOfCO>> files = new Dictionary<long, List<FileAssociateOfCO>>();
            foreach (ItemRevision itemRevision in itemRevisions ?? new List<ItemRevision>())
            {
                List<FileAssociation> associations = itemRevision.GetFileAssociations(connection, FileAssociation.AssociationType.Native);
                associations.AddRange(itemRevision.GetFileAssociations(connection, FileAssociation.AssociationType.Attachment));
                foreach (FileAssociation association in associations)
                {
                    FileVersion fileVersion = DocServices.Instance.GetFileVersionsByIDs(connection, new[] { association.FileIterationID })[0];
                    List<FileAssociateOfCO> list;
                    if (!files.TryGetValue(fileVersion.MasterId, out list))
                    {
                        list = new List<FileAssociateOfCO>();
                        files[fileVersion.MasterId] = list;
                    }
                    list.Add(new FileAssociateOfCO(fileVersion, fileVersion.VersionNumber, itemRevision, false, association.FileCloaked));
                }
            }
            return files;
        }
    }
}
