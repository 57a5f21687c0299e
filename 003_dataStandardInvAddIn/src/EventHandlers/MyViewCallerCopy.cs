/*
 * Runs the myView dialog for a document being copied and writes the copy under the name chosen in
 * the dialog. Execute(document, environment) stores the document, context and add-in server before
 * the shared flow starts. The overridden steps give a drawing an initial name taken from its first
 * referenced model, open the handler in non-edit mode with the original file name, and clear the
 * built-in Part Number. After confirmation the source is saved as a copy, reopened and saved, then
 * checked in. Related drawings are downloaded when the context asks for it.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorButtons;
using dataStandard.InvAddIn.InventorButtons.Operations;
using dataStandard.InvAddIn.InventorButtons.Operations.PostOperations;
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI.Localization;
using dataStandard.UI.ViewModel;
using Inventor;
using log4net;
using Path = System.IO.Path;

#endregion

namespace dataStandard.InvAddIn.EventHandlers
{
  internal class MyViewCallerCopy : MyViewCallerBase
  {
    private static log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private IMyViewAddInServer _myViewAddInServer;
    private readonly string _originalFullName;

    public MyViewCallerCopy(Inventor.Application application,
                            ICheckInCaller checkInCaller,
                            IMyViewDialog myViewDialog,
                            IUIlocalization uIlocalization, string originalFullName)
      : base(application, null, checkInCaller, myViewDialog, uIlocalization)
    {
      _originalFullName = originalFullName;
    }

    /// <summary>
    /// Numbers are generated before the post-close function and before the save, so the copy is
    /// written with them.
    /// </summary>
    protected override void DoPostMyViewStuff()
    {
      var mainViewModel = _myViewDialog.ViewModel as MainViewModel;

      if (mainViewModel != null)
      {
        GenerateNumbers(mainViewModel);
        mainViewModel.ExecutePostCloseDialogFunction(null);
      }

      string fileFullName = Path.GetFullPath(_inventorPathAndFileNameHandler.FullFileName);
      DuplicatedDoc duplicatedDoc = new DuplicatedDoc() { Copy = fileFullName, Original = _originalFullName };

      SaveCopyAs(duplicatedDoc.Copy);

      if (mainViewModel != null)
      {
        mainViewModel.CleanUp();
      }

      // The copy is opened visible and saved again, because SaveAsCopy leaves the current document
      // on its original file.
      _Document copy = _inventorApplication.Documents.Open(fileFullName, true);
      copy.Save();

      // _editMode is always false here, since InitializeHandlerAndProperties sets it before the
      // dialog, so a check-in follows every confirmed copy.
      if (!_editMode)
      {
        log.Debug("calling checkin dialog");
        _checkInCaller.CheckInNow();
      }

      if (NeedToCopyDrawings())
      {
        var environment = new MyViewEnvironment
                          {
                            AddInServer = _myViewAddInServer,
                            Application = _inventorApplication,
                            Context = null
                          };
        OperationBase operation1 = new DownloadRelatedDrawings(environment, duplicatedDoc);
        OperationsRunner operationsRunner = new OperationsRunner();
        operationsRunner.Run(operation1);
      }
    }

    /// <summary>
    /// Writes the dialog's properties into the current document first, then saves it under the new
    /// name. Documents whose Update throws NotImplementedException are still saved.
    /// </summary>
    private void SaveCopyAs(string fullname)
    {
      _inventorProperties.Save();
      try
      {
        _inventorDocument.Update();
      }
      catch (NotImplementedException ex)
      {
        log.Debug("IPN document doesn't support update method. " + ex);
      }

      log.Info("Document was updated");
      _inventorDocument.SaveAsCopy(fullname);
    }

    /// <summary>
    /// True only when the context map exists and its CopyDrawings item is true.
    /// </summary>
    private bool NeedToCopyDrawings()
    {
      if (_nameValueMap == null)
      {
        return false;
      }
      return _nameValueMap.GetItem<bool>("CopyDrawings");
    }

    /// <summary>
    /// Checks are ordered: missing XAML file, skip-for-properties match, functional document, then
    /// unsupported file type; the first match skips the dialog.
    /// </summary>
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

      if (_inventorDocument.IsFunctionalDoc())
      {
        return true;
      }

      if (!_inventorDocument.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// A drawing takes the name of its first referenced document with the drawing's own extension,
    /// in that document's folder. Example: a.idw referencing parts\bolt.ipt gives parts\bolt.idw.
    /// With no references, or a reference that is not a _Document, _initialPath is left unchanged.
    /// Always returns true.
    /// </summary>
    protected override bool DetermineInitialPath()
    {
      if (_inventorDocument.DocumentType == DocumentTypeEnum.kDrawingDocumentObject)
      {
        if (_inventorDocument.ReferencedDocuments.Count < 1)
        {
          return true;
        }

        // Inventor collections are 1-based, so index 1 is the first referenced document.
        var referencedDocument = _inventorDocument.ReferencedDocuments[1] as _Document;
        if (referencedDocument != null)
        {
          string fileWithoutExt = Path.GetFileNameWithoutExtension(referencedDocument.FullFileName);
          string extension = Path.GetExtension(_inventorDocument.FullFileName);
          string newFileName = fileWithoutExt + extension;

          _initialPath = Path.Combine(Path.GetDirectoryName(referencedDocument.FullFileName) ?? "", newFileName);
        }
      }
      else
      {
        _initialPath = _inventorDocument.FullFileName;
      }
      return true;
    }

    protected override void InitializeHandlerAndProperties()
    {
      _editMode = false;
      _inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(
        _inventorApplication,
        _inventorDocument,
        InventorPropertyDefinitionInformation.Instance,
        _initialPath,
        _editMode,
        true, false, false)
      {
        OriginalFullFileName = _originalFullName
      };
      // This runs before the base class adds system properties, which caches SuggestedVaultPath at
      // that point.
      OverrideSuggestedVaultPathForModelFiles();

      _inventorProperties = new InventorProperties(
        _inventorDocument,
        InventorPropertyDefinitionInformation.Instance,
        _inventorPathAndFileNameHandler,
        UIlocalization,
        _editMode,
        true);

      // Only the built-in Part Number is cleared; a custom property with the same name is left
      // alone.
      IProperty itemPartNumberProperty = _inventorProperties.Properties
        .SingleOrDefault(p =>  !((InventorProperty)p).IsCustomProperty && p.Name.Equals("Part Number"));

      void OverrideSuggestedVaultPathForModelFiles()
      {
        // .idw and .dwg files does not have to show sources of suggested vault path location in MyView, because they are always 
        // the same as for parent or predecessor files. These potentially could be another vault, that is why we should avoid it.
        List<string> drawingExtensions = new List<string> { ".idw", ".dwg" };
        // For non-drawing originals, the suggested Vault path becomes the folder of the active
        // document.
        if (!drawingExtensions.Contains(Path.GetExtension(_originalFullName)))
        {
          _inventorPathAndFileNameHandler.SuggestedVaultPath = Path.GetDirectoryName(_myViewAddInServer.InventorApplication.ActiveDocument.FullFileName);
        }
      }

      if (itemPartNumberProperty != null)
      {
        itemPartNumberProperty.Value = string.Empty;
      }

      _inventorPathAndFileNameHandler.PropertyCollection = _inventorProperties;
    }

    protected override bool ShowDataStandardDialog()
    {
      return true;
    }

    /// <summary>
    /// Must be used instead of the base Execute, since ShouldSkipMyView and the later steps read
    /// the document, context and add-in server set here.
    /// </summary>
    public HandlingCodeEnum Execute(_Document document, MyViewEnvironment environment)
    {
      _inventorDocument = document;
      _nameValueMap = environment.Context;
      _myViewAddInServer = environment.AddInServer;

      return Execute();
    }
  }
}
