/*
 * Two callers fill in the overridden hooks of a shared base workflow, which is started by
 * `Execute()`, to show the data-standard dialog for an AutoCAD drawing and write the entered
 * properties back into it. `Execute(Document)` must run first, because every hook reads the
 * document, database and file name it stores. The edit caller works on named drawings and ends by
 * queuing a quick save. The save caller also serves unnamed drawings: it generates numbers,
 * refuses to overwrite an existing file and saves the new drawing under the handler's path.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using log4net;
using dataStandard.ACadAddIn.AutoCadAccess;
using dataStandard.ACadAddIn.AutoCadHelpers;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.PathHandler;
using dataStandard.Common.Global.Constants;
using dataStandard.Interfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using dataStandard.Common;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.ViewModel;

namespace dataStandard.ACadAddIn.EventHandlers
{
    internal class MyViewEditCaller : BaseMyViewCaller
    {

        public MyViewEditCaller(IMyViewDialog myViewDialog, List<ITitleBlock> titleBlocks, IUIlocalization iUIlocalization) : base(myViewDialog, titleBlocks, iUIlocalization)
        {
        }

        public void Execute(Document document)
        {
            // An unnamed drawing does not get the dialog here; a save command is sent instead, and
            // the fields below stay unset.
            if (!document.IsNamedDrawing)
            {
                var unmanagedAcad = new UnmanagedACad();
                unmanagedAcad.SendSaveCommand();              
            }
            else
            {
                // These fields are set before `Execute()` because the overridden hooks below read
                // them.
                _document = document;
                _database = _document.Database;
                _fullFileName = _document.Name;
                Execute();
            }
        }
        protected override void SaveFinally()
        {
            try
            {
                // The quick save is queued on the command line, so it runs after this method
                // returns; an error while queuing is only logged.
                _document.SendStringToExecute("._QSAVE\n", true, true, true);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        protected override bool DoPostMyViewStuff()
        {
            var mainViewModel = _myViewDialog.ViewModel as MainViewModel;
            if (mainViewModel != null)
            {
                WriteCategoryPropertiesToXmlFile(mainViewModel);
                mainViewModel.ExecutePostCloseDialogFunction();
            }

            // Properties are saved and copied into the database summary info even when the view
            // model is not a `MainViewModel`; `CleanUp` then runs only when it is.
            _autocadProperties.Save();
            _database.SummaryInfo = _autocadProperties.SummaryInfo;
            mainViewModel?.CleanUp();

            return true;
        }
        protected override bool ShouldSkipMyView()
        {
            // The edit caller never skips the dialog.
            return false;
        }
        protected override bool DetermineInitialPath()
        {
            if (!string.IsNullOrEmpty(_fullFileName))
            {
                // For example, a name of C:\Proj\A.dwg gives an initial path of C:\Proj and an
                // initial file name of A.dwg.
                _initialPath = Path.GetDirectoryName(_fullFileName);
                _initialFileName = Path.GetFileName(_fullFileName);
            }
            return true;
        }

        protected override void InitializeHandlerAndProperties()
        {
            // `Execute(Document)` stores the document only for named drawings, so on that path
            // edit mode is true.
            _editMode = _document.IsNamedDrawing;
            _autocadPathAndFileNameHandler = new AutoCadPathAndFileNameHandler(_document,
                AutoCadPropertyDefinitionInformation.Instance, _initialPath, _initialFileName, EditMode, false);
            _autocadProperties = new AutoCadProperties.AutoCadProperties(_database, AutoCadPropertyDefinitionInformation.Instance, _autocadPathAndFileNameHandler,
                _uIlocalization,  EditMode);
            // The handler and the property collection refer to each other, so the back-link can
            // only be set once both exist.
            _autocadPathAndFileNameHandler.PropertyCollection = _autocadProperties;
            AddDefaultDataStadardSystemProperties();
        }

        protected override bool ShowDataStandardDialog()
        {
            // The edit caller always shows the dialog.
            return true;
        }
    }
    internal class MyViewSaveCaller : BaseMyViewCaller
    {

        public MyViewSaveCaller(IMyViewDialog myViewDialog, List<ITitleBlock> titleBlocks, IUIlocalization iUIlocalization) : base(myViewDialog, titleBlocks, iUIlocalization)
        {
        }

        public bool Execute(Document document)
        {
            _document = document;
            _database = _document.Database;
            _fullFileName = _document.Name;
            // The result of the base `Execute()` is passed back to the caller.
            return Execute();
        }

        protected override void SaveFinally()
        {
            var acadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            var acadDoc = (AcadDocument)_document.GetAcadDocument();
            try
            {
                // Only an unnamed drawing is written here, as a SaveAs to the handler's full file
                // name in the configured save-as format with the database's security parameters; a
                // named drawing is not saved by this method.
                if(!_document.IsNamedDrawing)
                    ((IAcadDocument)acadDoc).SaveAs(_autocadPathAndFileNameHandler.FullFileName, acadApp.Preferences.OpenSave.SaveAsType, _database.SecurityParameters);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        protected override bool DoPostMyViewStuff()
        {
            var mainViewModel = _myViewDialog.ViewModel as MainViewModel;
            // Category XML, number generation and the post-close function run only for new
            // drawings, that is, not in edit mode.
            if (mainViewModel != null && !EditMode)
            {
                WriteCategoryPropertiesToXmlFile(mainViewModel);
                GenerateNumbers(mainViewModel);
                mainViewModel.ExecutePostCloseDialogFunction();
            }
            // A missing target directory is created before the existence check and the later
            // SaveAs.
            if (!Directory.Exists(_autocadPathAndFileNameHandler.Path))
            {
                Directory.CreateDirectory(_autocadPathAndFileNameHandler.Path);
            }
            // For a new drawing, an existing file with the chosen name shows a localized alert and
            // returns false before any property is saved.
            if (!EditMode && File.Exists(_autocadPathAndFileNameHandler.Path + @"\" + _autocadPathAndFileNameHandler.FileName))
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(_uIlocalization.UIString["MSG4"]);
                return false;
            }

            _autocadProperties.Save();
            _database.SummaryInfo = _autocadProperties.SummaryInfo;
            mainViewModel?.CleanUp();

            return true;
        }
        protected override bool ShouldSkipMyView()
        {
            // A current name without a .dwg ending skips the dialog; the check ignores case, so
            // A.dxf skips and A.DWG does not. A null name never skips.
            if (_initialFileName != null && !_initialFileName.EndsWith(".dwg", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }
        protected override bool DetermineInitialPath()
        {
            if (!string.IsNullOrEmpty(_fullFileName))
            {
                _initialPath = Path.GetDirectoryName(_fullFileName);
                _initialFileName = Path.GetFileName(_fullFileName);
            }
            return true;
        }

        protected override void InitializeHandlerAndProperties()
        {
            _editMode = _document.IsNamedDrawing;
            _autocadPathAndFileNameHandler = new AutoCadPathAndFileNameHandler(_document,
                AutoCadPropertyDefinitionInformation.Instance, _initialPath, _initialFileName, EditMode, false);
            _autocadProperties = new AutoCadProperties.AutoCadProperties(_database, AutoCadPropertyDefinitionInformation.Instance, _autocadPathAndFileNameHandler,
                _uIlocalization, EditMode);
            _autocadPathAndFileNameHandler.PropertyCollection = _autocadProperties;
            AddDefaultDataStadardSystemProperties();
        }

        protected override bool ShowDataStandardDialog()
        {
            // A new drawing always shows the dialog. A named drawing shows it only when at least
            // one property reports an error.
            if (!EditMode)
                return true;
            if (CheckIfPropertiesAreAllValid())
                return false;
            return true;
        }

        private bool CheckIfPropertiesAreAllValid()
        {
            // The loop stops at the first property whose `IDataErrorInfo` indexer for "Value"
            // returns non-empty text. An empty collection counts as valid.
            foreach (IProperty prop in _autocadProperties)
            {
                var error = ((IDataErrorInfo)prop)["Value"];
                if (!string.IsNullOrEmpty(error))
                    return false;
            }
            return true;
        }
    }
}
