/*
 * Tests InventorProperties, the property list the dialog edits, over parts built with the
 * TestDocuments settings. Collect links the handler and the list to each other before use. The
 * tests check which properties are read, that Save writes values back into the property sets and
 * the material, and how copy and edit modes pick values. They also check how validation and type
 * conversion follow the definitions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;
using Inventor;
using Xunit;

namespace dataStandard.InvAddIn.Tests
{
    public class PropertiesTests
    {
        /// <summary>
        /// Only the messages the tests look for are loaded. VAL9 and VAL10 come back below as the
        /// invalid and wrong-type texts.
        /// </summary>
        internal static readonly IUIlocalization Texts = new UIlocalization(XDocument.Parse(
            "<UIStrings><UIString ID='VAL1'>required</UIString><UIString ID='VAL9'>invalid</UIString><UIString ID='VAL10'>wrong type</UIString></UIStrings>"));

        /// <summary>
        /// The handler is built first and passed into InventorProperties, then given that
        /// collection through PropertyCollection, so each refers to the other.
        /// </summary>
        private static InventorProperties Collect(TestDocuments documents, _Document document, bool editMode, bool copyMode, out InventorPathAndFileNameHandler handler)
        {
            handler = new InventorPathAndFileNameHandler(documents.Application, document, InventorPropertyDefinitionInformation.Instance,
                document.FullFileName, editMode, copyMode, false);
            var properties = new InventorProperties(document, InventorPropertyDefinitionInformation.Instance, handler, Texts, editMode, copyMode);
            handler.PropertyCollection = properties;
            return properties;
        }

        /// <summary>
        /// Reads a stored value straight from the document's property set, bypassing the list.
        /// </summary>
        private static object Value(_Document document, string set, string name) => document.FilePropertySets[set][name].Value;

        [Fact]
        public void ReadsTheDocumentAndAddsDefinedAndDialogProperties()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.NewPart();
                // A user property with an expression derives its value from another property and
                // must be left out of the list.
                part.FilePropertySets["User Defined Properties"].Add("x", "Derived").Expression = "=<Title>";

                var properties = Collect(documents, part, false, false, out _).Properties.ToList();

                Assert.DoesNotContain(properties, p => p.Name == "Derived");
                Assert.Equal("Bracket", properties.Single(p => p.Name == "Title").Value);
                // Material becomes an InventorMaterialProperty whose list holds the material
                // names, Steel among them.
                Assert.IsType<InventorMaterialProperty>(properties.Single(p => p.Name == "Material"));
                Assert.Contains("Steel", properties.Single(p => p.Name == "Material").ListValues);
                // Folder and Weight do not exist on the new part. They come from the definitions'
                // InitialValue, Weight converted to the double 1.5, and are marked custom, unlike
                // Title.
                Assert.Equal("Parts", properties.Single(p => p.Name == "Folder").Value);
                Assert.Equal(1.5, properties.Single(p => p.Name == "Weight").Value);
                Assert.True(((InventorProperty)properties.Single(p => p.Name == "Folder")).IsCustomProperty);
                Assert.False(((InventorProperty)properties.Single(p => p.Name == "Title")).IsCustomProperty);
                // The VDS_ dialog properties are added alongside the document's own.
                Assert.Contains(properties, p => p.Name == "VDS_Category");
                Assert.Contains(properties, p => p.Name == "VDS_NumSchm");
            }
        }

        [Fact]
        public void SavesChangedValuesNewCustomPropertiesAndTheMaterial()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.NewPart();
                part.FilePropertySets["Summary Information"]["Subject"].Value = "old";
                var properties = Collect(documents, part, false, false, out _);
                properties.Properties.Single(p => p.Name == "Title").Value = "Shaft";
                // An empty value must still be written, not skipped.
                properties.Properties.Single(p => p.Name == "Subject").Value = "";
                // Setting Material must change the part's material on save, not a property.
                properties.Properties.Single(p => p.Name == "Material").Value = "Steel";

                properties.Save();

                Assert.Equal("Shaft", Value(part, "Summary Information", "Title"));
                Assert.Equal(string.Empty, Value(part, "Summary Information", "Subject"));
                Assert.Equal("Steel", part.ComponentDefinition.Material.Name);
                // Save creates the custom properties that were only defined, including
                // VDS_Category, which is stored as an empty string.
                Assert.Equal("Parts", Value(part, "User Defined Properties", "Folder"));
                Assert.Equal(1.5, Value(part, "User Defined Properties", "Weight"));
                Assert.Equal(string.Empty, Value(part, "User Defined Properties", "VDS_Category"));
            }
        }

        [Fact]
        public void ACopyTakesItsCopyValuesAndAnEditKeepsTheDocumentValues()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.SavedPart();

                // Copy mode takes InitialCopyValue COPY-{Prop[Title].Value}, which resolves to
                // COPY-Bracket. Edit mode keeps the document's own BR-1.
                var copy = Collect(documents, part, false, true, out _);
                var edit = Collect(documents, part, true, false, out _);

                Assert.Equal("COPY-Bracket", copy.Properties.Single(p => p.Name == "Part Number").Value);
                Assert.Equal("BR-1", edit.Properties.Single(p => p.Name == "Part Number").Value);
            }
        }

        [Fact]
        public void ValidatesByTheDefinitionsAndConvertsToTheDocumentType()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.NewPart();
                var properties = Collect(documents, part, false, false, out _);
                var title = (IDataErrorInfo)properties.Properties.Single(p => p.Name == "Title");
                var weight = properties.Properties.Single(p => p.Name == "Weight");
                Assert.True(properties.IsValid);

                ((IProperty)title).Value = "";
                Assert.Equal("invalid", title["Value"]);
                Assert.False(properties.IsValid);
                ((IProperty)title).Value = "Shaft";
                // The text 12 converts to a number but lies outside Minimum 0 to Maximum 10.
                weight.Value = "12";
                Assert.Equal("invalid", ((IDataErrorInfo)weight)["Value"]);
                // The text abc cannot convert to Double, so the error is the VAL10 text.
                weight.Value = "abc";
                Assert.Equal("wrong type", ((IDataErrorInfo)weight)["Value"]);
                // A valid string is stored converted, so 7 reads back as the double 7.0, and the
                // error text is empty.
                weight.Value = "7";
                Assert.Equal(string.Empty, ((IDataErrorInfo)weight)["Value"]);
                Assert.Equal(7.0, weight.Value);
                Assert.True(properties.IsValid);
            }
        }
    }
}
