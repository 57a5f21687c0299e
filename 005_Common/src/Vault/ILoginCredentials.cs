/*
 * Exposes the server and vault names of a login, both read-only.
 */
namespace Common.Vault
{
    public interface ILoginCredentials
    {
        string Server { get;}
        string Vault { get; }
    }

}
