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
        /// <summary>The e-mails the server sent with comments, in order; nothing leaves the machine.</summary>
        public readonly List<MessageEmail> SentEmails = new List<MessageEmail>();
        public readonly Dictionary<long, List<PropertyItemValue>> ItemPropertyValues = new Dictionary<long, List<PropertyItemValue>>();
        public ChangeOrderMarkupFolderConfig MarkupFolderConfig = ChangeOrderMarkupFolderConfig.SourceFileFolder;
        public long MarkupFolderId = -1;
        public bool MessageEmailEnabled = true;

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

        /// <summary>
        /// A new change order in state "Create" on the default workflow and routing. Used by examples and tests,
        /// as creating change orders is not part of the client.
        /// </summary>
        public ChangeOrder AddChangeOrder(string number, string title, string submittedBy)
        {
            ChangeOrder changeOrder = new ChangeOrder { Id = NewId(), Number = number, Title = title, StateName = "Create", StateDisplayName = "Create",
                                                        SubmittedByUserName = submittedBy, StateEnteredDate = System.DateTime.Now, LastModDate = System.DateTime.Now };
            changeOrder.ForumId = changeOrder.Id;
            changeOrder.Workflow = Workflows.Find(w => w.IsDefault);
            changeOrder.Routing = Routings.Find(r => r.IsDefault && r.WorkflowId == changeOrder.Workflow.Id);
            List<RoutingMember> members;
            ChangeOrderMembers[changeOrder.Id] = changeOrder.Routing != null && RoutingMembers.TryGetValue(changeOrder.Routing.Id, out members)
                ? members.ConvertAll(m => new RoutingMember { UserId = m.UserId, UserName = m.UserName, RoleIds = m.RoleIds })
                : new List<RoutingMember>();
            ChangeOrders.Add(changeOrder);
            return changeOrder;
        }

        /// <summary>A new routing of the workflow with the given members. Used by examples and tests.</summary>
        public Routing AddRouting(long workflowId, string name, bool isDefault, List<RoutingMember> members)
        {
            Routing routing = new Routing { Id = NewId(), Name = name, WorkflowId = workflowId, IsActive = true, IsDefault = isDefault };
            Routings.Add(routing);
            RoutingMembers[routing.Id] = members;
            return routing;
        }

        /// <summary>A new id, unique among all entities of the server.</summary>
        public long NewId()
        {
            return Server.NewId();
        }
    }
}
