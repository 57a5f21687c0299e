// Stand-in for the PDM desktop client's document services: a custom object.
namespace Connectivity.Services.Document
{
    public class CustomEntity
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
