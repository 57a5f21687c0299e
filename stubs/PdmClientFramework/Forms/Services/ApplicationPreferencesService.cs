// Stand-in for the PDM client framework's application preferences, kept in memory for the session.
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Forms.Services
{
    public class ApplicationPreferencesService : IApplicationPreferencesService
    {
        private readonly Dictionary<string, int> m_values = new Dictionary<string, int>();

        public int Get(string section, string name, int defaultValue)
        {
            int value;
            return m_values.TryGetValue(section + "/" + name, out value) ? value : defaultValue;
        }

        public void Set(string section, string name, int value)
        {
            m_values[section + "/" + name] = value;
        }
    }
}
