// Stand-in for the PDM desktop client's document explorer part: request helpers on the signed-in server.
using System;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Document;

namespace Connectivity.Explorer.Document
{
    public static class RequestWrapper
    {
        public static FolderRequestWrapper GetRootFolderRequestWrapper()
        {
            return new FolderRequestWrapper(ConnectionManager.Instance.Connection.WebServiceManager.Store.Root);
        }

        /// <summary>Whether the signed-in user holds the permission.</summary>
        public static bool IsUserAllowed(long permissionId)
        {
            var connection = ConnectionManager.Instance.Connection;
            var user = connection.WebServiceManager.Store.Users.Find(u => u.Id == connection.UserID);
            return user != null && user.PermissionIds != null && Array.IndexOf(user.PermissionIds, permissionId) >= 0;
        }
    }
}
