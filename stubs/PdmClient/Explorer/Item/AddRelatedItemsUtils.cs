// Stand-in for the PDM desktop client's item explorer part: contracts of the views of the add-related-items dialog.
using System.Collections;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class AddRelatedItemsUtils
    {
        public delegate bool QueryExplorerObjectCheckStateDelegate(IExplorerObject explorerObject);

        public delegate void ChangeExplorerObjectCheckStateDelegate(IExplorerObject explorerObject, bool check);

        public interface IAddRelatedItemsActiveControl
        {
            void UpdateDataSourceAfterChangeCheckType(IList<IExplorerObject> updatedExplorerObjects);

            IList GetSelectedTreeListNodes();

            QueryExplorerObjectCheckStateDelegate QueryExplorerObjectCheckState { get; }

            ChangeExplorerObjectCheckStateDelegate ChangeExplorerObjectCheckState { get; }
        }
    }
}
