namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// The log-in of the PDM session the CAD program runs in. Connection holds the client
    /// framework connection.
    /// </summary>
    public interface IVaultSecurityInfo
    {
        string RemoteHost { get; }
        string Ticket { get; }
        string Vault { get; }
        long UserID { get; }
        string AuthType { get; }
        object Connection { get; }
    }
}
