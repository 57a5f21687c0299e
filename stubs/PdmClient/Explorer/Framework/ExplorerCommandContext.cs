// Stand-in for the PDM desktop client's command context: the selection, the active control and the change list.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerCommandContext
    {
        public ExplorerCommandContext(bool isPreview)
        {
            IsPreview = isPreview;
            ChangeList = new ExplorerChangeList();
            DynamicContext = new Dictionary<string, object>();
        }

        public bool IsPreview { get; private set; }

        public ExplorerSelectionSet CurrentSelectionSet { get; set; }

        public ActiveControlObject ActiveControl { get; set; }

        public ExplorerChangeList ChangeList { get; private set; }

        public IDictionary<string, object> DynamicContext { get; private set; }
    }
}
