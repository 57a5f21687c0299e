// Stand-in for the PDM desktop client's change-order services: a stored property value of an entity within a change order.
namespace Connectivity.Services.ChangeOrder
{
    public class PropertyItemValue
    {
        public long EntityId { get; set; }

        public long PropertyDefinitionId { get; set; }

        public object Value { get; set; }
    }
}
