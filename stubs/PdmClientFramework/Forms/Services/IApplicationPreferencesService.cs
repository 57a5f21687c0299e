// Stand-in for the PDM client framework's application preferences: values kept per section and name.
namespace Autodesk.DataManagement.Client.Framework.Forms.Services
{
    public interface IApplicationPreferencesService
    {
        int Get(string section, string name, int defaultValue);

        void Set(string section, string name, int value);
    }
}
