/*
 * Opens the copied file in Inventor without showing it and runs the MyView dialog on it. The
 * dialog goes through one of two caller classes, depending on whether a component occurrence was
 * supplied. Afterwards it cleans the PowerShell runspace, closes the copy without saving and
 * deletes the copied file from disk. This operation ends the chain: HasNextOperation returns false
 * and GetNextOperation throws.
 */
using dataStandard.InvAddIn.EventHandlers;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.Powershell;
using Inventor;
using System.IO;
using System;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PreOperations
{
    public class CallMyViewDialog(MyViewEnvironment environment, DuplicatedDoc duplicatedDoc, ComponentOccurrence selectedComponent) : OperationBase
    {
        private readonly MyViewEnvironment _environment = environment;
        private readonly DuplicatedDoc _duplicatedDoc = duplicatedDoc;
        private readonly ComponentOccurrence _selectedComponent = selectedComponent;

        /// <summary>
        /// Assigned in Operation; Rollback dereferences it, so Rollback is only meaningful after
        /// Operation has opened the copy.
        /// </summary>
        private _Document _copiedDocument;

        public override void Rollback()
        {
            // Closes the copy without saving; unlike CleanUp it leaves the copied file on disk.
            _copiedDocument.Close(SkipSave: true);
        }

        public override bool Operation()
        {
            Application application = _environment.Application;

            // The false argument opens the document invisibly, so the user never sees the
            // temporary copy as a window.
            _copiedDocument = application.Documents.Open(_duplicatedDoc.Copy, false);

            OpenMyViewDialog(application, _copiedDocument);
            // Runs only after the dialog call returns, so the copy stays open while the dialog
            // works on it.
            CleanUp();

            return true;
        }

        public override bool HasNextOperation()
        {
            return false;
        }

        public override OperationBase GetNextOperation()
        {
            // Callers must check HasNextOperation first, which is always false here.
            throw new NotImplementedException();
        }

        private void OpenMyViewDialog(Application application, _Document copiedDocument)
        {
            IAppSettings iAppSettings = new MyViewSettings();
            VdsConfigurationManager configurationManager = new(iAppSettings,new FileImpl());
            IMyViewDialog dialog = new MyViewDialog(configurationManager);
            // With an occurrence, the replace-with-copy caller also gets the original path and
            // that occurrence; without one, a copy-only caller is used.
            if (_selectedComponent!=null)
            {
                var caller = new MyViewCallerReplaceWithCopy(application, null, _environment.AddInServer.CheckInCaller,
                    dialog, UILocalizationBuilder.Instance.UIlocalization,
                    _duplicatedDoc.Original, _selectedComponent);
                caller.Execute(copiedDocument, _environment);
            }
            else
            {
                var caller = new MyViewCallerCopy(application,
                    _environment.AddInServer.CheckInCaller,
                    dialog, UILocalizationBuilder.Instance.UIlocalization,
                    _duplicatedDoc.Original);
                caller.Execute(copiedDocument, _environment);
            }
        }

        private void CleanUp()
        {
            // Runspace cleanup happens before the document is closed and the file is deleted.
            VaultPowerShell.Instance().CleanRunspace();

            _copiedDocument.Close(SkipSave: true);

            // The copy is deleted only if it still exists on disk.
            if (System.IO.File.Exists(_duplicatedDoc.Copy))
            {
                System.IO.File.Delete(_duplicatedDoc.Copy);
            }
        }
    }
}
