// Stand-in for the PDM desktop client's document services: one version of a file of the server.
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Foundation.Currency;
using PdmServer.Store;

namespace Connectivity.Services.Document
{
    public class FileVersion : IEntity
    {
        public class RevisionInformation
        {
            public bool IsTipVersionOfTipRevision { get; set; }
        }

        private readonly PdmStore m_store;
        private readonly Autodesk.Connectivity.WebServices.File m_version;

        public FileVersion(PdmStore store, Autodesk.Connectivity.WebServices.File version)
        {
            m_store = store;
            m_version = version;
        }

        public long VersionId
        {
            get { return m_version.Id; }
        }

        public long Id
        {
            get { return m_version.Id; }
        }

        public long MasterId
        {
            get { return m_version.MasterId; }
        }

        public int VersionNumber
        {
            get { return m_version.VerNum; }
        }

        public string Name
        {
            get { return m_version.Name; }
        }

        public FileClassification FileClass
        {
            get { return m_version.FileClass; }
        }

        public long FolderId
        {
            get { return m_version.FolderId; }
        }

        /// <summary>The file this is a version of, at its latest version.</summary>
        public File File
        {
            get { return new File(m_store, m_store.GetLatestFile(m_version.MasterId)); }
        }

        /// <summary>The version is the tip when no later version of the file exists.</summary>
        public RevisionInformation RevisionInfo
        {
            get { return new RevisionInformation { IsTipVersionOfTipRevision = m_store.GetLatestFile(m_version.MasterId).Id == m_version.Id }; }
        }

        long IEntity.EntityMasterId
        {
            get { return MasterId; }
        }

        long IEntity.EntityIterationId
        {
            get { return VersionId; }
        }

        string IEntity.EntityName
        {
            get { return Name; }
        }

        public override bool Equals(object obj)
        {
            FileVersion other = obj as FileVersion;
            return other != null && other.VersionId == VersionId;
        }

        public override int GetHashCode()
        {
            return VersionId.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
