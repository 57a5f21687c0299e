// Stand-in for the 3D CAD program's API: the tabs of a ribbon.
using System;
using System.Linq;

namespace Inventor
{
    public class RibbonTabs : ItemList<RibbonTab>
    {
        public RibbonTab this[string internalName] =>
            Items.FirstOrDefault(t => t.InternalName == internalName) ?? throw new ArgumentException("No tab " + internalName);

        /// <summary>
        /// The tab is always appended at the end, and none of Inventor's optional placement
        /// arguments are accepted.
        /// </summary>
        public RibbonTab Add(string DisplayName, string InternalName, string ClientId)
        {
            var tab = new RibbonTab(this, DisplayName, InternalName, ClientId);
            Items.Add(tab);
            return tab;
        }

        internal void Remove(RibbonTab tab) => Items.Remove(tab);
    }
}
