/*
 * Runs the property dialog on a component document that is being copied, then writes the copy and
 * swaps it into the assembly. Execute stores the document, the context map and the add-in server,
 * then hands control to the inherited Execute(), which works through the overridden hooks.
 * InitializeHandlerAndProperties builds a path handler tied to the original file name and clears
 * the built-in Part Number. DoPostMyViewStuff then generates numbers and saves the document to the
 * path chosen in the dialog. It finishes with a ReplaceOccurrences operation on the selected
 * occurrence, which also copies drawings when the context asks for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using dataStandard.Interfaces;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorButtons;
using dataStandard.InvAddIn.InventorButtons.Operations;
using dataStandard.InvAddIn.InventorButtons.Operations.PostOperations;
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.ViewModel;
using File = System.IO.File;
using System.Windows.Controls;
using System.Windows.Markup;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Inventor;
using Path = System.IO.Path;
using System.Windows.Forms;
using log4net;

namespace dataStandard.InvAddIn.EventHandlers
{
    class MyViewCallerReplaceWithCopy : MyViewCallerBase
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Kept from Execute so that DoPostMyViewStuff can pass the same add-in server to
        /// ReplaceOccurrences, and so InitializeHandlerAndProperties can read the active document
        /// from it.
        /// </summary>
        private IMyViewAddInServer _myViewAddInServer;
        /// <summary>
        /// Full file name of the file being copied. It becomes the handler's OriginalFullFileName
        /// and the Original side of the DuplicatedDoc.
        /// </summary>
        private readonly string _originalFullName;
        private readonly ComponentOccurrence _selectedComponent;

        public MyViewCallerReplaceWithCopy(Inventor.Application inventorApplication,
            List<Document> alreadyShownDocuments, ICheckInCaller checkInCaller, IMyViewDialog myViewDialog,
            IUIlocalization uIlocalization, string originalFullName, ComponentOccurrence selectedComponent)
            : base(inventorApplication, alreadyShownDocuments, checkInCaller, myViewDialog, uIlocalization)
        {
            _originalFullName = originalFullName;
            _selectedComponent = selectedComponent;
        }

        public HandlingCodeEnum Execute(_Document doc, MyViewEnvironment environment)
        {
            _inventorDocument = doc;
            // The context map may be null; in that case NeedToCopyDrawings answers false.
            _nameValueMap = environment.Context;
            _myViewAddInServer = environment.AddInServer;
            return Execute();
        }

        protected override void DoPostMyViewStuff()
        {
            var mainViewModel = _myViewDialog.ViewModel as MainViewModel;
            if (mainViewModel != null)
            {
                GenerateNumbers(mainViewModel);
                mainViewModel.ExecutePostCloseDialogFunction(null);
            }
            
            // GetFullPath turns the handler's file name into an absolute, normalized path before
            // it becomes the target of the copy.
            var copyPath = System.IO.Path.GetFullPath(_inventorPathAndFileNameHandler.FullFileName);
            var duplicatedDoc = new DuplicatedDoc { Copy = copyPath, Original = _originalFullName };
            
            SaveCopyAs(duplicatedDoc.Copy);
            
            // Context is left null here, so the drawing choice reaches the operation only through
            // the explicit argument.
            var environment = new MyViewEnvironment {AddInServer = _myViewAddInServer, Application = _inventorApplication, Context = null };
            OperationBase replaceOccurrencesOperation = new ReplaceOccurrences(environment, duplicatedDoc,_selectedComponent, NeedToCopyDrawings());
            var runner = new OperationsRunner();
            runner.Run(replaceOccurrencesOperation);
            
            mainViewModel?.CleanUp();
        }

        private void SaveCopyAs(string fullname)
        {
            // Properties are written before the copy is saved, so the copy carries the values
            // entered in the dialog.
            _inventorProperties.Save();
            try
            {
                ((Document) _inventorDocument).Update();
            }
            catch (NotImplementedException notImplementedException)
            {
                // If Update fails this way, the failure is only logged and the copy is still
                // saved.
                log.Debug($"IPN document doesn't support update method. {notImplementedException}");
            }

            log.Info("Document was updated");
            InventorDocumentExtension.SaveAsCopy(_inventorDocument, fullname);
        }

        private bool NeedToCopyDrawings()
        {
            if (_nameValueMap == null)
            {
                return false;
            }
            
            return _nameValueMap.GetItem<bool>("CopyDrawings");
        }

        protected override bool ShouldSkipMyView()
        {
            if (SkipForNotExistingXamlFile())
            {
                return true;
            }

            if (SkipMyViewForProperties(_inventorDocument))
            {
                return true;
            }

            if (InventorDocumentExtension.IsFunctionalDoc(_inventorDocument))
            {
                return true;
            }

            if (!InventorDocumentExtension.IsSupportedFiletype(_inventorDocument, InventorPropertyDefinitionInformation.Instance))
            {
                return true;
            }

            return false;
        }

        protected override bool DetermineInitialPath()
        {
            _initialPath = _inventorDocument.FullFileName;
            return true;
        }
        
        protected override void InitializeHandlerAndProperties()
        {
            _editMode = false;
            _inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(_inventorApplication, _inventorDocument,
                InventorPropertyDefinitionInformation.Instance, _initialPath, _editMode, true, false, false);
            
            _inventorPathAndFileNameHandler.OriginalFullFileName = _originalFullName;
            // The suggested Vault path is the folder of the application's active document, which
            // can differ from the folder of the document being copied.
            _inventorPathAndFileNameHandler.SuggestedVaultPath = Path.GetDirectoryName(_myViewAddInServer.InventorApplication.ActiveDocument.FullFileName);
            
            _inventorProperties = new InventorProperties(_inventorDocument, InventorPropertyDefinitionInformation.Instance, 
                _inventorPathAndFileNameHandler, UIlocalization, _editMode, true);
            
            // Only a built-in Part Number is cleared, so the copy does not inherit the original's
            // number; custom properties with that name are ignored. SingleOrDefault throws if more
            // than one built-in match exists.
            var prop = _inventorProperties.Properties
                .SingleOrDefault(p => !((InventorProperty)p).IsCustomProperty && p.Name.Equals("Part Number"));
            if (prop != null)
            {
                prop.Value = string.Empty;
            }
            
            // Handler and properties refer to each other, so this link is set only after both
            // exist.
            _inventorPathAndFileNameHandler.PropertyCollection = _inventorProperties;
        }

        protected override bool ShowDataStandardDialog()
        {
            return true;
        }
    }
}
