// Stand-in for the PDM desktop client's item services: a bill of materials with the item revisions in it.
using System.Collections.Generic;

namespace Connectivity.Services.Item
{
    public class BOMLinkAndRevisions
    {
        public enum BOMType
        {
            Engineering
        }

        public enum BOMViewEditOptions
        {
            ReadOnly,
            AllowEdit
        }

        private readonly List<ItemRevision> m_itemRevisions;

        public BOMLinkAndRevisions(ItemRevision root, List<ItemRevision> itemRevisions)
        {
            Root = root;
            m_itemRevisions = itemRevisions;
        }

        public ItemRevision Root { get; private set; }

        /// <summary>The root and every item below it.</summary>
        public List<ItemRevision> GetItemRevisions()
        {
            return m_itemRevisions;
        }
    }
}
