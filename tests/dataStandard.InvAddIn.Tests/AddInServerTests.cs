/*
 * Tests the Inventor add-in server on the TestDocuments host. Activation registers nine buttons
 * under the add-in's client id and places them on the ribbons, and deactivation removes them. The
 * tests also cover the turn-off and turn-on buttons, a check-in asked for later and then triggered
 * by saving, and Save As on a document type the add-in leaves to the program. Each test makes its
 * own TestDocuments in a using block and activates a new server on its application.
 */
using System;
using System.Linq;
using Inventor;
using Xunit;

namespace dataStandard.InvAddIn.Tests
{
    public class AddInServerTests
    {
        /// <summary>
        /// The client id the add-in's buttons are registered under. Enabled and the assertions
        /// filter on it.
        /// </summary>
        private const string ClientId = "{5E737223-ABF8-4D28-922F-AA352F2CB31D}";

        internal static myViewAddInServer Activate(TestDocuments documents)
        {
            var server = new myViewAddInServer();
            server.Activate(new ApplicationAddInSite(documents.Application), true);
            return server;
        }

        /// <summary>
        /// Internal names have the form "AD:dataStandardAddIn:BtnSave", and only the part after the
        /// last colon is compared.
        /// </summary>
        private static string[] Enabled(Application application) =>
            application.CommandManager.ControlDefinitions.Where(c => c.ClientId == ClientId && c.Enabled).Select(c => c.InternalName.Split(':').Last()).ToArray();

        [Fact]
        public void ActivationAddsTheButtonsToTheRibbonsAndDeactivationTakesThemAway()
        {
            using (var documents = new TestDocuments())
            {
                var server = Activate(documents);
                var buttons = documents.Application.CommandManager.ControlDefinitions.Where(c => c.ClientId == ClientId).ToList();

                Assert.Equal(new[] { "BtnEdit", "BtnSave", "BtnSaveCopyAs", "BtnCopy", "BtnCopyWithDrawings", "BtnReplace", "BtnReplaceWithDrawings", "BtnTurnOff", "BtnTurnOn" },
                    buttons.Select(b => b.InternalName.Split(':').Last()));
                // After activation the add-in is switched on, so only BtnTurnOn is disabled.
                Assert.DoesNotContain("BtnTurnOn", Enabled(documents.Application));
                // All nine buttons sit in the panel at index 1 of the DataStandard tab on the
                // Assembly ribbon.
                Assert.Equal(9, documents.Application.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_TabDataStandard"].RibbonPanels[1].CommandControls.Count);

                server.Deactivate();
                Assert.DoesNotContain(documents.Application.CommandManager.ControlDefinitions, c => c.ClientId == ClientId);
                Assert.Empty(documents.Application.UserInterfaceManager.Ribbons["Part"].RibbonTabs);
            }
        }

        [Fact]
        public void TurningOffLeavesOnlyTurnOnAndTurningOnEnablesTheRest()
        {
            using (var documents = new TestDocuments())
            {
                Activate(documents);
                documents.Application.CommandManager.ControlDefinitions["AD:dataStandardAddIn:BtnTurnOff"].Execute();
                // Turning off leaves only BtnTurnOn enabled. Turning on below enables the other 8
                // of the 9 and disables BtnTurnOn again.
                Assert.Equal(new[] { "BtnTurnOn" }, Enabled(documents.Application));

                documents.Application.CommandManager.ControlDefinitions["AD:dataStandardAddIn:BtnTurnOn"].Execute();
                Assert.Equal(8, Enabled(documents.Application).Length);
                Assert.DoesNotContain("BtnTurnOn", Enabled(documents.Application));
            }
        }

        [Fact]
        public void TheSaveButtonSavesAndACheckInAskedForLaterRunsOnceAfterwardsWhenTheSettingsWantIt()
        {
            foreach (var wanted in new[] { true, false })
            {
                // Puts the ShowCheckInDialog switch into the shipped settings text, and both
                // values run in one test, each with a fresh TestDocuments.
                var settings = TestDocuments.Settings.Replace("<PropertyDefinitions>", "<ShowCheckInDialog>" + wanted + "</ShowCheckInDialog><PropertyDefinitions>");
                using (var documents = new TestDocuments(settings))
                {
                    var checkIns = 0;
                    documents.Application.CommandManager.ControlDefinitions.AddButtonDefinition("Check In", "VaultCheckinTop", CommandTypesEnum.kFileOperationsCmdType)
                        .OnExecute += context => checkIns++;
                    var server = Activate(documents);
                    var part = documents.SavedPart();

                    // Asks for a check-in later, and the saves below are expected to trigger it
                    // only when the setting is true.
                    server.CheckInCaller.CheckInLater(false);
                    documents.Application.CommandManager.ControlDefinitions["AD:dataStandardAddIn:BtnSave"].Execute();
                    part.Save();
                    // Three saves are expected across SavedPart, the Save button and part.Save.
                    // The check-in ran once even though two saves followed the request.
                    Assert.Equal(3, part.FileSaveCounter);
                    Assert.Equal(wanted ? 1 : 0, checkIns);
                    // CheckInNow runs the check-in at once, again only when the setting wants it,
                    // which raises the count from 1 to 2.
                    server.CheckInCaller.CheckInNow();
                    Assert.Equal(wanted ? 2 : 0, checkIns);
                }
            }
        }

        [Fact]
        public void SaveAsOfADocumentTheAddInSkipsGoesOnWithTheProgramsOwnDialog()
        {
            using (var documents = new TestDocuments())
            {
                Activate(documents);
                // The first SaveAs counts as save 1, and the program's own Save As command is
                // expected to save again, giving 2.
                var presentation = documents.Application.Documents.Add(DocumentTypeEnum.kPresentationDocumentObject);
                presentation.SaveAs(System.IO.Path.Combine(documents.Workspace, "Exploded.ipn"), false);

                documents.Application.CommandManager.ControlDefinitions["AppFileSaveAsCmd"].Execute();

                Assert.Equal(2, presentation.FileSaveCounter);
            }
        }
    }
}
