/*
 * Adds items related to one selected item revision to the associated-records tab of a change order
 * detail form. OnExecute finds the detail form and tab control from the command context and takes
 * the single selected item revision. It reloads that revision's tip by master ID, shows
 * AddRelatedItemsForm, and hands any returned revisions to the tab control. OnUpdate shows the
 * command only while the form is in new or edit mode. It enables the command for exactly one
 * selected item, no selected files, and a change order state that still permits edits.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Utils;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class COAddRelatedItemCommand : ExplorerCommand
    {
        public COAddRelatedItemCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            // The wait cursor covers the lookups, the modal dialog and the tab update, and the
            // using block restores it on every return path.
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                // Without a detail form or tab control there is nowhere to add items, so the
                // command ends silently.
                CODetailForm detailForm = COAssociatedRecordUtils.GetDetailForm(context);
                if (detailForm == null)
                {
                    return;
                }

                CORecordsTabControl tabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
                if (tabControl == null)
                {
                    return;
                }

                try
                {
                    ChangeOrder co = detailForm.ChangeOrder;
                    // A null result ends the command without any message.
                    Connectivity.Services.Item.ItemRevision selectedItemRevision = Connectivity.Explorer.ChangeOrderFW.COAssociatedRecordUtils.GetSingleSelectedItemRevision(context);
                    if (selectedItemRevision == null)
                    {
                        return;
                    }

                    Connectivity.Explorer.Item.ItemDataMgr itemDataManager = new ItemDataMgr();
                    // The selected row is swapped for the tip revision fetched by master ID, so
                    // the dialog always starts from the latest revision rather than the one shown
                    // in the tab.
                    selectedItemRevision = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, selectedItemRevision.MasterID, true);
                    List<ItemRevision> items = AddRelatedItems(co, selectedItemRevision, itemDataManager);
                    // Null (dialog cancelled) and empty lists both leave the tab untouched.
                    if (items != null && items.Count > 0)
                    {
                        tabControl.ExternallyAddItem(items);
                    }
                }
                catch (Exception exception)
                {
                    // Failures from the service call, the dialog or the tab update are shown to
                    // the user here instead of leaving the command.
                    Library.ShowError(exception, null);
                }
            }
        }

        /// <summary>
        /// Returns null when itemRev is null or the dialog ends with anything but OK; otherwise
        /// returns whatever list the form reports as added.
        /// </summary>
        protected List<ItemRevision> AddRelatedItems(ChangeOrder co, ItemRevision itemRev, ItemDataMgr itemDataMgr)
        {
            List<ItemRevision> items = null;
            if (itemRev == null)
            {
                return items;
            }

            AddRelatedItemsForm form = new AddRelatedItemsForm(co, itemRev, Item.ComponentMode.COAssociatedItemsTab, itemDataMgr);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                items = form.GetAddedItemRevisions();
            }

            return items;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // Starting hidden and disabled means every early return below leaves the command
            // unavailable.
            commandState.Visible = false;
            commandState.Enabled = false;

            CODetailForm detailForm = COAssociatedRecordUtils.GetDetailForm(context);
            CORecordsTabControl tabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
            if (tabControl == null || detailForm == null)
            {
                return;
            }

            ChangeOrder co = detailForm.ChangeOrder;
            if (detailForm != null)
            {
                ComponentMode mode = detailForm.Mode;
                // Only a form that is being created or edited can accept new associations, so in
                // any other mode the command stays hidden.
                if (mode != ComponentMode.NEW_MODE && mode != ComponentMode.EDIT_MODE)
                {
                    return;
                }
            }

            commandState.Visible = true;
            // For example, one item and no files selected on an "Approved" order enables the
            // command only if the current user may edit approved orders, while "Closed" or
            // "Cancelled" always disables it.
            commandState.Enabled = tabControl.SelectedItemRevs.Count == 1 && Connectivity.Explorer.Item.ItemRevCommandBase.EditAllowedFromCurrentContext(context) && tabControl.SelectedFileRevs.Count == 0 && (co.StateName != "Approved" || tabControl.IsEditAllowedInApprovedECOForCurrentUser) && co.StateName != "Closed" && co.StateName != "Cancelled";
        }
    }
}
