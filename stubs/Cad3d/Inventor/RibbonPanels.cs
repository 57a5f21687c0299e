// Stand-in for the 3D CAD program's API: the panels of a ribbon tab.
namespace Inventor
{
    public class RibbonPanels : ItemList<RibbonPanel>
    {
        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId)
        {
            var panel = new RibbonPanel();
            Items.Add(panel);
            return panel;
        }
    }
}
