// Stand-in for the PDM desktop client's document explorer part: a custom object as an explorer object.
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class CustomEntityExplorerObject : IExplorerObject
    {
        public CustomEntityExplorerObject(CustomEntity customEntity)
        {
            CustomEntity = customEntity;
        }

        public CustomEntity CustomEntity { get; private set; }

        public string Name
        {
            get { return CustomEntity.Name; }
        }
    }
}
