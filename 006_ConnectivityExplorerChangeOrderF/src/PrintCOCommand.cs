/*
 * Prints the single selected change order. When the command runs from an open detail form, passed
 * in the context under "COForm", unsaved edits or a still-new order bring up a Yes/No/Cancel
 * prompt. Yes saves and prints the saved order. No prints the vault copy of an existing order, or
 * stops for a new one. Cancel stops. Without such a form, the selected order is printed as it is,
 * with the main window as owner.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Services;
using Connectivity.Common;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Print CO Command Class
    /// </summary>
    [AssociatedObjectType(Type = typeof(Connectivity.Explorer.ChangeOrderObjects.ChangeOrderExplorerObject))]
    [AssociatedObjectType(Type = typeof(CustomEntityExplorerObject), AppliesToPreviewViewOnly = true)]
    public class PrintCOCommand : ExplorerCommand
    {
        public PrintCOCommand()
        {
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                ExplorerSelectionSet selection = context.CurrentSelectionSet;
                ChangeOrderExplorerObject coExplorerObject = selection.Objects[0] as
                    ChangeOrderExplorerObject;
                ChangeOrder co = coExplorerObject.ChangeOrder;

                CODetailForm coForm = null;

                if (context.DynamicContext.ContainsKey("COForm"))
                {
                    // The form is kept so it can own the print and supply the saved order.
                    coForm = context.DynamicContext["COForm"] as CODetailForm;
                    
                    if (coForm.TabControl.IsDirty() || ComponentMode.NEW_MODE == coForm.Mode)
                    {
                        const MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
                        const MessageBoxIcon icon = MessageBoxIcon.Warning;
                        string message = Resource.IDS_DATA_LOSS_MESSAGE;
                        string title = ExplorerApp.Application.Title;

                        DialogResult result = MessageBox.Show(message, title, buttons, icon);

                        // Cancel abandons printing and leaves the form and its edits untouched.
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (result == DialogResult.No)
                        {
                            if (ComponentMode.NEW_MODE == coForm.Mode)
                            {
                                return; // Make sure the correct thing is done if this is a new CO.
                            }
                            else if (coForm.TabControl.IsDirty())
                            {
                                // Reloading from the vault leaves out of the printout the edits
                                // the user chose not to save.
                                co = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
                            }
                        }
                        else
                        {
                            // If the save fails nothing is printed, so the printout never differs
                            // from what the form failed to store.
                            if (!coForm.SaveForm())
                            {
                                return;
                            }

                            // The form's order holds what was just saved, including edits not in
                            // the selected explorer object.
                            co = coForm.ChangeOrder;
                        }
                    }
                }

                COPrintUtil util = new COPrintUtil(co);
                // When no detail form was passed, the application's main form owns the print.
                util.Print(coForm ?? CommonApp.Instance.MainForm);                
            }
            catch (Exception e)
            {
                // Errors from the reload, the save or the print are shown to the user rather than
                // passed up.
                Library.ShowError(e);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            try
            {
                commandState.Visible = true;
                commandState.Enabled = false;

                ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

                // Only a selection of exactly one change-order object enables printing; all other
                // cases leave it visible but disabled.
                if (selectionSet != null && selectionSet.Objects.Count == 1 &&
                    selectionSet.Objects[0] is ChangeOrderExplorerObject)
                {
                    commandState.Enabled = true;
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }
    } // EOF PrintCO
}
