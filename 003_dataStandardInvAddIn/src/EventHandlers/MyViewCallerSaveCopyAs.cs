/*
 * Exports a document through a translator add-in to a chosen format, then adds the exported file
 * to Vault with the dialog's property values. The constructor prepares one translation context and
 * one options map, and these are shared by the options dialog, its availability check and the
 * final export. As a result, options set in the dialog reach the export.
 * InitializeHandlerAndProperties builds the handler and properties and appends a VDS_Format choice
 * listing the usable translators. Every later translator lookup matches that property's value
 * against a translator's FileExtensions string. After the dialog, DoPostMyViewStuff generates
 * numbers, exports through the matched translator and checks the file into Vault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using dataStandard.Interfaces;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.NumberingScheme;
using System.IO;
using Autodesk.Connectivity.WebServices;
using dataStandard.UI.ViewModel;
using Task = System.Threading.Tasks.Task;
using Inventor;
using log4net;

namespace dataStandard.InvAddIn.EventHandlers
{
    class MyViewCallerSaveCopyAs : MyViewCallerBase
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by AddFormatSystemProperty; it holds only translators that can save a copy from
        /// this document's extension.
        /// </summary>
        private List<TranslatorAddIn> _translatorAddIns;
        /// <summary>
        /// Set by TranslatorAddInSaveCopyAs. CheckInVault reads its file name, so the export has to
        /// run before the check-in.
        /// </summary>
        private DataMedium _dataMedium;
        private readonly TranslationContext _translationContext;
        private readonly NameValueMap _options;
        /// <summary>
        /// True while ShowOptionsDialog runs; HasSaveCopyAsOptionsDialog reports false for that
        /// whole time.
        /// </summary>
        private bool _isOptionsDialogOpen;

        public MyViewCallerSaveCopyAs(Inventor.Application inventorApplication, ICheckInCaller checkInCaller,
            IMyViewDialog myViewDialog, IUIlocalization uIlocalization)
            : base(inventorApplication, null, checkInCaller, myViewDialog, uIlocalization)
        {
            _translationContext = inventorApplication.TransientObjects.CreateTranslationContext();
            _translationContext.Type = IOMechanismEnum.kFileBrowseIOMechanism;
            _translationContext.OpenIntoExisting = false;
            _options = inventorApplication.TransientObjects.CreateNameValueMap();
        }

        public HandlingCodeEnum Execute(_Document document, NameValueMap map)
        {
            _nameValueMap = map;
            _inventorDocument = document;
            return Execute();
        }

        protected override void DoPostMyViewStuff()
        {
            // All post-dialog steps run only for a SaveCopyAsViewModel; with any other view model
            // nothing is exported or checked in. Numbers are generated before the post-close
            // function runs, and the export comes before the check-in, which needs the exported
            // file name.
            var mainViewModel = _myViewDialog.ViewModel as SaveCopyAsViewModel;
            if (mainViewModel != null)
            {
                GenerateNumbers(mainViewModel);
                mainViewModel.ExecutePostCloseDialogFunction(null);
                TranslatorAddInSaveCopyAs();
                CheckInVault(mainViewModel);
                mainViewModel.CleanUp();
            }
        }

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

            if (!InventorDocumentExtension.IsSupportedFiletype(_inventorDocument, InventorPropertyDefinitionInformation.Instance))
            {
                return true;
            }
            
            return false;
        }

        protected override bool DetermineInitialPath()
        {
            // An unsaved document has no FullFileName, so its DisplayName serves as the initial
            // path instead.
            _initialPath = string.IsNullOrWhiteSpace(_inventorDocument.FullFileName)
                ? _inventorDocument.DisplayName
                : _inventorDocument.FullFileName;

            return true;
        }
        
        protected override void InitializeHandlerAndProperties()
        {
            _editMode = false;
            _inventorPathAndFileNameHandler = new InventorPathAndFileNameHandler(_inventorApplication, 
                _inventorDocument, InventorPropertyDefinitionInformation.Instance, _initialPath, _editMode, false, true, false);
            
            _inventorPathAndFileNameHandler.OriginalFullFileName = _inventorDocument.FullFileName;
            _inventorProperties = new InventorProperties(_inventorDocument, InventorPropertyDefinitionInformation.Instance,
                _inventorPathAndFileNameHandler, UIlocalization, true, false);
            _inventorPathAndFileNameHandler.PropertyCollection = _inventorProperties;
            AddFormatSystemProperty();
        }

        protected override bool ShowDataStandardDialog()
        {
            return true;
        }

        internal void ShowOptionsDialog(object o)
        {
            _isOptionsDialogOpen = true;
            // Single throws unless exactly one VDS_Format property exists, and First throws if no
            // translator has matching extensions. Both lookups sit outside the try, so only errors
            // from the translator itself are caught and logged.
            var property = _inventorProperties.Properties.Single(p => p.Name.Equals("VDS_Format"));
            var translator = _translatorAddIns.First(t => t.FileExtensions.Equals(property.Value));
            try
            {
                if (translator.HasSaveCopyAsOptions[_inventorDocument, _translationContext, _options])
                {
                    translator.ShowSaveCopyAsOptions(_inventorDocument, _translationContext, _options);
                }
            }
            catch (Exception exception)
            {
                log.Warn("ShowSaveCopyAsOptions exception: " + exception);
            }
            finally
            {
                // Reset in finally, so the flag clears even when the translator throws.
                _isOptionsDialogOpen = false;
            }
        }

        internal bool HasSaveCopyAsOptionsDialog(object o)
        {
            // While the options dialog is open, no further options dialog is offered.
            if (_isOptionsDialogOpen)
                return false;
            
            var property = _inventorProperties.Properties.Single(p => p.Name.Equals("VDS_Format"));
            var translator = _translatorAddIns.First(t => t.FileExtensions.Equals(property.Value));
            
            return translator.HasSaveCopyAsOptions[_inventorDocument, _translationContext, _options];
        }
        
        private void TranslatorAddInSaveCopyAs()
        {
            var property = _inventorProperties.Properties.Single(a => a.Name.Equals("VDS_Format"));
            var translator = _translatorAddIns.First(a => a.FileExtensions.Equals(property.Value));
            _dataMedium = _inventorApplication.TransientObjects.CreateDataMedium();
            // The target name comes from the handler, with the chosen translator's extension
            // applied.
            _dataMedium.FileName = ExtensionHelpers.SaveCopyAsGetFileNameWithCorrectExtension(translator.FileExtensions, _inventorPathAndFileNameHandler);
            
            var fi = new FileInfo(_dataMedium.FileName);
            // A read-only file already at the target is made writable so the translator can
            // overwrite it.
            if (fi.Exists && fi.IsReadOnly)
            {
                fi.IsReadOnly = false;
            }

            translator.SaveCopyAs(_inventorDocument, _translationContext, _options, _dataMedium);
        }

        private void CheckInVault(SaveCopyAsViewModel mainViewModel)
        {
            // Only properties with a non-empty value are sent, so blank fields don't overwrite
            // Vault values. ToDictionary throws if two entries share a PropDef.
            var properties = mainViewModel.CollectionViewFilteredProperties
                .Where(v => !string.IsNullOrEmpty(v.Value?.ToString()))
                .Select(a => new {a.PropDef, a.Value})
                .ToDictionary(a => a.PropDef, a => a.Value);

            var folder = _inventorProperties.Properties.First(p => p.Name.Equals("Folder")).Value?.ToString() ?? "";
            // A folder of "." means the workspace root, and every ".\" is stripped. Example:
            // Folder ".\Sub", with VaultVirtualPath "$" and WorkSpacePath "\Designs", gives
            // "$\Designs\Sub", which becomes "$/Designs/Sub" after the slash replacement.
            if (folder.Equals(".")) folder = "";

            folder = folder.Replace(@".\", "");
            var targetPath = _inventorPathAndFileNameHandler.VaultVirtualPath + _inventorPathAndFileNameHandler.WorkSpacePath + "\\" + folder;
            targetPath = targetPath.Replace(@"\", "/");
            
            var fileName = Path.GetFileName(_dataMedium.FileName);
            // The current Vault state of the target file decides how VaultFileAdder adds it.
            // Properties are written only when adding returns a file.
            var vaultFileState = _vaultUtils.GetVaultFileState(targetPath + fileName, out var vaultFile);
            var addFile = new VaultFileAdder(_vaultUtils, targetPath, _dataMedium.FileName, vaultFileState);
            vaultFile = addFile.TryAddFile();
            if (vaultFile != null)
                addFile.TryUpdateFileProperties(vaultFile, properties);
        }

        private void AddFormatSystemProperty()
        {
            _translatorAddIns = new List<TranslatorAddIn>();
            InventorProperty prop;
            // Only translator-type add-ins are kept, and only those that support SaveCopyAs and
            // list this document's lowercase extension in SupportsSaveCopyAsFrom.
            foreach (ApplicationAddIn addIn in _inventorApplication.ApplicationAddIns)
            {
                if (addIn.AddInType == AddInTypeEnum.kTranslationApplicationAddIn)
                {
                    var addInAsTranslator = addIn as TranslatorAddIn;
                    if (addInAsTranslator != null 
                        && addInAsTranslator.SupportsSaveCopyAsFrom.Contains(_inventorDocument.GetFileExtension().ToLower()) 
                        && addInAsTranslator.SupportsSaveCopyAs)
                    {
                        _translatorAddIns.Add(addInAsTranslator);
                    }
                }
            }
            
            // These are the FileExtensions strings offered as choices for each document type. A
            // translator must match one of them exactly, for example the whole
            // ".stp;*.ste;*.step;*.stpz" string. Presentation documents get an empty list and so
            // have no choices.
            var allowedTranslators = new List<string>();
            switch (_inventorDocument.DocumentType)
            {
                case DocumentTypeEnum.kDrawingDocumentObject:
                    allowedTranslators.AddRange(new [] {".pdf", ".dwg", ".dxf"});
                    break;
                case DocumentTypeEnum.kAssemblyDocumentObject:
                    allowedTranslators.AddRange(new[] {".jt", ".stp;*.ste;*.step;*.stpz"});
                    break;
                case DocumentTypeEnum.kPartDocumentObject:
                    allowedTranslators.AddRange(new[] { ".jt", ".stp;*.ste;*.step;*.stpz" });
                    break;
                case DocumentTypeEnum.kPresentationDocumentObject:
                    break;
            }

            // The default value is the first collected translator's extensions, whether or not it
            // appears among the choices. First throws when no translator was collected.
            prop = new MyViewSytemProperty("VDS_Format", _translatorAddIns.First().FileExtensions, 
                _translatorAddIns.Where(a => allowedTranslators.Contains(a.FileExtensions)).Select(t => t.FileExtensions),
                UIlocalization, null);
            _inventorProperties.Add(prop);
        }
    }
}
