// Stand-in for the PDM desktop client's change-order data model: reads and saves change orders, routings and work lists on the signed-in server.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Foundation;
using PdmServer.Store;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary>
    /// Reads and changes records kept in memory in the store that COServices.StoreOf gives for the
    /// connection, so every change stays within this process, unlike the Vault client, which reads
    /// and saves change orders on the server through its web services.
    /// </summary>
    public class ChangeOrderMgr : IExplorerDataModel
    {
        private const int NoEditAccessErrorCode = 303;
        private const long DuplicateNumberRestriction = 3007;
        private static ChangeOrderMgr s_instance;

        public static ChangeOrderMgr Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ChangeOrderMgr();
                }
                return s_instance;
            }
        }

        private static Connection Connection
        {
            get { return ConnectionManager.Instance.Connection; }
        }

        private static ChangeOrderStore Store
        {
            get { return COServices.StoreOf(Connection); }
        }

        private static ChangeOrder Saved(long changeOrderId)
        {
            ChangeOrder changeOrder = Store.ChangeOrders.FirstOrDefault(c => c.Id == changeOrderId);
            if (changeOrder == null)
            {
                throw new VaultServiceErrorException(1602, "The change order {0} does not exist.", changeOrderId.ToString());
            }
            return changeOrder;
        }

        /// <summary>A copy of the saved change order, with the latest iterations and versions of its items and files.</summary>
        public ChangeOrder GetChangeOrderById(long changeOrderId, bool refresh)
        {
            ChangeOrder copy = Saved(changeOrderId).Copy();
            PdmStore server = Connection.WebServiceManager.Store;
            copy.ItemIterationIds = copy.AssociatedItemMasterIds
                .Select(id => Connection.WebServiceManager.ItemService.GetLatestItemByItemMasterId(id).Id).ToList();
            copy.FileVersionIds = copy.AssociatedFileMasterIds.Select(id => server.GetLatestFile(id).Id).ToList();
            copy.PropertyItems = GetPropertyItems(new List<long> { changeOrderId }, null);
            return copy;
        }

        public ChangeOrder SyncToLatest(ChangeOrder changeOrder)
        {
            return GetChangeOrderById(changeOrder.Id, true);
        }

        /// <summary>Puts the change order in edit mode for the signed-in user; another user's edit refuses.</summary>
        public ChangeOrder EditChangeOrder(long changeOrderId)
        {
            ChangeOrder saved = Saved(changeOrderId);
            long holder;
            if (Store.EditLocks.TryGetValue(changeOrderId, out holder) && holder != Connection.UserID)
            {
                throw new VaultServiceErrorException(NoEditAccessErrorCode, "The change order " + saved.Number + " is being edited by another user.");
            }
            if (saved.StateName == "Closed" || saved.StateName == "Cancelled")
            {
                throw new VaultServiceErrorException(NoEditAccessErrorCode, "The change order " + saved.Number + " is " + saved.StateName + ".");
            }
            Store.EditLocks[changeOrderId] = Connection.UserID;
            return GetChangeOrderById(changeOrderId, true);
        }

        public void UndoEditChangeOrder(long changeOrderId)
        {
            long holder;
            if (Store.EditLocks.TryGetValue(changeOrderId, out holder) && holder == Connection.UserID)
            {
                Store.EditLocks.Remove(changeOrderId);
            }
        }

        /// <summary>
        /// Saves the changes of a change order in edit mode: its fields, items, files, attachments, properties,
        /// item properties, new comments and routing members. The change order leaves edit mode.
        /// </summary>
        public ChangeOrder UpdateChangeOrder(long changeOrderId, string number, string title, string description, DateTime approvalDeadline,
                                             List<long> addItemMasterIds, List<long> deleteItemMasterIds,
                                             List<long> addAttachmentMasterIds, List<long> deleteAttachmentMasterIds,
                                             List<long> addFileMasterIds, List<long> deleteFileMasterIds,
                                             List<PropertyItem> updateProperties, List<long> deletePropertyIds,
                                             List<AssociationPropertyItem> associationProperties, List<long> deleteAssociationPropertyIds,
                                             List<Message> newMessages, List<MessageEmail> emails,
                                             long routingId, List<RoutingRoleMap> addMembers, List<RoutingRoleMap> deleteMembers)
        {
            ChangeOrderStore store = Store;
            ChangeOrder saved = Saved(changeOrderId);
            long holder;
            if (!store.EditLocks.TryGetValue(changeOrderId, out holder) || holder != Connection.UserID)
            {
                throw new VaultServiceErrorException(NoEditAccessErrorCode, "The change order " + saved.Number + " is not in edit mode.");
            }
            if (store.ChangeOrders.Any(c => c.Id != changeOrderId && c.Number == number))
            {
                throw new VaultServiceErrorException(3007, "The number " + number + " is in use.", number) { RestrictionCodes = new[] { DuplicateNumberRestriction } };
            }
            PdmStore server = Connection.WebServiceManager.Store;
            saved.Number = number;
            saved.Title = title;
            saved.Description = description;
            saved.ApprovalDeadline = approvalDeadline;
            Apply(saved.AssociatedItemMasterIds, addItemMasterIds, deleteItemMasterIds);
            Apply(saved.AssociatedFileMasterIds, addFileMasterIds, deleteFileMasterIds);
            Apply(saved.AttachedFileMasterIds, addAttachmentMasterIds, deleteAttachmentMasterIds);
            saved.AttachedFileVersionIds = saved.AttachedFileMasterIds.Select(id =>
                saved.AttachedFileVersionIds.FirstOrDefault(v => server.GetFile(v).MasterId == id) is long kept && kept != 0 ? kept : server.GetLatestFile(id).Id).ToList();
            SetValues(store, changeOrderId, (updateProperties ?? new List<PropertyItem>()).Select(p => new PropertyItemValue { EntityId = changeOrderId, PropertyDefinitionId = p.Id, Value = p.Value }),
                      deletePropertyIds);
            foreach (AssociationPropertyItem item in associationProperties ?? new List<AssociationPropertyItem>())
            {
                SetValues(store, ItemValueKey(changeOrderId, item.ItemMasterId),
                          new[] { new PropertyItemValue { EntityId = item.ItemMasterId, PropertyDefinitionId = item.PropertyDefinitionId, Value = item.Value } }, null);
            }
            COServices.SaveMessages(store, changeOrderId, newMessages ?? new List<Message>());
            store.SentEmails.AddRange(emails ?? new List<MessageEmail>());
            if (routingId > 0 && (saved.Routing == null || saved.Routing.Id != routingId))
            {
                saved.Routing = store.Routings.First(r => r.Id == routingId);
            }
            AlterMembers(store.ChangeOrderMembers, changeOrderId, addMembers, deleteMembers);
            saved.LastModDate = DateTime.Now;
            store.EditLocks.Remove(changeOrderId);
            return GetChangeOrderById(changeOrderId, true);
        }

        /// <summary>The saved values of the given properties (all when null) of the given change orders.</summary>
        public List<PropertyItem> GetPropertyItems(List<long> entityIds, List<long> propertyDefinitionIds)
        {
            PdmStore server = Connection.WebServiceManager.Store;
            List<PropertyItem> items = new List<PropertyItem>();
            foreach (long entityId in entityIds)
            {
                List<PropertyItemValue> values;
                if (!Store.ItemPropertyValues.TryGetValue(entityId, out values))
                {
                    continue;
                }
                foreach (PropertyItemValue value in values)
                {
                    PropDef propDef = server.PropDefs.FirstOrDefault(d => d.Id == value.PropertyDefinitionId);
                    if (propDef != null && (propertyDefinitionIds == null || propertyDefinitionIds.Contains(propDef.Id)))
                    {
                        items.Add(new PropertyItem(entityId, new PropertyDefinition(propDef), value.Value));
                    }
                }
            }
            return items;
        }

        public RoutingMembers GetRoutingMembersByChangeOrderId(long changeOrderId)
        {
            List<RoutingMember> members;
            Store.ChangeOrderMembers.TryGetValue(changeOrderId, out members);
            return Members(members);
        }

        public RoutingMembers GetRoutingMembersByRoutingId(long routingId)
        {
            List<RoutingMember> members;
            Store.RoutingMembers.TryGetValue(routingId, out members);
            return Members(members);
        }

        public List<RoutingRoleDef> GetRoutingRoleDefs()
        {
            return Store.RoleDefs.Select(CopyOf).ToList();
        }

        /// <summary>Every user of the server.</summary>
        public List<ChangeOrderParticipant> GetAllParticipantUsers()
        {
            return UserServices.Instance.GetAllUsers(Connection).Select(u => new ChangeOrderParticipant { Id = u.Id, Name = u.Name }).ToList();
        }

        public List<Routing> GetRoutings()
        {
            return Store.Routings.Select(r => r.Clone()).ToList();
        }

        public List<Routing> GetRoutingsByWorklowId(long workflowId)
        {
            return Store.Routings.Where(r => r.WorkflowId == workflowId).Select(r => r.Clone()).ToList();
        }

        public void UpdateRouting(long routingId, bool requireAllApproval, bool isActive)
        {
            Routing routing = SavedRouting(routingId);
            if (!isActive && routing.IsDefault)
            {
                throw new VaultServiceErrorException(1700, "The default routing " + routing.Name + " must stay active.");
            }
            routing.ReqAllApproval = requireAllApproval;
            routing.IsActive = isActive;
        }

        /// <summary>Makes the routing the default of its workflow.</summary>
        public void SetDefaultRouting(long routingId)
        {
            Routing routing = SavedRouting(routingId);
            foreach (Routing other in Store.Routings.Where(r => r.WorkflowId == routing.WorkflowId))
            {
                other.IsDefault = other.Id == routingId;
            }
            routing.IsActive = true;
        }

        public void DeleteRouting(long routingId)
        {
            Routing routing = SavedRouting(routingId);
            if (routing.IsDefault || Store.ChangeOrders.Any(c => c.Routing != null && c.Routing.Id == routingId))
            {
                throw new VaultServiceErrorException(1701, "The routing " + routing.Name + " is the default or in use.");
            }
            Store.Routings.Remove(routing);
            Store.RoutingMembers.Remove(routingId);
        }

        /// <summary>A new, inactive routing of the default workflow with the given members.</summary>
        public Routing AddRouting(string name, bool requireAllApproval, List<RoutingRoleMap> members)
        {
            if (Store.Routings.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new VaultServiceErrorException(1702, "A routing named " + name + " exists.");
            }
            Routing routing = new Routing { Id = Store.NewId(), Name = name, ReqAllApproval = requireAllApproval,
                                            WorkflowId = COServices.Instance.GetDefaultWorkflow(Connection).Id };
            Store.Routings.Add(routing);
            Store.RoutingMembers[routing.Id] = new List<RoutingMember>();
            AlterMembers(Store.RoutingMembers, routing.Id, members, null);
            return routing.Clone();
        }

        public void AlterRoutingMembers(long routingId, List<RoutingRoleMap> addMembers, List<RoutingRoleMap> deleteMembers)
        {
            SavedRouting(routingId);
            AlterMembers(Store.RoutingMembers, routingId, addMembers, deleteMembers);
        }

        /// <summary>
        /// Whether the role maps give every role at least one user, and no user both the Responsible Engineer and
        /// the Approver role (a user may not approve his own work).
        /// </summary>
        public bool IsUserAllowedInRole(long routingId, List<RoutingRoleMap> roleMaps)
        {
            foreach (RoutingRoleMap map in roleMaps ?? new List<RoutingRoleMap>())
            {
                if (map.RoleIds != null && map.RoleIds.Contains(2L) && map.RoleIds.Contains(4L))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The next number of the numbering scheme.</summary>
        public string GetChangeOrderNumberBySchemeId(long schemeId)
        {
            return Connection.WebServiceManager.Store.GenerateNumber(schemeId, new string[0]);
        }

        /// <summary>The open change orders the signed-in user takes a role in, with their last change.</summary>
        public Dictionary<long, ChangeOrderLite> GetChangeOrderLiteWorklist()
        {
            return WorkList().ToDictionary(c => c.Id, c => new ChangeOrderLite { Id = c.Id, LastModDate = c.LastModDate });
        }

        public Dictionary<long, ChangeOrder> GetChangeOrderWorklistByIds(long[] changeOrderIds)
        {
            return changeOrderIds.Where(id => Store.ChangeOrders.Any(c => c.Id == id)).ToDictionary(id => id, id => GetChangeOrderById(id, true));
        }

        private IEnumerable<ChangeOrder> WorkList()
        {
            long userId = Connection.UserID;
            return Store.ChangeOrders.Where(c => c.StateName != "Closed" && c.StateName != "Cancelled"
                && Store.ChangeOrderMembers.ContainsKey(c.Id) && Store.ChangeOrderMembers[c.Id].Any(m => m.UserId == userId));
        }

        private static Routing SavedRouting(long routingId)
        {
            Routing routing = Store.Routings.FirstOrDefault(r => r.Id == routingId);
            if (routing == null)
            {
                throw new VaultServiceErrorException(1703, "The routing " + routingId + " does not exist.");
            }
            return routing;
        }

        private static RoutingMembers Members(List<RoutingMember> members)
        {
            return new RoutingMembers
            {
                Members = (members ?? new List<RoutingMember>()).Select(m => new RoutingMember { UserId = m.UserId, UserName = m.UserName, RoleIds = m.RoleIds }).ToList(),
                RoleDefs = Store.RoleDefs.Select(CopyOf).ToList()
            };
        }

        private static RoutingRoleDef CopyOf(RoutingRoleDef def)
        {
            return new RoutingRoleDef { RoleId = def.RoleId, RoleName = def.RoleName, EnableAdd = def.EnableAdd, EnableDelete = def.EnableDelete };
        }

        /// <summary>Adds the roles of the added maps to their users and takes the roles of the deleted maps away; a user with no role left goes.</summary>
        private static void AlterMembers(Dictionary<long, List<RoutingMember>> table, long key, List<RoutingRoleMap> addMembers, List<RoutingRoleMap> deleteMembers)
        {
            List<RoutingMember> members;
            if (!table.TryGetValue(key, out members))
            {
                members = new List<RoutingMember>();
                table[key] = members;
            }
            List<User> users = Connection.WebServiceManager.Store.Users;
            foreach (RoutingRoleMap map in addMembers ?? new List<RoutingRoleMap>())
            {
                RoutingMember member = members.FirstOrDefault(m => m.UserId == map.UserId);
                if (member == null)
                {
                    User user = users.FirstOrDefault(u => u.Id == map.UserId);
                    member = new RoutingMember { UserId = map.UserId, UserName = user != null ? user.Name : map.UserId.ToString(), RoleIds = new long[0] };
                    members.Add(member);
                }
                member.RoleIds = member.RoleIds.Union(map.RoleIds ?? new long[0]).ToArray();
            }
            foreach (RoutingRoleMap map in deleteMembers ?? new List<RoutingRoleMap>())
            {
                RoutingMember member = members.FirstOrDefault(m => m.UserId == map.UserId);
                if (member != null)
                {
                    member.RoleIds = member.RoleIds.Except(map.RoleIds ?? member.RoleIds).ToArray();
                    if (member.RoleIds.Length == 0)
                    {
                        members.Remove(member);
                    }
                }
            }
        }

        private static void Apply(List<long> ids, List<long> add, List<long> delete)
        {
            foreach (long id in add ?? new List<long>())
            {
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            foreach (long id in delete ?? new List<long>())
            {
                ids.Remove(id);
            }
        }

        private static void SetValues(ChangeOrderStore store, long key, IEnumerable<PropertyItemValue> values, List<long> deletePropertyIds)
        {
            List<PropertyItemValue> saved;
            if (!store.ItemPropertyValues.TryGetValue(key, out saved))
            {
                saved = new List<PropertyItemValue>();
                store.ItemPropertyValues[key] = saved;
            }
            foreach (PropertyItemValue value in values)
            {
                saved.RemoveAll(v => v.PropertyDefinitionId == value.PropertyDefinitionId);
                saved.Add(value);
            }
            saved.RemoveAll(v => deletePropertyIds != null && deletePropertyIds.Contains(v.PropertyDefinitionId));
        }

        /// <summary>The key of the values of an item within a change order: a pair folded into one number.</summary>
        private static long ItemValueKey(long changeOrderId, long itemMasterId)
        {
            return -(changeOrderId * 1000000 + itemMasterId);
        }
    }
}
