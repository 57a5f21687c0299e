/*
 * Contract that runs for a category and type, filters property objects and supplies a custom sort
 * comparer.
 */
using System.Collections;

namespace CreateObject
{
	public interface IDynamicProperties
	{
		void Execute(string categoryName, string type);
		bool PropertyFilter(object property);
		IComparer GetCustomSort();
	}
}
