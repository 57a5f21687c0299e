/*
 * Resolves one selected explorer object to a single change order and moves the explorer to it.
 * OnExecute can take the order straight from a change-order file link. For a file or file version,
 * it asks the change-order service for every order that references the file's master id and keeps
 * only those not in the Cancelled or Closed state. If more than one is left, the user picks one in
 * a dialog. OnUpdate hides the command when change orders are disabled. Otherwise it enables the
 * command only for a file link, or for a file version whose file is controlled by a change order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A command used to navigate from a linked item on the Change Order FileView to the associated Change Order.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileLinkedChangeOrder))]
    public class GoToCOObjectCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // The start marker is logged before any check, so it appears even when the command
            // returns early without navigating.
            PerformanceLoggingUtil.LogPerformanceMessage("GoToExplorerObject_OnExecute_Start");

            try
            {
                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

                // Navigation needs exactly one target; with zero or several selected objects
                // nothing happens and no usage is recorded.
                if (selectionSet == null || selectionSet.Objects.Count != 1)
                {
                    return;
                }

                Services.ChangeOrder.ChangeOrder co = null;
                IExplorerObject obj = selectionSet.GetSingleSelection();
                
                // A link object already carries its order, so it needs no service lookup.
                if(obj is FileLinkedChangeOrder)
                {
                    co = ((FileLinkedChangeOrder)obj).ChangeOrder;
                }

                // If object not a CO file link object, try to look at the file which has the CO attribute.

                if ((obj is FileExplorerObject || obj is FileVersionExplorerObject))
                {
                    Services.Document.File file = null;
                   
                    if (obj is FileExplorerObject)
                    {
                        file = ((FileExplorerObject)obj).File;
                    }
                    else
                    {
                        // A version selection is turned into its file so the lookup uses the
                        // master id, which every version of that file shares.
                        file = ((FileVersionExplorerObject)obj).FileVersion.File;
                    }
                    
                    if (file == null)
                    {
                        return;
                    }

                    // Get the CO related to this file
                    List<Services.ChangeOrder.ChangeOrderFile> changeOrderFiles = Services.ChangeOrder.COServices.Instance.GetChangeOrderFilesByFileMasterId(
                        ConnectionManager.Instance.Connection, file.MasterId);

                    List<Services.ChangeOrder.ChangeOrder> changeOrders = new List<Connectivity.Services.ChangeOrder.ChangeOrder>();
                    foreach (Services.ChangeOrder.ChangeOrderFile coFile in changeOrderFiles)
                    {
                        // Orders in these two states are dropped, so a file referenced by one open
                        // and one closed order goes straight to the open one without a dialog.
                        if (coFile.ChangeOrder.StateName != "Cancelled" && coFile.ChangeOrder.StateName != "Closed")
                        {
                            changeOrders.Add(coFile.ChangeOrder);
                        }
                    }

                    // Zero open orders ends the command silently, one is used directly, and two or
                    // more need a choice from the user.
                    if (changeOrders.Count == 0)
                    {
                        return;
                    }
                    else if (changeOrders.Count == 1)
                    {
                        co = changeOrders[0];
                    }
                    else
                    {
                        // With several open orders the user picks one; a file-version selection
                        // is shown to the picker as its file.
                        SelectChangeOrder selectForm = new SelectChangeOrder(changeOrders, obj as FileExplorerObject ?? new FileExplorerObject(file));
                        // Cancelling the picker leaves co null, so no navigation happens, though
                        // usage is still recorded below.
                        if (selectForm.ShowDialog() == DialogResult.OK)
                        {
                            co = selectForm.SelectedCO;
                        }
                    }
                }
                
                if (co != null)
                {
                    ChangeOrderExplorerObject changeOrderObject = new ChangeOrderExplorerObject(co);
                    FrameworkUtils.GoToUrlObject(changeOrderObject);
                }

                // Recorded whether or not an order was found, but skipped by each early return
                // above.
                CIPService.GetInstance().RecordCommandExecuted("Vault.GoTo.CO", CommandContext.Unknown);

            }
            catch (Exception e)
            {
                // Any failure in the lookup, the picker or the navigation is shown to the user
                // rather than passed up.
                Library.ShowError(e);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            // Command state defaults initially to visible, enabled.
            ItemCOUIEnablement enablement = ItemCOUIEnablementCache.Instance.ItemCOUIEnablement;
            // With change orders disabled the command is hidden as well as disabled, and the
            // selection is not examined.
            if (!enablement.COEnabled)
            {
                commandState.Visible = false;
                commandState.Enabled = false;
                return;
            }

            commandState.Visible = true;
            commandState.Enabled = false;

            ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

            if (selectionSet == null || selectionSet.Objects.Count != 1)
            {
                return;
            }

            IExplorerObject obj = selectionSet.GetSingleSelection();

            // If link object
            if (obj is FileLinkedChangeOrder)
            {
                commandState.Enabled = true;
                return;
            }

            // If file object (or file version) is controlled by CO.
            FileVersionExplorerObject fileVersionObject = obj as FileVersionExplorerObject;
            // Any object that is neither a link nor a file version leaves the command disabled.
            if (fileVersionObject != null && fileVersionObject.FileVersion.File.ControlledByChangeOrder)
            {
                commandState.Enabled = true;
                return;
            }

            return;
        }
    }
}
