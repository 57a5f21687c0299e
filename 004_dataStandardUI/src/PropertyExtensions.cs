/*
 * Clears every validation constraint on a property.
 */
using System;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI
{
    public static class PropertyExtensions
    {
        public static void ResetValidation( this IProperty property )
        {
            property.IsObligatory = false;
            property.EnforceListValues = false;
            property.Case = string.Empty;
            // Number and length bounds are opened to the full int range, and date bounds to the
            // full DateTime range.
            property.MinimumValue = int.MinValue;
            property.MaximumValue = int.MaxValue;
            property.MinimumLength = int.MinValue;
            property.MaximumLength = int.MaxValue;
            property.MinimumDate = DateTime.MinValue;
            property.MaximumDate = DateTime.MaxValue;
            // CatId is cleared to null, not to an empty string.
            property.CatId = null;
        }
    }
}
