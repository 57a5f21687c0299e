// Stand-in for the PDM desktop client's request layer: the value of one property of one entity.
namespace Connectivity.Request.Foundation.Currency
{
    public class PropertyItem
    {
        public PropertyItem(long entityId, PropertyDefinition propertyDefinition, object value)
        {
            EntityId = entityId;
            PropertyDefinition = propertyDefinition;
            Value = value;
        }

        public long EntityId { get; private set; }

        public PropertyDefinition PropertyDefinition { get; private set; }

        /// <summary>The id of the property definition.</summary>
        public long Id
        {
            get { return PropertyDefinition.Id; }
        }

        public object Value { get; set; }
    }
}
