// Stand-in for the 3D CAD program's API: the target of a translator.
namespace Inventor
{
    public class DataMedium
    {
        public string FileName { get; set; }
    }
}
