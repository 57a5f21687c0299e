// Stand-in for the PDM desktop client's explorer framework: navigation helpers.
namespace Connectivity.Explorer.Framework
{
    public static class FrameworkUtils
    {
        /// <summary>Shows the object in the explorer: selects it in the view and activates the preview on it.</summary>
        public static void GoToUrlObject(IExplorerObject explorerObject)
        {
            ExplorerApp.Application.Navigate(explorerObject);
        }
    }
}
