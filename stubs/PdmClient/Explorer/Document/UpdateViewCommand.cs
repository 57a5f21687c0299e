// Stand-in for the PDM desktop client's document explorer part: refreshes the views of a file after its visualization changed.
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class UpdateViewCommand
    {
        /// <summary>Tells the views that the file changed.</summary>
        public static void UpdateView(FileVersion fileVersion, object viewsControl)
        {
            ExplorerChangeList changeList = new ExplorerChangeList();
            changeList.OnUpdate(new FileVersionExplorerObject(fileVersion), true);
            ExplorerApp.Instance.OnDataChange(changeList);
        }
    }
}
