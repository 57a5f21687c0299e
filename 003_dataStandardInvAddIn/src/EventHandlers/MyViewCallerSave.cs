/*
 * Handles Inventor's save event for one document. It decides whether the data standard dialog
 * applies and takes the target path from the event's name/value map. It then builds a path and
 * file-name handler and a property collection that point at each other. After the dialog it writes
 * the properties and may move the document to a new file name, then updates it and schedules a
 * check-in. Execute must store the document, map and timing in the shared base fields before the
 * base class's Execute runs, because every overridden hook below reads them.
 */
using System;
using System.IO;
using Inventor;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI.Localization;
using IO = System.IO;

namespace dataStandard.InvAddIn.EventHandlers
{
	internal class MyViewCallerSave : MyViewCallerBase
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Only kBefore lets DetermineInitialPath succeed, so an after-save event never gets a
        /// path.
        /// </summary>
        private EventTimingEnum _timing;
		/// <summary>
		/// Directory and file-name parts of _initialPath, filled in by DetermineInitialPath.
		/// </summary>
		private string _initialPathDirectory;
		private string _intialPathFileName;

		public MyViewCallerSave(Inventor.Application application,
			IList<Document> documents,
			ICheckInCaller checkinCaller,IMyViewDialog myViewDialog,IUIlocalization uIlocalization)
			: base(application, documents, checkinCaller,  myViewDialog, uIlocalization)
		{
		}

		public HandlingCodeEnum Execute(_Document doc, NameValueMap map, EventTimingEnum timing)
		{
			_inventorDocument = doc;
			_nameValueMap = map;
			_timing = timing;
			return Execute();
		}

		/// <summary>
		/// Each check that holds skips the dialog. Parts and assemblies get one extra type-specific
		/// check, and any other supported document type falls through to false.
		/// </summary>
		protected override bool ShouldSkipMyView()
		{
			if (SkipForNotExistingXamlFile())
				return true;
			if (_inventorDocument == null)
				return true;
			if (InventorDocumentExtension.IsImportedCADFile(_inventorDocument))
				return true;
			if (SkipMyViewForProperties(_inventorDocument))
				return true;
			if(InventorDocumentExtension.IsFunctionalDoc(_inventorDocument))
				return true;
			if (!InventorDocumentExtension.IsSupportedFiletype(_inventorDocument, InventorPropertyDefinitionInformation.Instance))
				return true;

			if (_inventorDocument is PartDocument)
				return ShouldSkipMyViewForPart();
			else if (_inventorDocument is AssemblyDocument)
				return ShouldSkipMyViewForAssembly();
			return false;
		}
		
		internal bool ShouldSkipMyViewForPart()
		{
			// This is called only after an "is PartDocument" test, so the "as" cast does not yield
			// null here.
			var d = _inventorDocument as PartDocument;
			var c = d.ComponentDefinition;
			return c.IsContentMember || c.IsiPartMember;
		}
		internal bool ShouldSkipMyViewForAssembly()
		{
			var d = _inventorDocument as AssemblyDocument;
			var c = d.ComponentDefinition;
			return c.IsiAssemblyMember;
		}

		/// <summary>
		/// SaveFileName is preferred and SaveCopyAsFileName is the fallback. For example, an empty
		/// SaveFileName and SaveCopyAsFileName "C:\W\b.ipt" give the directory "C:\W" and the name
		/// "b.ipt".
		/// </summary>
		protected override bool DetermineInitialPath()
		{
			if (_timing != EventTimingEnum.kBefore)
				return false;

			_initialPath = _nameValueMap.GetItem<string>("SaveFileName");
			
			if (string.IsNullOrEmpty(_initialPath))
			{
				_initialPath = _nameValueMap.GetItem<string>("SaveCopyAsFileName");
			}
			var topLevelSaveFileName = _nameValueMap.GetItem<string>("TopLevelSaveFileName");

			_initialPathDirectory = IO.Path.GetDirectoryName(_initialPath);
			_intialPathFileName = IO.Path.GetFileName(_initialPath);

			return !string.IsNullOrEmpty(_initialPath);
		}

