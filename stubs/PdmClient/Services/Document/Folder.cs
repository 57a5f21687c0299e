// Stand-in for the PDM desktop client's document services: a folder of the server.
namespace Connectivity.Services.Document
{
    public class Folder
    {
        public Folder(Autodesk.Connectivity.WebServices.Folder folder)
        {
            Id = folder.Id;
            Name = folder.Name;
            FullName = folder.FullName;
        }

        public long Id { get; private set; }

        public string Name { get; private set; }

        public string FullName { get; private set; }
    }
}
