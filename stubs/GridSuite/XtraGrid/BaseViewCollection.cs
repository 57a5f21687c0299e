// Stand-in for the grid suite's views of a grid.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class BaseViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
            {
                if (!Contains(view))
                {
                    Add(view);
                }
            }
        }
    }
}
