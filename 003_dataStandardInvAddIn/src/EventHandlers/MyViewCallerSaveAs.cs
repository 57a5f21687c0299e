/*
 * Handles Save As. It can fall back to the built-in dialog, and it takes the target folder and the
 * top-level document from the event's name/value map. When the document already exists, all work
 * happens on a hidden temp copy, so the original's properties stay as they are. After the dialog
 * the properties are saved, and for an existing document the copy is written to FullFileName with
 * SaveAsCopy. The document is then added to the already-shown list, which MyViewCallerSave
 * consults when the same list is passed to both. CleanUpLocalCopy is meant to run after Execute,
 * because it reads the stored map and closes and deletes that temp copy.
 */
using System;
using log4net.Config;
using Inventor;
using dataStandard.Interfaces.Interfaces;
using System.Collections.Generic;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.UI.ViewModel;
using IO = System.IO;
using dataStandard.InvAddIn.VaultHelpers;
using System.Linq;
using dataStandard.UI.Localization;

namespace dataStandard.InvAddIn.EventHandlers
{
    internal class MyViewCallerSaveAs : MyViewCallerBase
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True for Save Copy As. It makes ShouldSkipMyView fall back to the built-in dialog and is
        /// also a condition of edit mode.
        /// </summary>
        private bool _saveAsCopy;

        public MyViewCallerSaveAs(Inventor.Application inventorApplication,
            IList<Document> alreadyShownDocuments,
            ICheckInCaller checkinCaller,
            IMyViewDialog myViewDialog,
			IUIlocalization uIlocalization)
            : base(inventorApplication, alreadyShownDocuments, checkinCaller, myViewDialog, uIlocalization)
        {
        }

        public HandlingCodeEnum Execute(bool saveAsCopy, NameValueMap nameValueMap)
        {
            _nameValueMap = nameValueMap;
            _saveAsCopy = saveAsCopy;
            return Execute();
        }

        /// <summary>
        /// The document differs from the map's top-level document only when DetermineInitialPath
        /// swapped in the temp copy. A new document is therefore left open and untouched.
        /// </summary>
        public void CleanUpLocalCopy()
        {
            _Document topLevelDoc = _nameValueMap.GetItem<_Document>("TopLevelDocument");
            if (_inventorDocument != null && topLevelDoc != _inventorDocument)
            {
                // The path is read before Close, because after closing it is only needed to delete
                // the file.
                string fileName = _inventorDocument.FullFileName;
                _inventorDocument.Close(false);
                IO.File.Delete(fileName);
                _inventorDocument = null;
            }
        }

        protected override bool ShouldSkipMyView()
        {
            if (SkipForNotExistingXamlFile())
                return true;
            // This checks the application's active document, not the top-level document that
            // DetermineInitialPath later reads from the map.
            if (ShouldShowBuiltInSaveAs(_saveAsCopy, _inventorApplication.ActiveDocument))
                return true;
            return false;
        }

        /// <summary>
        /// Returns true, meaning the built-in dialog is used, for a copy, a functional document,
        /// documents excluded by their properties, or unsupported file types. For example, saveCopy
        /// true sets showDataStandardWindow to false, so the method returns true.
        /// </summary>
        private bool ShouldShowBuiltInSaveAs(bool saveCopy, _Document activeDocument)
        {
            bool showDataStandardWindow = true;
            if (saveCopy || InventorDocumentExtension.IsFunctionalDoc(activeDocument))
                showDataStandardWindow = false;
            else if (SkipMyViewForProperties(activeDocument))
                showDataStandardWindow = false;
            else if (!InventorDocumentExtension.IsSupportedFiletype(activeDocument, InventorPropertyDefinitionInformation.Instance))
                showDataStandardWindow = false;

            return !showDataStandardWindow;
        }

