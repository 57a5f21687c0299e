// Stand-in for the PDM desktop client's change-order services: change-order calls on the connection's server.
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using PdmServer.Store;

namespace Connectivity.Services.ChangeOrder
{
    public class COServices
    {
        private static readonly COServices s_instance = new COServices();

        public static COServices Instance
        {
            get { return s_instance; }
        }

        public static ChangeOrderStore StoreOf(Connection connection)
        {
            return ChangeOrderStore.For(connection.WebServiceManager.Store);
        }

        public ChangeOrderMarkupFolderConfig GetChangeOrderMarkupFolderConfiguration(Connection connection)
        {
            return StoreOf(connection).MarkupFolderConfig;
        }

        public void SetChangeOrderMarkupFolderConfiguration(Connection connection, ChangeOrderMarkupFolderConfig config)
        {
            StoreOf(connection).MarkupFolderConfig = config;
        }

        public long GetChangeOrderMarkupFolderId(Connection connection)
        {
            return StoreOf(connection).MarkupFolderId;
        }

        public void SetChangeOrderMarkupFolderId(Connection connection, long folderId)
        {
            connection.WebServiceManager.Store.GetFolder(folderId);
            StoreOf(connection).MarkupFolderId = folderId;
        }

        /// <summary>Switches items and change orders on or off in the server options.</summary>
        public void SetItemCOUIEnablement(Connection connection, bool itemEnabled, bool coEnabled)
        {
            var options = connection.WebServiceManager.Store.Options;
            options[Connectivity.Explorer.Document.ItemCOUIEnablementCache.ItemEnabledOption] = itemEnabled;
            options[Connectivity.Explorer.Document.ItemCOUIEnablementCache.COEnabledOption] = coEnabled;
        }

        /// <summary>The user-defined properties that items have within change orders (entity class "COITEM").</summary>
        public List<PropertyDefinition> GetChangeOrderItemPropertyDefinitions(Connection connection)
        {
            return connection.WebServiceManager.Store.PropDefsOf("COITEM").Where(d => d.IsAct).Select(d => new PropertyDefinition(d)).ToList();
        }

        public Workflow GetDefaultWorkflow(Connection connection)
        {
            return StoreOf(connection).Workflows.First(w => w.IsDefault);
        }

        public void SetDefaultWorkflow(Connection connection, long workflowId)
        {
            foreach (Workflow workflow in StoreOf(connection).Workflows)
            {
                workflow.IsDefault = workflow.Id == workflowId;
            }
        }

        public List<Workflow> GetAllActiveWorkflows(Connection connection)
        {
            return new List<Workflow>(StoreOf(connection).Workflows);
        }

        public bool CheckMessageEmailEnabled(Connection connection)
        {
            return StoreOf(connection).MessageEmailEnabled;
        }

        /// <summary>The default e-mail of a new comment or of a reply on the given change order.</summary>
        public EmailMsg GetDefaultForumMessageEmailMessage(Connection connection, long changeOrderId, string changeOrderNumber, string stateName, bool isNewComment)
        {
            string kind = isNewComment ? "New comment" : "Reply";
            return new EmailMsg
            {
                Subject = kind + " on change order " + changeOrderNumber,
                Body = kind + " on change order " + changeOrderNumber + " (" + stateName + ") by " + connection.UserName + "."
            };
        }

        /// <summary>The child items of the given items that are not released and not yet on the change order.</summary>
        public List<long> GetUnreleasedChildMasterIDsByItemMasterIDs(Connection connection, long changeOrderId, List<long> itemMasterIds, bool recursive)
        {
            ChangeOrder changeOrder = StoreOf(connection).ChangeOrders.FirstOrDefault(c => c.Id == changeOrderId);
            List<long> result = new List<long>();
            foreach (long child in Item.ItemServices.Instance.GetChildMasterIds(connection, itemMasterIds, recursive))
            {
                if (!Item.ItemServices.Instance.IsReleased(connection, child)
                    && (changeOrder == null || !changeOrder.AssociatedItemMasterIds.Contains(child)) && !result.Contains(child))
                {
                    result.Add(child);
                }
            }
            return result;
        }

