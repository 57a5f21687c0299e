// Stand-in for the PDM desktop client's change list: the objects a command changed, for the host to refresh.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerChangeList
    {
        public class UpdateContext
        {
            public UpdateContext(IExplorerObject obj, bool refreshProperties)
            {
                Object = obj;
                RefreshProperties = refreshProperties;
            }

            public IExplorerObject Object { get; private set; }

            public bool RefreshProperties { get; private set; }
        }

        private readonly List<UpdateContext> m_updates = new List<UpdateContext>();

        public IList<UpdateContext> Updates
        {
            get { return m_updates; }
        }

        public void OnUpdate(IExplorerObject obj, bool refreshProperties)
        {
            m_updates.Add(new UpdateContext(obj, refreshProperties));
        }
    }
}
