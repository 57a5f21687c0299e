/*
 * A settable IVaultSecurityInfo: a caller fills in the session log-in and hands it on as the
 * read-only interface.
 */
namespace dataStandard.Interfaces.Interfaces
{
    public class VaultSecurityInfo : IVaultSecurityInfo
    {
        public string RemoteHost { get; set; }
        public string Ticket { get; set; }
        public string Vault { get; set; }
        public long UserID { get; set; }
        public string AuthType { get; set; }
        public object Connection { get; set; }
    }
}
