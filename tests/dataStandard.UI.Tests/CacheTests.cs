/*
 * Checks that the category list is cached separately for each vault. Two TestVault instances keep
 * their own lists. A category added later is not seen by the plain call, but
 * GetAllFileCategories(false) returns it.
 */
using System.Linq;
using PdmServer.Store;
using Xunit;

namespace dataStandard.UI.Tests
{
    public class CacheTests
    {
        [Fact]
        public void KeepsTheCategoriesOfEachVaultApart()
        {
            using (var first = new TestVault())
            using (var second = new TestVault())
            {
                first.Store.AddCategory("Part", "FILE");
                second.Store.AddCategory("Drawing", "FILE");

                Assert.Equal(new[] { "Part" }, first.Utils.GetAllFileCategories().Select(c => c.Name));
                Assert.Equal(new[] { "Drawing" }, second.Utils.GetAllFileCategories().Select(c => c.Name));

                first.Store.AddCategory("Assembly", "FILE");
                // The plain call still answers from the first list read, and only the false
                // argument reads the store again.
                Assert.Equal(new[] { "Part" }, first.Utils.GetAllFileCategories().Select(c => c.Name));
                Assert.Equal(new[] { "Part", "Assembly" }, first.Utils.GetAllFileCategories(false).Select(c => c.Name));
            }
        }
    }
}
