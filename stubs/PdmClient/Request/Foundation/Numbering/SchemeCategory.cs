// Stand-in for the PDM desktop client's numbering requests: kinds of numbering schemes, by the entity class they number.
namespace Connectivity.Request.Foundation.Numbering
{
    public enum SchemeCategory
    {
        /// <summary>Change orders (entity class "CO").</summary>
        ICT,
        /// <summary>Files (entity class "FILE").</summary>
        File,
        /// <summary>Items (entity class "ITEM").</summary>
        Item
    }
}
