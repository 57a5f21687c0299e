// Stand-in for the PDM desktop client's explorer framework: the customizer of one grid or tree.
namespace Connectivity.Explorer.Framework
{
    public class GridCustomizer : ICustomizer
    {
        private readonly GridState m_state = new GridState();

        public GridState State
        {
            get { return m_state; }
        }

        public event GridState.ServerFilterChangedEventHandler ServerFilterChanged;

        /// <summary>Tells the listeners that the columns or the filter changed, so they read their rows again.</summary>
        public void SyncGridStates()
        {
            GridState.ServerFilterChangedEventHandler handler = ServerFilterChanged;
            if (handler != null)
            {
                handler(m_state);
            }
        }
    }
}
