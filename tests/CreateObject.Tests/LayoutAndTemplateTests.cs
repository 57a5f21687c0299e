/*
 * Tests the parts behind the dialog forms. It covers a category layout file that filters, orders
 * and records properties, templates listed from a vault folder, a number built from
 * numbering-scheme fields, and the validation rules of a single property. The layout and rule
 * tests need no server. The template and number tests build a TestServer so the reader and the
 * number code have folders and schemes to work with.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Autodesk.Connectivity.WebServices;
using Common.NumberingScheme;
using Common.Vault;
using CreateObject.WPF;
using PdmServer.Store;
using Xunit;

namespace CreateObject.Tests
{
    public class LayoutAndTemplateTests
    {
        /// <summary>
        /// Every property built here shares definition id 1, so the layout can tell them apart only
        /// by display name and category name.
        /// </summary>
        private static Property UserProperty(string name, Cat category)
        {
            return new Property(new PropInst { PropDefId = 1 }, new PropDefInfo { PropDef = new PropDef { Id = 1, DispName = name } }, null)
            {
                CatCfgs = new[] { new CatCfg { Cat = category } }
            };
        }

        /// <summary>
        /// The category's layout orders and hides its properties; names shown that the layout lacks are appended on save.
        /// </summary>
        [Fact]
        public void CategoryLayoutIsReadAndLearnedFromItsFile()
        {
            // A random temporary file per run, because WriteCategoryProperties writes back into it
            // and the test then reads it again.
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            System.IO.File.WriteAllText(file, "<DynamicProperties><DynamicPropertiesCategory Category=\"Project\" Type=\"Folder\">"
                + "<DynamicProperty>Title</DynamicProperty><DynamicProperty Hidden=\"true\">Secret</DynamicProperty></DynamicPropertiesCategory></DynamicProperties>");
            var project = new Cat { Name = "Project" };
            var title = UserProperty("Title", project);
            var author = UserProperty("Author", project);
            var layout = new DynamicProperties(new DsXmlLoader(file));

            // The category is given in lower case while the file says "Project", and the test
            // expects it to match anyway.
            layout.Execute("project", "Folder");
            // Of the five candidates, only Author and Title are expected through: Secret is hidden
            // by the layout, Other is in another category, and the _Category special property is
            // dropped.
            var shown = new IProperty[] { author, title, UserProperty("Secret", project), UserProperty("Other", new Cat { Name = "Other" }), new SpecialProperty("_Category", "Project") }
                .Where(layout.PropertyFilter).ToList();
            // The expected order is Author, then Title: Author, which the layout does not list,
            // sorts ahead of the listed Title.
            shown.Sort((a, b) => layout.GetCustomSort().Compare(a, b));
            // The file keeps its Title and hidden Secret entries, and the shown name it lacked,
            // Author, is appended at the end.
            layout.WriteCategoryProperties(shown);

            Assert.Equal(new[] { "Author", "Title" }, shown.Select(p => p.Name));
            Assert.Equal(new[] { "Title", "Secret", "Author" }, XDocument.Load(file).Descendants("DynamicProperty").Select(e => e.Value));
        }

        [Fact]
        public void TemplatesAreListedAndDownloadedFromTheTemplateFolder()
        {
            var server = new TestServer();
            // A FileTemplateReader with no folder set is expected to list the files of this
            // folder.
            var folder = VaultServices.Instance.AddFolder("Templates", server.Store.Root.Id, false);
            server.Store.AddFile(folder.Id, "Part.ipt", "", DateTime.Now, null, FileClassification.None, false, Encoding.ASCII.GetBytes("part"));
            // This file is added with the flag set to true, unlike Part.ipt, and the test expects
            // it to be left out of the list.
            server.Store.AddFile(folder.Id, "Hidden.ipt", "", DateTime.Now, null, FileClassification.None, true, new byte[1]);

            var templates = new FileTemplateReader().FileTemplates.ToList();

            Assert.Equal("Part.ipt", templates.Single().Name);
            Assert.Equal("part", Encoding.ASCII.GetString(templates.Single().Bytes));
            // A folder that does not exist gives an empty list, not an exception.
            Assert.Empty(new FileTemplateReader { TemplateFolderName = "$/Missing" }.FileTemplates);
        }

        /// <summary>
        /// The values entered in the free-text and list fields go into the number.
        /// </summary>
        [Fact]
        public void NumberIsGeneratedFromTheEnteredFields()
        {
            var server = new TestServer();
            // Three fields: a list defaulting to "A", an empty free-text field, and a
            // three-character generated part.
            var scheme = server.Store.AddNumberingScheme("Tasks", "FILE",
                new PredefListField { FieldTyp = FieldType.PREDEFLIST, DfltVal = "A", CodeArray = new[] { new CodeWord { Code = "A" }, new CodeWord { Code = "B" } } },
                new FreeTxtField { FieldTyp = FieldType.FREETXT, DfltVal = "" },
                new AutogenField { FieldTyp = FieldType.AUTOGEN, Len = 3 });
            var fields = new DSNumSchemeCtrlViewModel { NumberingSchemeId = scheme.SchmID };
            foreach (var field in new NumSchmService().GetNumSchmFields(scheme))
                fields.NumSchmFields.Add(field);
            // The list field is changed from "A" to "B" and the free text set to "X". With a first
            // generated value of "000" and nothing between fields, the expected number is "B" +
            // "X" + "000" = "BX000".
            fields.NumSchmFields[0].Value = "B";
            fields.NumSchmFields[1].Value = "X";

            Assert.Equal("BX000", new VaultNumberGenerator(fields).GenerateFileNumber());
        }

        [Fact]
        public void PropertyRulesReportInvalidValues()
        {
            // The indexer with "Value" returns the error text for the value, and that text is
            // empty when the value passes every rule.
            var property = UserProperty("Title", new Cat());
            property.IsObligatory = true;
            Assert.NotEmpty(property["Value"]);
            // "ab" is 2 characters, below the minimum of 3, so an error is still reported.
            property.MinimumLength = 3;
            property.Value = "ab";
            Assert.NotEmpty(property["Value"]);
            // With Case "Upper", the value is converted as it is set, so "abc" becomes "ABC". That
            // is three characters, so it meets the minimum and no error remains.
            property.Case = "Upper";
            property.Value = "abc";
            Assert.Empty(property["Value"]);
            Assert.Equal("ABC", property.Value);
            // Once list values are enforced, "ABC" is not in ["XYZ"], and the message names the
            // allowed values.
            property.EnforceListValues = true;
            property.ListValues = new[] { "XYZ" };
            Assert.Equal("The value must be one of: XYZ", property["Value"]);
            // The property counts as changed after the values set above.
            Assert.True(property.IsDirty);
        }
    }
}
