// Stand-in for the PDM desktop client's grid customizer: the column layout and server filter of a view.
namespace Connectivity.Explorer.Framework
{
    public interface ICustomizer
    {
        GridState State { get; }

        void SyncGridStates();

        event GridState.ServerFilterChangedEventHandler ServerFilterChanged;
    }
}
