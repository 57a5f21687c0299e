/*
 * Runs the AutoCAD save, edit and copy callers, the path handler and the title block against
 * drawings built by Host, and checks what each one passes to the property dialog. Each caller gets
 * a FakeDialog, an empty title-block list and the shared localization strings. The dialog's
 * callback keeps the IDocumentInformation it receives, so the test can read the handler flags and
 * property values after Execute returns. The working-folder test signs in to
 * VaultExplorerAppBase.Instance, which all tests share, so it signs out again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.EventHandlers;
using dataStandard.ACadAddIn.PathHandler;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;
using Xunit;

namespace dataStandard.ACadAddIn.Tests
{
    /// <summary>
    /// The flows up to the property dialog; what follows it goes through the WPF view model.
    /// </summary>
    public class CallerTests
    {
        private static IUIlocalization Strings => UILocalizationBuilder.Instance.UIlocalization;

        /// <summary>
        /// Single throws when the name is missing or appears twice, so a wrong property name fails
        /// the test instead of yielding null.
        /// </summary>
        private static object Value(IDocumentInformation info, string name) => info.Properties.Properties.Single(p => p.Name == name).Value;

        [Fact]
        public void SaveOfANewDrawingShowsItsPropertiesAndCancelLeavesItUnsaved()
        {
            var document = Host.New();
            IDocumentInformation shown = null;

            // With ok: false the dialog is cancelled and Execute returns false; the callback has
            // already stored the information the dialog was shown.
            Assert.False(new MyViewSaveCaller(new FakeDialog(info => shown = info, ok: false), new List<ITitleBlock>(), Strings).Execute(document));

            Assert.Equal(document.Name, shown.Handler.FileName);
            Assert.Equal("P-000", Value(shown, "Project"));
            // Assert.Equal compares as object here, so the value must be a boxed int 1, not "1" or
            // a long.
            Assert.Equal(1, Value(shown, "Sheet"));
            Assert.Equal(true, Value(shown, "VDS_CreateMode"));
            Assert.Equal(false, Value(shown, "VDS_HasBOM"));
            // After the cancel the drawing is still unnamed and its summary title is still empty,
            // so nothing was written.
            Assert.False(document.IsNamedDrawing);
            Assert.Equal("", document.Database.SummaryInfo.Title);
        }

        [Fact]
        public void SaveOfANamedDrawingShowsTheDialogOnlyForInvalidProperties()
        {
            var valid = new FakeDialog(info => { });
            var invalid = new FakeDialog(info => { }, ok: false);

            // A drawing built from "Plan" counts as valid, so Execute returns true without showing
            // the dialog; one built from an empty string is invalid, so its dialog opens and the
            // cancel makes Execute return false.
            Assert.True(new MyViewSaveCaller(valid, new List<ITitleBlock>(), Strings).Execute(Host.Open("Valid.dwg", Host.Drawing("Plan"))));
            Assert.False(new MyViewSaveCaller(invalid, new List<ITitleBlock>(), Strings).Execute(Host.Open("Invalid.dwg", Host.Drawing(""))));

            // The Shown flags prove the dialog appeared only for the invalid drawing.
            Assert.False(valid.Shown);
            Assert.True(invalid.Shown);
        }

        [Fact]
        public void SaveCommandSavesAValidNamedDrawingWithTheProgramsSave()
        {
            var document = Host.Open("Command.dwg", Host.Drawing("Plan"));

            // The save goes through the QSAVE command rather than a caller, and the file existing
            // at the drawing's name shows the save ran without any dialog input.
            document.SendStringToExecute("QSAVE\n", true, false, true);

            Assert.True(File.Exists(document.Name));
        }

        [Fact]
        public void EditShowsTheDrawingsPropertiesInEditMode()
        {
            IDocumentInformation shown = null;
            var document = Host.Open("Edited.dwg", Host.Drawing("Plan", "Project", "P-1"));

            // The edit caller shows the properties the opened drawing already carries.
            new MyViewEditCaller(new FakeDialog(info => shown = info, ok: false), new List<ITitleBlock>(), Strings).Execute(document);

            Assert.True(shown.Handler.EditMode);
            Assert.Equal("P-1", Value(shown, "Project"));
            Assert.Equal(true, Value(shown, "VDS_EditMode"));
        }

        [Fact]
        public void CopyTakesPathAndFileNameFromTheSettingsAndTheProperties()
        {
            IDocumentInformation shown = null;
            var original = Path.Combine(Host.Folder, "Original.dwg");
            var document = Host.Open("Original.dwg", Host.Drawing("Plan"));

            // The callback changes Title and Project before cancelling, so the handler's names
            // already reflect the edited values.
            new MyViewCopyCaller(new FakeDialog(info =>
            {
                shown = info;
                FakeDialog.Set(info, "Title", "Copy");
                FakeDialog.Set(info, "Project", "P-2");
            }, ok: false), new List<ITitleBlock>(), Strings, original).Execute(document);

            Assert.True(shown.Handler.CopyMode);
            Assert.Equal("Original.dwg", shown.Handler.OriginalFileName);
            // Project "P-2" becomes the folder and Title "Copy" becomes the file name, giving
            // Folder/P-2/Copy.dwg; the handler's backslashes are turned into '/' before the
            // comparison.
            Assert.Equal(Path.Combine(Host.Folder, "P-2", "Copy.dwg"), shown.Handler.FullFileName.Replace('\\', '/'));
        }

        [Fact]
        public void PathTemplateTakesTheVaultRootFromTheWorkingFolder()
        {
            var root = Path.Combine(Host.Folder, "Vault");
            // Mapping "$" to root is what lets {VaultRoot} resolve to that folder once signed in.
            VaultExplorerAppBase.Instance.CurrentWorkingFolder.Map("$", root);
            // The Guid makes the server name unique on every run.
            VaultExplorerAppBase.Instance.SignIn(new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester"));
            try
            {
                var settings = new XmlDocument();
                settings.LoadXml(@"<Configuration><PathDefinition>{VaultRoot}\Plans</PathDefinition></Configuration>");
                var handler = new AutoCadPathAndFileNameHandler(Host.Open("Rooted.dwg", Host.Drawing("Plan")),
                    new AutoCadPropertyDefinitionInformation(settings), null, null, false, false);

                // {VaultRoot}\Plans resolves to root followed by \Plans.
                Assert.Equal(root + @"\Plans", handler.Path);
            }
            finally
            {
                VaultExplorerAppBase.Instance.SignOut();
            }
        }

        [Fact]
        public void TitleBlockTakesTheValuesOfTheDrawingProperties()
        {
            var document = Host.Open("TitleBlock.dwg", Host.Drawing("Plan", "Title", "Plan", "Checked", "JS"));
            // The summary title is set to "Revised plan" while the drawing's Title property still
            // says "Plan", so the assertion shows which of the two the title block uses.
            document.Database.SummaryInfo = new Autodesk.AutoCAD.DatabaseServices.DatabaseSummaryInfoBuilder(document.Database.SummaryInfo) { Title = "Revised plan" }.ToDatabaseSummaryInfo();

            new TitleBlock.TitleBlock("TITLEBLOCK").UpdateTitleBlockFromPropertyDictionary();

            Assert.Equal("Revised plan", Host.Attribute(document, "Title"));
            // Checked exists only as a drawing property, so "JS" must come from there.
            Assert.Equal("JS", Host.Attribute(document, "Checked"));
        }
    }
}
