// Stand-in for the PDM desktop client's explorer framework: a request to open an object by its type and number.
namespace Connectivity.Explorer.Framework
{
    public class AutomationOperation
    {
        /// <summary>The object's number, e.g. a change-order number.</summary>
        public string ObjectID { get; set; }

        /// <summary>The object's type: "ECO" for a change order.</summary>
        public string ObjectType { get; set; }
    }
}
