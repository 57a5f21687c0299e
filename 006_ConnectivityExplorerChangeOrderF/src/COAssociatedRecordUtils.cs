using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Helpers the record commands share: where the change order dialog and its records tab are,
    /// what records are selected, and keeping a change order's ids in step with its records.
    /// </summary>
    public static class COAssociatedRecordUtils
    {
        /// <summary>
        /// The change order dialog the command runs in, or null when it runs elsewhere.
        /// </summary>
        public static CODetailForm GetDetailForm(ExplorerCommandContext context)
        {
            if (context == null)
            {
                return null;
            }
            CODetailForm.CODetailFormControlObject formObject = context.ActiveControl as CODetailForm.CODetailFormControlObject;
            if (formObject != null)
            {
                return formObject.Control as CODetailForm;
            }
            CORecordsTabControl recordsTab = context.ActiveControl as CORecordsTabControl;
            return recordsTab != null ? recordsTab.ParentForm as CODetailForm : null;
        }

        /// <summary>
        /// The records tab the command runs in: the visible tab of the change order dialog or of
        /// the preview, or null.
        /// </summary>
        public static CORecordsTabControl GetRecordsTabControl(ExplorerCommandContext context)
        {
            if (context == null)
            {
                return null;
            }
            CORecordsTabControl recordsTab = context.ActiveControl as CORecordsTabControl;
            if (recordsTab != null)
            {
                return recordsTab;
            }
            CODetailForm form = GetDetailForm(context);
            if (form != null)
            {
                return form.TabControl.VisibleControl as CORecordsTabControl;
            }
            COPreviewTabControl preview = ExplorerApp.Application.ExplorerForm.PreviewControl.Control as COPreviewTabControl;
            return preview != null ? preview.VisibleControl as CORecordsTabControl : null;
        }

        public static List<FileVersion> GetMultiSelectedFileVersions(ExplorerCommandContext context)
        {
            List<FileVersion> fileVersions = new List<FileVersion>();
            foreach (object selected in GetSelectedObjects(context))
            {
                COAssociatedRecordFile fileRecord = selected as COAssociatedRecordFile;
                if (fileRecord != null)
                {
                    fileVersions.Add(fileRecord.CurrentFileVersion);
                }
            }
            return fileVersions;
        }

        public static List<ItemRevision> GetMultiSelectedItemRevisions(ExplorerCommandContext context)
        {
            List<ItemRevision> itemRevs = new List<ItemRevision>();
            foreach (object selected in GetSelectedObjects(context))
            {
                COAssociatedRecordItem itemRecord = selected as COAssociatedRecordItem;
                if (itemRecord != null)
                {
                    itemRevs.Add(itemRecord.CurrentItemRev);
                }
            }
            return itemRevs;
        }

        /// <summary>
        /// The item revision when exactly one record is selected and it is an item, else null.
        /// </summary>
        public static ItemRevision GetSingleSelectedItemRevision(ExplorerCommandContext context)
        {
            List<object> selected = GetSelectedObjects(context);
            COAssociatedRecordItem itemRecord = selected.Count == 1 ? selected[0] as COAssociatedRecordItem : null;
            return itemRecord != null ? itemRecord.CurrentItemRev : null;
        }

        /// <summary>
        /// The latest version of each file, once per file, in the order of the selection.
        /// </summary>
        public static List<FileVersion> GetLatestFileVersionsWithoutDuplicate(List<FileVersion> fileVersions)
        {
            List<FileVersion> latest = new List<FileVersion>();
            if (fileVersions == null || fileVersions.Count == 0)
            {
                return latest;
            }
            List<long> versionIds = new List<long>();
            HashSet<long> masterIds = new HashSet<long>();
            foreach (FileVersion fileVersion in fileVersions)
            {
                if (masterIds.Add(fileVersion.MasterId))
                {
                    versionIds.Add(fileVersion.VersionId);
                }
            }
            latest.AddRange(DocServices.Instance.GetLatestFilesByIds(ConnectionManager.Instance.Connection, versionIds.ToArray()).Select(f => f.FileVersion));
            return latest;
        }

        public static bool FilesInSelectionSetAreCheckedOutToMe(List<FileVersion> fileVersions)
        {
            long userId = ConnectionManager.Instance.Connection.UserID;
            foreach (FileVersion fileVersion in fileVersions)
            {
                if (!fileVersion.File.CheckedOut || fileVersion.File.CheckedOutUserId != userId)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Puts the latest files of the given masters in the change list, so the views show their
        /// new change-order state.
        /// </summary>
        public static void UpdateFileInContext(ExplorerCommandContext context, List<long> fileMasterIds)
        {
            if (fileMasterIds == null || fileMasterIds.Count == 0)
            {
                return;
            }
            foreach (File file in DocServices.Instance.GetLatestFilesByMasterIds(ConnectionManager.Instance.Connection, fileMasterIds.ToArray()))
            {
                context.ChangeList.OnUpdate(new FileExplorerObject(file), true);
            }
        }

        /// <summary>
        /// Sets the change order's item and file ids from its records and returns their item
        /// revisions and file versions.
        /// </summary>
        public static void UpdateCurrentCOWithRecords(ChangeOrder currentCO, List<ICOAssociatedRecord> records, out List<ItemRevision> itemRevList, out List<FileVersion> fileVersionList)
        {
            itemRevList = new List<ItemRevision>();
            fileVersionList = new List<FileVersion>();
            foreach (ICOAssociatedRecord record in records)
            {
                if (record is COAssociatedRecordItem)
                {
                    itemRevList.Add(((COAssociatedRecordItem)record).CurrentItemRev);
                }
                else if (record is COAssociatedRecordFile)
                {
                    fileVersionList.Add(((COAssociatedRecordFile)record).CurrentFileVersion);
                }
            }
            currentCO.ItemIterationIds = itemRevList.Select(i => i.IterationID).ToList();
            currentCO.AssociatedItemMasterIds = itemRevList.Select(i => i.MasterID).ToList();
            currentCO.FileVersionIds = fileVersionList.Select(f => f.VersionId).ToList();
            currentCO.AssociatedFileMasterIds = fileVersionList.Select(f => f.MasterId).ToList();
        }

        private static List<object> GetSelectedObjects(ExplorerCommandContext context)
        {
            List<object> selected = new List<object>();
            ExplorerSelectionSet selectionSet = context != null ? context.CurrentSelectionSet : null;
            if (selectionSet == null)
            {
                return selected;
            }
            if (selectionSet.OverrideSelection != null)
            {
                selected.Add(selectionSet.OverrideSelection);
                return selected;
            }
            foreach (object obj in selectionSet.Objects)
            {
                selected.Add(obj);
            }
            return selected;
        }
    }
}
