using System.Collections.Generic;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Hands the records tab its viewers, the "Any" viewer first. Each call makes new viewers.
    /// </summary>
    internal class COAssociatedRecordViwerFactory
    {
        private static readonly COAssociatedRecordViwerFactory s_instance = new COAssociatedRecordViwerFactory();

        public static COAssociatedRecordViwerFactory Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// The item viewer is left out when items may not be added.
        /// </summary>
        public List<ICOAssociatedRecordViewer> GetProviders(bool enableItemViewer)
        {
            List<ICOAssociatedRecordViewer> viewers = new List<ICOAssociatedRecordViewer>();
            COAssociatedRecordAllViewer allViewer = new COAssociatedRecordAllViewer();
            viewers.Add(allViewer);
            if (enableItemViewer)
            {
                viewers.Add(new COAssociatedRecordItemsViewer());
            }
            viewers.Add(new COAssociatedRecordFilesViewer());

            for (int i = 1; i < viewers.Count; i++)
            {
                allViewer.AddCOAssociatedRecordDataSourceProvider(viewers[i]);
            }
            return viewers;
        }
    }
}
