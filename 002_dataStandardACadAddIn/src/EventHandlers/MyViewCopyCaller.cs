/*
 * Runs the inherited dialog workflow for copying an AutoCAD document to a new file. The public
 * Execute records the document, its database and its name, then calls the parameterless Execute.
 * The overrides supply the steps. The starting folder and name come from the document's name. The
 * path handler is built in copy mode and given the original full name. DoPostMyViewStuff generates
 * numbers for a new copy, creates the target folder, refuses an existing target and writes the
 * properties into the database summary info. SaveFinally issues SAVEAS to the handler's full file
 * name.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.PathHandler;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;
using System.IO;

namespace dataStandard.ACadAddIn.EventHandlers
{
    internal class MyViewCopyCaller : BaseMyViewCaller
    {
        /// <summary>
        /// Source drawing's full name; it is handed to the path handler so the handler can report
        /// the original name while its own name points at the copy target.
        /// </summary>
        readonly string _originalFullName;
        public MyViewCopyCaller(IMyViewDialog myViewDialog, List<ITitleBlock> titleBlocks, IUIlocalization iUIlocalization, string originalFullName)
            : base(myViewDialog, titleBlocks, iUIlocalization)
        {
            _originalFullName = originalFullName;
        }

        public void Execute(Document document)
        {
            // These fields must be set before Execute() runs, because DetermineInitialPath reads
            // _fullFileName and InitializeHandlerAndProperties reads _document and _database.
            _document = document;
            _database = _document.Database;
            _fullFileName = _document.Name;

            Execute();
        }

        protected override void SaveFinally()
        {
            try
            {
                // FullFileName is read at this point, so any path or file-name definitions are
                // expanded again. Exceptions are only logged, so a failed save does not reach the
                // caller.
                _document.Editor.Command("._SAVEAS", "", _autocadPathAndFileNameHandler.FullFileName);
            }
            catch (System.Exception e)
            {
                log.Error(e);
            }
        }

        protected override bool DoPostMyViewStuff()
        {
            var vm = _myViewDialog.ViewModel as MainViewModel;

            // generate unique drawing number if not in edit mode
            if (vm != null && !vm.EditMode)
            {
                // Runs only for a new copy whose dialog view model is a MainViewModel; when the
                // cast yields null, both numbering and the post-close function are skipped.
                GenerateNumbers(vm);
                vm.ExecutePostCloseDialogFunction();
            }

            // does directory exist?
            if (!Directory.Exists(_autocadPathAndFileNameHandler.Path))
            {
                Directory.CreateDirectory(_autocadPathAndFileNameHandler.Path);
            }

            // check for file existence before saving
            if (File.Exists(_autocadPathAndFileNameHandler.Path + "\\" + _autocadPathAndFileNameHandler.FileName))
            {
                // An existing target shows a localized alert and returns false before anything is
                // saved, so an existing file is never overwritten here.
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(_uIlocalization.UIString["MSG4"]);
                return false;
            }

            _autocadProperties.Save();
            // SummaryInfo is written to the database under a document lock, after the properties
            // have been saved.
            using (_document.LockDocument())
            {
                _document.Database.SummaryInfo = _autocadProperties.SummaryInfo;
            }
            vm?.CleanUp();

            return true;
        }

        protected override bool ShouldSkipMyView()
        {
            return false;
        }

        protected override bool DetermineInitialPath()
        {
            // With an empty name, both initial values stay unset, and the handler falls back to
            // the workspace folder and doc.Name.
            if (!string.IsNullOrEmpty(_fullFileName))
            {
                _initialPath = Path.GetDirectoryName(_fullFileName);
                _initialFileName = Path.GetFileName(_fullFileName);
            }
            return true;
        }
        protected override void InitializeHandlerAndProperties()
        {
            // editMode is false and copyMode is true, so the handler keeps expanding the path and
            // name definitions and setters can change them.
            _autocadPathAndFileNameHandler = new AutoCadPathAndFileNameHandler(_document,
                AutoCadPropertyDefinitionInformation.Instance, _initialPath,
                _initialFileName, false, true);
            _autocadPathAndFileNameHandler.OriginalFullFileName = _originalFullName;

            _autocadProperties = new AutoCadProperties.AutoCadProperties(_database,
                AutoCadPropertyDefinitionInformation.Instance, _autocadPathAndFileNameHandler, _uIlocalization, false);

            // Links the handler back to the properties so its definitions can read {Prop[...]}
            // values and it is notified when validity changes.
            _autocadPathAndFileNameHandler.PropertyCollection = _autocadProperties;

            AddDefaultDataStadardSystemProperties();
        }
        protected override bool ShowDataStandardDialog()
        {
            return true;
        }
    }
}
