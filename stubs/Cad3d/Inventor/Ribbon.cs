// Stand-in for the 3D CAD program's API: a ribbon.
namespace Inventor
{
    public class Ribbon
    {
        internal Ribbon(string internalName)
        {
            InternalName = internalName;
        }

        public string InternalName { get; }

        public RibbonTabs RibbonTabs { get; } = new RibbonTabs();
    }
}
