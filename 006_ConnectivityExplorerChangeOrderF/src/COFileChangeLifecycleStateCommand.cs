/*
 * Changes the lifecycle state of file versions selected among a change order's associated records,
 * working through the document module's ChangeLifecycleStateCommand. OnExecute takes the change
 * order ID from the detail form, or from the tab control's current order if there is no form. It
 * reduces the selection to latest versions without duplicates and passes them on with the root
 * folder and that ID. OnUpdate always shows the command and enables it only when every selected
 * version is the tip version of its tip revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document.DataMgr;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using Connectivity.Services.Lifecycle;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(COAssociatedRecordFile))]
    // ReSharper disable once InconsistentNaming
    public class COFileChangeLifecycleStateCommand : ExplorerCommand
    {
        #region override functions

        public override void OnExecute(ExplorerCommandContext context)
        {
            try
            {
                // Stays null when neither a detail form nor a records tab is found, and then the
                // command does nothing.
                long? changeOrderId = null;
                CODetailForm detailForm = COAssociatedRecordUtils.GetDetailForm(context);
                if (detailForm != null)
                {
                    // The detail form takes priority over the tab control when both are present.
                    changeOrderId = detailForm.ChangeOrder.Id;
                }
                else
                {
                    CORecordsTabControl tabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
                    if (tabControl != null)
                    {
                        changeOrderId = tabControl.CurrentCO.Id;
                    }
                }

                if (changeOrderId == null)
                {
                    return;
                }

                List<FileVersion> selectedFileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
                if ((selectedFileVersions == null) || selectedFileVersions.Count == 0)
                {
                    return;
                }

                // Selecting several versions of one file still sends that file only once, as its
                // latest version.
                List<FileVersion> latestFileVersions = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedFileVersions);

                // The root folder is passed as the folder context for the delegated command.
                DocFolder selectedFolder = new DocFolder(RequestWrapper.GetRootFolderRequestWrapper());
                DocumentPS.ChangeLifecycleStateCommand changeLifecycleStateCommand = new DocumentPS.ChangeLifecycleStateCommand();
                changeLifecycleStateCommand.Execute(context, latestFileVersions.Cast<IEntity>().ToList(), selectedFolder, changeOrderId);
            }
            catch (Exception e)
            {
                // Any failure, including one inside the delegated command, is shown to the user
                // rather than propagated.
                Library.ShowError(e, null);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // The command stays visible for any selection; only Enabled changes.
            commandState.Visible = true;

            List<FileVersion> selectedFileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);

            if ((selectedFileVersions == null) || selectedFileVersions.Count == 0)
            {
                commandState.Enabled = false;
                return;
            }


            bool tipVersion = true;

            // One stale version disables the command; for example, with three files selected, an
            // older version in second place stops the loop there and disables it.
            foreach (FileVersion selectedFileVersion in selectedFileVersions)
            {
                if (!selectedFileVersion.RevisionInfo.IsTipVersionOfTipRevision)
                {
                    tipVersion = false;
                    break;
                }
            }

            commandState.Enabled = tipVersion;
        }
        #endregion
    }
}
