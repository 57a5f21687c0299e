// Stand-in for the PDM desktop client's foundation services: the users of the server.
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Foundation
{
    public class UserServices
    {
        private static readonly UserServices s_instance = new UserServices();

        public static UserServices Instance
        {
            get { return s_instance; }
        }

        public List<User> GetAllUsers(Connection connection)
        {
            return new List<User>(connection.WebServiceManager.Store.Users);
        }
    }
}
