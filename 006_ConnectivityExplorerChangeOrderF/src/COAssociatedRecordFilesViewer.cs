/*
 * Gives the shared record viewer logic its file-specific parts. It reads the change order's file
 * version ids from the server, turns picked explorer objects into file records and starts the
 * search on files. The base class decides when loading runs and merges the results into the shared
 * list.
 */
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The "File" choice of the records tab: the file versions of the change order.
    /// </summary>
    internal class COAssociatedRecordFilesViewer : COAssociatedRecordTypeViewer
    {
        public override string Name
        {
            get { return Resource.File; }
        }

        protected override CORecordsTabControl.RecordType RecordType
        {
            get { return CORecordsTabControl.RecordType.File; }
        }

        protected override bool IsOwnRecord(ICOAssociatedRecord record)
        {
            // This type test is how the viewer picks its own rows out of the list it shares with
            // the item viewer.
            return record is COAssociatedRecordFile;
        }

        protected override List<ICOAssociatedRecord> LoadRecords(ChangeOrder currentCO)
        {
            List<ICOAssociatedRecord> records = new List<ICOAssociatedRecord>();
            // When the id list is empty, the server call is skipped and no records are returned.
            if (currentCO.FileVersionIds.Count > 0)
            {
                foreach (FileVersion fileVersion in DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, currentCO.FileVersionIds.ToArray()))
                {
                    records.Add(new COAssociatedRecordFile(fileVersion, currentCO.Id));
                }
            }
            return records;
        }

        protected override ICOAssociatedRecord ToRecord(IExplorerObject selectedObject, long changeOrderId)
        {
            // A picked version object keeps that exact version.
            FileVersionExplorerObject versionObject = selectedObject as FileVersionExplorerObject;
            if (versionObject != null)
            {
                return new COAssociatedRecordFile(versionObject.FileVersion, changeOrderId);
            }
            // A file object contributes the version held by its file.
            FileExplorerObject fileObject = selectedObject as FileExplorerObject;
            // Any other object gives null, which AddSelectedObjects skips. A mixed selection is
            // therefore split between the viewers.
            return fileObject == null ? null : new COAssociatedRecordFile(fileObject.File.FileVersion, changeOrderId);
        }

        public override void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            searchForm.SearchObjectType = typeof(FileExplorerObject);
        }
    }
}
