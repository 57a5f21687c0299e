/*
 * Sorts property objects by where their display names appear in a list given at construction, for
 * use with non-generic sort APIs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI
{
    internal class CustomOrder : IComparer
    {
        private readonly List<string> _orderedProperties;

        public CustomOrder( IEnumerable<string> list )
        {
            // A null list behaves as empty, so every comparison then returns 0.
            _orderedProperties = ( list ?? Enumerable.Empty<string>() ).ToList();
        }

        public int Compare( object x, object y )
        {
            var propertyX = ( IProperty )x;
            var propertyY = ( IProperty )y;

            // A name missing from the list gets -1, so unlisted properties sort before all listed
            // ones. For the list ["A","B"], comparing "B" with "A" gives 1 - 0 = 1.
            int posX = _orderedProperties.IndexOf( propertyX.DispName );
            int posY = _orderedProperties.IndexOf( propertyY.DispName );

            return posX - posY;
        }
    }
}
