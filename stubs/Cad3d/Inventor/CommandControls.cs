// Stand-in for the 3D CAD program's API: the buttons on a ribbon panel.
namespace Inventor
{
    public class CommandControls : ItemList<CommandControl>
    {
        public CommandControl AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false)
        {
            var control = new CommandControl(ButtonDefinition, UseLargeIcon);
            Items.Add(control);
            return control;
        }
    }
}
