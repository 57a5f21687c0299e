// Stand-in for the PDM desktop client's selection types (the entity class of a selected object).
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class SelectionTypeId
    {
        public static readonly SelectionTypeId Bom = new SelectionTypeId("BOM");
        public static readonly SelectionTypeId ChangeOrder = new SelectionTypeId("CO");
        public static readonly SelectionTypeId File = new SelectionTypeId("FILE");
        public static readonly SelectionTypeId FileVersion = new SelectionTypeId("FILEVERSION");
        public static readonly SelectionTypeId Folder = new SelectionTypeId("FLDR");
        public static readonly SelectionTypeId Item = new SelectionTypeId("ITEM");
        public static readonly SelectionTypeId Other = new SelectionTypeId("OTHER");

        public SelectionTypeId(string entityClassSubType)
        {
            EntityClassSubType = entityClassSubType;
        }

        public string EntityClassSubType { get; }

        public override bool Equals(object obj)
        {
            return obj is SelectionTypeId other && other.EntityClassSubType == EntityClassSubType;
        }

        public override int GetHashCode()
        {
            return EntityClassSubType?.GetHashCode() ?? 0;
        }
    }
}
