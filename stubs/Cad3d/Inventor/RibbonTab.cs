// Stand-in for the 3D CAD program's API: a ribbon tab.
namespace Inventor
{
    public class RibbonTab
    {
        private readonly RibbonTabs _parent;

        internal RibbonTab(RibbonTabs parent, string displayName, string internalName, string clientId)
        {
            _parent = parent;
            DisplayName = displayName;
            InternalName = internalName;
            ClientId = clientId;
        }

        public string DisplayName { get; }

        public string InternalName { get; }

        public string ClientId { get; }

        public RibbonPanels RibbonPanels { get; } = new RibbonPanels();

        public void Delete() => _parent.Remove(this);
    }
}