        /// <summary>
        /// Fails and logs when the map lacks either the folder or the top-level document.
        /// _isNewDocument changes here only in the existing-document branch.
        /// </summary>
        protected override bool DetermineInitialPath()
        {
            _initialPath = _nameValueMap.GetItem<string>("InitialDirectory");
            _inventorDocument = _nameValueMap.GetItem<_Document>("TopLevelDocument");
            if (_inventorDocument == null || string.IsNullOrEmpty(_initialPath))
            {
                log.Error("can't determine top level document and/or path");
                return false;
            }
            // An existing document must stay unchanged. Its file is copied to the temp folder and
            // opened invisibly, for example "C:\Work\a.ipt" to "%TEMP%\a.ipt". The new properties
            // go into that copy. A file of the same name left in the temp folder is overwritten.
            if (((Document)_inventorDocument).FileSaveCounter > 0 || IO.File.Exists(((Document)_inventorDocument).FullFileName))
            {
                //document is existing (and will stay that way): not a new document but file is being saved as another (new) document
                _isNewDocument = false;
                //open new document from a temp copy
                var tempPath = IO.Path.GetTempPath();
                var fileName = IO.Path.GetFileName(((Document)_inventorDocument).FullFileName);
                var tempFileName = IO.Path.Combine(tempPath, fileName);
                IO.File.Copy(((Document)_inventorDocument).FullFileName, tempFileName, true);
                // From here on _inventorDocument is the temp copy, so the handler, the properties,
                // SaveAsCopy and CleanUpLocalCopy all act on it.
                _inventorDocument = _inventorApplication.Documents.Open(tempFileName, false);
            }

            // For example, "C:\Work" becomes "C:\Work\", and "C:\Work\" stays unchanged.
            _initialPath = PathAddBackslash(_initialPath);
            return true;
        }

        protected override void InitializeHandlerAndProperties()
        {
            // Edit mode needs Save Copy As as well. For example, FileSaveCounter 3 with
            // _saveAsCopy false gives false.
            _editMode = (((Document)_inventorDocument).FileSaveCounter != 0 || _alreadyShownDocuments.Contains(_inventorDocument as Document))
                        && _saveAsCopy;
            _inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(_inventorApplication,
                _inventorDocument,
                InventorPropertyDefinitionInformation.Instance,
                _initialPath,
                _editMode,
                false, false,false);

            InventorProperties properties = new InventorProperties(_inventorDocument, 
                InventorPropertyDefinitionInformation.Instance, 
                (IPathAndFileNameHandler)_inventorPathAndFileNameHandler, 
                UIlocalization, 
                _editMode,false);
            _inventorProperties = properties;
            _inventorPathAndFileNameHandler.PropertyCollection = properties;
        }

        protected override bool ShowDataStandardDialog()
        {
            return !_editMode;
        }

        protected override void DoPostMyViewStuff()
        {
            var viewModel = _myViewDialog.ViewModel as MainViewModel;
            if (viewModel != null)
            {
                // This reads the view model's EditMode, not _editMode, to decide whether
                // categories are written and numbers generated. The post-close function runs
                // either way.
                if (!viewModel.EditMode)
                {
                    WriteCategoryPropertiesToXmlFile(viewModel);
                    GenerateNumbers(viewModel);
                }
                ((PsViewModel)viewModel).ExecutePostCloseDialogFunction(null);
            }
            _inventorProperties.Save();
            try
            {
                _inventorDocument.Update();
            }
            catch (NotImplementedException e)
            {
                log.Debug("IPN document doesn't support update method. " + e);
            }
            // Only an existing document's temp copy is written to the chosen name here, and the
            // original file is never saved over.
            if (!_isNewDocument)
            {
                _inventorDocument.SaveAsCopy(FullFileName);
            }
            _alreadyShownDocuments.Add(_inventorDocument as Document);
            _checkInCaller.CheckInLater(false);

            if (viewModel != null)
                ((PsViewModel)viewModel).CleanUp();
        }
        /// <summary>
        /// Appends a trailing backslash only when one is missing.
        /// </summary>
        private string PathAddBackslash(string pathName)
        {
            if (!pathName.EndsWith("\\"))
                pathName = pathName + "\\";
            return pathName;
        }

    }
}
