/*
 * Each job that opens a dialog (save, save-as, edit, export, copy and replace) is run against a
 * signed-in session until its dialog opens. The test then reads what a TestDialog was handed.
 * Every test builds a TestDocuments, signs in, activates the add-in server through
 * AddInServerTests.Activate and passes that server's CheckInCaller to the job. The assertions read
 * the single IDocumentInformation the dialog received. That is its handler's file name, built from
 * the path and file name rules in TestDocuments.Settings, and named dialog properties such as the
 * VDS_ mode flags.
 */
using System.Collections.Generic;
using System.Linq;
using dataStandard.InvAddIn.EventHandlers;
using dataStandard.InvAddIn.InventorButtons.Operations;
using Inventor;
using Xunit;
using IOPath = System.IO.Path;

namespace dataStandard.InvAddIn.Tests
{
    /// <summary>
    /// Each job's caller run up to its dialog, which is cancelled here in place of the WPF window
    /// (what follows an accepted dialog works on the WPF view models).
    /// </summary>
    public class CallersTests
    {
        /// <summary>
        /// Builds the NameValueMap that the jobs take as event options or context from name/value
        /// pairs. With no pairs it yields an empty map, which is what the edit and export tests
        /// pass.
        /// </summary>
        private static NameValueMap Map(Application application, params (string Name, object Value)[] values)
        {
            var map = application.TransientObjects.CreateNameValueMap();
            foreach (var value in values) map.Add(value.Name, value.Value);
            return map;
        }

        /// <summary>
        /// Returns the value of one named property of the single document the dialog was shown. It
        /// throws if the dialog was never shown (Shown is null), was shown more than one document,
        /// or holds the name zero or several times.
        /// </summary>
        private static object Shown(TestDialog dialog, string name) => dialog.Shown.Single().Properties.Properties.Single(p => p.Name == name).Value;

        [Fact]
        public void SaveShowsANewDocumentBeforeItsSaveButNotAContentCenterPart()
        {
            using (var documents = new TestDocuments())
            {
                documents.SignIn();
                var server = AddInServerTests.Activate(documents);
                var part = documents.NewPart();
                // These options carry the name the save would use (Part1.ipt). The assertions
                // below expect the dialog to show a rule-built name in its place.
                var saveFileName = Map(documents.Application, ("SaveFileName", IOPath.Combine(documents.Workspace, "Part1.ipt")));
                // With false the dialog answers as if the user cancelled, so each job stops right
                // after showing it.
                var dialog = new TestDialog(documents.SettingsFile, false);
                var caller = new MyViewCallerSave(documents.Application, new List<Document>(), server.CheckInCaller, dialog, PropertiesTests.Texts);

                // Called after the save, the job returns kEventNotHandled and opens no dialog.
                Assert.Equal(HandlingCodeEnum.kEventNotHandled, caller.Execute(part, saveFileName, EventTimingEnum.kAfter));
                Assert.Null(dialog.Shown);
                // Called before the save, the dialog is shown, and because it declined, the save
                // event comes back cancelled.
                Assert.Equal(HandlingCodeEnum.kEventCanceled, caller.Execute(part, saveFileName, EventTimingEnum.kBefore));
                // The folder is the Folder property's InitialValue, Parts. The file name is Part
                // Number BR-1, a dash and Title Bracket, giving Workspace/Parts/BR-1-Bracket.ipt.
                Assert.Equal(IOPath.Combine(documents.Workspace, "Parts", "BR-1-Bracket.ipt"), dialog.Shown.Single().Handler.FullFileName);
                Assert.Equal(true, Shown(dialog, "VDS_CreateMode"));
                // The category list holds the server's file categories, and SignIn created only
                // Engineering.
                Assert.Equal(new[] { "Engineering" }, dialog.Shown.Single().Properties.Properties.Single(p => p.Name == "VDS_Category").ListValues
                    .Select(c => ((Autodesk.Connectivity.WebServices.Cat)c).Name));

                // Once the part is a Content Center member, the same before-save call must not
                // open the dialog, even one that would accept.
                part.ComponentDefinition.IsContentMember = true;
                var contentCenter = new TestDialog(documents.SettingsFile);
                new MyViewCallerSave(documents.Application, new List<Document>(), server.CheckInCaller, contentCenter, PropertiesTests.Texts)
                    .Execute(part, saveFileName, EventTimingEnum.kBefore);
                Assert.Null(contentCenter.Shown);
            }
        }

        [Fact]
        public void SaveAsOfASavedDocumentWorksOnATemporaryCopyThatIsRemovedAfterwards()
        {
            using (var documents = new TestDocuments())
            {
                documents.SignIn();
                var server = AddInServerTests.Activate(documents);
                var part = documents.SavedPart();
                documents.Application.Documents.Open(part.FullFileName);
                var dialog = new TestDialog(documents.SettingsFile, false);
                var caller = new MyViewCallerSaveAs(documents.Application, new List<Document>(), server.CheckInCaller, dialog, PropertiesTests.Texts);

                // Save-as of a part that is already saved ends cancelled after the declined
                // dialog. The top-level document and the initial folder are passed in the context
                // map.
                Assert.Equal(HandlingCodeEnum.kEventCanceled, caller.Execute(false, Map(documents.Application, ("InitialDirectory", documents.Workspace), ("TopLevelDocument", part))));
                // Single proves that exactly one other document is open besides the part, namely
                // the working copy the job made.
                var temporary = documents.Application.Documents.Single(d => d != part);
                // The copy keeps the part's own file name but sits in the system temp folder.
                Assert.Equal(IOPath.Combine(IOPath.GetTempPath(), "Bracket.ipt"), temporary.FullFileName);
                // The part counts as an existing file, not a new one. Even so, the proposed name
                // is the rule-built Parts/BR-1-Bracket.ipt and not the saved Bracket.ipt.
                Assert.False(caller.IsNewFile);
                Assert.Equal(IOPath.Combine(documents.Workspace, "Parts", "BR-1-Bracket.ipt"), caller.FullFileName);

                // CleanUpLocalCopy must both delete the temporary file and remove that document
                // from the application.
                caller.CleanUpLocalCopy();
                Assert.False(System.IO.File.Exists(temporary.FullFileName));
                Assert.DoesNotContain(temporary, documents.Application.Documents);
            }
        }

