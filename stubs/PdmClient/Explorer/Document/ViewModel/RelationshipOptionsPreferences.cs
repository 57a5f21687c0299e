// Stand-in for the PDM desktop client's document explorer part: relationship options saved per dialog for the session.
using System.Collections.Generic;

namespace Connectivity.Explorer.Document.ViewModel
{
    public static class RelationshipOptionsPreferences
    {
        private static readonly Dictionary<string, RelationshipConfiguration> s_saved = new Dictionary<string, RelationshipConfiguration>();

        /// <summary>The options saved under the key, or the default ones (kept when asked to).</summary>
        public static RelationshipConfiguration Get(string key, RelationshipConfiguration defaultConfiguration, bool saveDefault)
        {
            RelationshipConfiguration saved;
            if (s_saved.TryGetValue(key, out saved))
            {
                return saved;
            }
            if (saveDefault)
            {
                s_saved[key] = defaultConfiguration;
            }
            return defaultConfiguration;
        }

    }
}
