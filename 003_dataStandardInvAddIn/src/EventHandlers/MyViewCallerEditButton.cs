/*
 * Runs the myView dialog in edit mode on an existing document and, after confirmation, writes the
 * edited properties back into it without saving or checking it in. The document's own full name is
 * the initial path. Both the path handler and the property collection are created with edit mode
 * on, and the collection is linked back to the handler.
 */
#region

using System.Collections.Generic;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI.Localization;
using dataStandard.UI.ViewModel;
using Inventor;
using log4net;
using HandlingCodeEnum = Inventor.HandlingCodeEnum;

#endregion

namespace dataStandard.InvAddIn.EventHandlers
{
  internal class MyViewCallerEditButton : MyViewCallerBase
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public MyViewCallerEditButton(Inventor.Application application,
                                  List<Document> documents,
                                  ICheckInCaller checkinCaller,
                                  IMyViewDialog myViewDialog,
                                  IUIlocalization uIlocalization)
      : base(application,
             documents,
             checkinCaller,
             myViewDialog,
             uIlocalization)
    {
    }

    /// <summary>
    /// The map and document must be set before Execute. A null document is skipped and reported as
    /// kEventNotHandled.
    /// </summary>
    public HandlingCodeEnum Execute(_Document document, NameValueMap map)
    {
      _nameValueMap = map;
      _inventorDocument = document;

      return Execute();
    }

    /// <summary>
    /// A document that has never been saved takes the file name built in the dialog. Properties are
    /// then written, and Update runs only when the property sets are dirty.
    /// </summary>
    protected override void DoPostMyViewStuff()
    {
      var viewModel = _myViewDialog.ViewModel as MainViewModel;
      if (viewModel != null)
      {
        viewModel.ExecutePostCloseDialogFunction(null);
      }

      if (_inventorDocument.FileSaveCounter == 0)
      {
        _inventorDocument.FullFileName = _inventorPathAndFileNameHandler.FullFileName;
      }

      _inventorProperties.Save();

      if (_inventorDocument.FilePropertySets.Dirty)
      {
        _inventorDocument.Update();
      }

      if (viewModel != null)
      {
        viewModel.CleanUp();
      }

      log.Info("Document was updated");
    }

    /// <summary>
    /// The XAML check comes first, and the null check precedes SkipMyViewForProperties, which
    /// throws on a null document.
    /// </summary>
    protected override bool ShouldSkipMyView()
    {
      if (SkipForNotExistingXamlFile())
      {
        return true;
      }
      if (_inventorDocument == null)
      {
        return true;
      }
      if (SkipMyViewForProperties(_inventorDocument))
      {
        return true;
      }
      if (!_inventorDocument.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance))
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

    /// <summary>
    /// Edit mode is set before both objects are built because each receives it as a constructor
    /// argument; the collection is then linked back to the handler.
    /// </summary>
    protected override void InitializeHandlerAndProperties()
    {
      _editMode = true;
      _inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(
        _inventorApplication,
        _inventorDocument,
        InventorPropertyDefinitionInformation.Instance,
        _initialPath,
        _editMode,
        false,
        false);

      _inventorProperties = new InventorProperties(
          _inventorDocument,
          InventorPropertyDefinitionInformation.Instance,
          _inventorPathAndFileNameHandler,
          UIlocalization,
          _editMode,
          false);

      _inventorPathAndFileNameHandler.PropertyCollection = _inventorProperties;
    }

    protected override bool ShowDataStandardDialog()
    {
      return true;
    }
  }
}