		protected override void InitializeHandlerAndProperties()
		{
			// A document counts as being edited once it has been saved before or has already been
			// shown in the dialog.
			_editMode = ((Document)_inventorDocument).FileSaveCounter != 0 || _alreadyShownDocuments.Contains((Document)_inventorDocument);
			_inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(_inventorApplication, 
				_inventorDocument, 
				InventorPropertyDefinitionInformation.Instance, 
				_initialPath, 
				_editMode, 
				false,false, false);

			InventorProperties properties = new InventorProperties(_inventorDocument,InventorPropertyDefinitionInformation.Instance, 
                (IPathAndFileNameHandler)_inventorPathAndFileNameHandler, UIlocalization, _editMode,false);
			_inventorProperties = properties;
			// The property collection needs the handler when it is built, so the handler receives
			// its back reference only after both exist.
			_inventorPathAndFileNameHandler.PropertyCollection = properties;
		}

		/// <summary>
		/// A document already shown is never shown again. A document never saved is always shown.
		/// Otherwise the dialog opens only when some property has a validation error.
		/// </summary>
		protected override bool ShowDataStandardDialog()
		{
			if (_alreadyShownDocuments.Contains(_inventorDocument as Document))
				return false;
			if (((Document)_inventorDocument).FileSaveCounter == 0)
				return true;
			if(CheckIfPropertiesAreAllValid())
				return false;
			return true;
		}

		private bool CheckIfPropertiesAreAllValid()
		{
			foreach (IProperty property in _inventorProperties)
			{
				// The IDataErrorInfo indexer for "Value" returns error text, and empty or null
				// means the property is valid. An empty collection counts as all valid.
				var error = ((IDataErrorInfo)property)["Value"];
				if (!string.IsNullOrEmpty(error))
					return false;
			}
			return true;
		}


		protected override void DoPostMyViewStuff()
		{
			var viewModel = _myViewDialog.ViewModel as MainViewModel;
			if (viewModel != null)
			{
				// Only a new document gets numbers, a created target folder, a possible rename and
				// a deferred check-in. In edit mode only the post-close function runs.
				if (!_editMode)
				{
					WriteCategoryPropertiesToXmlFile(viewModel);
					GenerateNumbers(viewModel);
					((PsViewModel)viewModel).ExecutePostCloseDialogFunction(null);
					var directory = IO.Path.GetDirectoryName(_inventorPathAndFileNameHandler.FullFileName);
					if (!string.IsNullOrEmpty(directory))
						IO.Directory.CreateDirectory(directory);
					// The comparison ignores case, so a name that differs only in letter case does
					// not reassign FullFileName.
					if (!string.Equals(_inventorDocument.FullFileName, _inventorPathAndFileNameHandler.FullFileName, StringComparison.OrdinalIgnoreCase))
					{
						_inventorDocument.FullFileName = _inventorPathAndFileNameHandler.FullFileName;
					}
					// Removing the document means the already-shown check in
					// ShowDataStandardDialog no longer blocks a later save of it.
					if (_alreadyShownDocuments.Contains(_inventorDocument as Document))
					{
						_alreadyShownDocuments.Remove(_inventorDocument as Document);
					}
					_checkInCaller.CheckInLater(false);
				}
				else
					((PsViewModel)viewModel).ExecutePostCloseDialogFunction(null);
			}
			_inventorProperties.Save();
			// Update can throw NotImplementedException, which is only logged at debug level. Any
			// other exception propagates.
			try
			{
				_inventorDocument.Update();
			}
			catch (NotImplementedException e)
			{
				log.Debug("IPN document doesn't support update method. " + e);
			}
			if (viewModel != null)
				((PsViewModel)viewModel).CleanUp();
			log.Info("Document was updated");
		}
	}
}
