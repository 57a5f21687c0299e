// Stand-in for the PDM desktop client's ownership helpers: the files that go with files in an ownership transfer.
using System.Collections.Generic;
using System.Linq;
using FileClassification = Autodesk.Connectivity.WebServices.FileClassification;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.ClientShared.Doc.API;
using Connectivity.Services.Document;

namespace Connectivity.ClientShared.Doc.Presentation.API.Utils
{
    public static class OwnershipUtils
    {
        /// <summary>For each file master, the visualization files linked to its latest version.</summary>
        public static Dictionary<long, List<FileVersion>> GetRelatedDesignVisualizationFiles(Connection connection, List<File> files)
        {
            var store = connection.WebServiceManager.Store;
            Dictionary<long, List<FileVersion>> related = new Dictionary<long, List<FileVersion>>();
            foreach (File file in files)
            {
                related[file.MasterId] = store.FileAssocs
                    .Where(a => a.CldFile.Id == file.Id && a.ParFile.FileClass == FileClassification.DesignVisualization)
                    .Select(a => new FileVersion(store, a.ParFile)).ToList();
            }
            return related;
        }

        /// <summary>For each file, the documentation files (drawings) that use its latest version, as parent-child links.</summary>
        public static List<List<EntityRelationship>> GetRelatedDocumentationFiles(Connection connection, List<FileVersion> fileVersions)
        {
            var store = connection.WebServiceManager.Store;
            return fileVersions.Select(fileVersion => store.FileAssocs
                    .Where(a => a.CldFile.MasterId == fileVersion.MasterId && a.ParFile.FileClass == FileClassification.DesignDocumentation
                                && store.GetLatestFile(a.ParFile.MasterId).Id == a.ParFile.Id)
                    .Select(a => new EntityRelationship(new FileVersion(store, a.ParFile), fileVersion)).ToList())
                .ToList();
        }
    }
}
