// Stand-in for the PDM desktop client's document commands: features a relationship grid offers.
using System;

namespace Connectivity.Explorer.DocumentPS
{
    [Flags]
    public enum ERelationshipFeatures
    {
        IncludeDependents = 1,
        IncludeParents = 2,
        Settings = 4,
        StatusInfo = 8,
        ShowVisualizationFiles = 16
    }
}
