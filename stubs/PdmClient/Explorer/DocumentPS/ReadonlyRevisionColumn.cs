// Stand-in for the PDM desktop client's document commands: the version column of a relationship grid.
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class ReadonlyRevisionColumn : RelationshipGridColumn
    {
        public ReadonlyRevisionColumn()
            : base("Version")
        {
        }

        public override string GetValue(IEntity entity)
        {
            FileVersion fileVersion = entity as FileVersion;
            return fileVersion == null ? string.Empty : fileVersion.VersionNumber.ToString();
        }
    }
}
