// Stand-in for the PDM client framework's choice of which version of a related file is gathered.
namespace Autodesk.DataManagement.Client.Framework.Vault.Currency
{
    public enum VersionGatheringOption
    {
        Revision,
        Latest
    }
}
