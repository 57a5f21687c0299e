// Stand-in for the PDM desktop client's document commands: grid of a file's parents and children with check boxes.
using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS
{
    public class FileRelationshipGrid : UserControl
    {
    }
}
