/*
 * Checks that MultiProperty joins same-named properties of two documents: it shows "Varies" for
 * differing values and writes a new value to both. It also forwards a member's loss of validity
 * with the message from its dictionary, saves every member, and still saves the others when one
 * fails.
 */
using System;
using System.Collections.Generic;
using dataStandard.UI.ViewModel;
using Xunit;

namespace dataStandard.UI.Tests
{
    public class MultiPropertyTests
    {
        [Fact]
        public void StandsForTheSameNamedPropertiesOfSeveralDocuments()
        {
            var first = new TestProperty("Title", "Bracket") { IsObligatory = true };
            var second = new TestProperty("Title", "Plate") { IsObligatory = true };
            // The dictionary maps the key "VAL9" to the text the indexer returns once any member
            // is invalid.
            var multi = new MultiProperty(new[] { first, second }, new Dictionary<string, string> { { "VAL9", "One of the values is invalid" } });
            var changes = new List<string>();
            multi.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            Assert.True(multi.ValueVaries);
            Assert.Equal("Varies", multi.Value);

            // Clearing an obligatory member makes it invalid; its Value notification reaches
            // MultiProperty, which raises IsInvalid.
            second.Value = "";
            Assert.Contains("IsInvalid", changes);
            Assert.Equal("One of the values is invalid", multi["Value"]);

            multi.Value = "Bolt";
            Assert.Equal(new object[] { "Bolt", "Bolt" }, new[] { first.Value, second.Value });
            Assert.False(multi.ValueVaries);
            Assert.True(multi.IsValid);
            multi.Save();
            // Each member's Save ran exactly once.
            Assert.Equal(new[] { 1, 1 }, new[] { first.Saved, second.Saved });

            // A document whose save fails does not keep the others from being saved, and the
            // caller learns of the failure.
            first.SaveError = new UnauthorizedAccessException("read-only");
            Assert.Throws<InvalidOperationException>(() => multi.Save());
            // Saved rises from 1 to 2, so the second member was saved after the first one threw.
            Assert.Equal(2, second.Saved);
        }
    }
}
