// Stand-in for the PDM desktop client's document explorer part: a sub-tab of the file viewer that shows a file.
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public interface IViewFileHandler
    {
        /// <summary>Whether the sub-tab shows for the given object.</summary>
        bool Visible(IExplorerObject explorerObj);

        void ViewFile(IExplorerObject explorerObj);
    }
}
