// Stand-in for the 3D CAD program's API: the program's ribbons.
namespace Inventor
{
    public class UserInterfaceManager
    {
        public Ribbons Ribbons { get; } = new Ribbons("ZeroDoc", "Part", "Assembly", "Drawing", "Presentation");
    }
}
