// Stand-in for the 3D CAD program's API: how a translator reads or writes a file.
namespace Inventor
{
    public class TranslationContext
    {
        public IOMechanismEnum Type { get; set; }

        public bool OpenIntoExisting { get; set; }
    }
}
