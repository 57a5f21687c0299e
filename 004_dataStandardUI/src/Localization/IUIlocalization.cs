/*
 * Exposes a getter-only dictionary from string keys to UI strings.
 */
using System.Collections.Generic;

namespace dataStandard.UI.Localization
{
    public interface IUIlocalization //for DataStandard
    {
        System.Collections.Generic.Dictionary<string, string> UIString { get; }
    }
}
