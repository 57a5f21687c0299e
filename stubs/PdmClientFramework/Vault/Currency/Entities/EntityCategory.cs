// Stand-in for the PDM client framework's category of an entity.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public class EntityCategory
    {
        public static readonly EntityCategory EmptyCategory = new EntityCategory(-1, string.Empty);

        public EntityCategory(long id, string name)
        {
            ID = id;
            Name = name;
        }

        public long ID { get; private set; }

        public string Name { get; private set; }
    }
}
