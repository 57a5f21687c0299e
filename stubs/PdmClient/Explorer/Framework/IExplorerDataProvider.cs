// Stand-in for the PDM desktop client's contract of a view that shares its data models.
using System;

namespace Connectivity.Explorer.Framework
{
    public interface IExplorerDataProvider
    {
        IExplorerDataModel DataModel(Type type);
    }
}
