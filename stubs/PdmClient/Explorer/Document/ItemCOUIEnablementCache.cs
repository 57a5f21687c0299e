// Stand-in for the PDM desktop client's document explorer part: the switches for items and change orders as last read from the server options.
using System;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Document
{
    public class ItemCOUIEnablementCache
    {
        public const string COEnabledOption = "ChangeOrder.Enabled";
        public const string ItemEnabledOption = "Item.Enabled";
        private static readonly ItemCOUIEnablementCache s_instance = new ItemCOUIEnablementCache();
        private ItemCOUIEnablement m_enablement;
        private object m_readFrom;

        public ItemCOUIEnablementCache()
        {
            RefreshCache = delegate(bool force) { m_enablement = null; };
        }

        public static ItemCOUIEnablementCache Instance
        {
            get { return s_instance; }
        }

        /// <summary>Drops what was read, so the next question reads the server again.</summary>
        public Action<bool> RefreshCache { get; set; }

        /// <summary>The switches of the signed-in server; both are on where the server options do not say otherwise.</summary>
        public ItemCOUIEnablement ItemCOUIEnablement
        {
            get
            {
                var connection = ConnectionManager.Instance.Connection;
                if (m_enablement == null || m_readFrom != connection)
                {
                    m_readFrom = connection;
                    var options = connection.WebServiceManager.Store.Options;
                    object co;
                    object item;
                    m_enablement = new ItemCOUIEnablement
                    {
                        COEnabled = !options.TryGetValue(COEnabledOption, out co) || (bool)co,
                        ItemEnabled = !options.TryGetValue(ItemEnabledOption, out item) || (bool)item
                    };
                }
                return m_enablement;
            }
        }

        public bool COEnabled
        {
            get { return ItemCOUIEnablement.COEnabled; }
        }

        public bool ItemEnabled
        {
            get { return ItemCOUIEnablement.ItemEnabled; }
        }

        /// <summary>Whether the signed-in user is a user of the server.</summary>
        public bool UserHasChangeOrderAccess
        {
            get
            {
                var connection = ConnectionManager.Instance.Connection;
                return connection != null && connection.WebServiceManager.Store.Users.Exists(u => u.Id == connection.UserID);
            }
        }
    }
}
