// Stand-in for the PDM desktop client's selection container: a selection set a control fills and hands out.
namespace Connectivity.Explorer.Framework
{
    public class ExplorerSelectionContainer : ExplorerSelectionSet, ISelectionProvider
    {
        public ExplorerSelectionSet Selection
        {
            get { return this; }
        }
    }
}
