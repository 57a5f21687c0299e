/*
 * Checks COChangeParser's diff helpers, which compare an original and a current list to find what
 * was added, removed, updated or deleted.
 */
using System.Collections.Generic;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Request.Foundation.Currency;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class COChangeParserTests
    {
        [Fact]
        public void GetUpdateIds_ReportsEachAddedAndRemovedIdOnce()
        {
            List<long> add;
            List<long> remove;
            // Original 1, 2, 3 against current 2, 4, 4: 4 is new and reported once despite the
            // duplicate, 1 and 3 are gone, and 2, in both, is left out.
            COChangeParser.GetUpdateIds(new List<long> { 1, 2, 3 }, new List<long> { 2, 4, 4 }, out add, out remove);

            Assert.Equal(new List<long> { 4 }, add);
            Assert.Equal(new List<long> { 1, 3 }, remove);

            // A null original counts as empty, so every current id is added and none removed.
            COChangeParser.GetUpdateIds(null, new List<long> { 7 }, out add, out remove);
            Assert.Equal(new List<long> { 7 }, add);
            Assert.Empty(remove);
        }

        [Fact]
        public void GetUpdateProps_SendsNothingUnlessDirtyAndDeletesDefinitionsThatAreGone()
        {
            PropertyItem reason = new PropertyItem(5, new PropertyDefinition { Id = 11, SystemName = "Reason" }, "old");
            PropertyItem cost = new PropertyItem(5, new PropertyDefinition { Id = 12, SystemName = "Cost" }, 3.0);
            List<PropertyItem> origin = new List<PropertyItem> { reason, cost };
            List<PropertyItem> current = new List<PropertyItem> { reason };

            List<PropertyItem> update;
            List<long> delete;
            // With the dirty flag false nothing is sent, even though Cost was removed.
            COChangeParser.GetUpdateProps(origin, current, false, out update, out delete);
            Assert.Empty(update);
            Assert.Empty(delete);

            // Dirty: the remaining Reason is sent as an update, and Cost's definition id 12,
            // absent from current, is deleted.
            COChangeParser.GetUpdateProps(origin, current, true, out update, out delete);
            Assert.Equal(new List<PropertyItem> { reason }, update);
            Assert.Equal(new List<long> { 12 }, delete);
        }
    }
}
