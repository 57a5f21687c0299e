/*
 * Checks how GenerateRestrictionAndReason turns an ExceptionRestriction into a code and a reason:
 * a code it knows comes back by name, any other comes back as its number, and the arguments are
 * joined with a comma and a space into the reason.
 */
using Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Explorer.ChangeOrderFW;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class CORestrictionUtilityTests
    {
        [Fact]
        public void GenerateRestrictionAndReason_NamesChangeOrderCodesAndListsTheArguments()
        {
            string code;
            string reason;
            CORestrictionUtility.GenerateRestrictionAndReason(new ExceptionRestriction(3007, new[] { "ECO-1", "ECO-2" }), out code, out reason);
            Assert.Equal("CONumberAlreadyUsed", code);
            Assert.Equal("ECO-1, ECO-2", reason);

            // Codes of other services keep their number.
            CORestrictionUtility.GenerateRestrictionAndReason(new ExceptionRestriction(4711, null), out code, out reason);
            Assert.Equal("4711", code);
            // A null argument list gives an empty reason rather than null.
            Assert.Equal(string.Empty, reason);
        }
    }
}
