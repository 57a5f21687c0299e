// Stand-in for the PDM desktop client's application entry: the running explorer application and its property manager.
namespace Connectivity.Explorer.Framework
{
    public class ExplorerApp
    {
        private static ExplorerApp s_instance = new ExplorerApp();
        private static ExplorerApplication s_application;
        private static PropertyManager s_propertyManager = new PropertyManager();

        public static ExplorerApp Instance
        {
            get { return s_instance; }
        }

        /// <summary>The running application; made on first use when the host has not set one.</summary>
        public static ExplorerApplication Application
        {
            get
            {
                if (s_application == null)
                {
                    s_application = new ExplorerApplication();
                }
                return s_application;
            }
            set { s_application = value; }
        }

        public static PropertyManager PropertyManager
        {
            get { return s_propertyManager; }
            set { s_propertyManager = value; }
        }

        /// <summary>Tells every listener which explorer objects a command changed.</summary>
        public void OnDataChange(ExplorerChangeList changeList)
        {
            Application.RaiseDataChange(changeList);
        }
    }
}
