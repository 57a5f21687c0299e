/*
 * Tests AutoCadPropertyDefinitionInformation, which reads the CAD plug-in's settings XML. It
 * checks the path template, the skip list, the check-in switch and the title block names. It also
 * checks the property definitions with their types, initial values, list values and Validate
 * rules. Read parses a string into an XmlDocument, so each case is a small snippet. The root
 * element name differs between snippets (configuration, Configuration, Settings).
 */
using System;
using System.Linq;
using System.Xml;
using dataStandard.ACadAddIn.AutoCadProperties;
using Xunit;

namespace dataStandard.ACadAddIn.Tests
{
    public class SettingsTests
    {
        private static AutoCadPropertyDefinitionInformation Read(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return new AutoCadPropertyDefinitionInformation(document);
        }

        [Fact]
        public void SettingsFileGivesTemplatesSwitchesAndDefinitions()
        {
            var settings = Read(@"<configuration><PathDefinition>{Workspace}\{Prop[Project].Value}</PathDefinition>
                <SkipForProperties>NoDialog</SkipForProperties><ShowCheckInDialog>false</ShowCheckInDialog><TitleBlock>A3,A1</TitleBlock>
                <PropertyDefinitions>
                  <PropertyDefinition PropertyName='Sheet' DataType='Integer' InitialValue='x' Minimum='1' Maximum='99' />
                  <PropertyDefinition PropertyName='Sheet' DataType='Text' />
                  <PropertyDefinition PropertyName='Status' ListValues='New,,Released' />
                  <PropertyDefinition PropertyName='Checked' DataType='boolean' />
                </PropertyDefinitions></configuration>");

            // The path template is kept as written, placeholders included.
            Assert.Equal(@"{Workspace}\{Prop[Project].Value}", settings.PathDefinition);
            Assert.Equal("NoDialog", settings.SkipForProperties);
            // A lower-case "false" reads as "True". Only the exact "False" in the next case reads
            // as "False".
            Assert.Equal("True", settings.ShowCheckInDialog);
            Assert.Equal("A3,A1", settings.TitleBlockDefinition);
            // The duplicate Sheet keeps the first, Integer definition, and Checked, typed
            // "boolean" in lower case, is expected to be left out.
            Assert.Equal(new[] { "Sheet", "Status" }, settings.Definitions.Keys.ToArray());
            Assert.Equal(TypeCode.Int32, settings.Definitions["Sheet"].TypeCode);
            // The initial value "x" is not an integer, so the expected initial value is 0.
            Assert.Equal(0, settings.Definitions["Sheet"].InitialValueForNewProperty);
            // The empty entry between the commas is dropped.
            Assert.Equal(new[] { "New", "Released" }, settings.Definitions["Status"].ListValues);
            Assert.Equal("False", Read("<Configuration><ShowCheckInDialog>False</ShowCheckInDialog></Configuration>").ShowCheckInDialog);
            // A definition with only a name is expected to give no entry.
            Assert.Empty(Read("<Settings><PropertyDefinitions><PropertyDefinition PropertyName='A' /></PropertyDefinitions></Settings>").Definitions);
        }

        [Fact]
        public void DefinitionChecksRequiredValueRangeAndPattern()
        {
            var definitions = Read(@"<Configuration><PropertyDefinitions>
                  <PropertyDefinition PropertyName='Title' RequiresValue='True' />
                  <PropertyDefinition PropertyName='Sheet' DataType='Integer' RequiresValue='False' Minimum='1' Maximum='99' />
                  <PropertyDefinition PropertyName='Code' RequiresValue='False' Maximum='3' Regex='^[A-Z]+$' />
                </PropertyDefinitions></Configuration>").Definitions;

            // A value of white space alone fails a required value.
            Assert.False(definitions["Title"].Validate(" "));
            Assert.True(definitions["Title"].Validate("Plan"));
            // Minimum 1 and Maximum 99 both count as allowed: 0 and 100 fail, while 99 passes.
            Assert.False(definitions["Sheet"].Validate(0));
            Assert.True(definitions["Sheet"].Validate(99));
            Assert.False(definitions["Sheet"].Validate(100));
            // For text, Maximum limits the length, so "ABCD" with 4 characters fails. "ab" fails
            // the upper-case pattern.
            Assert.True(definitions["Code"].Validate("ABC"));
            Assert.False(definitions["Code"].Validate("ABCD"));
            Assert.False(definitions["Code"].Validate("ab"));
        }
    }
}
