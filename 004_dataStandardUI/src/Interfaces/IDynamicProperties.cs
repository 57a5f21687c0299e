/*
 * Contract to run a category, filter items and supply a non-generic comparer.
 */
using System.Collections;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IDynamicProperties
    {
        void Execute(string category);
        bool PropertyFilter(object item);
        IComparer GetCustomSort();
    }
}
