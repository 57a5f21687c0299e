// Stand-in for the PDM desktop client's document services: a file of the server at its latest version.
using System.Linq;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;

namespace Connectivity.Services.Document
{
    public class File
    {
        private readonly PdmStore m_store;
        private readonly Autodesk.Connectivity.WebServices.File m_latest;

        public File(PdmStore store, Autodesk.Connectivity.WebServices.File latest)
        {
            m_store = store;
            m_latest = latest;
        }

        /// <summary>The id of the latest version.</summary>
        public long Id
        {
            get { return m_latest.Id; }
        }

        public long MasterId
        {
            get { return m_latest.MasterId; }
        }

        public string Name
        {
            get { return m_latest.Name; }
        }

        public bool Cloaked
        {
            get { return m_latest.Cloaked; }
        }

        public bool CheckedOut
        {
            get { return m_latest.CheckedOut; }
        }

        public long CheckedOutUserId
        {
            get { return m_latest.CkOutUserId; }
        }

        /// <summary>Whether an open change order lists the file.</summary>
        public bool ControlledByChangeOrder
        {
            get { return COServices.Instance.GetOpenChangeOrdersOfFile(m_store, MasterId).Any(); }
        }

        public FileVersion FileVersion
        {
            get { return new FileVersion(m_store, m_latest); }
        }

        public override bool Equals(object obj)
        {
            File other = obj as File;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
