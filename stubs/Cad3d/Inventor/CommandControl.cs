// Stand-in for the 3D CAD program's API: a button placed on a ribbon panel.
namespace Inventor
{
    public class CommandControl
    {
        internal CommandControl(ControlDefinition controlDefinition, bool useLargeIcon)
        {
            ControlDefinition = controlDefinition;
            UseLargeIcon = useLargeIcon;
        }

        public ControlDefinition ControlDefinition { get; }

        public bool UseLargeIcon { get; }
    }
}
