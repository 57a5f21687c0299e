using System;
using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Interface to manage the associated records
    /// </summary>
    interface ICOAssociatedRecordViewer
    {
        /// <summary>
        /// Get the all associated Records
        /// </summary>
        /// <param name="currentCO">The specified Change order </param>
        /// <param name="allAssociatedRecords">The all associated records</param>
        /// <param name="forceRefresh">The force refresh flag</param>
        /// <returns>Return the all associated records</returns>
        List<ICOAssociatedRecord> GetAssociatedRecords(Connectivity.Services.ChangeOrder.ChangeOrder currentCO, List<ICOAssociatedRecord> allAssociatedRecords, bool forceRefresh);

        /// <summary>
        /// Add data source provider
        /// </summary>
        /// <param name="provider">The Data provider</param>
        void AddCOAssociatedRecordDataSourceProvider(ICOAssociatedRecordViewer provider);

        /// <summary>
        /// Set default search form
        /// </summary>
        /// <param name="searchForm">The specified search form</param>
        void SetInitialSearchProvider(AdvancedSearchForm searchForm);
        /// <summary>
        /// The interface has no access modifier, so it is internal to this assembly. Pending
        /// deletions are grouped by CORecordsTabControl.RecordType; a list of associated records is
        /// returned.
        /// </summary>
        List<ICOAssociatedRecord> AddSelectedObjects(Connectivity.Services.ChangeOrder.ChangeOrder currentCO,
                             ArrayList selectedObjects,
                             Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
                             List<ICOAssociatedRecord> associatedCORecords);
        /// <summary>
        /// Receives the original record ids per record type as well as the pending deletions, both
        /// keyed by CORecordsTabControl.RecordType.
        /// </summary>
        void RemoveSelectedObjects(Connectivity.Services.ChangeOrder.ChangeOrder currentCO,
                               IList<IExplorerObject> removedObjects,
                               Dictionary<CORecordsTabControl.RecordType, List<long>> originalRecordIDs,
                               Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>> deleteRecords,
                               List<ICOAssociatedRecord> associatedCORecords);

        /// <summary>
        /// The Data provider name
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// The exception when finding records
        /// </summary>
        Exception Excption
        {
            // Implementers must use the member name exactly as declared.
            get;
            set;
        }
    }
}
