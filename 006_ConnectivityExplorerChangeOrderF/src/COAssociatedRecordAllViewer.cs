/*
 * Presents every record of the change order by handing each call to the kind viewers it was given,
 * in the order they were added. All of them read and edit the same caller-owned lists. Each kind
 * viewer touches only records of its own kind, and this class merges what they do. A load failure
 * in any of them is moved onto this viewer's Excption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The "Any" choice of the records tab: all records of the change order, gathered from the
    /// viewers of each kind that were added as its data sources.
    /// </summary>
    internal class COAssociatedRecordAllViewer : ICOAssociatedRecordViewer
    {
        /// <summary>
        /// The factory adds every viewer that comes after this one: the item viewer when it is
        /// enabled, then the file viewer.
        /// </summary>
        private readonly List<ICOAssociatedRecordViewer> m_providers = new List<ICOAssociatedRecordViewer>();

        public string Name
        {
            get { return Resource.Any; }
        }

        public Exception Excption { get; set; }

        public void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider)
        {
            m_providers.Add(provider);
        }

        public List<ICOAssociatedRecord> GetAssociatedRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords, bool forceRefresh)
        {
            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                // Each provider reloads its own kind into the shared list when forceRefresh is
                // set, so the subset it returns is not needed here. Each one removes its kind and
                // then appends the fresh copies, so with items before files a refresh leaves items
                // first and files last.
                provider.GetAssociatedRecords(currentCO, allAssociatedRecords, forceRefresh);
                if (provider.Excption != null)
                {
                    // Only the exception of the last failing provider is kept. Clearing it on the
                    // provider stops the same exception from being copied again on the next call.
                    Excption = provider.Excption;
                    provider.Excption = null;
                }
            }
            // Returns a copy, so callers can change the returned list without changing the shared
            // one.
            return new List<ICOAssociatedRecord>(allAssociatedRecords);
        }

        public void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            // Leaves the object type unset, unlike the kind viewers, which each set their own
            // explorer object type.
            searchForm.SearchObjectType = null;
        }

        public List<ICOAssociatedRecord> AddSelectedObjects(ChangeOrder currentCO, ArrayList selectedObjects,
            Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
            List<ICOAssociatedRecord> associatedCORecords)
        {
            List<ICOAssociatedRecord> added = new List<ICOAssociatedRecord>();
            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                // Each provider keeps only the picked objects of its kind, skips masters that are
                // already listed and adds the rest to associatedCORecords, so later providers see
                // the earlier additions.
                added.AddRange(provider.AddSelectedObjects(currentCO, selectedObjects, deleteRecords, associatedCORecords));
            }
            return added;
        }

        public void RemoveSelectedObjects(ChangeOrder currentCO, IList<IExplorerObject> removedObjects,
            Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs,
            Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
            List<ICOAssociatedRecord> associatedCORecords)
        {
            foreach (ICOAssociatedRecordViewer provider in m_providers)
            {
                // Each provider removes only records of its kind and queues a delete only for
                // masters listed in originalRecordIDs.
                provider.RemoveSelectedObjects(currentCO, removedObjects, originalRecordIDs, deleteRecords, associatedCORecords);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
