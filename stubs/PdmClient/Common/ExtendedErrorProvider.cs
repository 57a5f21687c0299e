// Stand-in for the PDM desktop client's common controls: an error provider.
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class ExtendedErrorProvider : ErrorProvider
    {
    }
}
