/*
 * Builds a drawing database whose summary info has the title "Plan" and the custom properties
 * Extra, Title and Project. It then loads property definitions for Title (required, initial value
 * T-0), Project (initial value P-0) and Sheet (Integer, initial value 1), along with a
 * localization whose VAL9 text is the expected error. The tests check how drawing values and
 * initial values mix in edit and new mode, how Save writes them back, and validation.
 */
using System.Linq;
using System.Xml;
using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.UI.Localization;
using Xunit;

namespace dataStandard.ACadAddIn.Tests
{
    public class PropertiesTests
    {
        private static AutoCadProperties.AutoCadProperties Properties(bool editMode)
        {
            var database = new Database();
            var builder = new DatabaseSummaryInfoBuilder(database.SummaryInfo) { Title = "Plan" };
            builder.CustomPropertyTable.Add("Extra", "e");
            builder.CustomPropertyTable.Add("Title", "t");
            builder.CustomPropertyTable.Add("Project", "P-1");
            database.SummaryInfo = builder.ToDatabaseSummaryInfo();
            var settings = new XmlDocument();
            settings.LoadXml(@"<Configuration><PropertyDefinitions>
                  <PropertyDefinition PropertyName='Title' InitialValue='T-0' RequiresValue='True' />
                  <PropertyDefinition PropertyName='Project' InitialValue='P-0' />
                  <PropertyDefinition PropertyName='Sheet' DataType='Integer' InitialValue='1' />
                </PropertyDefinitions></Configuration>");
            return new AutoCadProperties.AutoCadProperties(database, new AutoCadPropertyDefinitionInformation(settings), null,
                new UIlocalization(System.Xml.Linq.XDocument.Parse("<UIStrings><UIString ID='VAL9'>not valid</UIString></UIStrings>")), editMode);
        }

        private static object Value(AutoCadProperties.AutoCadProperties properties, string name)
        {
            return properties.Properties.Single(p => p.Name == name).Value;
        }

        [Fact]
        public void PropertiesAreReadFromAndWrittenToTheSummaryInfo()
        {
            var properties = Properties(editMode: true);

            Assert.Equal("Plan", Value(properties, "Title"));
            Assert.Equal("P-1", Value(properties, "Project"));
            // Sheet is not in the drawing, so even in edit mode it takes its initial value, typed
            // as Integer.
            Assert.Equal(1, Value(properties, "Sheet"));
            // VDS_Category appears with an empty value although neither the drawing nor the
            // definitions name it.
            Assert.Equal("", Value(properties, "VDS_Category"));
            Assert.Single(properties.Properties, p => p.Name == "Title");

            properties.Properties.Single(p => p.Name == "Title").Value = "Section";
            properties.Properties.Single(p => p.Name == "Project").Value = "P-2";
            properties.Save();
            var summaryInfo = properties.SummaryInfo;
            var custom = new DatabaseSummaryInfoBuilder(summaryInfo).CustomPropertyTable;
            Assert.Equal("Section", summaryInfo.Title);
            Assert.Equal("P-2", custom["Project"]);
            // Save writes the Integer Sheet into the custom table as the string "1".
            Assert.Equal("1", custom["Sheet"]);
        }

        [Fact]
        public void NewDrawingTakesInitialValuesEachOnItsOwnProperty()
        {
            var properties = Properties(editMode: false);

            // In new mode, the defined properties take their initial values over the drawing's
            // values, while Extra, which has no definition, keeps "e".
            Assert.Equal("T-0", Value(properties, "Title"));
            Assert.Equal("e", Value(properties, "Extra"));
            Assert.Equal("P-0", Value(properties, "Project"));
        }

        [Fact]
        public void InvalidPropertyMakesTheCollectionInvalid()
        {
            var properties = Properties(editMode: true);
            Assert.True(properties.IsValid);

            // Title has RequiresValue, so an empty value makes it, and with it the whole
            // collection, invalid.
            properties.Properties.Single(p => p.Name == "Title").Value = "";

            Assert.False(properties.IsValid);
            Assert.Equal("not valid", ((System.ComponentModel.IDataErrorInfo)properties.Properties.Single(p => p.Name == "Title"))["Value"]);

            var sheet = (AutoCadProperty)properties.Properties.Single(p => p.Name == "Sheet");
            // With the list enforced, "2" is one of the list values, so Sheet reports no error.
            sheet.ListValues = new object[] { "1", "2" };
            sheet.EnforceListValues = true;
            sheet.Value = "2";
            Assert.Equal("", ((System.ComponentModel.IDataErrorInfo)sheet)["Value"]);
        }
    }
}
