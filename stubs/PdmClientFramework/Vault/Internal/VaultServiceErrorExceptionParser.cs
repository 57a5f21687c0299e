// Stand-in for the PDM client framework's text of server error codes.
namespace Autodesk.DataManagement.Client.Framework.Vault.Internal
{
    public class VaultServiceErrorExceptionParser
    {
        /// <summary>The text of a server error code; {0} stands for the error's parameter.</summary>
        public string GetMessage(int errorCode)
        {
            switch (errorCode)
            {
                case 1000:
                    return "The workgroup does not exist.";
                case 1001:
                    return "The entity is owned by another workgroup ({0}).";
                default:
                    return "Server error " + errorCode + " ({0}).";
            }
        }
    }
}
