// Stand-in for the PDM desktop client's relationship grid: gathers the relationships of given file versions.
using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class RevisionRelationshipGatherer : FileRelationshipGatherer
    {
        private readonly List<FileVersion> m_fileVersions;

        public RevisionRelationshipGatherer(List<FileVersion> fileVersions)
        {
            m_fileVersions = fileVersions;
        }

        public override List<FileVersion> InitialFileVersions
        {
            get { return m_fileVersions; }
        }
    }
}
