// Stand-in for the PDM desktop client's explorer framework: editor of an entity's user-defined properties.
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class PropertiesControl : UserControl
    {
    }
}
