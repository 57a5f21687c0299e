// Stand-in for the PDM desktop client's relationship grid: gathers what files depend on and what uses them, from the server's file links.
using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public abstract class FileRelationshipGatherer
    {
        /// <summary>Whether related files are shown at their latest version rather than the linked one.</summary>
        public bool GetLatest { get; set; }

        /// <summary>Whether a released version is preferred over a later unreleased one.</summary>
        public bool ReleasedBiased { get; set; }

        public abstract List<FileVersion> InitialFileVersions { get; }

        /// <summary>The files the version links to.</summary>
        public List<FileVersion> GetDependents(FileVersion fileVersion)
        {
            var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
            return store.FileAssocs.Where(a => a.ParFile.Id == fileVersion.VersionId).Select(a => Shown(a.CldFile)).ToList();
        }

        /// <summary>The files whose latest version links to any version of the file.</summary>
        public List<FileVersion> GetParents(FileVersion fileVersion)
        {
            var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
            return store.FileAssocs.Where(a => a.CldFile.MasterId == fileVersion.MasterId && store.GetLatestFile(a.ParFile.MasterId).Id == a.ParFile.Id)
                        .Select(a => Shown(a.ParFile)).ToList();
        }

        private FileVersion Shown(Autodesk.Connectivity.WebServices.File version)
        {
            var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
            var shown = version;
            if (GetLatest)
            {
                var versions = store.Files.Where(f => f.MasterId == version.MasterId).OrderBy(f => f.VerNum).ToList();
                shown = versions.Last();
                if (ReleasedBiased)
                {
                    shown = versions.LastOrDefault(f => f.LfCycStateName == "Released") ?? shown;
                }
            }
            return new FileVersion(store, shown);
        }
    }
}
