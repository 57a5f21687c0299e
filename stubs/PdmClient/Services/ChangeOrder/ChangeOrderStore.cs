// Stand-in for the PDM desktop client's change-order services: the change orders, workflows, routings and comments of one server, kept in memory.
using System.Collections.Generic;
using PdmServer.Store;

namespace Connectivity.Services.ChangeOrder
{
    public class ChangeOrderStore
    {
        private static readonly Dictionary<PdmStore, ChangeOrderStore> s_stores = new Dictionary<PdmStore, ChangeOrderStore>();

        public readonly List<ChangeOrder> ChangeOrders = new List<ChangeOrder>();
        public readonly List<Workflow> Workflows = new List<Workflow>();
        public readonly List<Routing> Routings = new List<Routing>();
        public readonly List<RoutingRoleDef> RoleDefs = new List<RoutingRoleDef>();
        public readonly Dictionary<long, List<RoutingMember>> RoutingMembers = new Dictionary<long, List<RoutingMember>>();
        public readonly Dictionary<long, List<RoutingMember>> ChangeOrderMembers = new Dictionary<long, List<RoutingMember>>();
        public readonly Dictionary<long, List<Message>> Messages = new Dictionary<long, List<Message>>();
        public readonly Dictionary<long, long> EditLocks = new Dictionary<long, long>();
        public readonly Dictionary<long, List<PropertyItemValue>> ItemPropertyValues = new Dictionary<long, List<PropertyItemValue>>();
        public ChangeOrderMarkupFolderConfig MarkupFolderConfig = ChangeOrderMarkupFolderConfig.SourceFileFolder;
        public long MarkupFolderId;
        public bool MessageEmailEnabled = true;
        private long m_nextId = 1;

        /// <summary>The server's built-in workflows and roles.</summary>
        public ChangeOrderStore(PdmStore server)
        {
            Server = server;
            Workflows.Add(new Workflow { Id = NewId(), Name = "PS7 Change Order", IsDefault = true });
            Workflows.Add(new Workflow { Id = NewId(), Name = "PS7 Change Order Checker" });
            RoleDefs.Add(new RoutingRoleDef { RoleId = 1, RoleName = "Change Administrator", EnableAdd = true, EnableDelete = true });
            RoleDefs.Add(new RoutingRoleDef { RoleId = 2, RoleName = "Responsible Engineer", EnableAdd = true, EnableDelete = true });
            RoleDefs.Add(new RoutingRoleDef { RoleId = 3, RoleName = "Reviewer", EnableAdd = true, EnableDelete = true });
            RoleDefs.Add(new RoutingRoleDef { RoleId = 4, RoleName = "Approver", EnableAdd = true, EnableDelete = true });
            RoleDefs.Add(new RoutingRoleDef { RoleId = 5, RoleName = "Notify", EnableAdd = true, EnableDelete = true });
        }

        public PdmStore Server { get; private set; }

        public static ChangeOrderStore For(PdmStore server)
        {
            lock (s_stores)
            {
                ChangeOrderStore store;
                if (!s_stores.TryGetValue(server, out store))
                {
                    store = new ChangeOrderStore(server);
                    s_stores[server] = store;
                }
                return store;
            }
        }

        public long NewId()
        {
            return m_nextId++;
        }
    }
}
