/*
 * Runs the edit cycle for one change order. OnExecute checks the order out for editing, reloads
 * it, records a snapshot of its attachments, user-defined properties and associated items and
 * files, and shows a modal detail form. The form calls Save, which compares the form's state with
 * that snapshot and sends only the additions and deletions in one UpdateChangeOrder call. Save
 * then checks the order out again and retakes the snapshot, so later saves are compared with the
 * saved state. When the dialog closes, OnExecute refreshes the explorer and undoes edit mode
 * unless a save lost edit access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Application.VaultBase;

using Connectivity.Common;

using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;

using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;

using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

using MfgFoundation = Connectivity.Explorer.Foundation;
using FileVersion = Connectivity.Services.Document.FileVersion;
using VltExceptionParser = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The command is tied to change order objects, and to custom entity objects only in the
    /// preview view. OnExecute and OnUpdate still act only when the target is a
    /// ChangeOrderExplorerObject, so any other selection leaves the command disabled or doing
    /// nothing.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class EditCOCommand : ExplorerCommand
    {
        // constants
        const string CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE = "180";
        /// <summary>
        /// Compared with the service error code when Save checks the order out again after an
        /// update. A match means the save went through but the user may no longer edit, so the form
        /// is closed.
        /// </summary>
        const int NO_CHANGE_ORDER_EDIT_ACCESS_ERRORCODE = 303;
        /// <summary>
        /// When opening fails with exactly one restriction carrying this code, it is shown in a
        /// restrictions dialog instead of going to the general restriction handler.
        /// </summary>
        const int FULL_RESTRICT_CODE = 3000;
        /// <summary>
        /// If any restriction with this code appears in a failed save, Save puts back the number
        /// held in m_originalCOnumber.
        /// </summary>
        const int DUPLICATE_NAME_RESTRICT_CODE = 3007;

        // keep current selected CO
        private ChangeOrderExplorerObject m_coEo;
        /// <summary>
        /// Working copy of the order. Each server call that returns an order (edit, reload, update)
        /// replaces it, and Save first takes the form's copy so the values edited in the form are
        /// the ones sent.
        /// </summary>
        private ChangeOrder m_changeOrder;

        // keep current wf
        private Workflow m_wf;

        // origin data, for comparing mixed contect of associated records and workflow users.
        private List<long> m_originAttachFileMasterIds;
        /// <summary>
        /// These snapshot lists are filled by SetOriginProps when the form opens and after each
        /// successful save. Save hands each snapshot and the matching current list to
        /// COChangeParser to get what to add and delete, so a stale snapshot would send the wrong
        /// differences.
        /// </summary>
        private List<long> m_originFileMasterIds;
        private List<PropertyItem> m_originProps;
        private List<long> m_originItemMasterIds;

        /// <summary>
        /// Created for each run in OnExecute and disposed after ShowDialog returns. Save and
        /// CancelActivity run as its event callbacks while it is shown.
        /// </summary>
        private CODetailForm m_form;

        // flag if has save
        private bool m_hasSaved;

        // flag if the form close by "no current state change of the adding user access"
        private bool m_formCloseCausedByNoAccess;

        // hold the original CO number. origin code refer to get number from explorer tree, but it will cause defect if edit <User stop updating> ECO dialog and directly click "save". Thus keep a separate copy within this command.
        private string m_originalCOnumber = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public EditCOCommand()
        {
        }

        /// <summary>
        /// Constructor. Initialize the COExplorerObject
        /// </summary>
        public EditCOCommand(ChangeOrderExplorerObject coEo)
        {
            // An object given here is edited regardless of the current selection.
            m_coEo = coEo;
        }

        /// <summary>
        /// Here is where the actual action happens!!!
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Both flags are reset for each run because the same instance can execute again.
                // Only Save sets them, and OnExecute reads them after the dialog closes.
                m_hasSaved = false;
                m_formCloseCausedByNoAccess = false;

                // Uses the object given to the constructor if there is one. Otherwise it takes the
                // selection only when exactly one object is selected and it is a change order, so
                // zero, several or other objects end the command without a message.
                ChangeOrderExplorerObject _coEo = m_coEo;
                if (m_coEo == null)
                {
                    ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                    if (selectionSet != null && selectionSet.Objects.Count == 1)
                    {
                        _coEo = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                    }
                }

                if (_coEo == null) { return; }

                m_changeOrder = _coEo.ChangeOrder;

                //Step 1: go to edit mode 
                ChangeOrderMgr dataMgr = this.GetCODataMgr();
                if (dataMgr == null)
                {
                    // Goes to the catch block below, which picks a message from the error code and
                    // restrictions.
                    throw new Exception();
                }
                // Checking the order out returns the order, which is then reloaded by id so the
                // form works on the server's current copy.
                m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
                if (m_changeOrder != null)
                {
                    m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
                }
                m_wf = m_changeOrder.Workflow;


                // Patch to clear the ECO attachment side bar thumbnails
                // Ideally this property provider should have been refreshed by the core platform.
                Connectivity.Explorer.Framework.PropertyProvider coPropProvider = Connectivity.Explorer.Framework.ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                coPropProvider.ReloadDefinitions();

                // update review status
                ChangeOrderObjectType typeDef = (ChangeOrderObjectType)Connectivity.Explorer.Framework.ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                typeDef.UpdateReviewStatus(m_changeOrder);

                // update the CO number to be the original number for keeping comparing to the new ECO number 
                m_originalCOnumber = m_changeOrder.Number;

                // Step 2: pop up dialog and edit the CO
                m_form = new CODetailForm();
                m_form.ExplorerDataModel = this.GetCODataMgr();

                m_form.Mode = ComponentMode.EDIT_MODE;
                m_form.ChangeOrder = m_changeOrder;

                // Must run after the form has been given the order, because SetOriginProps reads
                // the user-defined properties from the form's general control.
                SetOriginProps();

                // Save can run several times while the dialog stays open, once for each save
                // click. CancelActivity runs when the form reports a cancelled workflow activity.
                m_form.OnSaveClick += new CODetailForm.SaveClick(Save);
                m_form.OnCancelledActivity += new CODetailForm.CancelActivity(CancelActivity);
                m_form.ShowDialog();

                // If a workflow activity is still in process when the dialog closes, none of the
                // refresh or undo steps below run.
                if (!m_form.ActivityInProcess)
                {
                    // After a successful save the explorer is refreshed from the saved order. With
                    // no save, a refresh happens only if the file view changed, and then it uses
                    // the original object.
                    if (m_hasSaved)
                    {
                        // Clear the propertyCache for this ChangeOrder Entity, so the CO can reflect the changes
                        // made through the form.
                        MfgFoundation.FoundationRequestWrapper.ClearPropertyCacheByEntity(m_changeOrder);

                        // A new explorer object wraps the saved order, so the tree shows its
                        // updated number and properties.
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_changeOrder), true);

                        if (WorkListManager.Instance != null)
                        {
                            WorkListManager.Instance.Reload();
                        }
                    }
                    else if (m_form.TabControl.IsFileViewUpdated)
                    {
                        _coEo.ForceRefresh = true;
                        context.ChangeList.OnUpdate(_coEo, true);
                    }

                    // has not save, CO in edit mode. Undo the edit mode
                    if (!m_formCloseCausedByNoAccess)
                    {
                        // This also runs after a successful save, because Save checks the order
                        // out again after updating. It is skipped only when that checkout failed
                        // for lack of edit access.
                        this.GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                    }
                }
                m_form.Dispose();
            }
            catch (Exception e)
            {
                // We cannot dettermine the attachments for a CO have become unavailable. 
                // so try to catch the error code "180", and will show the WFA message for user checking and attaching "reachable" files 

                string errorCode = VltExceptionParser.GetErrorCode(e).Trim();

                // The message text and the parsed error code are both compared, so either form of
                // the attachment error shows the file-not-available message.
                if (e.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE || errorCode == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE, Resource.IDS_CO_ATTACH_FILE_ERROR);
                    return;
                }
                else if (errorCode.Equals("401"))
                {
                    // Error code 401 is shown with the exception's own message.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e, null);
                }
                else if (errorCode.Equals("1602"))
                {
                    //Show shorter message

                    string msg = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(e);
                    string title = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetTitle(e);
                    // The parsed message is used as a format string, and the change order name
                    // fills any {0} placeholder in it.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(string.Format(msg, m_changeOrder.Name), title);
                }
                else if (e is Autodesk.Connectivity.Extensibility.Framework.ExtensionException)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e, null);
                }
                else
                {
                    // Otherwise the restrictions decide the message. Exactly one full restriction
                    // opens a restrictions dialog with its code and reason labels. Several
                    // restrictions, or one with another code, go to the workflow transaction
                    // handler. No restrictions at all gives a plain error box.
                    IList<Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction> restrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(e);
                    if (restrictions.Count > 0)
                    {
                        if (restrictions.Count == 1 && (int)restrictions[0].RestrictionCode == FULL_RESTRICT_CODE)
                        {
                            // warning the ECO is waiting for action.
                            ArrayList list = new ArrayList();
                            string restrictionCodeLabel;
                            string restrictionReasonLabel;
                            CORestrictionUtility.GenerateRestrictionAndReason(restrictions[0], out restrictionCodeLabel, out restrictionReasonLabel);
                            list.Add(new RestrictionsDialog.RestrictionReasonPair(
                                restrictionCodeLabel,
                                restrictionReasonLabel));

                            RestrictionsDialog dlg = new RestrictionsDialog(list);
                            dlg.SetMessagesExplicit(
                                Resource.IDS_GENERAL_OP_TITLE,
                                Resource.IDS_GENERAL_OP_INFO,
                                string.Empty,
                                string.Empty);
                            dlg.ShowDialog();
                        }
                        else
                        {
                            CORestrictionUtility.HandleException(e, ChangeOrderOperations.WorkflowTransaction);
                        }
                    }
                    else
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e, null);
                    }
                }
            }
        }

        // after WF assignment step, if user click save button, revert the ECO to editable status
        private void CancelActivity()
        {
            // Clearing both flags lets the close path in OnExecute run its refresh and undo steps,
            // and lets Save treat the next click as a normal save. The order is then checked out
            // and reloaded again, as at the start of OnExecute.
            m_form.ActivityInProcess = false;
            m_form.ActivityCancelled = false;
            m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
            if (m_changeOrder != null)
            {
                m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
            }
        }

        /// <summary>
        /// Return the state that the command should be displayed in.
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            try
            {
                // The command starts visible but disabled, so every early return leaves it greyed
                // out. State names are compared exactly as written.
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;
                if (selectionSet == null || selectionSet.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrderExplorerObject eo = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                if (eo == null)
                {
                    return;
                }

                // Enabled only for a single selected change order. Cancelled and Closed orders
                // cannot be edited.
                if ((eo.ChangeOrder.StateName != "Cancelled") && (eo.ChangeOrder.StateName != "Closed"))
                {
                    commandState.Enabled = true;
                }
                else
                {
                    commandState.Enabled = false;
                }
            }
            catch (Exception e)
            {
                // A failure here is shown to the user, and the command state keeps whatever values
                // had been set before it.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e, null);
            }
        }

        /// <summary>
        /// Adds to AttachedFileMasterIds the file master id of each attached version that is not
        /// already listed. It then copies that list, the form's user-defined properties and the
        /// associated item and file ids into the snapshot fields. Copying the lists means later
        /// edits to the order's lists do not change the snapshot.
        /// </summary>
        private void SetOriginProps()
        {
            // Set data for CO view
            if (m_changeOrder.AttachedFileVersionIds != null && m_changeOrder.AttachedFileVersionIds.Count > 0)
            {
                // Two attached versions of the same file yield one master id because of the
                // Contains check.
                List<FileVersion> fileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, m_changeOrder.AttachedFileVersionIds.ToArray());

                foreach (FileVersion item in fileVersions)
                {
                    if (!m_changeOrder.AttachedFileMasterIds.Contains(item.File.MasterId))
                    {
                        m_changeOrder.AttachedFileMasterIds.Add(item.File.MasterId);
                    }
                }
            }

            // Save origin attach files
            m_originAttachFileMasterIds = new List<long>(m_changeOrder.AttachedFileMasterIds);

            // Save origin properties
            m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
            // The form's properties are refreshed first, so the snapshot holds them as currently
            // loaded. A null property list gives an empty snapshot.
            m_originProps = new List<PropertyItem>();

            if (m_form.TabControl.GeneralControl.UDPControl.PropertyItems != null)
            {
                foreach (PropertyItem property in m_form.TabControl.GeneralControl.UDPControl.PropertyItems)
                {
                    m_originProps.Add(property);
                }
            }
            else
            {
                m_originProps = new List<PropertyItem>();
            }

            // Save origin associated items
            m_originItemMasterIds = new List<long>(m_changeOrder.AssociatedItemMasterIds);

            // Save origin associated files
            m_originFileMasterIds = new List<long>(m_changeOrder.AssociatedFileMasterIds);
        }

        /// <summary>
        /// Returns true when the click has been handled: after a save, or when there was nothing to
        /// save, or when the user chose No or Cancel. Returns false when the save is blocked or
        /// fails.
        /// </summary>
        private bool Save()
        {
            try
            {
                // invoke workflow activity 
                m_changeOrder = m_form.ChangeOrder;

                // While a workflow activity is in process, a form with no changes only leaves edit
                // mode. A form with changes warns the user: No discards the changes and leaves
                // edit mode, Cancel marks the activity as cancelled, and Yes goes on to save.
                if (m_form.ActivityInProcess)
                {
                    if (!m_form.TabControl.IsDirty())
                    {
                        this.GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                        return true;
                    }

                    //if changes have been performed, show a message informing the user that they will be reset if the activity is completed.
                    string dataLossMessage = Connectivity.Explorer.ChangeOrderFW.Resource.IDS_DATA_LOSS_MESSAGE;
                    string appTitle = ExplorerApp.Application.Title;
                    DialogResult dr = MessageBox.Show(dataLossMessage, appTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        this.GetCODataMgr().UndoEditChangeOrder(m_changeOrder.Id);
                        return true;
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        m_form.ActivityCancelled = true;
                        return true;
                    }
                }

                // Step 1: update the data into DB

                // prepare related records, Items
                List<Connectivity.Services.Item.ItemRevision> itemRevList = m_form.TabControl.RecordsTabControl.ItemRevList;
                // Item master ids are taken from the records tab. For example, revisions with
                // master ids 5 and 7 give [5, 7].
                List<long> listAddMaster = new List<long>(itemRevList.Count);
                foreach (ItemRevision rev in itemRevList)
                {
                    listAddMaster.Add(rev.MasterID);
                }
                // The records tab holds the items only once it has been shown; until then the
                // change order's own list stands.
                if (m_form.TabControl.RecordsTabControl.CurrentCO == null)
                {
                    listAddMaster = new List<long>(m_changeOrder.AssociatedItemMasterIds);
                }
                m_changeOrder.AssociatedItemMasterIds = listAddMaster;

                // prepare modified records, Props
                m_form.TabControl.GeneralControl.UpdateUserDefinedProperties();
                // The dirty flag is read after the refresh. GetUpdateProps compares the snapshot
                // with the order's current properties and returns the properties to write and the
                // property ids to delete.
                Boolean isUserDefinedPropsDirty = m_form.TabControl.GeneralControl.UDPControl.IsDirty;
                List<PropertyItem> updateProperties;
                List<long> deleteProperties;
                COChangeParser.GetUpdateProps(m_originProps, m_changeOrder.PropertyItems, isUserDefinedPropsDirty,
                                                                 out updateProperties, out deleteProperties);

                // related record, Items
                List<long> addItemsMasterId;
                List<long> deleteItemsMasterId;
                // Each current list is compared with its snapshot, so only the changes made since
                // the form opened or since the last save reach the server.
                COChangeParser.GetUpdateIds(m_originItemMasterIds, m_changeOrder.AssociatedItemMasterIds, out addItemsMasterId, out deleteItemsMasterId);

                // related record, Files 
                List<long> addFilesMasterId;
                List<long> deleteFilesMasterId;
                COChangeParser.GetUpdateIds(m_originFileMasterIds, m_changeOrder.AssociatedFileMasterIds, out addFilesMasterId, out deleteFilesMasterId);

                // Manually attached files replace the attachment lists only when the files tab is
                // dirty and its last file has been saved. If the last file is unsaved, Save
                // returns false before anything is sent.
                if (m_form.TabControl.FilesControl.IsDirty())
                {
                    if (m_form.TabControl.FilesControl.IsLastFileSaved())
                    {
                        List<FileVersionAndPin> filesAndPins = m_form.TabControl.ManuallyAttachedFiles;

                        // Both lists are cleared together only when versions exist, then rebuilt
                        // from the manual list. Null entries are skipped and each master id is
                        // added once, so two versions of one file give two version ids but one
                        // master id.
                        if (m_changeOrder.AttachedFileVersionIds.Count > 0)
                        {
                            m_changeOrder.AttachedFileVersionIds.Clear();
                            m_changeOrder.AttachedFileMasterIds.Clear();
                        }

                        for (int i = 0; i < filesAndPins.Count; i++)
                        {
                            FileVersionAndPin file = filesAndPins[i];
                            if (file != null)
                            {
                                m_changeOrder.AttachedFileVersionIds.Add(file.File.Id);
                                if (!m_changeOrder.AttachedFileMasterIds.Contains(file.File.MasterId))
                                {
                                    m_changeOrder.AttachedFileMasterIds.Add(file.File.MasterId);
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                List<long> addAttachFileMasterId;
                List<long> deleteAttachFileMasterId;
                // This comparison runs after the rebuild, so it reflects the files tab.
                COChangeParser.GetUpdateIds(m_originAttachFileMasterIds, m_changeOrder.AttachedFileMasterIds, out addAttachFileMasterId, out deleteAttachFileMasterId);

                // Get ItemRelated properties
                Dictionary<string, Object> items = m_form.TabControl.GetItemRelatedUDPHash();
                List<PropertyDefinition> itemPropDefs = COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection);
                List<AssociationPropertyItem> assocationPropertyItemList = new List<AssociationPropertyItem>();

                // For each item property definition and each associated item, the form's hash is
                // looked up by the item master id, a space, then the system name. For example,
                // item 42 and name Status give "42 Status". Only keys that are found produce an
                // association entry.
                foreach (PropertyDefinition propDef in itemPropDefs)
                {
                    foreach (long itemMasterID in m_changeOrder.AssociatedItemMasterIds)
                    {
                        string key = itemMasterID.ToString() + " "
                                + propDef.SystemName;
                        object value = propDef.DefaultValue;
                        if (items.ContainsKey(key))
                        {
                            value = items[key];
                            assocationPropertyItemList.Add(new AssociationPropertyItem(m_changeOrder.Id, itemMasterID, propDef.Id, propDef.DataType, value));
                        }
                    }
                }

                // Read before the update because the routing members are reloaded afterwards only
                // when they changed.
                bool hasRoutingChange = m_form.TabControl.RoutingControl.IsDirty();

                // update the CO changes into DB
                m_changeOrder = GetCODataMgr().UpdateChangeOrder(
                    m_changeOrder.Id,
                    m_changeOrder.Number,
                    m_changeOrder.Title,
                    m_changeOrder.Description,
                    m_changeOrder.ApprovalDeadline,
                    addItemsMasterId,
                    deleteItemsMasterId,
                    addAttachFileMasterId,
                    deleteAttachFileMasterId,
                    addFilesMasterId,
                    deleteFilesMasterId,
                    updateProperties,
                    deleteProperties,
                    assocationPropertyItemList,
                    new List<long>(),
                    m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                    new List<MessageEmail>(m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails),
                    m_form.TabControl.RoutingControl.RoutingID,
                    m_form.TabControl.RoutingControl.AddMemberMap,
                    m_form.TabControl.RoutingControl.DeleteMemberMap);

                // Step 2: update the data <if has save sucess> and edit mode status from ECO Detail View and ECO Dialog
                m_hasSaved = true;
                // From here the save counts as done. Even if checking the order out again fails
                // below, OnExecute refreshes the explorer when the dialog closes.
                m_form.TabControl.COHasSaved();

                // Clears the pending emails on the message board of the updated order, now that
                // they have been passed to the update.
                m_changeOrder.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();

                // update CO properties
                m_changeOrder.AssociatedItemMasterIds = listAddMaster;
                // The properties are set back to the snapshot taken before this save.
                m_changeOrder.PropertyItems = m_originProps;

                // prepare the attach file for refreshing folder status.
                RefreshAssociatedFiles(addFilesMasterId, deleteFilesMasterId);
                // Unless an activity is in process, the order is checked out again and the form is
                // rebuilt. This lets editing continue, and the next save is compared with the
                // newly saved state.
                if (!m_form.ActivityInProcess)
                {
                    // reset to "edit mode"
                    try
                    {
                        m_changeOrder = GetCODataMgr().EditChangeOrder(m_changeOrder.Id);
                    }
                    catch (Autodesk.Connectivity.WebServices.VaultServiceErrorException ex)
                    {
                        // Without edit access the save stands but editing cannot continue. The
                        // flag stops OnExecute from undoing edit mode, and the form closes. Any
                        // other service error is rethrown to the outer catch.
                        if (ex.ErrorCode == NO_CHANGE_ORDER_EDIT_ACCESS_ERRORCODE) // this access instance check is changed from UPDATE to EDIT
                        {
                            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.SaveSuccessNoEditAccess, Resource.EditECO);
                            m_formCloseCausedByNoAccess = true;
                            m_form.Close();
                            return false;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    if (m_changeOrder != null)
                    {
                        m_changeOrder = GetCODataMgr().GetChangeOrderById(m_changeOrder.Id, true);
                    }

                    // Patch to clear the ECO attachment side bar thumbnails
                    // Ideally this property provider should have been refreshed by the core platform.
                    Connectivity.Explorer.Framework.PropertyProvider coPropProvider = Connectivity.Explorer.Framework.ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    coPropProvider.ReloadDefinitions();

                    // update review status
                    ChangeOrderObjectType typeDef = (ChangeOrderObjectType)Connectivity.Explorer.Framework.ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    typeDef.UpdateReviewStatus(m_changeOrder);
                    m_form.Mode = ComponentMode.EDIT_MODE;
                    m_form.ChangeOrder = m_changeOrder;
                    // refresh routing members
                    if (hasRoutingChange)
                    {
                        // Routing members are reloaded from the server only when the routing tab
                        // had changes.
                        m_form.TabControl.RoutingControl.AllMembers = GetCODataMgr().GetRoutingMembersByChangeOrderId(m_changeOrder.Id);
                    }

                    // Retakes the snapshot so the next save is compared with what was just stored.
                    SetOriginProps();
                }
                // Only a successful save reaches this line, so the kept number tracks the last
                // saved number. A later duplicate-number failure reverts to it.
                m_originalCOnumber = m_changeOrder.Number;
            }
            catch (Exception e)
            {
                if (e.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE || VltExceptionParser.GetErrorCode(e).Trim() == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE, Resource.IDS_CO_ATTACH_FILE_ERROR);
                    return false;
                }

                // Every other failure goes to the restriction handler for the edit operation. The
                // restrictions are then checked again for a duplicate number.
                CORestrictionUtility.HandleException(e, ChangeOrderOperations.Edit);

                // if validate and save fail (with 3007 restriction)(ie duplicate CO number) then revert the CO number
                bool hasRevert = false;

                IList<Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction> restrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(e);
                foreach (Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction ex in restrictions)
                {
                    if ((int)ex.RestrictionCode == DUPLICATE_NAME_RESTRICT_CODE)
                    {
                        hasRevert = true;
                        break;
                    }
                }

                if (hasRevert)
                {
                    // For example, an order saved as A-1 is renamed to A-2, a number another order
                    // uses. The number returns to A-1 and the general tab is filled again.
                    m_changeOrder.Number = m_originalCOnumber;
                    m_form.ChangeOrder = m_changeOrder;
                    m_form.TabControl.GeneralControl.Populate();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the added and removed associated file master ids (null or empty lists add nothing)
        /// and marks those files in a new command context. Its change list is then passed to the
        /// explorer so the folder views of those files update. Any failure is swallowed, so a
        /// refresh problem cannot turn a successful save into a failure.
        /// </summary>
        private void RefreshAssociatedFiles(List<long> addFileMasterIds, List<long> deleteFileMasterIds)
        {

            // prepare the attach file for refreshing folder status.
            try
            {
                List<long> fileMasterIds = new List<long>();
                if (addFileMasterIds != null && addFileMasterIds.Count > 0)
                {
                    fileMasterIds.AddRange(addFileMasterIds);
                }

                if (deleteFileMasterIds != null && deleteFileMasterIds.Count > 0)
                {
                    fileMasterIds.AddRange(deleteFileMasterIds);
                }

                ExplorerCommandContext context = new ExplorerCommandContext(false);
                COAssociatedRecordUtils.UpdateFileInContext(context, fileMasterIds);

                ExplorerApp.Instance.OnDataChange(context.ChangeList);
            }
            catch
            {
                //no nothing
            }
        }

        private ChangeOrderMgr GetCODataMgr()
        {
            // All methods here get the manager through this call. OnExecute treats a null result
            // as an error.
            return ChangeOrderMgr.Instance;
        }
    }
}
