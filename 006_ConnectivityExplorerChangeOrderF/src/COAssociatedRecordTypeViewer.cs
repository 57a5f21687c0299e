using System;
using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A viewer of one kind of record (items or files) of a change order: loads them from the
    /// change order's ids, adds the objects picked in the search and removes selected rows.
    /// </summary>
    internal abstract class COAssociatedRecordTypeViewer : ICOAssociatedRecordViewer
    {
        public abstract string Name { get; }

        public Exception Excption { get; set; }

        protected abstract CORecordsTabControl.RecordType RecordType { get; }

        /// <summary>True for the records this viewer shows.</summary>
        protected abstract bool IsOwnRecord(ICOAssociatedRecord record);

        /// <summary>The records of this kind the change order holds on the server.</summary>
        protected abstract List<ICOAssociatedRecord> LoadRecords(ChangeOrder currentCO);

        /// <summary>The record for an object picked in the search, or null when it is of another kind.</summary>
        protected abstract ICOAssociatedRecord ToRecord(IExplorerObject selectedObject, long changeOrderId);

        public abstract void SetInitialSearchProvider(AdvancedSearchForm searchForm);

        public void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider)
        {
            // A viewer of one kind is its own data source.
        }

        public List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords, bool forceRefresh)
        {
            if (forceRefresh)
            {
                try
                {
                    List<ICOAssociatedRecord> loaded = LoadRecords(currentCO);
                    allAssociatedRecords.RemoveAll(IsOwnRecord);
                    allAssociatedRecords.AddRange(loaded);
                }
                catch (Exception ex)
                {
                    Excption = ex;
                }
            }
            return allAssociatedRecords.FindAll(IsOwnRecord);
        }

        public List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, ArrayList selectedObjects,
            Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
            List<ICOAssociatedRecord> associatedCORecords)
        {
            List<ICOAssociatedRecord> added = new List<ICOAssociatedRecord>();
            foreach (object selected in selectedObjects)
            {
                ICOAssociatedRecord record = ToRecord(selected as IExplorerObject, currentCO.Id);
                if (record == null ||
                    associatedCORecords.Exists(r => IsOwnRecord(r) && r.RecordMasterId == record.RecordMasterId))
                {
                    continue;
                }
                associatedCORecords.Add(record);
                added.Add(record);
                // A record removed earlier in this session and added again is no longer deleted.
                deleteRecords[RecordType].RemoveAll(r => r.RecordMasterId == record.RecordMasterId);
            }

            List<Connectivity.Services.Item.ItemRevision> itemRevs;
            List<Connectivity.Services.Document.FileVersion> fileVersions;
            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO, associatedCORecords, out itemRevs, out fileVersions);
            return added;
        }

        public void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects,
            Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs,
            Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
            List<ICOAssociatedRecord> associatedCORecords)
        {
            foreach (IExplorerObject removed in removedObjects)
            {
                ICOAssociatedRecord record = removed as ICOAssociatedRecord;
                if (record == null || !IsOwnRecord(record))
                {
                    continue;
                }
                associatedCORecords.Remove(record);
                // Only records saved on the server need a delete; ones added in this session just go.
                if (originalRecordIDs[RecordType].Contains(record.RecordMasterId))
                {
                    deleteRecords[RecordType].Add(record);
                }
            }

            List<Connectivity.Services.Item.ItemRevision> itemRevs;
            List<Connectivity.Services.Document.FileVersion> fileVersions;
            COAssociatedRecordUtils.UpdateCurrentCOWithRecords(currentCO, associatedCORecords, out itemRevs, out fileVersions);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
