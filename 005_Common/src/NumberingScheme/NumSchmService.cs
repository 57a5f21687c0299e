/*
 * Converts a numbering scheme's raw field array into INumSchmField wrappers, choosing the wrapper
 * class from each field's type. The returned list keeps the scheme's field order.
 */
using System.Collections.Generic;
using  Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    public class NumSchmService
    {
        /// <summary>
        /// Returns a new list on every call; a null scheme gives an empty list rather than an
        /// exception.
        /// </summary>
        public IEnumerable<INumSchmField> GetNumSchmFields(NumSchm numSchm)
        {
            var numSchmFields = new List<INumSchmField>();
            if (numSchm == null)
            {
                return numSchmFields;
            }

            // Each field yields at most one wrapper; e.g. fields AUTOGEN, DELIM, FIXEDTXT give
            // Autogen, Delim and FixedText wrappers in that order.
            foreach (var numSchmField in numSchm.FieldArray)
            {
                switch (numSchmField.FieldTyp)
                {
                    case FieldType.AUTOGEN:
                        {
                            numSchmFields.Add(new AutogenNumSchmField(numSchmField));
                            break;
                        }

                    case FieldType.DELIM:
                        {
                            numSchmFields.Add(new DelimNumSchmField(numSchmField));
                            break;
                        }

                    case FieldType.FREETXT:
                        {
                            numSchmFields.Add(new FreeTextNumSchmField(numSchmField));
                            break;
                        }

                    case FieldType.FIXEDTXT:
                        {
                            numSchmFields.Add(new FixedTextNumSchmField(numSchmField));
                            break;
                        }

                    case FieldType.PREDEFLIST:
                        {
                            numSchmFields.Add(new PredefinedListNumSchmField(numSchmField));
                            break;
                        }

                    case FieldType.WKGRPLABEL:
                        {
                            numSchmFields.Add(new WorkgroupLabelNumSchmField(numSchmField));
                            break;
                        }

                    // Field types without a wrapper are silently left out, so the result can have
                    // fewer entries than FieldArray.
                    default:
                        {
                            break;
                        }
                }
            }

            return numSchmFields;
        }
    }
}
