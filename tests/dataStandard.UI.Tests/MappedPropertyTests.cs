/*
 * Builds a server store with two content sources, four file property definitions, their mappings
 * and two categories. It then runs AddVaultMappings for the "3D CAD" source over a collection that
 * holds only a document Title property. The assertions expect three things: an existing document
 * property gains the name of each category whose mapping reaches it, a read mapping with no
 * matching document property creates one from the definition's default and list values, and a
 * write-only mapping creates nothing.
 */
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using PdmServer.Store;
using Xunit;

namespace dataStandard.UI.Tests
{
    public class MappedPropertyTests
    {
        /// <summary>
        /// Property set identifiers, appended after "!" to form the mapped names, as in "Title!" +
        /// Summary.
        /// </summary>
        private const string Summary = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        private const string Custom = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        [Fact]
        public void LinksTheDocumentPropertiesThatTheCategoriesMapAndCreatesMissingCustomOnes()
        {
            using (var vault = new TestVault())
            {
                var cad = vault.Store.AddContentSource("3D CAD", "CadProvider");
                var other = vault.Store.AddContentSource("2D CAD", "OtherProvider");
                var title = vault.Store.AddPropertyDefinition("Title", "Title", DataType.String, null, "FILE");
                var material = vault.Store.AddPropertyDefinition("Material", "Material", DataType.String, "Steel", "FILE");
                var checkedOn = vault.Store.AddPropertyDefinition("CheckedOn", "Checked On", DataType.DateTime, null, "FILE");
                var written = vault.Store.AddPropertyDefinition("Written", "Written", DataType.String, null, "FILE");
                // The list includes null, which the test expects to come back as an empty string.
                vault.Store.PropDefListValues[material.Id] = new object[] { "Steel", "Wood", null };
                vault.Store.AddPropertyMapping(title.Id, "FILE", cad.Id, "Title!" + Summary, MappingDirection.Read);
                // Material is mapped for both content sources, yet the test still expects exactly
                // one Material property, since Single would throw on two.
                vault.Store.AddPropertyMapping(material.Id, "FILE", other.Id, "Material!" + Custom, MappingDirection.Read);
                vault.Store.AddPropertyMapping(material.Id, "FILE", cad.Id, "Material!" + Custom, MappingDirection.Read);
                vault.Store.AddPropertyMapping(checkedOn.Id, "FILE", cad.Id, "CheckedOn!" + Custom, MappingDirection.Read);
                vault.Store.AddPropertyMapping(written.Id, "FILE", cad.Id, "Written!" + Custom, MappingDirection.Write);
                // With this vault option set, the test expects the created date property to have
                // DateOnly set.
                vault.Store.VaultOptions["Autodesk.EDM.UpdateProperties.DateMappingOption"] = "1";
                var part = vault.Store.AddCategory("Part", "FILE");
                var drawing = vault.Store.AddCategory("Drawing", "FILE");
                // Part gets all four definitions and Drawing only Title, which is why Title lists
                // both categories and Material lists only Part.
                foreach (var def in new[] { title, material, checkedOn, written })
                    vault.Store.AddBehavior(part.Id, "UserDefinedProperty", def.Id, def.SysName);
                vault.Store.AddBehavior(drawing.Id, "UserDefinedProperty", title.Id, title.SysName);
                var documentTitle = new TestProperty("Title", "Bracket", Summary, 2);
                var properties = new TestProperties(documentTitle);

                new VaultMappedPropertyService(vault.Services).AddVaultMappings(vault.Utils.GetCatCfgs(), properties, "3D CAD");

                Assert.Equal(new[] { "Part", "Drawing" }, documentTitle.CategoryNames);
                // PropDefInfos is keyed by category id, so this reads the definition linked
                // through the Drawing category.
                Assert.Equal(title.Id, documentTitle.PropDefInfos[drawing.Id].PropDef.Id);
                var created = properties.Properties.Single(p => p.Name == "Material");
                Assert.Equal("Steel", created.Value);
                Assert.Equal(new object[] { "Steel", "Wood", "" }, created.ListValues);
                Assert.Equal(new[] { "Part" }, created.CategoryNames);
                var date = properties.Properties.Single(p => p.Name == "CheckedOn");
                Assert.True(date.DateOnly);
                Assert.Equal(TypeCode.DateTime, date.Typ);
                // Written's only mapping is MappingDirection.Write, so no property is created for
                // it.
                Assert.DoesNotContain(properties.Properties, p => p.Name == "Written");
            }
        }
    }
}
