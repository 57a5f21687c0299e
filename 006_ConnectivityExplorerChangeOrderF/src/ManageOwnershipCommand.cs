/*
 * Lets the user reassign replication ownership of the selected change orders to a workgroup for a
 * number of minutes. OnExecute collects the selected orders by entity master id into m_coMap and
 * builds one row model per order. It fills in the current owner, lease expiry and assignability
 * from the replication service, then shows the ownership dialog. On OK, ManageOwnership runs the
 * transfer inside a progress dialog. Its background handler calls the service, and its completion
 * handler shows either the error or a per-order status grid, which BuildDataSource builds by
 * reading the names back from m_coMap. OnUpdate shows the command only when replication is active
 * and every selected object is a change order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ManageOwnershipCommand : ExplorerCommand
    {
        #region Constants
        const string EntityFieldName = "Entity";
        const string EntityErrorFieldName = "EntityError";
        const string HelpKeyword = "ID_MANAGE_OWNERSHIP_CO.htm";
        #endregion Constants

        #region Members

        /// <summary>
        /// Maps an entity master id to its selected explorer object. OnExecute fills it and
        /// BuildDataSource reads it to name each result row, so it must hold every id sent for
        /// transfer.
        /// </summary>
        private Dictionary<long, ChangeOrderExplorerObject> m_coMap = new Dictionary<long, ChangeOrderExplorerObject>();

        #endregion Members

        #region Public Methods

        public override void OnExecute(ExplorerCommandContext context)
        {
            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
            if (selectionSet == null || selectionSet.Objects.Count < 1)
            {
                return;
            }

            // Clearing drops orders from an earlier run, so result rows only name orders from this
            // selection.
            m_coMap.Clear();

            // Add the selected entity list to the dialog
            Dictionary<long, EntityOwnershipDataModel> entityOwnershipDataModelDictionary;
            entityOwnershipDataModelDictionary = new Dictionary<long, EntityOwnershipDataModel>(selectionSet.Objects.Count);
            List<long> entIds = new List<long>(selectionSet.Objects.Count);
            // Objects that are not change orders are skipped. A master id seen twice keeps one
            // dictionary entry, but entIds gets it once for each time it appears.
            foreach (object obj in selectionSet.Objects)
            {
                ChangeOrderExplorerObject coObj = obj as ChangeOrderExplorerObject;
                if (coObj != null)
                {
                    m_coMap[coObj.ChangeOrder.EntityMasterId] = coObj;
                    entityOwnershipDataModelDictionary[coObj.ChangeOrder.EntityMasterId] = new EntityOwnershipDataModel(
                        coObj.ChangeOrder.EntityMasterId,
                        coObj.Name,
                        FrameworkImages.GetImage(FrameworkImages.ImageIds16.CAN_ASSIGN_OWNERSHIP),
                        Resource.ChangeOrderOwnershipImageTooltip,
                        String.Empty,
                        String.Empty,
                        false);
                    entIds.Add(coObj.ChangeOrder.EntityMasterId);
                }
            }

            // Without any change order in the selection there is nothing to query or show.
            if (entIds.Count == 0)
            {
                return;
            }

            //Buld the worlspace map
            Dictionary<long, WorkgroupObject> workgroupMap = new Dictionary<long, WorkgroupObject>();
            // Ownership records carry only workgroup ids, and this map turns them into display
            // names.
            Autodesk.Connectivity.WebServices.Wkgrp[] wkgrps = ReplicationServiceMethods.GetAllWorkgroups(ConnectionManager.Instance.Connection);
            foreach (Autodesk.Connectivity.WebServices.Wkgrp wkgrp in wkgrps)
            {
                workgroupMap[wkgrp.Id] = new WorkgroupObject(wkgrp);
            }

            //Get the current local workgroup
            WorkgroupObject localWg = new WorkgroupObject(ReplicationServiceMethods.GetLocalWorkgroup(
                ConnectionManager.Instance.Connection));

            //Query current ownerships
            EntOwn[] entOwns = ReplicationServiceMethods.GetOwnershipByEntityId(ConnectionManager.Instance.Connection, entIds.ToArray());
            // Each record must name a requested entity and a workgroup held in the map, since the
            // dictionary indexers throw KeyNotFoundException otherwise. Entities with no record
            // keep the values given when their model was built.
            foreach (EntOwn entOwn in entOwns)
            {
                entityOwnershipDataModelDictionary[entOwn.EntId].CurrentOwner = workgroupMap[entOwn.WkgrpId].ToString();
                entityOwnershipDataModelDictionary[entOwn.EntId].LeasedUntil = entOwn.ExpDate.ToString();
                // Assignment is allowed when the lease has expired or the local workgroup is the
                // owner. For example, an order owned by workgroup 3 with an active lease cannot be
                // assigned from local workgroup 1.
                entityOwnershipDataModelDictionary[entOwn.EntId].CanAssignOwnership = entOwn.IsExp || localWg.Workgroup.Id == entOwn.WkgrpId;
            }

            List<EntityOwnershipDataModel> entityOwnershipDataModelList = new List<EntityOwnershipDataModel>();
            foreach (KeyValuePair<long, EntityOwnershipDataModel> entry in entityOwnershipDataModelDictionary)
            {
                entityOwnershipDataModelList.Add(entry.Value);
            }

            // Create the dialog
            ManageOwnershipForm form = new ManageOwnershipForm(ConnectionManager.Instance.Connection, entityOwnershipDataModelList, false, false);
            form.SetHelpKeyword(HelpKeyword);

            // Specified command action is to be performed on the selected entities
            if (DialogResult.OK == form.ShowDialog() && form.SelectedEntityIds.Count > 0)
            {
                ManageOwnership(form.AssignedWorkgroup, form.SelectedEntityIds, form.Minutes);
                // Every object in the current selection is refreshed, including any the user did
                // not pick in the dialog.
                foreach(IExplorerObject obj in context.CurrentSelectionSet.Objects)
                {
                    context.ChangeList.OnUpdate(obj, false);
                }
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Command state defaults initially to visible, enabled.
            commandState.Visible = false;
            commandState.Enabled = false;

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            if (selectionSet == null || selectionSet.Objects.Count < 1)
            {
                return;
            }

            // Without replication there is no ownership to manage, so the command stays hidden.
            if (VaultExplorerAppBase.Instance.LocalWorkgroup.ReplState == ReplicationState.NO_REPLICATION)
            {
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = true;

            // Verify that all objects are CO objects
            foreach (object obj in selectionSet.Objects)
            {
                // One object that is not a change order hides the command for the whole selection.
                if (!(obj is ChangeOrderExplorerObject))
                {
                    commandState.Visible = false;
                    commandState.Enabled = false;
                    return;
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Shows the progress dialog modally with the transfer as its background work; the using
        /// block disposes the dialog once ShowDialog returns.
        /// </summary>
        private void ManageOwnership(Wkgrp workgroup, List<long> selectedEntities, int minutes)
        {
            // Create progress form
            using (CommonProgressDlg progressForm = new CommonProgressDlg(Resource.COOwnershipProgressDialogTitle,
                Resource.COOwnershipProgressDialogMessage1, Resource.COOwnershipProgressDialogMessage2, string.Empty, true))
            {
                // Create the data holding object
                ManageCOOwnershipThreadData contextArg = new ManageCOOwnershipThreadData(progressForm, workgroup, selectedEntities, minutes);

                // Asynchronous operation on the progress form
                progressForm.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ManageOwnership_DoWork);
                // The completion handler reads the e.Result that the work handler sets, so the two
                // must agree on its possible types.
                progressForm.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ManageOwnership_Completed);
                // The inputs are bundled into one object so the work handler reads them from
                // e.Argument rather than from the ownership dialog.
                progressForm.Argument = contextArg;

                // Progress form not cancelable
                progressForm.AllowCancel = false;

                progressForm.ShowDialog();
            }
        }

        /// <summary>
        /// Called when managing ownership on a single item or list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManageOwnership_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Initialize return result
            e.Result = null;

            try
            {
                // Extract method data
                ManageCOOwnershipThreadData contextData = e.Argument as ManageCOOwnershipThreadData;

                // Each id goes into its own one-element group, so the service transfers and
                // reports on each order separately. For example, ids 5 and 9 become groups {5} and
                // {9}.
                LongArray[] idArrays = new LongArray[contextData.SelectedEntityIds.Count];
                for (int i = 0; i < contextData.SelectedEntityIds.Count; i++)
                {
                    idArrays[i] = new LongArray();
                    idArrays[i].Items = new long[1] { contextData.SelectedEntityIds[i] };
                }

                XferStatus[] results = ReplicationServiceMethods.TransferEntityGroupOwnership(ConnectionManager.Instance.Connection,
                contextData.Workgroup.Id, idArrays, contextData.Minutes);
                // e.Result ends as this status array or, from the catch below, as the exception;
                // the completion handler tells them apart by type.
                e.Result = results;

            }
            catch (Exception ex)
            {
                // Return the exception
                e.Result = ex;
            }
        }

        private void ManageOwnership_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A null result, which also occurs when the service returns null, ends without any
            // message.
            if (e.Result == null)
            {
                return;
            }

            // If the result is an exception, show it.
            if (e.Result is Exception)
            {
                Library.ShowError(e.Result as Exception);
                return;
            }

            XferStatus[] results = e.Result as XferStatus[];
            if (results != null)
            {
                // Transfer Entity Ownership returns a result object per entity id  
                int successCount = 0;
                // successCount is passed by reference and BuildDataSource sets it to the number of
                // successful transfers for the status dialog.
                DataTable dataSource = BuildDataSource(results, ref successCount);

                //Display the results dialog
                ManageOwnershipStatusDialog dialog = new ManageOwnershipStatusDialog(successCount, Resource.manageOwnershipStatusGridHeader, dataSource);
                dialog.ShowDialog();
                return;
            }
            else
            {
                // ManageOwnership returns no result, but an exception on failure.  If we did not get an exception, we succeeded.
                Library.ShowMessage(
                        Resource.entityOwnershipSuccessfulAssignmentMessage,
                        Resource.entityOwnershipSuccessfulAssignmentDialogTitle,
                        ButtonConfiguration.OK);
            }
        }

        /// <summary>
        /// Build the grid data source from the results
        /// </summary>
        /// <param name="results"></param>
        /// <param name="successCount"></param>
        /// <returns></returns>
        private DataTable BuildDataSource(XferStatus[] results, ref int successCount)
        {
            // Reset here so the count reflects only this result array.
            successCount = 0;

            //Create datatable 
            DataTable dataSource = new System.Data.DataTable();

            //Build Columns
            List<DataColumn> dataColumns = GetDataColumns();
            dataSource.Columns.AddRange(dataColumns.ToArray());

            //Loop through results adding rows to datatable
            foreach (XferStatus result in results)
            {
                string errorMsg = string.Empty;
                if (!result.IsSuccess)
                {
                    VaultServiceErrorExceptionParser parser = new VaultServiceErrorExceptionParser();
                    // The parser's message for the error code is used as a format string and
                    // filled in with the status's error parameter.
                    errorMsg = String.Format(parser.GetMessage(result.ErrorCode), result.ErrorParam);
                }
                else
                {
                    // A success is either complete or pending, and both count. For example, one
                    // failure, one complete and one pending give successCount 2.
                    errorMsg = result.IsComplete ? Resource.ownershipAssignmentCompleteText : Resource.ownershipAssignmentPendingText;
                    successCount++;
                }

                DataRow dataRow = dataSource.NewRow();
                // The row name comes from m_coMap, so every result EntId must be one of the master
                // ids collected in OnExecute.
                dataRow[EntityFieldName] = m_coMap[result.EntId].Name;
                dataRow[EntityErrorFieldName] = errorMsg;
                dataSource.Rows.Add(dataRow);
            }

            return dataSource;
        }

        /// <summary>
        /// Build a list of DataColumns for the dialog
        /// </summary>
        /// <returns></returns>
        private List<DataColumn> GetDataColumns()
        {
            List<DataColumn> dataColumns = new List<DataColumn>();
            //DataColumn: Entity 
            DataColumn entityColumn = new DataColumn(EntityFieldName);
            entityColumn.Caption = Resource.COOwnershipNameColumnTitle;
            dataColumns.Add(entityColumn);

            //DataColumn: EntityError
            DataColumn entityErrorColumn = new DataColumn(EntityErrorFieldName);
            entityErrorColumn.Caption = Resource.COOwnershipResultsColumnTitle;
            dataColumns.Add(entityErrorColumn);

            return dataColumns;
        }


        #endregion Private Methods

        #region Internal Classes
        /// <summary>
        /// Carries the transfer inputs from the UI thread to the worker through the progress
        /// dialog's Argument.
        /// </summary>
        public class ManageCOOwnershipThreadData
        {
            public ManageCOOwnershipThreadData(ICommonProgressReporter progressReporter, Wkgrp workgroup,
                List<long> selectedEntityIds, int minutes)
            {
                ProgressReporter = progressReporter;
                Workgroup = workgroup;
                SelectedEntityIds = selectedEntityIds;
                Minutes = minutes;
            }

            public ICommonProgressReporter ProgressReporter { get; set; }

            public Wkgrp Workgroup { get; set; }

            public List<long> SelectedEntityIds { get; set; }

            public int Minutes { get; set; }
        }

        #endregion Internal Classes
    }
}
