// Stand-in for the 3D CAD program's API: a panel of buttons on a ribbon tab.
namespace Inventor
{
    public class RibbonPanel
    {
        public CommandControls CommandControls { get; } = new CommandControls();
    }
}
