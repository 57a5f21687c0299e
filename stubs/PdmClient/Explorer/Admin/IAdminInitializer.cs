// Stand-in for the PDM desktop client's settings dialogs: a page that is set up with the user's rights.
namespace Connectivity.Explorer.Admin
{
    public interface IAdminInitializer
    {
        bool Initialize(AdminToolRightsTypeEnum rights);
    }
}
