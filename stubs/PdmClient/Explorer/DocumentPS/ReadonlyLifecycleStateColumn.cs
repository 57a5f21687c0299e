// Stand-in for the PDM desktop client's document commands: the lifecycle-state column of a relationship grid.
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class ReadonlyLifecycleStateColumn : RelationshipGridColumn
    {
        public ReadonlyLifecycleStateColumn()
            : base("State")
        {
        }

        public override string GetValue(IEntity entity)
        {
            FileVersion fileVersion = entity as FileVersion;
            return fileVersion == null ? string.Empty
                : ConnectionManager.Instance.Connection.WebServiceManager.Store.GetFile(fileVersion.VersionId).LfCycStateName ?? string.Empty;
        }
    }
}
