/*
 * Wraps one file version as a change-order record and exposes the version's ids and name through
 * the record interface. The version is fixed at construction, while the change order id can be
 * reassigned.
 */
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A row of the records tab: a file version associated with a change order.
    /// </summary>
    public class COAssociatedRecordFile : ICOAssociatedRecord
    {
        private readonly FileVersion m_fileVersion;

        public COAssociatedRecordFile(FileVersion fileVersion, long changeOrderId)
        {
            m_fileVersion = fileVersion;
            ChangeOrderID = changeOrderId;
        }

        public FileVersion CurrentFileVersion
        {
            get { return m_fileVersion; }
        }

        public long ChangeOrderID { get; set; }

        public long RecordIterationId
        {
            get { return m_fileVersion.VersionId; }
        }

        /// <summary>
        /// The viewers compare this master id to find duplicates and to look records up in
        /// originalRecordIDs.
        /// </summary>
        public long RecordMasterId
        {
            get { return m_fileVersion.MasterId; }
        }

        public string Name
        {
            get { return m_fileVersion.Name; }
        }
    }
}
