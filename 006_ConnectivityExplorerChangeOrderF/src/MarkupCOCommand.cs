using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Markup CO Command Class
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class MarkupCOCommand : ExplorerCommand
    {
        /// <summary>
        /// Server error code for an attachment that is not available; it is compared against both
        /// the exception message and the parsed error code.
        /// </summary>
        protected const String CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE = "180";
        protected Workflow m_wf;
        /// <summary>
        /// Attachment master ids as loaded, used as the baseline for working out which files were
        /// added.
        /// </summary>
        List<Int64> m_originFileMasterIds;
        CODetailForm m_form;

        public MarkupCOCommand()
        {
        }

        /// <summary>
        /// Opens the form in markup mode on a fresh copy of the change order; saving is handled by
        /// AddMarkups through the form's save event.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

                if (selectionSet != null && selectionSet.Objects.Count == 1)
                {
                    // Get the dataModel of the selected CO object
                    ChangeOrderExplorerObject coExplorerObject = selectionSet.Objects[0] as ChangeOrderExplorerObject;
                    // If there is no selection, we are done.
                    if (coExplorerObject == null)
                    {
                        return;
                    }

                    ChangeOrder co = coExplorerObject.ChangeOrder;

                    // Update the selected object to make sure that the
                    // most up-to-date info from the vault is being used.
                    co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);

                    // Store initial attached file masterIds.
                    m_originFileMasterIds = new List<Int64>(co.AttachedFileMasterIds);

                    // Reload the properties so we have the latest ones.
                    PropertyProvider propertyProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
                    // Property definitions and review status are reloaded so the form shows
                    // current server values.
                    propertyProvider.ReloadDefinitions();
                    ChangeOrderObjectType changeCrderObjectType = (ChangeOrderObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
                    changeCrderObjectType.UpdateReviewStatus(co);
                    
                    m_form = new CODetailForm();
                    m_form.OnSaveClick += new CODetailForm.SaveClick(AddMarkups);
                    m_form.ExplorerDataModel = ChangeOrderMgr.Instance;
                    m_form.Mode = ComponentMode.MARKUP_MODE;
                    m_form.ChangeOrder = co;

                    if (m_form.ShowDialog() == DialogResult.OK)
                    {
                        context.ChangeList.OnUpdate(new ChangeOrderExplorerObject(m_form.ChangeOrder), true);
                        m_form.Dispose();
                    }
                    else
                    {
                        // If background saving occurs(primarily for bg save of preview cache), the saved content needs to be refreshed before user can proceed to make further changes
                        // An example of this FunctionalTest: PrimaryCO create with background save i.e \Explorer\Change_Order\ChangeOrderModule\TestSource\InfrastructureServicesConsumer\COExplorer\Core.Test\FT\FT_COCreate.cs
                        co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
                        // Even after a cancel, attachments saved in the background change the
                        // view, so the object is refetched and a refresh is forced.
                        if (m_form.TabControl.IsFileViewUpdated)
                        {
                            coExplorerObject = new ChangeOrderExplorerObject(co);
                            // Force the refresh by updating the "masterid" property - in CO ref frame, the ForceRefresh flag must be set to "true" to force a refresh on Properties pane
                            // this is checked in ExplorerManager.cs (disp_propertyChanged) before invoking ExplorerForm.HandleExplorerEvent 
                            coExplorerObject.ForceRefresh = true;
                            context.ChangeList.OnUpdate(coExplorerObject, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        /// <summary>
        /// Save handler; returns false when nothing was saved or the save failed, and the form uses
        /// that result.
        /// </summary>
        private bool AddMarkups()
        {
            bool saved = true;

            // Get the CO
            ChangeOrder co = m_form.ChangeOrder;

            COPreviewTabControl tabControl = m_form.TabControl;

            MsgFileAttachmentControl fileControl = tabControl.FilesControl;

            try
            {
                // Save the files control
                if (fileControl.IsDirty() && fileControl.IsLastFileSaved())
                {
                    List<FileVersionAndPin> files = tabControl.ManuallyAttachedFiles;
                    if (co.AttachedFileVersionIds.Count > 0)
                    {
                        // The attachment lists are rebuilt from the control, so the old entries
                        // are cleared first.
                        co.AttachedFileVersionIds.Clear();
                        co.AttachedFileMasterIds.Clear();
                    }

                    for (int index = 0; index < files.Count; index++)
                    {
                        FileVersionAndPin file = files[index];
                        if (file != null)
                        {
                            co.AttachedFileVersionIds.Add(file.File.Id);
                            // Several versions can share one master, so master ids are kept
                            // unique.
                            if (!co.AttachedFileMasterIds.Contains(file.File.MasterId))
                            {
                                co.AttachedFileMasterIds.Add(file.File.MasterId);
                            }
                        }
                    }

                    List<Int64> addList;
                    List<Int64> removeList;
                    // Only the added master ids reach the server; the remove list is computed but
                    // not sent.
                    COChangeParser.GetUpdateIds(m_originFileMasterIds, co.AttachedFileMasterIds, out addList, out removeList);
                    COServices.Instance.AddMarkup(
                        ConnectionManager.Instance.Connection,
                        co.Id,
                        addList,
                        co.MsgBoard(ConnectionManager.Instance.Connection).NewAddServerState,
                        new List<MessageEmail>(co.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails));
                    // Pending emails and dirty flags are reset only after AddMarkup succeeds, so a
                    // failed save keeps them for a retry.
                    co.MsgBoard(ConnectionManager.Instance.Connection).ClearMessageEmails();
                    fileControl.ClearDirty();
                    co.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = false;
                }
                else
                {
                    saved = false;
                }

            }
            catch (Exception ex)
            {
                saved = false;

                // Vault Server Layer currently does not contain information on any 
                // Change Order related errors, so we can't use the VaultExceptionParser
                // to set the error message, and instead have the attachment GUI control
                // used in both the Create and Basic view, return the message.
                if ((ex.Message == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE) ||
                    (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim() == CO_ATTACHMENT_NOTAVAILABLE_ERRORCODE))
                {
                    Library.ShowError(
                        Resource.IDS_CO_ATTACH_FILE_ERROR_FILE_NOT_AVAILABLE,
                        Resource.IDS_CO_ATTACH_FILE_ERROR);
                }
                else if (Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim().Equals("401"))
                {
                    Library.ShowError(ex);
                }
                else
                {
                    //Restriction
                    CORestrictionUtility.HandleException(ex, ChangeOrderOperations.WorkflowTransaction);
                }

                // In case of error, display the files that have been saved
                System.Collections.ArrayList savedFiles = fileControl.NewMarkupList;
                // Lists markups that were already saved before the failure so the user knows what
                // persisted.
                if (savedFiles.Count > 0 && fileControl.IsDirty())
                {
                    string message = Resource.IDS_SAVED_MARKUPS_MESSAGE + "\n";
                    foreach (string file in savedFiles)
                    {
                        message = message + "\n" + file;
                    }
                    Library.ShowMessage(message, Resource.IDS_SAVED_MARKUPS_TITLE, ButtonConfiguration.OK);
                }
            }
            return saved;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

                if (selectionSet == null || selectionSet.Objects.Count != 1)
                {
                    return;
                }

                ChangeOrderExplorerObject coExplorerObject = selectionSet.Objects[0] as
                    ChangeOrderExplorerObject;
            	if (coExplorerObject == null)
            	{
            	    return;
            	}

                // Markup is allowed only on change orders that are not Cancelled or Closed.
                commandState.Enabled = coExplorerObject.ChangeOrder.StateName != "Cancelled" && coExplorerObject.ChangeOrder.StateName != "Closed";
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
    } // EOF MarkupCO
}
