// Stand-in for the PDM client framework's models: a property as an editor shows it, its name and value.
namespace Autodesk.DataManagement.Client.Framework.MVC.Models
{
    public class PropertyValueModel
    {
        public PropertyValueModel(long propertyDefinitionId, string name, object value)
        {
            PropertyDefinitionId = propertyDefinitionId;
            Name = name;
            Value = value;
        }

        public long PropertyDefinitionId { get; private set; }

        public string Name { get; private set; }

        public object Value { get; set; }
    }
}
