/*
 * Wires the Data Standard dialog into the CAD host. Activate loads the UI strings, creates nine
 * buttons, adds a tab and panel holding all of them to the Part, Assembly and Drawing ribbons, and
 * subscribes the save, Save As and file-metadata events; Deactivate removes all of it. Each
 * handler builds a new caller object that shares the application, the list of already shown
 * documents and the check-in caller, then clears the PowerShell runspace. Exceptions in the
 * handlers are logged, not rethrown. Design-function documents go through ExecuteSaveMulti, which
 * picks a specialised dialog from the first document's interest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.EventHandlers;
using dataStandard.InvAddIn.InventorButtons;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.Properties;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.Powershell;
using Inventor;
using log4net;

namespace dataStandard.InvAddIn
{
    /// <summary>
    /// The add-in the 3D CAD program loads. It creates the buttons and puts the Data Standard
    /// dialog into saving, Save As and the naming of files that design commands create.
    /// </summary>
    [Guid(AddInGuid)]
    [ComVisible(true)]
    public class myViewAddInServer : ApplicationAddInServer, IMyViewAddInServer
    {
        /// <summary>
        /// The same GUID as the class attribute; ClientId wraps it in braces for every button and
        /// ribbon item.
        /// </summary>
        private const string AddInGuid = "5E737223-ABF8-4D28-922F-AA352F2CB31D";
        private const string ClientId = "{" + AddInGuid + "}";
        /// <summary>
        /// Each button id is this prefix plus a short name, for example
        /// "AD:dataStandardAddIn:BtnSave".
        /// </summary>
        private const string ButtonPrefix = "AD:dataStandardAddIn:";
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Passed by reference to every caller object, so a document handled in one event is known
        /// to later ones. The Save As handler treats growth of this list as its signal. It is
        /// emptied on Deactivate.
        /// </summary>
        private readonly List<Document> _alreadyShownDocuments = new List<Document>();
        /// <summary>
        /// Buttons and tabs are kept only so that Deactivate can delete them.
        /// </summary>
        private readonly List<Button> _buttons = new List<Button>();
        private readonly List<RibbonTab> _ribbonTabs = new List<RibbonTab>();
        private Application _inventorApplication;
        private ICheckInCaller _checkInCaller;
        /// <summary>
        /// These subscription flags make the Reactivate and Deactivate methods idempotent, so a
        /// repeated Reactivate never adds a second handler that would run twice per event.
        /// </summary>
        private bool _saveActive;
        private bool _populateFileMetadataActive;

        public Application InventorApplication => _inventorApplication;

        public ICheckInCaller CheckInCaller => _checkInCaller;

        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            // Stored first, because the check-in caller, the ribbons and the subscriptions below
            // all read it.
            _inventorApplication = addInSiteObject.Application;
            _checkInCaller = new CheckInCaller(_inventorApplication);
            // The directory setting is a format string whose argument 0 is the UI culture name,
            // for example "de-DE", so each UI culture gets its own strings path.
            UILocalizationBuilder.Instance.LoadStringXml(new UiStringXmlLoader(
                string.Format(Settings.Default.DataStandardDirectory, CultureInfo.CurrentUICulture.Name).SubstitutedPathName()));

            // List order is panel order, since the same list is added to every ribbon. The Copy
            // and Replace pairs differ only in the last flag, which is true for the with-drawings
            // variant.
            _buttons.Add(new myViewEditButton(this, Resources.EditButtonLabel, ButtonPrefix + "BtnEdit", CommandTypesEnum.kQueryOnlyCmdType,
                ClientId, Resources.EditButtonTooltip, Resources.EditButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText));
            _buttons.Add(new MyViewSaveButton(this, Resources.SaveButtonLabel, ButtonPrefix + "BtnSave", CommandTypesEnum.kFileOperationsCmdType,
                ClientId, Resources.SaveButtonTooltip, Resources.SaveButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText));
            _buttons.Add(new SaveCopyAsButton(this, Resources.SaveCopyAsButtonLabel, ButtonPrefix + "BtnSaveCopyAs", CommandTypesEnum.kFileOperationsCmdType,
                ClientId, Resources.SaveCopyAsButtonTooltip, Resources.SaveCopyAsButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText));
            _buttons.Add(new MyViewCopyButton(this, Resources.CopyButtonLabel, ButtonPrefix + "BtnCopy", CommandTypesEnum.kFileOperationsCmdType,
                ClientId, Resources.CopyButtonTooltip, Resources.CopyButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText, false));
            _buttons.Add(new MyViewCopyButton(this, Resources.CopyWithDrawingsButtonLabel, ButtonPrefix + "BtnCopyWithDrawings", CommandTypesEnum.kFileOperationsCmdType,
                ClientId, Resources.CopyWithDrawingsButtonTooltip, Resources.CopyWithDrawingsButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText, true));
            _buttons.Add(new MyViewReplaceWithCopyButton(this, Resources.ReplaceButtonLabel, ButtonPrefix + "BtnReplace", CommandTypesEnum.kShapeEditCmdType,
                ClientId, Resources.ReplaceButtonTooltip, Resources.ReplaceButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText, false));
            _buttons.Add(new MyViewReplaceWithCopyButton(this, Resources.ReplaceWithDrawingsButtonLabel, ButtonPrefix + "BtnReplaceWithDrawings", CommandTypesEnum.kShapeEditCmdType,
                ClientId, Resources.ReplaceWithDrawingsButtonTooltip, Resources.ReplaceWithDrawingsButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText, true));
            _buttons.Add(new MyViewSwitchOffButton(this, Resources.TurnOffButtonLabel, ButtonPrefix + "BtnTurnOff", CommandTypesEnum.kQueryOnlyCmdType,
                ClientId, Resources.TurnOffButtonTooltip, Resources.TurnOffButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText));
            _buttons.Add(new MyViewSwitchOnButton(this, Resources.TurnOnButtonLabel, ButtonPrefix + "BtnTurnOn", CommandTypesEnum.kQueryOnlyCmdType,
                ClientId, Resources.TurnOnButtonTooltip, Resources.TurnOnButtonTooltip, ButtonDisplayEnum.kAlwaysDisplayText));

            foreach (var ribbon in new[] { "Part", "Assembly", "Drawing" })
            {
                // Each of the three ribbons gets the same tab and panel ids, and one
                // ButtonDefinition per button backs the control on all three panels.
                var tab = _inventorApplication.UserInterfaceManager.Ribbons[ribbon].RibbonTabs.Add(Resources.RibbonLabel, "id_TabDataStandard", ClientId);
                var panel = tab.RibbonPanels.Add(Resources.RibbonLabel, "id_PanelDataStandard", ClientId);
                foreach (var button in _buttons)
                    panel.CommandControls.AddButton(button.ButtonDefinition, true);
                _ribbonTabs.Add(tab);
            }

            // Events are subscribed last, and through the Reactivate methods, so the flags match
            // the actual subscriptions.
            ReactivateMyViewSave();
            ReactivateOnPopulateFileMetadataEventHandler();
        }

        public void Deactivate()
        {
            // Unsubscribing has to happen before the application is set to null at the end,
            // because both Deactivate methods dereference it.
            DeactivateMyViewSave();
            DeactivateOnPopulateFileMetadataEventHandler();
            foreach (var button in _buttons)
                button.Delete();
            _buttons.Clear();
            foreach (var tab in _ribbonTabs)
                tab.Delete();
            _ribbonTabs.Clear();
            _alreadyShownDocuments.Clear();
            _inventorApplication = null;
        }

        public void DeactivateMyViewSave()
        {
            if (!_saveActive) return;
            _inventorApplication.ApplicationEvents.OnSaveDocument -= ApplicationEvents_OnSaveDocument;
            _inventorApplication.FileUIEvents.OnFileSaveAsDialog -= FileUIEvents_OnFileSaveAsDialog;
            _saveActive = false;
        }

        /// <summary>
        /// Needs the application set by Activate. After Deactivate has nulled it, calling this
        /// throws until Activate runs again.
        /// </summary>
        public void ReactivateMyViewSave()
        {
            if (_saveActive) return;
            _inventorApplication.ApplicationEvents.OnSaveDocument += ApplicationEvents_OnSaveDocument;
            _inventorApplication.FileUIEvents.OnFileSaveAsDialog += FileUIEvents_OnFileSaveAsDialog;
            _saveActive = true;
        }

        public void DeactivateOnPopulateFileMetadataEventHandler()
        {
            if (!_populateFileMetadataActive) return;
            _inventorApplication.FileUIEvents.OnPopulateFileMetadata -= FileUIEvents_OnPopulateFileMetadata;
            _populateFileMetadataActive = false;
        }

        public void ReactivateOnPopulateFileMetadataEventHandler()
        {
            if (_populateFileMetadataActive) return;
            _inventorApplication.FileUIEvents.OnPopulateFileMetadata += FileUIEvents_OnPopulateFileMetadata;
            _populateFileMetadataActive = true;
        }

        /// <summary>
        /// A new document of a design function that no command has named yet gets the
        /// multi-document dialog; every other document goes to the save caller. The check-in
        /// caller hears every timing, and checks in once the top-level document is saved.
        /// </summary>
        private void ApplicationEvents_OnSaveDocument(_Document documentObject, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            // Assigned before the try, so an early exception still reports not handled and the
            // host goes on with its own save.
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            try
            {
                // Later timings of the same document, and any document that has a name or a save
                // count, take the else branch.
                if (beforeOrAfter == EventTimingEnum.kBefore && documentObject.FileSaveCounter == 0
                    && string.IsNullOrEmpty(documentObject.FullFileName) && documentObject.IsFunctionalDoc())
                {
                    handlingCode = ExecuteSaveMulti(new List<DocumentAndInterest> { new DocumentAndInterest(documentObject, documentObject.GetDocInterest()) }, beforeOrAfter);
                }
                else
                {
                    // A new caller and dialog are made for each event; only the application, the
                    // list of shown documents and the check-in caller carry over between events.
                    handlingCode = new MyViewCallerSave(_inventorApplication, _alreadyShownDocuments, _checkInCaller, new MyViewDialog(),
                        UILocalizationBuilder.Instance.UIlocalization).Execute(documentObject, context, beforeOrAfter);
                }
                var topLevelSaveFileName = context.GetItem<string>("TopLevelSaveFileName");
                // Runs for both branches and every timing. shouldDoCheckIn is true when there is
                // no top-level name, or when the saved file equals it ignoring case, for example
                // "Top.iam" against "TOP.IAM"; any other file passes false.
                _checkInCaller.OnSave(beforeOrAfter, string.IsNullOrEmpty(topLevelSaveFileName)
                    || string.Equals(topLevelSaveFileName, context.GetItem<string>("SaveFileName"), StringComparison.OrdinalIgnoreCase));
                // Skipped when an exception jumps to the catch.
                VaultPowerShell.Instance().CleanRunspace();
            }
            catch (Exception e)
            {
                // Only the message is logged; handlingCode keeps whatever the try had assigned
                // before the exception.
                log.ErrorFormat("Exception in OnSaveDocument: {0}", e.Message);
            }
        }

        /// <summary>
        /// Once the dialog was accepted, the caller has written the document's properties (into a
        /// copy, for a document that exists already, and saved that copy under the chosen name):
        /// a new document is saved by the program under the chosen name, an existing one is
        /// left as it is.
        /// </summary>
        private void FileUIEvents_OnFileSaveAsDialog(ref string[] fileTypes, bool saveCopyAs, int parentHWND, out string fileName, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            fileName = null;
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            try
            {
                // A snapshot of the list size. Growth of the shared list during Execute is the
                // only signal read below.
                var shownBefore = _alreadyShownDocuments.Count;
                var myViewCallerSaveAs = new MyViewCallerSaveAs(_inventorApplication, _alreadyShownDocuments, _checkInCaller, new MyViewDialog(),
                    UILocalizationBuilder.Instance.UIlocalization);
                handlingCode = myViewCallerSaveAs.Execute(saveCopyAs, context);
                if (_alreadyShownDocuments.Count > shownBefore)
                {
                    // A new file gets the chosen full name so the host saves it there. An existing
                    // one gets null while the event is still marked handled, so the host leaves it
                    // as it is.
                    fileName = myViewCallerSaveAs.IsNewFile ? myViewCallerSaveAs.FullFileName : null;
                    handlingCode = HandlingCodeEnum.kEventHandled;
                }
                // Runs whether or not the list grew, removing the caller's local copy before the
                // runspace is cleared.
                myViewCallerSaveAs.CleanUpLocalCopy();
                VaultPowerShell.Instance().CleanRunspace();
            }
            catch (Exception e)
            {
                log.ErrorFormat("Exception in OnFileSaveAsDialog: {0}", e.Message);
            }
        }

        /// <summary>
        /// The files a design command creates get the multi-document dialog, unless the command
        /// is one the settings exclude (DisableVdsForCmds).
        /// </summary>
        private void FileUIEvents_OnPopulateFileMetadata(ObjectCollection documentObjects, string formulaName, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            try
            {
                var commandName = context.GetItem<string>("InternalCommandName");
                // A comma-separated setting with each entry trimmed: "CmdA, CmdB" yields "CmdA"
                // and "CmdB". Matching against the command name is exact and case-sensitive.
                var disabledCommands = Settings.Default.DisableVdsForCmds.Split(',').Select(c => c.Trim());
                // An excluded command returns with not handled, before the runspace cleanup.
                if (disabledCommands.Contains(commandName)) return;

                // OfType drops collection items that are not documents, and an empty result leaves
                // the event not handled.
                var documents = documentObjects.OfType<_Document>().Select(d => new DocumentAndInterest(d, d.GetDocInterest())).ToList();
                if (documents.Count > 0)
                    handlingCode = ExecuteSaveMulti(documents, EventTimingEnum.kBefore);
                VaultPowerShell.Instance().CleanRunspace();
            }
            catch (Exception e)
            {
                log.ErrorFormat("Exception in OnPopulateFileMetadata: {0}", e.Message);
            }
        }

        /// <summary>
        /// Both callers pass a non-empty list: the save handler passes a single item, and the
        /// metadata handler passes a list it has checked for a count above zero.
        /// </summary>
        private HandlingCodeEnum ExecuteSaveMulti(IList<DocumentAndInterest> documents, EventTimingEnum timing)
        {
            var manager = new VdsConfigurationManager(new MyViewSettings(), new FileImpl());
            // Only the first document's interest picks the dialog for all of them. A null interest
            // counts as empty and so gets the design accelerator dialog.
            var interest = documents[0].Interest ?? string.Empty;
            IMyViewDialog dialog;
            // Case-sensitive prefix tests, checked in order. For example, "PipingRun" goes to the
            // tube-and-pipe dialog, any "Frame" prefix or exactly "SkeletonDoc" goes to the frame
            // dialog, and everything else goes to the design accelerator dialog.
            if (interest.StartsWith("Harness"))
                dialog = new MyViewHarnessAndCableDialog(manager);
            else if (interest.StartsWith("Piping"))
                dialog = new MyViewTubeAndPipeDialog(manager);
            else if (interest.StartsWith("Frame") || interest == "SkeletonDoc")
                dialog = new MyViewFrameGeneratorDialog(manager);
            else
                dialog = new MyViewDesignAcceleratorDialog(manager);
            // The caller's handling code is returned unchanged to the event handler.
            return new MyViewCallerSaveMulti(_inventorApplication, _alreadyShownDocuments, _checkInCaller, dialog,
                UILocalizationBuilder.Instance.UIlocalization).Execute(documents, timing);
        }
    }
}
