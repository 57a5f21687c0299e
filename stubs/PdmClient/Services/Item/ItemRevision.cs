// Stand-in for the PDM desktop client's item services: an item of the server at one iteration.
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;

namespace Connectivity.Services.Item
{
    public class ItemRevision : IEntity
    {
        public enum AddToCOTypes
        {
            Add,
            Root,
            Referenced
        }

        private readonly PdmStore m_store;
        private readonly Autodesk.Connectivity.WebServices.Item m_item;

        public ItemRevision(PdmStore store, Autodesk.Connectivity.WebServices.Item item)
        {
            m_store = store;
            m_item = item;
            AddToCO = AddToCOTypes.Add;
        }

        public long IterationID
        {
            get { return m_item.Id; }
        }

        public long EntityIterationId
        {
            get { return m_item.Id; }
        }

        public long MasterID
        {
            get { return m_item.MasterId; }
        }

        public long MasterId
        {
            get { return m_item.MasterId; }
        }

        public string Number
        {
            get { return m_item.ItemNum; }
        }

        public string Title
        {
            get { return m_item.Title; }
        }

        public string LifecycleStateName
        {
            get { return m_item.LfCycStateName; }
        }

        /// <summary>How the item came into an add-related-items selection.</summary>
        public AddToCOTypes AddToCO { get; set; }

        /// <summary>Whether an open change order lists the item.</summary>
        public bool ControlledByChangeOrder
        {
            get
            {
                return ChangeOrderStore.For(m_store).ChangeOrders.Any(c => c.AssociatedItemMasterIds.Contains(MasterId)
                                                                         && c.StateName != "Closed" && c.StateName != "Cancelled");
            }
        }

        public List<FileAssociation> GetFileAssociations(Connection connection, FileAssociation.AssociationType type)
        {
            long[] ids = (type == FileAssociation.AssociationType.Attachment ? m_item.AttachmentIds : m_item.FileIds) ?? new long[0];
            return ids.Select(id => new FileAssociation(id, m_store.GetFile(id).Cloaked, type)).ToList();
        }

        long IEntity.EntityMasterId
        {
            get { return MasterId; }
        }

        string IEntity.EntityName
        {
            get { return Number; }
        }

        public override bool Equals(object obj)
        {
            ItemRevision other = obj as ItemRevision;
            return other != null && other.IterationID == IterationID;
        }

        public override int GetHashCode()
        {
            return IterationID.GetHashCode();
        }

        public override string ToString()
        {
            return Number;
        }
    }
}
