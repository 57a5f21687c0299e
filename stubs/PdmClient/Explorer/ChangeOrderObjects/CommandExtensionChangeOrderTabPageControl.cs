// Stand-in for the PDM desktop client's change-order objects: base of extension tabs that other add-ins put into the change-order view.
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public abstract class CommandExtensionChangeOrderTabPageControl : UserControl
    {
        public abstract string Label { get; }

        public abstract void Populate(ChangeOrder changeOrder);
    }
}
