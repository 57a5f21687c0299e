// Stand-in for the PDM server's web-service credentials: the server, vault and signed-in user.
using Autodesk.Connectivity.WebServices;

namespace Autodesk.Connectivity.WebServicesTools
{
    public class UserIdTicketCredentials
    {
        public UserIdTicketCredentials(ServerIdentities serverIdentities, string vaultName, long userId, string ticket)
        {
            ServerIdentities = serverIdentities;
            VaultName = vaultName;
            UserId = userId;
            Ticket = ticket;
        }

        public ServerIdentities ServerIdentities { get; }

        public string VaultName { get; }

        public long UserId { get; }

        public string Ticket { get; }
    }
}
