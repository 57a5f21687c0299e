// Stand-in for the 3D CAD program's API: a panel of buttons on a ribbon tab.
namespace Inventor
{
    public class RibbonPanel
    {
        internal RibbonPanel(string displayName, string internalName, string clientId)
        {
            DisplayName = displayName;
            InternalName = internalName;
            ClientId = clientId;
        }

        public string DisplayName { get; }

        public string InternalName { get; }

        public string ClientId { get; }

        public CommandControls CommandControls { get; } = new CommandControls();
    }
}
