/*
 * Sorts IProperty objects by where their display names appear in a given list, so properties
 * follow a stored sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CreateObject
{
    /// <summary>
    ///     Order elements like sequence
    /// </summary>
    public class CustomOrder : IComparer
    {
        private readonly List<string> _orderedProperties;

        public CustomOrder(IEnumerable<string> list)
        {
            _orderedProperties = (list ?? Enumerable.Empty<string>()).ToList();
        }

        public int Compare(object x, object y)
        {
            var p1 = (WPF.IProperty) x;
            var p2 = (WPF.IProperty) y;

            var i1 = _orderedProperties.IndexOf(p1.DispName);
            var i2 = _orderedProperties.IndexOf(p2.DispName);

            // Names not in the list get IndexOf -1 and sort before every listed name. For example,
            // positions 3 and 1 give 2, which places x after y.
            return i1 - i2;
        }
    }
}
