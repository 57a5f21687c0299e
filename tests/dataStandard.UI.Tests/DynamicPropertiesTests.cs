/*
 * Tests the filtering and ordering that DynamicProperties builds for one category from an XML file
 * loaded through DsXmlLoader. Execute must be called with the category name before PropertyFilter
 * and GetCustomSort are used, since the test reads both only after it. Properties join categories
 * through TestProperty.CategoryNames.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace dataStandard.UI.Tests
{
    public class DynamicPropertiesTests
    {
        /// <summary>
        /// Builds a property with an empty value that belongs to exactly one category.
        /// </summary>
        private static TestProperty InCategory(string name, string category)
        {
            var property = new TestProperty(name, "");
            property.CategoryNames.Add(category);
            return property;
        }

        [Fact]
        public void ShowsTheCategorysPropertiesInTheConfiguredOrderWithoutTheHiddenOnes()
        {
            using (var vault = new TestVault())
            {
                var xml = Path.Combine(vault.WorkingFolder, "DynamicProperties.xml");
                // The file names the category "part" while Execute gets "Part", so the test
                // expects the category match to ignore case.
                System.IO.File.WriteAllText(xml,
                    "<DynamicProperties><DynamicPropertiesCategory Category=\"part\">" +
                    "<DynamicProperty>Material</DynamicProperty><DynamicProperty Hidden=\"true\">Cost</DynamicProperty><DynamicProperty>Title</DynamicProperty>" +
                    "</DynamicPropertiesCategory></DynamicProperties>");
                // Input order is Title, Cost, Sheet, Material, and the expected result is Material
                // then Title. Cost drops out as hidden, Sheet as another category, and the sort
                // follows the order in the file.
                var properties = new[] { InCategory("Title", "Part"), InCategory("Cost", "Part"), InCategory("Sheet", "Drawing"), InCategory("Material", "Part") };
                var dynamicProperties = new DynamicProperties(new DsXmlLoader(xml));

                dynamicProperties.Execute("Part");
                var shown = properties.Where(dynamicProperties.PropertyFilter).ToList();
                shown.Sort(dynamicProperties.GetCustomSort().Compare);

                Assert.Equal(new[] { "Material", "Title" }, shown.Select(p => p.Name));
            }
        }

        [Fact]
        public void CreatesTheFileWhenItIsMissingAndThenShowsEveryPropertyOfTheCategory()
        {
            using (var vault = new TestVault())
            {
                // The Configuration subfolder is not created beforehand, so the loader is expected
                // to create both the folder and the file.
                var xml = Path.Combine(vault.WorkingFolder, "Configuration", "DynamicProperties.xml");
                var dynamicProperties = new DynamicProperties(new DsXmlLoader(xml));

                dynamicProperties.Execute("Part");

                Assert.True(System.IO.File.Exists(xml));
                // With an empty configuration, every property of the requested category passes the
                // filter and properties of other categories do not.
                Assert.True(dynamicProperties.PropertyFilter(InCategory("Title", "Part")));
                Assert.False(dynamicProperties.PropertyFilter(InCategory("Sheet", "Drawing")));
            }
        }
    }
}
