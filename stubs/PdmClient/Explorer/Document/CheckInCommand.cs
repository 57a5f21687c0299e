// Stand-in for the PDM desktop client's document explorer part: the check-in command over the selected files.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document.DataMgr;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class CheckInCommand : ExplorerCommand
    {
        /// <summary>Shows an error that stops the check-in.</summary>
        public static void CriticalError(string message)
        {
            Library.ShowError(message, ExplorerApp.Application.Title);
        }

        /// <summary>Enabled for a selection of files that are all checked out.</summary>
        public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
        {
            List<FileVersion> selected = SelectedFileVersions(context);
            commandState.Enabled = selected.Count > 0 && selected.TrueForAll(fv => fv.File.CheckedOut);
        }

        public override void OnExecute(ExplorerCommandContext context)
        {
            List<FileVersion> fileVersions;
            if (!CheckForBadData(context, new List<Folder>(), new List<CustomEntity>(), out fileVersions))
            {
                return;
            }
            foreach (FileVersion fileVersion in fileVersions)
            {
                // Checks each file in at once with an empty comment and shows no dialog, unlike
                // the Vault client, whose check-in first opens a dialog for a comment and options.
                FileVersion checkedIn = DocumentDataMgr.Instance.CheckIn(fileVersion, string.Empty);
                context.ChangeList.OnUpdate(new FileVersionExplorerObject(checkedIn), true);
            }
        }

        /// <summary>Gives the files to check in; false stops the check-in.</summary>
        public virtual bool CheckForBadData(ExplorerCommandContext context, List<Folder> initialFolders, List<CustomEntity> initialCustomEntities, out List<FileVersion> fvSelectionList)
        {
            fvSelectionList = SelectedFileVersions(context);
            foreach (FileVersion fileVersion in fvSelectionList)
            {
                if (!fileVersion.File.CheckedOut)
                {
                    CriticalError(fileVersion.Name + " is not checked out.");
                    return false;
                }
            }
            return fvSelectionList.Count > 0;
        }

        private static List<FileVersion> SelectedFileVersions(ExplorerCommandContext context)
        {
            List<FileVersion> fileVersions = new List<FileVersion>();
            if (context.CurrentSelectionSet != null)
            {
                foreach (object obj in context.CurrentSelectionSet.Objects)
                {
                    if (obj is FileVersionExplorerObject)
                    {
                        fileVersions.Add(((FileVersionExplorerObject)obj).FileVersion);
                    }
                    else if (obj is FileExplorerObject)
                    {
                        fileVersions.Add(((FileExplorerObject)obj).File.FileVersion);
                    }
                }
            }
            return fileVersions;
        }
    }
}
