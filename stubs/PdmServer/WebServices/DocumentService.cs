// Stand-in for the PDM server's document service: folders, files, versions, check-out, download tickets and file properties over the store.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class DocumentService : WebServiceBase
    {
        /// <summary>
        /// One file per path; a path that names no file gives a file with Id -1.
        /// </summary>
        public File[] FindLatestFilesByPaths(string[] filePaths)
        {
            return filePaths.Select(p => Store.FindLatestFile(p) ?? new File { Id = -1, MasterId = -1 }).ToArray();
        }

        /// <summary>
        /// One folder per path; a path that names no folder gives a folder with Id -1.
        /// </summary>
        public Folder[] FindFoldersByPaths(string[] folderPaths)
        {
            return folderPaths.Select(p => Store.FindFolder(p) ?? new Folder { Id = -1 }).ToArray();
        }

        public Folder GetFolderByPath(string path)
        {
            return Store.FindFolder(path) ?? throw PdmServer.Store.PdmStore.Fault("Folder " + path + " does not exist");
        }

        /// <summary>
        /// The files whose properties meet every condition, in one page; null when none does. The client file name is the file's name.
        /// </summary>
        public File[] FindFilesBySearchConditions(SrchCond[] conditions, SrchSort[] sortConditions, long[] folderIds, bool recurseFolders,
                                                  bool latestOnly, ref string bookmark, out SrchStatus searchstatus)
        {
            var folders = folderIds?.SelectMany(id => new[] { id }.Concat(recurseFolders ? GetFoldersByParentId(id, true).Select(f => f.Id) : new long[0])).ToList();
            var files = (latestOnly ? Store.LatestFiles() : Store.Files)
                .Where(f => folders == null || folders.Contains(f.FolderId))
                .Where(f => (conditions ?? new SrchCond[0]).All(c => Meets(f, c))).ToArray();
            searchstatus = new SrchStatus { TotalHits = files.Length };
            bookmark = "";
            return files.Length == 0 ? null : files;
        }

        private bool Meets(File file, SrchCond condition)
        {
            var def = Store.PropDefs.FirstOrDefault(d => d.Id == condition.PropDefId) ?? throw PdmServer.Store.PdmStore.Fault("Property definition " + condition.PropDefId + " does not exist");
            var value = def.SysName == "ClientFileName" ? file.Name
                        : Store.PropertiesOf(file.Id).FirstOrDefault(p => p.PropDefId == def.Id)?.Val?.ToString() ?? "";
            var text = condition.SrchTxt ?? "";
            bool found;
            switch ((PropertySearchOperator)condition.SrchOper)
            {
                case PropertySearchOperator.Contains:
                    found = value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                    break;
                case PropertySearchOperator.DoesNotContain:
                    found = value.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0;
                    break;
                default:
                    found = string.Equals(value, text, StringComparison.OrdinalIgnoreCase);
                    break;
            }
            return condition.SrchRule == SearchRuleType.MustNot ? !found : found || condition.SrchRule == SearchRuleType.May;
        }

        public string GenerateFileNumber(long numSchmId, string[] fieldInputs)
        {
            return Store.GenerateNumber(numSchmId, fieldInputs ?? new string[0]);
        }

        public Folder GetFolderById(long folderId)
        {
            return Store.GetFolder(folderId);
        }

        public Folder GetFolderRoot()
        {
            return Store.Root;
        }

        public Folder[] GetFoldersByParentId(long parentFolderId, bool recurse)
        {
            var children = Store.Folders.Where(f => f.ParId == parentFolderId).ToArray();
            return recurse ? children.SelectMany(c => new[] { c }.Concat(GetFoldersByParentId(c.Id, true))).ToArray() : children;
        }

        public Folder[] GetFoldersByFileMasterId(long fileMasterId)
        {
            return new[] { Store.GetFolder(Store.GetLatestFile(fileMasterId).FolderId) };
        }

        public Folder AddFolder(string name, long parentId, bool isLibrary)
        {
            return Store.AddFolder(name, parentId, isLibrary);
        }

        public void MoveFolder(long folderId, long toFolderId)
        {
            var folder = Store.GetFolder(folderId);
            Store.SetFolderPath(folder, toFolderId, folder.Name);
        }

        public Folder UpdateFolderName(long folderId, string newName)
        {
            var folder = Store.GetFolder(folderId);
            Store.SetFolderPath(folder, folder.ParId, newName);
            return folder;
        }

        public File GetFileById(long fileId)
        {
            return Store.GetFile(fileId);
        }

        public File GetLatestFileByMasterId(long fileMasterId)
        {
            return Store.GetLatestFile(fileMasterId);
        }

        public File[] GetLatestFilesByMasterIds(long[] fileMasterIds)
        {
            return fileMasterIds.Select(Store.GetLatestFile).ToArray();
        }

        public File[] GetLatestFilesByFolderId(long folderId, bool includeHidden)
        {
            Store.GetFolder(folderId);
            return Store.LatestFiles().Where(f => f.FolderId == folderId && (includeHidden || !f.Hidden)).ToArray();
        }

        public void MoveFile(long fileMasterId, long fromFolderId, long toFolderId)
        {
            Store.GetFolder(toFolderId);
            foreach (var version in Store.Files.Where(f => f.MasterId == fileMasterId && f.FolderId == fromFolderId))
                version.FolderId = toFolderId;
        }

        public File UndoCheckoutFile(long fileMasterId, out ByteArray downloadTicket)
        {
            var file = Store.UndoCheckOut(fileMasterId, out _);
            downloadTicket = GetDownloadTicketsByFileIds(new[] { file.Id })[0];
            return file;
        }

        /// <summary>
        /// The child associations of each file, when childAssociationType is not None.
        /// </summary>
        public FileAssocArray[] GetFileAssociationsByIds(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse,
            FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
        {
            // Parent associations, the childRecurse and includeRelatedDocuments flags, and the
            // difference between Dependency and Attachment are all ignored here; any
            // childAssociationType other than None returns the direct children. The Vault API also
            // returns parents when parentAssociationType asks for them, and walks the tree when
            // recursion is requested.
            return fileIds.Select(id => new FileAssocArray
            {
                FileAssocs = childAssociationType == FileAssociationTypeEnum.None
                    ? new FileAssoc[0]
                    : Store.FileAssocs.Where(a => a.ParFile.Id == id && (includeHidden || !a.CldFile.Hidden)).ToArray()
            }).ToArray();
        }

        /// <summary>
        /// A ticket names the file version whose bytes FilestoreService.DownloadFilePart reads.
        /// </summary>
        public ByteArray[] GetDownloadTicketsByFileIds(long[] fileIds)
        {
            return fileIds.Select(id => new ByteArray { Bytes = BitConverter.GetBytes(Store.GetFile(id).Id) }).ToArray();
        }

        public void UpdateFileProperties(long[] fileMasterIds, PropInstParamArray[] propInstParamArrays)
        {
            for (var i = 0; i < fileMasterIds.Length; i++)
                Store.SetProperties(Store.GetLatestFile(fileMasterIds[i]).Id, propInstParamArrays[i].Items);
        }
    }
}
