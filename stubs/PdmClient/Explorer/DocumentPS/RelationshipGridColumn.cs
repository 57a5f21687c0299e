// Stand-in for the PDM desktop client's document commands: an extra column of a relationship grid.
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.DocumentPS
{
    public abstract class RelationshipGridColumn
    {
        protected RelationshipGridColumn(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; private set; }

        public abstract string GetValue(IEntity entity);
    }
}
