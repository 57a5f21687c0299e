/*
 * Checks how InventorPropertyDefinitionInformation reads settings XML. It reads the plain setting
 * values and the property definitions with their type, list, initial values and validation bounds.
 * Read loads the text into an XmlDocument and passes that to the constructor.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;

namespace dataStandard.InvAddIn.Tests
{
    public class SettingsTests
    {
        private static InventorPropertyDefinitionInformation Read(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return new InventorPropertyDefinitionInformation(document);
        }

        [Fact]
        public void ReadsSettingsAndDefinitionsAndSkipsOnlyTheMisconfiguredOnes()
        {
            var settings = Read(@"<configuration>
  <PathDefinition>{Workspace}</PathDefinition><FileNameDefinition>{Prop[Title].Value}</FileNameDefinition>
  <SupportedFileTypes>IPT,IAM</SupportedFileTypes><SkipForProperties>A,B</SkipForProperties><ShowCheckInDialog>no</ShowCheckInDialog>
  <PropertyDefinitions><Group>
    <PropertyDefinition PropertyName=""Title"" ListValues=""A,,B"" RequiresValue=""True"" />
    <PropertyDefinition PropertyName=""Count"" DataType=""Integer"" InitialValue=""3"" />
    <PropertyDefinition PropertyName=""Bad"" DataType=""integer"" />
    <PropertyDefinition PropertyName=""TITLE"" DataType=""Date"" />
    <PropertyDefinition DataType=""Date"" />
  </Group></PropertyDefinitions>
</configuration>");

            Assert.Equal("{Workspace}", settings.PathDefinition);
            Assert.Equal("{Prop[Title].Value}", settings.FileNameDefinition);
            Assert.Equal("IPT,IAM", settings.SupportedFileTypes);
            Assert.Equal("A,B", settings.SkipForProperties);
            Assert.Equal("True", settings.ShowCheckInDialog);
            // Only Title and Count remain. Bad is dropped for its lower-case DataType, TITLE
            // repeats Title in another case, and the last definition has no PropertyName.
            Assert.Equal(new[] { "Title", "Count" }, settings.Definitions.Keys.ToArray());
            // Lookup ignores case, and the empty item between A and B is dropped from the list.
            Assert.Equal(new[] { "A", "B" }, settings.Definitions["title"].ListValues);
            // A definition without a DataType is a String.
            Assert.Equal(TypeCode.String, settings.Definitions["Title"].TypeCode);
            // InitialValue 3 is converted to the Integer type.
            Assert.Equal(3, settings.Definitions["Count"].InitialValueForNewProperty);
            // Under a root named Settings no definitions are read, while the configuration and
            // Configuration roots above both work.
            Assert.Empty(Read("<Settings><PropertyDefinitions><PropertyDefinition PropertyName=\"X\" /></PropertyDefinitions></Settings>").Definitions);
        }

        [Fact]
        public void DefinitionsCheckRequiredValuesRangesAndPatterns()
        {
            var settings = Read(@"<Configuration><PropertyDefinitions>
    <PropertyDefinition PropertyName=""Title"" RequiresValue=""True"" Minimum=""2"" Maximum=""4"" />
    <PropertyDefinition PropertyName=""Weight"" DataType=""Double"" RequiresValue=""false"" Minimum=""0"" Maximum=""10"" />
    <PropertyDefinition PropertyName=""Code"" RequiresValue=""false"" Regex=""^[A-Z]+-\d+$"" />
    <PropertyDefinition PropertyName=""Checked"" DataType=""Date"" InitialValue=""Now"" InitialCopyValue=""x"" />
  </PropertyDefinitions></Configuration>");

            var title = settings.Definitions["Title"];
            // A whitespace-only value fails RequiresValue. For text, Minimum 2 and Maximum 4 bound
            // the length: A (1) fails, Abc (3) passes and Abcde (5) fails.
            Assert.False(title.Validate(" "));
            Assert.False(title.Validate("A"));
            Assert.True(title.Validate("Abc"));
            Assert.False(title.Validate("Abcde"));
            // For Double the bounds apply to the number, so 9.5 lies within 0 to 10 and 10.5 does
            // not.
            Assert.True(settings.Definitions["Weight"].Validate(9.5));
            Assert.False(settings.Definitions["Weight"].Validate(10.5));
            // The pattern is matched case by case, so lower-case br-12 fails.
            Assert.True(settings.Definitions["Code"].Validate("BR-12"));
            Assert.False(settings.Definitions["Code"].Validate("br-12"));
            // InitialValue Now yields a DateTime. InitialCopyValue x cannot convert to Date, so
            // the copy value is null.
            Assert.IsType<DateTime>(settings.Definitions["Checked"].InitialValueForNewProperty);
            Assert.Null(settings.Definitions["Checked"].InitialValueForCopyProperty);
        }
    }
}