        [Fact]
        public void EditingShowsASavedDocumentInEditModeUnderItsName()
        {
            using (var documents = new TestDocuments())
            {
                documents.SignIn();
                var server = AddInServerTests.Activate(documents);
                var part = documents.SavedPart();
                var dialog = new TestDialog(documents.SettingsFile, false);

                // The edit button takes null where the save jobs take a document list, and an
                // empty context map.
                new MyViewCallerEditButton(documents.Application, null, server.CheckInCaller, dialog, PropertiesTests.Texts).Execute(part, Map(documents.Application));

                // In edit mode the handler keeps the saved file name, so the name rule is not
                // applied here.
                Assert.Equal(true, Shown(dialog, "VDS_EditMode"));
                Assert.Equal(part.FullFileName, dialog.Shown.Single().Handler.FullFileName);
            }
        }

        [Fact]
        public void TheExportOffersTheDocumentsFormatsAndAsksTheChosenTranslatorForOptions()
        {
            using (var documents = new TestDocuments())
            {
                documents.SignIn();
                var server = AddInServerTests.Activate(documents);
                var part = documents.SavedPart();
                var dialog = new TestDialog(documents.SettingsFile, false);
                var caller = new MyViewCallerSaveCopyAs(documents.Application, server.CheckInCaller, dialog, PropertiesTests.Texts);

                // The export job ends cancelled because the dialog declined.
                Assert.Equal(HandlingCodeEnum.kEventCanceled, caller.Execute(part, Map(documents.Application)));

                var format = dialog.Shown.Single().Properties.Properties.Single(p => p.Name == "VDS_Format");
                // Only the formats offered for this part are listed: the STEP family as one filter
                // entry, followed by JT.
                Assert.Equal(new[] { ".stp;*.ste;*.step;*.stpz", ".jt" }, format.ListValues);
                // The handler starts on the first format, its extension in upper case.
                Assert.Equal(".STP", dialog.Shown.Single().Handler.EXT);
                // Changing the chosen format changes HasSaveCopyAsOptionsDialog. JT reports no
                // options dialog and STEP reports one. ShowOptionsDialog is called while JT is
                // chosen and must return without error.
                format.Value = ".jt";
                Assert.False(caller.HasSaveCopyAsOptionsDialog(null));
                caller.ShowOptionsDialog(null);
                format.Value = ".stp;*.ste;*.step;*.stpz";
                Assert.True(caller.HasSaveCopyAsOptionsDialog(null));
            }
        }

        [Fact]
        public void CopyAndReplaceShowTheCopyWithoutItsPartNumberBesideTheActiveAssembly()
        {
            using (var documents = new TestDocuments())
            {
                documents.SignIn();
                var server = AddInServerTests.Activate(documents);
                var part = documents.SavedPart();
                // The part is placed in a new assembly that is saved under Workspace/Frames, so
                // the active assembly has a folder of its own.
                var assembly = (AssemblyDocument)documents.Application.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject);
                var occurrence = assembly.ComponentDefinition.Occurrences.Add(part.FullFileName);
                assembly.SaveAs(IOPath.Combine(documents.Workspace, "Frames", "Frame.iam"), false);
                // Both jobs get the same environment, which has the activated server, the
                // application and an empty context.
                var environment = new MyViewEnvironment { AddInServer = server, Application = documents.Application, Context = Map(documents.Application) };
                var copy = new TestDialog(documents.SettingsFile, false);
                var replace = new TestDialog(documents.SettingsFile, false);

                // Both jobs take the original's path as the file to copy. Replace also takes the
                // occurrence it is to point at the copy.
                new MyViewCallerCopy(documents.Application, server.CheckInCaller, copy, PropertiesTests.Texts, part.FullFileName).Execute(part, environment);
                new MyViewCallerReplaceWithCopy(documents.Application, null, server.CheckInCaller, replace, PropertiesTests.Texts, part.FullFileName, occurrence)
                    .Execute(part, environment);

                foreach (var dialog in new[] { copy, replace })
                {
                    // Each dialog shows the copy with Part Number emptied and copy mode set.
                    Assert.Equal(string.Empty, Shown(dialog, "Part Number"));
                    Assert.Equal(true, Shown(dialog, "VDS_CopyMode"));
                    // The suggested vault path follows the assembly's folder, Frames under the
                    // Designs workspace, not the part's own folder.
                    Assert.Equal("/Designs/Frames", Shown(dialog, "VDS_SuggestedVaultPath"));
                    // The proposed file keeps the original's name, Bracket.ipt, under the Parts
                    // folder.
                    Assert.Equal(IOPath.Combine(documents.Workspace, "Parts", "Bracket.ipt"), dialog.Shown.Single().Handler.FullFileName);
                }
            }
        }
    }
}
