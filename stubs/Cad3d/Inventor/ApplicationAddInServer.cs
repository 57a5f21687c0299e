// Stand-in for the 3D CAD program's API: the interface the program loads an add-in through.
namespace Inventor
{
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
    }
}
