using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Open CO Command Class 
    /// </summary>
    public class OpenCOCommand : ExplorerCommand
    {
        ChangeOrderMgr m_CODataMgr;

        public OpenCOCommand()
        {
        }

        /// <summary>
        /// Shows the latest server copy of the single selected change order read-only, refreshing
        /// the view if its files changed.
        /// </summary>
        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                m_CODataMgr = GetCODataMgr();

                // A missing manager throws an empty exception, which the catch below shows as a
                // generic error.
                if (m_CODataMgr == null) throw new Exception();

                // Get the dataModel of the selected CO object
                ChangeOrderExplorerObject coExplorerObject = context.CurrentSelectionSet.Objects[0]
                    as ChangeOrderExplorerObject;
                ChangeOrder co = coExplorerObject.ChangeOrder;

                // Update the selected object to make sure that the
                // most up-to-date info from the vault is being used.
                co = m_CODataMgr.GetChangeOrderById(co.Id, true);

                CODetailForm form = new CODetailForm();
                form.ExplorerDataModel = m_CODataMgr;
                form.ChangeOrder = co;
                form.Mode = ComponentMode.OPEN_READONLY_MODE;
                form.Populate();
                form.ShowDialog();

                // Read-only mode can still update the file view, so the properties pane is
                // refreshed with ForceRefresh.
                if (form.TabControl.IsFileViewUpdated)
                {
                    coExplorerObject = new ChangeOrderExplorerObject(form.ChangeOrder);
                    // Force the refresh by updating the "masterid" property - in CO ref frame, the ForceRefresh flag must be set to "true" to force a refresh on Properties pane
                    // this is checked in ExplorerManager.cs (disp_propertyChanged) before invoking ExplorerForm.HandleExplorerEvent 
                    coExplorerObject.ForceRefresh = true;
                    context.ChangeList.OnUpdate(coExplorerObject, true);
                }
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        /// <summary>
        /// Visible always; enabled only for exactly one change-order object.
        /// </summary>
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

                commandState.Enabled = true;
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }
        }

        private ChangeOrderMgr GetCODataMgr()
        {
            return ChangeOrderMgr.Instance;
        }
    } // EOF OpenCO
}
