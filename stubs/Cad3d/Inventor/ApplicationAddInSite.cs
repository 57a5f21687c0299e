// Stand-in for the 3D CAD program's API: what the program hands an add-in when it loads it.
namespace Inventor
{
    public class ApplicationAddInSite
    {
        public ApplicationAddInSite(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
    }
}
