// Stand-in for the PDM desktop client's set of command providers a control offers.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class CommandProviderSet : List<object>
    {
    }
}
