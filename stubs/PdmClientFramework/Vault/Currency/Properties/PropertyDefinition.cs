// Stand-in for the PDM client framework's property definition.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public class PropertyDefinition
    {
        public long Id { get; set; }

        public string SystemName { get; set; }

        public string DisplayName { get; set; }

        public string EntityClassId { get; set; }
    }
}
