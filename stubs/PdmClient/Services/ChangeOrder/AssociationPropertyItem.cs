// Stand-in for the PDM desktop client's change-order services: the value of a property of an item within a change order.
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Services.ChangeOrder
{
    public class AssociationPropertyItem
    {
        public AssociationPropertyItem(long changeOrderId, long itemMasterId, long propertyDefinitionId, DataType dataType, object value)
        {
            ChangeOrderId = changeOrderId;
            ItemMasterId = itemMasterId;
            PropertyDefinitionId = propertyDefinitionId;
            DataType = dataType;
            Value = value;
        }

        public long ChangeOrderId { get; private set; }

        public long ItemMasterId { get; private set; }

        public long PropertyDefinitionId { get; private set; }

        public DataType DataType { get; private set; }

        public object Value { get; private set; }
    }
}