        /// <summary>The change orders that list the file as a record or as an attachment.</summary>
        public List<ChangeOrderFile> GetChangeOrderFilesByFileMasterId(Connection connection, long fileMasterId)
        {
            return StoreOf(connection).ChangeOrders
                .Where(c => c.AssociatedFileMasterIds.Contains(fileMasterId) || c.AttachedFileMasterIds.Contains(fileMasterId))
                .Select(c => new ChangeOrderFile(c.Copy(), fileMasterId)).ToList();
        }

        /// <summary>The change orders, neither closed nor cancelled, that list the file as a record.</summary>
        public IEnumerable<ChangeOrder> GetOpenChangeOrdersOfFile(PdmStore server, long fileMasterId)
        {
            return ChangeOrderStore.For(server).ChangeOrders
                .Where(c => c.AssociatedFileMasterIds.Contains(fileMasterId) && c.StateName != "Closed" && c.StateName != "Cancelled");
        }

        /// <summary>Attaches the markup files and saves the new comments and their e-mails.</summary>
        public void AddMarkup(Connection connection, long changeOrderId, List<long> attachFileMasterIds, List<Message> newMessages, List<MessageEmail> emails)
        {
            ChangeOrderStore store = StoreOf(connection);
            ChangeOrder changeOrder = store.ChangeOrders.First(c => c.Id == changeOrderId);
            foreach (long masterId in attachFileMasterIds)
            {
                if (!changeOrder.AttachedFileMasterIds.Contains(masterId))
                {
                    changeOrder.AttachedFileMasterIds.Add(masterId);
                    changeOrder.AttachedFileVersionIds.Add(connection.WebServiceManager.Store.GetLatestFile(masterId).Id);
                }
            }
            SaveMessages(store, changeOrderId, newMessages);
            store.SentEmails.AddRange(emails ?? new List<MessageEmail>());
            changeOrder.LastModDate = System.DateTime.Now;
        }

        /// <summary>The saved comments of a change order, as a board of copies.</summary>
        public MessageBoard GetMessageBoard(Connection connection, long changeOrderId)
        {
            List<Message> saved;
            StoreOf(connection).Messages.TryGetValue(changeOrderId, out saved);
            return new MessageBoard(changeOrderId, (saved ?? new List<Message>()).ConvertAll(message => message.Copy()));
        }

        /// <summary>
        /// Saves the comments: a saved one (server id) gets its new title, content and files; a new one gets a server id
        /// and goes under its parent, or at the top. The client's list is emptied.
        /// </summary>
        public static void SaveMessages(ChangeOrderStore store, long changeOrderId, List<Message> messages)
        {
            List<Message> saved;
            if (!store.Messages.TryGetValue(changeOrderId, out saved))
            {
                saved = new List<Message>();
                store.Messages[changeOrderId] = saved;
            }
            foreach (Message message in messages)
            {
                Message existing = message.MessageID > 0 ? MessageBoard.Find(saved, message.MessageID) : null;
                if (existing != null)
                {
                    existing.Title = message.Title;
                    existing.Content = message.Content;
                    existing.AttachFileIds = new List<long>(message.AttachFileIds);
                    continue;
                }
                long clientId = message.MessageID;
                message.MessageID = store.NewId();
                foreach (Message reply in messages.Where(m => clientId != 0 && m.ParentID == clientId))
                {
                    reply.ParentID = message.MessageID;
                }
                Message copy = message.Copy();
                copy.ChildMessages.Clear();
                Message parent = message.ParentID == 0 ? null : MessageBoard.Find(saved, message.ParentID);
                if (parent != null)
                {
                    parent.ChildMessages.Add(copy);
                }
                else
                {
                    saved.Add(copy);
                }
            }
            messages.Clear();
        }

    }
}
