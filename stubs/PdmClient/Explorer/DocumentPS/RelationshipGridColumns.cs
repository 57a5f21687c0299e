// Stand-in for the PDM desktop client's document commands: the extra columns of a relationship grid per layout.
using System.Collections.Generic;

namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipGridColumns
    {
        public RelationshipGridColumns()
        {
            DesignViewColumns = new List<RelationshipGridColumn>();
            FolderViewColumns = new List<RelationshipGridColumn>();
            ListViewColumns = new List<RelationshipGridColumn>();
        }

        public List<RelationshipGridColumn> DesignViewColumns { get; private set; }

        public List<RelationshipGridColumn> FolderViewColumns { get; private set; }

        public List<RelationshipGridColumn> ListViewColumns { get; private set; }
    }
}
