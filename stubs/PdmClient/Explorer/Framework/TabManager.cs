// Stand-in for the PDM desktop client's explorer framework: the extension tabs other add-ins registered per entity type.
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public static class TabManager
    {
        private static readonly Dictionary<Type, List<TabPageDescription>> s_tabPages = new Dictionary<Type, List<TabPageDescription>>();

        public static void RegisterTabPage(Type entityType, TabPageDescription description)
        {
            List<TabPageDescription> descriptions;
            if (!s_tabPages.TryGetValue(entityType, out descriptions))
            {
                descriptions = new List<TabPageDescription>();
                s_tabPages[entityType] = descriptions;
            }
            descriptions.Add(description);
        }

        /// <summary>The tabs registered for the entity type, or null when none are.</summary>
        public static List<TabPageDescription> GetTabPages(Type entityType)
        {
            List<TabPageDescription> descriptions;
            return s_tabPages.TryGetValue(entityType, out descriptions) ? descriptions : null;
        }
    }
}
