// Stand-in for the PDM desktop client's settings dialogs: which settings dialog a page belongs to.
namespace Connectivity.Explorer.Admin
{
    public enum AdminToolRightsTypeEnum
    {
        VAULTSETTINGS,
        ADMINTOOL
    }
}
