/*
 * Checks in files selected among a change order's associated records through the inherited
 * CheckInCommand. It overrides the selection step so that check-in uses the latest version of each
 * selected file without duplicates. If any file in that list is not checked out, it shows a
 * critical error and refuses the selection. OnUpdate enables the command only when the helper
 * reports that the selected files are checked out to the current user.
 */
using System.Collections.Generic;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    [AssociatedObjectType(Type = typeof(ChangeOrderExplorerObject))]
    public class COFileCheckinCommand : CheckInCommand
    {
        /// <summary>
        /// Returns false after an error message if any resolved file is not checked out, and true
        /// otherwise; fvSelectionList is set in both cases and the folder and custom-entity
        /// arguments are not read.
        /// </summary>
        public override bool CheckForBadData(ExplorerCommandContext context, List<Folder> initialFolders, List<CustomEntity> initialCustomEntities, out List<FileVersion> fvSelectionList)
        {
            List<FileVersion> selectedFileVersions = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            fvSelectionList = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(selectedFileVersions);

            if (ErrorPrompt(fvSelectionList))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops at the first file that is not checked out and shows a single error for it; an
        /// empty list returns false.
        /// </summary>
        private static bool ErrorPrompt(List<FileVersion> fvSelectionList)
        {
            foreach (FileVersion fv in fvSelectionList)
            {
                if (!fv.File.CheckedOut)
                {
                    CriticalError(Connectivity.Explorer.Document.Resource.itemsLostFromSelectionSet);
                    return true;
                }
            }
            return false;
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            commandState.Visible = true;

            // Disabled by default, so an empty selection or a failed check leaves the command
            // visible but unusable.
            commandState.Enabled = false;
            List<FileVersion> selected = COAssociatedRecordUtils.GetMultiSelectedFileVersions(context);
            if (selected == null || selected.Count == 0)
            {
                return;
            }

            if (!COAssociatedRecordUtils.FilesInSelectionSetAreCheckedOutToMe(selected))
            {
                commandState.Enabled = false;
                return;
            }

            commandState.Enabled = true;
        }
    }
}
