using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Utils;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Offered on change order objects; it acts on the single file version selected in the change
    /// order's records tab and adds the files related to it.
    /// </summary>
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class COAddRelatedFileCommand : ExplorerCommand
    {
        public override void OnExecute(ExplorerCommandContext context)
        {
            // The wait cursor stays up until the dialog closes, because the dialog is shown inside
            // this using block.
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                // The form must be the change order dialog; the records tab receives the added files.
                CORecordsTabControl tabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
                if (COAssociatedRecordUtils.GetDetailForm(context) == null || tabControl == null || tabControl.SelectedFileRevs.Count != 1)
                {
                    return;
                }

                try
                {
                    // The selection can be an older version, so the relationships are gathered from
                    // the latest version of the same file.
                    FileVersion selectedFileVersion = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(tabControl.SelectedFileRevs)[0];
                    List<FileVersion> files = AddRelatedFiles(selectedFileVersion, tabControl.FileVersionList);
                    if (files != null && files.Count > 0)
                    {
                        tabControl.ExternallyAddFile(files);
                    }
                }
                catch (Exception exception)
                {
                    Library.ShowError(exception, null);
                }
            }
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed with OK.
        /// </summary>
        protected List<FileVersion> AddRelatedFiles(FileVersion fileVersion, List<FileVersion> addedFileVersions)
        {
            AddRelatedFilesDataModel dataModel = new AddRelatedFilesDataModel(fileVersion, addedFileVersions);
            AddRelatedFilesForm form = new AddRelatedFilesForm(dataModel);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK ? dataModel.NewAddedFileVersions : null;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // The command starts hidden and disabled, so any early return leaves it unavailable.
            commandState.Visible = false;
            commandState.Enabled = false;

            CODetailForm detailForm = COAssociatedRecordUtils.GetDetailForm(context);
            CORecordsTabControl tabControl = COAssociatedRecordUtils.GetRecordsTabControl(context);
            // Related files can only be added while the change order form is in new or edit mode.
            if (tabControl == null || detailForm == null || (detailForm.Mode != ComponentMode.NEW_MODE && detailForm.Mode != ComponentMode.EDIT_MODE))
            {
                return;
            }

            ChangeOrder co = detailForm.ChangeOrder;
            commandState.Visible = true;
            // Enabled only when exactly one file and no items are selected, under the rules that
            // adding related items follows.
            commandState.Enabled = tabControl.SelectedFileRevs.Count == 1 && Connectivity.Explorer.Item.ItemRevCommandBase.EditAllowedFromCurrentContext(context) && tabControl.SelectedItemRevs.Count == 0 && (co.StateName != "Approved" || tabControl.IsEditAllowedInApprovedECOForCurrentUser) && co.StateName != "Closed" && co.StateName != "Cancelled";
        }
    }
}
