// Stand-in for the PDM desktop client's item explorer part: modes of the item views.
using System;

namespace Connectivity.Explorer.Item
{
    [Flags]
    public enum ComponentMode
    {
        EngineeringBom = 1,
        COAssociatedItemsTab = 2,
        AllSubstitutes = 4,
        Alternates = 8
    }
}
