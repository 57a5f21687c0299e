/*
 * Reassigns replication-workgroup ownership of the item revisions and file versions selected among
 * a change order's associated records. OnExecute builds one display row per master ID and fills in
 * owner, lease expiry and assignability from the replication server. It then shows
 * ManageOwnershipForm and, on OK, starts ManageOwnership, which runs ManageOwnership_DoWork and
 * then ManageOwnership_Completed through a progress dialog. DoWork can pull in files paired with
 * items and related documentation, groups all IDs, and submits them in one transfer.
 * m_coAssociationMap, m_fileMap and m_groupedEntities carry state from OnExecute through DoWork
 * into the result table, so these steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using System.Data;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Request.Foundation.Currency;
using System.Drawing;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.API;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class COAssociateManageOwnershipCommand : ExplorerCommand
    {
        private const string GroupFieldName = "Group";
        private const string EntityFieldName = "Entity";
        private const string EntityErrorFieldName = "EntityError";

        /// <summary>
        /// Selected entities keyed by master ID, filled in OnExecute; GetPairedFiles reads the
        /// items from it and GetEntityName looks here first.
        /// </summary>
        private Dictionary<long, IEntity> m_coAssociationMap = new Dictionary<long, IEntity>();
        /// <summary>
        /// Extra files whose ownership moves with the selection; DoWork replaces it when pairing is
        /// on and extends it with documentation and visualization files, and GetEntityName falls
        /// back to it for IDs that were not selected.
        /// </summary>
        private Dictionary<long, Connectivity.Services.Document.File> m_fileMap = new Dictionary<long, Connectivity.Services.Document.File>();
        /// <summary>
        /// ID groups sent in one transfer: one single-ID group per selected entity, then one group
        /// per related-file key; BuildDataSource walks the same array to lay out result rows.
        /// </summary>
        private LongArray[] m_groupedEntities;
        private const string HelpKeyword = "ID_MANAGE_OWNERSHIP_ITEM.htm";

        public COAssociateManageOwnershipCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // Item revisions and file versions are merged into one IEntity list, items first, so
            // both kinds go through the same filtering and lookup.
            List<Connectivity.Services.Item.ItemRevision> itemRevs = Connectivity.Explorer.ChangeOrderFW.COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context);
            List<FileVersion> fileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);

            List<IEntity> entityList = new List<IEntity>();
            foreach (Connectivity.Services.Item.ItemRevision itemRev in itemRevs)
            {
                entityList.Add(itemRev);
            }

            foreach (Connectivity.Services.Document.FileVersion fileVersion in fileVersions)
            {
                entityList.Add(fileVersion);
            }

            // With nothing selected no dialog is shown and the maps keep their earlier contents.
            if (entityList.Count < 1)
            {
                return;
            }

            // initialize maps
            m_coAssociationMap.Clear();
            // The maps are instance fields, so entries from an earlier run on the same instance
            // would otherwise still feed pairing and name lookups.
            m_fileMap.Clear();

            // Retrieve selected entity data. The first step is to retrieve data from the application server.
            // The second step is to retrieve data from the replication server. Once the data has been retrieved
            // convert it into a list of EntityOwnershipDataModel object that will be used to start the dialog box
            // which will service the request.
            Dictionary<long, EntityOwnershipDataModel> entityOwnershipMap = new Dictionary<long, EntityOwnershipDataModel>();
            // Only master IDs that pass the filter below are sent for the ownership lookup.
            List<long> entityMasterIDs = new List<long>();

            foreach (IEntity entity in entityList)
            {
                long masterId = entity.EntityMasterId;
                string name = entity.EntityName;
                // Entities with master ID -1 or an empty name get no dialog row and no ownership
                // lookup.
                if ((masterId == -1) || (string.Compare(name, string.Empty) == 0))
                {
                    continue;
                }

                // A repeated master ID overwrites the earlier entry, so each master ID yields one
                // dialog row.
                m_coAssociationMap[masterId] = entity;

                if (entity is Connectivity.Services.Item.ItemRevision)
                {
                    entityOwnershipMap[masterId] = new EntityOwnershipDataModel(
                        masterId,
                        name,
                        FrameworkImages.GetImage(FrameworkImages.ImageIds16.Item),
                        Resource.ItemOwnershipImageTooltip,
                        string.Empty, // current owner replaced later; display empty for initial dialog processing
                        string.Empty, // ownership leased until value replaced later; display empty for initial dialog processing
                        false); // mass edit available replaced later; display false for initial dialog processing
                }
                else if (entity is Connectivity.Services.Document.FileVersion)
                {
                    // Files take a type icon from GetImage and, in the slot items use for a
                    // tooltip, their extension; for example "bracket.ipt" gives "ipt".
                    entityOwnershipMap[masterId] = new EntityOwnershipDataModel(
                        masterId,
                        name,
                        GetImage(((Connectivity.Services.Document.FileVersion)(entity)).File),
                        GetFileExtension(((Connectivity.Services.Document.FileVersion)(entity)).File.Name),
                        string.Empty, // current owner replaced later; display empty for initial dialog processing
                        string.Empty, // ownership leased until value replaced later; display empty for initial dialog processing                       
                        false); // mass edit available replaced later; display false for initial dialog processing
                }

                entityMasterIDs.Add(masterId);
            }

            // Retrieve data from the replication server.
            Dictionary<long, WorkgroupObject> workGroupMap = new Dictionary<long, WorkgroupObject>();
            // Workgroups are indexed by Id so that each ownership record's WkgrpId can be turned
            // into a display name.
            Wkgrp[] workGroups = ReplicationServiceMethods.GetAllWorkgroups(ConnectionManager.Instance.Connection);
            foreach (Wkgrp workGroup in workGroups)
            {
                workGroupMap[workGroup.Id] = new WorkgroupObject(workGroup);
            }

            WorkgroupObject localWorkGroup = new WorkgroupObject(ReplicationServiceMethods.GetLocalWorkgroup(ConnectionManager.Instance.Connection));
            // Each record updates the row with the same master ID; indexing throws if an EntId or
            // WkgrpId is absent from the maps.
            EntOwn[] entityOwnerships = ReplicationServiceMethods.GetOwnershipByEntityId(ConnectionManager.Instance.Connection, entityMasterIDs.ToArray());
            foreach (EntOwn entityOwnership in entityOwnerships)
            {
                entityOwnershipMap[entityOwnership.EntId].CurrentOwner = workGroupMap[entityOwnership.WkgrpId].ToString();
                entityOwnershipMap[entityOwnership.EntId].LeasedUntil = entityOwnership.ExpDate.ToString();
                // Ownership can be assigned when the local workgroup owns the entity or the lease
                // has expired; for example, with local workgroup 1, a record owned by 1 gives
                // true, and one owned by 2 gives true only if IsExp is set.
                entityOwnershipMap[entityOwnership.EntId].CanAssignOwnership = ((localWorkGroup.Workgroup.Id == entityOwnership.WkgrpId) || (entityOwnership.IsExp));
            }

            // convert to data model
            List<EntityOwnershipDataModel> dispData = new List<EntityOwnershipDataModel>();
            // Dialog rows follow the dictionary's enumeration order.
            foreach (KeyValuePair<long, EntityOwnershipDataModel> pair in entityOwnershipMap)
            {
                dispData.Add(pair.Value);
            }

            // determine whether item super class or file super class or both
            bool itemSuperObj = itemRevs.Count > 0;
            bool fileSuperObj = fileVersions.Count > 0;

            // Start the dialog
            ManageOwnershipForm form = new ManageOwnershipForm(ConnectionManager.Instance.Connection, dispData, itemSuperObj, fileSuperObj);
            form.SetHelpKeyword(HelpKeyword);
            // Work starts only after OK with at least one entity chosen in the dialog.
            if ((System.Windows.Forms.DialogResult.OK == form.ShowDialog()) && (form.SelectedEntityIds.Count > 0))
            {
                ManageOwnership(form.AssignedWorkgroup, form.SelectedEntityIds, form.Minutes, form.PairItemsAndFiles, form.IncludeDocumentation);

                // Every object in the current selection is reported as updated so that views
                // reload its ownership.
                if (context.CurrentSelectionSet != null)
                {
                    foreach (IExplorerObject entity in context.CurrentSelectionSet.Objects)
                    {
                        context.ChangeList.OnUpdate(entity, false);
                    }
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Hidden and disabled unless both checks below pass.
            commandState.Visible = false;
            commandState.Enabled = false;
            List<Connectivity.Services.Item.ItemRevision> itemRevs = COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context);
            List<FileVersion> fileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            if (itemRevs.Count < 1 && fileVersions.Count < 1)
            {
                return;
            }

            // The command is hidden while the local workgroup's replication state is offline,
            // since every step of it calls replication service methods.
            if (VaultExplorerAppBase.Instance.LocalWorkgroup.ReplState == ReplicationState.REPL_STATE_OFFLINE)
            {
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = true;
        }

        private void ManageOwnership(Wkgrp workgroup, List<long> selectedEntities, int minutes, bool pairItemsAndFiles, bool includeDocumentation)
        {
            // The progress dialog runs DoWork and Completed and is disposed once ShowDialog
            // returns.
            using (CommonProgressDlg progressDialog = new CommonProgressDlg(Resource.COOwnershipProgressDialogTitle, Resource.RecordOwnershipProgressDialogMessage1, Resource.COOwnershipProgressDialogMessage2, string.Empty, true))
            {
                // The dialog choices travel to the worker as one object through the progress
                // dialog's Argument.
                ManageCOAssociateOwnershipThreadData threadData = new ManageCOAssociateOwnershipThreadData(
                    progressDialog,
                    workgroup,
                    selectedEntities,
                    minutes,
                    pairItemsAndFiles,
                    includeDocumentation);

                progressDialog.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ManageOwnership_DoWork);
                progressDialog.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ManageOwnership_Completed);
                progressDialog.Argument = threadData;
				// DoWork never checks for cancellation, so cancelling is turned off.
				progressDialog.AllowCancel = false;

                progressDialog.ShowDialog();
            }
        }

        private void ManageOwnership_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // A null result tells Completed there is nothing to report.
            e.Result = null;

            try
            {
                ManageCOAssociateOwnershipThreadData threadData = e.Argument as ManageCOAssociateOwnershipThreadData;

                // With pairing, m_fileMap becomes the files attached to the selected items;
                // without it, it keeps what OnExecute left, which is empty after the Clear.
                if (threadData.PairItemsAndFiles)
                {
                    m_fileMap = GetPairedFiles(threadData.SelectedEntityIds);
                }

                // Documentation is followed only from files already in the map, so without pairing
                // this step never runs.
                if (threadData.IncludeDocumentation && (m_fileMap != null) && (m_fileMap.Count > 0))
                {
                    AddRelatedDocumentationFiles();
                }

                // create grouped entities to be sent to replication server.
                m_groupedEntities = new LongArray[threadData.SelectedEntityIds.Count + ((m_fileMap != null) ? m_fileMap.Count : 0)];

                // add selected entities to group
                for (int iter = 0; iter < threadData.SelectedEntityIds.Count; iter++)
                {
                    // Worked example: selected IDs 10 and 20 with two files in m_fileMap give an
                    // array of length 4, where slots 0 and 1 hold {10} and {20}.
                    m_groupedEntities[iter] = new LongArray();
                    m_groupedEntities[iter].Items = new long[] { threadData.SelectedEntityIds[iter] };
                }

                // add designviz and location dependent to files
                if ((m_fileMap != null) && (m_fileMap.Count > 0))
                {
                    // Each key returned here heads one group holding that key followed by its
                    // related files' master IDs.
                    Dictionary<long, List<FileVersion>> relatedFiles = OwnershipUtils.GetRelatedDesignVisualizationFiles(ConnectionManager.Instance.Connection, new List<Connectivity.Services.Document.File>(m_fileMap.Values));

                    int currentGroup = 0;
                    foreach (KeyValuePair<long, List<FileVersion>> pair in relatedFiles)
                    {
                        // File groups begin after the selected-entity groups; with two selected
                        // IDs the first key goes to slot 2, so key 500 with related files 501 and
                        // 502 becomes {500, 501, 502}.
                        int startingGroup = currentGroup + threadData.SelectedEntityIds.Count;
                        m_groupedEntities[startingGroup] = new LongArray();
                        m_groupedEntities[startingGroup].Items = new long[relatedFiles[pair.Key].Count + 1];
                        m_groupedEntities[startingGroup].Items[0] = pair.Key;

                        for (int iter = 0; iter < relatedFiles[pair.Key].Count; iter++)
                        {
                            m_groupedEntities[startingGroup].Items[iter + 1] = relatedFiles[pair.Key][iter].File.MasterId;

                            // Related files are added to the map so that GetEntityName can name
                            // their rows in the result table.
                            if (!m_fileMap.ContainsKey(relatedFiles[pair.Key][iter].File.MasterId))
                            {
                                m_fileMap[relatedFiles[pair.Key][iter].File.MasterId] = relatedFiles[pair.Key][iter].File;
                            }
                        }

                        currentGroup++;
                    }
                }

                // apply grouped entities to server and grab results
                XferStatus[] results = ReplicationServiceMethods.TransferEntityGroupOwnership(ConnectionManager.Instance.Connection, threadData.Workgroup.Id, m_groupedEntities, threadData.Minutes);
                e.Result = results;
            }
            catch (Exception ex)
            {
                // The exception is handed to Completed as the result instead of being thrown from
                // the worker, so Completed can show it.
                e.Result = ex;
            }
        }

        /// <summary>
        /// Collects native and attachment files of each selected item, skipping cloaked ones.
        /// Selected files have no paired files of their own and are passed over.
        /// </summary>
        private Dictionary<long, Connectivity.Services.Document.File> GetPairedFiles(List<long> selectedEntities)
        {
            Dictionary<long, Connectivity.Services.Document.File> pairedFiles = new Dictionary<long, Connectivity.Services.Document.File>();

            foreach (long entity in selectedEntities)
            {
                // Selected files cast to null here and are passed over.
                Connectivity.Services.Item.ItemRevision itemRev = m_coAssociationMap[entity] as Connectivity.Services.Item.ItemRevision;
                if (itemRev == null)
                {
                    continue;
                }
                List<FileAssociation> fileAssociations = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Native);
                // Native associations come first and attachments after, in one combined list.
                fileAssociations.AddRange(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment));
                foreach (FileAssociation fileAssociation in fileAssociations)
                {
                    if (!pairedFiles.ContainsKey(fileAssociation.FileIterationID) && (!fileAssociation.FileCloaked))
                    {
                        // A version ID that resolves to no file is dropped.
                        Connectivity.Services.Document.File pairedFile = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection, fileAssociation.FileIterationID);
                        if (pairedFile != null)
                        {
                            pairedFiles[pairedFile.Id] = pairedFile;
                        }
                    }
                }
            }

            return pairedFiles;
        }

        /// <summary>
        /// Work down the list of selected fileVersions using parent/child relationships and add any documentation files that
        /// we find in the link chain. Also walk all linked files getting their DesignViz and LifecycleDependent members too.
        /// Documentation files can be either parents or children to other files.
        /// </summary>
        private void AddRelatedDocumentationFiles()
        {
            // put all fileVersions in list
            List<FileVersion> fileVersions = new List<FileVersion>(m_fileMap.Count);
            foreach (KeyValuePair<long, Connectivity.Services.Document.File> pair in m_fileMap)
            {
                // Each file in the map contributes the FileVersion it holds as a starting point
                // for the documentation search.
                fileVersions.Add(pair.Value.FileVersion);
            }

            List<List<EntityRelationship>> hierarchies = OwnershipUtils.GetRelatedDocumentationFiles(ConnectionManager.Instance.Connection, fileVersions);

            foreach (List<EntityRelationship> relationships in hierarchies)
            {
                foreach (EntityRelationship rel in relationships)
                {
                    // Only the parent side of each relationship is added, keyed by master ID, and
                    // existing entries are kept; the parent is assumed to be a FileVersion.
                    if (!m_fileMap.ContainsKey(rel.Parent.Entity.EntityMasterId))
                    {
                        m_fileMap[rel.Parent.Entity.EntityMasterId] = ((Connectivity.Services.Document.FileVersion)(rel.Parent.Entity)).File;
                    }
                }
            }
        }

        private void ManageOwnership_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null)
            {
                return;
            }

            // Errors captured by DoWork are shown here.
            if (e.Result is Exception)
            {
                Library.ShowError(e.Result as Exception, null);
                return;
            }

            // A status array opens the per-entity status dialog; any other non-null result falls
            // through to the generic success message.
            XferStatus[] results = e.Result as XferStatus[];
            if (results != null)
            {
                int successfulAssignments = 0;
                // successfulAssignments is filled through the ref parameter while the rows are
                // built.
                DataTable dataTable = this.BuildDataSource(results, ref successfulAssignments);

                ManageOwnershipStatusDialog statusDialog = new ManageOwnershipStatusDialog(successfulAssignments, Resource.manageOwnershipStatusGridHeader, dataTable, true);
                statusDialog.ShowDialog();
            }
            else
            {
                Library.ShowMessage(Resource.entityOwnershipSuccessfulAssignmentMessage, Resource.entityOwnershipSuccessfulAssignmentDialogTitle, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
            }
        }

        private DataTable BuildDataSource(XferStatus[] results, ref int successCount)
        {
            // Statuses are indexed by EntId, and a later status for the same ID replaces the
            // earlier one.
            Dictionary<long, XferStatus> statusDictionary = new Dictionary<long, XferStatus>();
            foreach (XferStatus result in results)
            {
                statusDictionary[result.EntId] = result;
            }

            successCount = 0;
            DataTable returnValue = new DataTable();
            List<DataColumn> columns = this.GetDataColumns();
            returnValue.Columns.AddRange(columns.ToArray());
            // Rows follow group order and, within a group, ID order; for {500, 501, 502} all three
            // rows carry the name of 500 in the Group column.
            foreach (LongArray group in m_groupedEntities)
            {
                string groupName = string.Empty;
                foreach (long entityId in group.Items)
                {
                    // The group name comes from the first ID in the group that yields a non-empty
                    // name.
                    if (StringUtils.IsNullOrEmpty(groupName))
                    {
                        groupName = this.GetEntityName(entityId);
                    }

                    string result = string.Empty;
                    // An ID with no status makes the indexer throw; a failure is shown as its
                    // error-code message formatted with ErrorParam, and a success counts toward
                    // successCount as either complete or pending.
                    if (!statusDictionary[entityId].IsSuccess)
                    {
                        result = string.Format(new VaultServiceErrorExceptionParser().GetMessage(statusDictionary[entityId].ErrorCode), statusDictionary[entityId].ErrorParam);
                    }
                    else
                    {
                        result = (statusDictionary[entityId].IsComplete ? Resource.ownershipAssignmentCompleteText : Resource.ownershipAssignmentPendingText);
                        successCount++;
                    }

                    DataRow row = returnValue.NewRow();
                    row[GroupFieldName] = groupName;
                    row[EntityFieldName] = this.GetEntityName(entityId);
                    row[EntityErrorFieldName] = result;
                    returnValue.Rows.Add(row);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Looks up selected entities first and then m_fileMap; an ID in neither throws.
        /// </summary>
        private string GetEntityName(long id)
        {
            if (!m_coAssociationMap.ContainsKey(id))
            {
                return m_fileMap[id].Name;
            }

            return m_coAssociationMap[id].EntityName;
        }

        private List<DataColumn> GetDataColumns()
        {
            List<DataColumn> returnValue = new List<DataColumn>();

            // Column names match the constants BuildDataSource writes to, and the captions come
            // from resources.
            DataColumn groupColumn = new DataColumn(GroupFieldName);
            groupColumn.Caption = Resource.GroupColumnTitle;
            returnValue.Add(groupColumn);

            DataColumn entityColumn = new DataColumn(EntityFieldName);
            entityColumn.Caption = Resource.COOwnershipNameColumnTitle;
            returnValue.Add(entityColumn);

            DataColumn resultColumn = new DataColumn(EntityErrorFieldName);
            resultColumn.Caption = Resource.COOwnershipResultsColumnTitle;
            returnValue.Add(resultColumn);

            return returnValue;

        }

        /// <summary>
        /// Picks an icon by file classification first, then by the version name's extension, and
        /// uses a fixed name as the fallback when the version name is empty.
        /// </summary>
        private Image GetImage(Connectivity.Services.Document.File file)
        {
            Image image = null;
            if (file.FileVersion.FileClass == FileClassification.DesignVisualization)
            {
                image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Visualization);
            }
            else if (file.FileVersion.FileClass == FileClassification.DesignDocumentation)
            {
                image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Documentation);
            }
            else if (file.FileVersion.FileClass == FileClassification.VaultFolderShortCut)
            {
                image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ShortCutFile);
            }
            else if (file.FileVersion.Name.Length > 0)
            {
                image = ImageManager.FindExtensionImage("stock16x16", file.FileVersion.Name);
            }
            else
            {
                image = ImageManager.FindExtensionImage("stock16x16", ".sasasas");
            }

            return image;
        }

        /// <summary>
        /// Returns the text after the last dot, so "part.v2.ipt" gives "ipt", while "name." or a
        /// name with no dot gives an empty string, as does a null or empty name.
        /// </summary>
        private string GetFileExtension(string fileName)
        {
            string returnValue = string.Empty;

            if (StringUtils.IsNullOrEmpty(fileName) == false)
            {
                int extPos = fileName.LastIndexOf('.');
                if (extPos != -1)
                {
                    returnValue = fileName.Substring(extPos + 1);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Bundles the dialog choices and the progress dialog so they can reach the worker as a
        /// single Argument.
        /// </summary>
        public class ManageCOAssociateOwnershipThreadData
        {
            public ManageCOAssociateOwnershipThreadData(Connectivity.Common.ICommonProgressReporter progressReporter, Wkgrp workgroup, List<long> selectedEntityIds, int minutes, bool pairItemsAndFiles, bool includeDocumentation)
            {
                this.ProgressReporter = progressReporter;
                this.Workgroup = workgroup;
                this.SelectedEntityIds = selectedEntityIds;
                this.Minutes = minutes;
                this.PairItemsAndFiles = pairItemsAndFiles;
                this.IncludeDocumentation = includeDocumentation;
            }

            public Connectivity.Common.ICommonProgressReporter ProgressReporter
            {
                get;
                set;
            }

            public Wkgrp Workgroup
            {
                get;
                set;
            }

            public List<long> SelectedEntityIds
            {
                get;
                set;
            }

            public int Minutes
            {
                get;
                set;
            }

            public bool PairItemsAndFiles
            {
                get;
                set;
            }

            public bool IncludeDocumentation
            {
                get;
                set;
            }
        }
    }
}
