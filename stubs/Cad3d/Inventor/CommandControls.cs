// Stand-in for the 3D CAD program's API: the buttons on a ribbon panel.
namespace Inventor
{
    public class CommandControls : ItemList<ButtonDefinition>
    {
        public void AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false)
        {
            Items.Add(ButtonDefinition);
        }
    }
}
