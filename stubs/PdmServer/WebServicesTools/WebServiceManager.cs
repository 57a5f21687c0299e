// Stand-in for the PDM server's web-service manager: the services of the credentials' server, all on that server's store.
using Autodesk.Connectivity.WebServices;
using PdmServer.Store;

namespace Autodesk.Connectivity.WebServicesTools
{
    /// <summary>
    /// Builds every service of the manager on the one store that PdmStore.ForServer gives for the
    /// credentials' data server, each with the credentials' user id, where the library's manager
    /// connects to the server itself.
    /// </summary>
    public class WebServiceManager
    {
        public WebServiceManager(UserIdTicketCredentials credentials)
        {
            Credentials = credentials;
            Store = PdmStore.ForServer(credentials.ServerIdentities.DataServer);
            var userId = credentials.UserId;
            DocumentService = new DocumentService { Store = Store, UserId = userId };
            DocumentServiceExtensions = new DocumentServiceExtensions { Store = Store, UserId = userId };
            FilestoreService = new FilestoreService { Store = Store, UserId = userId };
            NumberingService = new NumberingService { Store = Store, UserId = userId };
            CustomEntityService = new CustomEntityService { Store = Store, UserId = userId };
            CategoryService = new CategoryService { Store = Store, UserId = userId };
            PropertyService = new PropertyService { Store = Store, UserId = userId };
            JobService = new JobService { Store = Store, UserId = userId };
            ItemService = new ItemService { Store = Store, UserId = userId };
            ChangeOrderService = new ChangeOrderService { Store = Store, UserId = userId };
            ReplicationService = new ReplicationService { Store = Store, UserId = userId };
            AdminService = new AdminService { Store = Store, UserId = userId };
            KnowledgeVaultService = new KnowledgeVaultService { Store = Store, UserId = userId };
        }

        public UserIdTicketCredentials Credentials { get; }

        public PdmStore Store { get; }

        public DocumentService DocumentService { get; }

        public DocumentServiceExtensions DocumentServiceExtensions { get; }

        public FilestoreService FilestoreService { get; }

        public NumberingService NumberingService { get; }

        public CustomEntityService CustomEntityService { get; }

        public CategoryService CategoryService { get; }

        public PropertyService PropertyService { get; }

        public JobService JobService { get; }

        public ItemService ItemService { get; }

        public ChangeOrderService ChangeOrderService { get; }

        public ReplicationService ReplicationService { get; }

        public AdminService AdminService { get; }

        public KnowledgeVaultService KnowledgeVaultService { get; }
    }
}
