/*
 * Checks how NumSchmService wraps each field of a numbering scheme in a view-model field, and how
 * the free-text field reports a too-short value through IDataErrorInfo.
 */
using System.ComponentModel;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Common.NumberingScheme;
using Xunit;

namespace Common.Tests
{
    public class NumberingSchemeTests
    {
        [Fact]
        public void FieldsAreWrappedAndFreeTextChecksItsMinimumLength()
        {
            var scheme = new NumSchm
            {
                FieldArray = new NumSchmField[]
                {
                    new PredefListField { FieldTyp = FieldType.PREDEFLIST, DfltVal = "A", CodeArray = new[] { new CodeWord { Code = "A" }, new CodeWord { Code = "B" } } },
                    new FreeTxtField { FieldTyp = FieldType.FREETXT, MinLen = 3, DfltVal = "X" },
                    new AutogenField { FieldTyp = FieldType.AUTOGEN, Len = 3 }
                }
            };

            var fields = new NumSchmService().GetNumSchmFields(scheme).ToList();
            var freeText = (IDataErrorInfo)fields[1];

            Assert.Equal(new[] { "A", "B" }, ((PredefinedListNumSchmField)fields[0]).Items);
            Assert.Equal("###", fields[2].Value);
            // The default X is shorter than MinLen 3, so the indexer gives an error for Value; XYZ
            // meets the minimum and clears it.
            Assert.NotEmpty(freeText["Value"]);
            fields[1].Value = "XYZ";
            Assert.Empty(freeText["Value"]);
            // A null scheme gives an empty sequence rather than an exception.
            Assert.Empty(new NumSchmService().GetNumSchmFields(null));
        }
    }
}
